// Stand-in for COM's Marshal, compiled into HTML5PointDLL only: Mono has no COM, so GetActiveObject would throw
// and ReleaseComObject refuses objects that are not COM. The running PowerPoint is the stand-in in stubs/PowerPoint.
namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        public static object GetActiveObject(string progID)
        {
            return new Microsoft.Office.Interop.PowerPoint.Application();
        }

        public static int ReleaseComObject(object o)
        {
            return 0;
        }
    }
}
