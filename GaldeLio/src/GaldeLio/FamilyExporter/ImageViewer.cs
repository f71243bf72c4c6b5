/*
 * Builds and paints a fixed-layout card for one row of a DataView. LoadImage stores the view and
 * row, reads that row's thumbnail file from the local application data folder, or an embedded
 * placeholder when the file is missing, and scales it into a private bitmap. OnPaint then redraws
 * the card from that bitmap and the same row on each paint: a background box tinted by status, the
 * thumbnail, labelled family, category, version, download and rating entries, an optional shadow
 * and a selection frame. Every column read is located through the name-to-position table built in
 * the constructor, so each name used must be a key in it.
 */
using CalroNor.Ltd;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Xml.Serialization; 

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// One library item drawn as a card: a scaled thumbnail plus family, category, version,
    /// download count and rating, all taken from row index of dv.
    /// </summary>
    public class ImageViewer : UserControl
    {
        /// <summary>
        /// Source of the column-name-to-position table that the constructor loads into _dc.
        /// </summary>
        private SetDataColumns setDataColumns = new SetDataColumns();
        /// <summary>
        /// Scaled thumbnail owned by this control; LoadImage assigns a new bitmap to it on each
        /// call, and OnPaint draws from a new Bitmap made from it on each paint.
        /// </summary>
        private Image m_Image;   
        /// <summary>
        /// Path where the thumbnail file was looked for, recorded even when the placeholder
        /// resource was drawn instead.
        /// </summary>
        private string m_ImageLocation;
        /// <summary>
        /// Row source for every field OnPaint prints; LoadImage assigns it together with index.
        /// </summary>
        public DataView dv;
        public int index = 0;
        /// <summary>
        /// When true, OnPaint adds a three-pixel dark gray shadow along the bottom and right of the
        /// card.
        /// </summary>
        private bool m_IsThumbnail;
        /// <summary>
        /// When true, OnPaint outlines the card in white and draws a 2-pixel blue frame just
        /// outside it.
        /// </summary>
        private bool m_IsActive;
        private Hashtable _dc;
        private IContainer components = null;

        public ImageViewer()
        {
            m_IsThumbnail = false;
            m_IsActive = false;
            // Maps column names to column positions in dv; each value must convert to an int.
            _dc = setDataColumns.returnDataColumns();
            InitializeComponent();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ImageViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ImageViewer";
            this.Size = new System.Drawing.Size(300, 130);
            this.ResumeLayout(false);

        }

        #endregion

        public Image Image
        {
            get
            {
                return m_Image;
            }
            set
            {
                m_Image = value;
            }
        }

        public string ImageLocation
        {
            get
            {
                return m_ImageLocation;
            }
            set
            {
                m_ImageLocation = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return m_IsActive;
            }
            set
            {
                m_IsActive = value;

                // Invalidate the control to ensure it's repainted with its new state.
                Invalidate();
            }
        }

        /// <summary>
        /// Unlike IsActive, this setter does not invalidate, so a change to the shadow shows only
        /// at the next repaint.
        /// </summary>
        public bool IsThumbnail
        {
            get
            {
                return m_IsThumbnail;
            }
            set
            {
                m_IsThumbnail = value;
            }
        }

        /// <summary>
        /// Makes the control a square of e.Size pixels; on the repaint that Invalidate requests,
        /// OnPaint fits the card to the new bounds.
        /// </summary>
        public void ImageSizeChanged(object sender, ThumbnailImageEventArgs e)
        {
            // A new thumbnail size was set, so change the size and relayout.
            this.Width = e.Size;
            this.Height = e.Size;
            Invalidate();
        }

        /// <summary>
        /// Must run before the first paint, because OnPaint draws nothing while m_Image is null and
        /// reads its text from dv at index.
        /// </summary>
        public void LoadImage(string imageFilename, int width, int height, int rowIndex, DataView view)
        {
            
            try
            {
                 // The view and row are stored before anything here can throw, so later paints
                 // read this row's text even if the image steps below fail.
                 dv= view;
                 index = rowIndex;
                
                Image img;
                System.IO.Stream stream = null;
                // The row's c_Id value names the per-item folder that holds its thumbnail.
                string newId = dv[rowIndex][Convert.ToInt32(_dc["c_Id"])].ToString();

                string thumbnailLoc = "";
                // Main-library thumbnails sit under CS\Thumbnails\<id>, secondary ones under
                // CS\TS\<currentLibName>\<id>, where currentLibName is whatever a selection dialog
                // such as SelectGroup last stored in Variables.
                if (Variables.isSecondaryLib == false)
                {
                    thumbnailLoc = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Thumbnails\\" + newId + "\\Thumbnail150.png";
                }
                else 
                {
                    thumbnailLoc = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\TS\\" + Variables.currentLibName + "\\" + newId + "\\Thumbnail150.png";
                }
                string location = getAbsoluteRelativePath((string)dv[rowIndex][Convert.ToInt32(_dc["Location"])], FamilyExporter.Variables.centralFileStorePath);
                string status = (string)dv[rowIndex][Convert.ToInt32(_dc["Status"])];

                // A missing file falls back to the embedded placeholder image, so each row still
                // gets a picture.
                if (File.Exists(thumbnailLoc) == false)
                {
                    Assembly assem = Assembly.GetExecutingAssembly();
                    stream = assem.GetManifestResourceStream("GaldeLio.Images.ThumbMissingSmall.png");
                    // A Bitmap built from a stream needs that stream to stay open for the bitmap's
                    // lifetime, so the stream is disposed only after img below.
                    img = new Bitmap(stream);
                }
                else
                {
                    // A Bitmap loaded from a path keeps the file locked until it is disposed,
                    // which happens once the scaled copy is drawn.
                    img = new Bitmap(thumbnailLoc);
                }

                m_ImageLocation = thumbnailLoc;
                int iWidth = img.Width;
                int iHeight = img.Height;
                int iMaxArea = width;
                int iWinArea = height;

                double xRatio = (double)iMaxArea / (double)iWidth;
                double yRatio = (double)iWinArea / (double)iHeight;
                // Taking the smaller ratio fits the whole image inside width by height and keeps
                // its aspect ratio: a 300x200 image in a 150x150 box gives xRatio 0.5 and yRatio
                // 0.75, so ratio 0.5 and a 150x100 result. A ratio above 1 enlarges a small image.
                double ratio = (xRatio <= yRatio) ? xRatio : yRatio;
                // The int casts truncate, so a scaled side can come out one pixel short of the
                // box.
                iWidth = (int)(iWidth * ratio);
                iHeight = (int)(iHeight * ratio);

                m_Image = new Bitmap(iWidth, iHeight);
                // Tag carries the row index along with the bitmap.
                m_Image.Tag = rowIndex;

                Graphics g = Graphics.FromImage(m_Image);
                // Selects the highest-quality resampling GDI+ offers for the resize.
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, 0, 0, iWidth, iHeight);

                g.Dispose();

                img.Dispose();
                if (stream != null)
                {
                    stream.Dispose();
                }

            }
            catch (Exception ex) {

                // Any failure, such as a missing column key or an unreadable image file, is shown
                // in a message box with its stack trace instead of reaching the caller.
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }


        /// <summary>
        /// Paints the whole card from m_Image and row index of dv on every call, creating fresh
        /// fonts, brushes and bitmaps each time.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                if (g == null)
                    return;

                if (m_Image == null)
                    return;
                // The box is sized from m_Image padded to 20 pixels wider and 70 shorter, then
                // fitted into the control's area made 2 pixels wider and 8 shorter.
                int iWidth = m_Image.Width + 20;
                int iHeight = m_Image.Height - 70;
                int iMaxArea = this.Width + 2;
                int iWinArea = this.Height - 8;

                double xRatio = (double)iMaxArea / (double)iWidth;
                double yRatio = (double)iWinArea / (double)iHeight;
                // Example: a 130x130 m_Image gives 150x60; a 298x130 control gives an area of
                // 300x122, so the ratios are 2.0 and about 2.03, ratio is 2, and the box becomes
                // 300x120.
                double ratio = (xRatio <= yRatio) ? xRatio : yRatio;
                iWidth = (int)(iWidth * ratio);
                iHeight = (int)(iHeight * ratio);

                // Centres the box in the area with a 4-pixel offset; for the example above, x = 4
                // + (300 - 300) / 2 = 4 and y = 4 + (122 - 120) / 2 = 5.
                int x = 4 + (iMaxArea - iWidth) / 2;
                int y = 4 + (iWinArea - iHeight) / 2;

                Bitmap tempImg = new Bitmap(m_Image);
                int iHeight2 = tempImg.Height;
                int iWidth2 = tempImg.Width;
                SolidBrush brush;
                string status = (string)dv[index][Convert.ToInt32(_dc["Status"])];
                // Only a Status of exactly "Awaiting Approval" gives a light gray background;
                // every other value gives white.
                if(status == "Awaiting Approval")
                {
                    brush = new SolidBrush(Color.LightGray);
                }
                else
                {
                    brush = new SolidBrush(Color.White);
                }
                Rectangle rectangle = new Rectangle(x, y, iWidth, iHeight);
                e.Graphics.FillRectangle(brush, rectangle);
                g.DrawRectangle(Pens.Gray, rectangle);
                // The thumbnail goes at the fixed point (20, 10), squeezed to 10 pixels narrower
                // and 20 shorter than its own size whatever the box's scale: a 130x130 image lands
                // in a 120x110 rectangle.
                g.DrawImage(tempImg, new Rectangle(20, 10, iWidth2 - 10, iHeight2 - 20), new Rectangle(0, 0, tempImg.Width, tempImg.Height), GraphicsUnit.Pixel);
                if (m_IsThumbnail == true)
                {
                    //Apply a shadow
                    for (int i = 0; i < 3; i++)
                    {
                        // Each pass draws one row of the bottom shadow and one column of the right
                        // shadow, both shifted 3 pixels from the box corner; three passes give a
                        // band 3 pixels thick.
                        g.DrawLine(Pens.DarkGray, new Point(x + 3, y + iHeight + 1 + i), new Point(x + iWidth + 3, y + iHeight + 1 + i));
                        g.DrawLine(Pens.DarkGray, new Point(x + iWidth + 1 + i, y + 3), new Point(x + iWidth + 1 + i, y + iHeight + 3));

                    }
                }
                Font myFontThin = new Font("Arial", 11, FontStyle.Italic, GraphicsUnit.Pixel);
                Font myFontThick = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
                Color imageColor = System.Drawing.Color.Black;

                //Draw title
                Point p1 = new Point(iWidth - 175, iHeight - 98);
                // Labels are placed 175 pixels and values 105 pixels left of iWidth, with rows
                // every 20 pixels from iHeight - 98: for a 300x120 box, labels at x 125, values at
                // x 195, rows at y 22, 42, 62, 82 and 102.
                Point p2 = new Point(iWidth - 105, iHeight - 98);
                SolidBrush b1 = new SolidBrush(imageColor);
                StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Center;
                // drawFormat2, which every DrawString below uses, anchors each string's top-left
                // corner at its point.
                StringFormat drawFormat2 = new StringFormat();
                drawFormat2.Alignment = StringAlignment.Near;
                drawFormat2.LineAlignment = StringAlignment.Near;

                // The Rating column holds the manifest resource name of a rating image. Older
                // prefixes are rewritten in order, first to the middle one and then to this
                // assembly's, so both old forms resolve: "RevitFactory.ExtractImage.Images.x.png"
                // becomes "GaldeLio.Images.x.png".
                String imageMap = (String)dv[index][Convert.ToInt32(_dc["Rating"])];
                imageMap = imageMap.Replace("RevitFactory.ExtractImage.Images", "CalroNor.Ltd.Images");
                imageMap = imageMap.Replace("CalroNor.Ltd.Images", "GaldeLio.Images");

                Assembly assem = Assembly.GetExecutingAssembly();
                // GetManifestResourceStream returns null for a name that is not embedded, and new
                // Bitmap then throws, which ends this paint in the catch below.
                System.IO.Stream ratingStream = assem.GetManifestResourceStream(imageMap);

                Bitmap imageFinished = new Bitmap(ratingStream);

                //Draw Family text
                string title1 = (String)dv[index][Convert.ToInt32(_dc["Name"])];
                // Values longer than 16 characters keep their first 16 and gain "..", so a
                // 20-character name shows as 18 characters; the category, version and download
                // values follow the same rule.
                if (title1.Length > 16)
                {
                    //get the left most characters;
                    title1 = title1.Substring(0, 16);
                    title1 = title1 + "..";
                }
                g.DrawString("Family:", myFontThick, b1, p1, drawFormat2);
                g.DrawString(title1, myFontThin, b1, p2, drawFormat2);

                //Draw Category text
                string title2 = (String)dv[index][Convert.ToInt32(_dc["Category"])];
                if (title2.Length > 16)
                {
                    //get the left most characters;
                    title2 = title2.Substring(0, 16);
                    title2 = title2 + "..";
                }
                p1 = new Point(iWidth - 175, iHeight - 78);
                p2 = new Point(iWidth - 105, iHeight - 78);
                g.DrawString("Category:", myFontThick, b1, p1, drawFormat2);
                g.DrawString(title2, myFontThin, b1, p2, drawFormat2);

                //Draw Version text
                string title3 = (String)dv[index][Convert.ToInt32(_dc["Version"])];
                if (title3.Length > 16)
                {
                    //get the left most characters;
                    title3 = title3.Substring(0, 16);
                    title3 = title3 + "..";
                }
                p1 = new Point(iWidth - 175, iHeight - 58);
                p2 = new Point(iWidth - 105, iHeight - 58);
                g.DrawString("Version:", myFontThick, b1, p1, drawFormat2);
                g.DrawString(title3, myFontThin, b1, p2, drawFormat2);

                //Draw Downloads text
                string title4;
                //check to see if downloads hashTabled has the current downloads in.
                string newId = dv[index][Convert.ToInt32(_dc["c_Id"])].ToString();
                // Downloads held in downloadsHash under this c_Id are added to the row's Downloads
                // value, so 3 in the table and 10 in the row show as 13; both must parse as
                // integers or the paint stops in the catch.
                if(FamilyExporter.Variables.downloadsHash.ContainsKey(newId))
                {
                    title4 = (int.Parse(FamilyExporter.Variables.downloadsHash[newId].ToString()) + int.Parse(dv[index][Convert.ToInt32(_dc["Downloads"])].ToString())).ToString();
                }
                else
                {
                   
                    title4 = dv[index][Convert.ToInt32(_dc["Downloads"])].ToString();
                }
                if (title4.Length > 16)
                {
                    //get the left most characters;
                    title4 = title4.Substring(0, 16);
                    title4 = title4 + "..";
                }
                p1 = new Point(iWidth - 175, iHeight - 38);
                p2 = new Point(iWidth - 105, iHeight - 38);
                g.DrawString("Downloads:", myFontThick, b1, p1, drawFormat2);
                g.DrawString(title4, myFontThin, b1, p2, drawFormat2);

                //Draw Rating text and rating Image                             
                p1 = new Point(iWidth - 175, iHeight - 18);
                g.DrawString("Rating:", myFontThick, b1, p1, drawFormat2);
                // The rating bitmap is drawn at its own pixel size on the Rating row, in the value
                // column.
                g.DrawImage(imageFinished, (iWidth - 105), (iHeight - 18));

                    if (m_IsActive)
                        {
                            // The active card gets a white outline on the box edge and a 2-pixel
                            // blue frame 2 pixels outside it.
                            g.DrawRectangle(Pens.White, x, y, iWidth, iHeight);
                            using (Pen frame = new Pen(Color.Blue, 2))
                            {
                                g.DrawRectangle(frame, x - 2, y - 2, iWidth + 4, iHeight + 4);
                            }
                        }
                        if (tempImg != null)
                        {
                            tempImg.Dispose();
                        }
                        if (imageFinished != null)
                        {
                            imageFinished.Dispose();
                        }
                        if (ratingStream != null)
                        {
                            ratingStream.Dispose();
                        }
                        brush.Dispose();
                        b1.Dispose();
                        myFontThin.Dispose();
                        myFontThick.Dispose();
                        drawFormat.Dispose();
                        drawFormat2.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception ends this paint and is shown with its stack trace and message.
                MessageBox.Show(ex.StackTrace + ex.Message);
            }
        }

        private void OnResize(Object sender, EventArgs e)
        {
            // Invalidate the control to ensure it's repainted correctly.
            Invalidate();
        }

        /// <summary>
        /// Rebuilds a stored relative location against fileStoreLocation: the text is split at each
        /// match of any character followed by "..\", and the piece between the first and second
        /// match is appended to fileStoreLocation.
        /// </summary>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            string abLocation = centralLibLocation;

            try
            {
                String[] split = System.Text.RegularExpressions.Regex.Split(centralLibLocation, ".\\.\\.\\\\");

                // For "C:\Lib\..\Data\a.rfa" the match is "\..\", giving fileStoreLocation +
                // "Data\a.rfa"; with no match split has one element, split[1] throws, and the
                // catch returns the input unchanged.
                abLocation = split[1];
                abLocation = fileStoreLocation + abLocation;
                return abLocation;
            }
            catch (System.Exception ex)
            {
                return abLocation;
            }

            
        }
    }
}
