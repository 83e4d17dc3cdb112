/*
 * Describes an HTML page as a tree of plain classes that XmlSerializer turns into markup. The html
 * root holds head and body, body holds an outer div, and that div holds slide divs. Each slide
 * holds inner divs, which carry images, preformatted text, links, video, object, button-style divs
 * and inputs. Attributes on each public field decide whether it is written as an XML attribute, a
 * child element or text. Every list starts empty, so a caller fills the tree from the top down and
 * serializes it from the root; a field left null is not written.
 */
using System.Collections.Generic;

using System.Drawing.Drawing2D;
using System.Windows.Forms;
 
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using System.Drawing.Printing;


namespace HTML5PointDLL
{
    #region 生成模板
    /// <summary>
    /// Root of the tree. Serializing an instance produces an html element, and its head and body
    /// lists are written as repeated child elements with no wrapper element around them.
    /// </summary>
    [XmlRoot("html")]
    public class testhtmlclass
    {
        [XmlElement("head")]
        public List<headclass> head = new List<headclass>();
        [XmlElement("body")]
        public List<bodyclass> body = new List<bodyclass>();
    }
    public class headclass
    {
        /// <summary>
        /// This public field has no XML attribute, so it is written as a child element named title
        /// with the string as its text.
        /// </summary>
        public string title;
        [XmlElement("meta")]
        public List<metaclass> meta = new List<metaclass>();
        [XmlElement("link")]
        public List<linkclass> link = new List<linkclass>();
        [XmlElement("script")]
        public List<scriptclass> script = new List<scriptclass>();
    }
    /// <summary>
    /// One link element. Each field becomes an attribute, and a field left null is left out of the
    /// tag.
    /// </summary>
    public class linkclass
    {
        [XmlAttribute("type")]
        public string type;
        [XmlAttribute("rel")]
        public string rel;
        [XmlAttribute("href")]
        public string href;
        [XmlAttribute("charset")]
        public string charset;
    }
    /// <summary>
    /// The field names differ from the output names, and the XmlAttribute names decide what is
    /// written; for example, strhttp becomes http-equiv.
    /// </summary>
    public class metaclass
    {
        [XmlAttribute("name")]
        public string strname;
        [XmlAttribute("content")]
        public string strcontent;
        [XmlAttribute("http-equiv")]
        public string strhttp;
    }
    public class scriptclass
    {
        [XmlAttribute("src")]
        public string src;
        [XmlAttribute("type")]
        public string type;
        /// <summary>
        /// The inline script body is written as the element's text. When src is set and this stays
        /// null, the element carries only its attributes.
        /// </summary>
        [XmlText]
        public string srccode;
    }
    /// <summary>
    /// The body element. Its handler attributes take script text as plain strings, and its div
    /// children are read and written as divresizerclass.
    /// </summary>
    public class bodyclass
    {
        [XmlAttribute("id")]
        public string bodyid;
        [XmlAttribute("style")]
        public string bodystyle;
        [XmlAttribute("onkeydown")]
        public string onkeydown;
        [XmlAttribute("onresize")]
        public string onresize;

        [XmlElement("div")]
        public List<divresizerclass> resizerclass = new List<divresizerclass>();
    }
    /// <summary>
    /// The outer div under body. Besides its attributes and text, it holds slide divs, img elements
    /// and script elements, and each list is written as repeated elements.
    /// </summary>
    public class divresizerclass
    {
        [XmlAttribute("id")]
        public string divid;
        [XmlAttribute("style")]
        public string divstyle;
        [XmlAttribute("class")]
        public string divclass;
        [XmlAttribute("onmouseover")]
        public string strOnMouseOver;
        [XmlAttribute("onmouseout")]
        public string strOnMouseOut;

        //20181225内容
        [XmlText]
        public string text;

        [XmlAttribute("onclick")]
        public string strOnClick;

        /// <summary>
        /// Nested div children of this element map to divclass, one level down the tree.
        /// </summary>
        [XmlElement("div")]
        public List<divclass> divslide = new List<divclass>();

        [XmlElement("img")]
        public List<imgclass> preloaderIMG = new List<imgclass>();

        [XmlElement("script")]
        public List<scriptclass> onloadSCRIPT = new List<scriptclass>();
    }
    /// <summary>
    /// One slide. It carries an anim attribute string alongside style and onclick, and holds
    /// images, inner divs and scripts.
    /// </summary>
    public class divclass
    {
        [XmlAttribute("id")]
        public string divid;
        [XmlAttribute("style")]
        public string divstyle;
        [XmlText]
        public string divtext;

        //20190116-针对slide进出时间。
        [XmlAttribute("anim")]
        public string anim;

        [XmlAttribute("onclick")]
        public string onclick;

        [XmlElement("img")]
        public List<imgclass> img = new List<imgclass>();
        /// <summary>
        /// Every div nested in a slide maps to dinnerclass.
        /// </summary>
        [XmlElement("div")]
        public List<dinnerclass> dinner = new List<dinnerclass>();

        [XmlElement("script")]
        public List<scriptclass> dscript = new List<scriptclass>();
    }
    /// <summary>
    /// Innermost content block, and the only class that can hold pre, a, video, object and input
    /// children.
    /// </summary>
    public class dinnerclass
    {
        [XmlAttribute("id")]
        public string divid;
        [XmlAttribute("style")]
        public string divstyle;
        [XmlAttribute("anim")]
        public string divanim;

