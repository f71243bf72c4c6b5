/*
 * Shows a 0 to 5 star rating for the selected rows of a grid and lets the user change it. The
 * constructor reads each selected row's rating cell, which holds an image resource name, and
 * checks the matching one of six checkboxes. The CheckedChanged handlers keep at most one box
 * checked. Ok writes the chosen resource name back into every selected row and sets DialogResult
 * to OK; Close sets Cancel. Both the constructor and Ok find the rating column through the
 * "Rating" entry of the shared hashtable.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;


namespace CalroNor.Ltd
{
    public partial class ChangeRating : Form
    {

        DataGridView _dg;
        /// <summary>
        /// Maps column names to column indexes. Only the "Rating" key is read, and its value is
        /// converted with Convert.ToInt32.
        /// </summary>
        Hashtable dc;


        public ChangeRating(System.Windows.Forms.DataGridView dg, Hashtable _dc, System.Drawing.Point ratingLocation)
        {
            _dg = dg;
          
            dc = _dc;

            // The designer sets StartPosition to Manual, so this offset is kept; for example,
            // (100, 200) places the form at (205, 355).
            this.Location = new Point(ratingLocation.X + 105, ratingLocation.Y + 155);
            // Must run before the loop, since the checkboxes and their CheckedChanged wiring are
            // created here.
            InitializeComponent();

            String rate;

            //setting checkbox true and false depending on current rating
            foreach (System.Windows.Forms.DataGridViewRow row in dg.SelectedRows)
            {
                // A null cell value makes ToString throw here.
                rate = row.Cells[Convert.ToInt32(_dc["Rating"])].Value.ToString();
                // Rewrites the other namespace prefix so the case labels match;
                // "ZalnoVex.ExtractImage.Images.3stars.png" becomes
                // "CalroNor.Ltd.Images.3stars.png" and checks ck3.
                rate = rate.Replace("ZalnoVex.ExtractImage.Images", "CalroNor.Ltd.Images");

                // With several selected rows, each check clears the earlier one through the
                // handlers, so the last row's rating is the one shown.
                switch (rate)
                {

                    case "CalroNor.Ltd.Images.0stars.png":
                        ck0.Checked = true;
                        break;

                    case "CalroNor.Ltd.Images.1stars.png":
                        ck1.Checked = true;
                        break;

                    case "CalroNor.Ltd.Images.2stars.png":
                        ck2.Checked = true;
                        break;

                    case "CalroNor.Ltd.Images.3stars.png":
                        ck3.Checked = true;
                        break;
                    case "CalroNor.Ltd.Images.4stars.png":
                        ck4.Checked = true;
                        break;
                    case "CalroNor.Ltd.Images.5stars.png":
                        ck5.Checked = true;
                        break;
                    // Any unrecognised value, including an empty string, is shown as zero stars.
                    default:
                        ck0.Checked = true;
                        break;
                }

            }

        }
        /// <summary>
        /// Checking one box clears the other five. The handlers those five fire do nothing, because
        /// their own box is now unchecked.
        /// </summary>
        private void chk0_CheckedChanged(object sender, EventArgs e)
        {
            if (ck0.Checked)
            {
                ck1.Checked = false;
                ck2.Checked = false;
                ck3.Checked = false;
                ck4.Checked = false;
                ck5.Checked = false;
            }

        }

        private void ck1_CheckedChanged(object sender, EventArgs e)
        {
            if (ck1.Checked)
            {
                ck0.Checked = false;
                ck2.Checked = false;
                ck3.Checked = false;
                ck4.Checked = false;
                ck5.Checked = false;
            }


        }

        private void ck2_CheckedChanged(object sender, EventArgs e)
        {
            if (ck2.Checked)
            {
                ck1.Checked = false;
                ck0.Checked = false;
                ck3.Checked = false;
                ck4.Checked = false;
                ck5.Checked = false;
            }


        }

        private void ck3_CheckedChanged(object sender, EventArgs e)
        {
            if (ck3.Checked)
            {
                ck1.Checked = false;
                ck2.Checked = false;
                ck0.Checked = false;
                ck4.Checked = false;
                ck5.Checked = false;
            }

        }

        private void ck4_CheckedChanged(object sender, EventArgs e)
        {
            if (ck4.Checked == true)
            {
                ck1.Checked = false;
                ck0.Checked = false;
                ck3.Checked = false;
                ck2.Checked = false;
                ck5.Checked = false;
            }

        }

        private void ck5_CheckedChanged(object sender, EventArgs e)
        {
            if (ck5.Checked)
            {
                ck1.Checked = false;
                ck0.Checked = false;
                ck3.Checked = false;
                ck4.Checked = false;
                ck2.Checked = false;
            }


        }

        /// <summary>
        /// Applies the one checked box to every selected row. If no box is checked, no cell is
        /// changed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.DataGridViewRow row in _dg.SelectedRows)
            {
                if (ck0.Checked == true)
                {
                    row.Cells[Convert.ToInt32(dc["Rating"])].Value = "CalroNor.Ltd.Images.0stars.png";
                }

                else if (ck1.Checked == true)
                {
                    row.Cells[Convert.ToInt32(dc["Rating"])].Value = "CalroNor.Ltd.Images.1stars.png";
                }

                else if (ck2.Checked == true)
                {
                    row.Cells[Convert.ToInt32(dc["Rating"])].Value = "CalroNor.Ltd.Images.2stars.png";
                }

                else if (ck3.Checked == true)
                {
                    row.Cells[Convert.ToInt32(dc["Rating"])].Value = "CalroNor.Ltd.Images.3stars.png";
                }

                else if (ck4.Checked == true)
                {
                    row.Cells[Convert.ToInt32(dc["Rating"])].Value = "CalroNor.Ltd.Images.4stars.png";
                }

                else if (ck5.Checked == true)
                {
                    row.Cells[Convert.ToInt32(dc["Rating"])].Value = "CalroNor.Ltd.Images.5stars.png";
                }


                // Set inside the loop, so OK is given only when at least one row is selected; with
                // no selection the form keeps its result.
                DialogResult = DialogResult.OK;

            }
        }


        private void button2_Click(object sender, EventArgs e)
        {
            // Leaves every rating cell unchanged.
            DialogResult = DialogResult.Cancel;
        }


    }
}

namespace CalroNor.Ltd
{
    partial class ChangeRating
    {
        private System.Windows.Forms.CheckBox ck0;
        private System.Windows.Forms.CheckBox ck1;
        private System.Windows.Forms.CheckBox ck2;
        private System.Windows.Forms.CheckBox ck3;
        private System.Windows.Forms.CheckBox ck4;
        private System.Windows.Forms.CheckBox ck5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
