/*
 * Prints the visible columns of a DataGridView, in display order, through a page-setup dialog and
 * then a print preview. Print_DataGridView stores the grid and its columns in static fields that
 * PrintPage and DrawRow read later, so two print jobs must not overlap. Each PrintPage call
 * resumes at the shared rowIndex, draws a header and as many rows as fit, and sets HasMorePages
 * while rows remain.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    public static class PrintDGV
    {
        private static DataGridView dgv;
        private static List<DataGridViewColumn> columns;
        /// <summary>
        /// Index of the next grid row to print, carried from one PrintPage call to the next.
        /// </summary>
        private static int rowIndex;
        private static int pageNo;

        public static void Print_DataGridView(DataGridView grid)
        {
            dgv = grid;
            columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            using (PrintDocument doc = new PrintDocument())
            using (PageSetupDialog setup = new PageSetupDialog())
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                doc.DocumentName = "CalroNor";
                // The reset happens on BeginPrint because the preview and a print started from it
                // each run a full pass, and each pass must restart at row 0 and page 1.
                doc.BeginPrint += (s, e) => { rowIndex = 0; pageNo = 0; };
                doc.PrintPage += PrintPage;
                setup.Document = doc;
                if (setup.ShowDialog() != DialogResult.OK)
                    return;
                preview.Document = doc;
                preview.ShowDialog();
            }
        }

        private static void PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle m = e.MarginBounds;
            Font font = dgv.Font;
            // Columns shrink only when they are wider than the margins. For example, widths
            // totalling 1000 on a 750-wide page give a scale of 0.75, while narrower grids keep 1.
            // Max(1, ...) avoids dividing by zero when there are no columns.
            float scale = Math.Min(1f, m.Width / (float)Math.Max(1, columns.Sum(c => c.Width)));
            float rowH = font.GetHeight(g) + 6;
            StringFormat fmt = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center };
            float y = m.Top;
            using (Font bold = new Font(font, FontStyle.Bold))
                DrawRow(g, columns.Select(c => (object)c.HeaderText), m.Left, y, rowH, scale, bold, fmt, Brushes.LightGray);
            y += rowH;
            pageNo++;
            // A row that would cross the bottom margin is left for the next page, because rowIndex
            // is not advanced past it.
            for (; rowIndex < dgv.Rows.Count && y + rowH <= m.Bottom; rowIndex++)
            {
                DataGridViewRow row = dgv.Rows[rowIndex];
                if (row.IsNewRow || !row.Visible)
                    continue;
                DrawRow(g, columns.Select(c => row.Cells[c.Index].FormattedValue), m.Left, y, rowH, scale, font, fmt, null);
                y += rowH;
            }
            // Trailing hidden rows or the new-row placeholder are skipped here, so no empty last
            // page is requested.
            while (rowIndex < dgv.Rows.Count && (dgv.Rows[rowIndex].IsNewRow || !dgv.Rows[rowIndex].Visible))
                rowIndex++;
            g.DrawString("Page " + pageNo, font, Brushes.Black, m.Left, m.Bottom + 4);
            e.HasMorePages = rowIndex < dgv.Rows.Count;
        }

        private static void DrawRow(Graphics g, IEnumerable<object> values, float x, float y, float h, float scale, Font font, StringFormat fmt, Brush back)
        {
            int i = 0;
            foreach (object v in values)
            {
                RectangleF r = new RectangleF(x, y, columns[i++].Width * scale, h);
                if (back != null)
                    g.FillRectangle(back, r);
                if (v is Image img)
                {
                    // Images fit the row height minus a 1-unit inset on each side, keep their
                    // aspect ratio and are capped at the cell width. For example, a 40x20 image in
                    // an 18-high row is drawn 40*16/20 = 32 wide.
                    float w = Math.Min(r.Width - 2, img.Width * (h - 2) / (float)Math.Max(1, img.Height));
                    g.DrawImage(img, r.X + 1, r.Y + 1, w, h - 2);
                }
                else
                    g.DrawString(Convert.ToString(v), font, Brushes.Black, r, fmt);
                g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width, r.Height);
                x += r.Width;
            }
        }
    }
}
