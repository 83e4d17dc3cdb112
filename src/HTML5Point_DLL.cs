/*
 * Converts the open PowerPoint presentation through a save-and-publish flow, and reads a slide's
 * layout index from a working copy in the temp folder. Supporter.GetLayoutIndex starts its own
 * PowerPoint instance, opens html5point.ppt from the temp path, reads one slide's custom layout
 * index and closes the file. ConversionHelper.DoSaveAndPublish runs a chain of modal dialogs. It
 * attaches to the running PowerPoint and makes sure the presentation exists on disk. Only then
 * does it pass the name and folder chosen in FormPresOpen to FormProgressBar.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

using HTML5PointDLL;

using System.IO.Compression;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Diagnostics.Eventing.Reader;
using Microsoft.Win32;

namespace HTML5PointDLL
{
    class Supporter
    {
        /// <summary>
        /// iSldIndex goes straight to the Slides collection, which PowerPoint numbers from 1. The
        /// result is the layout number as text, for example layout 3 gives "3". The html5point.ppt
        /// working copy must already exist in the temp folder, and it is opened without a window.
        /// </summary>
        public static string GetLayoutIndex(int iSldIndex)
        {
            Microsoft.Office.Interop.PowerPoint.Application objApp = new Microsoft.Office.Interop.PowerPoint.Application();
            Presentations objPresentations = objApp.Presentations;
            Microsoft.Office.Interop.PowerPoint._Presentation objPres = objPresentations.Open(Path.GetTempPath() + @"\html5point.ppt", Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);
            Microsoft.Office.Interop.PowerPoint.Slide slide = objPres.Slides[iSldIndex];
            int iLayoutIndex = slide.CustomLayout.Index;
            objPres.Close();
            return iLayoutIndex.ToString();
        }
    }


    public class ConversionHelper
    {
        public void DoSaveAndPublish()
        {
            FormMessageBox frmMessageBox = new FormMessageBox();
            if (frmMessageBox.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // GetActiveObject attaches to the PowerPoint instance that is already running and
                // throws if none is registered.
                Microsoft.Office.Interop.PowerPoint.Application app = (Microsoft.Office.Interop.PowerPoint.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application");
                Presentation pres = app.ActivePresentation;
                FormPresOpen frmpresopen = new FormPresOpen();
                // Starts as Cancel, so the progress step is skipped unless FormPresOpen actually
                // returns OK.
                DialogResult dlgResult = DialogResult.Cancel;

                // FullName points to an existing file only after the presentation has been saved
                // at least once. A new, unsaved presentation takes the Save As branch.
                if (File.Exists(app.ActivePresentation.FullName))
                {
                    pres.Save();
                    dlgResult = frmpresopen.ShowDialog();
                }
                else
                {
                    // Offers Presentation.pptx on the Desktop as the default name. Show returns -1
                    // when the user confirms, and Execute then performs the save.
                    Microsoft.Office.Core.FileDialog oDlg = app.get_FileDialog(Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs);
                    oDlg.InitialFileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\Presentation.pptx";
                    if (oDlg.Show() == -1)
                        oDlg.Execute();

                    // Checked again because a cancelled Save As leaves no file, and in that case
                    // the publish dialog is never shown.
                    if (File.Exists(app.ActivePresentation.FullName))
                    {
                        dlgResult = frmpresopen.ShowDialog();
                    }

                }
                if (dlgResult == DialogResult.OK)
                {
                    // The progress form receives the name and save folder entered in FormPresOpen,
                    // which is why it must be created after that dialog returns OK.
                    FormProgressBar frmProgressBar = new FormProgressBar();
                    frmProgressBar.strPresNameFrmTextBox = frmpresopen.strPresNameFrmTextBox;
                    frmProgressBar.strSavPresPath = frmpresopen.strSavPresPath;
                    frmProgressBar.ShowDialog();
                }
            }
        }

    }
}
