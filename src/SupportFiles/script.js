// HTML5Point player: the functions the published page calls. Globals from the page: he, wi, address, total, lod, bd.
var iCurrent = 0, iLoaded = 0, iClick = 0, bFlag = 0, bNav = true, listSound = [], mapAudio = {};

function ider(id) {
    return document.getElementById(id);
}

function BrowserDetect() {
    var ua = navigator.userAgent;
    if (/MSIE|Trident/.test(ua)) return "IE";
    if (/Firefox/.test(ua)) return "Firefox";
    if (/OPR|Opera/.test(ua)) return "Opera";
    if (/Chrome/.test(ua)) return "Chrome";
    if (/Safari/.test(ua)) return "Safari";
    return "Other";
}

function fnCenter(img, size) {
    img.style.position = "absolute";
    img.style.left = (window.innerWidth - size) / 2 + "px";
    img.style.top = (window.innerHeight - size) / 2 + "px";
}

// the loading image, until slide 1's pictures are in
function atload1() {
    fnCenter(ider("preimg1"), 100);
}

// counts the loads; at lod the "click to begin" image shows
function load1() {
    iLoaded++;
    if (iLoaded >= lod) {
        ider("preimg1").style.display = "none";
        ider("preimg2").style.display = "block";
        fnCenter(ider("preimg2"), 200);
    }
}

function fnPre() {
    ider("idpre").style.display = "none";
    fnGo(1);
    resizer();
}

function fnGo(n) {
    if (n < 1 || n > total || n == iCurrent) return;
    if (iCurrent) {
        fnStopMedia(iCurrent);
        ider("sl" + iCurrent).style.display = "none";
    }
    iCurrent = n;
    iClick = 0;
    var slide = ider("sl" + n);
    slide.style.display = "block";
    fnAnimStart(slide);
    ider("current").value = n;
}

// the slide's next click animation, else the next slide
function next() {
    if (!iCurrent) return;
    if (fnAnimRun(ider("sl" + iCurrent), iClick + 1)) iClick++;
    else fnGo(iCurrent + 1);
}

function prev() {
    if (iCurrent) fnGo(iCurrent - 1);
}

function EnterCurrent(event, form) {
    if ((event.keyCode || event.which) != 13) return;
    var n = parseInt(ider("current").value, 10);
    if (n >= 1 && n <= total) fnGo(n);
    else ider("current").value = iCurrent;
}

// keys are the slide box's while it is being typed in
function setflag() {
    bFlag = 1;
}

function resetflag() {
    bFlag = 0;
}

function keychanger(event) {
    if (bFlag || !iCurrent) return;
    var k = event.keyCode;
    if (k == 39 || k == 40 || k == 34 || k == 32) next();
    else if (k == 37 || k == 38 || k == 33) prev();
}

// scales the slides to the window and puts the side arrows at their edges
function resizer() {
    var r = ider("resizer"), w = window.innerWidth, h = window.innerHeight - 30;
    var f = Math.min(w / wi, h / he), l = (w - wi * f) / 2, t = (h - he * f) / 2;
    r.style.position = "absolute";
    r.style.left = l + "px";
    r.style.top = t + "px";
    r.style.transformOrigin = "0 0";
    r.style.transform = r.style.webkitTransform = "scale(" + f + ")";
    var p = ider("iprev"), x = ider("inext");
    p.style.position = x.style.position = "absolute";
    p.style.top = x.style.top = t + "px";
    p.style.height = x.style.height = he * f + "px";
    p.style.left = l + "px";
    x.style.left = l + wi * f - 70 + "px";
    p.style.display = x.style.display = iCurrent ? "block" : "none";
}

// a click on the slide goes on, but not one on media or a link
function AListener() {
    bNav = true;
}

function RListener() {
    bNav = false;
}

document.addEventListener("click", function (event) {
    if (bNav && iCurrent && ider("resizer").contains(event.target)) next();
});

// f: -1 plays or pauses, 1 plays, 0 pauses
function fnPlay(media, f) {
    if (f == 1 || (f == -1 && media.paused)) media.play();
    else media.pause();
}

function video(div, f) {
    var v = div.getElementsByTagName("video")[0];
    if (v) fnPlay(v, f);
}

function audio(div, f) {
    var o = div.getElementsByTagName("object")[0];
    if (!o) return;
    if (!mapAudio[o.id]) {
        var a = new Audio(), src = o.getAttribute("data");
        a.src = a.canPlayType("audio/mpeg") ? src : src.replace(/\.mp3$/, ".ogg");
        mapAudio[o.id] = a;
    }
    fnPlay(mapAudio[o.id], f);
}

// slide n has sound: it stops when the slide is left
function changer(n) {
    listSound.push(n);
}

function fnStopMedia(n) {
    var slide = ider("sl" + n);
    $(slide).find("video").each(function () { this.pause(); });
    if (listSound.indexOf(n) == -1) return;
    $(slide).find("object").each(function () { if (mapAudio[this.id]) mapAudio[this.id].pause(); });
}

// old Internet Explorer turns shapes with a filter, from their box's corner
function iefix(id, angle, top, left) {
    if (bd != "IE") return;
    var d = ider(id), r = angle * Math.PI / 180, c = Math.cos(r), s = Math.sin(r);
    d.style.left = left + "px";
    d.style.top = top + "px";
    d.style.filter = "progid:DXImageTransform.Microsoft.Matrix(sizingMethod='auto expand',M11=" + c + ",M12=" + -s + ",M21=" + s + ",M22=" + c + ")";
}
