/*
 * Yes/No dialog. Yes sets downloadAttributes true and downloadThumbnails false, then closes with
 * OK. No, or closing the window, leaves both false and the result Cancel.
 */
using System;
using System.Windows.Forms;
using CalroNor.Platform;
using CalroNor.Widgets;
using CalroNor.Ltd.Properties;

namespace CalroNor
{
    public partial class frmDownloadAttributes : System.Windows.Forms.Form
    {
        public bool downloadAttributes { get; set; }
        public bool downloadThumbnails { get; set; }

        public frmDownloadAttributes()
        {
            InitializeComponent();
            // Cancel is the default, so any close other than Yes reports Cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btyes_Click(object sender, EventArgs e)
        {
            downloadAttributes = true;
            downloadThumbnails = false;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
