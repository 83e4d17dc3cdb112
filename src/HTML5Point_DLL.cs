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
        public static string GetMasterID(int iSldIndex)
        {
            Microsoft.Office.Interop.PowerPoint.Application pptTest = new Microsoft.Office.Interop.PowerPoint.Application();
            Presentations cpresOld = pptTest.Presentations;
            Microsoft.Office.Interop.PowerPoint._Presentation clsPPOLd = cpresOld.Open(Path.GetTempPath() + @"\html5point.ppt", Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);
            Microsoft.Office.Interop.PowerPoint.Slide slide = clsPPOLd.Slides[iSldIndex];
            int li = slide.CustomLayout.Index;
            clsPPOLd.Close();
            return li.ToString();
        }
    }


    public class ConversionHelper
    {
        public void DoSaveAndPublish()
        {
            FormMessageBox frmMessageBox = new FormMessageBox();
            if (frmMessageBox.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Microsoft.Office.Interop.PowerPoint.Application app = (Microsoft.Office.Interop.PowerPoint.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application");
                Presentation pres = null;
                pres = app.ActivePresentation;
                FormPresOpen frmpresopen = new FormPresOpen();
                DialogResult dlgResult = DialogResult.Cancel;

                if (File.Exists(app.ActivePresentation.FullName))
                {
                    pres.Save();
                    dlgResult = frmpresopen.ShowDialog();
                }
                else
                {
                    Microsoft.Office.Core.FileDialog oDlg = app.get_FileDialog(Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs);
                    oDlg.InitialFileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\Presentation.pptx";
                    oDlg.Show();
                    oDlg.Execute();

                    if (File.Exists(app.ActivePresentation.FullName))
                    {
                        dlgResult = frmpresopen.ShowDialog();
                    }

                }
                if (dlgResult == DialogResult.OK)
                {
                    FormProgressBar frmProgressBar = new FormProgressBar();
                    frmProgressBar.strPresNameFrmTextBox = frmpresopen.strPresNameFrmTextBox;
                    frmProgressBar.strSavPresPath = frmpresopen.strSavPresPath;
                    frmProgressBar.ShowDialog();
                }
            }
        }

    }
}
