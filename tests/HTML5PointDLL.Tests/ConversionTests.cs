/*
 * Publishes small presentations, written as slide markup by the Fixture helpers, and checks the
 * page and files that testwriter.fnwrite leaves in the output folder. Most tests go through
 * fnConvert, which opens, saves and publishes the deck as "Deck" and returns Deck.html. The
 * failure test calls fnwrite itself so it can expect a result of 2 instead of 1. Assertions match
 * fragments of the generated HTML with regular expressions and look up the files the page refers
 * to, so a change to the page's markup or file naming fails here.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static HTML5PointDLL.Tests.Fixture;

namespace HTML5PointDLL.Tests
{
    public class ConversionTests
    {
        // Also the page the player's tests (tests/player.test.js) play.
        [Fact]
        public void fnwrite_PublishesSlidesTextLinksPicturesBackgroundsAndAnimations()
        {
            // Output goes to a fixed "player" folder under the base directory, not a fresh temp
            // folder; CreateDirectory leaves an existing folder in place.
            string strFolder = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "player");
            Directory.CreateDirectory(strFolder);
            string strHtml = fnConvert(strFolder,
                "<slide layout=\"1\" master=\"Office Theme\" design=\"1\" background=\"#DEEAF6\" transition=\"fade\">" +
                fnText("Title 1", 60, 160, "<p><line font=\"Arial\" size=\"44\" color=\"#1F3864\">Welcome</line></p>") + "</slide>" +
                fnSlide(fnText("Text 1", 40, 120, "<p><line size=\"24\" link=\"https://example.org/\">Visit</line></p>") +
                    "<shape name=\"Box 2\" type=\"picture\" left=\"400\" top=\"100\" width=\"200\" height=\"100\" fill=\"#70AD47\"/>" +
                    "<effect shape=\"2\" trigger=\"onPageClick\" effect=\"fade\" duration=\"0.5\"/>") +
                fnSlide(fnText("Text 1", 40, 120, "<p><line size=\"24\">Last</line></p>")));

            // Three slides give element ids sl1 to sl3.
            Assert.Contains("id=\"sl3\"", strHtml);
            Assert.Matches("<pre style=\"left:7\\.2\\d*px;top:3\\.[56]\\d*px;font-size:44px;color:#1F3864;font-family:Arial;\">Welcome</pre>", strHtml);
            Assert.Contains("<a href=\"https://example.org/\"", strHtml);
            // Every picture the page refers to must exist relative to the output folder; the file
            // name is the assertion message, so a failure names it.
            foreach (Match m in Regex.Matches(strHtml, "img id=\"\\d+\" src=\"([^\"]+)\""))
                Assert.True(File.Exists(Path.Combine(strFolder, m.Groups[1].Value)), m.Groups[1].Value);
            // slides 2 and 3 share design, master, layout and colour: one background file
            Assert.Equal(new[] { "Deck/b1.jpg", "Deck/b2.jpg", "Deck/b2.jpg" },
                Regex.Matches(strHtml, "src=\"(Deck/b\\d\\.jpg)\"").Cast<Match>().Select(m => m.Groups[1].Value));
            // The first slide's layout and colour differ from the other two, which share b2, so
            // only two background files are written and no b3.
            Assert.True(File.Exists(Path.Combine(strFolder, "Deck/b2.jpg")) && !File.Exists(Path.Combine(strFolder, "Deck/b3.jpg")));
            // Either order of the id and anim attributes on the first slide's element passes.
            Assert.Matches("id=\"sl1\"[^>]*anim=\"t\"|anim=\"t\"[^>]*id=\"sl1\"", strHtml);
            // The click-started 0.5 s fade gives 1,5,0: 5 is the duration in tenths of a second,
            // and the first field is 1 here while the with- and after-previous effects of the next
            // test carry 0.
            Assert.Contains("anim=\"1,5,0,fadein\"", strHtml);
            // The slide count, 3, appears after a slash.
            Assert.Contains("/ 3", strHtml);
        }
    
        [Fact]
        public void fnwrite_TurnsRotatedShapesPlacesCalloutsKeepsWordArtAsPictureAndChainsAnimationDelays()
        {
            string strFolder = fnNewFolder();
            string strHtml = fnConvert(strFolder, fnSlide(
                "<shape name=\"Turned\" type=\"autoshape\" left=\"100\" top=\"100\" width=\"100\" height=\"50\" rotation=\"90\" fill=\"#FF0000\"/>" +
                fnText("Art", 300, 300, "<p><line>Fancy</line></p>", "wordart=\"true\"") +
                fnText("Plain", 300, 400, "<p><line>Simple</line></p>") +
                "<shape name=\"Box\" type=\"picture\" left=\"500\" top=\"50\" width=\"50\" height=\"50\" fill=\"#00FF00\"/>" +
                // PowerPoint groups no placeholders: the callout fix takes its box another way
                "<shape name=\"Said\" type=\"placeholder\" autoshape=\"rectangularCallout\" left=\"400\" top=\"200\" width=\"120\" height=\"60\" fill=\"#FFC000\"/>" +
                string.Concat(Enumerable.Range(6, 3).Select(n => "<shape type=\"picture\" left=\"" + n * 60 + "\" top=\"450\" width=\"50\" height=\"50\" fill=\"#0000FF\"/>")) +
                "<effect shape=\"1\" trigger=\"withPrevious\" effect=\"fade\" duration=\"0.5\"/>" +
                "<effect shape=\"2\" trigger=\"withPrevious\" effect=\"fade\" duration=\"2\"/>" +
                "<effect shape=\"4\" trigger=\"withPrevious\" effect=\"fade\" duration=\"0.5\"/>" +
                "<effect shape=\"3\" trigger=\"afterPrevious\" effect=\"fade\" duration=\"1\" delay=\"0.25\"/>" +
                "<effect shape=\"5\" trigger=\"afterPrevious\" effect=\"fade\" duration=\"0.5\" delay=\"0.5\"/>" +
                "<effect shape=\"6\" trigger=\"onPageClick\" effect=\"fade\" duration=\"3\"/>" +
                "<effect shape=\"7\" trigger=\"withPrevious\" effect=\"fade\" duration=\"0.5\"/>" +
                "<effect shape=\"8\" trigger=\"afterPrevious\" effect=\"fade\" duration=\"0.5\"/>"));

            // a 100x50 shape at 100,100 turned 90 degrees covers 125,75 to 175,175; the fix gives that corner plus one
            Assert.Contains("iefix(1000,90,76,126);", strHtml);
            // WordArt is published as a picture, so its text never reaches the page, while the
            // plain text box beside it keeps its text.
            Assert.DoesNotContain("Fancy", strHtml);
            Assert.Matches(">Simple</pre>", strHtml);
            // The callout's style is its left and top plus one, followed by its own height and
            // width.
            Assert.Contains("left:401px; top:201px;height:60px;width:120px;", strHtml);
            // after the longest of the opening group (2 s), then after that one (1 s), each with its own delay once
            Assert.Contains("anim=\"0,20,0,fadein\"", strHtml);
            // 2250 ms is the opening group's longest effect, 2000 ms, plus this effect's 250 ms
            // delay; the next one starts at 2250 + 1000 for this 1 s effect + its own 500 ms delay
            // = 3750.
            Assert.Contains("anim=\"0,10,2250,fadein\"", strHtml);
            Assert.Contains("anim=\"0,5,3750,fadein\"", strHtml);
            // a click starts anew: after its own group, which the clicked effect (3 s) leads
            Assert.Contains("anim=\"1,5,3000,fadein\"", strHtml);
        }

        [Fact]
        public void fnwrite_SaysItFailedWhenTheSupportFilesCannotBeCopiedOrAVideoConverted()
        {
            string strFolder = fnNewFolder();
            // An empty clip.mp4 gives the video step a file with no content to convert.
            File.WriteAllText(Path.Combine(strFolder, "clip.mp4"), "");
            // the key as the DLL opens it: Mono's registry keeps a key's values per name
            RegistryKey objKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZendaVik\HTML5Point\", true);
            // The old install folder is kept so the finally block can restore it; the empty new
            // folder leaves no support files to copy.
            object objInstallFolder = objKey.GetValue("InstallFolder");
            objKey.SetValue("InstallFolder", fnNewFolder());
            string strCaptions = "";
            // Each failing run is expected to show one window; fnRead records its caption and
            // closes it with OK, so the expected text holds one caption per run.
            Func<Form, bool> fnRead = f => { strCaptions += f.Text + ";"; return fnClick(f, "OK"); };
            // One answer per run; the timer stops itself once both are used.
            Timer objAnswers = fnAnswer(fnRead, fnRead);
            try
            {
                foreach (string strShape in new[] { fnText("Title", 40, 20, "<p><line>Hello</line></p>"),
                    "<shape type=\"media\" media=\"movie\" source=\"clip.mp4\" left=\"80\" top=\"140\" width=\"320\" height=\"240\"/>" })
                {
                    // Each run writes a fresh deck into the same folder and saves it before
                    // publishing, as fnConvert does.
                    fnOpen(strFolder, fnSlide(strShape));
                    new Microsoft.Office.Interop.PowerPoint.Application().ActivePresentation.Save();
                    // A result of 2 marks the failure, where fnConvert expects 1.
                    Assert.Equal(2, new testwriter().fnwrite(new FormProgressBar(), strFolder, "Deck"));
                }
            }
            finally
            {
                // The timer stops first so a leftover answer cannot click a later test's window;
                // the registry value is then restored and flushed so other tests find the support
                // files.
                objAnswers.Stop();
                objKey.SetValue("InstallFolder", objInstallFolder);
                objKey.Flush();
            }
            Assert.Equal("HTML5Point;HTML5Point;", strCaptions);
        }

        [Fact]
        public void fnwrite_TakesEachParagraphsBulletFromItsOwnShape_AndKeepsEveryParagraphAndLine()
        {
            // One text box per bullet style plus one long box, all on a single slide.
            string strHtml = fnConvert(fnNewFolder(), fnSlide(
                fnText("Title", 40, 20, "<p><line>Plain title</line></p>") +
                fnText("Numbers", 40, 120, "<p bullet=\"numbered\" number=\"2\"><line>Second</line></p><p bullet=\"numbered\"><line>Third</line></p>") +
                fnText("Squares", 400, 120, "<p bullet=\"unnumbered\" char=\"167\"><line>Square</line></p>") +
                fnText("Long", 40, 240, "<p>" + string.Concat(Enumerable.Range(1, 21).Select(n => "<line>Row " + n + "</line>")) + "</p>" +
                    string.Concat(Enumerable.Range(1, 20).Select(n => "<p><line>Item " + n + "</line></p>")))));

            // The numbered paragraph starting at 2 is published as "2."; the next paragraph, which
            // has no number of its own, continues at 3.
            Assert.Matches(">2\\. Second", strHtml);
            Assert.Matches(">3\\. Third", strHtml);
            // The unnumbered bullet with char 167 is published as U+25AA before the text.
            Assert.Matches(">\u25aa Square", strHtml);
            // a paragraph's 21st line and a box's 21st paragraph are kept
            Assert.Contains(">Row 21", strHtml);
            Assert.Contains(">Item 20</pre>", strHtml);
        }

        [Fact]
        public void fnwrite_ConvertsLinkedVideoAndSoundAndPublishesAMissingOrEmbeddedMovieAsAPicture()
        {
            string strFolder = fnNewFolder();
            // Media samples come from examples/Demo, five directories above the test binaries.
            string strDemo = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/Demo/");
            File.Copy(strDemo + "clip.mp4", Path.Combine(strFolder, "clip.mp4"));
            File.Copy(strDemo + "sound.wav", Path.Combine(strFolder, "sound.wav"));
            string strHtml = fnConvert(strFolder, fnSlide(
                "<shape type=\"media\" media=\"movie\" source=\"clip.mp4\" left=\"80\" top=\"140\" width=\"321.5\" height=\"241.25\"/>" +
                "<shape type=\"media\" media=\"sound\" source=\"sound.wav\" left=\"480\" top=\"200\" width=\"48\" height=\"48\" rotation=\"45\"/>" +
                "<shape type=\"media\" media=\"movie\" source=\"gone.mp4\" left=\"80\" top=\"400\" width=\"64\" height=\"48\"/>" +
                "<shape type=\"media\" media=\"movie\" left=\"480\" top=\"400\" width=\"64\" height=\"48\"/>"));

            // The linked movie yields non-empty ogg, mp4 and swf files and the sound yields mp3
            // and ogg, without a copy of the wav.
            foreach (string strFile in new[] { "v1x1.ogg", "v1x1.mp4", "v1x1.swf", "a1a2.mp3", "a1a2.ogg" })
                Assert.True(new FileInfo(Path.Combine(strFolder, "Deck", strFile)).Length > 0, strFile);
            Assert.False(File.Exists(Path.Combine(strFolder, "Deck", "a1a2.wav")));
            // Inside the video element the ogg source comes before the mp4 source.
            Assert.Matches("<video[^>]*>\\s*<source type=\"video/ogg\" src=\"Deck/v1x1.ogg\" />\\s*<source type=\"video/mp4\" src=\"Deck/v1x1.mp4\" />", strHtml);
            Assert.Contains("<object id=\"a1a2\" data=\"Deck/a1a2.mp3\"", strHtml);
            // the turned sound's place follows its turn, as a declaration of its own
            Assert.Matches("expand'\\);left:[^;\"]+px;top:[^;\"]+px;height:48px;width:48px;cursor:pointer;\"", strHtml);
            // Only the linked movie that exists becomes a video element; two pictures, s2.png and
            // s3.png, are expected for the other two movies.
            Assert.Equal(1, Regex.Matches(strHtml, "<video").Count);
            Assert.True(File.Exists(Path.Combine(strFolder, "Deck", "s2.png")) && File.Exists(Path.Combine(strFolder, "Deck", "s3.png")));
        }
    }
}