        //20190226-内容
        [XmlText]
        public string divtext;

        [XmlAttribute("onmouseover")]
        public string mouseover;
        [XmlAttribute("onmouseout")]
        public string mouseout;
        [XmlAttribute("onclick")]
        public string onclick;
        [XmlElement("img")]
        public List<imgclass> img = new List<imgclass>();
        [XmlElement("pre")]
        public List<preclass> p = new List<preclass>();
        [XmlElement("a")]
        public List<aclass> a = new List<aclass>();

        //mp4
        [XmlElement("video")]
        public List<videoclass> video = new List<videoclass>();  //video是一个视频标签
        [XmlElement("object")]
        public List<objectclass> objAUDIO = new List<objectclass>();
        /// <summary>
        /// Div children of an inner div map to buttonclass rather than to another dinnerclass. A
        /// nested div here therefore carries only onclick, id, class, style and text.
        /// </summary>
        [XmlElement("div")]
        public List<buttonclass> button = new List<buttonclass>();
        [XmlElement("input")]
        public List<inputclass>  objinputclass = new List<inputclass>();  

        
    }
    /// <summary>
    /// Used by three lists: under the outer div, under a slide and under an inner div. The onload
    /// attribute lets a script run once the image has loaded.
    /// </summary>
    public class imgclass
    {
        [XmlAttribute("id")]
        public string imgid;
        [XmlAttribute("src")]
        public string imgsrc;
        [XmlAttribute("style")]
        public string imgstyle;
        [XmlAttribute("alt")]
        public string imgalt;
        [XmlAttribute("onclick")]
        public string onclick;
        //20181106-为loader出现的load事件
        [XmlAttribute("onload")]
        public string onload;
    }
    /// <summary>
    /// A pre element, which keeps whitespace and line breaks in its text when the page is shown.
    /// </summary>
    public class preclass
    {
        [XmlAttribute("id")]
        public string pid;
        [XmlAttribute("style")]
        public string pstyle;
        [XmlText]
        public string ptext;
    }
    public class aclass
    {
        [XmlAttribute("href")]
        public string ahref;
        [XmlAttribute("style")]
        public string astyle;
        [XmlAttribute("target")]
        public string atarget;
        [XmlAttribute("onmouseover")]
        public string mouseover;
        [XmlAttribute("onmouseout")]
        public string mouseout;
        [XmlText]
        public string atext;
    }
    /// <summary>
    /// A video element. Its source and embed children are kept in separate lists, so each kind is
    /// written as its own run of repeated elements.
    /// </summary>
    public class videoclass
    {
        [XmlAttribute("id")]
        public string vid;
        [XmlAttribute("style")]
        public string vstyle;
        [XmlAttribute("controls")]
        public string controls;
        [XmlElement("source")]
        public List<sourceclass> source = new List<sourceclass>();
        [XmlElement("embed")]
        public List<embedclass> embed = new List<embedclass>();
    }
    public class sourceclass
    {
        [XmlAttribute("type")]
        public string type;
        [XmlAttribute("src")]
        public string src;
    }
    public class embedclass
    {
        [XmlAttribute("src")]
        public string src;
        [XmlAttribute("width")]
        public string width;
        [XmlAttribute("height")]
        public string height;
        [XmlAttribute("type")]
        public string type;
        [XmlAttribute("id")]
        public string embedid;
        [XmlAttribute("allowscriptaccess")]
        public string allowscriptaccess;
        [XmlAttribute("play")]
        public string play;
        [XmlAttribute("name")]
        public string name;
    }
    /// <summary>
    /// An object element under an inner div. Data holds the media path, and param children pass
    /// name and value pairs.
    /// </summary>
    public class objectclass
    {
        [XmlAttribute("id")]
        public string id;
        [XmlAttribute("data")] // path
        public string data;
        [XmlAttribute("type")]
        public string type;
        [XmlAttribute("height")]
        public string height;
        [XmlAttribute("width")]
        public string width;
        [XmlElement("param")]
        public List<paramclass> ListParamClass = new List<paramclass>();
    }
    public class paramclass
    {
        [XmlAttribute("name")]
        public string name;  // name
        [XmlAttribute("value")]
        public string value; // value
    }
    public class buttonclass
    {
        [XmlAttribute("onclick")]   //19/01/16 添加button 标签块
        public string buttononclick;

        [XmlAttribute("id")]
        public string buttonid;

        [XmlAttribute("class")]
        public string strbuttonclass;

        [XmlAttribute("style")]
        public string buttonstyle;

        [XmlText]
        public string buttonstring;
    }
    /// <summary>
    /// An input element. Maxlength and the keypress, focus and blur handlers are plain strings
    /// copied into attributes, so the caller must supply any script text.
    /// </summary>
    public class inputclass
    {
        [XmlAttribute("type")]
        public string strtype;

        [XmlAttribute("style")]
        public string style;

        [XmlAttribute("id")]
        public string inputid;

        [XmlAttribute("maxlength")]
        public string strmaxlength;

        [XmlAttribute("onkeypress")]
        public string onkeypress;

        [XmlAttribute("onfocus")]
        public string strOnFocus;

        [XmlAttribute("onblur")]
        public string strOnBlur;

        [XmlText]
        public string strInputText;
    }

    #endregion
}
