using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using CalroNor.Platform;
using CalroNor.Widgets;
using CalroNor.Ltd.Properties;


namespace CalroNor
{
    public partial class frmThumbnailSize : System.Windows.Forms.Form
    {
        public bool downloadAttributes { get; set; }
        public bool downloadThumbnails { get; set; }

        public frmThumbnailSize()
        {
            InitializeComponent();
            // Larger is preselected, so pressing Ok without changing anything chooses large
            // thumbnails.
            rdoLarger.Checked = true;
            rdoLarger.Select();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Larger maps to downloadThumbnails and Smaller maps to downloadAttributes; callers
            // read downloadThumbnails as "large size".
            this.downloadThumbnails = this.rdoLarger.Checked;
            this.downloadAttributes = this.rdoSmaller.Checked;
            // This overrides the Cancel that the button's own DialogResult would otherwise
            // produce.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

    }
}
