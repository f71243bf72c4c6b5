/*
 * Draws one scaled thumbnail centred in the control's bounds, with a file name caption beneath it.
 * LoadImageDashBoard prepares the image once and triggers a repaint, while OnPaint only draws, so
 * nothing appears until the first load.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Shell;

namespace CalroNor.Ltd
{
    public class dashBoardViewer : UserControl
    {
        private Image m_Image;
        private string m_Name;

        public bool IsThumbnail { get; set; }

        public void LoadImageDashBoard(string imageFilename, int width, int height, string filename)
        {
            Image bm;
            if (File.Exists(imageFilename))
                bm = ShellFile.FromFilePath(imageFilename).Thumbnail.Bitmap;
            else
                bm = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissingSmall.png"));
            // Uses the smaller scale so the image fits both limits with its aspect ratio kept:
            // 200×100 into 64×64 gives a ratio of 0.32 and a 64×32 image. Math.Max keeps each side
            // at least 1 pixel.
            double ratio = Math.Min((double)width / bm.Width, (double)height / bm.Height);
            m_Image = new Bitmap(bm, Math.Max(1, (int)(bm.Width * ratio)), Math.Max(1, (int)(bm.Height * ratio)));
            bm.Dispose();
            // The caption comes from filename without its extension, not from the image path.
            m_Name = Path.GetFileNameWithoutExtension(filename);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_Image == null)
                return;
            int x = (Width - m_Image.Width) / 2;
            int y = (Height - m_Image.Height) / 2;
            e.Graphics.DrawImage(m_Image, x, y, m_Image.Width, m_Image.Height);
            if (IsThumbnail)
                e.Graphics.DrawRectangle(Pens.DarkGray, x, y, m_Image.Width - 1, m_Image.Height - 1);
            using (Font font = new Font("Arial", 9, FontStyle.Italic, GraphicsUnit.Pixel))
                e.Graphics.DrawString(m_Name, font, Brushes.Blue, new RectangleF(0, Height - 12, Width, 12), new StringFormat { Alignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter });
        }
    }
}
