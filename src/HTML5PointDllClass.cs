/*
 * A small launcher form with four buttons, whose Tag index picks the action. Index 0 runs
 * ConversionHelper's save-and-publish. Indexes 1 to 3 ask for a published .html file and give its
 * folder and base name to previewWriter. They then ask for that device's preview and open the
 * device page from the HTML5Point temp folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace HTML5PointDLL
{
    public class HTML5PointDllClass : Form
    {
        // The licence state. No licence can be validated here, so this stays the demo: 5 slides are converted.
        public bool bDemoStatus
        {
            get { return true; }
        }

        public HTML5PointDllClass()
        {
            Text = "HTML5Point";
            ClientSize = new Size(420, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;

            string[] strButtons = { "Publish", "iPhone", "iPad", "Android" };
            for (int i = 0; i < strButtons.Length; i++)
            {
                Button btn = new Button();
                btn.Text = strButtons[i];
                // The Tag is the button's index in strButtons, and btn_Click unboxes it as an int,
                // so the order of that array fixes what each button does.
                btn.Tag = i;
                btn.SetBounds(15 + i * 100, 25, 90, 40);
                btn.Click += new EventHandler(btn_Click);
                Controls.Add(btn);
            }
        }

        void btn_Click(object sender, EventArgs e)
        {
            int iFlag = (int)((Button)sender).Tag;
            if (iFlag == 0)
            {
                new ConversionHelper().DoSaveAndPublish();
                return;
            }
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Published presentation (*.html)|*.html";
            // Cancelling the file dialog ends the click with nothing written or opened.
            if (dlgOpen.ShowDialog() != DialogResult.OK)
                return;
            previewWriter objPreviewWriter = new previewWriter();
            objPreviewWriter.writer(Path.GetDirectoryName(dlgOpen.FileName), Path.GetFileNameWithoutExtension(dlgOpen.FileName));
            objPreviewWriter.fnPreview(iFlag);
            // For iFlag 2 this gives ipad.html in the HTML5Point folder under the temp path. Entry
            // 0 is never used, because Publish returns earlier.
            string strDevicePage = Path.Combine(Path.GetTempPath(), "HTML5Point", new string[] { "", "iphone", "ipad", "android" }[iFlag] + ".html");
            // Mono's Process.Start runs programs only: there the desktop's opener takes the page to the browser
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + strDevicePage + "\"");
            else
                Process.Start(strDevicePage);
        }
    }
}
