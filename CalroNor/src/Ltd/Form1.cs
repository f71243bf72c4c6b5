/*
 * Handles two grid context-menu actions on the main form and builds two empty table shapes. Both
 * handlers act on the rows selected in dataGridView2. They find each cell's column position by
 * looking up its label in _dataColumns, and for standalone users they only show a notice. Force
 * check-in lets an Administrator blank the Author summary property of each selected file in a
 * central library. The status handler approves, rejects or resubmits listings: a resubmission from
 * a rejected local copy is first moved back into the central store, then every selected row's
 * cells are rewritten, saved through updateData and announced by email and news feed through the
 * web service. The shared blockImageRefresh flag is held true while rows are edited, and the image
 * panel is rebuilt at the end when it is the active view.
 */
namespace CalroNor.Ltd {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Security.Cryptography;
    using System.IO;
    using System.Resources;
    using System.Xml.Linq;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Net;
    using System.Text.RegularExpressions;
    using Microsoft.WindowsAPICodePack.Shell;
    using System.Threading;
    using System.Drawing;
    using DSOFile;
    using System.Drawing.Imaging;
    using Ionic.Zip;

    public partial class Form1 : Form {

        // force check in functionality
        private void forceCheckIn_Click(System.Object sender, System.EventArgs e) {
            // check standalone user
            if (this.isStandalone == true) {
                // Standalone installs get only this notice; nothing below runs for them.
                MessageBox.Show("Upgrade to the full Networked Version to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {// check user role
                // The role is compared as an exact, case-sensitive string, so any role other than
                // "Administrator" is turned away before the confirmation prompt appears.
                if (userRole != "Administrator") {
                    MessageBox.Show("Only Administrators have permission to force a check-in!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The Yes/No answer gates everything that follows; answering No leaves every file
                // untouched.
                DialogResult dialogResult = MessageBox.Show("Are you sure you want to force check-in for the selected file(s)?" + "\n" + "\n" + "You should confirm with the checked out user first to avoid losing any work.", "CalroNor", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes) {
                    // When isCentralLib is false, a Yes answer still changes nothing, because all
                    // of the check-in work sits inside this branch.
                    if (isCentralLib == true) {
                        // The wait form is shown modally and its result is ignored. The empty
                        // block only makes the dialog run to completion before the rows are
                        // processed.
                        Checkout checkoutPleaseWaitForm = new Checkout("Checking in, please wait!", 500);
                        if (checkoutPleaseWaitForm.ShowDialog() == DialogResult.OK) { }// wait form
                        // Each selected row is handled on its own, so one missing or unreadable
                        // file does not stop the rest from being checked in.
                        foreach (DataGridViewRow row in dataGridView2.SelectedRows) {// iterate over selected rows
                            // Location holds a path that getAbsoluteRelativePath resolves against
                            // centralFileStoreFilePath. The column index comes from _dataColumns,
                            // so the lookup follows whatever order the grid columns were given.
                            String fileLocation = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), centralFileStoreFilePath);
                            DSOFile.OleDocumentProperties oleProperties = new DSOFile.OleDocumentPropertiesClass();
                            try {
                                // The file is opened for writing where the user has write access
                                // and read-only otherwise.
                                oleProperties.Open(fileLocation, false, DSOFile.dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);
                                // Check-in consists solely of blanking the Author summary
                                // property; Close(true) then writes that change back into the
                                // file.
                                oleProperties.SummaryProperties.Author = "";
                                oleProperties.Close(true);
                            } catch {// on error like file no longer found just pass through
                            } finally {
                                // Close(false) runs on every path, including after an open that
                                // threw, so the property object is released without saving
                                // anything further.
                                oleProperties.Close(false);
                            }
                        }
                    }
                }
            }
        }

        // approve / reject
        private void updateStatus_Click(System.Object sender, System.EventArgs e) {
            // check standalone user
            if (this.isStandalone == true) {
                // Same standalone gate as force check-in: only a notice is shown and no row is
                // touched.
                MessageBox.Show("Upgrade to the full Networked Version to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                // multipleRows decides how emails go out. With one row, a personal email is sent
                // at once; with several, authors are queued for one summary each at the end.
                bool multipleRows = false;
                // Only the rejection dialog's Cancel sets this false, and that path returns
                // immediately.
                bool overallSuccess = true;// allows us to cancel the rejections
                String newStatus = "";
                String rejectReason = "";
                // Counts rows whose new status is exactly "Approved". A resubmission auto-approved
                // by an Open library is not counted, so it produces no news feed item.
                int approvedCount = 0;
                ArrayList emailTriggers = new ArrayList();// keep track of items to send email 
                String c_Id = "";
                try {
                    // Set from the selection before the action is known, so an approval of several
                    // rows takes the summary email route.
                    if (dataGridView2.SelectedRows.Count > 1) { multipleRows = true; }
                    int it = 0;
                    // filePath is tested for a write lock first. If another process holds it, the
                    // whole action stops with an in-use notice and no cell changes.
                    if (!IsFileLockedForWriting(filePath)) {
                        XElement srcTree = XElement.Load(filePath);
                        // sender must be a ToolStripMenuItem, and its Name picks the action:
                        // "approve", "reject", and any other name is treated as a resubmission for
                        // approval.
                        ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                        // This suppresses image refreshes while rows are being edited. It is
                        // cleared before each early return, after the last row, after the loop,
                        // and in the general error handler.
                        blockImageRefresh = true;
                        if (menuItem.Name == "approve") {
                            newStatus = "Approved";
                        } else if (menuItem.Name == "reject") {
                            newStatus = "Rejected";
                            // Rejection works on exactly one listing, so rejectReason and the
                            // reassigned author always apply to a single row.
                            if (dataGridView2.SelectedRows.Count > 1) {
                                MessageBox.Show("Select a single listing to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blockImageRefresh = false;
                                return;
                            }
                            // check user has permission to reject item
                            foreach (DataGridViewRow toUpdate2 in dataGridView2.SelectedRows) {
                                // Author and Status are read before any change, so the permission
                                // test below sees the values as currently listed.
                                string oldAuthor = toUpdate2.Cells[Convert.ToInt32(_dataColumns["Author"])].Value.ToString();
                                string status = toUpdate2.Cells[Convert.ToInt32(_dataColumns["Status"])].Value.ToString();
                                // already rejected check
                                if (newStatus == "Rejected" && status == "Rejected") {
                                    {
                                        // Guards against rejecting twice; the row's status, author
                                        // and comments stay as they are.
                                        MessageBox.Show("This file has already been rejected and assigned for editing! Request that the author re-submits", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        blockImageRefresh = false;
                                        return;
                                    }
                                }
                                // && binds tighter than ||, so the test passes for any
                                // Administrator. It also passes for another role when the
                                // listing's author equals the current user's full name and its
                                // status is "Awaiting Approval". Example: an Editor named A B
                                // rejecting a listing by A B that is Awaiting Approval passes; the
                                // same Editor on an Approved listing gets the refusal below.
                                if (userRole != "Administrator" && (oldAuthor == this.firstName + " " + this.lastName && status == "Awaiting Approval") || userRole == "Administrator") {// reject reason
                                    newStatus = "Rejected";
                                    // The form receives the current author, the acting user's full
                                    // name and the user's role. On OK it supplies returnVal as the
                                    // reason and assignedAuthor as the listing's new owner.
                                    RejectForm rejectForm = new RejectForm(oldAuthor, this.firstName + " " + lastName, userRole);
                                    if (rejectForm.ShowDialog() == DialogResult.OK) {
                                        // The reason is held for the second pass, where it is also
                                        // sent in the rejection email.
                                        rejectReason = rejectForm.returnVal;
                                        // The listing is reassigned to the author chosen in the
                                        // form. The reason, kept in rejectReason, is appended to Comments
                                        // further down.
                                        toUpdate2.Cells[Convert.ToInt32(_dataColumns["Author"])].Value = rejectForm.assignedAuthor;
                                    } else {
                                        // Cancelling the dialog abandons the whole action before
                                        // any row is rewritten or saved.
                                        overallSuccess = false;
                                        blockImageRefresh = false;
                                        return;
                                    }
                                } else {
                                    MessageBox.Show("You cannot reject a listing where you are not the author or where the listing is already approved!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    blockImageRefresh = false;
                                    return;
                                }
                            }
                        } else {
                            // Resubmission also needs a single selected row; approval is the only
                            // action that accepts several.
                            newStatus = "Awaiting Approval";
                            if (dataGridView2.SelectedRows.Count > 1) {
                                MessageBox.Show("Select a single listing to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blockImageRefresh = false;
                                return;
                            }
                        }
                        // First pass: only rows being resubmitted from a rejected local copy get
                        // file work here. Approvals and rejections pass through unchanged apart
                        // from the c_Id read.
                        foreach (DataGridViewRow toUpdate in dataGridView2.SelectedRows) {// iterate over selected rows
                            DataRowView rowView = ((DataRowView)toUpdate.DataBoundItem);
                            String currentFileLocation = toUpdate.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString();
                            // Location is resolved to an absolute path here. The branch below keys
                            // on the literal folder text "\From Rejected" inside it.
                            String fileLocation = getAbsoluteRelativePath(toUpdate.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), centralFileStoreFilePath);
                            // when rejecting revert back to local store's file, when approving copy over to central (the gist, move to local for rejection edit, ditch old local file)
                            if (newStatus == "Awaiting Approval" && fileLocation.Contains("\\From Rejected")) {// revert to central patch and remove local file, copy to central and update db entry
                                // Only copies whose path contains "Local" are moved. A rejected
                                // file elsewhere is resubmitted by the status change alone.
                                if (fileLocation.Contains("Local")) {
                                    String updatedlocation = "", newCentralLocation = "";
                                    // "isCentral" marks the central library. Any other name is
                                    // treated as a secondary library, whose rejected folder also
                                    // carries the library name.
                                    if (Variables.currentLibName == "isCentral") {
                                        // Example: a path containing "\From Rejected\42\" matches
                                        // "\From Rejected\42". Removing the backslashes gives
                                        // "From Rejected42", and removing the label leaves "42".
                                        // Only the first match in the path is used, and the digits
                                        // stop at the next non-digit.
                                        updatedlocation = System.Text.RegularExpressions.Regex.Match(getAbsoluteRelativePath(toUpdate.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), centralFileStoreFilePath), "\\\\From Rejected\\\\\\d+").Value;
                                        updatedlocation = updatedlocation.Replace("\\", "");
                                        updatedlocation = updatedlocation.Replace("From Rejected", "");
                                        // The new folder name is the digits, f_Id, Category and
                                        // userId joined by hyphens, appended directly to
                                        // centralFileStoreFilePath with no separator added. With
                                        // digits 42, f_Id 7, Category Doors and userId 3, it ends
                                        // "42-7-Doors-3\" followed by the unchanged file name.
                                        newCentralLocation = centralFileStoreFilePath + updatedlocation + "-" + toUpdate.Cells[Convert.ToInt32(_dataColumns["f_Id"])].Value.ToString() + "-" + toUpdate.Cells[Convert.ToInt32(_dataColumns["Category"])].Value.ToString() + "-" + userId + "\\" + Path.GetFileName(getAbsoluteRelativePath(toUpdate.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), centralFileStoreFilePath));
                                    } else {
                                        // In a secondary library the folder is "\From
                                        // Rejected-<lib>-\<digits>". Removing the backslashes,
                                        // hyphens, library name (hyphens removed from it too) and
                                        // label leaves only the digits, which then prefix the new
                                        // folder in the central store.
                                        updatedlocation = System.Text.RegularExpressions.Regex.Match(getAbsoluteRelativePath(toUpdate.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), centralFileStoreFilePath), "\\\\From Rejected-" + Variables.currentLibName + "-\\\\\\d+").Value;
                                        updatedlocation = updatedlocation.Replace("\\", "");
                                        updatedlocation = updatedlocation.Replace("-", "");
                                        updatedlocation = updatedlocation.Replace(Variables.currentLibName.Replace("-", ""), "");
                                        updatedlocation = updatedlocation.Replace("From Rejected", "");
                                        // Same layout as the central case, but built on
                                        // Variables.centralFileStorePath, which also serves as the
                                        // base for the file-name lookup.
                                        newCentralLocation = Variables.centralFileStorePath + updatedlocation + "-" + toUpdate.Cells[Convert.ToInt32(_dataColumns["f_Id"])].Value.ToString() + "-" + toUpdate.Cells[Convert.ToInt32(_dataColumns["Category"])].Value.ToString() + "-" + userId + "\\" + Path.GetFileName(getAbsoluteRelativePath(toUpdate.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), Variables.centralFileStorePath));
                                    }

                                    // A pattern such as "42-*" matches every folder made for the
                                    // same listing number, whatever its f_Id, category or user
                                    // parts.
                                    String updatepattern = updatedlocation + "-*";
                                    List<String> foldersOfInterest = new List<String>();
                                    // clean up old copies
                                    foldersOfInterest.AddRange(Directory.GetDirectories(Variables.centralFileStorePath, updatepattern, SearchOption.AllDirectories));
                                    // Sorted order puts a parent path, being a prefix, before any
                                    // matching folder inside it, so the parent is deleted first.
                                    foldersOfInterest.Sort();
                                    string[] allfolders = foldersOfInterest.ToArray();
                                    foreach (String folderName in foldersOfInterest) {
                                        // The existence check is needed because deleting a parent
                                        // has already removed any matching folder beneath it. Any
                                        // other failure to delete is ignored and the move goes on.
                                        if (System.IO.Directory.Exists(folderName)) {
                                            try {
                                                Directory.Delete(folderName, true);
                                            } catch {// fail silently
                                            }
                                        }
                                    }
                                    // Creates the new listing folder, which the cleanup above may
                                    // just have deleted if it had the same name.
                                    if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(newCentralLocation))) {
                                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(newCentralLocation));
                                    }
                                    // Overwrite is on, so a file already at the target is
                                    // replaced. A failure here is not caught locally; it falls to
                                    // the outer handlers before any cell is changed.
                                    System.IO.File.Copy(fileLocation, newCentralLocation, true);// copy the resubmitted revit file back to central
                                    String firstEventLog = "";
                                    String secondEventLog = "";
                                    try {
                                        // Side files share the main file's base name. An .xml
                                        // event log beside it is carried to the new folder under
                                        // the same base name, and only if it exists.
                                        firstEventLog = System.IO.Path.GetDirectoryName(fileLocation) + "\\" + System.IO.Path.GetFileNameWithoutExtension(fileLocation) + ".xml";
                                        secondEventLog = System.IO.Path.GetDirectoryName(newCentralLocation) + "\\" + System.IO.Path.GetFileNameWithoutExtension(newCentralLocation) + ".xml";
                                    } catch {
                                    }
                                    if (System.IO.File.Exists(firstEventLog)) {
                                        // copy the event log
                                        System.IO.File.Copy(firstEventLog, secondEventLog, true);
                                    }
                                    // copy source notes text file too
                                    String firstTextLog = "";
                                    String secondTextLog = "";
                                    try {
                                        // The notes path built here also locates the attachments
                                        // folder below, so it is computed even when no .txt file
                                        // exists.
                                        firstTextLog = System.IO.Path.GetDirectoryName(fileLocation) + "\\" + System.IO.Path.GetFileNameWithoutExtension(fileLocation) + ".txt";
                                        secondTextLog = System.IO.Path.GetDirectoryName(newCentralLocation) + "\\" + System.IO.Path.GetFileNameWithoutExtension(newCentralLocation) + ".txt";
                                    } catch {
                                    }
                                    if (System.IO.File.Exists(firstTextLog)) {
                                        System.IO.File.Copy(firstTextLog, secondTextLog, true);
                                    }
                                    // copy attachments folder if one exists
                                    String directoryName = System.IO.Path.GetDirectoryName(firstTextLog) + "\\" + "A";
                                    // Attachments sit in a subfolder named "A" beside the file.
                                    // Only its top-level files are copied, not nested folders, and
                                    // a file that fails to copy is skipped.
                                    if (System.IO.Directory.Exists(directoryName)) {
                                        String directoryNameNew = System.IO.Path.GetDirectoryName(secondTextLog) + "\\" + "A";
                                        System.IO.Directory.CreateDirectory(directoryNameNew);
                                        String[] filesInDir = System.IO.Directory.GetFiles(directoryName);
                                        //copy files
                                        foreach (var fileName in filesInDir) {
                                            string sourceFile = fileName;
                                            try {
                                                System.IO.File.Copy(sourceFile, directoryNameNew + "\\" + System.IO.Path.GetFileName(sourceFile), true);
                                            } catch {// fail silently
                                            }
                                        }
                                    }
                                    // add a thumbnail
                                    try {
                                        String docSource = newCentralLocation;
                                        String dir = System.IO.Path.GetDirectoryName(docSource);
                                        // The shell supplies the file's thumbnail bitmap, which is
                                        // saved as Thumbnail150.png in the new central folder; the
                                        // bitmap and shell object are disposed once it is saved.
                                        var shellFile = ShellFile.FromFilePath(docSource);
                                        Bitmap BitMapOfFile = shellFile.Thumbnail.Bitmap;
                                        BitMapOfFile.Save(dir + "\\Thumbnail150.png");
                                        BitMapOfFile.Dispose();
                                        shellFile.Dispose();

                                        // copy to local matching content store
                                        var thumbLocationLibPath = "";
                                        var thumbnailFolder = "";
                                        // The per-user cache under LocalApplicationData\CS is
                                        // keyed by the listing digits. Secondary libraries use
                                        // TS\<library>\<digits>, while central and local use
                                        // Thumbnails\<digits>. Any failure in this whole block,
                                        // including thumbnail extraction, is ignored, so the
                                        // listing still moves without a picture.
                                        if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal") {// in this instance the thumbnail needs to be pushed to the library's own thumbnail store
                                            thumbLocationLibPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\TS\\" + Variables.currentLibName + "\\" + updatedlocation + "\\Thumbnail150.png";
                                            thumbnailFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\TS\\" + Variables.currentLibName + "\\" + updatedlocation + "\\";
                                        } else {
                                            thumbLocationLibPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Thumbnails\\" + updatedlocation + "\\Thumbnail150.png";
                                            thumbnailFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Thumbnails\\" + updatedlocation + "\\";
                                        }
                                        // Created on demand so the copy below has a target folder.
                                        if (!System.IO.Directory.Exists(thumbnailFolder)) {
                                            System.IO.Directory.CreateDirectory(thumbnailFolder);
                                        }
                                        // copy thumbnail to thumbnail folder
                                        System.IO.File.Copy(dir + "\\Thumbnail150.png", thumbLocationLibPath, true);
                                    } catch {
                                    }

                                    // delete the local version
                                    try {
                                        // The whole folder holding the rejected local copy is
                                        // removed, not just the file, so its log, notes and
                                        // attachments go with it.
                                        if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(fileLocation))) {
                                            System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(fileLocation), true);
                                        }
                                    } catch (IOException) {// file in use likely
                                        // An IOException gets one retry. The user is told to close
                                        // the file, the thread pauses 300 ms after the dialog
                                        // closes, and the delete runs again. A second failure
                                        // leaves the local folder in place, but the row update
                                        // still completes. Other exceptions go to the outer
                                        // handlers.
                                        MessageBox.Show("The rejected file is currently open in revit. Close the revit file and click ok to try again?", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        System.Threading.Thread.Sleep(300);
                                        try {
                                            if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(fileLocation))) {
                                                System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(fileLocation), true);
                                            }
                                        } catch (IOException) {// file in use likely
                                            MessageBox.Show("The rejected file is currently open in revit. Local file not deleted!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                    }
                                    // FileVersion is parsed as a whole number and raised by one,
                                    // e.g. 3 becomes 4. A non-numeric value throws to the general
                                    // handler before Location and Name change.
                                    int fileVersion = Convert.ToInt32(toUpdate.Cells[Convert.ToInt32(_dataColumns["FileVersion"])].Value.ToString());
                                    fileVersion++;
                                    toUpdate.Cells[Convert.ToInt32(_dataColumns["FileVersion"])].Value = fileVersion;
                                    // Location is stored relative again via removeAbsolutePath,
                                    // and Name becomes the file name without its extension, so the
                                    // row now points at the new central copy.
                                    toUpdate.Cells[Convert.ToInt32(_dataColumns["Location"])].Value = removeAbsolutePath(newCentralLocation);
                                    toUpdate.Cells[Convert.ToInt32(_dataColumns["Name"])].Value = System.IO.Path.GetFileNameWithoutExtension(newCentralLocation);
                                }
                            }
                            c_Id = toUpdate.Cells[Convert.ToInt32(_dataColumns["c_Id"])].Value.ToString();
                        }
                        // The second pass sets status, sends author notices and writes the
                        // database record for each row.
                        if (overallSuccess) {
                            String dbMessage = "Success!";
                            String resultSuccess = "Success!";
                            foreach (DataGridViewRow toUpdate in dataGridView2.SelectedRows) {// iterate over selected rows
                                DataRowView rowView = ((DataRowView)toUpdate.DataBoundItem);
                                rowView.BeginEdit();// keeps the row in its filtered view until it is written (Mono commits each cell at once)
                                String c_Id2 = toUpdate.Cells[Convert.ToInt32(_dataColumns["c_Id"])].Value.ToString();
                                // approved or rejected
                                String libType = "";
                                // secondaryLibType holds each secondary library's approval type by
                                // name. Central and local get "Approved", which never equals
                                // "Open", so resubmissions there stay Awaiting Approval.
                                if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal") {
                                    libType = Variables.secondaryLibType[Variables.currentLibName].ToString();
                                } else {
                                    libType = "Approved";// for central and local stores there is no limitiation on the approval process
                                }
                                // if the parent store is open, revert status back to automatically set to approved
                                if (newStatus == "Awaiting Approval" && libType == "Open") {
                                    // In an Open library, a resubmission skips review and is set
                                    // straight to Approved.
                                    toUpdate.Cells[Convert.ToInt32(_dataColumns["Status"])].Value = "Approved";
                                } else {
                                    toUpdate.Cells[Convert.ToInt32(_dataColumns["Status"])].Value = newStatus;
                                }
                                // LastUpdatedBy takes the acting user's full name for every
                                // action.
                                toUpdate.Cells[Convert.ToInt32(_dataColumns["LastUpdatedBy"])].Value = this.firstName + " " + this.lastName;
                                resultSuccess = "Success!";
                                // Approval email: with one row, the author is emailed now; with
                                // several, the author's name is queued for the summary sent after
                                // all rows are saved.
                                if (newStatus == "Approved") {
                                    approvedCount = approvedCount + 1;
                                    if (!multipleRows) {
                                        String user = toUpdate.Cells[Convert.ToInt32(_dataColumns["Author"])].Value.ToString();
                                        // The author's name is split on spaces and must contain at
                                        // least one. A single-word name makes bits[1] throw, which
                                        // ends the whole action in the general handler. Only the
                                        // first two words are used.
                                        String[] bits = user.Split(' ');
                                        String firstNm = bits[0].ToString();
                                        String lastNm = bits[1].ToString();
                                        String fileName = toUpdate.Cells[Convert.ToInt32(_dataColumns["Name"])].Value.ToString();
                                        resultSuccess = "Success!";
                                        // No email is sent when users approve their own listing;
                                        // resultSuccess stays "Success!", so no notice follows.
                                        if (user != this.firstName + " " + this.lastName) {
                                            // Each web call first goes through the system default
                                            // proxy resolved for webServiceUrl, using the user's
                                            // default credentials. If that throws, it is retried
                                            // once with no proxy set, and only a second failure
                                            // shows a connection notice.
                                            System.Net.ServicePointManager.Expect100Continue = false;
                                            try {
                                                IWebProxy proxy0 = System.Net.WebRequest.DefaultWebProxy;
                                                Uri uri0 = proxy0.GetProxy(new System.Uri(webServiceUrl));
                                                WebProxy proxyObject0 = new WebProxy(uri0);
                                                proxyObject0.Credentials = CredentialCache.DefaultCredentials;
                                                CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                webservice.Proxy = proxyObject0;
                                                resultSuccess = webservice.sendEmailFromApp(csUser, csPassword, "listingApproved", firstNm, lastNm, firstName, lastName, fileName, emailAddress, "", userRole, this.company);
                                            } catch (Exception ex) {// unable to connect via default route, try with settings from client
                                                try {
                                                    CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                    resultSuccess = webservice.sendEmailFromApp(csUser, csPassword, "listingApproved", firstNm, lastNm, firstName, lastName, fileName, emailAddress, "", userRole, this.company);
                                                } catch {
                                                    MessageBox.Show("Could not send email to author! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                }
                                            }
                                        }
                                        // Any reply other than the exact text "Success!" is shown
                                        // as an error; the row is still saved below.
                                        if (resultSuccess != "Success!") {
                                            MessageBox.Show(resultSuccess, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        }
                                    } else {
                                        emailTriggers.Add(toUpdate.Cells[Convert.ToInt32(_dataColumns["Author"])].Value.ToString());
                                    }
                                }
                                // Rejection always has one selected row, so the author email below
                                // is sent at once rather than queued.
                                if (newStatus == "Rejected") {
                                    String user = toUpdate.Cells[Convert.ToInt32(_dataColumns["Author"])].Value.ToString();
                                    String[] bits = user.Split(' ');
                                    String firstNm = bits[0].ToString();
                                    String lastNm = bits[1].ToString();
                                    // Comments longer than one character keep their text and gain
                                    // the reason on a new line; an empty or one-character value is
                                    // replaced. Example: "Check sizes" becomes "Check sizes", a
                                    // line break, then "Rejected Reason: wrong units".
                                    if (toUpdate.Cells[Convert.ToInt32(_dataColumns["Comments"])].Value.ToString().Length > 1) {
                                        toUpdate.Cells[Convert.ToInt32(_dataColumns["Comments"])].Value = toUpdate.Cells[Convert.ToInt32(_dataColumns["Comments"])].Value.ToString() + "\r\n" + "Rejected Reason: " + rejectReason;
                                    } else {
                                        toUpdate.Cells[Convert.ToInt32(_dataColumns["Comments"])].Value = "Rejected Reason: " + rejectReason;
                                    }
                                    String fileName = toUpdate.Cells[Convert.ToInt32(_dataColumns["Name"])].Value.ToString();
                                    resultSuccess = "Success!";
                                    // The rejected author is emailed only when that author is
                                    // someone other than the acting user.
                                    if (user != this.firstName + " " + this.lastName) {
                                        if (!multipleRows) {
                                            System.Net.ServicePointManager.Expect100Continue = false;
                                            try {
                                                IWebProxy proxy0 = System.Net.WebRequest.DefaultWebProxy;
                                                Uri uri0 = proxy0.GetProxy(new System.Uri(webServiceUrl));
                                                WebProxy proxyObject0 = new WebProxy(uri0);
                                                proxyObject0.Credentials = CredentialCache.DefaultCredentials;
                                                CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                webservice.Proxy = proxyObject0;
                                                resultSuccess = webservice.sendEmailFromApp(csUser, csPassword, "listingRejected", firstNm, lastNm, firstName, lastName, fileName, emailAddress, rejectReason, userRole, this.company);
                                            } catch (Exception ex) {// unable to connect via default route, try with settings from client
                                                try {
                                                    CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                    resultSuccess = webservice.sendEmailFromApp(csUser, csPassword, "listingRejected", firstNm, lastNm, firstName, lastName, fileName, emailAddress, rejectReason, userRole, this.company);
                                                } catch {
                                                    MessageBox.Show("Could not send email to author! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                }
                                            }
                                        }
                                        if (resultSuccess != "Success!") {
                                            MessageBox.Show(resultSuccess, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        }
                                    } else {
                                        // Reached when the acting user is the author. The name is
                                        // queued, but the summary step only runs for several rows
                                        // and skips the acting user, so no email results.
                                        emailTriggers.Add(toUpdate.Cells[Convert.ToInt32(_dataColumns["Author"])].Value.ToString());
                                    }
                                }
                                // Counts finished rows so the refresh block lifts after the last
                                // one, just before its database write.
                                it++;
                                if (it == dataGridView2.SelectedRows.Count) {
                                    blockImageRefresh = false;
                                }
                                // updateData is called with the row's c_Id. A failure marks
                                // dbMessage, and the loop continues with the remaining rows.
                                if (overallSuccess) {
                                    try {
                                        // The database is updated row by row. A single failure
                                        // suppresses the emails and the confirmation and is
                                        // reported, but rows already written stay written.
                                        updateData(c_Id2, true, false);
                                    } catch {
                                        dbMessage = "failed!";
                                    }
                                }
                                // EndEdit commits the cell changes to the bound row after its
                                // database write has been attempted.
                                rowView.EndEdit();
                            }
                            // Cleared again in case no row reached the last-row check.
                            blockImageRefresh = false;
                            // A single failed write suppresses every summary email, the
                            // confirmation and the news feed post, and shows one failure notice
                            // instead.
                            if (dbMessage != "failed!") {
                                /** send mail to moderators if rejected or approved **/
                                if (multipleRows == true && newStatus.Length > 0) {
                                    // Summary emails go out only for several rows. The action name
                                    // is "listing" plus the status, giving "listingApproved" or
                                    // "listingRejected".
                                    if (newStatus == "Approved" || newStatus == "Rejected") {
                                        // RemoveDups reduces the queued authors so each distinct
                                        // author gets one summary. For example, five approved rows
                                        // by two authors send two emails, none to the acting user.
                                        ArrayList uniques = RemoveDups(emailTriggers);
                                        foreach (String recipient in uniques) {
                                            String user = recipient;
                                            String[] bits = user.Split(' ');
                                            String firstNm = bits[0].ToString();
                                            String lastNm = bits[1].ToString();
                                            resultSuccess = "Success!";
                                            String action = "listing" + newStatus;
                                            if (user != this.firstName + " " + this.lastName) {
                                                System.Net.ServicePointManager.Expect100Continue = false;
                                                try {
                                                    IWebProxy proxy0 = System.Net.WebRequest.DefaultWebProxy;
                                                    Uri uri0 = proxy0.GetProxy(new System.Uri(webServiceUrl));
                                                    WebProxy proxyObject0 = new WebProxy(uri0);
                                                    proxyObject0.Credentials = CredentialCache.DefaultCredentials;
                                                    CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                    webservice.Proxy = proxyObject0;
                                                    resultSuccess = webservice.sendSummaryEmailFromApp(csUser, csPassword, action, firstNm, lastNm, firstName, lastName, "", emailAddress, "", userRole, this.company);
                                                } catch (Exception ex) {// unable to connect via default route, try with settings from client
                                                    try {
                                                        CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                        resultSuccess = webservice.sendSummaryEmailFromApp(csUser, csPassword, action, firstNm, lastNm, firstName, lastName, "", emailAddress, "", userRole, this.company);
                                                    } catch {
                                                        MessageBox.Show("Could not send email to moderators! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    }
                                                }
                                            }
                                            if (resultSuccess != "Success!") {
                                                MessageBox.Show(resultSuccess, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                            }
                                        }
                                    }
                                }
                                // The notice has only an OK button, so the news feed step always
                                // follows it.
                                DialogResult confirmation = MessageBox.Show("Status successfully updated!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                if (confirmation == DialogResult.OK) {
                                    // send a news feed item out
                                    if (approvedCount > 0) {
                                        // resultSuccess starts empty so that, if the user cancels
                                        // the retry prompt, the final check finds length 0 and
                                        // shows nothing more.
                                        resultSuccess = "";
                                        String lbl = "";
                                        if (Variables.currentLibName == "isCentral") {
                                            lbl = "Central";
                                        } else {
                                            lbl = Variables.currentLibName;
                                        }
                                        // Example message: three approvals in the central library
                                        // read "3 listings approved for use in the library
                                        // (Central) by" followed by the user's full name.
                                        String message = approvedCount + " listings approved for use in the library (" + lbl + ") by " + this.firstName + " " + this.lastName;
                                        System.Net.ServicePointManager.Expect100Continue = false;
                                        try {
                                            IWebProxy proxy0 = System.Net.WebRequest.DefaultWebProxy;
                                            Uri uri0 = proxy0.GetProxy(new System.Uri(webServiceUrl));
                                            WebProxy proxyObject0 = new WebProxy(uri0);
                                            proxyObject0.Credentials = CredentialCache.DefaultCredentials;
                                            CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                            webservice.Proxy = proxyObject0;
                                            resultSuccess = webservice.insertNewsFeed(csUser, csPassword, message, this.company, this.firstName + " " + this.lastName);
                                        } catch (Exception ex) {// unable to connect via default route, try with settings from client
                                            try {
                                                CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                resultSuccess = webservice.insertNewsFeed(csUser, csPassword, message, this.company, this.firstName + " " + this.lastName);
                                            } catch {
                                                // When both routes fail, the user may retry once.
                                                // Retry repeats the same two routes, while Cancel or
                                                // any other answer drops the post.
                                                confirmation = MessageBox.Show("Failed to post an update to the company news feed. This could be due to you being offline", "News Feed Update Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                                                switch (confirmation) {
                                                    case DialogResult.Retry:
                                                        System.Net.ServicePointManager.Expect100Continue = false;
                                                        try {
                                                            IWebProxy proxy0 = System.Net.WebRequest.DefaultWebProxy;
                                                            Uri uri0 = proxy0.GetProxy(new System.Uri(webServiceUrl));
                                                            WebProxy proxyObject0 = new WebProxy(uri0);
                                                            proxyObject0.Credentials = CredentialCache.DefaultCredentials;
                                                            CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                            webservice.Proxy = proxyObject0;
                                                            resultSuccess = webservice.insertNewsFeed(csUser, csPassword, message, this.company, this.firstName + " " + lastName);
                                                        } catch (Exception) {// unable to connect via default route, try with settings from client
                                                            try {
                                                                CalroNor.Ltd.net.melnoto.www1.SecureWebService webservice = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                                                                resultSuccess = webservice.insertNewsFeed(csUser, csPassword, message, this.company, this.firstName + " " + this.lastName);
                                                            } catch {
                                                                MessageBox.Show("Could not post! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                                // Exits the switch without showing resultSuccess,
                                                                // which stays empty.
                                                                break;
                                                            }
                                                        }
                                                        // Shows the web service reply after a retry,
                                                        // whatever its text.
                                                        MessageBox.Show(resultSuccess, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        }
                                        // Any reply other than the exact success text is shown; a
                                        // reply of one character or none is ignored.
                                        if (resultSuccess != "Succesfully inserted news feed item!" && resultSuccess.Length > 1) {
                                            MessageBox.Show(resultSuccess, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                    }
                                }
                            } else {
                                MessageBox.Show("Could not save the new status to the shared library! Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                        // refresh the images
                        if (currentGrid == "image") {//  updates the image panel
                            // The refresh runs after every completed pass, even when the database
                            // write failed, so the panel reflects the grid's current cells.
                            flowLayoutPanel1.BringToFront();
                            currentGrid = "image";
                            // Sets the controller's cancel flag and clears the panel, repeating
                            // until the flag reads true, so any scan in progress stops before the
                            // panel is rebuilt.
                            while (!m_Controller.CancelScanning) {
                                m_Controller.CancelScanning = true;
                                flowLayoutPanel1.Controls.Clear();
                            }
                            // The rebuild starts from the first row with a single interval;
                            // AddFolder then refills the panel from that state.
                            m_Controller.RowIndexStart = 0;
                            m_Controller.NumberOfIntervals = 1;
                            AddFolder();
                        }
                    } else {
                        // Reached when filePath is locked; no file or cell has been touched.
                        MessageBox.Show("Shared library file in use. Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                } catch (System.Runtime.InteropServices.COMException ex) {// COMException for file being open / locked
                    // A COMException or IOException from anywhere in the action gets the same
                    // in-use notice.
                    MessageBox.Show("Shared library file in use. Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                } catch (IOException ex) {// file open
                    MessageBox.Show("Shared library file in use. Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                } catch (Exception ex) {
                    // Any other exception, such as a one-word author name or a failed file copy,
                    // clears the refresh block and shows its message. Changes already made to
                    // files, cells or the database stay.
                    blockImageRefresh = false;
                    MessageBox.Show("An error occured!" + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>
        /// Returns a new empty table with seven columns in the order listed, all of the DataTable
        /// default string type; the caller fills the rows.
        /// </summary>
        public DataTable createMatchingDataTable() {
            DataTable dataTable = new DataTable() {
                Columns = {
                    "f_Id",
                    "desc",
                    "keywords",
                    "sector",
                    "custom1",
                    "custom2",
                    "custom3"
                }
            };
            return (dataTable);
        }

        /// <summary>
        /// Returns a new empty table of 24 columns. f_Id and c_Id are long, f_downloads is int, and
        /// the rest default to string, including f_fileVersion and f_rating. Each call builds a
        /// fresh table, so callers never share rows.
        /// </summary>
        public DataTable createDataTable() {
            DataTable dataTable = new DataTable() {
                Columns = {
                    {
                        "f_Id",
                        typeof(long)
                    },
                    "f_Category",
                    "f_Name",
                    "f_Description",
                    "f_Keywords",
                    "f_Sector",
                    "f_FileSize",
                    "f_Version",
                    "f_DateModified",
                    "f_DocType",
                    "f_Product",
                    "f_Build",
                    "f_Location",
                    {
                        "c_Id",
                        typeof(long)
                    },
                    "f_author",
                    "f_fileVersion",
                    "f_lastUpdatedBy",
                    "f_status",
                    "f_comments",
                    {
                        "f_downloads",
                        typeof(int)
                    },
                    "f_rating",
                    "f_custom1",
                    "f_custom2",
                    "f_custom3"
                }
            };
            return (dataTable);
        }
    }
}
