// Stand-in for PowerPoint (Microsoft.Office.Interop.PowerPoint): PowerPoint and its COM runtime are not on
// these machines. It is the running PowerPoint as HTML5PointDLL sees it: an in-memory presentation model
// over the stand-in's own XML files, with only the members the DLL calls. Pictures are plain filled boxes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType { ppSaveAsPresentation = 1 }
    public enum PpSlideLayout { ppLayoutBlank = 12 }
    public enum PpEntryEffect { ppEffectNone = 0, ppEffectFade = 1793 }
    public enum PpBulletType { ppBulletMixed = -2, ppBulletNone = 0, ppBulletUnnumbered = 1, ppBulletNumbered = 2 }
    public enum PpMouseActivation { ppMouseClick = 1 }
    public enum PpActionType { ppActionNone = 0, ppActionHyperlink = 7 }
    public enum PpMediaType { ppMediaTypeOther = 1, ppMediaTypeSound = 2, ppMediaTypeMovie = 3 }
    public enum PpShapeFormat { ppShapeFormatPNG = 2 }
    public enum PpExportMode { ppScaleToFit = 2 }
    public enum PpPasteDataType { ppPastePNG = 14 }

    // Every new Application is the same running PowerPoint: its presentations and clipboard are shared.
    public class Application
    {
        static readonly Presentations objPresentations = new Presentations();
        internal static XElement xClipboard;
        public Presentations Presentations { get { return objPresentations; } }
        public Presentation ActivePresentation { get { return objPresentations.objActive; } }
        /// <summary>
        /// Always 16.0 in this stub, whereas PowerPoint returns the version of the program that is
        /// running.
        /// </summary>
        public string Version { get { return "16.0"; } }
        /// <summary>
        /// Does nothing in this stub; PowerPoint brings its window to the front.
        /// </summary>
        public void Activate() { }
        public FileDialog get_FileDialog(MsoFileDialogType Type) { return new FileDialog(); }
    }

    public class Presentations
    {
        internal Presentation objActive;

        /// <summary>
        /// ReadOnly is ignored in this stub, so the presentation can still be saved; PowerPoint
        /// opens it read-only.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            Presentation objPres = new Presentation(FileName, Untitled == MsoTriState.msoTrue);
            if (WithWindow == MsoTriState.msoTrue)
                objActive = objPres;
            return objPres;
        }
    }

    public class _Presentation
    {
        internal readonly XElement x;
        public string FullName { get; private set; }
        public string Name { get { return Path.GetFileName(FullName); } }

        internal _Presentation(string strFile, bool bUntitled)
        {
            strFile = Path.GetFullPath(fnPath(strFile));
            using (FileStream fs = new FileStream(strFile, FileMode.Open, FileAccess.Read))
                x = XElement.Load(fs);
            int iId = 256;
            foreach (XElement xSlide in x.Elements("slide"))
                if (xSlide.Attribute("id") == null)
                    xSlide.SetAttributeValue("id", iId++);
            foreach (XElement xShape in x.Descendants("shape"))
            {
                if (xShape.Attribute("source") != null)
                    xShape.SetAttributeValue("source", Path.GetFullPath(Path.Combine(Path.GetDirectoryName(strFile), fnPath((string)xShape.Attribute("source")))));
                if (xShape.Attribute("name") == null)
                    xShape.SetAttributeValue("name", "Shape " + ++Shapes.iNameCount);
            }
            FullName = bUntitled ? "Presentation1" : strFile;
        }

        internal static string fnPath(string strPath)
        {
            return Path.DirectorySeparatorChar == '/' ? strPath.Replace('\\', '/') : strPath;
        }

        public Slides Slides { get { return new Slides(x); } }
        public Master SlideMaster { get { return new Master(x); } }

        public void Save()
        {
            using (FileStream fs = new FileStream(FullName, FileMode.Create))
                x.Save(fs);
        }

        /// <summary>
        /// FileFormat and EmbedTrueTypeFonts are ignored in this stub, which always writes its own
        /// XML; PowerPoint saves in the format asked for.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            FullName = Path.GetFullPath(fnPath(FileName));
            Save();
        }

        /// <summary>
        /// Here Close only clears ActivePresentation when it is this presentation, and no other
        /// presentation becomes active. PowerPoint closes the presentation and its window.
        /// </summary>
        public void Close()
        {
            Presentations objPresentations = new Application().Presentations;
            if (objPresentations.objActive == this)
                objPresentations.objActive = null;
        }
    }

    public class Presentation : _Presentation
    {
        internal Presentation(string strFile, bool bUntitled) : base(strFile, bUntitled) { }
    }

    public class Slides
    {
        readonly XElement x;
        internal Slides(XElement xPres) { x = xPres; }
        public int Count { get { return x.Elements("slide").Count(); } }
        public Slide this[int Index] { get { return new Slide(x.Elements("slide").ElementAt(Index - 1)); } }

        public Slide FindBySlideID(int SlideID)
        {
            return new Slide(x.Elements("slide").First(s => (int)s.Attribute("id") == SlideID));
        }

        public Slide Add(int Index, PpSlideLayout Layout)
        {
            XElement xSlide = new XElement("slide", new XAttribute("id", x.Elements("slide").Max(s => (int)s.Attribute("id")) + 1),
                new XAttribute("layout", (int)Layout), new XAttribute("background", "#FFFFFF"));
            if (Index > Count)
                x.Add(xSlide);
            else
                x.Elements("slide").ElementAt(Index - 1).AddBeforeSelf(xSlide);
            return new Slide(xSlide);
        }
    }

    public class _Slide
    {
        internal readonly XElement x;
        internal _Slide(XElement xSlide) { x = xSlide; }
        public int SlideID { get { return (int)x.Attribute("id"); } }
        public Shapes Shapes { get { return new Shapes(x); } }
        public SlideShowTransition SlideShowTransition { get { return new SlideShowTransition(x); } }
        public TimeLine TimeLine { get { return new TimeLine(x); } }
        public CustomLayout CustomLayout { get { return new CustomLayout(X.F(x, "layout", 1)); } }
        public Design Design { get { return new Design(X.F(x, "design", 1)); } }
        /// <summary>
        /// This stub's Master reads the slide's own element, so Width and Height give 720 by 540
        /// unless the slide carries them. In PowerPoint a slide's master has the presentation's
        /// slide size.
        /// </summary>
        public Master Master { get { return new Master(x); } }
        public MsoTriState FollowMasterBackground { get { return X.S(x, "followMaster", "true") == "true" ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public Background Background { get { return new Background(x); } }

        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            XElement xPres = x.Parent;
            // Any FilterName other than JPG gives a PNG in this stub. Only the shapes' fill
            // rectangles are drawn, unrotated, with no text or pictures, whereas PowerPoint
            // renders the whole slide in the requested format.
            X.fnDraw(FileName, FilterName == "JPG" ? ImageFormat.Jpeg : ImageFormat.Png, X.F(xPres, "width", 720), X.F(xPres, "height", 540),
                ScaleWidth, ScaleHeight, X.C(X.S(x, "background", "#FFFFFF")), x.Elements("shape"), 0, 0);
        }
    }

    public class Slide : _Slide
    {
        internal Slide(XElement xSlide) : base(xSlide) { }
    }

    public class CustomLayout { public int Index; internal CustomLayout(float f) { Index = (int)f; } }
    public class Design { public int Index; internal Design(float f) { Index = (int)f; } }

    public class Master
    {
        readonly XElement x;
        internal Master(XElement xElement) { x = xElement; }
        public string Name { get { return X.S(x, "master", "Office Theme"); } }
        public float Width { get { return X.F(x, "width", 720); } }
        public float Height { get { return X.F(x, "height", 540); } }
    }

    public class Background
    {
        readonly XElement x;
        internal Background(XElement xSlide) { x = xSlide; }
        public FillFormat Fill { get { return new FillFormat(x, "background"); } }
    }

    public class FillFormat
    {
        readonly XElement x;
        readonly string strAttribute;
        internal FillFormat(XElement xElement, string strName) { x = xElement; strAttribute = strName; }
        public ColorFormat BackColor { get { return new ColorFormat(X.S(x, strAttribute, "#FFFFFF")); } }
        /// <summary>
        /// Always solid in this stub; PowerPoint reports the real fill type, such as gradient or
        /// picture.
        /// </summary>
        public MsoFillType Type { get { return MsoFillType.msoFillSolid; } }
        /// <summary>
        /// Only msoFalse has an effect here: it removes the colour, so a later BackColor reads
        /// white. msoTrue is ignored, unlike PowerPoint, which shows the fill again.
        /// </summary>
        public MsoTriState Visible { set { if (value == MsoTriState.msoFalse) x.SetAttributeValue(strAttribute, null); } }
    }

    public class LineFormat
    {
        // The stand-in draws no outlines, so there is nothing to hide.
        public MsoTriState Visible { set { } }
    }

    public class ColorFormat
    {
        readonly Color objColor;
        internal ColorFormat(string strHtml) { objColor = X.C(strHtml); }
        // BGR, as PowerPoint gives it
        public int RGB { get { return objColor.R | objColor.G << 8 | objColor.B << 16; } }
    }

    public class SlideShowTransition
    {
        readonly XElement x;
        internal SlideShowTransition(XElement xSlide) { x = xSlide; }
        public PpEntryEffect EntryEffect { get { return X.E<PpEntryEffect>("ppEffect", X.S(x, "transition", "none")); } }
    }

    public class TimeLine
    {
        readonly XElement x;
        internal TimeLine(XElement xSlide) { x = xSlide; }
        public Sequence MainSequence { get { return new Sequence(x); } }
    }

    public class Sequence
    {
        readonly XElement x;
        internal Sequence(XElement xSlide) { x = xSlide; }
        public int Count { get { return x.Elements("effect").Count(); } }
        public Effect this[int Index] { get { return new Effect(x, x.Elements("effect").ElementAt(Index - 1)); } }
    }

    public class Effect
    {
        readonly XElement xSlide, x;
        internal Effect(XElement xSlideElement, XElement xEffect) { xSlide = xSlideElement; x = xEffect; }
        public Shape Shape { get { return new Shapes(xSlide)[(int)X.F(x, "shape", 1)]; } }
        public Timing Timing { get { return new Timing(x); } }
        public MsoAnimEffect EffectType { get { return X.E<MsoAnimEffect>("msoAnimEffect", X.S(x, "effect", "fade")); } }
        public MsoTriState Exit { get { return X.S(x, "exit", "false") == "true" ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }

        public string DisplayName
        {
            get
            {
                Shape objShape = Shape;
                if (objShape.TextFrame.HasText == MsoTriState.msoFalse)
                    return objShape.Name;
                return string.Concat(objShape.x.Element("p").Elements("line").Select(l => l.Value));
            }
        }
    }

    public class Timing
    {
        readonly XElement x;
        internal Timing(XElement xEffect) { x = xEffect; }
        public MsoAnimTriggerType TriggerType { get { return X.E<MsoAnimTriggerType>("msoAnimTrigger", X.S(x, "trigger", "onPageClick")); } }
        public float TriggerDelayTime { get { return X.F(x, "delay", 0); } }
        public float Duration { get { return X.F(x, "duration", 0.5f); } }
    }

    public class Shapes
    {
        internal static int iNameCount;
        readonly XElement x;
        internal Shapes(XElement xSlide) { x = xSlide; }
        public int Count { get { return x.Elements("shape").Count(); } }
        public Shape this[int Index] { get { return new Shape(x.Elements("shape").ElementAt(Index - 1)); } }

        public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
        {
            // Every shape added here is named Rectangle n and gets the same fill, whatever Type
            // is; PowerPoint names a new shape after its kind, such as Oval n.
            XElement xShape = new XElement("shape", new XAttribute("name", "Rectangle " + ++iNameCount), new XAttribute("type", "autoshape"),
                new XAttribute("autoshape", Type.ToString().Substring(8)), new XAttribute("fill", "#4472C4"));
            X.fnSetBox(xShape, new RectangleF(Left, Top, Width, Height));
            x.Add(xShape);
            return new Shape(xShape);
        }

        public void Paste()
        {
            // Returns nothing in this stub, whereas PowerPoint's Paste returns a ShapeRange of the
            // pasted shapes.
            x.Add(new XElement(Application.xClipboard));
        }

        // A picture of the copied shape: the box it covers once turned, with its shadow.
        public void PasteSpecial(PpPasteDataType DataType, MsoTriState DisplayAsIcon, string IconFileName, int IconIndex, string IconLabel, MsoTriState Link)
        {
            // DataType and the icon and link arguments are ignored here, and nothing is returned;
            // PowerPoint pastes in the requested format and returns a ShapeRange.
            XElement xPicture = new XElement("shape", new XAttribute("name", "Picture " + ++iNameCount), new XAttribute("type", "picture"),
                new XAttribute("fill", X.S(Application.xClipboard, "fill", "#FFFFFF")));
            X.fnSetBox(xPicture, X.fnBox(Application.xClipboard, true));
            x.Add(xPicture);
        }

        public ShapeRange Range(string[] Index)
        {
            return new ShapeRange(Index.Select(n => x.Elements("shape").First(s => X.S(s, "name") == n)).ToList());
        }
    }

    public class ShapeRange
    {
        readonly List<XElement> listShapes;
        internal ShapeRange(List<XElement> list) { listShapes = list; }

        // PowerPoint groups no placeholders.
        public Shape Group()
        {
            if (listShapes.Any(s => X.S(s, "type") == "placeholder"))
                throw new System.Runtime.InteropServices.COMException("Group: placeholders cannot be grouped.");
            XElement xGroup = new XElement("shape", new XAttribute("name", "Group " + ++Shapes.iNameCount), new XAttribute("type", "group"),
                listShapes.Select(s => new XElement(s)));
            X.fnSetBox(xGroup, X.fnBox(xGroup, false));
            listShapes[0].AddBeforeSelf(xGroup);
            listShapes.ForEach(s => s.Remove());
            return new Shape(xGroup);
        }
    }

    public class Shape
    {
        internal readonly XElement x;
        internal Shape(XElement xShape) { x = xShape; }
        public string Name { get { return X.S(x, "name"); } }
        public float Left { get { return X.F(x, "left"); } }
        public float Top { get { return X.F(x, "top"); } }
        public float Width { get { return X.F(x, "width"); } }
        public float Height { get { return X.F(x, "height"); } }
        public float Rotation { get { return X.F(x, "rotation"); } set { x.SetAttributeValue("rotation", X.N(value)); } }
        public MsoShapeType Type { get { return X.E<MsoShapeType>("mso", X.S(x, "type", "autoshape")); } }
        // A placeholder keeps its geometry too: "Change Shape" can make it a callout.
        public MsoAutoShapeType AutoShapeType { get { return "autoshape placeholder".Contains(X.S(x, "type", "autoshape")) ? X.E<MsoAutoShapeType>("msoShape", X.S(x, "autoshape", "rectangle")) : MsoAutoShapeType.msoShapeMixed; } }
        public MsoTriState HasTextFrame { get { return "placeholder textbox autoshape".Contains(X.S(x, "type", "autoshape")) ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public TextFrame TextFrame { get { return new TextFrame(x); } }
        public TextFrame2 TextFrame2 { get { return new TextFrame2(X.S(x, "wordart") == "true"); } }
        public ShadowFormat Shadow { get { return new ShadowFormat(X.S(x, "shadow", "0 0 0 100")); } }
        public MsoTriState Visible { get { return X.S(x, "visible", "true") == "true" ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public PpMediaType MediaType { get { return X.E<PpMediaType>("ppMediaType", X.S(x, "media", "other")); } }
        // An embedded movie has no link data: PowerPoint refuses LinkFormat on it.
        public LinkFormat LinkFormat
        {
            get
            {
                if (X.S(x, "source") == "")
                    throw new System.Runtime.InteropServices.COMException("LinkFormat: this shape is not linked.");
                return new LinkFormat { SourceFullName = X.S(x, "source") };
            }
        }
        public SoundFormat SoundFormat { get { return new SoundFormat { strSource = X.S(x, "source") }; } }
        public PlaceholderFormat PlaceholderFormat { get { return new PlaceholderFormat { ContainedType = X.E<MsoShapeType>("mso", X.S(x, "contains", "autoshape")) }; } }
        public FillFormat Fill { get { return new FillFormat(x, "fill"); } }
        public LineFormat Line { get { return new LineFormat(); } }
        public int ZOrderPosition { get { return x.ElementsBeforeSelf("shape").Count() + 1; } }

        public void Copy()
        {
            Application.xClipboard = new XElement(x);
        }

        public void Delete()
        {
            x.Remove();
        }

        public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth, int ScaleHeight, PpExportMode ExportMode)
        {
            X.fnDraw(PathName, ImageFormat.Png, Width, Height, ScaleWidth, ScaleHeight, Color.Transparent, new[] { x }, Left, Top);
        }
    }

    public class ShadowFormat
    {
        public float OffsetX, OffsetY, Blur, Size;
        public MsoShadowType Type = MsoShadowType.msoShadowMixed;

        internal ShadowFormat(string strShadow)
        {
            float[] flt = strShadow.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            OffsetX = flt[0]; OffsetY = flt[1]; Blur = flt[2]; Size = flt[3];
        }
    }

    public class LinkFormat { public string SourceFullName; }
    public class PlaceholderFormat { public MsoShapeType ContainedType; }

    public class SoundFormat
    {
        internal string strSource;

        public void Export(string FileName)
        {
            using (FileStream fsIn = new FileStream(strSource, FileMode.Open, FileAccess.Read))
            using (FileStream fsOut = new FileStream(_Presentation.fnPath(FileName), FileMode.Create))
                fsIn.CopyTo(fsOut);
        }
    }

    // Plain text is not WordArt: solid fill, no reflection, no text effect, no 3-D.
    public class TextFrame2
    {
        readonly bool bWordArt;
        internal TextFrame2(bool bIsWordArt) { bWordArt = bIsWordArt; }
        public TextFrame2 TextRange { get { return this; } }
        public TextFrame2 Font { get { return this; } }
        public FillFormat Fill { get { return new FillFormat(null, null); } }
        public ShadowFormat Shadow { get { return new ShadowFormat("0 0 0 100"); } }
        public ReflectionFormat Reflection { get { return new ReflectionFormat(); } }
        public MsoPresetTextEffect WordArtformat { get { return bWordArt ? MsoPresetTextEffect.msoTextEffect1 : MsoPresetTextEffect.msoTextEffectMixed; } }
        public ThreeDFormat ThreeD { get { return new ThreeDFormat(); } }
    }

    public class ReflectionFormat { public MsoReflectionType Type = MsoReflectionType.msoReflectionTypeNone; }

    public class ThreeDFormat
    {
        public float RotationX, RotationY, RotationZ;
        public MsoPresetThreeDFormat PresetThreeDFormat = MsoPresetThreeDFormat.msoPresetThreeDFormatMixed;
    }

    public class TextFrame
    {
        readonly XElement x;
        internal TextFrame(XElement xShape) { x = xShape; }
        /// <summary>
        /// Fixed at 7.2 in this stub; PowerPoint returns the shape's own left margin, which is 7.2
        /// points only by default.
        /// </summary>
        public float MarginLeft { get { return 7.2f; } }
        public MsoTriState HasText { get { return x.Elements("p").Elements("line").Any(l => l.Value != "") ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public TextRange TextRange { get { return new TextRange(x, x.Elements("p").Elements("line").ToList(), 1); } }
    }

    // A run of whole lines of one shape: its paragraphs, its lines, where they stand and how they look.
    public class TextRange
    {
        readonly XElement xShape;
        readonly List<XElement> listLines;
        public int Count { get; private set; }

        internal TextRange(XElement xShapeElement, List<XElement> list, int iCount)
        {
            xShape = xShapeElement; listLines = list; Count = iCount;
        }

        // With neither Start nor Length given, as in PowerPoint, all of them.
        public TextRange Paragraphs(int Start = -1, int Length = -1)
        {
            if (Start == -1) { Start = 1; Length = int.MaxValue; }
            List<XElement> listParas = listLines.Select(l => l.Parent).Distinct().Skip(Start - 1).Take(Length).ToList();
            return new TextRange(xShape, listParas.SelectMany(p => p.Elements("line")).ToList(), listParas.Count);
        }

        public TextRange Lines(int Start = -1, int Length = -1)
        {
            if (Start == -1) { Start = 1; Length = int.MaxValue; }
            List<XElement> list = listLines.Skip(Start - 1).Take(Length).ToList();
            return new TextRange(xShape, list, list.Count);
        }

        public string Text
        {
            get
            {
                return string.Concat(listLines.Select(l => l.Value +
                    (!l.ElementsAfterSelf("line").Any() && l.Parent.ElementsAfterSelf("p").Any() ? "\r" : "")));
            }
        }

        XElement xFirst { get { return listLines.FirstOrDefault() ?? new XElement("line"); } }
        public Font Font { get { return new Font(xFirst); } }
        public ActionSettings ActionSettings { get { return new ActionSettings { strLink = X.S(xFirst, "link", null) }; } }
        public TextRange ParagraphFormat { get { return this; } }
        public TextRange Bullet { get { return this; } }

        /// <summary>
        /// Text bounds here are estimates: each line is 1.2 times its font size tall, and each
        /// character is half its size wide, capped at the shape width less 14.4. A 10-character,
        /// 20-point line in a shape 300 wide gives a width of min(100, 285.6) = 100 and a height of
        /// 24. PowerPoint measures the laid-out text.
        /// </summary>
        float fltLineHeight(XElement xLine) { return X.F(xLine, "size", 18) * 1.2f; }
        public float BoundLeft { get { return X.F(xShape, "left") + 7.2f; } }
        public float BoundTop
        {
            get
            {
                XElement xLine = xFirst;
                return X.F(xShape, "top") + 3.6f + xShape.Elements("p").Elements("line").TakeWhile(l => l != xLine).Sum(l => fltLineHeight(l));
            }
        }
        public float BoundHeight { get { return listLines.Sum(l => fltLineHeight(l)); } }
        public float BoundWidth { get { return Math.Min(listLines.Max(l => l.Value.Length * X.F(l, "size", 18) / 2), X.F(xShape, "width") - 14.4f); } }

        public PpBulletType Type
        {
            get
            {
                List<string> list = listLines.Select(l => X.S(l.Parent, "bullet", "none")).Distinct().ToList();
                return list.Count == 1 ? X.E<PpBulletType>("ppBullet", list[0]) : PpBulletType.ppBulletMixed;
            }
        }

        public int Number { get { return fnNumber(xFirst.Parent); } }
        public int Character { get { return (int)X.F(xFirst.Parent, "char", 8226); } }

        static int fnNumber(XElement xPara)
        {
            if (xPara.Attribute("number") != null)
                return (int)X.F(xPara, "number");
            XElement xPrev = xPara.ElementsBeforeSelf("p").LastOrDefault();
            return xPrev != null && X.S(xPrev, "bullet") == "numbered" ? fnNumber(xPrev) + 1 : 1;
        }

        public void Delete()
        {
            foreach (XElement xLine in listLines)
            {
                XElement xPara = xLine.Parent;
                xLine.Remove();
                if (!xPara.Elements("line").Any())
                    xPara.Remove();
            }
        }
    }

    public class Font
    {
        readonly XElement x;
        internal Font(XElement xLine) { x = xLine; }
        public string Name { get { return X.S(x, "font", "Calibri"); } }
        public float Size { get { return X.F(x, "size", 18); } }
        public ColorFormat Color { get { return new ColorFormat(X.S(x, "color", "#000000")); } }
        public MsoTriState Bold { get { return fnState("bold"); } }
        public MsoTriState Italic { get { return fnState("italic"); } }
        public MsoTriState Underline { get { return fnState("underline"); } }
        public MsoTriState Shadow { get { return fnState("shadow"); } }
        MsoTriState fnState(string strName) { return X.S(x, strName) == "true" ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
    }

    public class ActionSettings
    {
        internal string strLink;
        /// <summary>
        /// Index is ignored in this stub, so mouse-over returns the click link as well; PowerPoint
        /// keeps separate settings for each.
        /// </summary>
        public ActionSetting this[PpMouseActivation Index] { get { return new ActionSetting { Hyperlink = new Hyperlink { Address = strLink } }; } }
    }

    public class ActionSetting
    {
        public Hyperlink Hyperlink;
        public PpActionType Action { get { return Hyperlink.Address != null ? PpActionType.ppActionHyperlink : PpActionType.ppActionNone; } }
    }

    public class Hyperlink { public string Address; }

    static class X
    {
        internal static string S(XElement x, string strName, string strDefault = "")
        {
            XAttribute a = x == null ? null : x.Attribute(strName);
            return a == null ? strDefault : a.Value;
        }

        internal static float F(XElement x, string strName, float fltDefault = 0)
        {
            return float.Parse(S(x, strName, N(fltDefault)), CultureInfo.InvariantCulture);
        }

        internal static string N(float flt) { return flt.ToString("R", CultureInfo.InvariantCulture); }
        internal static Color C(string strHtml) { return ColorTranslator.FromHtml(strHtml); }
        internal static T E<T>(string strPrefix, string strName) { return (T)Enum.Parse(typeof(T), strPrefix + strName, true); }

        internal static void fnSetBox(XElement x, RectangleF r)
        {
            x.SetAttributeValue("left", N(r.Left)); x.SetAttributeValue("top", N(r.Top));
            x.SetAttributeValue("width", N(r.Width)); x.SetAttributeValue("height", N(r.Height));
        }

        // The box a shape covers on the slide once turned, and with bShadow its shadow too; a group covers its members.
        internal static RectangleF fnBox(XElement x, bool bShadow)
        {
            if (S(x, "type") == "group")
                return x.Elements("shape").Select(s => fnBox(s, bShadow)).Aggregate(RectangleF.Union);
            double dblAngle = F(x, "rotation") * Math.PI / 180, w = F(x, "width"), h = F(x, "height");
            float fltW = (float)(Math.Abs(w * Math.Cos(dblAngle)) + Math.Abs(h * Math.Sin(dblAngle)));
            float fltH = (float)(Math.Abs(w * Math.Sin(dblAngle)) + Math.Abs(h * Math.Cos(dblAngle)));
            RectangleF r = new RectangleF((float)(F(x, "left") + w / 2 - fltW / 2), (float)(F(x, "top") + h / 2 - fltH / 2), fltW, fltH);
            if (!bShadow || S(x, "shadow") == "")
                return r;
            ShadowFormat objShadow = new Shape(x).Shadow;
            RectangleF rShadow = r;
            rShadow.Inflate(fltW * (objShadow.Size / 100 - 1) / 2 + objShadow.Blur, fltH * (objShadow.Size / 100 - 1) / 2 + objShadow.Blur);
            rShadow.Offset(objShadow.OffsetX, objShadow.OffsetY);
            return RectangleF.Union(r, rShadow);
        }

        // A picture of fltWidth x fltHeight points scaled to fit iMaxWidth x iMaxHeight pixels: the back colour and the shapes' fills.
        internal static void fnDraw(string strPath, ImageFormat objFormat, float fltWidth, float fltHeight, int iMaxWidth, int iMaxHeight,
            Color objBack, IEnumerable<XElement> shapes, float fltLeft, float fltTop)
        {
            float fltScale = Math.Min(iMaxWidth / Math.Max(fltWidth, 1), iMaxHeight / Math.Max(fltHeight, 1));
            using (Bitmap bmp = new Bitmap(Math.Max(1, (int)Math.Round(fltWidth * fltScale)), Math.Max(1, (int)Math.Round(fltHeight * fltScale))))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(objBack);
                    g.ScaleTransform(fltScale, fltScale);
                    foreach (XElement x in shapes.Where(s => S(s, "fill") != ""))
                        using (SolidBrush objBrush = new SolidBrush(C(S(x, "fill"))))
                            g.FillRectangle(objBrush, F(x, "left") - fltLeft, F(x, "top") - fltTop, F(x, "width"), F(x, "height"));
                }
                using (FileStream fs = new FileStream(_Presentation.fnPath(strPath), FileMode.Create))
                    bmp.Save(fs, objFormat);
            }
        }
    }
}
