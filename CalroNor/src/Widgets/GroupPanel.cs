using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Widgets
{
    public class GroupPanel : Panel
    {
        private Image headerImage;
        private Size headerImageSize = new Size(32, 32);
        private string headerText = "";

        public Image HeaderImage
        {
            get { return headerImage; }
            set { headerImage = value; Invalidate(); }
        }

        public Size HeaderImageSize
        {
            get { return headerImageSize; }
            set { headerImageSize = value; Invalidate(); }
        }

        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 8;
            if (headerImage != null)
            {
                e.Graphics.DrawImage(headerImage, new Rectangle(Width - headerImageSize.Width - 8, 8, headerImageSize.Width, headerImageSize.Height));
            }
            using (Font font = new Font(Font.FontFamily, 12F, FontStyle.Bold))
                e.Graphics.DrawString(headerText, font, SystemBrushes.ControlText, x, 12);
            e.Graphics.DrawLine(SystemPens.ControlDark, 8, 40, Width - headerImageSize.Width - 16, 40);
        }
    }
}
