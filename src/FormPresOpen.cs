/*
 * Asks for the name and folder of the published presentation. On Load it fills both boxes from the
 * active PowerPoint presentation's full path, and Browse can replace the folder. OK checks the
 * input and only then copies it into the two public fields and closes with an OK result. Cancel
 * closes at once and leaves the fields empty. A caller therefore shows the form modally and reads
 * the fields only after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace HTML5PointDLL
{
    public class FormPresOpen : Form
    {
        /// <summary>
        /// Stays empty unless OK passes both checks; the name is stored trimmed and the folder
        /// exactly as typed.
        /// </summary>
        public string strPresNameFrmTextBox = "";
        public string strSavPresPath = "";

        TextBox txtName = new TextBox();
        TextBox txtFolder = new TextBox();

        public FormPresOpen()
        {
            Text = "HTML5Point - Publish";
            ClientSize = new Size(440, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;

            Label lblName = new Label();
            lblName.Text = "Name:";
            lblName.SetBounds(15, 18, 60, 20);
            txtName.SetBounds(80, 15, 345, 20);
            Label lblFolder = new Label();
            lblFolder.Text = "Folder:";
            lblFolder.SetBounds(15, 53, 60, 20);
            txtFolder.SetBounds(80, 50, 260, 20);
            Button btnBrowse = new Button();
            btnBrowse.Text = "Browse...";
            btnBrowse.SetBounds(350, 48, 75, 25);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            // OK has no DialogResult, unlike Cancel, so its handler can refuse bad input and keep
            // the dialog open; Enter runs the same handler through AcceptButton.
            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.SetBounds(260, 100, 75, 25);
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(350, 100, 75, 25);

            Controls.AddRange(new Control[] { lblName, txtName, lblFolder, txtFolder, btnBrowse, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Load += new EventHandler(FormPresOpen_Load);
        }

        // The presentation is saved by now: its name and folder are the first answers.
        void FormPresOpen_Load(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.PowerPoint.Application app = (Microsoft.Office.Interop.PowerPoint.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application");
            // With a FullName of C:\Talks\Deck.pptx the boxes get Deck and C:\Talks. A FullName
            // with no folder leaves Folder empty, and OK then rejects it until a folder is chosen.
            txtName.Text = Path.GetFileNameWithoutExtension(app.ActivePresentation.FullName);
            txtFolder.Text = Path.GetDirectoryName(app.ActivePresentation.FullName);
        }

        void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
            dlgFolder.SelectedPath = txtFolder.Text;
            if (dlgFolder.ShowDialog() == DialogResult.OK)
                txtFolder.Text = dlgFolder.SelectedPath;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // A name of only spaces counts as empty, so it is refused here rather than stored as a
            // blank name.
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("Please enter a name for the published presentation.", "HTML5Point", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!Directory.Exists(txtFolder.Text))
            {
                MessageBox.Show("The folder does not exist.", "HTML5Point", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            strPresNameFrmTextBox = txtName.Text.Trim();
            strSavPresPath = txtFolder.Text;
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }
    }
}
