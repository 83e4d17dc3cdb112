// HTML5Point animations. A shape div's anim="order,timing,delay,animation[/...]": order 0 runs when the slide
// opens, order n on the n-th click; timing in tenths of a second, delay in ms. A slide's anim="t" fades it in.
function fnAnimList(div) {
    return div.getAttribute("anim").split("/").map(function (s) {
        var a = s.split(",");
        return { order: +a[0], timing: +a[1] * 100, delay: +a[2], animation: a[3] };
    });
}

function fnAnimStart(slide) {
    if (slide.getAttribute("anim") == "t") $(slide).stop(true, true).hide().fadeIn(500);
    $(slide).find("div[anim]").each(function () {
        $(this).stop(true, true).css("opacity", "");
        // a shape that comes in waits hidden
        if (fnAnimList(this)[0].animation == "fadein") $(this).hide();
        else $(this).show();
    });
    fnAnimRun(slide, 0);
}

// runs the slide's animations of this order; false when it has none
function fnAnimRun(slide, order) {
    var bFound = false;
    $(slide).find("div[anim]").each(function () {
        var div = this;
        fnAnimList(div).forEach(function (a) {
            if (a.order != order) return;
            bFound = true;
            setTimeout(function () { fnAnimPlay(div, a); }, a.delay);
        });
    });
    return bFound;
}

function fnAnimPlay(div, a) {
    // the publisher puts shapes that come in under the slide (z-index -1) while they wait
    if (a.animation == "fadein") $(div).css("z-index", "").fadeIn(a.timing);
    else if (a.animation == "fadeout") $(div).fadeOut(a.timing);
    else if (a.animation == "empahsis") $(div).fadeTo(a.timing / 2, 0.4).fadeTo(a.timing / 2, 1);
    else if (a.animation == "audio") audio(div, 1);
    else if (a.animation == "video") video(div, 1);
}
