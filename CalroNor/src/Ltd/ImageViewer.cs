/*
 * Renders one library item as a card in a thumbnail grid: a loader builds a scaled bitmap into
 * m_Image, and OnPaint draws it with a caption, a rating image and an optional frame. LoadImage
 * picks a cached or shell thumbnail for a DataGridView row, while LoadAttachmentImage works from a
 * file path alone; both fit the source into the requested width and height. Both loaders set
 * index, and LoadImage also sets RowGrid, which OnPaint then reads through the _dc column map for
 * the row's Name and Rating cells. IsActive and ImageSizeChanged trigger a repaint, and exceptions
 * during painting are caught, so an unreadable cell leaves part of the card undrawn instead of
 * raising an error.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using Ionic.Zip;
using System.Security.Cryptography;
using System.Management;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using Microsoft.WindowsAPICodePack.Shell;
using System.Text.RegularExpressions;
using System.Linq;
using CalroNor.Ltd;

namespace CalroNor.Ltd
{
    public class ImageViewer : UserControl
    {
        private Image m_Image;
        private string m_ImageLocation;
        /// <summary>
        /// Grid that OnPaint reads the caption and rating from. Only LoadImage sets it, so after
        /// LoadAttachmentImage it is null or a grid left from an earlier LoadImage call; when it is
        /// null the Name read fails and OnPaint falls back to the file name from filePath.
        /// </summary>
        public DataGridView RowGrid;
        public string filePath;
        public int index;
        private bool m_IsThumbnail;
        private bool m_IsActive;
        /// <summary>
        /// Maps column keys such as c_Id, Location, Status, Name and Rating to cell indexes, each
        /// passed through Convert.ToInt32 before indexing Cells. A missing key yields null, which
        /// Convert.ToInt32 turns into 0, so a lookup on a missing key reads the first column rather
        /// than failing.
        /// </summary>
        Hashtable _dc = null;

        SetDataColumns s = new SetDataColumns();
        #region Constructors

        public ImageViewer()
        {
            m_IsThumbnail = false;
            m_IsActive = false;
            // The column map is fetched for each control before InitializeComponent runs, and
            // every cell lookup in the loaders and in OnPaint depends on it.
            _dc = s.returnDataColumns();
            InitializeComponent();
        }

        #endregion
        #region Properties

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        public string ImageLocation
        {
            get { return m_ImageLocation; }
            set { m_ImageLocation = value; }
        }

        /// <summary>
        /// The setter invalidates so that the blue selection frame appears or disappears at once;
        /// IsThumbnail has no such call, so its shadow changes only at the next paint.
        /// </summary>
        public bool IsActive
        {
            get { return m_IsActive; }
            set { 
                m_IsActive = value;
                this.Invalidate();
            }
        }


        public bool IsThumbnail
        {
            get { return m_IsThumbnail; }
            set { m_IsThumbnail = value; }
        }

        #endregion
        #region Events

        /// <summary>
        /// Keeps the control square: the single Size value becomes both width and height, and the
        /// repaint refits the card to the new bounds.
        /// </summary>
        public void ImageSizeChanged(
            object sender,
            ThumbnailImageEventArgs e)
        {
            this.Width = e.Size;
            this.Height = e.Size;

            this.Invalidate();
        } // ImageSizeChanged

        #endregion // Events
        /// <summary>
        /// Resolves a relative library path against a file store. When Variables.isCentral is false
        /// the input comes back unchanged. Otherwise the text is split wherever any character is
        /// followed by "..\", and only the piece after the first match is appended to
        /// fileStoreLocation: "C:\Lib\..\Files\a.png" with store "D:\Store\" gives
        /// "D:\Store\Files\a.png".
        /// </summary>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            if (!Variables.isCentral)
                return centralLibLocation;
            string verLocation = "";
            try
            {
                string[] splitt = Regex.Split(centralLibLocation, @".\.\.\\");
                verLocation = splitt[1];
                verLocation = fileStoreLocation + verLocation;
                return verLocation;
            }
            catch (Exception e)
            {
                // With no match the split yields a single element, so splitt[1] throws and an
                // empty string is returned, because verLocation was never reassigned.
                return verLocation;
            }
        }

        /// <summary>
        /// Builds m_Image from a file path without consulting the grid. A missing file gets the
        /// embedded placeholder, and an existing one gets its shell thumbnail resized to 96×96
        /// first. The image is tagged with the file name, whereas LoadImage tags it with the row
        /// index.
        /// </summary>
        public void LoadAttachmentImage(
    string imageFilename,
    int width,
    int height,int rowIndex)
        {
            index = rowIndex;
            filePath = imageFilename;
            Image bm;
            String verName = "";
            if (!File.Exists(imageFilename))
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                var stream = assembly.GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissingSmall.png");
                bm = new Bitmap(stream);
            }
            else
            {
                ShellFile so = ShellFile.FromFilePath(imageFilename);
                Bitmap bmp = so.Thumbnail.Bitmap;
                so.Dispose();
                System.Drawing.Size thumbSize = new System.Drawing.Size(96,96);
                // The using disposes the shell bitmap once the 96×96 copy exists, so from here on
                // bmp refers only to the copy.
                using (Bitmap shellBmp = bmp) bmp = new Bitmap(shellBmp, thumbSize);
                bm=bmp;
            }
            m_ImageLocation = imageFilename;
            int bm_width = bm.Width;
            int bm_height = bm.Height;
            int max_width = width;
            int max_height = height;
            double w_ratio = (double)max_width / (double)bm_width;
            double h_ratio = (double)max_height / (double)bm_height;

            // The smaller ratio keeps the aspect ratio while fitting both limits. An 80×40 source
            // with width 160 and height 120 gives ratios 2.0 and 3.0, so it becomes 160×80. Width
            // and height must be positive, because a zero ratio asks for a zero-size Bitmap, which
            // its constructor rejects.
            double ratio = (w_ratio <= h_ratio) ? w_ratio : h_ratio;
            bm_width = (int)(bm_width * ratio);
            bm_height = (int)(bm_height * ratio);

            m_Image = new Bitmap(bm_width, bm_height);
            m_Image.Tag = imageFilename;
            Graphics gr = Graphics.FromImage(m_Image);
                gr.InterpolationMode =  System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gr.DrawImage(bm, 0, 0, bm_width, bm_height);
                gr.Dispose();
                bm.Dispose();
        }

        /// <summary>
        /// Builds m_Image for a grid row. It reads the row's c_Id and Location cells and picks a
        /// Thumbnail150.png cache path under LocalApplicationData\CS. That path depends on the
        /// current library and on whether the location marks a rejected item. It then loads the
        /// final source as the comment below describes and fits it to width × height in the same
        /// way as LoadAttachmentImage.
        /// </summary>
        public void LoadImage(
            string imageFilename,
            int width,
            int height,
            int rowIndex,DataGridView dg)
        {
            RowGrid = dg;
            index = rowIndex;
            Image bm = null;
            // The c_Id, Location and Status cells must hold non-null values, since ToString is
            // called on Value directly; a null cell throws NullReferenceException out of this
            // method.
            String itemId = RowGrid.Rows[rowIndex].Cells[Convert.ToInt32(_dc["c_Id"])].Value.ToString();
            string newLocation = "";
            string newLocationAbs = "";
            String location                 = RowGrid.Rows[rowIndex].Cells[Convert.ToInt32(_dc["Location"])].Value.ToString();
            // Any library name other than these two literals takes the secondary-library branch,
            // whose cache folders include that name, e.g. CS\TS\<name>\<id>.
            if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
            {
                // A location containing "From Rejected" is read directly by the shell, and its
                // thumbnail is written into the rejected cache so that the File.Exists check below
                // finds it. File.Create needs the <id> folder to exist already; otherwise
                // DirectoryNotFoundException leaves the method.
                if (location.Contains("From Rejected"))
                {
                    newLocationAbs = location;
                    ShellFile so = ShellFile.FromFilePath(location);
                    bm = so.Thumbnail.Bitmap;
                    newLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\From Rejected-" + Variables.currentLibName + "-\\" + itemId + "\\Thumbnail150.png";
                    using (FileStream fs = File.Create(newLocation)) bm.Save(fs, System.Drawing.Imaging.ImageFormat.Png); // by stream: GDI+ under Mono takes no backslash paths
                }
                else
                {
                    newLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\TS\\" + Variables.currentLibName + "\\" + itemId + "\\Thumbnail150.png";
                    // The Location cell is resolved against the Data folder beside the secondary
                    // library file from Variables.secondaryLibLocation; what is finally shown
                    // depends only on the cache path newLocation.
                    newLocationAbs = getAbsoluteRelativePath(RowGrid.Rows[rowIndex].Cells[Convert.ToInt32(_dc["Location"])].Value.ToString(), Path.GetDirectoryName(Variables.secondaryLibLocation[Variables.currentLibName].ToString()) + "\\Data\\");
                }
            }
            else
            {
                if (location.Contains("From Rejected"))
                {
                    newLocationAbs = location;
                    newLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\From Rejected\\" + itemId + "\\Thumbnail150.png";
                    ShellFile so = ShellFile.FromFilePath(location);
                    bm = so.Thumbnail.Bitmap;
                    using (FileStream fs = File.Create(newLocation)) bm.Save(fs, System.Drawing.Imaging.ImageFormat.Png); // by stream: GDI+ under Mono takes no backslash paths
                }
                else
                {
                    newLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Thumbnails\\" + itemId + "\\Thumbnail150.png";
                    // Resolved against Variables.centralFileStorePath; outside central mode
                    // getAbsoluteRelativePath returns the cell text unchanged.
                    newLocationAbs = getAbsoluteRelativePath(RowGrid.Rows[rowIndex].Cells[Convert.ToInt32(_dc["Location"])].Value.ToString(), Variables.centralFileStorePath);
                    location = newLocationAbs;
                    ShellFile so = ShellFile.FromFilePath(location);
                    bm = so.Thumbnail.Bitmap;
                }
            }
            string cstatus = RowGrid.Rows[rowIndex].Cells[Convert.ToInt32(_dc["Status"])].Value.ToString();
            // The final source is chosen here, and a shell thumbnail read above is released. A
            // c_Id of "0" reads the shell thumbnail of imageFilename. Otherwise the cached
            // Thumbnail150.png is used, or the embedded placeholder when that file does not exist.
            if (bm != null)
            {
                bm.Dispose();
            }
            if (itemId == "0")
            {
                ShellFile so = ShellFile.FromFilePath(imageFilename);
                bm = so.Thumbnail.Bitmap;
            }
            else if (!File.Exists(newLocation))
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                var stream = assembly.GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissingSmall.png");
                bm = new Bitmap(stream);
            }
            else
            {
                bm = new Bitmap(new MemoryStream(File.ReadAllBytes(newLocation))); // by stream: GDI+ under Mono takes no backslash paths
            }
            // Records the cache path even when the placeholder or the id-0 shell thumbnail was
            // drawn.
            m_ImageLocation = newLocation;
            int bm_width  = bm.Width;
            int bm_height = bm.Height;
            int max_width = width;
            int max_height = height;
            double w_ratio = (double)max_width / (double)bm_width;
            double h_ratio = (double)max_height / (double)bm_height;

            double ratio = (w_ratio <= h_ratio) ? w_ratio : h_ratio;
            bm_width = (int)(bm_width * ratio);
            bm_height = (int)(bm_height * ratio);
           
            m_Image = new Bitmap(bm_width, bm_height);
            // The tag holds the row index as an int, while LoadAttachmentImage stores a file name
            // there, so readers of Tag must handle both.
            m_Image.Tag = rowIndex;
            Graphics gr = Graphics.FromImage(m_Image);
            gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            gr.DrawImage(bm, 0, 0, bm_width, bm_height);
            gr.Dispose();
            bm.Dispose();
        }

        /// <summary>
        /// Paints a white bordered card fitted and centred in the control, the thumbnail, an
        /// optional shadow, a blue caption, the rating image and the selection frame. It returns
        /// early without an image, and any exception ends the paint quietly, leaving whatever was
        /// already drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Draw background image first.
                Graphics gr = e.Graphics;

                if (gr == null) return;
                if (m_Image == null) return;
                int image_width = m_Image.Width;
                // Seventy extra pixels reserve room for the caption and rating, so the card is
                // fitted as if the image were that much taller.
                int image_height = m_Image.Height+70;
                int max_width = this.Width - 8;
                int max_height = this.Height - 8;

                double w_ratio = (double)max_width / (double)image_width;
                double h_ratio = (double)max_height / (double)image_height;

                // Fits the card inside a 4-pixel margin and centres it. In a 208×108 control with
                // an 80×30 image the card is 80×100, the ratios are 2.5 and 1.0, the scale stays
                // 1, and x = 4 + (200 − 80) / 2 = 64, y = 4.
                double ratio = (w_ratio <= h_ratio) ? w_ratio : h_ratio;
                image_width = (int)(image_width * ratio);
                image_height = (int)(image_height * ratio);

                int x = 4 + (max_width - image_width) / 2;
                int y = 4 + (max_height - image_height) / 2;
                Bitmap bmp = new Bitmap(m_Image);
                int mHeight = bmp.Height + 70;
                int mWidth = bmp.Width + 30;
                SolidBrush b = new SolidBrush(Color.White);
                Rectangle r = new Rectangle(x, y, image_width, image_height);
                e.Graphics.FillRectangle(b, r); ;

                gr.DrawRectangle(Pens.Gray, r);
                // The picture goes into a fixed box at (20, 14), 100 pixels wide and as tall as
                // the bitmap, using a source rectangle 30 pixels wider and 70 taller than the
                // bitmap; it does not follow the x and y used for the card.
                gr.DrawImage(bmp, new System.Drawing.Rectangle(20, 14, 100, bmp.Height), 0,0 , mWidth, mHeight, GraphicsUnit.Pixel);
                
                // Draw thumbnail borders.
                if (m_IsThumbnail)
                {
                    // Three one-pixel lines along the bottom and right edges, shifted by 3 pixels,
                    // form the thumbnail-mode shadow.
                    for (int i = 0; i < 3; i++)
                    {
                        gr.DrawLine(Pens.DarkGray, new Point(x + 3, y + image_height + 1 + i), new Point(x + image_width + 3, y + image_height + 1 + i));
                        gr.DrawLine(Pens.DarkGray, new Point(x + image_width + 1 + i, y + 3), new Point(x + image_width + 1 + i, y + image_height + 3));
                    }
                }
                
                Font rowFont = new Font("Arial", 11, FontStyle.Italic, GraphicsUnit.Pixel);
                Color rowColor = Color.Blue;
                // Caption points are measured from the control's origin using the fitted card
                // size, not from x and y; point1 and point3 coincide.
                Point point1 = new Point(image_width - 40, image_height - 50);
                Point point2 = new Point(image_width - 40, image_height - 55);
                Point point3 = new Point(image_width - 40, image_height - 50);
                Point point4 = new Point(image_width - 40, image_height - 40);
                Point point5 = new Point(image_width - 40, image_height - 30);
                Point point6 = new Point(image_width - 40, image_height - 20);
                SolidBrush drawBrush1 = new SolidBrush(rowColor);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                string ratingResource = "";
                try
                {
                    // The Rating cell holds a manifest resource name whose namespace prefix is
                    // rewritten to this assembly's Images namespace; a failed read leaves the name
                    // empty.
                    ratingResource = RowGrid.Rows[index].Cells[Convert.ToInt32(_dc["Rating"])].Value.ToString();
                    ratingResource = ratingResource.Replace("RevitFactory.ExtractImage.Images", "CalroNor.Ltd.Images");
                }
                catch
                {
                }
                Bitmap img = null;
                Stream resource = null;
                try
                {
                    var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    // An unknown name makes GetManifestResourceStream return null, the Bitmap
                    // constructor then throws, and img stays null.
                    resource = assembly.GetManifestResourceStream(ratingResource);
                    img = new Bitmap(resource);
                }
                catch
                {

                }
                try
                {
                    // The Name cell gives a one-line caption cut to 16 characters plus "..". If
                    // the cell cannot be read, for example with RowGrid null, the catch builds the
                    // caption from filePath instead.
                    string subname = RowGrid.Rows[index].Cells[Convert.ToInt32(_dc["Name"])].Value.ToString();
                    if (subname.Length > 16)
                    {
                        subname = subname.Substring(0, 16);
                        subname += "..";
                    }
                    gr.DrawString(subname, rowFont, drawBrush1, point1, format);
                }
                catch
                {
                    // Fallback caption: the folder text and backslashes are removed, leaving the
                    // file name, which is drawn as up to five 16-character lines. A 40-character
                    // name draws characters 0–15, 16–31 and 32–39, after which Substring(48)
                    // throws and the later lines are skipped; only the fifth line can get "..".
                    string rowname2 = filePath;
                    point2 = new Point(image_width - 40, image_height - 60);
                    string folder = Path.GetDirectoryName(filePath);
                    rowname2 = rowname2.Replace(folder, "");
                    rowname2 = rowname2.Replace(@"\", "");
                    string subname = rowname2;
                    if (rowname2.Length > 16)
                    {
                        rowname2 = rowname2.Substring(0, 16);
                    }
                    gr.DrawString(rowname2, rowFont, drawBrush1, point2, format);
                    string subname2;
                    try
                    {
                        subname2 = subname.Substring(16);
                        if (subname2.Length > 16)
                        {
                            subname2 = subname2.Substring(0, 16);
                        }
                        gr.DrawString(subname2, rowFont, drawBrush1, point3, format);
                    }
                    catch
                    {

                    }
                    string subname3;
                    try
                    {
                        subname3 = subname.Substring(32);
                        if (subname3.Length > 16)
                        {
                            subname3 = subname3.Substring(0, 16);
                        }
                        gr.DrawString(subname3, rowFont, drawBrush1, point4, format);
                    }
                    catch
                    {

                    }
                    string subname4;
                    try
                    {
                        subname4 = subname.Substring(48);
                        if (subname4.Length > 16)
                        {
                            subname4 = subname4.Substring(0, 16);
                        }
                        gr.DrawString(subname4, rowFont, drawBrush1, point5, format);
                    }
                    catch
                    {

                    }
                    try
                    {
                        string subname5 = subname.Substring(64);
                        if (subname5.Length > 16)
                        {
                            subname5 = subname5.Substring(0, 16);
                            subname5 += "..";
                        }
                        gr.DrawString(subname5, rowFont, drawBrush1, point6, format);
                    }
                    catch
                    {

                    }
                }
                try
                {
                    // A null img makes DrawImage throw, which is caught, so a missing rating
                    // leaves its area blank.
                    gr.DrawImage(img, image_width - 85, image_height - 35);
                }
                catch
                {
                }
                // border
                if (m_IsActive)
                {
                    // The active frame is a white outline on the card edge plus a 2-pixel blue
                    // rectangle 2 pixels outside it.
                    gr.DrawRectangle(Pens.White, x, y, image_width, image_height);
                    using (Pen frame = new Pen(Color.Blue, 2)) gr.DrawRectangle(frame, x - 2, y - 2, image_width + 4, image_height + 4);
                }
                // bmp, img, the resource stream and the brushes are created on every paint and
                // released here.
                b.Dispose();
                drawBrush1.Dispose();
                if(bmp !=null)
                {
                    bmp.Dispose();
                }
                if (img != null)
                {
                    img.Dispose();
                }
                if (resource != null)
                {
                    resource.Dispose();
                }
               
            }
            catch
            {
            }
        }// OnPaint

        private void OnResize(object sender, EventArgs e)
        {
            // Redraw whenever the control is resized.
            this.Invalidate();
        } // OnResize

        private Bitmap _bitmapFromSource(System.Windows.Media.Imaging.BitmapSource bitmapsource)
        {
            Bitmap bitmap;

            using (var outStream = new MemoryStream())
            {
                System.Windows.Media.Imaging.BitmapEncoder enc = new System.Windows.Media.Imaging.BmpBitmapEncoder();
                enc.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                bitmap = new Bitmap(outStream);
            }
            return bitmap;
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "ImageViewer";
            this.Size = new System.Drawing.Size(227, 210);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
    }
}
