/*
 * Shows two progress bars, a status line and a Cancel button while the publishing work runs on the
 * UI thread. Once the window is shown, it posts fnConvert to its own message loop. fnConvert hands
 * the form itself to testwriter.fnwrite, along with the folder and name, and the public step and
 * status methods are what that call can use. Each step calls DoEvents, which lets a Cancel click
 * through to set the writer's stop flag. The Dispose override holds off disposal until fnwrite
 * returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HTML5PointDLL
{
    public class FormProgressBar : Form
    {
        /// <summary>
        /// Set both before the form is shown: fnConvert passes the folder first and the name
        /// second.
        /// </summary>
        public string strPresNameFrmTextBox = "";
        public string strSavPresPath = "";

        testwriter objTestWriter = new testwriter();
        bool bConverting = false;
        bool bDisposeAsked = false;
        ProgressBar progressBar1 = new ProgressBar();
        ProgressBar progressBar2 = new ProgressBar();
        Label lblStatus = new Label();
        Button btnCancel = new Button();

        public FormProgressBar()
        {
            Text = "HTML5Point - Publishing";
            ClientSize = new Size(400, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            // There is no title-bar close box, so ending the window is left to fnConvert and the
            // conversion code.
            ControlBox = false;

            progressBar1.SetBounds(15, 15, 370, 20);
            progressBar1.Step = 1;
            progressBar2.SetBounds(15, 45, 370, 20);
            progressBar2.Step = 1;
            lblStatus.SetBounds(15, 80, 270, 20);
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(310, 90, 75, 25);
            btnCancel.Click += new EventHandler(btnCancel_Click);

            Controls.AddRange(new Control[] { progressBar1, progressBar2, lblStatus, btnCancel });
            Shown += new EventHandler(FormProgressBar_Shown);
        }

        // The work runs once the window's loop has started. On success and on failure the extractor closes
        // this window; a cancelled conversion returns 0.
        void FormProgressBar_Shown(object sender, EventArgs e)
        {
            // BeginInvoke queues the work behind the first paint, so Shown returns and the window
            // is drawn before the long call starts.
            BeginInvoke(new MethodInvoker(fnConvert));
        }

        void fnConvert()
        {
            bConverting = true;
            int iResult = objTestWriter.fnwrite(this, strSavPresPath, strPresNameFrmTextBox);
            bConverting = false;
            // If fnwrite returns 0, the window is closed. If it fails after a disposal was
            // skipped, the deferred disposal happens now, because bConverting is false by this
            // point. If it fails with no disposal requested, the window stays open.
            if (iResult == 0)
                Close();
            else if (bDisposeAsked)
                Dispose();
        }

        // The extractor disposes this window before the writer is done, and the writer may still show a failure.
        // Mono's dialog loop does not end when a box is shown after its dialog is disposed inside it: so the
        // window is disposed once the work is over.
        protected override void Dispose(bool disposing)
        {
            // Remembers a disposal that arrives during the work. The later Dispose call clears the
            // flag and really disposes.
            bDisposeAsked = bConverting;
            if (!bConverting)
                base.Dispose(disposing);
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            // This only raises a flag on the writer. The click is handled only while a step or
            // status method is pumping messages with DoEvents.
            objTestWriter.StopConverstion = true;
        }

        public void SetProgressBar1Range(int iMax)
        {
            progressBar1.Maximum = iMax;
            // The value goes back to 0, so each new range starts as an empty bar.
            progressBar1.Value = 0;
        }

        public void SetProgressBar2Range(int iMax)
        {
            progressBar2.Maximum = iMax;
            progressBar2.Value = 0;
        }

        public void StepUpProgressbar1Range()
        {
            progressBar1.PerformStep();
            // DoEvents repaints the bar and handles queued input such as Cancel. This is the only
            // way the form stays responsive during the work.
            Application.DoEvents();
        }

        public void StepUpProgressbar2Range()
        {
            progressBar2.PerformStep();
            Application.DoEvents();
        }

        public void VedioConversion()
        {
            lblStatus.Text = "Converting video...";
            Application.DoEvents();
        }

        public void AudioConversion()
        {
            lblStatus.Text = "Converting audio...";
            Application.DoEvents();
        }

        public void NotConverting()
        {
            // No DoEvents is called here, so the cleared label is painted at the next message
            // pump.
            lblStatus.Text = "";
        }

        public void fnActiveCancel()
        {
            // Cancel is turned on and off only through these two methods; the constructor leaves
            // it enabled.
            btnCancel.Enabled = true;
        }

        public void fnDeactiveCancel()
        {
            btnCancel.Enabled = false;
        }
    }
}
