/*
 * A fixed-size dialog that only tells the user the presentation will be saved before it is
 * published; it has no logic of its own. Whoever shows it reads the answer from the result of
 * ShowDialog, which the two buttons set through their DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HTML5PointDLL
{
    public class FormMessageBox : Form
    {
        public FormMessageBox()
        {
            Text = "HTML5Point";
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;

            Label lblMessage = new Label();
            lblMessage.Text = "The presentation will be saved before it is published.";
            lblMessage.SetBounds(15, 20, 330, 30);
            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(180, 70, 75, 25);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(270, 70, 75, 25);

            Controls.AddRange(new Control[] { lblMessage, btnOK, btnCancel });
            // Enter presses OK and Escape presses Cancel, so either key closes the dialog with the
            // matching result.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
