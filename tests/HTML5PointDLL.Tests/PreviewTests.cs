/*
 * Publishes a one-slide deck, then has previewWriter copy it into the HTML5Point folder under the
 * temp path and lay out a device page around it. writer takes the folder and name of a deck
 * already published, and fnPreview picks the device page. The second half moves the deck under a
 * new name to check that a second preview removes the first one's files.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;
using static HTML5PointDLL.Tests.Fixture;

namespace HTML5PointDLL.Tests
{
    public class PreviewTests
    {
        [Fact]
        public void writer_AndfnPreview_LayOutTheDevicePageWithThePresentation_AndASecondPreviewReplacesTheFirst()
        {
            string strFolder = fnNewFolder(), strPreview = Path.Combine(Path.GetTempPath(), "HTML5Point");
            fnConvert(strFolder, fnSlide(fnText("Title", 40, 20, "<p><line>First</line></p>")));
            previewWriter objPreviewWriter = new previewWriter();
            objPreviewWriter.writer(strFolder, "Deck");
            objPreviewWriter.fnPreview(2);

            // The preview's script.js must be a copy of PreviewScript.js from the support files
            // under the install folder the registry names.
            string strSupport = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZendaVik\HTML5Point").GetValue("InstallFolder") + "/HTML5Point/SupportFiles/";
            Assert.Contains(">First</pre>", File.ReadAllText(Path.Combine(strPreview, "1.html")));
            Assert.Equal(File.ReadAllText(strSupport + "PreviewScript.js"), File.ReadAllText(Path.Combine(strPreview, "Deck", "script.js")));
            Assert.True(File.Exists(Path.Combine(strPreview, "Deck", "b1.jpg")));
            Assert.Contains("1.html", File.ReadAllText(Path.Combine(strPreview, "ipad.html")));
            Assert.True(File.Exists(Path.Combine(strPreview, "ipad.jpg")));

            string strOther = fnNewFolder();
            // Moving the page and its folder checks that writer reads from the folder and name it
            // is given.
            File.Move(Path.Combine(strFolder, "Deck.html"), Path.Combine(strOther, "Other.html"));
            Directory.Move(Path.Combine(strFolder, "Deck"), Path.Combine(strOther, "Other"));
            objPreviewWriter.writer(strOther, "Other");
            objPreviewWriter.fnPreview(1);
            Assert.False(Directory.Exists(Path.Combine(strPreview, "Deck")));
            Assert.False(File.Exists(Path.Combine(strPreview, "ipad.html")));
            Assert.True(File.Exists(Path.Combine(strPreview, "Other", "script.js")) && File.Exists(Path.Combine(strPreview, "iphone.html")));
        }
    }
}
