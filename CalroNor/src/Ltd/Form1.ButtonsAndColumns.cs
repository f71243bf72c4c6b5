/*
 * Handles much of the main form's toolbar and menu behaviour. It swaps button images on hover and
 * focus, opens group and admin dialogs, routes menu items to the matching button handlers and
 * resets search filters. It also holds helpers that turn a Guid into short Base64 text and back,
 * and that report through native kernel32 calls whether the process and the operating system are
 * 64-bit. Column visibility in dataGridView2 is driven by the check items of contextMenuStrip2.
 * initializeHeaders fills and wires that menu, and each CheckedChanged handler passes its item,
 * grid column and XML element name to saveColumnHeadings. That method shows or hides the column
 * and writes the flag into the settings file at columnSetttingsDir.
 */
namespace CalroNor.Ltd
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Hover over events for buttons

        /// <summary>
        /// Focus-enter handler: when button13 gains focus, for example by tabbing, it shows the
        /// _Down image. The MouseEnter/MouseLeave pair further down writes the same BackgroundImage
        /// with _Over images, so whichever of these events fires last decides what is shown.
        /// </summary>
        private void button13_Enter(object sender, System.EventArgs e)
        {
            button13.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.AddFiles_Down;
        }

        /// <summary>
        /// Focus-leave restores the plain image, the same one MouseLeave sets, so leaving by either
        /// route ends on the same picture.
        /// </summary>
        private void button13_Leave(object sender, System.EventArgs e)
        {
            button13.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.AddFiles;
        }

        /// <summary>
        /// Same focus pattern as button13: button14 shows its _Down image while it holds focus and
        /// the plain image after.
        /// </summary>
        private void button14_Enter(object sender, System.EventArgs e)
        {
            button14.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.AddFolders_Down;
        }

        private void button14_Leave(object sender, System.EventArgs e)
        {
            button14.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.AddFolders;
        }

        /// <summary>
        /// Same focus pattern for button15, whose click handler is also reached from
        /// editInRevitToolStripMenuItem_Click.
        /// </summary>
        private void button15_Enter(object sender, System.EventArgs e)
        {
            button15.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.EditInRevit_Down;
        }

        private void button15_Leave(object sender, System.EventArgs e)
        {
            button15.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.EditInRevit;
        }

        /// <summary>
        /// Same focus pattern for button16.
        /// </summary>
        private void button16_Enter(object sender, System.EventArgs e)
        {
            button16.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.DownloadSelected_Down;
        }

        private void button16_Leave(object sender, System.EventArgs e)
        {
            button16.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.DownloadSelected;
        }

        /// <summary>
        /// Same focus pattern for button17, the add-group button whose click handler is below.
        /// </summary>
        private void button17_Enter(object sender, System.EventArgs e)
        {
            button17.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.AddGroup_Down;
        }

        private void button17_Leave(object sender, System.EventArgs e)
        {
            button17.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.AddGroup;
        }

        /// <summary>
        /// Same focus pattern for button19, the manage-groups button.
        /// </summary>
        private void button19_Enter(object sender, System.EventArgs e)
        {
            button19.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.ManageGroups_Down;
        }

        private void button19_Leave(object sender, System.EventArgs e)
        {
            button19.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.ManageGroups;
        }
        #endregion

        #region Button events for RAC
        //Add group
        private void button17_Click(object sender, System.EventArgs e)
        {
            // Opens the group-creation dialog modally, and ShowDialog blocks this handler until it
            // closes. The dialog receives the form's own treeView1 control object rather than a
            // copy, so anything it does to that tree shows on this form at once.
            NewGroup newGroups = new NewGroup(localFilePath, treeView1);
            newGroups.ShowDialog();
        }

        //Manage group
        private void button19_Click(object sender, System.EventArgs e)
        {
            // Opens the group manager modally with the same path and tree plus the grid and
            // _dataColumns. manageGroupsToolStripMenuItem_Click also calls this handler with null
            // sender and e, which are not read here.
            ManageGroup manageGrp = new ManageGroup(localFilePath, dataGridView2, _dataColumns, treeView1);
            manageGrp.ShowDialog();
        }
        #endregion

        #region Hover events for RAC buttons
        //Refresh Library
        private void button12_MouseEnter(object sender, System.EventArgs e)
        {
            // button12 has only this mouse pair and no focus pair, unlike the other toolbar
            // buttons in this file.
            button12.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.RefreshLibrary_Over;
        }

        private void button12_MouseLeave(object sender, System.EventArgs e)
        {
            button12.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.RefreshLibrary;
        }

        //Add Files
        private void button13_MouseEnter(object sender, System.EventArgs e)
        {
            // Mouse hover uses the _Over image, distinct from the _Down image that button13_Enter
            // sets on focus.
            button13.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.AddFiles_Over;
        }

        private void button13_MouseLeave(object sender, System.EventArgs e)
        {
            button13.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.AddFiles;
        }

        //Add Folders
        private void button14_MouseEnter(object sender, System.EventArgs e)
        {
            // Hover image for button14; MouseLeave below restores the same plain image as the
            // focus-leave handler.
            button14.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.AddFolders_Over;
        }

        private void button14_MouseLeave(object sender, System.EventArgs e)
        {
            button14.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.AddFolders;
        }

        //Edit In Revit
        private void button15_MouseEnter(object sender, System.EventArgs e)
        {
            // Hover image for button15, paired with the focus handlers earlier in the file.
            button15.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.EditInRevit_Over;
        }

        private void button15_MouseLeave(object sender, System.EventArgs e)
        {
            button15.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.EditInRevit;
        }

        //Download Selected
        private void button16_MouseEnter(object sender, System.EventArgs e)
        {
            // Hover image for button16; the plain image comes back on MouseLeave.
            button16.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.DownloadSelected_Over;
        }

        private void button16_MouseLeave(object sender, System.EventArgs e)
        {
            button16.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.DownloadSelected;
        }

        //Add Group
        private void button17_MouseEnter(object sender, System.EventArgs e)
        {
            // Hover image for button17; its click opens the NewGroup dialog above.
            button17.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.AddGroup_Over;
        }

        private void button17_MouseLeave(object sender, System.EventArgs e)
        {
            button17.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.AddGroup;
        }

        //Manage Groups
        private void button19_MouseEnter(object sender, System.EventArgs e)
        {
            // Hover image for button19; its click opens the ManageGroup dialog above.
            button19.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.ManageGroups_Over;
        }

        private void button19_MouseLeave(object sender, System.EventArgs e)
        {
            button19.BackgroundImage =
                global::CalroNor.Ltd.Properties.Resources.ManageGroups;
        }
        #endregion

        #region Method to convert a Guid to a base64 string
        /// <summary>
        /// Guid.ToByteArray gives 16 bytes, and Base64 always turns 16 bytes into 24 characters
        /// ending in two '=' pads (five full 3-byte groups plus one leftover byte). The pads are
        /// dropped and '/' and '+' become '-' and '_', leaving a 22-character string from letters,
        /// digits, '-' and '_'. The byte order follows ToByteArray, so the text does not match the
        /// Guid's usual hex form.
        /// </summary>
        public string GuidToBase64(System.Guid guid)
        {
            return System.Convert.ToBase64String(guid.ToByteArray())
                .Replace("/", "-").Replace("+", "_").Replace("=", "");
        }
        #endregion

        #region Method to convert a base64 string to a Guid
        /// <summary>
        /// Reverses GuidToBase64 by mapping '-' and '_' back to '/' and '+' and re-adding the two
        /// pads. Only a 22-character input rebuilds the 16-byte array a Guid needs. Any other
        /// length makes the decoder throw FormatException or the Guid constructor throw
        /// ArgumentException, and both are rethrown as one exception whose InnerException holds the
        /// cause.
        /// </summary>
        public System.Guid Base64ToGuid(string base64)
        {
            System.Guid out_guid = new System.Guid();
            // Worked example: a 22-character string becomes 24 characters here and decodes to
            // exactly 16 bytes. A null argument fails at this Replace, before the try, so that
            // case is not wrapped.
            base64 = base64.Replace("-", "/").Replace("_", "+") + "==";
            try
            {
                out_guid = new System.Guid(System.Convert.FromBase64String(base64));
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Bad Base64 conversion to GUID", ex);
            }
            return out_guid;
        }
        #endregion

        #region Method to check if process is 64 bit or 32 bit
        /// <summary>
        /// Returns true if the current application is 64 bit,
        /// otherwise returns false.
        /// </summary>
        public static bool Is64BitProcess
        {
            // IntPtr.Size is the pointer size of the running process: 8 in a 64-bit process and 4
            // in a 32-bit one, whatever the operating system.
            get { return System.IntPtr.Size == 8; }
        }

        /// <summary>
        ///  Returns true if the operating system is 64 bit, 
        ///  otherwise returns false.
        /// </summary>
        public static bool Is64BitOperatingSystem
        {
            get
            {
                // Check if this process is natively an x64 process. If it is, it will only run on x64 environments, thus the environment must be x64.
                if (Is64BitProcess)
                    return true;

                // Check if this process is an x86 process running on an x64 environment.
                bool isX86Process_On64BitOperatingSystem;

                // A 32-bit process can still run on a 64-bit system under WOW64. The && chain
                // first confirms kernel32.dll exports IsWow64Process, so the native call is never
                // made where it is absent. It then requires that call to succeed before reading
                // the out flag, so a missing export or a failed call both give false.
                return
                    (ModuleContainsFunction("kernel32.dll", "IsWow64Process") &&
                     IsWow64Process(GetCurrentProcess(),
                         out
                             isX86Process_On64BitOperatingSystem))
                    &&
                    isX86Process_On64BitOperatingSystem;
            }
        }
        //Returns if the module contains any function name.
        private static bool ModuleContainsFunction(string moduleName, string methodName)
        {
            // Gets a handle for the named module. When that handle is non-zero, the method reports
            // whether the named export resolves to a non-zero address. A zero handle returns false
            // without the second lookup.
            System.IntPtr hModule;
            hModule = CalroNor.Ltd.Form1.GetModuleHandle(moduleName);
            if (hModule != System.IntPtr.Zero)
                return CalroNor.Ltd.Form1.GetProcAddress(hModule, methodName) != System.IntPtr.Zero;

            return false;
        }
        #endregion

        #region Flip Tab between list and thumbview from TreeView click
        private void treeView1_Click(object sender, System.EventArgs e)
        {
            // currentGrid decides what a tree click shows. Exactly "data" keeps the list grid in
            // front, and any other value brings the thumbnail panel forward. In both branches the
            // three tab buttons are repainted so only the shown view's tab looks active, and the
            // dashboard tab always looks inactive.
            if (currentGrid == "data")
            {
                dataGridView2.BringToFront();

                button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
                button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
            }
            else
            {
                flowLayoutPanel1.BringToFront();
                // Writing "image" here makes later readers of currentGrid agree with the panel now
                // in front, even if it held some other value before.
                currentGrid = "image";

                button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;
                button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
            }
        }
        #endregion

        #region Dashboon button clicks events assigned to mouse menu
        private void editSelectedInfoToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            // These menu items reuse existing handlers by calling them directly with null sender
            // and e. Each target must therefore work without reading either argument, and a target
            // changed to use sender would fail when reached this way.
            editSelectedInfoToolStripMenuItem_Click(null, null);
        }

        private void editInRevitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            button15_Click(null, null);
        }
        private void manageGroupsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            button19_Click(null, null);
        }

        private void dashboardToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            button8_Click(null, null);
        }

        private void listViewToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            button5_Click(null, null);
        }

        private void thumbnailsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            button6_Click(null, null);
        }

        private void howToVideosToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Opens the tutorials page in the default browser through the shell. There is no catch
            // around this call, so a failure to start it escapes the handler, unlike
            // button1_Click.
            System.Diagnostics.Process.Start("http://www.productvendor.example/tutorials.php");
        }

        private void aboutUsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Modal: the main form is blocked until the about box closes.
            AboutUsBox aboutUSBox = new AboutUsBox();
            aboutUSBox.ShowDialog();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Process.Start with a web address hands it to the shell's default browser.
                System.Diagnostics.Process.Start("http://issuu.com/productvendor/docs/quick_start_guide?mode=window&viewMode=singlePage");
            }
            catch
            {
                // Any failure to open the guide ends here with a stop message instead of an
                // exception leaving the handler.
                System.Windows.Forms.MessageBox.Show("User guide not found!", "CalroNor",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Stop);
            }
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            // Same tutorials page as howToVideosToolStripMenuItem_Click, likewise without a catch.
            System.Diagnostics.Process.Start("http://www.productvendor.example/tutorials.php");
        }
        #endregion

        #region DataGridView mouse events
        private void dataGridView2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only a right-button release is handled. HitTest maps the pointer position to a grid
            // region, and the column menu opens only on a column header, so right clicks on cells,
            // row headers or empty space do nothing. e.Location is relative to dataGridView2,
            // which is the control passed to Show.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                System.Windows.Forms.DataGridView.HitTestInfo hit = dataGridView2.HitTest(e.X, e.Y);

                //Right Click on Column Header
                if (hit.Type == System.Windows.Forms.DataGridViewHitTestType.ColumnHeader)
                {
                    //context menu to select/deselect columns
                    contextMenuStrip2.Show(dataGridView2, e.Location);
                }
            }
        }

        #region Headers display (all)
        /// <summary>
        /// Shared by every column check item. The column's Visible first follows the item's Checked
        /// state. The settings XML is then loaded, the element
        /// /Columns_Table/&lt;columnFieldName&gt; is set to "True" or "False", and the whole
        /// document is saved back to the same file. The empty catch swallows any failure, such as a
        /// missing file, bad XML or a missing element giving a null node. The visibility change
        /// already made stays, so the grid and the saved file can then differ.
        /// </summary>
        public void saveColumnHeadings(System.Windows.Forms.ToolStripMenuItem columnHeading,
                                       System.Windows.Forms.DataGridViewImageColumn tb, string columnFieldName)
        {
            try
            {
                tb.Visible = columnHeading.Checked;

                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(columnSetttingsDir);
                // With no resolver, the reader fetches no external DTDs or entities while parsing
                // the settings file.
                reader.XmlResolver = null;
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(reader);
                // The reader is closed before doc.Save, so the file is no longer held open by it
                // when it is rewritten.
                reader.Close();

                //update node in the XML file
                System.Xml.XmlNode xNode;
                System.Xml.XmlElement root = doc.DocumentElement;
                // columnFieldName is appended to an absolute XPath as raw text, so it must be a
                // plain element name such as "fname" or "lastupdate", and the root element must be
                // Columns_Table.
                xNode = root.SelectSingleNode("/Columns_Table/" + columnFieldName);
                xNode.InnerText = columnHeading.Checked.ToString();

                doc.Save(columnSetttingsDir);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Text-column twin of the overload above, with the same steps, file format and silent
        /// failure. A change to the settings format has to be made in both overloads.
        /// </summary>
        public void saveColumnHeadings(System.Windows.Forms.ToolStripMenuItem columnHeading,
                                       System.Windows.Forms.DataGridViewTextBoxColumn tb,
                                       string columnFieldName)
        {
            try
            {
                tb.Visible = columnHeading.Checked;

                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(columnSetttingsDir);
                reader.XmlResolver = null;
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(reader);
                reader.Close();

                //update node in the XML file
                System.Xml.XmlNode xNode;
                System.Xml.XmlElement root = doc.DocumentElement;
                xNode = root.SelectSingleNode("/Columns_Table/" + columnFieldName);
                xNode.InnerText = columnHeading.Checked.ToString();

                doc.Save(columnSetttingsDir);
            }
            catch
            {
            }
        }
        #endregion

        #region Headers Events
        private void toolStripMenuItemCategory_CheckedChanged(object sender, System.EventArgs e)
        {
            // Every handler in this region has this shape. sender is cast to ToolStripMenuItem, so
            // these handlers suit only such items; a null sender fails inside saveColumnHeadings's
            // try and changes nothing. CheckedChanged also fires when Checked is set in code, so
            // any such assignment after initializeHeaders wires the handlers also rewrites the
            // settings file.
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbCat, "category");
        }

        private void toolStripMenuItemFileName_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            // The third argument is the XML element name, which need not match the menu text: File
            // Name is stored under "fname".
            saveColumnHeadings(T, tbName, "fname");
        }

        private void toolStripMenuItemDescription_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbDescription, "description");
        }

        private void toolStripMenuItemKeywords_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbKeywords, "keywords");
        }

        private void toolStripMenuItemSector_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbSector, "sector");
        }

        private void toolStripMenuItemFileSize_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbFileSize, "filesize");
        }

        private void toolStripMenuItemVersion_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbVersion, "version");
        }

        private void toolStripMenuItemDateModified_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            // Date Modified maps to tbDateMod and the "modified" element.
            saveColumnHeadings(T, tbDateMod, "modified");
        }

        private void toolStripMenuItemDocType_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbDocType, "doctype");
        }

        private void toolStripMenuItemProduct_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbProduct, "product");
        }

        private void toolStripMenuItemBuild_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbBuild, "build");
        }

        private void toolStripMenuItemAuthor_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbAuthor, "author");
        }

        private void toolStripMenuItemFileVersion_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            // File Version maps to tbfileVersion and "fversion"; this item appears in the menu
            // only in networked mode.
            saveColumnHeadings(T, tbfileVersion, "fversion");
        }

        private void toolStripMenuItemLastUpdatedBy_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            // Last Updated By maps to tblastUpdatedBy and "lastupdate"; like File Version, it is
            // listed only in the networked menu, though its handler is wired in both modes.
            saveColumnHeadings(T, tblastUpdatedBy, "lastupdate");
        }

        private void toolStripMenuItemStatus_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbstatus, "status");
        }

        private void toolStripMenuItemComments_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbcomments, "comments");
        }

        private void toolStripMenuItemDownloads_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbdownloads, "downloads");
        }

        private void toolStripMenuItemRating_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbrating, "rating");
        }

        private void toolStripMenuItemCustom1_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            // The three custom items toggle tbcustom1 to tbcustom3 and the custom1 to custom3
            // elements, and they appear in both the standalone and the networked menu.
            saveColumnHeadings(T, tbcustom1, "custom1");
        }

        private void toolStripMenuItemCustom2_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbcustom2, "custom2");
        }

        private void toolStripMenuItemCustom3_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem T = (System.Windows.Forms.ToolStripMenuItem)sender;
            saveColumnHeadings(T, tbcustom3, "custom3");
        }
        #endregion

        private void button5_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A right-button release anywhere on the list-view tab button opens the same column
            // menu as a right click on a grid header. The menu is placed at the pointer position
            // relative to button5, and other mouse buttons are ignored.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                //Right mouse click anywhere
                contextMenuStrip2.Show(button5, e.Location);
            }
        }
        #endregion

        private void pictureBox4_Click(object sender, System.EventArgs e)
        {
            // Resets the search filters. isReset is set before the control changes and goSearch
            // and cleared after them, so handlers that fire while the checkboxes and combo box
            // change can see a reset is under way. comboBox1 must hold at least one item, or
            // setting index 0 throws.
            isReset = true;
            chkUnknown.Checked = true;
            year2013CheckBox.Checked = true;
            year2014CheckBox.Checked = true;
            year2012CheckBox.Checked = true;
            comboBox1.SelectedIndex = 0;
            // The tab images are set to show the list view as active before the search runs.
            button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
            button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
            button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
            // The search runs once here, after every filter control holds its reset value.
            this.goSearch();
            isReset = false;
        }

        #region Network mode events
        private void libraryAdministratorsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // isStandalone gates the admin dialog. Standalone mode shows an upgrade notice.
            // Otherwise the administrators form opens modally with the company and web service
            // address held on this form.
            if (this.isStandalone)
            {
                System.Windows.Forms.MessageBox.Show("Upgrade to the full Networked Version to use this feature", "CalroNor", System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                AdminUsersForm adminUsersForm = new AdminUsersForm(this.company, this.webServiceUrl);
                adminUsersForm.ShowDialog();
            }
        }

        private void install2011PluginToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void supportToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Opens the support page through the shell, with no catch around the call.
            System.Diagnostics.Process.Start("http://www.productvendor.example/support.php");
        }
        #endregion

        #region Column headers from DataGridView
        /// <summary>
        /// Builds contextMenuStrip2 for column choice and must run once, after isStandalone is
        /// known. Networked mode lists all 21 column items. Standalone mode lists 14 and leaves out
        /// Build, Author, File Version, Last Updated By, Status, Comments and Rating. Every item,
        /// listed or not, then gets CheckOnClick and a CheckedChanged handler attached with +=, so
        /// a second call would attach each handler again and every toggle would save twice.
        /// </summary>
        public void initializeHeaders()
        {
            if (this.isStandalone == false)
            {
                this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCategory,
            this.toolStripMenuItemFileName,
            this.toolStripMenuItemDescription,
            this.toolStripMenuItemKeywords,
            this.toolStripMenuItemSector,
            this.toolStripMenuItemFileSize,
            this.toolStripMenuItemVersion,
            this.toolStripMenuItemDateModified,
            this.toolStripMenuItemDocType,
            this.toolStripMenuItemProduct,
            this.toolStripMenuItemBuild,
            this.toolStripMenuItemAuthor,
            this.toolStripMenuItemFileVersion,
            this.toolStripMenuItemLastUpdatedBy,
            this.toolStripMenuItemStatus,
            this.toolStripMenuItemComments,
            this.toolStripMenuItemDownloads,
            this.toolStripMenuItemRating,
            this.toolStripMenuItemCustom1,
            this.toolStripMenuItemCustom2,
            this.toolStripMenuItemCustom3});
                this.contextMenuStrip2.Name = "contextMenuStrip2";
                // Both branches give the strip the same fixed size, whichever list was added.
                this.contextMenuStrip2.Size = new System.Drawing.Size(154, 466);
            }
            else
            {
                this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCategory,
            this.toolStripMenuItemFileName,
            this.toolStripMenuItemDescription,
            this.toolStripMenuItemKeywords,
            this.toolStripMenuItemSector,
            this.toolStripMenuItemFileSize,
            this.toolStripMenuItemVersion,
            this.toolStripMenuItemDateModified,
            this.toolStripMenuItemDocType,
            this.toolStripMenuItemProduct,
            this.toolStripMenuItemDownloads,
            this.toolStripMenuItemCustom1,
            this.toolStripMenuItemCustom2,
            this.toolStripMenuItemCustom3});
                this.contextMenuStrip2.Name = "contextMenuStrip2";
                this.contextMenuStrip2.Size = new System.Drawing.Size(154, 466);
            }
            //
            // toolStripMenuItemCategory
            //
            this.toolStripMenuItemCategory.CheckOnClick = true;
            this.toolStripMenuItemCategory.Name = "toolStripMenuItemCategory";
            this.toolStripMenuItemCategory.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemCategory.Tag = "";
            this.toolStripMenuItemCategory.Text = "Category";
            // With CheckOnClick set above, each click flips Checked and this handler calls
            // saveColumnHeadings for tbCat and "category". Checked values set before this line
            // trigger no save.
            this.toolStripMenuItemCategory.CheckedChanged += new System.EventHandler(this.toolStripMenuItemCategory_CheckedChanged);
            // toolStripMenuItemFileName
            //
            this.toolStripMenuItemFileName.CheckOnClick = true;
            this.toolStripMenuItemFileName.Name = "toolStripMenuItemFileName";
            this.toolStripMenuItemFileName.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemFileName.Tag = "";
            this.toolStripMenuItemFileName.Text = "File Name";
            // File Name toggles tbName and saves under "fname".
            this.toolStripMenuItemFileName.CheckedChanged += new System.EventHandler(this.toolStripMenuItemFileName_CheckedChanged);
            //
            // toolStripMenuItemDescription
            //
            this.toolStripMenuItemDescription.CheckOnClick = true;
            this.toolStripMenuItemDescription.Name = "toolStripMenuItemDescription";
            this.toolStripMenuItemDescription.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemDescription.Tag = "";
            this.toolStripMenuItemDescription.Text = "Description";
            // Description toggles tbDescription and the "description" element.
            this.toolStripMenuItemDescription.CheckedChanged += new System.EventHandler(this.toolStripMenuItemDescription_CheckedChanged);
            //
            // toolStripMenuItemKeywords
            //
            this.toolStripMenuItemKeywords.CheckOnClick = true;
            this.toolStripMenuItemKeywords.Name = "toolStripMenuItemKeywords";
            this.toolStripMenuItemKeywords.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemKeywords.Tag = "";
            this.toolStripMenuItemKeywords.Text = "Keywords";
            this.toolStripMenuItemKeywords.CheckedChanged += new System.EventHandler(this.toolStripMenuItemKeywords_CheckedChanged);
            //
            // toolStripMenuItemSector
            //
            this.toolStripMenuItemSector.CheckOnClick = true;
            this.toolStripMenuItemSector.Name = "toolStripMenuItemSector";
            this.toolStripMenuItemSector.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemSector.Tag = "";
            this.toolStripMenuItemSector.Text = "Sector";
            // Sector toggles tbSector and the "sector" element.
            this.toolStripMenuItemSector.CheckedChanged += new System.EventHandler(this.toolStripMenuItemSector_CheckedChanged);
            //
            // toolStripMenuItemFileSize
            //
            this.toolStripMenuItemFileSize.CheckOnClick = true;
            this.toolStripMenuItemFileSize.Name = "toolStripMenuItemFileSize";
            this.toolStripMenuItemFileSize.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemFileSize.Tag = "";
            this.toolStripMenuItemFileSize.Text = "File Size";
            // File Size toggles tbFileSize and the "filesize" element.
            this.toolStripMenuItemFileSize.CheckedChanged += new System.EventHandler(this.toolStripMenuItemFileSize_CheckedChanged);
            //
            // toolStripMenuItemVersion
            //
            this.toolStripMenuItemVersion.CheckOnClick = true;
            this.toolStripMenuItemVersion.Name = "toolStripMenuItemVersion";
            this.toolStripMenuItemVersion.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemVersion.Tag = "";
            this.toolStripMenuItemVersion.Text = "Version";
            this.toolStripMenuItemVersion.CheckedChanged += new System.EventHandler(this.toolStripMenuItemVersion_CheckedChanged);
            //
            // toolStripMenuItemDateModified
            //
            this.toolStripMenuItemDateModified.CheckOnClick = true;
            this.toolStripMenuItemDateModified.Name = "toolStripMenuItemDateModified";
            this.toolStripMenuItemDateModified.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemDateModified.Tag = "";
            this.toolStripMenuItemDateModified.Text = "Date Modified";
            this.toolStripMenuItemDateModified.CheckedChanged += new System.EventHandler(this.toolStripMenuItemDateModified_CheckedChanged);
            //
            // toolStripMenuItemDocType
            //
            this.toolStripMenuItemDocType.CheckOnClick = true;
            this.toolStripMenuItemDocType.Name = "toolStripMenuItemDocType";
            this.toolStripMenuItemDocType.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemDocType.Tag = "";
            this.toolStripMenuItemDocType.Text = "Doc Type";
            this.toolStripMenuItemDocType.CheckedChanged += new System.EventHandler(this.toolStripMenuItemDocType_CheckedChanged);
            //
            // toolStripMenuItemProduct
            //
            this.toolStripMenuItemProduct.CheckOnClick = true;
            this.toolStripMenuItemProduct.Name = "toolStripMenuItemProduct";
            this.toolStripMenuItemProduct.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemProduct.Tag = "";
            this.toolStripMenuItemProduct.Text = "Product";
            // Product toggles tbProduct and the "product" element; it is the last item shared by
            // both menus before the lists diverge.
            this.toolStripMenuItemProduct.CheckedChanged += new System.EventHandler(this.toolStripMenuItemProduct_CheckedChanged);
            //
            // toolStripMenuItemBuild
            //
            this.toolStripMenuItemBuild.CheckOnClick = true;
            this.toolStripMenuItemBuild.Name = "toolStripMenuItemBuild";
            this.toolStripMenuItemBuild.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemBuild.Tag = "";
            this.toolStripMenuItemBuild.Text = "Build";
            // Build is configured and wired here even in standalone mode, where it is not in the
            // menu and so cannot be clicked. The same holds for Author, File Version, Last Updated
            // By, Status, Comments and Rating.
            this.toolStripMenuItemBuild.CheckedChanged += new System.EventHandler(this.toolStripMenuItemBuild_CheckedChanged);
            //
            // toolStripMenuItemDownloads
            //
            this.toolStripMenuItemDownloads.CheckOnClick = true;
            // The configuration order from here on differs from the menu order. AddRange above
            // fixed each item's position, and the order of these settings does not change it.
            this.toolStripMenuItemDownloads.Name = "toolStripMenuItemDownloads";
            this.toolStripMenuItemDownloads.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemDownloads.Tag = "";
            this.toolStripMenuItemDownloads.Text = "Downloads";
            this.toolStripMenuItemDownloads.CheckedChanged += new System.EventHandler(this.toolStripMenuItemDownloads_CheckedChanged);
            //
            // toolStripMenuItemRating
            //
            this.toolStripMenuItemRating.CheckOnClick = true;
            this.toolStripMenuItemRating.Name = "toolStripMenuItemRating";
            this.toolStripMenuItemRating.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemRating.Tag = "";
            this.toolStripMenuItemRating.Text = "Rating";
            // Rating saves under "rating" and is listed only in the networked menu.
            this.toolStripMenuItemRating.CheckedChanged += new System.EventHandler(this.toolStripMenuItemRating_CheckedChanged);
            //
            // toolStripMenuItemCustom1
            //
            this.toolStripMenuItemCustom1.CheckOnClick = true;
            this.toolStripMenuItemCustom1.Name = "toolStripMenuItemCustom1";
            this.toolStripMenuItemCustom1.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemCustom1.Tag = "";
            this.toolStripMenuItemCustom1.Text = "custom Field 1";
            this.toolStripMenuItemCustom1.CheckedChanged += new System.EventHandler(this.toolStripMenuItemCustom1_CheckedChanged);
            //
            // toolStripMenuItemCustom2
            //
            this.toolStripMenuItemCustom2.CheckOnClick = true;
            this.toolStripMenuItemCustom2.Name = "toolStripMenuItemCustom2";
            this.toolStripMenuItemCustom2.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemCustom2.Tag = "";
            this.toolStripMenuItemCustom2.Text = "custom Field 2";
            this.toolStripMenuItemCustom2.CheckedChanged += new System.EventHandler(this.toolStripMenuItemCustom2_CheckedChanged);
            //
            // toolStripMenuItemCustom3
            //
            this.toolStripMenuItemCustom3.CheckOnClick = true;
            this.toolStripMenuItemCustom3.Name = "toolStripMenuItemCustom3";
            this.toolStripMenuItemCustom3.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemCustom3.Tag = "";
            this.toolStripMenuItemCustom3.Text = "custom Field 3";
            // Custom Field 3 toggles tbcustom3 and saves under "custom3".
            this.toolStripMenuItemCustom3.CheckedChanged += new System.EventHandler(this.toolStripMenuItemCustom3_CheckedChanged);
            //
            // toolStripMenuItemAuthor
            //
            this.toolStripMenuItemAuthor.CheckOnClick = true;
            this.toolStripMenuItemAuthor.Name = "toolStripMenuItemAuthor";
            this.toolStripMenuItemAuthor.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemAuthor.Tag = "";
            this.toolStripMenuItemAuthor.Text = "Author";
            // Author toggles tbAuthor and saves under "author".
            this.toolStripMenuItemAuthor.CheckedChanged += new System.EventHandler(this.toolStripMenuItemAuthor_CheckedChanged);
            //
            // toolStripMenuItemFileVersion
            //
            this.toolStripMenuItemFileVersion.CheckOnClick = true;
            this.toolStripMenuItemFileVersion.Name = "toolStripMenuItemFileVersion";
            this.toolStripMenuItemFileVersion.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemFileVersion.Tag = "";
            this.toolStripMenuItemFileVersion.Text = "File Version";
            this.toolStripMenuItemFileVersion.CheckedChanged += new System.EventHandler(this.toolStripMenuItemFileVersion_CheckedChanged);
            //
            // toolStripMenuItemLastUpdatedBy
            //
            this.toolStripMenuItemLastUpdatedBy.CheckOnClick = true;
            this.toolStripMenuItemLastUpdatedBy.Name = "toolStripMenuItemLastUpdatedBy";
            this.toolStripMenuItemLastUpdatedBy.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemLastUpdatedBy.Tag = "";
            this.toolStripMenuItemLastUpdatedBy.Text = "Last Updated By";
            // Last Updated By is labelled in full here but stored under the shorter element name
            // "lastupdate".
            this.toolStripMenuItemLastUpdatedBy.CheckedChanged += new System.EventHandler(this.toolStripMenuItemLastUpdatedBy_CheckedChanged);
            //
            // toolStripMenuItemStatus
            //
            this.toolStripMenuItemStatus.CheckOnClick = true;
            this.toolStripMenuItemStatus.Name = "toolStripMenuItemStatus";
            this.toolStripMenuItemStatus.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemStatus.Tag = "";
            this.toolStripMenuItemStatus.Text = "Status";
            // Status toggles tbstatus and saves under "status".
            this.toolStripMenuItemStatus.CheckedChanged += new System.EventHandler(this.toolStripMenuItemStatus_CheckedChanged);
            //
            // toolStripMenuItemComments
            //
            this.toolStripMenuItemComments.CheckOnClick = true;
            this.toolStripMenuItemComments.Name = "toolStripMenuItemComments";
            this.toolStripMenuItemComments.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemComments.Tag = "";
            this.toolStripMenuItemComments.Text = "Comments";
            // Comments is the last item wired. It saves under "comments" and appears only in
            // networked mode.
            this.toolStripMenuItemComments.CheckedChanged += new System.EventHandler(this.toolStripMenuItemComments_CheckedChanged);
        }
        #endregion
    }
}
