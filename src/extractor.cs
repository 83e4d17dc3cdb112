/*
 * Converts the presentation open in a running PowerPoint instance into files and data for an HTML
 * page. PPExtractorFun copies the active file into a temporary .ppt, opens it without a window,
 * and visits each slide and shape in turn. For each shape it fills objclassslide with geometry,
 * animation strings, text lines and media references, exports the shape as a PNG, and converts
 * linked movies and sounds through encoder; fnBackgroundFix then writes a background JPG for the
 * slide. The measuring helpers paste copies of a shape, often as PNG pictures, onto a blank
 * scratch slide appended to the working copy, and leave it empty again. The main loop deletes text
 * after reading it, resets rotation before export and clears each slide before its background
 * export, so the order of these steps decides what each image shows.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Win32;
using System.Collections.Generic;
using Microsoft.Office.Interop.PowerPoint;
using Application = Microsoft.Office.Interop.PowerPoint.Application;


namespace HTML5PointDLL
{
    /// <summary>
    /// Holds the extraction results in its public fields, so one instance is filled by one
    /// PPExtractorFun call. Its lists are never cleared here, so a second call on the same instance
    /// appends to the earlier results.
    /// </summary>
    class extractor
    {
        /// <summary>
        /// Output for one slide: a transition flag and the shapes that were kept, in the slide's
        /// shape order.
        /// </summary>
        public class classslide
        {
            /// <summary>
            /// Set to 1 when the slide has an entry transition effect other than none; otherwise it
            /// keeps the default 0.
            /// </summary>
            public int transition;
            /// <summary>
            /// Only shapes that pass the fileCount check in PPExtractorFun are added here.
            /// </summary>
            public List<classShapeInfo> listShapeInfo = new List<classShapeInfo>();
        }
        /// <summary>
        /// One main-sequence effect as fnAnimationFinder computes it; PPExtractorFun flattens it
        /// into classShapeInfo.anim as "order,timming,delay,animation".
        /// </summary>
        public class classAnimInfo
        {
           /// <summary>
           /// Start time in milliseconds. It is built from trigger delays, which are given in
           /// seconds and multiplied by 1000, plus the end times of earlier effects.
           /// </summary>
           public int delay;
            /// <summary>
            /// Duration in the scale fnAnimationFinder chooses: Duration*10 for fade effects and
            /// Duration*20 for emphasis; end times are then found as timming*100.
            /// </summary>
            public int timming;
            /// <summary>
            /// The number of page or shape clicks counted so far in the sequence; effects before
            /// the first click get 0.
            /// </summary>
            public float order;
            /// <summary>
            /// "-1" for entrance effects mapped to fadein and "0" for emphasis and exit;
            /// PPExtractorFun copies "-1" into the shape's zindex.
            /// </summary>
            public string zorder;
            /// <summary>
            /// Starts empty, and fnAnimationFinder drops any entry whose label still contains
            /// neither "a" nor "video".
            /// </summary>
            public string animation="";
            /// <summary>
            /// The effect shape's ZOrderPosition, which PPExtractorFun compares against its 1-based
            /// shape loop index k; it stays 1 if reading the effect throws.
            /// </summary>
            public int shapeindex=1;
            
        }
        /// <summary>
        /// Everything the HTML side needs for one shape: rounded geometry in points, rotation, an
        /// alternate rotated position, the exported image path, animation and media lists, and text
        /// lines.
        /// </summary>
        public class classShapeInfo
        {
            public double dblWidth;
            public double dblHeight;
            public double dblLeftPos;
            public double dblTopPos;
            /// <summary>
            /// The original rotation in degrees. The exported PNG is always made with rotation 0,
            /// so this value carries the rotation.
            /// </summary>
            public float angle;
            /// <summary>
            /// Visual top-left of a rotated shape measured by fnRotationFix; it stays 0 for shapes
            /// that are not rotated.
            /// </summary>
            public double ieLeft;
            public double ieTop;
            /// <summary>
            /// A path relative to the HTML page, "folder/sN.png", where N is the running image
            /// counter j.
            /// </summary>
            public string strShapePathName;
            /// <summary>
            /// One or more effect strings joined by "/", for example
            /// "1,5,0,fadein/2,10,500,empahsis"; it stays null when the shape has no effects.
            /// </summary>
            public string anim;
            /// <summary>
            /// Set to "-1" only when one of the shape's effects is a fade-in; otherwise it stays
            /// null.
            /// </summary>
            public string zindex;
            public List<classTextInfo> listTextInfo = new List<classTextInfo>();
            /// <summary>
            /// For a linked movie it holds three relative paths, .ogg, .mp4 and .swf, that share
            /// the base name "v{slide}x{shape}".
            /// </summary>
            public List<string> videolocation = new List<string>();
            public List<audio> AudioInfo = new List<audio>();
        }
        public class audio
        {
            /// <summary>
            /// Base name of the converted sound without extension, in the form "a{slide}a{shape}".
            /// </summary>
            public string name;
        }
        /// <summary>
        /// One rendered line of text. Text shapes are split per paragraph and then per line, so
        /// each line keeps its own bounds and font.
        /// </summary>
        public class classTextInfo
        {
            public double dblTextHeight;
            public double dblTextWidth;
            public double dblTextTop;
            public double dblTextLeft;
            /// <summary>
            /// Offset of the line's left bound from the frame's left margin, set only on the first
            /// line of a bulleted paragraph; 0 elsewhere.
            /// </summary>
            public double dblBulletPos;
            public string strBullet;
            public string strText;
            public string strTextFont;
            /// <summary>
            /// A "#RRGGBB" string converted from the Office color value, which stores red in the
            /// low byte.
            /// </summary>
            public string strTextColor;
            public float fltTextSize;
            /// <summary>
            /// "0" when the line has no click hyperlink; otherwise the hyperlink address.
            /// </summary>
            public string strTextLinkAddress;
            /// <summary>
            /// Decimal digit flags: bold adds 1, italic adds 10 and underline adds 100, so bold
            /// with underline gives 101.
            /// </summary>
            public int iTextStyle;
            public int flagString;
           
        }
        /// <summary>
        /// A background cache entry. Slides whose CheckString is equal share one exported
        /// background image.
        /// </summary>
        public struct structBackground
        {
            /// <summary>
            /// Design index, master name, background color and, on versions other than "11.0", the
            /// layout index, joined with spaces.
            /// </summary>
            public string CheckString;
            /// <summary>
            /// The file name alone, without folder, for example "b3.jpg".
            /// </summary>
            public string FilePath;
        }

        /// <summary>
        /// Read after each shape and after each slide; when it is true the run closes the working
        /// copy, deletes the output folder and returns 0.
        /// </summary>
        public bool iProgStatus;

        /// <summary>
        /// The active presentation's name with its extension removed; it stays "" if reading the
        /// name throws.
        /// </summary>
        public string strPresentationName = "";
        public string strPresentationVersion = "";
        /// <summary>
        /// The background cache used by fnBackgroundFix; it is filled only for slides that follow
        /// the master background.
        /// </summary>
        public List<structBackground> listBackgroundName = new List<structBackground>();
        /// <summary>
        /// One entry per processed slide, in slide order, each "folder/bN.jpg", where N may be the
        /// index of an earlier slide whose background matched.
        /// </summary>
        public List<string> strBackgroundPathName = new List<string>();
        /// <summary>
        /// The main result: one classslide per processed slide, in slide order.
        /// </summary>
        public List<classslide> objclassslide = new List<classslide>();
        /// <summary>
        /// First the caller's target folder, then that folder combined with the presentation name
        /// from the text box, which is where all files are written.
        /// </summary>
        public string strSaveFolderPath = "";
        /// <summary>
        /// The caller's target folder before the presentation name is added.
        /// </summary>
        public string newPath = " ";
        /// <summary>
        /// Temporary working copy; it first points at the copy of the active file, then at the
        /// saved .ppt that is actually processed.
        /// </summary>
        public string strActivePresentationPath = "";
        //to fix ie rotating offest
        public float slidewidth;
        public float slideheight;

       /// <summary>
       /// Runs the whole extraction. It needs PowerPoint running with an active presentation and
       /// theForm to be a FormProgressBar. It returns 1 when all slides are done, 0 when
       /// iProgStatus aborts the run, and 2 when a working copy cannot be made or a video fails to
       /// convert; on 0 and 2 it deletes the output folder and its .html file.
       /// </summary>
       public int PPExtractorFun(object theForm, string strInstallPath , string strPresentation, string strPresNameFrmTextBox)
        {
            Application objApp;
            // Attaches to the PowerPoint instance already running rather than starting one; this
            // throws if none is registered.
            objApp = (Application)System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application");
            Presentations objPresentations = null;
            Presentation objPres = null;
            objPresentations = objApp.Presentations;
            strPresentationVersion = objApp.Version;
            // The cast throws if theForm is not a FormProgressBar. The form is closed and disposed
            // on every exit path except the cancel return.
            FormProgressBar theProgress = (FormProgressBar)theForm;

            try
            {
                // Replace removes every occurrence of the extension text, not only the trailing
                // one.
                strPresentationName = objApp.ActivePresentation.Name.Replace(Path.GetExtension(objApp.ActivePresentation.Name), "");
            }

            catch (Exception)
            {

            }

            // The copy keeps the original file name but sits in the temporary folder, so the
            // user's file is never opened for editing.
            strActivePresentationPath = Path.GetTempPath() + objApp.ActivePresentation.Name;
           
            strSaveFolderPath = strPresentation;
            try
           {
                // The third argument allows an existing temporary copy with the same name to be
                // overwritten.
                File.Copy(objApp.ActivePresentation.FullName , strActivePresentationPath, true);
            }
             
            catch (Exception)
            {
                MessageBox.Show("Conversion failed: Temporary presentaton could not be created.", "HTML5Point", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theProgress.Close();
                theProgress.Dispose();
                // 2 marks a failed conversion for the caller.
                return 2;
            }
            
            int iSlideId;
            int j = 1;
            string strShapePath;
            string text;
            int iFormatCount = 0;
            float fltNewShapeLeft=0;
            float fltNewShapeTop = 0;
            float fltNewShapeHeight=0;
            float fltNewShapeWidth= 0;
           
            int iFlag = 1;
            int fileCount = 0;

            newPath = strSaveFolderPath;
            // All shape images, media and backgrounds go into a subfolder named after the text box
            // value, and relative paths in the results start with that same name.
            strSaveFolderPath = Path.Combine(strSaveFolderPath, strPresNameFrmTextBox);
            Directory.CreateDirectory(strSaveFolderPath);

            //For Third party PowerPoints that are unusable as Addins but useable in VSTO.....
            {
                // Opens the copy read-write, as a titled file and without a window, so the slides
                // can be changed freely.
                objApp.Activate();
                objPres = objPresentations.Open(strActivePresentationPath, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
                // A leftover file from an earlier run is removed first; if it is locked, the
                // deletion error is ignored and SaveAs below decides the outcome.
                if (File.Exists(Path.GetTempPath() + "\\html5point.ppt")) { try { File.Delete(Path.GetTempPath() + "\\html5point.ppt"); } catch { } }
                try
                {
                    // Re-saves the copy in the older .ppt format with embedded fonts; all later
                    // work is done on this file.
                    objPres.SaveAs(Path.GetTempPath() + "\\html5point.ppt", PpSaveAsFileType.ppSaveAsPresentation, MsoTriState.msoTrue);
                }
                catch (Exception)
                {
                    MessageBox.Show("Conversion failed: Temporary presentaton could not be created.", "HTML5Point", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    objPres.Close();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objPres);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    try { File.Delete(strActivePresentationPath); } catch { }
                    // Deletes the partly created output folder and the page file next to it,
                    // ignoring errors if either is missing.
                    try { Directory.Delete(strSaveFolderPath,true); File.Delete(strSaveFolderPath + ".html"); } catch { }
                    theProgress.Close();
                    theProgress.Dispose();
                    return 2;
                }
                objPres.Close();
                try { File.Delete(strActivePresentationPath); } catch { }
                // Cancel is enabled only after the working copy exists, so the cancel cleanup
                // always has a file to remove.
                theProgress.fnActiveCancel();
                strActivePresentationPath = Path.GetTempPath() + "\\html5point.ppt";
                // Reopens the .ppt copy without a window; from here on objPres is the only
                // presentation that is changed.
                objPres = objPresentations.Open(strActivePresentationPath, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
            }

            slideheight = objPres.SlideMaster.Height;
            slidewidth = objPres.SlideMaster.Width;

            // to fix category issue with the slides
            objPres.Slides.Add(objPres.Slides.Count + 1, PpSlideLayout.ppLayoutBlank );
            // The blank slide appended just above becomes the scratch slide. Its leftover shapes
            // are removed, and the measuring helpers and the export fallback paste onto
            // Slides[Count] and assume it starts empty.
            while (objPres.Slides[objPres.Slides.Count].Shapes.Count > 0)
            {
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
            }

            // Slides.Count - 1 excludes the scratch slide, so the bar counts only the real slides.
            theProgress.SetProgressBar1Range(objPres.Slides.Count - 1);//setting main progress bar slide count

            // Holds the current slide's effects sorted by shape index and is consumed from the
            // front as shapes are visited. It is reassigned only when a slide has main-sequence
            // effects, so a slide without any keeps whatever entries are left.
            List<classAnimInfo> listAnimation = new List<classAnimInfo>();

            int imax = objPres.Slides.Count - 1;

            var theHtmlForm = new HTML5PointDllClass();

            // In demo mode at most 5 slides are processed, and the bar range is lowered only when
            // the deck has more than 5.
            if ( theHtmlForm.bDemoStatus )
            {
                imax = 5;

                if (objPres.Slides.Count - 1 > 5)
                    theProgress.SetProgressBar1Range(imax);
                else
                    theProgress.SetProgressBar1Range(objPres.Slides.Count - 1);
            }


            // Both bounds apply: imax caps the demo, and Slides.Count - 1 keeps the loop off the
            // scratch slide, which stays last because nothing else adds slides.
            for (int i = 1; i <= imax && i <= (objPres.Slides.Count-1); i++)
            {
                classslide objclassslide = new classslide();
                // The slide is looked up by its ID from here on. Its index i is still passed to
                // fnAnimationFinder and fnBackgroundFix and used in output file names.
                iSlideId = objPres.Slides[i].SlideID;//Finding Slide ID
                if (objPres.Slides.FindBySlideID(iSlideId).SlideShowTransition.EntryEffect != PpEntryEffect.ppEffectNone)
                {
                    objclassslide.transition = 1;
                }
                //animation finding
                if (objPres.Slides.FindBySlideID(iSlideId).TimeLine.MainSequence.Count > 0)
                    listAnimation = fnAnimationFinder(objPres,i );

                // The second bar counts shapes on this slide. Its count is read before any shapes
                // are deleted.
                theProgress.SetProgressBar2Range(objPres.Slides.FindBySlideID(iSlideId).Shapes.Count);// setting progress bar shape count

                //Shape starts
                for (int k = 1; k <= objPres.Slides.FindBySlideID(iSlideId).Shapes.Count; k++)
                {
                    // fileCount is shared across the whole run and is never reset per shape.
                    classShapeInfo objShapeInfo = new classShapeInfo();//Shape Contents
                    //animation adding 
                    if (listAnimation.Count > 0)
                    {
                        // Because the list is sorted by shapeindex, every effect for shape k sits
                        // together at the front; the loop consumes them all and stops when the
                        // list runs out. Entries whose index is below k are not removed here.
                        while (k == listAnimation[0].shapeindex)
                        {
                            if(listAnimation[0].zorder=="-1")
                            {
                                objShapeInfo.zindex = "-1";
                            }
                            // The first effect starts the string and later ones are appended after
                            // "/". With order 1, timming 5, delay 0 and fadein the text is
                            // "1,5,0,fadein".
                            if (objShapeInfo.anim == null)
                            objShapeInfo.anim = listAnimation[0].order.ToString()+","+listAnimation[0].timming.ToString() + "," + listAnimation[0].delay.ToString() + "," + listAnimation[0].animation;
                            else
                            objShapeInfo.anim = objShapeInfo.anim +"/"+ listAnimation[0].order.ToString() + "," + listAnimation[0].timming.ToString() + "," + listAnimation[0].delay.ToString()+"," + listAnimation[0].animation;
                            listAnimation.RemoveAt(0);

                            if (listAnimation.Count == 0)
                            {
                                break;
                            }
                        }
                    }
                    //animation ends
                    objShapeInfo.dblWidth = Math.Round(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Width,2);//Width of each shape
                    // Geometry is rounded to two decimals. Each fix below may then overwrite part
                    // of it with measured values.
                    objShapeInfo.dblHeight = Math.Round(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Height,2);//Height of each shape
                    objShapeInfo.dblLeftPos = Math.Round(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Left, 2);//Left position of each shape
                    objShapeInfo.dblTopPos = Math.Round(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Top, 2);//Top position of each shape
                    objShapeInfo.angle = objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Rotation;

                    //for bug fix of Internet explorer.
                    objShapeInfo.ieLeft = 0;
                    // Left at 0 unless the rotation branch below measures a visual position.
                    objShapeInfo.ieTop = 0;

                    /*To fix shadows*/
                    if (objApp.Version != "11.0")
                    {
                        // The shadow is measured only on versions other than "11.0", and never for
                        // OLE controls, embedded OLE objects or mixed-type shapes, whose shadow is
                        // not read.
                        if (!(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type == MsoShapeType.msoOLEControlObject) && !(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type == MsoShapeType.msoEmbeddedOLEObject) &&
                            objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type != MsoShapeType.msoShapeTypeMixed)
                        {
                            // A shape counts as shadowed when the shadow size is not 100 or its
                            // blur or either offset is positive.
                            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Shadow.Size != 100 ||
                                objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Shadow.Blur > 0 ||
                                objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Shadow.OffsetX > 0 ||
                                objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Shadow.OffsetY > 0)
                            {
                                // Rotation is removed while measuring so the shadow-inclusive box
                                // is measured upright; failures to set it are ignored.
                                if (objShapeInfo.angle > 0)
                                {
                                    try
                                    {
                                        objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Rotation = 0;
                                    }
                                    catch
                                    {

                                    }
                                }
                                // The measured box includes the drawn shadow and replaces the
                                // plain geometry. All four ref values are written on every path
                                // through fnShadowFix.
                                fnShadowFix(objPres, iSlideId, k,
                                   ref fltNewShapeHeight, ref fltNewShapeWidth, ref fltNewShapeLeft, ref fltNewShapeTop);

                                objShapeInfo.dblWidth = Math.Round(fltNewShapeWidth, 2);//Width of each shape
                                objShapeInfo.dblHeight = Math.Round(fltNewShapeHeight, 2);//Height of each shape
                                objShapeInfo.dblLeftPos = Math.Round(fltNewShapeLeft, 2);//Left position of each shape
                                objShapeInfo.dblTopPos = Math.Round(fltNewShapeTop, 2);//Top position of each shape
                                // The original rotation is put back so the rotation fix below
                                // still sees a rotated shape.
                                if (objShapeInfo.angle > 0)
                                {
                                    try
                                    {
                                        objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Rotation = objShapeInfo.angle;
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                        }
                    }



                    /* IE RotationFix*/
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type != MsoShapeType.msoOLEControlObject && objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type != MsoShapeType.msoEmbeddedOLEObject)
                    {
                        // Lines and any AutoShapeType whose name contains "Callout" are measured
                        // even when they are not rotated.
                        if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Rotation > 0 || objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type == MsoShapeType.msoLine || objPres.Slides.FindBySlideID(iSlideId).Shapes[k].AutoShapeType.ToString().IndexOf("Callout") != -1)
                        {
                            // Only one fix applies per shape, checked in this order: line, then
                            // callout, then rotation.
                            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type == MsoShapeType.msoLine)
                            {
                                // A line's box can be thin or empty, so its width and height come
                                // from the size of its PNG picture; fnLineFix falls back to 2 by
                                // 2.
                                fnLineFix
                                    (objPres, iSlideId, k, ref fltNewShapeHeight, ref fltNewShapeWidth);
                                objShapeInfo.dblWidth = Math.Round(fltNewShapeWidth,2);//Width of each shape
                                objShapeInfo.dblHeight = Math.Round(fltNewShapeHeight,2);//Height of each shape

                            }
                            else if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].AutoShapeType.ToString().IndexOf("Callout") != -1)
                            {
                                // The callout's drawn extent, found by the same marker method as
                                // the rotation fix, replaces all four geometry values.
                                fnCalloutFix(objPres, iSlideId, k, ref fltNewShapeLeft, ref fltNewShapeTop, ref fltNewShapeHeight, ref fltNewShapeWidth);

                                objShapeInfo.dblLeftPos = Math.Round(fltNewShapeLeft,2);//Left position of each shape
                                objShapeInfo.dblTopPos = Math.Round(fltNewShapeTop,2);//Top position of each shape
                                objShapeInfo.dblHeight = Math.Round(fltNewShapeHeight,2);//Height of each shape
                                objShapeInfo.dblWidth = Math.Round(fltNewShapeWidth,2);//Width of each shape
                            }
                            else if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Rotation > 0)
                            {


                                // Only the visual top-left is stored, in ieLeft/ieTop; the
                                // unrotated width and height stay as read.
                                fnRotationFix
                                   (objApp, objPres, iSlideId, k, ref fltNewShapeLeft, ref fltNewShapeTop);
                                objShapeInfo.ieLeft = Math.Round(fltNewShapeLeft,2);
                                objShapeInfo.ieTop = Math.Round(fltNewShapeTop,2);


                            }

                        }
                    }
                        // Every shape is set to rotation 0 before export, so the PNG is upright
                        // and angle carries the rotation; shapes that reject the change keep
                        // theirs.
                        try
                        {
                            objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Rotation = 0;

                        }
                        catch
                        {

                        }

                    /* To fit text*/
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                    {
                        {
                            // iFlag 1 means "extract the text as HTML lines"; any other value
                            // leaves the text inside the exported image.
                            iFlag = 1;


                            // WordArt-type shapes and text with a font shadow are never extracted,
                            // so they keep their look in the PNG.
                            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type != MsoShapeType.msoTextEffect&& objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Font.Shadow == MsoTriState.msoFalse
                            )
                            {

                                //checking WordArt format
                                if (objApp.Version != "11.0")
                                {
                                    // Adds 1 for each text effect found, so any effect makes iFlag
                                    // greater than 1 and keeps the text in the image.
                                    iFlag = fnWordArtOrNot(objPres, iSlideId, k);
                                }
                                {
                                    // After every line is recorded, the shape's text is deleted so
                                    // the PNG exported below shows the shape without text.
                                    if (iFlag == 1)
                                    {
                                        // Counts the shape as having content even if the text is
                                        // not kept elsewhere.
                                        fileCount++; // to denote the shape have some text
                                        //text extraction

                                        for (int m = 1; m <= objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs().Count; m++)
                                            for (int n = 1; n <= objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines().Count; n++)
                                            {
                                                // Paragraphs and lines are 1-based ranges, so one
                                                // classTextInfo is made per rendered line, following
                                                // word wrap.
                                                classTextInfo objTextInfo = new classTextInfo();

                                                // Bounds are absolute slide coordinates in points,
                                                // rounded to two decimals.
                                                objTextInfo.dblTextHeight = Math.Round(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).BoundHeight,2);
                                                objTextInfo.dblTextLeft = Math.Round(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).BoundLeft,2);
                                                objTextInfo.dblTextTop = Math.Round(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).BoundTop,2);
                                                objTextInfo.dblTextWidth = Math.Round(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).BoundWidth,2);
                                            try
                                                {
                                                    // Lines with mixed fonts can throw here; those get
                                                    // an empty font name.
                                                    objTextInfo.strTextFont = objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).Font.Name.ToString();
                                                }
                                                catch
                                                {
                                                    objTextInfo.strTextFont = "";
                                                }

                                                System.Int64 iColor = objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).Font.Color.RGB;
                                                // The Office value keeps red in the low byte, so the
                                                // six-digit hex reads BBGGRR and is reversed in
                                                // pairs. Pure red 255 gives "0000FF", which becomes
                                                // "#FF0000".
                                                objTextInfo.strTextColor = "#" + (iColor.ToString("X6")).Substring(4, 2) + (iColor.ToString("X6")).Substring(2, 2) + (iColor.ToString("X6")).Substring(0, 2);
                                                objTextInfo.fltTextSize = objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).Font.Size;
                                                //BoldText

                                                if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).Font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    // Each style adds a different decimal digit, so the
                                                    // three flags never collide.
                                                    objTextInfo.iTextStyle = objTextInfo.iTextStyle + 1;
                                                }
                                                //ItalicText
                                                if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).Font.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    objTextInfo.iTextStyle = objTextInfo.iTextStyle + 10;
                                                }
                                                //underline Text
                                                if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).Font.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    objTextInfo.iTextStyle = objTextInfo.iTextStyle + 100;
                                                }

                                                //LinkInText
                                                objTextInfo.strTextLinkAddress = "0";
                                                // Only a click action of type hyperlink changes the
                                                // "0" default.
                                                if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).ActionSettings[PpMouseActivation.ppMouseClick].Action == PpActionType.ppActionHyperlink)
                                                {
                                                    objTextInfo.strTextLinkAddress = objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink.Address;
                                                }


                                                text = objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).Text;

                                                // A running total of extracted characters over the
                                                // whole presentation.
                                                iFormatCount = iFormatCount + text.Length;
                                                /*bullet mismatch fix */
                                                if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.ParagraphFormat.Bullet.Type == PpBulletType.ppBulletUnnumbered || objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.ParagraphFormat.Bullet.Type == PpBulletType.ppBulletNumbered)
                                                {
                                                    // The bullet type is read for the whole text range,
                                                    // so a frame with mixed bullet types gets none. Only
                                                    // the first line of each paragraph gets a bullet.
                                                    if (n < 2)
                                                    {
                                                        // A line that begins with a carriage return is an
                                                        // empty paragraph and gets no bullet.
                                                        if (fnNewLineOrNot(text))
                                                        {
                                                            // The offset is measured from the frame's left
                                                            // margin, not from the shape's edge.
                                                            objTextInfo.dblBulletPos = objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Paragraphs(m, 1).Lines(n, 1).BoundLeft - objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.MarginLeft;
                                                            objTextInfo.strBullet = fnBullet(objPres, iSlideId, k, m);
                                                        }
                                                        else
                                                        {
                                                            objTextInfo.dblBulletPos = 0;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        objTextInfo.dblBulletPos = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    objTextInfo.dblBulletPos = 0;
                                                }

                                                //Replacing enter with html tag
                                                var strTempText = text.Replace("\r\n", "");
                                                // Paragraph and line-break characters are removed,
                                                // so each line's text holds no breaks.
                                                objTextInfo.strText = strTempText.Replace("\v", "");

                                                objShapeInfo.listTextInfo.Add(objTextInfo);
                                            }

                                        //deleting Text
                                        objPres.Slides.FindBySlideID(iSlideId).Shapes[k].TextFrame.TextRange.Delete();
                                    }
                                }
                            }
                            //media extraction
                        }
                    }
                    // Media shapes are exported here and never reach the generic export below.
                    // Cancel is disabled while media is processed.
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type == MsoShapeType.msoMedia)
                    {
                        fileCount++;
                       theProgress.fnDeactiveCancel();

                        if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].MediaType == PpMediaType.ppMediaTypeMovie)
                        {
                            string strMovieSource = ""; // an embedded movie has no link data: it is published as a picture
                            // Reading the link source throws for an embedded movie, leaving the
                            // source empty.
                            try { strMovieSource = objPres.Slides.FindBySlideID(iSlideId).Shapes[k].LinkFormat.SourceFullName; } catch { }
                            // Only a linked movie whose source file exists is converted; any other
                            // movie is exported as a still image.
                            if (File.Exists(strMovieSource))
                            {

                                //Video Conversion
                                theProgress.VedioConversion();
                                // Paths are relative and include slide index i and shape index k,
                                // so "v2x3" is shape 3 on slide 2; the converted files are
                                // expected at these names.
                                objShapeInfo.videolocation.Add(strPresNameFrmTextBox + "/v" + i + "x" + k + ".ogg");
                                objShapeInfo.videolocation.Add(strPresNameFrmTextBox + "/v" + i + "x" + k + ".mp4");
                                objShapeInfo.videolocation.Add(strPresNameFrmTextBox + "/v" + i + "x" + k + ".swf");

                                var enc = new encoder();
                                try
                                {
                                    // The output base name has no extension. The shape's height
                                    // and width in points are passed to the encoder.
                                    enc.fnStartVideo(objPres.Slides.FindBySlideID(iSlideId).Shapes[k].LinkFormat.SourceFullName, strSaveFolderPath + "\\v" + i + "x" + k,
                                        objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Height, objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Width, strInstallPath);
                                }
                                catch (Exception)
                                {
                                    // A failed video conversion aborts the whole run with the same
                                    // cleanup as a failed working copy and returns 2.
                                    MessageBox.Show("Conversion failed: Video could not be converted.", "HTML5Point", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    objPres.Close();
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objPres);
                                    GC.Collect();
                                    GC.WaitForPendingFinalizers();
                                    try { File.Delete(strActivePresentationPath); } catch { }
                                    try { Directory.Delete(strSaveFolderPath, true); File.Delete(strSaveFolderPath + ".html"); } catch { }
                                    theProgress.Close();
                                    theProgress.Dispose();
                                    return 2;
                                }

                                theProgress.NotConverting();

                            }
                            else
                            {

                                // j numbers images across the whole presentation, so file names
                                // never repeat between slides.
                                strShapePath = strSaveFolderPath + "\\s" + j + ".png";
                                objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Export(strShapePath, PpShapeFormat.ppShapeFormatPNG, 800, 600, PpExportMode.ppScaleToFit);
                                objShapeInfo.strShapePathName = strPresNameFrmTextBox + "/s" + j + ".png";
                                j++;
                            }
                        }

                        // A sound shape is checked on its own, so it gets audio output even though
                        // no movie branch ran.
                        if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].MediaType == PpMediaType.ppMediaTypeSound)
                        {

                            audio objAudio = new audio();
                            try
                            {
                                // The sound is exported as WAV under a base name built from slide
                                // and shape indexes.
                                objPres.Slides.FindBySlideID(iSlideId).Shapes[k].SoundFormat.Export(strSaveFolderPath + "\\a" + i + "a" + k + ".wav");

                                // Sounds that cannot be exported leave no file and are skipped.
                                if (File.Exists(strSaveFolderPath + "\\a" + i + "a" + k + ".wav"))
                                {
                                    theProgress.AudioConversion();

                                    encoder enc1;
                                    enc1 = new encoder();
                                    // The encoder writes its outputs from the base path; the
                                    // temporary WAV is deleted afterward.
                                    enc1.fnStartAudio(strSaveFolderPath + "\\a" + i + "a" + k + ".wav", strSaveFolderPath + "\\a" + i + "a" + k, strInstallPath);
                                    objAudio.name = "a" + i + "a" + k;
                                    objShapeInfo.AudioInfo.Add(objAudio);
                                    File.Delete(strSaveFolderPath + "\\a" + i + "a" + k + ".wav");
                                    theProgress.NotConverting();
                                }
                                // Only a visible sound icon gets an image; a hidden one keeps no
                                // strShapePathName.
                                if (objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Visible == MsoTriState.msoTrue)
                                {
                                    strShapePath = strSaveFolderPath + "\\s" + j + ".png";
                                    objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Export(strShapePath, PpShapeFormat.ppShapeFormatPNG, 800, 600, PpExportMode.ppScaleToFit);
                                    objShapeInfo.strShapePathName = strPresNameFrmTextBox + "/s" + j + ".png";
                                    j++;
                                }
                            }

                            catch
                            {
                                // Any failure in the sound handling undoes this shape's fileCount
                                // increase.
                                fileCount--;
                            }
                        }
                        // Cancel is enabled again once media handling is done.
                        theProgress.fnActiveCancel();
                    }
                    //smartart fix
                    else if (objApp.Version != "11.0" && objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type == MsoShapeType.msoSmartArt)
                    {
                        // SmartArt is rendered by way of a PNG paste on the scratch slide. It is
                        // not exported directly.
                        strShapePath = strSaveFolderPath + "\\s" + j + ".png";
                        fnSmartartFix(objPres, iSlideId, k, strShapePath);

                        objShapeInfo.strShapePathName = strPresNameFrmTextBox + "/s" + j + ".png";
                        fileCount++;
                        j++;
                    }
                    else if (objApp.Version != "11.0" && objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Type == MsoShapeType.msoPlaceholder && objPres.Slides.FindBySlideID(iSlideId).Shapes[k].PlaceholderFormat.ContainedType == MsoShapeType.msoSmartArt)//smartart fix
                    {
                        // A placeholder that holds SmartArt gets the same treatment as a SmartArt
                        // shape.
                        strShapePath = strSaveFolderPath + "\\s" + j + ".png";
                        fnSmartartFix(objPres, iSlideId, k, strShapePath);
                        objShapeInfo.strShapePathName = strPresNameFrmTextBox + "/s" + j + ".png";
                        fileCount++;
                        j++;
                    }
                    else
                    {
                        // Every other shape gets its own PNG, scaled to fit 800 by 600 pixels.
                        strShapePath = strSaveFolderPath + "\\s" + j + ".png";
                        try
                        {
                            // If a shape cannot be exported, the catch below writes an invisible 5
                            // by 5 rectangle image instead, so every "sN.png" path still points to
                            // a real file.
                            objPres.Slides.FindBySlideID(iSlideId).Shapes[k].Export(strShapePath, PpShapeFormat.ppShapeFormatPNG, 800, 600, PpExportMode.ppScaleToFit);
                        }
                        catch
                        {
                            objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, objPres.Slides[i].Shapes[k].Left, objPres.Slides[i].Shapes[k].Top, 5, 5);
                            objPres.Slides[objPres.Slides.Count].Shapes[1].Fill.Visible = MsoTriState.msoFalse;
                            objPres.Slides[objPres.Slides.Count].Shapes[1].Line.Visible = MsoTriState.msoFalse;
                            objPres.Slides[objPres.Slides.Count].Shapes[1].Export(strShapePath, PpShapeFormat.ppShapeFormatPNG, 800, 600, PpExportMode.ppScaleToFit);
                            objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                        }
                        objShapeInfo.strShapePathName = strPresNameFrmTextBox + "/s" + j + ".png";
                        fileCount++;
                        j++;

                    }

                    // The shape is kept only when fileCount is positive. The count is never reset
                    // per shape, so once any content has been counted, every later shape passes.
                    if (fileCount > 0)
                        objclassslide.listShapeInfo.Add(objShapeInfo);// to denote that shape contain some contents
                    //main progress bar
                    if (iProgStatus == true)
                    {
                        // Cancel is checked after every shape. It closes the working copy,
                        // releases the COM object, deletes the temporary file and the output, and
                        // returns 0.
                        objPres.Close();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objPres);
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        try { File.Delete(strActivePresentationPath); } catch { }
                        try { Directory.Delete(strSaveFolderPath,true); File.Delete(strSaveFolderPath + ".html"); } catch { }
                        return 0;
                    }
                     // Advances the shape bar for the current slide.
                     theProgress.StepUpProgressbar2Range();
                    
                }
                // All shapes are deleted so the background export below shows only the slide
                // background.
                while (objPres.Slides.FindBySlideID(iSlideId).Shapes.Count > 0)
                {
                    objPres.Slides.FindBySlideID(iSlideId).Shapes[1].Delete();
                }
                // The background name from fnBackgroundFix may be an earlier slide's file when the
                // backgrounds match.
                strBackgroundPathName.Add(strPresNameFrmTextBox + "/" + fnBackgroundFix(objPres, i, strSaveFolderPath));

                // this is used because the local variable has the same name as the result list.
                this.objclassslide.Add(objclassslide);
                //progress bar
                
                if (iProgStatus == true)
                {
                    // Cancel is checked again after each slide, with the same cleanup as the
                    // per-shape check.
                    objPres.Close();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objPres);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    try { File.Delete(strActivePresentationPath); } catch { }
                    try { Directory.Delete(strSaveFolderPath, true); File.Delete(strSaveFolderPath + ".html"); } catch { }
                    return 0;
                }
                // Advances the slide bar.
                theProgress.StepUpProgressbar1Range();

            }


            // The working copy is closed without saving, so all deletions made during extraction
            // are dropped.
            objPres.Close();
            theProgress.Close();
            theProgress.Dispose();

            // The explicit release followed by two collect-and-finalize rounds frees the COM
            // references so the temporary file is not locked when it is deleted.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(objPres);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            
            try { File.Delete(strActivePresentationPath); } catch { }
            // 1 tells the caller that all slides were extracted.
            return 1;
        }



         /// <summary>
         /// Turns a paragraph's bullet into a text prefix. Numbered bullets become the number
         /// followed by ". ", for example "3. ". Unnumbered bullets with one of the listed
         /// character codes become the glyph shown beside that code. Any other code, any other type
         /// or any exception gives "• ".
         /// </summary>
         string fnBullet(Presentation objPres, int iSlideId, int iShapeIndex, int para)
        {

            try
            {
                if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Type == PpBulletType.ppBulletNumbered)
                {
                    // Bullet.Number is the paragraph's own number in its list, so the third item
                    // gives "3. ".
                    return (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Number.ToString() + ". ");
                }
                if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Type == PpBulletType.ppBulletUnnumbered)
                {
                    // The bullet character is read as a number code and compared with fixed
                    // values; each match returns the glyph in the comment next to it.
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Character == 8226)//●
                    {
                        return ("• ");
                    }
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Character == 111)//○
                    {
                        return ("○ ");
                    }
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Character == 113)//❏
                    {
                        return ("❏  ");
                    }
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Character == 118)//❖
                    {
                        return ("❖  ");
                    }
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Character == 167)// ▪
                    {
                        return ("▪ ");
                    }
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Character == 216)//➢
                    {
                        return ("➢  ");
                    }
                    if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame.TextRange.Paragraphs(para, 1).ParagraphFormat.Bullet.Character == 252)//✓ 
                    {
                        return ("✓  ");
                    }

                }
            }
            catch
            {

               // Text ranges that do not expose bullet details fall back to the plain bullet.
               return "• ";
            }


            // Reached for numbered types not handled above or for unknown characters.
            return "• ";

        }

         /// <summary>
         /// Finds where a rotated shape's drawn image starts. The shape and a 50 by 50 marker
         /// rectangle placed beyond its bottom-right are grouped, and the group is pasted as a
         /// picture. The picture's width and height, taken from the marker's known far corner, give
         /// the visual left and top. Left and Top receive the result; the scratch slide is emptied
         /// afterward.
         /// </summary>
         void fnRotationFix(Application objApp, Presentation objPres, int iSlideId, int iShapeIndex, ref float Left, ref float Top)
        {

            // The clipboard keeps this copy for both the plain paste and the PNG paste below.
            objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Copy();

            try
            {
                // A failed paste is retried, copying again each time, until the scratch slide
                // holds exactly one shape or 10 attempts have passed.
                objPres.Slides[objPres.Slides.Count].Shapes.Paste();
            }
            catch
            {
                for (int j = 0; objPres.Slides[objPres.Slides.Count].Shapes.Count != 1 && j < 10; j++)
                {
                    objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Copy();
                    try
                    {
                        objPres.Slides[objPres.Slides.Count].Shapes.Paste();

                    }
                    catch
                    {

                    }
                }
            }

            // If nothing was pasted, the else branch falls back to the shape's own Left and Top.
            if (objPres.Slides[objPres.Slides.Count].Shapes.Count > 0)
            {


                // Shape 2 is a PNG of the rotated shape, and its size is the shape's drawn
                // bounding box.
                objPres.Slides[objPres.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse, "", 0, "", MsoTriState.msoFalse);
                // The marker is placed that picture's width plus 50 points to the right of the
                // shape's Left, and likewise below, so it lies past the drawn shape.
                var fltPaste1Left = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Left + objPres.Slides[objPres.Slides.Count].Shapes[2].Width + 50;
                var fltPaste1Top = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Top + objPres.Slides[objPres.Slides.Count].Shapes[2].Height + 50;
                // The measuring picture is removed so shape 2 becomes the marker added next.
                objPres.Slides[objPres.Slides.Count].Shapes[2].Delete();

                objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, fltPaste1Left, fltPaste1Top, 50, 50);

                // The group's bottom-right corner is the marker's far corner; with Left 100,
                // picture width 80 and marker left 230, the right edge is 280.
                var fltGroupBottom = 50 + fltPaste1Top;
                var fltGroupRight = 50 + fltPaste1Left;


                string[] objRange;
                objRange = new string[2];

                objRange[0] = objPres.Slides[objPres.Slides.Count].Shapes[1].Name;
                objRange[1] = objPres.Slides[objPres.Slides.Count].Shapes[2].Name;

                try
                {
                    // Grouping the pasted shape with the marker makes one picture whose right and
                    // bottom edges are known.
                    objPres.Slides[objPres.Slides.Count].Shapes.Range(objRange).Group();
                }
                catch
                {
                    // Some shapes cannot be grouped. A plain rectangle with the same box and
                    // rotation is added as shape 3 and then takes the place of the pasted shape.
                    objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle,
                        objPres.Slides[objPres.Slides.Count].Shapes[1].Left, objPres.Slides[objPres.Slides.Count].Shapes[1].Top,
                        objPres.Slides[objPres.Slides.Count].Shapes[1].Width, objPres.Slides[objPres.Slides.Count].Shapes[1].Height);
                    objPres.Slides[objPres.Slides.Count].Shapes[3].Rotation = objPres.Slides[objPres.Slides.Count].Shapes[1].Rotation;
                    // After this delete and the next add-and-delete, shape 1 is the substitute
                    // rectangle and shape 2 a fresh marker, ready to be grouped.
                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                    objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, fltPaste1Left, fltPaste1Top, 50, 50);
                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();

                    objRange[0] = objPres.Slides[objPres.Slides.Count].Shapes[1].Name;
                    objRange[1] = objPres.Slides[objPres.Slides.Count].Shapes[2].Name;

                    objPres.Slides[objPres.Slides.Count].Shapes.Range(objRange).Group();
                }


                objPres.Slides[objPres.Slides.Count].Shapes[1].Copy();
                // The group is pasted as a PNG. Its width runs from the shape's drawn left edge to
                // the marker's right edge.
                objPres.Slides[objPres.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse, "", 0, "", MsoTriState.msoFalse);
                // Subtracting the picture size from the known corner gives the drawn top-left,
                // plus 1; with right edge 280 and picture width 185, Left is 96.
                Left = fltGroupRight - objPres.Slides[objPres.Slides.Count].Shapes[2].Width + 1;
                Top = fltGroupBottom - objPres.Slides[objPres.Slides.Count].Shapes[2].Height + 1;

            }
            else
            {
                Left = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Left;
                Top = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Top;
            }
            try
            {
                // Removes the group and the picture. A third delete covers the fallback case, and
                // the exception thrown when fewer shapes remain is ignored.
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
            }
            catch
            {

            }

        }

         /// <summary>
         /// Measures a shape's drawn box with its shadow. A PNG paste gives Height and Width, and
         /// the marker-and-group method used by fnRotationFix gives Left and Top. If no paste
         /// succeeds it returns the shape's own box. The scratch slide is always emptied before
         /// returning.
         /// </summary>
         void fnShadowFix(Presentation objPres, int iSlideId, int iShapeIndex, ref float Height, ref float Width, ref float Left, ref float Top)
        {
            // The caller sets the rotation to 0 first, so this measures the upright shape with its
            // shadow.
            objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Copy();


            try
            {
                // A failed paste is retried up to 10 times, copying again each time, until one
                // shape is on the scratch slide.
                objPres.Slides[objPres.Slides.Count].Shapes.Paste();
            }
            catch
            {
                for (int j = 0; objPres.Slides[objPres.Slides.Count].Shapes.Count != 1 && j < 10; j++)
                {
                    objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Copy();
                    try
                    {
                        objPres.Slides[objPres.Slides.Count].Shapes.Paste();

                    }
                    catch
                    {

                    }
                }
            }

            if (objPres.Slides[objPres.Slides.Count].Shapes.Count > 0)
            {


                // The PNG picture includes the shadow, so its size is the box the HTML must
                // reserve.
                objPres.Slides[objPres.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse, "", 0, "", MsoTriState.msoFalse);

                Height = objPres.Slides[objPres.Slides.Count].Shapes[2].Height;
                Width = objPres.Slides[objPres.Slides.Count].Shapes[2].Width;

                // The marker is placed past the shadowed picture's extent, measured from the
                // shape's Left and Top.
                var fltPaste1Left = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Left + objPres.Slides[objPres.Slides.Count].Shapes[2].Width + 50;
                var fltPaste1Top = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Top + objPres.Slides[objPres.Slides.Count].Shapes[2].Height + 50;
                objPres.Slides[objPres.Slides.Count].Shapes[2].Delete();

                objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, fltPaste1Left, fltPaste1Top, 50, 50);

                // Far corner of the marker, used below to recover the drawn left and top.
                var fltGroupBottom = 50 + fltPaste1Top;
                var fltGroupRight = 50 + fltPaste1Left;


                string[] objRange;
                objRange = new string[2];

                objRange[0] = objPres.Slides[objPres.Slides.Count].Shapes[1].Name;
                objRange[1] = objPres.Slides[objPres.Slides.Count].Shapes[2].Name;

                try
                {
                    // Groups the pasted shape with the marker so one picture spans from the drawn
                    // top-left to the known corner.
                    objPres.Slides[objPres.Slides.Count].Shapes.Range(objRange).Group();
                }
                catch
                {

                    // When grouping fails, a rectangle with the same box and rotation stands in
                    // for the pasted shape before a second attempt.
                    objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle,
                        objPres.Slides[objPres.Slides.Count].Shapes[1].Left, objPres.Slides[objPres.Slides.Count].Shapes[1].Top,
                        objPres.Slides[objPres.Slides.Count].Shapes[1].Width, objPres.Slides[objPres.Slides.Count].Shapes[1].Height);
                    objPres.Slides[objPres.Slides.Count].Shapes[3].Rotation = objPres.Slides[objPres.Slides.Count].Shapes[1].Rotation;
                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                    objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, fltPaste1Left, fltPaste1Top, 50, 50);
                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();

                    objRange[0] = objPres.Slides[objPres.Slides.Count].Shapes[1].Name;
                    objRange[1] = objPres.Slides[objPres.Slides.Count].Shapes[2].Name;
                    try
                    {
                        // If the second attempt also fails, the box of the first scratch shape is
                        // used for all four values and the method returns early.
                        objPres.Slides[objPres.Slides.Count].Shapes.Range(objRange).Group();
                    }
                    catch
                    {
                        {
                            // Shape 1 at this point is the substitute rectangle, so its plain box
                            // is used without the shadow.
                            Height = objPres.Slides[objPres.Slides.Count].Shapes[1].Height;
                            Width = objPres.Slides[objPres.Slides.Count].Shapes[1].Width;
                            Left = objPres.Slides[objPres.Slides.Count].Shapes[1].Left;
                            Top = objPres.Slides[objPres.Slides.Count].Shapes[1].Top;
                            try
                            {
                                // The scratch slide is emptied before the early return, because
                                // later measurements assume it starts empty.
                                while (objPres.Slides[objPres.Slides.Count].Shapes.Count > 0)
                                {
                                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                                }
                            }
                            catch
                            {

                            }

                            // Skips the picture measurement, which needs a group.
                            return;


                        }
                    }
                }


                objPres.Slides[objPres.Slides.Count].Shapes[1].Copy();
                objPres.Slides[objPres.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse, "", 0, "", MsoTriState.msoFalse);
                // Drawn top-left from the group picture, worked out as in fnRotationFix.
                Left = fltGroupRight - objPres.Slides[objPres.Slides.Count].Shapes[2].Width + 1;
                Top = fltGroupBottom - objPres.Slides[objPres.Slides.Count].Shapes[2].Height + 1;

            }
            else
            {
                // Nothing could be pasted, so the shape's own unshadowed box is returned.
                Height = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Height;
                Width = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Width;
                Left = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Left;
                Top = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Top;
            }
            try
            {
                // Every scratch shape is deleted, whatever count the paths above left behind.
                while (objPres.Slides[objPres.Slides.Count].Shapes.Count > 0)
                {
                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                }
            }
            catch
            {

            }


        }

         /// <summary>
         /// Scores text effects through TextFrame2. It starts at 1 and adds 1 for each of six
         /// checks, so 1 means none was found and the caller extracts the text. Non-solid text fill
         /// and a reflection add 1 each. So do a shadow type and a WordArt format other than mixed,
         /// any positive 3D rotation, and a positive preset 3D format.
         /// </summary>
         int fnWordArtOrNot
            (Presentation objPres, int iSlideId, int iShapeIndex)
        {
            int flag = 1;
            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame2.TextRange.Font.Fill.Type != MsoFillType.msoFillSolid)
            {
                flag = flag + 1;
            }
            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame2.TextRange.Font.Reflection.Type != MsoReflectionType.msoReflectionTypeNone)
            {
                flag = flag + 1;
            }
            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame2.TextRange.Font.Shadow.Type != MsoShadowType.msoShadowMixed)
            {
                flag = flag + 1;
            }
            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame2.TextRange.Font.WordArtformat != MsoPresetTextEffect.msoTextEffectMixed)
            {
                flag = flag + 1;

            }
            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame2.ThreeD.RotationX > 0 ||
                objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame2.ThreeD.RotationY > 0 ||
               objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame2.ThreeD.RotationZ > 0)
            {
                flag = flag + 1;
            }
            if (objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].TextFrame2.ThreeD.PresetThreeDFormat > 0)
            {
                flag = flag + 1;
            }

            return flag;
        }

         /// <summary>
         /// Builds the list of main-sequence effects for the slide at index iSlideIndex. For each
         /// effect it finds the shape's z-order position, a start delay in milliseconds, a duration
         /// and a label. Entries are kept only when their label qualifies and their shape passes
         /// the text check. The list is sorted by shape index, and PPExtractorFun consumes it in
         /// that order.
         /// </summary>
         List<classAnimInfo> fnAnimationFinder(Presentation objPres, int iSlideIndex)
        {
            string inbuiltanimation = "";
            string animtriggertype = "";
            int q = 0;
            int sno;
            // The latest end time found among effects that an after-previous effect must wait for.
            int lastdelaymax = 0;
            int iClickOrder = 0;
            // Parallel to the effects as they are visited: 0 for click, 1 for after previous, 2
            // for with previous. It is indexed by effect position minus one, while Sequences holds
            // only the kept effects.
            List<int> listTriggerTypes = new List<int>();
            List<classAnimInfo> Sequences = new List<classAnimInfo>();
            for (int ind = 1; ind <= objPres.Slides[iSlideIndex].TimeLine.MainSequence.Count; ind++)
            {
                classAnimInfo objClassAnimInfo = new classAnimInfo();

                // Any failure on an effect is swallowed, and the entry keeps its defaults:
                // shapeindex 1 and an empty label, which the filter below rejects.
                try
                {
                    // ZOrderPosition matches the 1-based index in the slide's Shapes collection,
                    // which PPExtractorFun walks as k.
                    objClassAnimInfo.shapeindex = objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Shape.ZOrderPosition;
                animtriggertype = objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.TriggerType.ToString();
                if (animtriggertype == MsoAnimTriggerType.msoAnimTriggerOnPageClick.ToString() | animtriggertype == MsoAnimTriggerType.msoAnimTriggerOnShapeClick.ToString())
                {
                    

                    listTriggerTypes.Add(0);
                    iClickOrder++;/*the click that starts this effect*/
                    // A click effect starts from its own trigger delay, converted from seconds to
                    // milliseconds; 0.5 s gives 500.
                    objClassAnimInfo.delay = (int)Math.Round(objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.TriggerDelayTime * 1000);
                }
                if (animtriggertype == MsoAnimTriggerType.msoAnimTriggerAfterPrevious.ToString())
                {
                    listTriggerTypes.Add(1);
                    if (Sequences.Count != 0)
                    {
                        // ind - 2 is the position of the previous effect in listTriggerTypes,
                        // because this effect's entry was just added at ind - 1.
                        q = ind - 2;
                        lastdelaymax = 0;
                        if (listTriggerTypes[q] == 1 | listTriggerTypes[q] == 0)
                        {
                            // End time = delay + timming*100. A fade lasting 0.5 s has timming 5,
                            // so an effect starting at 0 ends at 500.
                            lastdelaymax = Sequences[Sequences.Count - 1].delay + Sequences[Sequences.Count - 1].timming * 100;
                        }


                        while (q >= 0 && (listTriggerTypes[q] == 2 || listTriggerTypes[q + 1] == 2)) // the with-previous group and the effect it starts with
                        {
                            // Takes the latest end time across the run of with-previous effects,
                            // so this effect waits for the longest one.
                            if (lastdelaymax < Sequences[q].delay + Sequences[q].timming * 100)
                            {
                                lastdelaymax = Sequences[q].delay + Sequences[q].timming * 100;
                            }
                            q = q - 1;
                        }
                        // Adds this effect's own trigger delay. After a click fade ending at 500
                        // with no extra delay, the result is 500.
                        objClassAnimInfo.delay = (int)Math.Round(lastdelaymax + objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.TriggerDelayTime * 1000);
                    }
                    else
                    {
                        // With nothing recorded before it, only its own trigger delay applies.
                        objClassAnimInfo.delay = (int)Math.Round(objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.TriggerDelayTime * 1000);
                    }
                }
                if (animtriggertype == MsoAnimTriggerType.msoAnimTriggerWithPrevious.ToString())
                {
                    listTriggerTypes.Add(2);
                    // ind - 1 is this effect's own entry, since its type was just added.
                    q = ind - 1;

                    objClassAnimInfo.delay = 0;
                    // sno walks back through Sequences while q walks back through
                    // listTriggerTypes.
                    sno = Sequences.Count - 1;


                    if (Sequences.Count != 0)
                    {
                        if (listTriggerTypes[q] == 1)
                        {
                            objClassAnimInfo.delay = (int)Math.Round(Sequences[Sequences.Count - 1].delay + Sequences[Sequences.Count - 1].timming * 100 + objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.TriggerDelayTime * 1000);
                        }
                        // Walks back through the with-previous run, taking the start delay of the
                        // entry it reaches and adding this effect's trigger delay. After a click
                        // at 0, a with-previous effect with 0.2 s delay gets 200.
                        do
                        {
                            objClassAnimInfo.delay = (int)Math.Round(Sequences[sno].delay + objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.TriggerDelayTime * 1000);
                            q--;
                            sno--;
                            // Stops at the start of either list before it is indexed below zero.
                            if (q < 0 || sno < 0)
                            {
                                break;
                            }
                        } while (listTriggerTypes[q] == 2);
                    }
                    else
                    {
                        objClassAnimInfo.delay = (int)Math.Round(objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.TriggerDelayTime * 1000);
                    }

                }
                //Check whether it has brand files of custom animations
                inbuiltanimation = objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].EffectType.ToString();
                // Exit effects become fadeout. For other effects, emphasis names become
                // "empahsis", media play keeps its effect name until the check below, and
                // everything else becomes fadein.
                if (objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Exit == MsoTriState.msoFalse)
                {
                    // IndexOf on the comma-joined list matches substrings, so any effect name that
                    // occurs inside the list text counts as emphasis.
                    if (("msoAnimEffectChangeFillColor,msoAnimEffectChangeFontColor,msoAnimEffectChangeFontStyle,msoAnimEffectGrowShrink,msoAnimEffectTransparency,msoAnimEffectChangeFont,msoAnimEffectChangeFontSize," +
"msoAnimEffectChangeLineColor,msoAnimEffectSpin,msoAnimEffectBoldFlash,msoAnimEffectBrushOnUnderline,msoAnimEffectColorWave,msoAnimEffectComplementaryColor2,msoAnimEffectDarken,msoAnimEffectFlashBulb," +
"msoAnimEffectVerticalGrow,msoAnimEffectBrushOnColor,msoAnimEffectColorBlend,msoAnimEffectComplementaryColor,msoAnimEffectContrastingColor,msoAnimEffectDesaturate,msoAnimEffectLighten,msoAnimEffectFlicker," +
"msoAnimEffectStyleEmphasis,msoAnimEffectGrowWithColor,msoAnimEffectTeeter,msoAnimEffectBlast,msoAnimEffectBoldReveal,msoAnimEffectWave").IndexOf(inbuiltanimation) != -1)
                    {
                        inbuiltanimation = "empahsis";
                        // Emphasis durations are scaled by 20, not 10, so their end times come out
                        // as twice the duration in milliseconds.
                        objClassAnimInfo.timming = (int)Math.Round(objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.Duration * 20);
                        objClassAnimInfo.zorder = "0";
                    }
                    else
                    {
                        if (objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].EffectType != MsoAnimEffect.msoAnimEffectMediaPlay)
                        {
                            // Every other entrance effect is shown as a fade-in, and zorder "-1"
                            // tells PPExtractorFun to mark the shape.
                            inbuiltanimation = "fadein";
                            objClassAnimInfo.timming = (int)Math.Round(objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.Duration * 10);
                            objClassAnimInfo.zorder = "-1";
                        }
                    }
                }
                else
                {
                    inbuiltanimation = "fadeout";
                    objClassAnimInfo.timming = (int)Math.Round(objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Timing.Duration * 10);
                    objClassAnimInfo.zorder = "0";
                }
                objClassAnimInfo.animation = inbuiltanimation;
                // Media-play effects are relabeled by the media type of the shape at shapeindex:
                // sound becomes "audio" and movie becomes "video".
                if (objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].EffectType == MsoAnimEffect.msoAnimEffectMediaPlay)
                {
                        if (objPres.Slides[iSlideIndex].Shapes[objClassAnimInfo.shapeindex].MediaType == PpMediaType.ppMediaTypeSound)
                {
                        objClassAnimInfo.animation = "audio";
                    }
                    else if (objPres.Slides[iSlideIndex].Shapes[objClassAnimInfo.shapeindex].MediaType == PpMediaType.ppMediaTypeMovie)
                    {
                        objClassAnimInfo.animation = "video";
                    }
                }
                // Effects before the first click get order 0.
                objClassAnimInfo.order = iClickOrder;
                }
                catch
                {

                }
                // Skips entries whose shape index is past the end of the slide's shapes.
                if (objClassAnimInfo.shapeindex <= objPres.Slides[iSlideIndex].Shapes.Count)
                {

                    // The "a" test accepts fadein, fadeout, empahsis, audio and a media-play label
                    // left as its effect name; "video" is checked on its own because it has no
                    // "a". An empty label is rejected.
                    if (objClassAnimInfo.animation.IndexOf("a") != -1 || objClassAnimInfo.animation.IndexOf("video") != -1)
                    {

                        // Shapes without text always pass; shapes with text pass only when
                        // fnAnimSupport accepts the effect.
                        if (objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Shape.TextFrame.HasText == MsoTriState.msoFalse ||
                             fnAnimSupport(objPres, iSlideIndex, ind))
                            Sequences.Add(objClassAnimInfo);
                    }

                }

            }
            // List.Sort is not stable, so effects that target the same shape are not guaranteed to
            // keep their sequence order.
            Sequences.Sort(delegate(classAnimInfo anim1, classAnimInfo anim2)
            {return anim1.shapeindex.CompareTo(anim2.shapeindex);});
            return Sequences;
        }

         /// <summary>
         /// Accepts an effect when its display name is a prefix of the shape's text, or when either
         /// value cannot be read. An empty display name also passes, because IndexOf of an empty
         /// string returns 0.
         /// </summary>
         bool fnAnimSupport(Presentation objPres, int iSlideIndex, int ind)
        {
            try
            {
                // These reads only test that both values exist; any exception counts as support.
                objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].DisplayName.ToString();
                objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Shape.TextFrame.TextRange.Text.ToString();
            }
            catch
            {
                 return true;
            }
            if (objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].Shape.TextFrame.TextRange.Text.IndexOf((objPres.Slides[iSlideIndex].TimeLine.MainSequence[ind].DisplayName)) == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Expects a non-empty string, since str[0] throws on an empty one. It returns false only
        /// when the text starts with a carriage return.
        /// </summary>
        private bool fnNewLineOrNot(string str)
        {
            if (str[0]== '\r')
                return false;
            else
                return true;
        }

        /// <summary>
        /// Measures a line by the size of its PNG picture on the scratch slide; the picture is then
        /// deleted. If the paste or the reads fail, any pasted shape is removed and 2 by 2 points
        /// is returned.
        /// </summary>
        void fnLineFix(Presentation objPres, int iSlideId, int iShapeIndex, ref float Height, ref float Width)
        {
            try
            {
                objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Copy();
                // The clipboard copy is pasted directly as a PNG, so shape 1 on the empty scratch
                // slide is the picture.
                objPres.Slides[objPres.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse, "", 0, "", MsoTriState.msoFalse);

                Height = objPres.Slides[objPres.Slides.Count].Shapes[1].Height;
                Width = objPres.Slides[objPres.Slides.Count].Shapes[1].Width;
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();

            }
            catch
            {
                if (objPres.Slides[objPres.Slides.Count].Shapes.Count > 0)
                {
                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                }
                // Fallback size so a line still gets a small, nonzero box.
                Height = 2;
                Width = 2;
            }
        }

         /// <summary>
         /// Measures a callout's drawn box. A PNG paste gives Height and Width, and the
         /// marker-and-group method used by fnRotationFix gives Left and Top; if nothing can be
         /// pasted, the shape's own box is used. It clears up to three scratch shapes at the end.
         /// </summary>
         void fnCalloutFix(Presentation objPres, int iSlideId, int iShapeIndex, ref float Left, ref float Top, ref float Height, ref float Width)
        {

            objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Copy();

            try
            {
                // A failed paste is retried up to 10 times until exactly one shape is on the
                // scratch slide.
                objPres.Slides[objPres.Slides.Count].Shapes.Paste();
            }
            catch
            {
                for (int j = 0; objPres.Slides[objPres.Slides.Count].Shapes.Count != 1 && j < 10; j++)
                {
                    objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Copy();
                    try
                    {
                        objPres.Slides[objPres.Slides.Count].Shapes.Paste();

                    }
                    catch
                    {

                    }
                }
            }

            if (objPres.Slides[objPres.Slides.Count].Shapes.Count > 0)
            {


                // The picture's size covers the callout's pointer as well as its body.
                objPres.Slides[objPres.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse, "", 0, "", MsoTriState.msoFalse);

                Height = objPres.Slides[objPres.Slides.Count].Shapes[2].Height;
                Width = objPres.Slides[objPres.Slides.Count].Shapes[2].Width;

                // The marker is placed past the picture's extent so the group's far corner is
                // known.
                var fltPaste1Left = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Left + objPres.Slides[objPres.Slides.Count].Shapes[2].Width + 50;
                var fltPaste1Top = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Top + objPres.Slides[objPres.Slides.Count].Shapes[2].Height + 50;
                objPres.Slides[objPres.Slides.Count].Shapes[2].Delete();

                objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, fltPaste1Left, fltPaste1Top, 50, 50);

                var fltGroupBottom = 50 + fltPaste1Top;
                var fltGroupRight = 50 + fltPaste1Left;


                string[] objRange;
                objRange = new string[2];

                objRange[0] = objPres.Slides[objPres.Slides.Count].Shapes[1].Name;
                objRange[1] = objPres.Slides[objPres.Slides.Count].Shapes[2].Name;

                try
                {
                    objPres.Slides[objPres.Slides.Count].Shapes.Range(objRange).Group();
                }
                catch
                {
                    // If grouping fails, a same-box rectangle with the same rotation takes the
                    // place of the callout before it is grouped again.
                    objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle,
                        objPres.Slides[objPres.Slides.Count].Shapes[1].Left, objPres.Slides[objPres.Slides.Count].Shapes[1].Top,
                        objPres.Slides[objPres.Slides.Count].Shapes[1].Width, objPres.Slides[objPres.Slides.Count].Shapes[1].Height);
                    objPres.Slides[objPres.Slides.Count].Shapes[3].Rotation = objPres.Slides[objPres.Slides.Count].Shapes[1].Rotation;
                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                    objPres.Slides[objPres.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, fltPaste1Left, fltPaste1Top, 50, 50);
                    objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();

                    objRange[0] = objPres.Slides[objPres.Slides.Count].Shapes[1].Name;
                    objRange[1] = objPres.Slides[objPres.Slides.Count].Shapes[2].Name;

                    objPres.Slides[objPres.Slides.Count].Shapes.Range(objRange).Group();
                }


                objPres.Slides[objPres.Slides.Count].Shapes[1].Copy();
                objPres.Slides[objPres.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse, "", 0, "", MsoTriState.msoFalse);
                // Drawn top-left from the group picture, plus 1, as in fnRotationFix.
                Left = fltGroupRight - objPres.Slides[objPres.Slides.Count].Shapes[2].Width + 1;
                Top = fltGroupBottom - objPres.Slides[objPres.Slides.Count].Shapes[2].Height + 1;

            }
            else
            {
                // Nothing was pasted, so the callout's own box is used.
                Height = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Height;
                Width = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Width;
                Left = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Left;
                Top = objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Top;
            }
            try
            {
                // Up to three deletes remove the group and picture; an exception thrown when fewer
                // remain is ignored.
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
            }
            catch
            {

            }
        }

         /// <summary>
         /// Renders a SmartArt shape by pasting it as a PNG on the scratch slide and exporting that
         /// picture to path. If the paste produced nothing, no file is written even though the
         /// caller records the path.
         /// </summary>
         void fnSmartartFix(Presentation objPres, int iSlideId, int iShapeIndex, string path)
        {
            objPres.Slides.FindBySlideID(iSlideId).Shapes[iShapeIndex].Copy();

            objPres.Slides[objPres.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse, "", 0, "", MsoTriState.msoFalse);
            if (objPres.Slides[objPres.Slides.Count].Shapes.Count > 0)
            {
                // Scaled to fit 800 by 700 pixels, while other shapes use 800 by 600.
                objPres.Slides[objPres.Slides.Count].Shapes[1].Export(path, PpShapeFormat.ppShapeFormatPNG, 800, 700, PpExportMode.ppScaleToFit);
                objPres.Slides[objPres.Slides.Count].Shapes[1].Delete();
            }
        }

         /// <summary>
         /// Exports the slide's background to "b{index}.jpg" in strPath and returns the file name.
         /// The caller has already deleted every shape on the slide. Slides that follow the master
         /// are cached by a key string, so a later slide with the same key returns the earlier file
         /// and writes nothing.
         /// </summary>
         string fnBackgroundFix(Presentation objPres, int iSlideIndex, string strPath)
        {


            string strCheckString = "";
            // For example "b3.jpg" for slide 3; this name is returned unless a cached match is
            // found.
            string strBackgroundFile = "b" + iSlideIndex + ".jpg";
            Application objApp;
            // A separate Application object is created here only to read the version string.
            objApp = new Microsoft.Office.Interop.PowerPoint.Application();
            _Slide slide;
            slide = objPres.Slides[iSlideIndex];

            // Only slides that follow the master are cached; others are always exported.
            if (slide.FollowMasterBackground == MsoTriState.msoTrue)
            {
                int iDesignTemplateIndex = slide.Design.Index;
                // The key joins design index, master name and background back color, so a change
                // in any of them makes a new background image.
                strCheckString = iDesignTemplateIndex + " " + slide.Master.Name.ToString() + " "
                + slide.Background.Fill.BackColor.RGB.ToString();
                if (objApp.Version != "11.0")
                {
                    // On versions other than "11.0" the layout index is added to the key, so
                    // slides with different layouts do not share an image.
                    strCheckString = strCheckString + " " + Supporter.GetLayoutIndex(iSlideIndex); // to check whether the slide has background appied or not
                }
                if (listBackgroundName.Count > 0)
                {

                    // A linear search of the cache; the first entry with an equal key is reused.
                    for (int i = 0; i < listBackgroundName.Count; i++)
                    {

                        if (listBackgroundName[i].CheckString == strCheckString)
                        {

                            // If slides 1 and 3 have equal keys, slide 3 gets "b1.jpg" and no
                            // b3.jpg is written.
                            return listBackgroundName[i].FilePath;
                        }
                    }
                    structBackground objsBackground ;

                    objsBackground = new structBackground();// to add a background info to a list
                    objsBackground.CheckString = strCheckString;

                    // The slide has no shapes left, so the JPG at 800 by 600 shows only its
                    // background.
                    slide.Export(strPath + "\\" + strBackgroundFile, "JPG", 800, 600);
                    objsBackground.FilePath = strBackgroundFile;

                    // The new key is cached so later slides can reuse this file.
                    listBackgroundName.Add(objsBackground);
                }
                else
                {
                    // The first cacheable slide is exported and cached the same way as the branch
                    // above.
                    structBackground objsBackground;
                    objsBackground = new structBackground();
                    objsBackground.CheckString = strCheckString;
                    slide.Export(strPath + "\\" + strBackgroundFile, "JPG", 800, 600);
                    objsBackground.FilePath = strBackgroundFile;
                    listBackgroundName.Add(objsBackground);
                }
            }
            else
            {
                // A slide with its own background is exported without caching.
                slide.Export(strPath + "\\" + strBackgroundFile, "JPG", 800, 600);
            }
            // A file name with no folder; the caller adds the relative folder prefix.
            return strBackgroundFile;
        }
    }
}
