using System.Windows.Forms;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using DevComponents.DotNetBar;

namespace HTML5PointDLL
{
    public class clsPowerHtml5PointDLL
    {
        public void DllFun()
        {

        }
    }

}
