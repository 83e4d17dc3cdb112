/*
 * Drives ConversionHelper.DoSaveAndPublish and FormProgressBar through the windows a user would
 * answer. Fixture.fnAnswer supplies the answers in order: fnOK confirms the first message box, and
 * fnPublishTo fills the name dialog with a name and a folder. The tests check what is saved and
 * published, that cancelling at each step writes nothing, and that the demo stops after five
 * slides.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static HTML5PointDLL.Tests.Fixture;

namespace HTML5PointDLL.Tests
{
    public class PublishTests
    {
        static readonly string strSlides = fnSlide(fnText("Title", 40, 20, "<p><line>Hello</line></p>"));

        /// <summary>
        /// fnClick returns true, so the step counts as done only when the newest window is a
        /// FormMessageBox.
        /// </summary>
        static Func<Form, bool> fnOK = f => f is FormMessageBox && fnClick(f, "OK");

        static Func<Form, bool> fnPublishTo(string strFolder, string strName)
        {
            return f =>
            {
                // Returning false keeps this answer queued until the name dialog is the newest
                // window.
                if (!(f is FormPresOpen))
                    return false;
                // In the form's control order, the first text box takes the name and the second
                // the folder.
                TextBox[] txt = f.Controls.OfType<TextBox>().ToArray();
                txt[0].Text = strName;
                txt[1].Text = strFolder;
                return fnClick(f, "OK");
            };
        }

        [Fact]
        public void DoSaveAndPublish_SavesThenPublishesToTheChosenFolder()
        {
            string strFolder = fnNewFolder(), strOut = fnNewFolder();
            string strFile = fnOpen(strFolder, strSlides);
            fnAnswer(fnOK, fnPublishTo(strOut, "Talk"));
            new ConversionHelper().DoSaveAndPublish();

            Assert.Contains(">Hello</pre>", File.ReadAllText(Path.Combine(strOut, "Talk.html")));
            Assert.True(File.Exists(Path.Combine(strOut, "Talk", "b1.jpg")));
            // The deck was saved before publishing: the file now holds id="256", which the written
            // slides lacked.
            Assert.Contains("id=\"256\"", File.ReadAllText(strFile));
        }

        [Fact]
        public void DoSaveAndPublish_SendsAnUntitledPresentationThroughSaveAsFirst_AndStopsWhenItIsCancelled()
        {
            string strDesktop = fnNewFolder(), strOut = fnNewFolder();
            // Save As on the untitled deck is expected to write Presentation.pptx into this
            // desktop folder.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", strDesktop);
            fnOpen(fnNewFolder(), strSlides, true);
            // the user first cancels Save As: nothing is saved and no name is asked for
            Microsoft.Office.Core.FileDialog.iButton = 0;
            // The name dialog never opens after the cancelled Save As, so the timer is stopped by
            // hand before its answer can act on the next run.
            Timer objAnswers = fnAnswer(fnOK, f => f is FormPresOpen && fnClick(f, "Cancel"));
            new ConversionHelper().DoSaveAndPublish();
            objAnswers.Stop();
            Microsoft.Office.Core.FileDialog.iButton = -1;
            Assert.False(File.Exists(Path.Combine(strDesktop, "Presentation.pptx")));

            fnAnswer(fnOK, fnPublishTo(strOut, "Untitled"));
            new ConversionHelper().DoSaveAndPublish();
            Assert.True(File.Exists(Path.Combine(strDesktop, "Presentation.pptx")));
            Assert.True(File.Exists(Path.Combine(strOut, "Untitled.html")));
        }

        [Fact]
        public void DoSaveAndPublish_WritesNothingWhenTheFirstBoxIsCancelledOrTheNameIsEmpty()
        {
            string strFolder = fnNewFolder(), strOut = fnNewFolder();
            string strFile = fnOpen(strFolder, strSlides);
            string strBefore = File.ReadAllText(strFile);
            fnAnswer(f => f is FormMessageBox && fnClick(f, "Cancel"));
            new ConversionHelper().DoSaveAndPublish();
            Assert.Equal(strBefore, File.ReadAllText(strFile));

            bool bStillOpen = false;
            // A name of one space is refused: the third step closes the window shown next and
            // counts only once that is not the name dialog, and the fourth records that the name
            // dialog came back before cancelling it.
            fnAnswer(fnOK, fnPublishTo(strOut, " "),
                f => { f.Close(); return !(f is FormPresOpen); },
                f => { bStillOpen = f is FormPresOpen; return fnClick(f, "Cancel"); });
            new ConversionHelper().DoSaveAndPublish();
            Assert.True(bStillOpen);
            Assert.Empty(Directory.GetFileSystemEntries(strOut));
        }

        [Fact]
        public void CancelDuringTheWorkStopsAndDeletesWhatWasWritten()
        {
            string strFolder = fnNewFolder();
            fnOpen(strFolder, string.Concat(Enumerable.Repeat(fnSlide(
                "<shape type=\"picture\" left=\"10\" top=\"10\" width=\"700\" height=\"500\" fill=\"#336699\"/>"), 5)));
            FormProgressBar frmProgressBar = new FormProgressBar();
            // The folder and name are set directly on the form, and ShowDialog runs the publishing
            // that the Cancel answer interrupts.
            frmProgressBar.strSavPresPath = strFolder;
            frmProgressBar.strPresNameFrmTextBox = "Stopped";
            fnAnswer(f => f is FormProgressBar && fnClick(f, "Cancel"));
            frmProgressBar.ShowDialog();

            // After cancelling, neither the "Stopped" folder nor its page remains.
            Assert.False(Directory.Exists(Path.Combine(strFolder, "Stopped")));
            Assert.False(File.Exists(Path.Combine(strFolder, "Stopped.html")));
        }

        [Fact]
        public void TheDemoPublishesOnlyItsFirstFiveSlides()
        {
            // Seven slides with numbered titles, of which only the first five may be published.
            string strHtml = fnConvert(fnNewFolder(), string.Concat(Enumerable.Range(1, 7).Select(i =>
                fnSlide(fnText("Title", 40, 20, "<p><line>Slide " + i + "</line></p>")))));

            Assert.Contains("id=\"sl5\"", strHtml);
            Assert.DoesNotContain("id=\"sl6\"", strHtml);
            Assert.DoesNotContain("Slide 6", strHtml);
            // The slide count after the slash is 5, not 7.
            Assert.Contains("/ 5", strHtml);
        }
    }
}
