using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HTML5PointDLL;
using Microsoft.Office.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HTML5PointDLL.Tests
{
    /// <summary>
    /// The helpers drive one running PowerPoint and its active presentation.
    /// </summary>
    static class Fixture
    {
        public static string fnNewFolder()
        {
            // A GUID name keeps each call's folder apart. The folders are never deleted.
            string strFolder = Path.Combine(Path.GetTempPath(), "h5p-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            return strFolder;
        }

        // Writes a presentation of these slides and makes it the running PowerPoint's active one.
        public static string fnOpen(string strFolder, string strSlides, bool bUntitled = false)
        {
            // The file name is always Deck.xml, so opening again in the same folder overwrites the
            // earlier slides.
            string strFile = Path.Combine(strFolder, "Deck.xml");
            File.WriteAllText(strFile, "<presentation width=\"720\" height=\"540\">" + strSlides + "</presentation>");
            // The arguments are ReadOnly false, Untitled set by the flag, and WithWindow true.
            new Microsoft.Office.Interop.PowerPoint.Application().Presentations.Open(strFile, MsoTriState.msoFalse,
                bUntitled ? MsoTriState.msoTrue : MsoTriState.msoFalse, MsoTriState.msoTrue);
            return strFile;
        }

        // Saves the slides and publishes them as "Deck" into strFolder, as Publish and the progress window do; gives the page.
        public static string fnConvert(string strFolder, string strSlides)
        {
            fnOpen(strFolder, strSlides);
            new Microsoft.Office.Interop.PowerPoint.Application().ActivePresentation.Save();
            // 1 means success; the failing runs expect 2.
            Assert.Equal(1, new testwriter().fnwrite(new FormProgressBar(), strFolder, "Deck"));
            return File.ReadAllText(Path.Combine(strFolder, "Deck.html"));
        }

        public static string fnSlide(string strShapes, string strAttributes = "")
        {
            return "<slide layout=\"2\" master=\"Office Theme\" design=\"1\" background=\"#FFFFFF\" " + strAttributes + ">" + strShapes + "</slide>";
        }

        public static string fnText(string strName, float fltLeft, float fltTop, string strParagraphs, string strAttributes = "")
        {
            return "<shape name=\"" + strName + "\" type=\"textbox\" left=\"" + fltLeft + "\" top=\"" + fltTop + "\" width=\"300\" height=\"100\" " + strAttributes + ">" + strParagraphs + "</shape>";
        }

        // Answers the windows a job opens, as a user would: each step acts on the newest open window and says whether it did.
        // Stop the answers that a window which did not open leaves waiting.
        public static Timer fnAnswer(params Func<Form, bool>[] steps)
        {
            // Steps are answered in the order given.
            Queue<Func<Form, bool>> queue = new Queue<Func<Form, bool>>(steps);
            Timer objTimer = new Timer { Interval = 10 };
            objTimer.Tick += (s, e) =>
            {
                // Hidden forms are skipped; the last visible form is taken as the newest.
                Form objForm = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                // A step that returns false stays queued and is tried again on the next tick.
                if (queue.Count > 0 && objForm != null && queue.Peek()(objForm))
                    queue.Dequeue();
                // The timer stops itself only once every step has been answered.
                if (queue.Count == 0)
                    objTimer.Stop();
            };
            objTimer.Start();
            return objTimer;
        }

        // The click comes after the timer's tick, so that a window it opens does not hold up the next answer.
        public static bool fnClick(Form objForm, string strButton)
        {
            // First throws if no button has this text.
            objForm.BeginInvoke(new MethodInvoker(objForm.Controls.OfType<Button>().First(b => b.Text == strButton).PerformClick));
            // A posted click counts as answered straight away.
            return true;
        }
    }
}
