// The host's part, as PowerPoint and the add-in's ribbon button do it: the running PowerPoint (the stand-in in
// stubs/) opens the presentation named on the command line as the active one, and the button calls the DLL.
using System;
using System.IO;
using HTML5PointDLL;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace PowerPointHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            new Application().Presentations.Open(Path.GetFullPath(args[0]), MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
            new clsPowerHtml5PointDLL().DllFun();
        }
    }
}
