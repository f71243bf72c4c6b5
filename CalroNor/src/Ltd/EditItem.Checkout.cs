/*
 * Lets a user check out library items from a central library and fills the edit form to match. It
 * also supplies the helpers that form uses. A check-out is recorded by writing the user's full
 * name into each item's Author summary property through DSOFile. Any other name in that property
 * means the item is held by someone else. For a multi-item selection, metadata comes from the
 * shared XML library file and is merged field by field: a field shows a value only when every
 * selected item shares it. Both paths then enable or disable controls by role and status. The
 * helpers probe file locks, toggle and draw tab pages, build a Parameter/Value table from an XML
 * file stored beside an item, and convert item locations between their stored "...\" form and
 * absolute paths under the central file store.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Management;
using System.Xml;
using System.Collections;
using System.Xml.Linq;
using System.Linq;
using System.Runtime.InteropServices;
using Ionic.Zip;

using DSOFile;

namespace CalroNor.Ltd
{
    public partial class EditItem : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the check-out click. It acts only when dataGrid is set and the library is
        /// central; otherwise the click does nothing. With one selected row it checks and writes
        /// that item's Author property at once. With several rows it first checks every item
        /// read-only and merges their metadata into the form. It writes Author to all of them at
        /// the end, and only if none is held by another user. Any exception not handled inside
        /// reaches the outer catch, which shows the message and closes the form.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts true and is set false in the multi-row path as soon as any item's Author
                // names another user. It is never set back to true during the click, so a single
                // held item blocks the final write for the whole selection.
                bool updated = true;
                if (dataGrid != null)
                {
                    // Counts check-out attempts in this click. In the single-row path the loop
                    // runs once, so the count is 1 there and the wait dialog is shown.
                    int checkoutCount = 0;
                    if (isCentralLibrary)
                    {
                        // A read-only library stops the click before any file is opened or any
                        // control changes.
                        if (isReadOnly)
                        {
                            System.Windows.Forms.MessageBox.Show("This library is read only!");
                            return;
                        }
                        // Loaded from filePath on each seed pass and then used by the comparison
                        // of every row in that pass. In the single-row path it stays null and is
                        // never read.
                        XElement xml = null;
                        foreach (System.Windows.Forms.DataGridViewRow r in dataGrid.SelectedRows)
                        {
                            // The outer loop runs once per selected row. For several rows, each
                            // pass walks every selected row again and folds each one into the
                            // running values.
                            if (dataGrid.SelectedRows.Count > 1)
                            {
                                // Running merged values for the selection. After each row is
                                // compared, each one holds the value shared by every row seen so
                                // far, or "" where they differed.
                                string cat = "";
                                string version = "";
                                string keywords = "";
                                string description = "";
                                string doctype = "";
                                string sector = "";
                                string status = "";
                                string author = "";
                                string comments = "";
                                string modified = "";
                                string lastUpdatedBy = "";
                                string custom1 = "";
                                string custom2 = "";
                                string custom3 = "";
                                foreach (System.Windows.Forms.DataGridViewRow row in dataGrid.SelectedRows)
                                {
                                    // columnIndexMap gives the grid column index for a field name,
                                    // and that index is converted with Convert.ToInt32. A null
                                    // cell Value makes ToString throw, and the outer catch then
                                    // closes the form.
                                    string selectedLibraryID = row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString();
                                    // The first selected row seeds the running values.
                                    if (row == dataGrid.SelectedRows[0])
                                    {
                                        try
                                        {
                                            // A locked shared library file ends the click and
                                            // closes the form, and nothing is checked out.
                                            if (!IsFileLocked(filePath))
                                            {
                                                xml = XElement.Load(filePath);
                                            }
                                            else
                                            {
                                                MessageBox.Show("Shared library file in use. Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                this.Close();
                                                return;
                                            }

                                        }
                                        catch (COMException currentException)
                                        {
                                            // A COM or IO failure while loading ends the click but
                                            // leaves the form open. No item has been checked out
                                            // at this point.
                                            MessageBox.Show("Shared library file in use. Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                        catch (IOException iex)
                                        {
                                            MessageBox.Show("Shared library file in use. Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                        catch (Exception appException)
                                        {
                                            // Any other load failure shows its message and closes
                                            // the form, like the locked-file case.
                                            MessageBox.Show("An error occured! " + appException.Message, "CalroNor");
                                            this.Close();
                                            return;
                                        }
                                        // Picks the families elements whose c_Id child text equals
                                        // the row id. If several share the id, the assignments run
                                        // once for each, so the last one visited supplies the
                                        // values. If none matches, the running values stay "".
                                        foreach (var families in xml.DescendantsAndSelf("families").Where(families => (string)families.Element("c_Id") == selectedLibraryID).OrderByDescending(families => (int)families.Element("c_Id")))
                                        {
                                            XElement node = families;

                                            // Converting a missing element with (string) yields
                                            // null, so an absent field seeds null. In the later
                                            // comparison null equals null but differs from "", so
                                            // one item with the field absent and another with it
                                            // empty clears that field to "".
                                            cat = (string)node.Element("f_Category");
                                            description = (string)node.Element("f_Description");
                                            doctype = (string)node.Element("f_DocType");
                                            keywords = (string)node.Element("f_Keywords");
                                            sector = (string)node.Element("f_Sector");
                                            status = (string)node.Element("f_status");
                                            comments = (string)node.Element("f_comments");
                                            version = (string)node.Element("f_Version");
                                            lastUpdatedBy = (string)node.Element("f_lastUpdatedBy");
                                            author = (string)node.Element("f_author");

                                            // The custom fields are read again by their lower-case
                                            // names should the first reads throw.
                                            try
                                            {
                                                custom1 = (string)node.Element("f_Custom1");
                                                custom2 = (string)node.Element("f_Custom2");
                                                custom3 = (string)node.Element("f_Custom3");
                                            }
                                            catch
                                            {
                                                custom1 = (string)node.Element("f_Custom1".ToLower());
                                                custom2 = (string)node.Element("f_Custom2".ToLower());
                                                custom3 = (string)node.Element("f_Custom3".ToLower());
                                            }

                                            // The modified date is kept and compared as raw text,
                                            // so two dates written in different formats count as
                                            // different.
                                            modified = (string)node.Element("f_DateModified");

                                        }
                                    }
                                    // Every row, the seed included, is compared and checked for
                                    // its holder.
                                    {

                                        // Per-row values, reset for every row. A row with no
                                        // matching families element compares as "" on every field.
                                        string cat2 = "";
                                        string version2 = "";
                                        string keywords2 = "";
                                        string description2 = "";
                                        string doctype2 = "";
                                        string sector2 = "";
                                        string status2 = "";
                                        string author2 = "";
                                        string comments2 = "";
                                        string modified2 = "";
                                        string lastUpdatedBy2 = "";
                                        string custom12 = "";
                                        string custom22 = "";
                                        string custom32 = "";

                                        // Reads the same c_Id cell as selectedLibraryID. It is
                                        // used for the row being compared, which on the seed row
                                        // is also the seed itself.
                                        string nextCID = row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString();
                                        foreach (var families in xml.DescendantsAndSelf("families").Where(families => (string)families.Element("c_Id") == nextCID).OrderByDescending(families => (int)families.Element("c_Id")))
                                        {
                                            XElement node = families;

                                            cat2 = (string)node.Element("f_Category");
                                            description2 = (string)node.Element("f_Description");
                                            doctype2 = (string)node.Element("f_DocType");
                                            keywords2 = (string)node.Element("f_Keywords");
                                            sector2 = (string)node.Element("f_Sector");
                                            status2 = (string)node.Element("f_status");
                                            comments2 = (string)node.Element("f_comments");
                                            version2 = (string)node.Element("f_Version");
                                            lastUpdatedBy2 = (string)node.Element("f_lastUpdatedBy");
                                            author2 = (string)node.Element("f_author");
                                            try
                                            {
                                                custom12 = (string)node.Element("f_Custom1");
                                                custom22 = (string)node.Element("f_Custom2");
                                                custom32 = (string)node.Element("f_Custom3");
                                            }
                                            catch
                                            {
                                                custom12 = (string)node.Element("f_Custom1".ToLower());
                                                custom22 = (string)node.Element("f_Custom2".ToLower());
                                                custom32 = (string)node.Element("f_Custom3".ToLower());
                                            }

                                            modified2 = (string)node.Element("f_DateModified");
                                        }

                                        // Each field follows the same fold. With categories "A",
                                        // "A", "B" across three rows, cat goes "A", "A", then "".
                                        // Because "" equals only "", a cleared field stays "" for
                                        // the rest of the selection.
                                        if (cat == cat2)
                                        { cat = cat2; }
                                        else
                                        { cat = ""; }
                                        if (version == version2)
                                        { version = version2; }
                                        else
                                        { version = ""; }

                                        // Differing keywords also enable both tag options and
                                        // check chkAddTags. Nothing later in this click turns them
                                        // back off.
                                        if (keywords == keywords2)
                                        { keywords = keywords2; }
                                        else
                                        {
                                            chkAddTags.Enabled = true;
                                            chkAddTags.Checked = true;
                                            chkReplaceTags.Enabled = true;
                                            keywords = "";
                                        }
                                        if (description == description2)
                                        { description = description2; }
                                        else
                                        { description = ""; }

                                        if (doctype == doctype2)
                                        { doctype = doctype2; }
                                        else
                                        { doctype = ""; }

                                        if (sector == sector2)
                                        { sector = sector2; }
                                        else
                                        { sector = ""; }

                                        if (status == status2)
                                        { status = status2; }
                                        else
                                        { status = ""; }

                                        if (author == author2)
                                        { author = author2; }
                                        else
                                        { author = ""; }
                                        if (lastUpdatedBy == lastUpdatedBy2)
                                        { lastUpdatedBy = lastUpdatedBy2; }
                                        else
                                        { lastUpdatedBy = ""; }
                                        if (modified == modified2)
                                        { modified = modified2; }
                                        else
                                        { modified = ""; }
                                        if (comments == comments2)
                                        { comments = comments2; }
                                        else
                                        { comments = ""; }
                                        if (custom1 == custom12)
                                        { custom1 = custom12; }
                                        else { custom1 = ""; }
                                        if (custom2 == custom22)
                                        { custom2 = custom22; }
                                        else
                                        { custom2 = ""; }
                                        if (custom3 == custom32)
                                        { custom3 = custom32; }
                                        else
                                        { custom3 = ""; }

                                        // checkoutCount counts the checkout attempts made so far in this
                                        // click.
                                        checkoutCount++;
                                        //check out
                                        DSOFile.OleDocumentProperties _doc = new OleDocumentPropertiesClass();
                                        // DSOFile's Open takes a read-only flag as its second
                                        // argument. It is true here, so this pass only reads
                                        // Author, and writing waits for the final loop after every
                                        // item has been checked.
                                        try
                                        {
                                            // The Location cell holds the stored form of the path.
                                            // getAbsoluteRelativePath turns it into a path under
                                            // centralFileStore before the file is opened.
                                            string file = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore);
                                            _doc.Open(file, true, DSOFile.dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);

                                            // The Author summary property marks who has the item
                                            // checked out. An empty or null Author means the item
                                            // is free. Any other name means another user holds it,
                                            // which blocks the whole multi-item edit and disables
                                            // the save and action buttons; a later free item does
                                            // not enable them again.
                                            if (_doc.SummaryProperties.Author != string.Empty && _doc.SummaryProperties.Author != null && _doc.SummaryProperties.Author != fName + " " + lName)
                                            {
                                                // Clearing updated makes the final loop skip every
                                                // write and show the held-items message instead.
                                                updated = false;
                                                this.button1.Enabled = false;
                                                this.button2.Enabled = false;
                                                this.button5.Enabled = false;
                                                this.button6.Enabled = false;
                                                this.button10.Enabled = false;
                                                this.button11.Enabled = false;
                                            }
                                            else if (updated)
                                            {
                                                //check out
                                                this.btnCheckout.Text = "Editing";
                                                this.btnCheckout.BackColor = Color.GreenYellow;
                                                this.btnCheckout.ForeColor = Color.Blue;
                                                // The role test uses the running status and author,
                                                // which are "" wherever the rows seen so far differ.
                                                // A selection with mixed statuses therefore never
                                                // passes the Rejected test, while an Administrator
                                                // always gets the full control set. The Length
                                                // checks keep two empty values from counting as a
                                                // match.
                                                if (isCentralLibrary)
                                                {
                                                    //update role
                                                    if (this.userRole == "Administrator" || (status == "Rejected" && author == fName + " " + lName && status.Length > 0 && author.Length > 0))
                                                    {
                                                        // Full editing set for administrators, and for the
                                                        // author of a Rejected item.
                                                        txtBDownloads.Enabled = true;
                                                        pbRating.Enabled = true;
                                                        txtBName.Enabled = true;
                                                        cbCat.Enabled = true;
                                                        txtBVersion.Enabled = true;
                                                        txtBKeywords.Enabled = true;
                                                        txtBDocType.Enabled = true;
                                                        txtBDescription.Enabled = true;
                                                        txtBSector.Enabled = true;
                                                        button7.Enabled = true;
                                                        btnDeleteAttachment.Enabled = true;
                                                        btnUploadAttachment.Enabled = true;
                                                        button8.Enabled = true;
                                                        if (isReadOnly)
                                                        {
                                                            btnAddTypeCat.Visible = false;
                                                        }
                                                        else
                                                        {
                                                            btnAddTypeCat.Enabled = true;
                                                        }
                                                        button2.Enabled = true;
                                                        this.button1.Enabled = true;
                                                        cbStatus.Enabled = true;
                                                        txtComments.Enabled = true;
                                                        this.button5.Enabled = true;
                                                        this.button6.Enabled = true;
                                                        txtcustom1.Enabled = true;
                                                        txtCustom2.Enabled = true;
                                                        txtCustom3.Enabled = true;
                                                        this.button10.Enabled = true;
                                                        this.button11.Enabled = true;
                                                    }
                                                    else
                                                    {
                                                        // Restricted set: rating and comments stay usable
                                                        // and the metadata fields are locked.
                                                        txtBDownloads.Enabled = false;
                                                        pbRating.Enabled = true;
                                                        txtComments.Enabled = true;
                                                        txtBName.Enabled = false;
                                                        cbCat.Enabled = false;
                                                        txtBVersion.Enabled = false;
                                                        txtBKeywords.Enabled = false;
                                                        txtBDocType.Enabled = false;
                                                        txtBDescription.Enabled = false;
                                                        txtBSector.Enabled = false;
                                                        button7.Enabled = false;
                                                        btnDeleteAttachment.Enabled = false;
                                                        btnUploadAttachment.Enabled = false;
                                                        button8.Enabled = false;
                                                        btnAddTypeCat.Enabled = false;
                                                        // When the shared author is the current user,
                                                        // button1 and button2 are disabled. Otherwise they
                                                        // are enabled.
                                                        if (author == fName + " " + lName)
                                                        {
                                                            this.button2.Enabled = false;
                                                            button1.Enabled = false;
                                                        }
                                                        else
                                                        {
                                                            button2.Enabled = true;
                                                            this.button1.Enabled = true;
                                                        }
                                                        cbStatus.Enabled = false;
                                                        this.button5.Enabled = false;
                                                        this.button6.Enabled = false;
                                                        txtcustom1.Enabled = false;
                                                        txtCustom2.Enabled = false;
                                                        txtCustom3.Enabled = false;
                                                        this.button10.Enabled = false;
                                                        this.button11.Enabled = false;

                                                    }
                                                }

                                            }
                                        }
                                        catch
                                        {
                                        }

                                        finally
                                        {
                                            // Runs on every path, including a failed Open, and
                                            // closes without saving. Because the empty catch above
                                            // swallows open failures, a file that cannot be opened
                                            // neither clears updated nor changes any control.
                                            _doc.Close(false);
                                        }
                                    }

                                }

                                // The merged values are shown only after every selected row has
                                // been folded in. Name and size are blanked and made read-only,
                                // and every per-field checkbox is cleared.
                                txtBName.Text = "";
                                txtBName.ReadOnly = true;
                                cbCat.SelectedValue = cat;
                                txtBVersion.Text = version;
                                txtBVersion.ReadOnly = true;
                                txtBKeywords.Text = keywords;
                                txtBDescription.Text = description;
                                txtBDocType.Text = doctype;
                                txtBDocType.ReadOnly = true;
                                txtBSize.Text = "";
                                txtBSector.Text = sector;
                                txtBSize.ReadOnly = true;
                                txtAuthor.Text = author;
                                // Status is set through SelectedItem, so a merged "" or a value
                                // not in the list does not pick any of the list's entries.
                                cbStatus.SelectedItem = status;
                                txtComments.Text = comments;
                                txtModifiedDate.Text = modified;
                                txtLastUpdatedBy.Text = lastUpdatedBy;
                                txtBDownloads.Enabled = false;
                                txtcustom1.Text = custom1;
                                txtCustom2.Text = custom2;
                                txtCustom3.Text = custom3;
                                this.ckBCategory.Checked = false;
                                this.ckBName.Checked = false;
                                this.ckBDescription.Checked = false;
                                this.ckBSector.Checked = false;
                                this.ckBDocType.Checked = false;
                                this.ckBKeywords.Checked = false;
                                this.ckBVersion.Checked = false;
                                chkAuthor.Checked = false;
                                chkStatus.Checked = false;
                                chkComments.Checked = false;
                                chkModified.Checked = false;
                                chkLastUpdatedBy.Checked = false;
                                chkcustom1.Checked = false;
                                chkCustom2.Checked = false;
                                chkCustom3.Checked = false;
                                // showPreview is called with all three arguments null.
                                showPreview(null, null, null);
                            }
                            else
                            {
                                //check out page
                                checkoutCount++;

                                // In the single-row path, status and author come from the grid
                                // cells, not from the XML file or the document properties.
                                string rowStatus = r.Cells[Convert.ToInt32(columnIndexMap["Status"])].Value.ToString();
                                string rowAuthor = r.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString();
                                //check out
                                string file = getAbsoluteRelativePath(r.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore);
                                // Opened with the read-only flag false, because Author may be
                                // written below.
                                DSOFile.OleDocumentProperties _doc = new OleDocumentPropertiesClass();

                                try
                                {
                                    _doc.Open(file, false, dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);
                                    // Same hold test as the multi-row path: an Author that is not
                                    // empty, not null and not the user's own full name belongs to
                                    // someone else.
                                    if (_doc.SummaryProperties.Author != string.Empty && _doc.SummaryProperties.Author != null && _doc.SummaryProperties.Author != fName + " " + lName)
                                    {
                                        this.button1.Enabled = false;
                                        this.button2.Enabled = false;
                                        this.button5.Enabled = false;
                                        this.button6.Enabled = false;
                                        this.button10.Enabled = false;
                                        this.button11.Enabled = false;
                                        // The message names the current holder, read from the
                                        // Author property.
                                        MessageBox.Show("Library item cannot be updated! Currently checked out to user " + _doc.SummaryProperties.Author + " please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    else
                                    {
                                        // Reached when Author is empty, null or already the user's
                                        // name. Only the first two lead to a write, so checking
                                        // out an item the user already holds saves nothing and
                                        // shows no dialog.
                                        if (_doc.SummaryProperties.Author != fName + " " + lName)
                                        {
                                            // The Checkout dialog is built with a message and 500.
                                            // Its result is not used, and the code goes on either
                                            // way.
                                            if (checkoutCount == 1)
                                            {
                                                Checkout l = new Checkout("Checking out, please wait!", 500);
                                                if (l.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                                { }
                                            }
                                            // The name is written as fName, a space, then lName.
                                            // Every hold test compares against that exact string,
                                            // so any difference in spacing or case counts as
                                            // another user.
                                            _doc.SummaryProperties.Author = fName + " " + lName;
                                            // Close(true) saves the new Author. The finally block
                                            // below then calls Close(false) as well.
                                            _doc.Close(true);
                                            btnCheckout.Text = "Editing";
                                            btnCheckout.BackColor = Color.GreenYellow;
                                            btnCheckout.ForeColor = Color.Blue;
                                        }
                                        else
                                        {
                                            // The user already holds the item, so it is closed
                                            // without saving.
                                            _doc.Close(false);
                                        }

                                        if (isCentralLibrary)
                                        {
                                            //update role
                                            if (this.userRole == "Administrator" || (rowStatus == "Rejected" && rowAuthor == fName + " " + lName && rowStatus.Length > 0 && rowAuthor.Length > 0))
                                            {
                                                txtBDownloads.Enabled = true;
                                                pbRating.Enabled = true;
                                                txtBName.Enabled = true;
                                                cbCat.Enabled = true;
                                                txtBVersion.Enabled = true;
                                                txtBKeywords.Enabled = true;
                                                txtBDocType.Enabled = true;
                                                txtBDescription.Enabled = true;
                                                txtBSector.Enabled = true;
                                                button7.Enabled = true;
                                                btnDeleteAttachment.Enabled = true;
                                                btnUploadAttachment.Enabled = true;
                                                button8.Enabled = true;

                                                // Builds a path with the item's folder and base name
                                                // and a .txt extension. For example,
                                                // Store\Doors\D1.rfa gives Store\Doors\D1.txt.
                                                string typeCatalogFile = Path.GetDirectoryName(getAbsoluteRelativePath(r.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(r.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".txt";

                                                // The type catalog button shows only for a Rejected
                                                // item or an Administrator, when the library is
                                                // writable and the .txt file exists. Every other
                                                // case hides it.
                                                if ((rowStatus == "Rejected" || this.userRole == "Administrator") && !isReadOnly)
                                                {
                                                    if (File.Exists(typeCatalogFile))
                                                    {
                                                        btnTypeCatalog.Visible = true;
                                                    }
                                                    else
                                                    {
                                                        btnTypeCatalog.Visible = false;
                                                    }
                                                }
                                                else if (isReadOnly)
                                                {
                                                    btnTypeCatalog.Visible = false;
                                                }
                                                else
                                                {
                                                    btnTypeCatalog.Visible = false;
                                                }

                                                // A read-only library hides the add-type-catalog
                                                // button instead of enabling it.
                                                if (isReadOnly)
                                                {
                                                    btnAddTypeCat.Visible = false;
                                                }
                                                else
                                                {
                                                    btnAddTypeCat.Enabled = true;
                                                }
                                                button2.Enabled = true;
                                                this.button1.Enabled = true;
                                                cbStatus.Enabled = true;
                                                txtComments.Enabled = true;
                                                this.button5.Enabled = true;
                                                this.button6.Enabled = true;
                                                txtcustom1.Enabled = true;
                                                txtCustom2.Enabled = true;
                                                txtCustom3.Enabled = true;
                                                this.button10.Enabled = true;
                                                this.button11.Enabled = true;
                                            }
                                            else
                                            {
                                                // Restricted set for other users: rating and
                                                // comments stay on, metadata and attachments are
                                                // locked.
                                                txtBDownloads.Enabled = false;
                                                pbRating.Enabled = true;
                                                txtBName.Enabled = false;
                                                cbCat.Enabled = false;
                                                txtBVersion.Enabled = false;
                                                txtBKeywords.Enabled = false;
                                                txtBDocType.Enabled = false;
                                                txtBDescription.Enabled = false;
                                                txtBSector.Enabled = false;
                                                button7.Enabled = false;
                                                btnDeleteAttachment.Enabled = false;
                                                btnUploadAttachment.Enabled = false;
                                                button8.Enabled = false;
                                                btnAddTypeCat.Enabled = false;
                                                // As in the multi-row path, button1 and button2 are
                                                // off when the row's author is the current user and
                                                // on otherwise.
                                                if (rowAuthor == fName + " " + lName)
                                                {
                                                    this.button2.Enabled = false;
                                                    button1.Enabled = false;
                                                }
                                                else
                                                {
                                                    button2.Enabled = true;
                                                    this.button1.Enabled = true;
                                                }
                                                cbStatus.Enabled = false;
                                                txtComments.Enabled = true;
                                                this.button5.Enabled = false;
                                                this.button6.Enabled = false;
                                                txtcustom1.Enabled = false;
                                                txtCustom2.Enabled = false;
                                                txtCustom3.Enabled = false;
                                                this.button10.Enabled = false;
                                                this.button11.Enabled = false;

                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                finally
                                {
                                    // Closes without saving on every path, including after a
                                    // swallowed open failure.
                                    _doc.Close(false);
                                }
                            }

                        }
                        // Runs once after the outer loop. It is the only place where a multi-row
                        // selection is written.
                        if (dataGrid.SelectedRows.Count > 1)
                        {
                            //if all was successful check out all items here

                            if (!updated)
                            {
                                // One held item blocks the whole selection, and no file is
                                // written.
                                MessageBox.Show("Multiple library item cannot be updated, because one or more items are currently checked out please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            else
                            {
                                // One wait dialog for the whole selection, whatever the number of
                                // items.
                                Checkout l = new Checkout("Checking out, please wait!", 500);
                                if (l.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                { }

                                // Writes the user's name into Author for every selected item, each
                                // opened with the read-only flag false. A failure on one file is
                                // swallowed, so the remaining files are still written.
                                foreach (System.Windows.Forms.DataGridViewRow row in dataGrid.SelectedRows)
                                {
                                    string file = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore);
                                    DSOFile.OleDocumentProperties _doc = new OleDocumentPropertiesClass();


                                    try
                                    {
                                        _doc.Open(file, false, dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);
                                        _doc.SummaryProperties.Author = fName + " " + lName;
                                        _doc.Close(true);
                                    }
                                    catch
                                    { }

                                    finally
                                    {
                                        _doc.Close(false);
                                    }

                                }

                            }
                        }
                    }


                }

            }
            catch (Exception ex)
            {
                // Catches anything the inner handlers let through, such as a null grid cell, shows
                // the message and closes the form.
                MessageBox.Show("An error occured! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }
        }

        /// <summary>
        /// Empty handler; the click changes nothing.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empty handler.
        /// </summary>
        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Tries to open the file for read and write with no sharing. Any IOException counts as
        /// locked, and that includes a missing file, since FileNotFoundException is an IOException.
        /// Other exceptions, such as UnauthorizedAccessException, are not caught and reach the
        /// caller.
        /// </summary>
        protected virtual bool IsFileLockedForWriting(string file)
        {
            FileStream stream = null;
            try
            {
                // FileShare.None makes the open fail if any other handle has the file open, even
                // only for reading.
                stream = File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // The probe stream is closed straight away, so a successful check does not keep
                // the file open.
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }
        /// <summary>
        /// Tries to open the file for reading while sharing read only. The open fails, and true is
        /// returned, when another handle has it open for writing or denies read sharing, or when
        /// the file is missing.
        /// </summary>
        protected virtual bool IsFileLockedForReading(string file)
        {
            FileStream stream = null;
            try
            {
                stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Flips whether the second tab page is enabled.
        /// </summary>
        private void buttonEnablePage2_Click(object sender, EventArgs e)
        {
            if (!tabControl1.TabPages[1].Enabled)
            {
                EnalbleTabPageByIndex(tabControl1, 1);
            }
            else
                DisableTabPageByIndex(tabControl1, 1);
            // Invalidate repaints the tab control so the header reflects the new state.
            tabControl1.Invalidate();
        }

        /// <summary>
        /// Flips whether the first tab page is enabled, in the same way as the second.
        /// </summary>
        private void buttonEnablePage1_Click(object sender, EventArgs e)
        {
            if (!tabControl1.TabPages[0].Enabled)
            {
                EnalbleTabPageByIndex(tabControl1, 0);
            }
            else
                DisableTabPageByIndex(tabControl1, 0);
            tabControl1.Invalidate();
        }


        /// <summary>
        /// Cancels any attempt to select the page named tabPage2 and shows the upgrade message, so
        /// that page can never become the selected one through this event.
        /// </summary>
        private void DisableTab_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage.Name == "tabPage2")
            {
                MessageBox.Show("Upgrade to the full Networked Version to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);

                e.Cancel = true;
            }
        }

        /// <summary>
        /// Draws the text of the page named tabPage2 in the system gray text colour, 3 pixels in
        /// from the top-left of the header bounds being drawn. It uses that page's own font.
        /// </summary>
        private void DisableTab_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabControl tc = sender as TabControl;
            TabPage tp = tc.TabPages["tabPage2"];
            using (SolidBrush brush = new SolidBrush(System.Drawing.SystemColors.GrayText))
            {
                e.Graphics.DrawString(tp.Text, tp.Font, brush, e.Bounds.X + 3, e.Bounds.Y + 3);
            }
        }

        /// <summary>
        /// Function disabling given tab
        /// </summary>
        public void DisableTabPageByIndex(TabControl tabControl, int iPageIndex)
        {
            // An index outside 0 to TabCount-1 is ignored. With two pages, both 2 and -1 change
            // nothing.
            if (iPageIndex >= tabControl.TabCount || iPageIndex < 0)  	//error control
            {
                //do nothing
            }
            else
            {
                TabPage tabPage = tabControl.TabPages[iPageIndex];
                tabPage.Enabled = false; //We disable it
            }
        }
        /// <summary>
        /// Function enabling given tab
        /// </summary>
        public void EnalbleTabPageByIndex(TabControl tabControl, int iPageIndex)
        {
            // Same range rule as DisableTabPageByIndex: an out-of-range index changes nothing.
            if (iPageIndex >= tabControl.TabCount || iPageIndex < 0) 	//error control
            {
                //do nothing
            }
            else
            {
                TabPage tabPage = tabControl.TabPages[iPageIndex];
                tabPage.Enabled = true; //We enable it
            }
        }

        /// <summary>
        /// Empty handler.
        /// </summary>
        private void tabControl1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Fills dataGridView1 with the parameters of the chosen type, read from an XML file stored
        /// beside the selected item. Any exception is swallowed, which leaves the grid as it was.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            try
            {

                // Acts only when exactly one row is selected.
                if (dataGrid.SelectedRows.Count == 1)
                {
                    string type = cbType.SelectedItem.ToString();
                    foreach (System.Windows.Forms.DataGridViewRow r in dataGrid.SelectedRows)
                    {
                        string filexml = "";
                        try
                        {
                            // The XML file has the item's folder and base name with an .xml
                            // extension. If building the path throws, filexml stays "" and the
                            // File.Exists check below fails.
                            filexml = Path.GetDirectoryName(getAbsoluteRelativePath(r.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(r.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".xml";
                        }
                        catch
                        { }
                        // With no XML file the grid is not touched and keeps what it showed
                        // before.
                        if (File.Exists(filexml))
                        {

                            XmlDocument facts = new XmlDocument();
                            // A null XmlResolver stops Load from fetching any external DTD or
                            // entity the file refers to.
                            facts.XmlResolver = null;
                            facts.Load(filexml);

                            // The document is searched as text, not as nodes.
                            string xml = facts.OuterXml.ToString();

                            DataTable _dtable = new DataTable();
                            Hashtable _h = new Hashtable();

                            // Matches each user part from its opening tag to the nearest closing
                            // part tag. Without RegexOptions.Singleline, "." does not cross a line
                            // break, so a part with a line break inside is not matched.
                            Regex regex2 = new Regex("<A:part type=\"user\">(.+?)</A:part>", RegexOptions.IgnoreCase);
                            // Matches from a "<" to the nearest "</", which captures one start tag
                            // with its text up to the next closing tag.
                            Regex regex4 = new Regex("<(.+?)</", RegexOptions.IgnoreCase);

                            //put in hash table for unique set of values
                            string _expParameter;
                            string _expValue;

                            _expParameter = "Parameter";
                            _expValue = "Value";



                            _dtable.Columns.Add(_expParameter);
                            _dtable.Columns.Add(_expValue);
                            MatchCollection matches0 = regex2.Matches(xml);
                            foreach (Match match in matches0)
                            {
                                // Keeps only parts whose title equals the chosen type, ignoring
                                // case. Regex.Escape makes characters in the type match literally.
                                if (Regex.Match(match.ToString(), "<title>" + Regex.Escape(type) + "</title>", RegexOptions.IgnoreCase).Success)
                                {
                                    string title = Regex.Match(match.ToString(), "<title>" + Regex.Escape(type) + "</title>", RegexOptions.IgnoreCase).Value;

                                    // Removing the title leaves, for example, <A:part
                                    // type="user"><Width>300</Width></A:part>.
                                    string partWithoutTitle = match.ToString().Replace(title, "");
                                    title = title.Replace("<title>", "");
                                    title = title.Replace("</title>", "");
                                    MatchCollection matches1 = regex4.Matches(partWithoutTitle);
                                    foreach (Match match1 in matches1)
                                    {
                                        // On that example the first match is <A:part
                                        // type="user"><Width>300</, and removing the opening part
                                        // tag leaves <Width>300</. The next match is taken from
                                        // the following "<", so <Height>200</ yields a second
                                        // parameter in the same way.
                                        string paramName = match1.ToString().Replace("<A:part type=\"user\">", "");

                                        // The element name is the text from "<" up to the first
                                        // space or ">". Runs of three characters or fewer are
                                        // skipped.
                                        if (paramName.Length > 3)
                                        {
                                            // If the text has neither a space nor '>', IndexOfAny
                                            // returns -1 and Substring throws. The handler's catch
                                            // then ends it without touching the grid.
                                            paramName = paramName.Substring(0, paramName.IndexOfAny(new char[] { ' ', '>' }));

                                            // Drops what is left of an opening part tag written
                                            // differently from the one removed above.
                                            if (paramName != "<A:part")
                                            {
                                                paramName = paramName.Replace("<", "");
                                                string paramValue = match1.ToString().Replace("<A:part type=\"user\">", "");
                                                // Substring(3) drops the first three characters:
                                                // <Width>300</ becomes dth>300</. The next match
                                                // then takes >300</, which strips down to 300. A
                                                // one-letter tag such as <W>300</ loses its '>'
                                                // here, so its value comes out "".
                                                paramValue = paramValue.Substring(3);
                                                paramValue = Regex.Match(paramValue, ">(.+?)</", RegexOptions.IgnoreCase).Value;
                                                paramValue = paramValue.Replace(">", "");
                                                paramValue = paramValue.Replace("</", "");

                                                // The standard XML entities are decoded, with &amp;
                                                // handled after &lt; and &gt;. That way "&amp;lt;"
                                                // becomes the literal text "&lt;" instead of being
                                                // decoded twice into "<".
                                                paramValue = paramValue.Replace("&lt;", "<");
                                                paramValue = paramValue.Replace("&gt;", ">");
                                                paramValue = paramValue.Replace("&amp;", "&");
                                                paramValue = paramValue.Replace("&quot;", "\"");
                                                paramValue = paramValue.Replace("&apos;", "'");
                                                // For a repeated parameter name the first value
                                                // found is kept.
                                                if (!_h.ContainsKey(paramName))
                                                {
                                                    _h.Add(paramName, paramValue);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // A Hashtable gives no set order, so the rows are sorted by the view
                            // below.
                            foreach (DictionaryEntry de in _h)
                            {
                                DataRow dr = _dtable.NewRow();
                                dr[_expParameter] = de.Key.ToString();
                                dr[_expValue] = de.Value.ToString();
                                _dtable.Rows.Add(dr);
                            }

                            DataView dv = new DataView();
                            dv = new DataView(_dtable);
                            // Sorting by Parameter shows the rows alphabetically by name. If no
                            // part matched the type, the grid shows an empty table.
                            dv.Sort = "Parameter ASC";
                            dataGridView1.DataSource = dv;
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Check if the location is remote and if so gets the absolute path.
        /// </summary>
        /// <param name="centralLibLocation">Location path to be checked.</param>
        /// <param name="fileStoreLocation">Central file store path to append to the relative path.</param>
        /// <returns>The absolute path of the library item relative to the users machine (anywhere in the world).</returns>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            // Outside a central library the location is already usable and is returned unchanged.
            if (!isCentralLibrary) return centralLibLocation;

            // Any location containing "From Rejected" is returned unchanged, without the file
            // store being added.
            if (centralLibLocation.Contains("From Rejected"))
            {
                return centralLibLocation;
            }

            string workLocation = "";
            try
            {
                // The pattern is any one character, then "..", then a backslash. It matches the
                // "...\" prefix that removeAbsolutePath writes. For example, "...\Doors\D1.rfa"
                // with store "S:\Store\" gives "S:\Store\Doors\D1.rfa". The store path is joined
                // with no separator added, so it needs its own trailing backslash. Only the text
                // between the first and second match is kept.
                string[] words = System.Text.RegularExpressions.Regex.Split(centralLibLocation, @".\.\.\\");
                workLocation = words[1];
                workLocation = fileStoreLocation + workLocation;
                return workLocation;
            }
            catch (Exception)
            {
                // With no match, words has one element, words[1] throws, and "" is returned. A
                // null location throws earlier, at Contains, and reaches the caller.
                return workLocation;
            }
        }

        /// <summary>
        /// Turns an absolute path into the stored form. It keeps the text after the first
        /// "CS\Data\" and puts "...\" before it. For example, "D:\CS\Data\Doors\D1.rfa" becomes
        /// "...\Doors\D1.rfa", which getAbsoluteRelativePath maps back under the file store.
        /// Outside a central library the path is returned unchanged.
        /// </summary>
        public string removeAbsolutePath(string centralLibLocation)
        {
            if (!isCentralLibrary) return centralLibLocation;
            string workLocation = "";
            try
            {
                // The doubled backslashes make the pattern match the literal text CS\Data\.
                string[] words = System.Text.RegularExpressions.Regex.Split(centralLibLocation, @"CS\\Data\\");
                workLocation = words[1];
                workLocation = @"...\" + workLocation;
                return workLocation;
            }
            catch (Exception)
            {
                // With no match, or a null location, the exception is caught and "" is returned.
                return workLocation;
            }
        }

        /// <summary>
        /// Empty handler for the start event.
        /// </summary>
        private void m_Controller_OnStart(object sender, ThumbnailControllerEventArgs e)
        {
        }

        private void m_Controller_OnAdd(object sender, ThumbnailControllerEventArgs e)
        {
            // Adds the image named by the event for the given row. The form is then invalidated so
            // it repaints with it.
            AddImage(e.ImageFilename, e.rowIndex);
            this.Invalidate();
        }
    }
}
