/*
 * Builds a local browser preview of a published presentation under an HTML5Point folder in the
 * temp path. writer clears any earlier preview, copies the published asset folder and HTML page,
 * and adds the preview script from the install folder's SupportFiles. fnPreview then adds a device
 * frame page and image for iPhone, iPad or Android. The install folder comes from a LocalMachine
 * registry value.
 */
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;


namespace HTML5PointDLL
{
    class previewWriter
    {
        /// <summary>
        /// FolderPath is the folder holding the published output. name is both the asset subfolder
        /// and the base of the name.html page, which is copied as 1.html.
        /// </summary>
        public void writer(string FolderPath, string name)
        {
            string regValue = "";
            try
            {
                // Any failure while reading the registry is swallowed. regValue then stays empty,
                // and the support files path becomes relative.
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZendaVik\HTML5Point\");
                if (regkey != null)
                {
                    regValue = regkey.GetValue("InstallFolder").ToString();
                    regkey.Close();
                }
            }
            catch
            {
            }

            regValue += @"\HTML5Point\SupportFiles";

          string tempLoc= System.IO.Path.GetTempPath();
            try
            {
                // The previous preview is removed recursively so no stale files remain. If it
                // cannot be deleted, the user is told and nothing is copied.
                if (System.IO.Directory.Exists(tempLoc + @"\HTML5Point"))
                {
                    System.IO.Directory.Delete(tempLoc + @"\HTML5Point", true);
                }
            }
            catch
            {
                MessageBox.Show("Preview counld not be created.", "HTML5Point", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
           // CreateDirectory also creates missing parents and does nothing if the folder already
           // exists.
           System.IO.Directory.CreateDirectory(tempLoc + "HTML5Point");
           System.IO.Directory.CreateDirectory(tempLoc + @"HTML5Point\" + name);
           

            // Each entry of the asset folder is copied flat into the preview folder, and existing
            // files are overwritten.
            string[] entries = System.IO.Directory.GetFileSystemEntries(FolderPath + @"\" + name);
            foreach (string entryName in entries)
            {
                
                System.IO.File.Copy(entryName, tempLoc + @"HTML5Point\" + name + @"\" + System.IO.Path.GetFileName(entryName ), true);

            }

            // This copy does not overwrite, which works because the folder was just recreated
            // empty above.
            System.IO.File.Copy(FolderPath + @"\" + name + ".html", tempLoc + @"HTML5Point\1.html");
            // The installed PreviewScript.js is placed into the asset folder under the name
            // script.js, replacing any copy already there.
            System.IO.File.Copy(regValue + @"\PreviewScript.js", tempLoc + @"HTML5Point\" + name + @"\script.js",true);
        }
        /// <summary>
        /// flag selects the device frame: 1 is iPhone, 2 is iPad and 3 is Android, and any other
        /// value copies nothing. Files are copied only if they are missing, so repeated previews
        /// reuse them until writer deletes the folder again.
        /// </summary>
        public void fnPreview(int flag)
        {
            string regValue = "";
            string tempLoc = System.IO.Path.GetTempPath();
            try
            {
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZendaVik\HTML5Point\");
                if (regkey != null)
                {
                    regValue = regkey.GetValue("InstallFolder").ToString();
                    regkey.Close();
                }
            }
            catch 
            { }

            regValue += @"\HTML5Point\SupportFiles";
            switch (flag)
            {
                case 1:
                    if (!System.IO.File.Exists(tempLoc + @"HTML5Point\iphone.html"))
                        System.IO.File.Copy(regValue + @"\iphone.html", tempLoc + @"HTML5Point\iphone.html");

                    if (!System.IO.File.Exists(tempLoc + @"HTML5Point\iphone.jpg"))
                        System.IO.File.Copy(regValue + @"\iphone.jpg", tempLoc + @"HTML5Point\iphone.jpg");

                    break;

                case 2:
                    if (!System.IO.File.Exists(tempLoc + @"HTML5Point\ipad.html"))
                        System.IO.File.Copy(regValue + @"\ipad.html", tempLoc + @"HTML5Point\ipad.html");

                    if (!System.IO.File.Exists(tempLoc + @"HTML5Point\ipad.jpg"))
                        System.IO.File.Copy(regValue + @"\ipad.jpg", tempLoc + @"HTML5Point\ipad.jpg");
                    break;

                case 3:
                    if (!System.IO.File.Exists(tempLoc + @"HTML5Point\android.html"))
                        System.IO.File.Copy(regValue + @"\android.html", tempLoc + @"HTML5Point\android.html");

                    if (!System.IO.File.Exists(tempLoc + @"HTML5Point\android.jpg"))
                        System.IO.File.Copy(regValue + @"\android.jpg", tempLoc + @"HTML5Point\android.jpg");
                    break;

                default: break;
            }

        }
    }
}
