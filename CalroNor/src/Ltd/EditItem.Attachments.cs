/*
 * Handles the attachment side of the item editing form: thumbnails of attached files in
 * flowLayoutPanel1, choosing the active one, uploading, downloading and deleting attachment files,
 * and copying a type catalogue text file next to the item's file. AddImage builds one thumbnail
 * per call and can be called from another thread, because it passes itself to the form's thread
 * through Invoke. The click handler keeps m_ActiveImageViewer up to date, and the download and
 * delete buttons read the file path from that viewer's Image.Tag. After an upload or a delete, the
 * panel is torn down and AddFolder is called to fill it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using CalroNor.Common;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Management;

#pragma warning disable 67

namespace CalroNor.Ltd
{
    public partial class EditItem : Form
    {
        private void AddImage(string imageFilename, int rowIndex)
        {
            try
            {
                // When called off the form's thread, the same arguments are re-posted through
                // Invoke, and the second pass runs the else branch on the form's thread.
                if (this.InvokeRequired)
                {
                    
                    this.Invoke(m_AddImageDelegate, new object[] { imageFilename, rowIndex });
                }
                else
                {
                    ImageViewer imageViewer = new ImageViewer();
                    imageViewer.Dock = DockStyle.Bottom;
                    // The 120 by 170 passed here matches the Width and Height set below. rowIndex
                    // goes to the viewer as well as deciding which thumbnail starts active.
                    imageViewer.LoadAttachmentImage(imageFilename, 120, 170, rowIndex);

                    ToolTip tooltip = new ToolTip();                  
                    // The tooltip shows the bare name, so a path such as D:\Store\A\plan.pdf shows
                    // as "plan".
                    string imageFileName = Path.GetFileNameWithoutExtension(imageFilename);

                    tooltip.SetToolTip(imageViewer, imageFileName);
                    // The ToolTip is not owned by any container, so it is disposed together with
                    // its viewer.
                    imageViewer.Disposed += delegate { tooltip.Dispose(); };

                    imageViewer.Width = 120;
                    imageViewer.Height = 170;
                    imageViewer.IsThumbnail = true;
                    imageViewer.MouseClick += imageViewer_MouseClick;
                    // Every thumbnail subscribes to the form's size-change event, so a size change
                    // reaches all of them; a rebuild of the panel unsubscribes and disposes them.
                    this.OnImageSizeChanged += new ThumbnailImageEventHandler(imageViewer.ImageSizeChanged);

                    flowLayoutPanel1.Controls.Add(imageViewer);

                    // The first thumbnail added becomes the active one. That gives the download
                    // and delete buttons a file to act on before the user clicks anything.
                    if (rowIndex == 0)
                    {
                        imageViewer.IsActive = true;
                        m_ActiveImageViewer = imageViewer;
                    }

                }
            }
            catch (Exception err)
            {
                // Shown on the form's thread while the dialog is open; a thumbnail still loading
                // when the dialog closes fails quietly.
                if (this.Visible && !this.InvokeRequired)
                {
                    MessageBox.Show("Could not show attachment! " + err.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        void imageViewer_MouseClick(object sender, MouseEventArgs e)
        {

            try
            {
                // With Ctrl held, the clicked thumbnail is marked active without clearing the
                // others, but m_ActiveImageViewer only remembers the last one clicked. Download
                // and delete act on that one alone.
                if (Control.ModifierKeys == Keys.Control)
                {
                    if (sender is ImageViewer)
                    {
                        m_ActiveImageViewer = sender as ImageViewer;
                        m_ActiveImageViewer.IsActive = true;
                    }
                    else
                    {

                    }

                }
                else
                {

                    // On a plain click, the old active viewer is cleared first. Then every other
                    // ImageViewer in the panel is cleared, which also removes highlights left by
                    // earlier Ctrl-clicks.
                    if (m_ActiveImageViewer != null)
                    {
                        m_ActiveImageViewer.IsActive = false;

                        if (sender is ImageViewer)
                        {
                            m_ActiveImageViewer = sender as ImageViewer;
                            m_ActiveImageViewer.IsActive = true;
                            foreach (Control flowControl in flowLayoutPanel1.Controls)
                            {
                                if (flowControl is ImageViewer)
                                {
                                    ImageViewer viewer = flowControl as ImageViewer;
                                    if (viewer != sender)
                                    {
                                        viewer.IsActive = false;

                                    }
                                    else
                                    {

                                    }
                                }
                            }
                        }
                        else
                        {
                            m_ActiveImageViewer = (ImageViewer)sender;
                            m_ActiveImageViewer.IsActive = true;
                        }
                    }
                    else
                    {
                        // With no active viewer yet, the clicked one just becomes active, and
                        // nothing else in the panel is cleared.
                        if (sender is ImageViewer)
                        {
                            m_ActiveImageViewer = sender as ImageViewer;
                            m_ActiveImageViewer.IsActive = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs when we get a message that the thumbnail image controller is done
        /// </summary>
        private void m_Controller_OnEnd(object sender, ThumbnailControllerEventArgs e)
        {
            // Any call from the thumbnail controller's thread is re-posted to the form's thread,
            // where nothing more is done.
            if (this.InvokeRequired)
            {
                this.Invoke(new ThumbnailControllerEventHandler(m_Controller_OnEnd), new object[] { sender, e });
            }
            else
            {


            }
        }

        //~Thumbnail Images~
        #region Thumbnail Images

        private void btnAddTypeCat_Click(object sender, EventArgs e)
        {

            string selectedName = txtBName.Text;
            string typeCatalogPath = "";
            try
            {

                // Only the last selected row decides the catalogue path. With no row selected the
                // path stays empty, so the copy below fails and shows the error message.
                foreach (DataGridViewRow row in dataGrid.SelectedRows)
                {


                    // The catalogue sits next to the item's file, with the same base name and a
                    // .txt extension. For example, a resolved path of D:\Store\Chairs\Oak.dat
                    // gives D:\Store\Chairs\Oak.txt.
                    typeCatalogPath = Path.GetDirectoryName(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".txt";
                }
                
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                fileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                fileDialog.Title = "Select a type catalogue";

                fileDialog.Filter = "Type Catalogues|*.txt;";

                bool? result = fileDialog.ShowDialog();

                string fileName;

                // A cancelled dialog returns false, and the method ends without a message.
                if (result.Value == true)
                {

                    fileName = Path.GetFileNameWithoutExtension(fileDialog.FileName);

                    // The chosen file's base name must equal the name in txtBName, compared
                    // case-sensitively.
                    if (selectedName == fileName)
                    {
                        // Both branches overwrite the catalogue in the same way. Only the failure
                        // message depends on the button caption.
                        if (btnTypeCatalog.Text == "Add")
                        {
                            try
                            {
                                // Copying with overwrite set to true replaces any catalogue
                                // already there.
                                File.Copy(fileDialog.FileName, typeCatalogPath, true);
                                // The message box is given a fresh TopMost form as its owner, so
                                // it appears in front.
                                MessageBox.Show(new Form { TopMost = true }, "New catalogue uploaded", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            catch
                            {
                                MessageBox.Show(new Form { TopMost = true }, "Could not copy type catalogue.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        else
                        {

                            try
                            {
                                File.Copy(fileDialog.FileName, typeCatalogPath, true);
                                MessageBox.Show(new Form { TopMost = true }, "New catalogue uploaded", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            catch
                            {
                                MessageBox.Show(new Form { TopMost = true }, "Could not update type catalogue.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(new Form { TopMost = true }, "The type catalogue must share the same name as the listing. Rename and try again.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(new Form { TopMost = true }, "An unexpected error occured! " + err.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button12_Click_1(object sender, EventArgs e)
        {
            

            // Each selected row opens its own modeless TypeParametersForm. Every one of them gets
            // the same txtBName text and that row's .txt path, built the same way as in
            // btnAddTypeCat_Click.
            foreach (DataGridViewRow row in dataGrid.SelectedRows)
            {
                string filename = Path.GetDirectoryName(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".txt";

                TypeParametersForm typeForm = new TypeParametersForm(txtBName.Text, filename);
                typeForm.Show();
                
            }
        }                

        private void btnDeleteAttachment_Click(object sender, EventArgs e)
        {
            DialogResult deleteDR = MessageBox.Show("Are you sure you want to remove this file?", "CalroNor", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (deleteDR == DialogResult.Yes)
            {
                
            }
            else
            {
                return;
            }

            // If no thumbnail is active, the null reference lands in the outer catch and shows
            // "Could not delete file!".
            try
            {
                // Image.Tag carries the full path of the attachment file on disk.
                File.Delete(m_ActiveImageViewer.Image.Tag.ToString());               

                try
                {                    
                    // ToList takes a copy first, because disposing a viewer removes it from the
                    // Controls collection while it is being enumerated.
                    foreach (ImageViewer viewer in flowLayoutPanel1.Controls.OfType<ImageViewer>().ToList())
                    {
                        // A new delegate with the same target and method is equal to the one added
                        // in AddImage, so this removes that subscription.
                        this.OnImageSizeChanged -= new ThumbnailImageEventHandler(viewer.ImageSizeChanged);
                        viewer.Dispose();
                    }
                    flowLayoutPanel1.Controls.Clear();
                    AddFolder();
                }
                catch { }
            }
            catch
            {
                MessageBox.Show("Could not delete file!","CalroNor", MessageBoxButtons.OK);
            }
        }

        private void btnDownloadAttachment_Click(object sender, EventArgs e)
        {
            // The active file is downloaded once when the panel shows any thumbnail.
            foreach (Control flowControl in flowLayoutPanel1.Controls)
            {
                if (flowControl is ImageViewer)
                {                    

                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    dialog.Description = "Please choose a folder to save content to";

                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            // The file is saved under its own name in the chosen folder, and any
                            // file there with that name is overwritten. It is always the active
                            // viewer's file, not the loop's flowControl.
                            string filename = dialog.SelectedPath + "\\" + Path.GetFileName(m_ActiveImageViewer.Image.Tag.ToString());
                           
                            File.Copy(m_ActiveImageViewer.Image.Tag.ToString(), filename, true);

                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("An error occured!" + err.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    break;
                }
            }
        }


        /// <summary>
        /// The signature matches AddImage(string, int), so AddImage can be passed to Invoke as this
        /// delegate.
        /// </summary>
        private delegate void DelegateAddImage(string imageFilename, int rowIndex);




        #endregion

        private void btnUploadAttachment_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGrid.SelectedRows)
            {
                // This block only runs when exactly one row is selected; otherwise the loop does
                // nothing.
                if (dataGrid.SelectedRows.Count == 1)
                {
                    // The path is resolved against Variables.centralFileStorePath, not against the
                    // centralFileStore field used by the catalogue buttons.
                    string itemPath = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), Variables.centralFileStorePath);
                    // Attachments live in a subfolder named A in the item's directory. It is
                    // created on the first upload.
                    string attachmentFolder = Path.GetDirectoryName(itemPath) + "\\A";

                    if (!Directory.Exists(attachmentFolder))
                    {
                        Directory.CreateDirectory(attachmentFolder);

                    }

                    Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

                    dlg.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    dlg.Title = "Select file to upload";
                    dlg.Filter = "Valid File Types|*.png;*.jpg;*.jpeg;*.doc;*.docx;*.xls;*.pdf";

                    dlg.Multiselect = false;

                    bool? result = dlg.ShowDialog();

                    if (result == true)
                    {
                        try
                        {                    
                            // An existing file is never overwritten; the user has to rename the
                            // new file or delete the old one.
                            if (!File.Exists(attachmentFolder + "\\" + Path.GetFileName(dlg.FileName)))
                            {
                                File.Copy(dlg.FileName, attachmentFolder + "\\" + Path.GetFileName(dlg.FileName));

                            }
                            else
                            {
                                MessageBox.Show("A file with that name already exists! Please rename new file or delete the existing file.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("Could not save file! " + err.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // The panel is rebuilt even when the dialog was cancelled or the copy failed.
                    try
                    {
                        foreach (ImageViewer viewer in flowLayoutPanel1.Controls.OfType<ImageViewer>().ToList())
                        {
                            this.OnImageSizeChanged -= new ThumbnailImageEventHandler(viewer.ImageSizeChanged);
                            viewer.Dispose();
                        }
                        flowLayoutPanel1.Controls.Clear();
                        AddFolder();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The designer's components container is disposed only on an explicit dispose, not during
        /// finalization. Then the base Form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
