// Stand-in for PowerPoint's Microsoft.Office.Core types: the enum values and the Save As dialog that
// HTML5PointDLL calls. PowerPoint is not on these machines; this dialog has no window of its own.
using System.IO;
using Microsoft.Office.Interop.PowerPoint;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Only msoTrue and msoFalse exist here; Office's MsoTriState also has msoCTrue,
    /// msoTriStateMixed and msoTriStateToggle.
    /// </summary>
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
    public enum MsoShapeType { msoShapeTypeMixed = -2, msoAutoShape = 1, msoEmbeddedOLEObject = 7, msoGroup = 6, msoLine = 9, msoOLEControlObject = 12, msoPicture = 13, msoPlaceholder = 14, msoTextEffect = 15, msoMedia = 16, msoTextBox = 17, msoSmartArt = 24 }
    public enum MsoAutoShapeType { msoShapeMixed = -2, msoShapeRectangle = 1, msoShapeOval = 9, msoShapeRectangularCallout = 105 }
    public enum MsoFileDialogType { msoFileDialogSaveAs = 2 }
    public enum MsoFillType { msoFillSolid = 1 }
    public enum MsoReflectionType { msoReflectionTypeNone = 0 }
    public enum MsoShadowType { msoShadowMixed = -2 }
    public enum MsoPresetTextEffect { msoTextEffectMixed = -2, msoTextEffect1 = 0 }
    public enum MsoPresetThreeDFormat { msoPresetThreeDFormatMixed = -2 }
    public enum MsoAnimTriggerType { msoAnimTriggerOnPageClick = 1, msoAnimTriggerWithPrevious = 2, msoAnimTriggerAfterPrevious = 3, msoAnimTriggerOnShapeClick = 4 }
    public enum MsoAnimEffect { msoAnimEffectFade = 10, msoAnimEffectSpin = 61, msoAnimEffectMediaPlay = 83 }

    public class FileDialog
    {
        public string InitialFileName;
        // The button the user presses in PowerPoint's Save As window, which the stand-in does not draw:
        // -1 Save, 0 Cancel. Only a test sets it.
        public static int iButton = -1;

        public int Show()
        {
            return iButton;
        }

        public void Execute()
        {
            string strPath = _Presentation.fnPath(InitialFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            new Application().ActivePresentation.SaveAs(strPath, PpSaveAsFileType.ppSaveAsPresentation, MsoTriState.msoFalse);
        }
    }
}
