/*
 * Opens the add-in's main dialog modally from a public entry method.
 */
using System.Windows.Forms;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace HTML5PointDLL
{
    public class clsPowerHtml5PointDLL
    {
        public void DllFun()
        {
            new HTML5PointDllClass().ShowDialog();
        }
    }

}
