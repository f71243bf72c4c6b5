/*
 * Reads and maintains per-machine version and thumbnail-size files under the CalroNor local
 * application data folder. get_version_form chooses a file from the running application and a
 * selector of 1 or 2, which the pane and desktop wrappers pass. The version text file is read once
 * and then reset to "0". get_thumbnail reads the size that setthumbnailversion seeds, and
 * otherwise asks the user through frmThumbnailSize.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using CalroNor.Platform;
using CalroNor.Ltd.Properties;

namespace CalroNor
{
    public class Calronor_version
    {
        // This machine's CalroNor folder, which holds version\ and CS_2013(_Lite)\version\.
        public string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CalroNor");

        /// <summary>
        /// Int32.GetHashCode returns the value itself, so this is the version number consumed by
        /// get_version_form, or 0.
        /// </summary>
        public int get_version_pane(string _filepath)
        {
            return get_version_form(1, _filepath).GetHashCode();
        }


        /// <summary>
        /// Moves each file from the folder chosen by dest into the folder chosen by src, skipping
        /// names already present there. src picks Lite when "Lite" appears anywhere in it, but dest
        /// only on an exact match. A missing dest folder does nothing, the src folder must already
        /// exist, and move errors are not caught here.
        /// </summary>
        public void setpaneversion(string src, string dest)
        {
            string src_dir, dest_dir;
            if (src.Contains("Lite"))
                src_dir = folder + "\\CS_2013_Lite\\version";
            else
                src_dir = folder + "\\CS_2013\\version";

            if (dest == "Lite")
                dest_dir = folder + "\\CS_2013_Lite\\version";
            else
                dest_dir = folder + "\\CS_2013\\version";

            if (Directory.Exists(dest_dir))
            {
                string[] files = System.IO.Directory.GetFiles(dest_dir);
                foreach (string s in files)
                {
                    string fileName = System.IO.Path.GetFileName(s);
                    string destFile = System.IO.Path.Combine(src_dir, fileName);
                    if (!File.Exists(destFile))
                        System.IO.File.Move(s, destFile);
                }
            }
        }

        /// <summary>
        /// Returns 2 when the update-check file has content, and 0 when it is empty or cannot be
        /// read.
        /// </summary>
        public int get_version_desktop(string _filepath)
        {
            return get_version_form(2, _filepath).GetHashCode();
        }

        /// <summary>
        /// Seeds the larger choice only when no choice file exists, so get_thumbnail then returns
        /// 185 without asking. Failures such as a missing version folder are logged.
        /// </summary>
        public void setthumbnailversion()
        {
            try
            {
                string thumb_location;
                thumb_location = folder + "\\version\\local_thumb_size.txt";
                if (!File.Exists(thumb_location))
                {
                    File.WriteAllText(thumb_location, "LargerThumbnail");
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Thumbnail not set:" + ex.ToString());
            }
        }

        public int get_thumbnail()
        {
            int ThumbSize;
            
            if (File.Exists(folder + "\\version\\local_thumb_size.txt"))
            {
                try
                {
                    string thumb_size = File.ReadAllText(folder + "\\version\\local_thumb_size.txt");
                    // This is an exact, case-sensitive match with no trimming, so any other
                    // content, including trailing whitespace, gives 50.
                    if (thumb_size.Equals("LargerThumbnail"))
                        ThumbSize = 185;
                    else
                        ThumbSize = 50;
                    return ThumbSize;
                }
                catch (Exception ex)
                {
                    Logger.Log("Exception:" + ex.ToString());
                }
            }
            // Reached when the file is absent or unreadable. The choice made here is not written
            // back, so the dialog appears again on the next call.
            frmThumbnailSize objthumb = new frmThumbnailSize();
            objthumb.ShowDialog();
            // Cancel leaves largeThumbnails false and so yields the small size, 50.
            if (objthumb.largeThumbnails == true)
                ThumbSize = 185;
            else
                ThumbSize = 50;
            return ThumbSize;
        }

        public int get_version_form(int ver_check, string _filepath)
        {
            try
            {
                // For the four known applications the caller's path is replaced. For any other
                // application the passed path is read as given.
                if (Data.CurrentApplication == Applications.Desktop.Value)
                {
                    if (ver_check == 1)
                        _filepath = folder + "\\version\\CS_Desktop_Version.txt";
                    else
                        _filepath = folder + "\\version\\CS_UpdateCheckVersion_Desktop.isv";
                }
                else if (Data.CurrentApplication == Applications.DesktopLite.Value)
                {
                    if (ver_check == 1)
                        _filepath = folder + "\\version\\CS_Desktop_Lite_Version.txt";
                    else
                        _filepath = folder + "\\version\\CS_UpdateCheckVersion_Desktop_Lite.isv";
                }
                else if (Data.CurrentApplication == Applications.Pane.Value)
                {
                    if (ver_check == 1)
                        _filepath = folder + "\\version\\CS_Pane_Version.txt";
                    else
                        _filepath = folder + "\\version\\CS_UpdateCheckVersion_Pane.isv";
                }
                else if (Data.CurrentApplication == Applications.PaneLite.Value)
                {
                    if (ver_check == 1)
                        _filepath = folder + "\\version\\CS_Pane_Lite_Version.txt";
                    else
                        _filepath = folder + "\\version\\CS_UpdateCheckVersion_Pane_Lite.isv";
                }
                string contents = File.ReadAllText(_filepath).Trim();
                if (!string.IsNullOrEmpty(contents))
                {
                    if (ver_check == 1)
                    {
                        // The value is consumed: with "5" stored, this call returns 5 and the next
                        // returns 0, because "0" is non-empty. If the text is not a number, the
                        // file has already been reset and the catch returns 0.
                        File.WriteAllText(_filepath, "0");
                        return Convert.ToInt32(contents);
                    }
                    else
                    {
                        return 2;
                    }
                }
                return 0;
                
            }
            catch (Exception ex)
            {
                Logger.Log("Exception:" + ex.ToString());
                return 0;
            }
        }

    }
}
