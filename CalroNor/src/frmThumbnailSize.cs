/*
 * Asks for the thumbnail size with Larger preselected. Ok copies the radio states into the two
 * flags and closes with OK, while Cancel leaves both flags false and the result Cancel.
 */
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
        public bool smallThumbnails { get; set; }
        public bool largeThumbnails { get; set; }

        public frmThumbnailSize()
        {
            InitializeComponent();
            rdoLarger.Checked = true;
            rdoLarger.Select();
            // Preset so that closing without Ok reports Cancel, and get_thumbnail then sees
            // largeThumbnails as false.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Larger maps to largeThumbnails and Smaller maps to smallThumbnails.
            this.largeThumbnails = this.rdoLarger.Checked;
            this.smallThumbnails = this.rdoSmaller.Checked;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

    }
}
