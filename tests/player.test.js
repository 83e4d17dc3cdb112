// The player (src/SupportFiles/script.js, animation.js) on the page that ConversionTests' first test publishes.
const test = require("node:test");
const assert = require("node:assert");
const path = require("node:path");
const { JSDOM } = require("jsdom");

const strPage = path.join(__dirname, "HTML5PointDLL.Tests/bin/Debug/net48/player/Deck.html");

async function fnOpen() {
    const dom = await JSDOM.fromFile(strPage, { runScripts: "dangerously", resources: "usable", pretendToBeVisual: true });
    await new Promise(resolve => dom.window.addEventListener("load", resolve));
    const w = dom.window, d = w.document;
    // jsdom loads no pictures: say they are in
    d.querySelectorAll("img[onload]").forEach(img => img.dispatchEvent(new w.Event("load")));
    return { w, d, shown: id => d.getElementById(id).style.display != "none" };
}

function fnKey(p, target, type, keyCode) {
    target.dispatchEvent(new p.w.KeyboardEvent(type, { keyCode, bubbles: true }));
}

test("click to begin shows slide 1", async () => {
    const p = await fnOpen();
    assert.ok(p.shown("preimg2"));
    assert.ok(!p.shown("sl1"));
    p.d.getElementById("preimg2").click();
    assert.ok(!p.shown("idpre") && p.shown("sl1"));
    assert.equal(p.d.getElementById("current").value, "1");
    p.w.close();
});

test("next() shows a fade-in shape on its click before it changes slide", async () => {
    const p = await fnOpen();
    p.w.fnPre();
    p.w.next();
    const shape = p.d.querySelector("#sl2 div[anim]");
    assert.ok(p.shown("sl2") && !p.shown("sl1"));
    assert.equal(shape.style.display, "none");
    p.w.next();
    await new Promise(r => setTimeout(r, 50));
    assert.ok(p.shown("sl2") && shape.style.display != "none" && shape.style.zIndex != "-1");
    p.w.next();
    assert.ok(p.shown("sl3") && !p.shown("sl2"));
    p.w.next();
    assert.ok(p.shown("sl3"));
    p.w.close();
});

test("arrow keys, prev() and Enter in the slide box reach the right slide; keys wait while it is typed in", async () => {
    const p = await fnOpen();
    p.w.fnPre();
    fnKey(p, p.d.body, "keydown", 39);
    assert.ok(p.shown("sl2"));
    fnKey(p, p.d.body, "keydown", 37);
    assert.ok(p.shown("sl1"));
    p.w.prev();
    assert.ok(p.shown("sl1"));
    const box = p.d.getElementById("current");
    box.focus();
    box.value = "3";
    fnKey(p, p.d.body, "keydown", 39);
    assert.ok(p.shown("sl1"));
    fnKey(p, box, "keypress", 13);
    assert.ok(p.shown("sl3") && !p.shown("sl1"));
    box.value = "9";
    fnKey(p, box, "keypress", 13);
    assert.ok(p.shown("sl3"));
    assert.equal(box.value, "3");
    p.w.close();
});
