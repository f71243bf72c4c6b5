/*
 * Handles the main form's tree-view right-click menus for libraries and groups, plus the search
 * filter controls and a button's hover images. A right-click stores the clicked node in
 * m_ClickedNode and shows a context menu chosen by the node's Name, or by its parent's Text for
 * child nodes. The menu item handlers later read m_ClickedNode.Text to tell deleteLibrary which
 * library to remove, or open a CreateNewLibrary dialog and then start a background thumbnail
 * refresh. Each library kind is tied to a status string: "ReadOnly" for reference, "Approved" for
 * moderated and "Open" for project libraries. The filter handlers reset the tab button images to
 * match currentGrid and rerun goSearch, but only when isReset is false and isinitialised is true.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Drawing;
using CalroNor.Ltd.Properties;
using CalroNor;
using System.Management;

namespace CalroNor.Ltd
{
    public partial class Form1 : Form
    {
        #region Helper Functions for Central Library stuff

        /// <summary>
        /// Right-click only. Remembers the clicked node in m_ClickedNode so the menu handlers
        /// below can tell which library was clicked, then puts the tree's selection back to what it
        /// was.
        /// </summary>
        private void treeView1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The whole body is in a try so that any exception, such as a null node.Parent in the
            // default branch, falls to the catch, which still puts the old selection back.
            try
            {
                // Left and middle clicks are ignored here, so only a right-click changes
                // m_ClickedNode.
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    // Point where the mouse is clicked.
                    Point p = new Point(e.X, e.Y);

                    // Get the node that the user has clicked.
                    TreeNode node = this.treeView1.GetNodeAt(p);
                    // GetNodeAt returns null when the click lands on empty space; then nothing is
                    // stored and no menu appears.
                    if (node != null)
                    {
                        // m_ClickedNode stays set after this handler returns; the Remove and Share
                        // handlers read its Text later, when the user picks a menu item.
                        m_ClickedNode = node;
                        m_PreviousSelectNode = this.treeView1.SelectedNode; // store old node
                        // Select the node the user has clicked.
                        // The node appears selected until the menu is displayed on the screen.
                        this.treeView1.SelectedNode = node;

                        // Top-level nodes are matched on node.Name (the node key), while the
                        // default branch matches children on their parent's displayed Text.
                        switch (node.Name)
                        {
                            // All the node names we care about
                            case "LOCAL PC":
                                // The local PC node has no context menu.
                                break;
                            case "SHARED LIBRARIES":
                                // ContextMenuStrip.Show returns while the menu is still open, so
                                // the selection is reset right away below; handlers therefore rely
                                // on m_ClickedNode, not on SelectedNode.
                                this.contextMenuStripSharedLibs.Show(this.treeView1, p);
                                break;
                            case "mainL":
                                // This is your main library so you cannot delete it...
                                MessageBox.Show("This is your main library and cannot be deleted!");
                                break;
                            case "MODERATED":
                                this.contextMenuStripModerated.Show(this.treeView1, p); // show menu for ALL moderated
                                break;
                            case "REFERENCE":
                                this.contextMenuStripReference.Show(this.treeView1, p);
                                break;
                            case "PROJECT":
                                this.contextMenuStripProject.Show(this.treeView1, p);
                                break;
                            case "GROUPS":
                                this.contextMenuStripGroups.Show(this.treeView1, p);
                                break;
                            default:
                                // A child node's menu is picked by its parent's text; for example,
                                // a library listed under MODERATED gets the moderated child menu,
                                // whose Remove item passes that child's own name.
                                if (node.Parent.Text == "MODERATED")
                                {
                                    this.contextMenuStripModeratedChild.Show(this.treeView1, p);
                                    break;
                                }
                                else if (node.Parent.Text == "REFERENCE")
                                {
                                    this.contextMenuStripReferenceChild.Show(this.treeView1, p);
                                }
                                else if (node.Parent.Text == "PROJECT")
                                {
                                    this.contextMenuStripProjectChild.Show(this.treeView1, p);
                                }

                                // Children of any other parent, such as GROUPS or LOCAL PC, get no
                                // menu.
                                break;

                        }
                        // revert back to the original node!!
                        this.treeView1.SelectedNode = m_PreviousSelectNode;
                        // Cleared so a stale node is not restored on the next right-click.
                        m_PreviousSelectNode = null;
                    }
                }
            }
            catch
            {
                // The restore has its own try so that a second failure here is also swallowed
                // rather than escaping the event handler.
                try
                {
                    // revert back to the original node!!
                    this.treeView1.SelectedNode = m_PreviousSelectNode;
                    m_PreviousSelectNode = null;
                }
                catch
                {
                }
            }
        }

        private void addLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to another menu item's handler with null sender and args, so that handler
            // must not depend on either.
            this.addNewLibraryToolStripMenuItem_Click(null, null);
        }

        private void removeLibraryToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same forwarding with null sender and args, this time to the delete handler.
            this.deleteLibraryToolStripMenuItem_Click(null, null);
        }

        private void addExistingReferenceLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An exact, case-sensitive string compare: any other role value, including null, gets
            // the message and nothing else happens.
            if (userRole != "Administrator")
            {
                MessageBox.Show("You do not have sufficient priviledges to add reference libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                // The dialog gets the credentials, paths, the tree view and the secondary families
                // data. Across these handlers the bool is true in the add-existing handlers and
                // false in the create-new ones. The last argument is the library's status string,
                // here "ReadOnly".
                CreateNewLibrary createLibraryForm = new CreateNewLibrary(csUser, csPassword, webServiceUrl, company, xmlPath, secondaryLibsFilePath, treeView1, true, dsCentralSecondaryFamilies, userRole, "ReadOnly");
                // ShowDialog blocks until the dialog closes, so the refresh below starts only
                // afterwards, whether the user confirmed or cancelled.
                createLibraryForm.ShowDialog();

                // A fresh BackgroundWorker replaces the field each time.
                // bwRefreshThumbnails_DoWork runs on a thread-pool thread, and no completion
                // handler is attached here.
                this.bwRefreshThumbnails = new BackgroundWorker();
                this.bwRefreshThumbnails.DoWork += new DoWorkEventHandler(bwRefreshThumbnails_DoWork);
                this.bwRefreshThumbnails.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Catches failures in building or showing the dialog or starting the worker.
                // Exceptions thrown inside DoWork do not reach this catch.
                MessageBox.Show(ex.Message);
            }
        }


        private void createNewModeratedLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (userRole != "Administrator")
            {
                MessageBox.Show("You do not have sufficient priviledges to add moderated libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                // Creates a new moderated library: the bool is false and the status is "Approved".
                CreateNewLibrary createLibraryForm = new CreateNewLibrary(csUser, csPassword, webServiceUrl, company, xmlPath, secondaryLibsFilePath, treeView1, false, dsCentralSecondaryFamilies, userRole, "Approved");
                createLibraryForm.ShowDialog();

                this.bwRefreshThumbnails = new BackgroundWorker();
                this.bwRefreshThumbnails.DoWork += new DoWorkEventHandler(bwRefreshThumbnails_DoWork);
                this.bwRefreshThumbnails.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void addExistingModeratedLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (userRole != "Administrator")
            {
                MessageBox.Show("You do not have sufficient priviledges to add moderated libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                // Adds an existing moderated library: the bool is true and the status is
                // "Approved".
                CreateNewLibrary createLibraryForm = new CreateNewLibrary(csUser, csPassword, webServiceUrl, company, xmlPath, secondaryLibsFilePath, treeView1, true, dsCentralSecondaryFamilies, userRole, "Approved");
                createLibraryForm.ShowDialog();

                this.bwRefreshThumbnails = new BackgroundWorker();
                this.bwRefreshThumbnails.DoWork += new DoWorkEventHandler(bwRefreshThumbnails_DoWork);
                this.bwRefreshThumbnails.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void removeLibraryToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (userRole != "Administrator")
            {
                MessageBox.Show("You do not have sufficient priviledges to remove libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Passes an empty name instead of m_ClickedNode.Text, unlike the child-menu handlers,
            // so only the "Approved" status tells deleteLibrary which kind of library is meant.
            deleteLibrary("", "Approved");
        }

        private void renameToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // A temporary TopMost form owns the message box so it appears above other windows; the
            // using block disposes that form once the box is closed.
            using (Form f = new Form() { TopMost = true })
                MessageBox.Show(f, "To rename a library you must remove it first. Rename the folder on your network, then add it again as a new library", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same TopMost-owner message as the other rename items.
            using (Form f = new Form() { TopMost = true })
                MessageBox.Show(f, "To rename a library you must remove it first. Rename the folder on your network, then add it again as a new library", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }



        private void removeLibraryToolStripMenuItem6_Click(object sender, EventArgs e)
        {
            if (userRole != "Administrator")
            {
                MessageBox.Show("You do not have sufficient priviledges to remove libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // m_ClickedNode is the moderated child node from the last right-click, so its
            // displayed text names the library to delete.
            deleteLibrary(m_ClickedNode.Text, "Approved");
        }

        private void removeLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (userRole != "Administrator")
            {
                MessageBox.Show("You do not have sufficient priviledges to remove libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Reference-level removal: an empty name with the "ReadOnly" status, matching the
            // other parent-level removes.
            deleteLibrary("", "ReadOnly");
        }

        private void removeLibraryToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            // The reference child's displayed text is passed with "ReadOnly".
            deleteLibrary(m_ClickedNode.Text, "ReadOnly");
        }

        private void createNewProjectLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (userRole != "Administrator")
            {
                MessageBox.Show("You do not have sufficient priviledges to create project libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                // Creates a new project library: the bool is false and the status is "Open".
                CreateNewLibrary createLibraryForm = new CreateNewLibrary(csUser, csPassword, webServiceUrl, company, xmlPath, secondaryLibsFilePath, treeView1, false, dsCentralSecondaryFamilies, userRole, "Open");
                createLibraryForm.ShowDialog();

                this.bwRefreshThumbnails = new BackgroundWorker();
                this.bwRefreshThumbnails.DoWork += new DoWorkEventHandler(bwRefreshThumbnails_DoWork);
                this.bwRefreshThumbnails.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }




        private void addExistingProjectLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds an existing project library: the bool is true and the status is "Open".
                CreateNewLibrary createLibraryForm = new CreateNewLibrary(csUser, csPassword, webServiceUrl, company, xmlPath, secondaryLibsFilePath, treeView1, true, dsCentralSecondaryFamilies, userRole, "Open");
                createLibraryForm.ShowDialog();

                this.bwRefreshThumbnails = new BackgroundWorker();
                this.bwRefreshThumbnails.DoWork += new DoWorkEventHandler(bwRefreshThumbnails_DoWork);
                this.bwRefreshThumbnails.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void removeLibraryToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Deletes the project child that was right-clicked, using its text with "Open".
            deleteLibrary(m_ClickedNode.Text, "Open");
        }

        /// <summary>
        /// The project library's Rename item shows the same rename instructions as the others.
        /// </summary>
        private void renameToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Same message box and TopMost owner as the other rename handlers.
            using (Form f = new Form() { TopMost = true })
                MessageBox.Show(f, "To rename a library you must remove it first. Rename the folder on your network, then add it again as a new library", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }



        private void shareThisLibraryWithOthersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The lookup is keyed by the library's displayed name and holds a path to its xml
                // file; trimming the fixed suffix leaves the folder, so
                // "\\srv\libs\Proj\CS\revitCLib.xml" becomes "\\srv\libs\Proj". A missing or null
                // entry throws, and the catch shows the message.
                var libraryFolder = Variables.secondaryLibLocation[m_ClickedNode.Text].ToString().Replace(@"\CS\revitCLib.xml", "");
                // %0D%0A is a URL-encoded line break for the mailto body. The path is
                // percent-encoded, so an & or # in it cannot end the body.
                String Body = @"I’d like to share a project library with you in CalroNor.%0D%0ATo add it, open CalroNor, right click in the tree view on the word PROJECT, and choose ‘Add Existing Project Library’. Copy and paste the file path " + Uri.EscapeDataString(libraryFolder) + @" into the dialogue box and click OK to add the existing library.";

                // Opens the default mail client through the shell with an empty recipient, so the
                // user fills in the address and sends the mail themselves.
                Process.Start("mailto:?subject=(CalroNor)-You Have Been Invited To Share A Project&body=" + Body);
            }
            catch (Exception ex)
            {
                // For example, with no program registered for mailto links, Process.Start throws
                // and its message is shown here.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion


        #region Group Page Stuff
        private void addGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The group dialog is modal, and nothing is refreshed here after it closes.
            NewGroup ng = new NewGroup(localFilePath, treeView1);
            ng.ShowDialog();
        }

        private void manageGroupsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Unlike NewGroup, the manage dialog also receives dataGridView2 and _dataColumns
            // along with the tree.
            ManageGroup mg = new ManageGroup(localFilePath, dataGridView2, _dataColumns, treeView1);
            mg.ShowDialog();
        }



        #endregion

        private void removeLibraryToolStripMenuItem3_Click_1(object sender, EventArgs e)
        {
            // Another parent-level remove: an empty name, with "Open" naming the project kind.
            this.deleteLibrary("", "Open");
        }

        #region Search Tab Changes
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard stops searches when the control changes during a reset or before
            // initialisation, so changing filter controls from code in those states does not run a
            // search.
            if (!this.isReset && this.isinitialised == true)
            {
                // The view itself never changes here: "image" stays "image", and any other value
                // becomes "data". Only the tab images are redrawn to match it.
                if (currentGrid == "image")
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
                    currentGrid = "image";
                }
                else
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
                    currentGrid = "data";
                }
                // Runs after currentGrid is set, so goSearch sees the current view.
                this.goSearch();
            }
        }

        /// <summary>
        /// Same guard, image sync and search as the combo box handler, triggered by this checkbox.
        /// </summary>
        private void chkUnknown_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.isReset && this.isinitialised == true)
            {
                if (currentGrid == "image")
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
                    currentGrid = "image";
                }
                else
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
                    currentGrid = "data";
                }
                this.goSearch();
            }
        }

        /// <summary>
        /// Same body as the other filter handlers.
        /// </summary>
        private void chk2012_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.isReset && this.isinitialised == true)
            {
                if (currentGrid == "image")
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
                    currentGrid = "image";
                }
                else
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
                    currentGrid = "data";
                }
                this.goSearch();
            }
        }

        /// <summary>
        /// Same body as the other filter handlers.
        /// </summary>
        private void chk2013_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.isReset && this.isinitialised == true)
            {
                if (currentGrid == "image")
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
                    currentGrid = "image";
                }
                else
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
                    currentGrid = "data";
                }
                this.goSearch();
            }
        }

        /// <summary>
        /// Same body as the other filter handlers.
        /// </summary>
        private void chk2014_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.isReset && this.isinitialised == true)
            {
                if (currentGrid == "image")
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
                    currentGrid = "image";
                }
                else
                {
                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
                    currentGrid = "data";
                }
                this.goSearch();
            }
        }

        #region Open in Revit

        /// <summary>
        /// Enter and Leave are focus events, while MouseEnter and MouseLeave are hover events:
        /// focus shows the "Down" image, hover shows "Over", and leaving in either way restores the
        /// plain image.
        /// </summary>
        private void button11_Enter(object sender, EventArgs e)
        {
            button11.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.OpenInRevit_Down;
        }

        private void button11_Click(object sender, EventArgs e)
        {
            // The click itself only passes the "open" mode to editInRevit.
            editInRevit("open");
        }

        private void button11_Leave(object sender, EventArgs e)
        {
            // Losing focus restores the plain image even if the mouse is still over the button.
            button11.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.OpenInRevit;
        }

        private void button11_MouseEnter(object sender, EventArgs e)
        {
            button11.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.OpenInRevit_Over;
        }

        private void button11_MouseLeave(object sender, EventArgs e)
        {
            // Moving the mouse off the button restores the plain image even if the button still
            // has focus.
            button11.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.OpenInRevit;
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components; they are disposed only on an
            // explicit Dispose, not from the finalizer path, and the base Dispose is always
            // called.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
