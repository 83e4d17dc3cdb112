/*
 * Transcodes media by running ffmpeg.exe from the install folder's SupportFiles as a hidden child
 * process. Each method reuses one Process object and starts it once per output format, waiting for
 * each run to exit before changing the arguments and starting the next. Video is written as swf,
 * ogg and mp4 at a given size. Audio is written as mp3 and ogg.
 */
using System.Security.Cryptography;
using System.Diagnostics;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Win32;

using System.Security.AccessControl;
using System.Security.Principal;

namespace HTML5PointDLL
{
    class encoder
    {
        /// <summary>
        /// Dimensions are truncated to int and then rounded down to even numbers with /2*2. For
        /// example, width 641.7 becomes 641, then 320, then 640, and height 481.3 becomes 480. Each
        /// of the three formats is passed -y so that existing outputs are overwritten. The method
        /// returns 1 once all three runs finish.
        /// </summary>
        public int fnStartVideo(string inputname, string outputname, float height, float width, string strInstallPath)
        {

            Process prcs1 = new Process();
            prcs1.StartInfo.FileName = strInstallPath + @"\HTML5Point\SupportFiles\ffmpeg.exe";
            prcs1.StartInfo.UseShellExecute = false;
            prcs1.StartInfo.CreateNoWindow = true;
            prcs1.StartInfo.RedirectStandardOutput = false;
            string outNameExt = outputname + ".swf";
            string strcmd = "-i \"" + inputname + "\" -y -s " + (int)width / 2 * 2 + "x" + (int)height / 2 * 2 + " \"" + outNameExt + "\"";
            prcs1.StartInfo.Arguments = strcmd;
            prcs1.Start();
            prcs1.WaitForExit();

            outNameExt = outputname + ".ogg";
            strcmd = "-i \"" + inputname + "\" -y -s " + (int)width / 2 * 2 + "x" + (int)height / 2 * 2 + " \"" + outNameExt + "\"";
            prcs1.StartInfo.Arguments = strcmd;
            prcs1.Start();
            prcs1.WaitForExit();

            outNameExt = outputname + ".mp4";
            strcmd = "-i \"" + inputname + "\" -y -s " + (int)width / 2 * 2 + "x" + (int)height / 2 * 2 + " \"" + outNameExt + "\"";
            prcs1.StartInfo.Arguments = strcmd;
            prcs1.Start();
            prcs1.WaitForExit();


            return 1;
        }

        /// <summary>
        /// The first run infers the mp3 encoding from the extension. The second run encodes ogg
        /// with libvorbis at quality 60. Both runs block in order, and the method returns 1 after
        /// the second.
        /// </summary>
        public int fnStartAudio(string inputName, string outputName, string strInstallPath)
        {
            Process prcs1 = new Process();
            prcs1.StartInfo.FileName = strInstallPath + @"\HTML5Point\SupportFiles\ffmpeg.exe";
            prcs1.StartInfo.UseShellExecute = false;
            prcs1.StartInfo.CreateNoWindow = true;
            prcs1.StartInfo.RedirectStandardOutput = false;
            string strcmd = " -i " + "\"" + inputName + "\"" + " " + "\"" + outputName + ".mp3"+"\"";
            prcs1.StartInfo.Arguments = strcmd;
            prcs1.Start();
            prcs1.WaitForExit();

            strcmd = " -i " + "\"" + inputName + "\"" + " " + "-acodec libvorbis -aq 60" + " " + "\"" + outputName + ".ogg" + "\"";
            prcs1.StartInfo.Arguments = strcmd;
            prcs1.Start();
            prcs1.WaitForExit();

            return 1;
        }
    }
}
