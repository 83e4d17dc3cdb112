/*
 * Builds an HTML slideshow page from the slide data left in the extractor field after its
 * PPExtractorFun call, writes it as XML to an .html file, then copies fixed script, style and
 * image files into a folder named after the presentation. fnwrite reads the install folder from
 * the local-machine registry, runs the extractor, and returns early on 0 or 2. It then assembles
 * the body in this order: a preloader overlay, a toolbar, side navigation strips, one hidden div
 * per slide, and a trailing load script. After that it fills the head with scripts, meta tags and
 * a stylesheet link, serializes the tree and copies the support files. The extractor instance is
 * shared state: StopConverstion reads and writes its flag, and fnwrite reads its slide list,
 * sizes, background paths and output path.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO.Compression;

namespace HTML5PointDLL
{
    public class testwriter
    {
        /// <summary>
        /// Passes straight through to ex.iProgStatus, so a value set here is seen by the same
        /// extractor instance that fnwrite calls.
        /// </summary>
        public bool StopConverstion
        {
            set
            {
                ex.iProgStatus = value;
            }
            get
            {
                return ex.iProgStatus;
            }
        }

        /// <summary>
        /// Root object handed to XmlSerializer; it lives as long as this testwriter, and every
        /// fnwrite call adds one more head and one more body to its lists.
        /// </summary>
        testhtmlclass html = new testhtmlclass();
        /// <summary>
        /// fnwrite must call PPExtractorFun on this instance before it reads objclassslide,
        /// slideheight, slidewidth, strBackgroundPathName or newPath.
        /// </summary>
        extractor ex = new extractor();
        public string strPresVersion = "";

        /// <summary>
        /// theForm and strPresentation go only to the extractor; strPresNameFrmTextBox becomes the
        /// page title, the .html file name, the relative URL prefix for every asset and the support
        /// subfolder name. It returns the extractor's result if that is 0 or 2, returns 2 if
        /// copying a support file throws, and returns 1 otherwise.
        /// </summary>
        public int fnwrite(object theForm, string strPresentation, string strPresNameFrmTextBox)
        {
            

            // Stays a single space when the key is absent; only an exception while reading
            // switches it to C:\.
            String installpath = " ";
            // Getting Values from Registry Starts
            try
            {
                RegistryKey openregistry;
                // OpenSubKey opens the key read-only and returns null when it does not exist,
                // which the null check below handles.
                openregistry = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZendaVik\HTML5Point\");

                if (openregistry != null)
                {
                    // GetValue returns null when the value is missing, and ToString on that
                    // throws, so the catch below handles that case too.
                    installpath = openregistry.GetValue("InstallFolder").ToString();
                    openregistry.Close();
                }

            }

            catch
            {

                installpath = "C:\\";
            }


            headclass h = new headclass();
            bodyclass bo = new bodyclass();
            // Everything after this line depends on the slide data and paths this call leaves on
            // ex, so the call has to come first.
            int iResult = ex.PPExtractorFun(theForm, installpath, strPresentation, strPresNameFrmTextBox);

            // On 0 or 2 nothing is written and no files are copied; the caller gets the
            // extractor's code unchanged.
            if (iResult == 0 || iResult == 2)
                return iResult;

            // Image ids count up from 101, so the first image shape in the deck gets id "101", the
            // next "102", and so on across all slides.
            int imgid;//this is the images that is all in the identificacion
            int imgidint = 101;
            // divid numbers slides (sl1, sl2, ...), and dividint numbers shape divs from 1000
            // across the whole deck. pic indexes the background list, and switchfull tracks audio
            // per slide (0 none, 1 audio seen, 2 script already added).
            int divid = 1;
            int dividint = 1000;
            int pic = 0;
            int vidcount = 0;
            int switchfull = 0;
            int iShapeContent = 0;
            // Starts at 1 and grows by one for each first-slide image given load1() as onload. For
            // example, a first slide with a background and two image shapes ends at 4, which is
            // emitted as lod in the head script.
            int preloder = 1;
            string a;
            // Two preloader images: the gif is shown first, and the png stays hidden with fnPre()
            // on click. The atload1() script is attached to the same overlay.
            imgclass pr = new imgclass();
            pr.imgsrc = strPresNameFrmTextBox + "/pre.gif";
            pr.imgid = "preimg1";

            imgclass pr1 = new imgclass();
            pr1.imgstyle = "display:none;height:200px;width:200px;cursor:pointer;position:absolute;";
            pr1.imgalt = "click to begin";
            pr1.imgid = "preimg2";
            pr1.onclick = "fnPre()";
            pr1.imgsrc = strPresNameFrmTextBox + "/pre.png";


            scriptclass pr2 = new scriptclass();
            pr2.type = "text/javascript";
            pr2.srccode = "atload1();";

            divresizerclass dpr = new divresizerclass();
            // Black full-window overlay at z-index 1000; it is the first element added to the
            // body, so it comes before the toolbar and the slides.
            dpr.divid = "idpre"; dpr.divstyle = "background-color:Black; z-index:1000; height:100%; width:100%;";
            dpr.preloaderIMG.Add(pr);
            dpr.preloaderIMG.Add(pr1);
            dpr.onloadSCRIPT.Add(pr2);
            bo.resizerclass.Add(dpr);


            divresizerclass tool = new divresizerclass();
            tool.divid = "toolbar";
            tool.divstyle = "bottom: 0px;";
            tool.divclass = "toolbar";

            //background image

            imgclass i0 = new imgclass();
            // Toolbar background stretched to fill the toolbar and kept behind its contents with
            // z-index -1.
            i0.imgsrc = strPresNameFrmTextBox + "/a.png";
            i0.imgstyle = "position:absolute; height:100%; width:100%;z-index:-1;";
            i0.imgid = "timage";
            tool.preloaderIMG.Add(i0);//adding background image



            divclass d1 = new divclass();
            dinnerclass d2 = new dinnerclass();

            // button 1
            buttonclass b1 = new buttonclass();
            // Both buttons use the same arrow image; only the CSS class (next or prev) and the
            // handler tell them apart.
            b1.buttononclick = "next()";
            b1.buttonstyle = "background-image: url(" + strPresNameFrmTextBox + "/arrow.png);";
            b1.strbuttonclass = "next";
            b1.buttonstring = "";


            // button 0
            buttonclass b2 = new buttonclass();
            b2.buttononclick = "prev()";
            b2.buttonstyle = "background-image: url(" + strPresNameFrmTextBox + "/arrow.png);";
            b2.strbuttonclass = "prev";
            b2.buttonstring = "";

            d2.button.Add(b1);
            d2.button.Add(b2);
            d2.divstyle = "width:50px; height:50px;"; d2.divid = "buttonDiv";
            d1.dinner.Add(d2);
            d1.divstyle = "height:60px;";
            d1.divid = "dynamicDiv";



            dinnerclass d3 = new dinnerclass();
            // Runs twice: pass 0 adds the page-number text box and pass 1 adds the "/ total"
            // label. The button made on pass 0 is never added.
            for (int i = 0; i < 2; i++)
            {
                buttonclass b3 = new buttonclass();
                if (i == 0)
                {
                    inputclass i1 = new inputclass();
                    i1.inputid = "current";
                    i1.strtype = "text";
                    i1.onkeypress = "EnterCurrent(event,this.form)";
                    // Sizing keys off the digit count of the slide total: 1, 2 or 3 digits give
                    // widths of 10, 18 or 26 px and a matching maxlength. With 42 slides,
                    // "42".Length is 2, so the width is 18px and maxlength is 2. Four or more
                    // digits match no branch and leave style and maxlength unset.
                    if (ex.objclassslide.Count.ToString().Length == 1)//size of total number
                    {
                        i1.style = "width:10px;top:3px;font-size:14px;height:16px;";
                        i1.strmaxlength = "1";
                    }
                    else if (ex.objclassslide.Count.ToString().Length == 2)
                    {
                        i1.style = "width:18px;top:3px;font-size:14px;height:16px;";
                        i1.strmaxlength = "2";
                    }
                    else if (ex.objclassslide.Count.ToString().Length == 3)
                    {
                        i1.style = "width:26px;top:3px;font-size:14px;height:16px;";
                        i1.strmaxlength = "3";
                    }

                    i1.strOnBlur = "resetflag()";
                    i1.strOnFocus = "setflag()";

                    d3.objinputclass.Add(i1);

                }
                if (i == 1)
                {
                    b3.buttonid = "statustotal";
                    // The label's left offset of 16, 24 or 32 px follows the input width chosen
                    // above for the same digit count.
                    if (ex.objclassslide.Count.ToString().Length == 1)
                    { b3.buttonstyle = "top:2px;left:16px;font-size:14px;"; }
                    else if (ex.objclassslide.Count.ToString().Length == 2)
                    { b3.buttonstyle = "top:2px;left:24px;font-size:14px;"; }
                    else if (ex.objclassslide.Count.ToString().Length == 3)
                    { b3.buttonstyle = "top:2px;left:32px;font-size:14px;"; }


                    // With 42 slides the label text is "/ 42".
                    b3.buttonstring = "/ " + ex.objclassslide.Count;
                    d3.button.Add(b3);
                }

            }
            d3.divid = "status";
            // The status box is 34, 50 or 66 px wide for 1 to 3 digits, so it grows in 16 px
            // steps; four or more digits leave divstyle unset.
            if (ex.objclassslide.Count.ToString().Length == 1)
            {
                d3.divstyle = "width:34px;height:21px;";
            }
            else if (ex.objclassslide.Count.ToString().Length == 2)
            {
                d3.divstyle = "width:50px;height:21px;";
            }
            else if (ex.objclassslide.Count.ToString().Length == 3)
            {
                d3.divstyle = "width:66px;height:21px;";
            }
            
            d1.dinner.Add(d3);
            tool.divslide.Add(d1);
            bo.resizerclass.Add(tool);



            //preivious page and next page picture
            divresizerclass iprevd = new divresizerclass();
            // A 70 px strip as tall as a slide, hidden at first, holding the previous-slide image.
            iprevd.divstyle = "height:" + ex.slideheight + "px;width:70px;display:none;overflow:hidden; z-index:30;";
            iprevd.divid = "iprev";
            divclass iprevid = new divclass();
            iprevid.divid = "iprevid";
            iprevid.divstyle = "height:100%; width:100%;";

            imgclass iprevi1 = new imgclass();
            iprevi1.imgid = "iprevi";
            iprevi1.onclick = "prev()";
            iprevi1.imgstyle = "left:0px;";
            iprevi1.imgsrc = strPresNameFrmTextBox + "/side1.png";
            iprevid.img.Add(iprevi1);
            imgclass iprevi2 = new imgclass();
            // The second image is zero-sized, so it takes no space but still appears in the markup
            // with its src.
            iprevi2.imgstyle = "height:0px;width:0px;";
            iprevi2.imgsrc = strPresNameFrmTextBox + "/side11.png";
            iprevid.img.Add(iprevi2);
            iprevd.divslide.Add(iprevid);
            bo.resizerclass.Add(iprevd);


            divresizerclass inextd = new divresizerclass();
            // Mirror of the previous strip for the next slide; its image is anchored right and
            // calls next().
            inextd.divstyle = "height:" + ex.slideheight + "px; width:70px;display:none;overflow:hidden; z-index:30;";
            inextd.divid = "inext";
            divclass inextid = new divclass();
            inextid.divid = "inextid";
            inextid.divstyle = "height:100%; width:100%;";

            imgclass inexti1 = new imgclass();
            inexti1.imgid = "inexti";
            inexti1.onclick = "next()";
            inexti1.imgstyle = "right:0px;";
            inexti1.imgsrc = strPresNameFrmTextBox + "/side2.png";
            inextid.img.Add(inexti1);

            imgclass inexti2 = new imgclass();
            inexti2.imgstyle = "height:0px;width:0px;";
            inexti2.imgsrc = strPresNameFrmTextBox + "/side21.png";
            inextid.img.Add(inexti2);
            inextd.divslide.Add(inextid);
            bo.resizerclass.Add(inextd);

            // Container for every slide div. Its divid is assigned inside the loop, so with no
            // slides it stays unset, while its style is set after the loop either way.
            divresizerclass resizerclass = new divresizerclass();
            // Each slide becomes one div: a background layer first, then one div per shape in list
            // order.
            for (int iSlide = 0; iSlide < ex.objclassslide.Count; iSlide++)
            {
                //writing slides
                divclass slide = new divclass();
                dinnerclass tDiv0 = new dinnerclass();
                tDiv0.divstyle = "left:0px;top:0px;height:" + ex.slideheight + "px;width:" + ex.slidewidth + "px;";
                imgclass s0 = new imgclass();
                // pic advances once per slide, so background i belongs to slide i and the list
                // needs at least one entry per slide.
                s0.imgsrc = ex.strBackgroundPathName[pic]; pic++;
                s0.imgstyle = "display:block;left:0px;top:0px;height:" + ex.slideheight + "px;width:" + ex.slidewidth + "px;";
                s0.imgalt = "";
                // Only first-slide images get load1() and count toward preloder; later slides load
                // without the counter.
                if (iSlide == 0)
                {
                    s0.onload = "load1()";
                    preloder += 1;
                }


                tDiv0.img.Add(s0);
                slide.dinner.Add(tDiv0);//Adding Background image


                // One sDiv per shape; a single shape can add an image, a video, an audio object
                // and text to the same div, since each check is independent.
                for (int iShape = 0; iShape < ex.objclassslide[iSlide].listShapeInfo.Count; iShape++)//img
                {
                    dinnerclass sDiv = new dinnerclass();


                    if (ex.objclassslide[iSlide].listShapeInfo[iShape].strShapePathName != null)//if the shape is an image
                    {
                        imgclass s1 = new imgclass();//the image is declared
                        // Post-increment: the first image gets 101 and imgidint moves to 102.
                        imgid = imgidint++;
                        s1.imgid = imgid.ToString();
                        s1.imgsrc = ex.objclassslide[iSlide].listShapeInfo[iShape].strShapePathName;

                        // The image is sized to the shape at the div's origin; the div itself
                        // carries the position.
                        s1.imgstyle = "display:block;left:0px;top:0px;height:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblHeight + "px;width:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblWidth + "px;"; //the inner-CSS style syof the image
                        if (iSlide == 0)
                        {
                            s1.onload = "load1()";
                            preloder += 1;
                        }
                        s1.imgalt = "";
                        sDiv.img.Add(s1);
                        iShapeContent++;
                    }

                    // Any nonempty list is treated as having three entries: [0] ogg, [1] mp4, [2]
                    // flash. A list with fewer entries throws ArgumentOutOfRangeException at the
                    // missing index.
                    if (ex.objclassslide[iSlide].listShapeInfo[iShape].videolocation.Count > 0)//if the shape is a video
                    {
                        videoclass v1 = new videoclass();
                        // The id is slide index x shape index, both zero-based; for example, the
                        // sixth shape of the third slide gives "v2x5".
                        v1.vid = "v" + iSlide + "x" + iShape;
                        v1.vstyle = "position: absolute;display:block;left:0px;top:0px;height:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblHeight + "px;width:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblWidth + "px;";
                        sDiv.mouseout = "AListener()";
                        sDiv.mouseover = "RListener()";
                        // dividint is only incremented further down, so the id passed to ider here
                        // is the one this sDiv receives; for example, "1007" in both places.
                        sDiv.onclick = "video(ider('" + dividint + "'),-1)";
                        sourceclass s2 = new sourceclass();
                        s2.src = ex.objclassslide[iSlide].listShapeInfo[iShape].videolocation[0]; s2.type = "video/ogg";
                        v1.source.Add(s2); vidcount++;

                        sourceclass s3 = new sourceclass();
                        s3.src = ex.objclassslide[iSlide].listShapeInfo[iShape].videolocation[1]; s3.type = "video/mp4";
                        v1.source.Add(s3); vidcount++;

                        embedclass e1 = new embedclass(); e1.src = ex.objclassslide[iSlide].listShapeInfo[iShape].videolocation[2]; e1.type = "application/x-shockwave-flash";
                        e1.width = ex.objclassslide[iSlide].listShapeInfo[iShape].dblWidth.ToString();
                        e1.height = ex.objclassslide[iSlide].listShapeInfo[iShape].dblHeight.ToString();
                        e1.allowscriptaccess = "always";
                        e1.play = "false";
                        // divid here is still the current slide's number, because it is
                        // incremented only after the shape loop. The embed name "sl3x1007"
                        // therefore pairs the slide id sl3 with the shape div 1007.
                        e1.name = "sl" + divid + "x" + dividint; e1.embedid = "sl" + divid + "x" + dividint;
                        v1.embed.Add(e1); vidcount++;

                        sDiv.video.Add(v1);
                        // vidcount rises by three per video, but iShapeContent rises only once per
                        // video shape.
                        iShapeContent++;
                    }

                    // Only the first AudioInfo entry is used; its name becomes the object id and,
                    // with ".mp3" appended under the presentation folder, the file URL.
                    if (ex.objclassslide[iSlide].listShapeInfo[iShape].AudioInfo.Count != 0)//if the shape is an audio
                    {
                        objectclass o1 = new objectclass();
                        o1.data = strPresNameFrmTextBox + "/" + ex.objclassslide[iSlide].listShapeInfo[iShape].AudioInfo[0].name + ".mp3";
                        o1.id = ex.objclassslide[iSlide].listShapeInfo[iShape].AudioInfo[0].name; o1.type = "application/x-mplayer2";
                        o1.height = "0px"; o1.width = "0px";
                        // Adds three params in a fixed order: the same mp3 path as filename,
                        // playcount "true" and autostart "false".
                        for (int iParam = 0; iParam < 3; iParam++)
                        {
                            paramclass p1 = new paramclass();
                            if (iParam == 0)
                            {
                                p1.name = "filename";
                                p1.value = strPresNameFrmTextBox + "/" + ex.objclassslide[iSlide].listShapeInfo[iShape].AudioInfo[0].name + ".mp3";
                            }
                            if (iParam == 1)
                            {
                                p1.name = "playcount";
                                p1.value = "true";
                            }
                            if (iParam == 2)
                            {
                                p1.name = "autostart";
                                p1.value = "false";
                            }

                            o1.ListParamClass.Add(p1);
                        }// for(int iParam = 0; iParam < 3; iParam++)
                        sDiv.mouseout = "AListener()";
                        sDiv.mouseover = "RListener()";
                        // Same id pairing as the video click handler. If a shape has both audio
                        // and video, these handlers overwrite the video ones.
                        sDiv.onclick = "audio(ider('" + dividint + "'),-1)";
                        sDiv.objAUDIO.Add(o1);
                        // Marks the slide as containing audio; the check further down turns this
                        // into one changer() script for the slide.
                        if (switchfull == 0)
                            switchfull = 1;
                    }

                    if (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo.Count > 0)//if the shape is a text
                    {
                        // Each text run is placed relative to the shape's top-left corner. For
                        // example, text left 150 with shape left 100 gives left:50px.
                        for (int iText = 0; iText < ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo.Count; iText++)
                        {
                            String style;
                            // The literal "0" means no link; any other value makes the run an
                            // anchor that opens in a new window.
                            if (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextLinkAddress != "0")
                            {
                                aclass a1 = new aclass();
                                a1.ahref = ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextLinkAddress;
                                a1.astyle = "margin:0px; position:absolute;left:" + (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblTextLeft - ex.objclassslide[iSlide].listShapeInfo[iShape].dblLeftPos) + "px;top:" + (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblTextTop - ex.objclassslide[iSlide].listShapeInfo[iShape].dblTopPos) + "px;font-size:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].fltTextSize + "px;color:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextColor + ";font-family:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextFont + ";";
                                a1.atext = ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strText;
                                a1.atarget = "_blank";
                                a1.mouseout = "AListener()";
                                a1.mouseover = "RListener()"; sDiv.a.Add(a1);
                            }
                            else
                            {

                                preclass p1 = new preclass();
                                p1.ptext = ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strText;
                                style = "left:" + (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblTextLeft - ex.objclassslide[iSlide].listShapeInfo[iShape].dblLeftPos) + "px;top:" + (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblTextTop - ex.objclassslide[iSlide].listShapeInfo[iShape].dblTopPos) + "px;font-size:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].fltTextSize + "px;color:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextColor + ";font-family:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextFont + ";";
                                // A positive bullet position prefixes strBullet to the text unless
                                // the run is a single space. A single-space run keeps the style
                                // and plain text set just above. All three style strings are built
                                // the same way.
                                if (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblBulletPos > 0)
                                {
                                    if (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strText != " ")
                                    {
                                        style = "left:" + (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblTextLeft - ex.objclassslide[iSlide].listShapeInfo[iShape].dblLeftPos) + "px;top:" + (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblTextTop - ex.objclassslide[iSlide].listShapeInfo[iShape].dblTopPos) + "px;font-size:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].fltTextSize + "px;color:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextColor + ";font-family:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextFont + ";";
                                        p1.ptext = ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strBullet + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strText;
                                    }
                                }
                                else
                                {
                                    style = "left:" + (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblTextLeft - ex.objclassslide[iSlide].listShapeInfo[iShape].dblLeftPos) + "px;top:" + (ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].dblTextTop - ex.objclassslide[iSlide].listShapeInfo[iShape].dblTopPos) + "px;font-size:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].fltTextSize + "px;color:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextColor + ";font-family:" + ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strTextFont + ";";
                                    p1.ptext = ex.objclassslide[iSlide].listShapeInfo[iShape].listTextInfo[iText].strText;
                                }
                                p1.pstyle = style;
                                sDiv.p.Add(p1);
                            }
                        }
                        // Counts once per text shape, however many runs it holds.
                        iShapeContent++;
                    }


                    // Post-increment from 1000 with no reset between slides, so shape div ids are
                    // unique across the whole page.
                    int id = dividint++;//the enumaration of each div generated
                    sDiv.divid = id.ToString();
                    sDiv.divanim = ex.objclassslide[iSlide].listShapeInfo[iShape].anim;
                    // The z-index is compared as a string, so only the exact text "-1" puts the
                    // shape behind the others.
                    if (ex.objclassslide[iSlide].listShapeInfo[iShape].zindex == "-1")
                    { sDiv.divstyle = "z-index:-1;"; }
                    else
                    { sDiv.divstyle = "";}

                    // Adds changer(n) with the one-based slide number once, at the first unrotated
                    // shape processed after audio was seen on this slide. If every later shape on
                    // the slide is rotated, no script is added.
                    if (switchfull == 1 && ex.objclassslide[iSlide].listShapeInfo[iShape].angle == 0)
                    {
                        scriptclass t2 = new scriptclass();
                        t2.type = "text/javascript";
                        t2.srccode = "changer(" + (iSlide + 1) + ");";
                        slide.dscript.Add(t2);
                        switchfull = 2;
                    }

                    // Rotated shapes get absolute geometry plus vendor rotate transforms, and an
                    // iefix script carrying the div id, angle and the shape's ieTop and ieLeft
                    // values.
                    if (ex.objclassslide[iSlide].listShapeInfo[iShape].angle != 0)//if there is an angle
                    {
                        sDiv.divstyle = sDiv.divstyle + "left:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblLeftPos + "px;top:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblTopPos + "px;height:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblHeight + "px;width:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblWidth + "px;-moz-transform:rotate(" + ex.objclassslide[iSlide].listShapeInfo[iShape].angle + "deg);-webkit-transform:rotate( " + ex.objclassslide[iSlide].listShapeInfo[iShape].angle + "deg);-o-transform:rotate(" + ex.objclassslide[iSlide].listShapeInfo[iShape].angle + "deg);filter:progid:DXImageTransform.Microsoft.Matrix(sizingMethod='auto expand');";
                        scriptclass t2 = new scriptclass();
                        t2.type = "text/javascript";
                        t2.srccode = "iefix(" + sDiv.divid + "," + ex.objclassslide[iSlide].listShapeInfo[iShape].angle + "," + ex.objclassslide[iSlide].listShapeInfo[iShape].ieTop + "," + ex.objclassslide[iSlide].listShapeInfo[iShape].ieLeft + ");";
                        slide.dscript.Add(t2);
                    }
                    else
                    {
                        sDiv.divstyle = sDiv.divstyle + "left:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblLeftPos + "px; top:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblTopPos + "px;height:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblHeight + "px;width:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblWidth + "px;";
                    }

                    // Audio and video shapes get their geometry appended a second time; later CSS
                    // declarations win, so the net addition is cursor:pointer.
                    if (ex.objclassslide[iSlide].listShapeInfo[iShape].AudioInfo.Count > 0 || ex.objclassslide[iSlide].listShapeInfo[iShape].videolocation.Count > 0)
                    { sDiv.divstyle += "left:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblLeftPos + "px;top:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblTopPos + "px;height:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblHeight + "px;width:" + ex.objclassslide[iSlide].listShapeInfo[iShape].dblWidth + "px;cursor:pointer;"; }


                    // A shape that added no image, video or text gets a placeholder pre holding
                    // one space at font size 0. Audio-only shapes land here too, because audio
                    // does not increment the counter.
                    if (iShapeContent == 0)
                    {
                        preclass p1 = new preclass();
                        a = "left:0px;top:0px;font-size:0px;";
                        p1.pstyle = a;
                        p1.ptext = " ";
                        sDiv.p.Add(p1);
                    }

                    slide.dinner.Add(sDiv);
                    // Reset so the next shape's placeholder check starts from zero.
                    iShapeContent = 0;
                }
                // Post-increment: slides are named sl1, sl2, ... in list order, matching the names
                // used in the flash embeds.
                int idk = divid++;
                slide.divid = "sl" + idk;
                // Every slide starts hidden at full slide size with its contents clipped.
                slide.divstyle = "display:none;left:0px;top:0px;height:" + ex.slideheight + "px;width:" + ex.slidewidth + "px;overflow:hidden;";
                // Only a transition value of exactly 1 sets anim to "t"; any other value leaves it
                // unset.
                if (ex.objclassslide[iSlide].transition == 1)//if transition is true
                    slide.anim = "t";

                resizerclass.divid = "resizer";
                resizerclass.divslide.Add(slide);

                // Clears the audio state so the changer() script is judged per slide.
                switchfull = 0;

            }
            // Transform origin 0 0 keeps the top-left corner fixed when the container is
            // transformed.
            resizerclass.divstyle = "left:0px;top:0px;height:" + ex.slideheight + "px;width:" + ex.slidewidth + "px;overflow:hidden;-moz-transform-origin: 0 0;-o-transform-origin: 0 0; -webkit-transform-origin: 0 0;";
            bo.resizerclass.Add(resizerclass);


            scriptclass t = new scriptclass();
            t.type = "text/javascript";
            t.srccode = "load1();";


            // A div holding only the load1() script, added after the slides so it follows them in
            // the body.
            divresizerclass d = new divresizerclass();
            d.onloadSCRIPT.Add(t);
            bo.resizerclass.Add(d);



            // Head scripts go in a fixed order: jquery.js, script.js, animation.js, then an inline
            // block of values.
            for (int k = 0; k <= 3; k++)
            {
                scriptclass t1 = new scriptclass();
                if (k == 0)
                {
                    t1.type = "text/javascript";
                    t1.src = strPresNameFrmTextBox + "/jquery.js";
                    t1.srccode = "";

                }
                if (k == 1)
                {
                    t1.type = "text/javascript";
                    t1.src = strPresNameFrmTextBox + "/script.js";
                    t1.srccode = "";
                }
                if (k == 2)
                {
                    t1.type = "text/javascript";
                    t1.src = strPresNameFrmTextBox + "/animation.js";
                    t1.srccode = "";
                }
                if(k==3)
                {
                    t1.type = "text/javascript";
                    // Emits globals for the slide size, presentation folder, slide total and
                    // preloader count; for example, "var he=540,wi=720
                    // ,address='Deck',total=12,lod=4,bd=BrowserDetect();".
                    t1.srccode = "var he=" + ex.slideheight + ",wi=" + ex.slidewidth + " ,address='" + strPresNameFrmTextBox + "',total=" + ex.objclassslide.Count + ",lod=" + preloder + ",bd=BrowserDetect();";
                }
                h.script.Add(t1);

            }




            // Six meta tags. Index 3 sets strhttp instead of strname for the content-type entry,
            // and the description is the presentation name.
            for (int f = 0; f < 6; f++)
            {
                metaclass m = new metaclass();
                if (f == 0)
                { m.strname = "description"; m.strcontent = strPresNameFrmTextBox; }
                if (f == 1)
                { m.strname = "keywords"; m.strcontent = strPresNameFrmTextBox+",HTML5 SlideShow, HTML5 Presentation, HTML5Point Converter, ZendaVik"; }
                if (f == 2)
                { m.strname = "author"; m.strcontent = "HTML5Point"; }
                if (f == 3)
                { m.strhttp = "content-type"; m.strcontent = "text/html;charset=UTF-8"; }
                if (f == 4)
                { m.strname = "viewport"; m.strcontent = "width=device-width, initial-scale=1, maximum-scale=1, user-scalable=0"; }
                if (f == 5)
                { m.strname = "apple-mobile-web-app-capable"; m.strcontent = "yes"; }
                h.meta.Add(m);
            }


            h.title = strPresNameFrmTextBox;
            //stylesheet link
            linkclass l1 = new linkclass();
            l1.type = "text/css";
            l1.rel = "stylesheet";
            l1.href = strPresNameFrmTextBox + "/c.css";
            l1.charset = "utf-8";
            h.link.Add(l1);
            //writing head done

            //writing body 
            bo.bodystyle = "background-color:Black;height:100%;width:100%;overflow:hidden;margin:0px;";
            bo.bodyid = "bodyid";
            // Key presses and window resizes are routed to keychanger and resizer.
            bo.onkeydown = "keychanger(event)";
            bo.onresize = "resizer()";
            html.head.Add(h);
            html.body.Add(bo);
            XmlWriterSettings objXmlSettings = new XmlWriterSettings();
            // No XML declaration is written, so the output starts directly with the html element,
            // and it is indented.
            objXmlSettings.OmitXmlDeclaration = true;
            objXmlSettings.Indent = true;
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd namespace attributes to the root.
            ns.Add("", "");


            // A three-character path such as "D:\" is cut to "D:" so that adding "\\" below gives
            // "D:\Deck.html" without a doubled separator.
            if (ex.newPath.Length == 3)
            {
                ex.newPath = ex.newPath.Substring(0, ex.newPath.Length - 1);
            }

            String strHtmlPath = ex.newPath + "\\" + strPresNameFrmTextBox + ".html";



            // XmlWriter.Create creates or overwrites the file at this path.
            XmlWriter objXmlWriter = XmlWriter.Create(strHtmlPath, objXmlSettings);

            try
            {


                XmlSerializer ser = new XmlSerializer(html.GetType());
                ser.Serialize(objXmlWriter, html, ns);



            }
            finally
            {



                // Disposing flushes and closes the file even if Serialize throws; there is no
                // catch, so such an exception still reaches the caller.
                if (objXmlWriter != null) objXmlWriter.Dispose();

            }


            System.IO.StreamReader reader = new System.IO.StreamReader(strHtmlPath);
            reader.Close();

            try
            {
                // Twelve files are copied from the SupportFiles folder under the install path into
                // newPath\<name>\, overwriting existing copies. File.Copy does not create that
                // folder, so it must already exist. The first failure stops the rest, while files
                // already copied stay in place.
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\script.js", ex.newPath + "\\" + strPresNameFrmTextBox + "\\script.js", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\jquery.js", ex.newPath + "\\" + strPresNameFrmTextBox + "\\jquery.js", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\animation.js", ex.newPath + "\\" + strPresNameFrmTextBox + "\\animation.js", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\c.css", ex.newPath + "\\" + strPresNameFrmTextBox + "\\c.css", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\arrow.png", ex.newPath + "\\" + strPresNameFrmTextBox + "\\arrow.png", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\pre.png", ex.newPath + "\\" + strPresNameFrmTextBox + "\\pre.png", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\pre.gif", ex.newPath + "\\" + strPresNameFrmTextBox + "\\pre.gif", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\a.png", ex.newPath + "\\" + strPresNameFrmTextBox + "\\a.png", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\side1.png", ex.newPath + "\\" + strPresNameFrmTextBox + "\\side1.png", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\side2.png", ex.newPath + "\\" + strPresNameFrmTextBox + "\\side2.png", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\side11.png", ex.newPath + "\\" + strPresNameFrmTextBox + "\\side11.png", true);
                System.IO.File.Copy(installpath + "\\HTML5Point\\SupportFiles\\side21.png", ex.newPath + "\\" + strPresNameFrmTextBox + "\\side21.png", true);


            }
            catch
            {
                MessageBox.Show("Conversion failed: Support files could not be copied.", "HTML5Point", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Shares return code 2 with the extractor's early return, but this path has
                // already written the .html file.
                return 2;
            }


            // Reached only when the page was written and all support files were copied.
            return 1;
        }

       

    }



}
