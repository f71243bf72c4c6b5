/*
 * Static helpers shared by the Snoop forms. Display fills a two-column ListView from a Collector's
 * Data entries and stores each entry in the item's Tag, which DataItemSelected later reads to
 * drill into the selected entry. ObjToTypeStr and ObjToLabelStr build the bracketed text shown for
 * objects. The copy, column-width and print helpers read back the row layout Display produces,
 * where a row with one sub-item is a separator and other rows carry a label and a value. Print is
 * called once per page with the index returned by the previous call, and GetMaximumColumnWidths,
 * reached through UpdatePrintSettings, yields the per-column widths it takes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.Revit.DB;
using GaldeLio.Snoop.Collectors;
using GaldeLio.Snoop.Data;
using GaldeLio.Snoop.Forms;

namespace GaldeLio.Snoop
{
    /// <summary>
    /// All static functionality consolidated in this class to
    /// avoid lots of little files with a bunch of one line routines
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// The ListView (lvCur) is populated with the data
        /// represented by the SnoopCollector
        /// </summary>
        static public void Display(
            ListView lvCur ,
            Collector snoopCollector)
        {
            // BeginUpdate suspends repainting while the list is cleared and rebuilt; EndUpdate at
            // the end redraws once.
            lvCur.BeginUpdate();
            lvCur.Items.Clear();

            // used to set the class separators to bold
            var fontOld = lvCur.Font;
            // XOR toggles the bold flag: a regular list font gives a bold drill-down font, while
            // an already bold font would give a non-bold one.
            var fontStyle = lvCur.Font.Style ^ System.Drawing.FontStyle.Bold;
            var fontNew = new System.Drawing.Font(fontOld , fontStyle);

            // Data() is called on each pass, both for Count and for indexing; entries are cast to
            // Data.Data, so every entry must derive from it.
            for(int i = 0 ; i < snoopCollector.Data().Count ; i++)
            {
                Data.Data data = (Data.Data)snoopCollector.Data()[i];

                if( data.IsSeparator == true )
                {
                    // Separator rows get only the main column and so have a single sub-item; the
                    // copy and print helpers use that count to tell separators from data rows.
                    ListViewItem newItem = new ListViewItem( data.StrValue() );

                    if( data is ClassSeparator )
                        newItem.BackColor = Color.LightBlue;
                    else
                        newItem.BackColor = Color.Khaki;

                    // Tag keeps the Data object so DataItemSelected can drill into it later.
                    newItem.Tag = data;
                    lvCur.Items.Add(newItem);
                }
                else
                {
                    ListViewItem newItem = new ListViewItem( data.Label );

                    newItem.SubItems.Add( data.StrValue() );

                    if( data.IsError == true )
                    {
                        // Sub-item 0 is the item's own text, so the red colour is applied to the
                        // label column, not the value.
                        ListViewItem.ListViewSubItem ls = newItem.SubItems[0];
                        ls.ForeColor = Color.Red;
                    }

                    if( data.HasDrillDown == true )
                    {
                        ListViewItem.ListViewSubItem ls = newItem.SubItems[0];
                        ls.Font = fontNew;
                    }

                    // As with separators, the Tag links the row back to its Data entry.
                    newItem.Tag = data;
                    lvCur.Items.Add(newItem);
                }
            }
            lvCur.EndUpdate();
        }

        /// <summary>
        /// If there is a valid item selected then drill into
        /// that item.
        /// </summary>
        static public void DataItemSelected( ListView lvCur )
        {
                // should only be one item selected in list
            System.Diagnostics.Debug.Assert(lvCur.SelectedItems.Count <= 1);

            // With nothing selected this does nothing; with a selection, the Tag set by Display
            // must hold a Data.Data or the cast throws.
            if(lvCur.SelectedItems.Count != 0)
            {
                ListViewItem lvItem = lvCur.SelectedItems[0];
                Data.Data dd = (Data.Data)lvItem.Tag;

                dd.DrillDown();
            }
        }

        /// <summary>
        /// Displays the given object in a property grid.
        /// </summary>
        /// <param name="obj"></param>
        public static void BrowseReflection(object obj)
        {
            if (obj == null)
            {
                MessageBox.Show("Object == null");
                return;
            }

            // The grid is shown modally, so this method returns only after it is closed.
            var gpg = new GenericPropGrid(obj);
            gpg.Text = String.Format(
                "Object Data (System.Type = {0})",
                obj.GetType().FullName);

            gpg.ShowDialog();
        }

        /// <summary>
        /// This string represents the main field of the ListView
        /// </summary>
        public static string ObjToTypeStr(object obj)
        {
            if( obj == null )
                return("< null >");

            if (obj is Element element)
            {
                // An element with an empty name is shown as ???.
                var name = element.Name == string.Empty ? "???" : element.Name;
                // The id is right-aligned to four characters, e.g. type Wall, empty name, id 42
                // gives "< Wall  ???    42 >".
                return string.Format("< {0}  {1}  {2,4} >", obj.GetType().Name, name, element.Id.IntegerValue.ToString());
            }

            return(string.Format("< {0} >" , obj.GetType().Name));
        }

        public static string ObjToLabelStr(object obj)
        {
            if( obj == null )
                return("< null >");

            if (obj is Element element)
            {
                // Reading Name or Id can throw InvalidOperationException; in that case the label
                // carries the exception message instead.
                try
                {
                    var name = element.Name == string.Empty ? "???" : element.Name;
                    return string.Format("< {0}  {1} >", name, element.Id.IntegerValue.ToString());
                }
                catch (InvalidOperationException ioe)
                {
                    // A null first argument formats as empty, so the result reads "<   message >".
                    return string.Format("< {0}  {1} >" , null , ioe.Message);
                }
            }

            // Non-element objects show only their runtime type name, as in ObjToTypeStr.
            return(string.Format("< {0} >" , obj.GetType().Name));
        }

        public static void CopyToClipboard(ListView lv)
        {
            // An empty list clears the clipboard rather than leaving older content in it.
            if (lv.Items.Count == 0)
            {
                Clipboard.Clear();
                return;
            }
            // Widths are counted in characters, separately for the label and value columns, so the
            // text lines up when viewed in a monospaced font.
            var maxTitleWidth = 0;
            var maxDataWidth = 0;
            foreach (ListViewItem item in lv.Items)
            {
                if (item.Text.Length > maxTitleWidth)
                {
                    maxTitleWidth = item.Text.Length;
                }
                if (item.SubItems.Count > 1 && item.SubItems[1].Text.Length > maxDataWidth)
                {
                    maxDataWidth = item.SubItems[1].Text.Length;
                }
            }
            // Doubled braces survive interpolation as format braces; e.g. maxTitleWidth 12 and
            // maxDataWidth 5 give "{0,12}" followed by nine dashes, so separator lines are as wide
            // as data lines.
            var separatorFormat = $"{{0,{maxTitleWidth}}}----{new string('-', maxDataWidth)}{Environment.NewLine}";
            // The label is right-aligned to the same width and followed by four spaces, so every
            // value starts in the same column.
            var dataItemFormat = $"{{0,{maxTitleWidth}}}    {{1}}{Environment.NewLine}";
            var sb = new System.Text.StringBuilder();
            string subItem;
            for (int i = 0; i < lv.Items.Count; i++)
            {
                ListViewItem item = lv.Items[i];
                if (item.SubItems.Count == 1)
                {
                    subItem = item.Text;
                    if (item.Text.Length < maxTitleWidth)
                    {
                        // This pads to exactly maxTitleWidth, e.g. "Element" with width 10 becomes
                        // "---Element", so the separator line is dashes from the left edge.
                        subItem = item.Text.PadLeft(item.Text.Length + (maxTitleWidth - item.Text.Length), '-');
                    }
                    sb.AppendFormat(separatorFormat, subItem);
                }
                else if (item.SubItems.Count > 1)
                {
                    sb.AppendFormat(dataItemFormat, item.Text, item.SubItems[1].Text);
                }
            }
            var all = sb.ToString();
            // The clipboard is set only when some text was built.
            if (!string.IsNullOrEmpty(all))
            {
                Clipboard.SetDataObject(all);
            }
        }

        public static void CopyToClipboard(ListViewItem lvItem, bool multipleItems)
        {
            // A single-sub-item row is a separator and clears the clipboard; a data row copies
            // only its value when multipleItems is false, otherwise "label => value".
            if (lvItem.SubItems.Count > 1)
            {
                if (!multipleItems)
                {
                    Clipboard.SetDataObject(lvItem.SubItems[1].Text);
                }
                else
                {
                    Clipboard.SetDataObject(lvItem.SubItems[0].Text + " => " + lvItem.SubItems[1].Text);
                }
            }
            else
            {
                Clipboard.Clear();
            }
        }

        public static int Print(string title, ListView lv, System.Drawing.Printing.PrintPageEventArgs e, int maxFieldWidth, int maxValueWidth, int currentItem)
        {
            var pen = Pens.Black;
            float linesPerPage = 0;
            float yPos = 0;
            // This centres the table horizontally, e.g. margin left 100, margin width 600 and
            // widths 200 + 300 give xPos = 100 + 100 / 2 = 150.
            float xPos = e.MarginBounds.Left + (e.MarginBounds.Width - (maxFieldWidth + maxValueWidth)) / 2;
            float yPosition = e.MarginBounds.Top;
            // Row height comes from the list font at the printer's resolution, and every row, the
            // title included, uses it.
            var lineHeight = lv.Font.GetHeight(e.Graphics);
            var itemCnt = 0;
            string leftLabel = null;

            SolidBrush itemBackgroundBrush, valueBackgroundBrush, textBrush;
            RectangleF rectLabel, rectValue;
            var titleFormat = new StringFormat();
            var leftLabelFormat = new StringFormat();
            var valueFormat = new StringFormat();
            titleFormat.Alignment = StringAlignment.Center;
            leftLabelFormat.Alignment = HorizontalAlignmentToStringAligment(lv.Columns[0].TextAlign);
            valueFormat.Alignment = HorizontalAlignmentToStringAligment(lv.Columns[1].TextAlign);
            rectLabel = new RectangleF(xPos, yPosition, maxFieldWidth + maxValueWidth, lineHeight);
            e.Graphics.DrawString(title, lv.Font, Brushes.Black, rectLabel, titleFormat);
            // Row 0 holds the title and row 1 is left blank, so items start on the third line.
            itemCnt = 2;
            // The result is fractional, e.g. height 900 / lineHeight 16 = 56.25, so rows 2 to 56
            // are drawn, which is 55 items on this page.
            linesPerPage = e.MarginBounds.Height / lineHeight;
            while (itemCnt < linesPerPage && currentItem < lv.Items.Count)
            {
                var item = lv.Items[currentItem];
                leftLabel = item.Text;
                yPos = yPosition + (itemCnt * lineHeight);
                // Brushes are created for each row from the item's colours and disposed at the end
                // of each pass.
                itemBackgroundBrush = new SolidBrush(item.BackColor);
                textBrush = new SolidBrush(item.ForeColor);
                rectLabel = new RectangleF(xPos, yPos, maxFieldWidth, lineHeight);
                e.Graphics.FillRectangle(itemBackgroundBrush, rectLabel);
                e.Graphics.DrawRectangle(pen, rectLabel.X, rectLabel.Y, rectLabel.Width, rectLabel.Height);
                e.Graphics.DrawString(" " + item.Text, item.Font, textBrush, rectLabel, leftLabelFormat);
                rectValue = new RectangleF(xPos + maxFieldWidth, yPos, maxValueWidth, lineHeight);
                // Separator rows have no value sub-item, so the value cell is filled with the
                // label's background and the band spans both columns.
                if (item.SubItems.Count > 1)
                {
                    valueBackgroundBrush = new SolidBrush(item.SubItems[1].BackColor);
                    e.Graphics.FillRectangle(valueBackgroundBrush, rectValue);
                    e.Graphics.DrawString(" " + item.SubItems[1].Text, item.Font, textBrush, rectValue, valueFormat);
                    valueBackgroundBrush.Dispose();
                }
                else
                {
                    e.Graphics.FillRectangle(itemBackgroundBrush, rectValue);
                }
                e.Graphics.DrawRectangle(pen, rectValue.X, rectValue.Y, rectValue.Width, rectValue.Height);
                itemBackgroundBrush.Dispose();
                textBrush.Dispose();
                itemCnt++;
                currentItem++;
            }
            // The returned index is where the next page starts; after the last item it resets to
            // 0, so a later print starts from the top again.
            if (currentItem < lv.Items.Count)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                currentItem = 0;
            }
            titleFormat.Dispose();
            leftLabelFormat.Dispose();
            valueFormat.Dispose();
            return currentItem;
        }

        public static StringAlignment HorizontalAlignmentToStringAligment(HorizontalAlignment ha)
        {
            // Left maps to Near and Right to Far; any other value also falls back to Near.
            switch (ha)
            {
                case HorizontalAlignment.Center:
                    return StringAlignment.Center;
                case HorizontalAlignment.Left:
                    return StringAlignment.Near;
                case HorizontalAlignment.Right:
                    return StringAlignment.Far;
                default:
                    return StringAlignment.Near;
            }
        }

        public static int[] GetMaximumColumnWidths(ListView lv)
        {
            int cnt = 0;
            // Widths start from the current column header widths, so a column never comes back
            // narrower than it is displayed.
            var widthArray = new int[lv.Columns.Count];
            foreach (ColumnHeader ch in lv.Columns)
            {
                widthArray[cnt] = ch.Width;
                cnt++;
            }
            var g = lv.CreateGraphics();
            // The pixel width of one space is added to every measured text as padding.
            var space = Convert.ToInt32(Math.Ceiling(g.MeasureString(" ", lv.Font).Width));
            int width = 0;
            foreach (ListViewItem item in lv.Items)
            {
                cnt = 0;
                // cnt indexes columns by sub-item position, which assumes no item has more
                // sub-items than the list has columns.
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    width = Convert.ToInt32(Math.Ceiling(g.MeasureString(subItem.Text, item.Font).Width)) + space;
                    if (width > widthArray[cnt])
                    {
                        widthArray[cnt] = width;
                    }
                    cnt++;
                }
            }
            // The Graphics from CreateGraphics is disposed here once measuring is done.
            g.Dispose();
            return widthArray;
        }

        /// <summary>
        /// The recursion climbs Parent links until a node with no parent is reached.
        /// </summary>
        public static TreeNode GetRootNode(TreeNode node)
        {
            if (node.Parent == null)
            {
                return node;
            }
            else
            {
                return GetRootNode(node.Parent);
            }
        }

        public static string GetPrintDocumentName(TreeNode node)
        {
            TreeNode root = GetRootNode(node);
            // A string Tag on the root is treated as a file name and reduced to its bare name,
            // e.g. "model.rvt" gives "model"; any other Tag gives an empty name.
            if (root.Tag is string)
            {
                return System.IO.Path.GetFileNameWithoutExtension((string)root.Tag);
            }
            else
            {
                return string.Empty;
            }
        }

        public static void UpdatePrintSettings(System.Drawing.Printing.PrintDocument doc, TreeView tv, ListView lv, ref int[] widthArray)
        {
            // Without a selected node, neither the document name nor widthArray changes.
            if (tv.SelectedNode == null)
            {
                return;
            }
            doc.DocumentName = GetPrintDocumentName(tv.SelectedNode);
            // widthArray is replaced with a new array rather than filled in, hence the ref
            // parameter.
            widthArray = GetMaximumColumnWidths(lv);
        }

        public static void UpdatePrintSettings(ListView lv, ref int[] widthArray)
        {
            widthArray = GetMaximumColumnWidths(lv);
        }

        public static void PrintMenuItemClick(PrintDialog dlg, TreeView tv)
        {
            if (tv.SelectedNode == null)
            {
                MessageBox.Show(tv.Parent, "Please select a node in the tree to print.",
                    "GaldeLio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Printing happens only if the dialog is accepted, and the dialog's Document must
            // already be assigned.
            if (dlg.ShowDialog(tv.Parent) == DialogResult.OK)
            {
                dlg.Document.Print();
            }
        }

        public static void PrintMenuItemClick(PrintDialog dlg)
        {
            // This prints straight away, with no dialog and no selection check.
            dlg.Document.Print();

        }

        public static void PrintPreviewMenuItemClick(PrintPreviewDialog dlg, TreeView tv)
        {
            if (tv.SelectedNode == null)
            {
                MessageBox.Show(tv.Parent, "Please select a node in the tree to print.",
                    "GaldeLio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The preview is shown modally over the tree view's parent control.
            dlg.ShowDialog(tv.Parent);
        }

        public static void PrintPreviewMenuItemClick(PrintPreviewDialog dlg, ListView lv)
        {
            // The preview is shown modally over the list view's parent control, with no selection
            // check.
            dlg.ShowDialog(lv.Parent);
        }
    }
}
