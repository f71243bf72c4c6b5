// Stand-in for Microsoft.WindowsAPICodePack.Shell (Windows API Code Pack): ShellFile and its shell
// thumbnail, drawn here from the file itself: an image scaled, the preview picture stored inside
// a compound file, else a plain file icon.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using OpenMcdf;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile : IDisposable
    {
        private readonly string path;
        private ShellThumbnail thumbnail;

        private ShellFile(string path) { this.path = path; }

        public static ShellFile FromFilePath(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("File not found", path);
            return new ShellFile(path);
        }

        public ShellThumbnail Thumbnail => thumbnail ?? (thumbnail = new ShellThumbnail(path));

        /// <summary>
        /// Dispose here only drops the cached thumbnail, since no native shell object is held,
        /// whereas the Code Pack releases its shell item.
        /// </summary>
        public void Dispose() => thumbnail = null;
    }

    public class ShellThumbnail
    {
        private const int Size = 256;
        private static readonly byte[] CompoundSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
        private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        private readonly string path;

        internal ShellThumbnail(string path) { this.path = path; }

        public Bitmap Bitmap
        {
            get
            {
                using (Image picture = IsCompoundFile() ? StoredPreview() : FilePicture())
                    return picture != null ? Scaled(picture) : FileIcon();
            }
        }

        private bool IsCompoundFile()
        {
            var head = new byte[8];
            using (FileStream fs = File.OpenRead(path))
                return fs.Read(head, 0, 8) == 8 && IndexOf(head, CompoundSignature) == 0;
        }

        private Image StoredPreview()
        {
            using (RootStorage root = RootStorage.OpenRead(path))
            {
                if (!root.TryOpenStream("RevitPreview4.0", out CfbStream stream)) return null;
                var data = new MemoryStream();
                using (stream) stream.CopyTo(data);
                int start = IndexOf(data.GetBuffer(), PngSignature);
                return start < 0 ? null : Image.FromStream(new MemoryStream(data.GetBuffer(), start, (int)data.Length - start));
            }
        }

        private Image FilePicture()
        {
            try
            {
                using (FileStream fs = File.OpenRead(path))
                using (Image picture = Image.FromStream(fs))
                    return new Bitmap(picture);
            }
            catch (ArgumentException) { return null; }
            catch (OutOfMemoryException) { return null; }
        }

        private static Bitmap Scaled(Image picture)
        {
            double scale = Math.Min(1.0, (double)Size / Math.Max(picture.Width, picture.Height));
            var bitmap = new Bitmap(Math.Max(1, (int)(picture.Width * scale)), Math.Max(1, (int)(picture.Height * scale)));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(picture, 0, 0, bitmap.Width, bitmap.Height);
            }
            return bitmap;
        }

        private static Bitmap FileIcon()
        {
            var bitmap = new Bitmap(Size, Size);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Point[] page = { new Point(56, 16), new Point(160, 16), new Point(200, 56), new Point(200, 240), new Point(56, 240) };
                g.FillPolygon(Brushes.White, page);
                g.DrawPolygon(Pens.Gray, page);
                g.DrawLines(Pens.Gray, new[] { new Point(160, 16), new Point(160, 56), new Point(200, 56) });
            }
            return bitmap;
        }

        private static int IndexOf(byte[] data, byte[] pattern)
        {
            for (int i = 0; i + pattern.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }
    }
}
