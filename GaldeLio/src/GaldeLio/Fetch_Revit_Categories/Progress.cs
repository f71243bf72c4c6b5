using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace GaldeLio.Fetch_Revit_Categories
{
    /// <summary>
    /// "Extract Family Info": each library family without a category is opened, its category is stored in the library,
    /// and its part atom (.xml) and type catalogue (.txt), which the search reads, are written beside it.
    /// </summary>
    public class Progress : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label lblProgress;
        private ProgressBar progressBar1;

        public Progress(UIApplication app, string revitLibXml)
        {
            InitializeComponent();
            DataSet ds = new DataSet();
            ds.ReadXml(revitLibXml);
            DataRow[] rows = ds.Tables[0].Select("f_Category IS NULL OR f_Category = ''");
            progressBar1.Maximum = rows.Length;
            Show();
            string errors = "";
            foreach (DataRow row in rows)
            {
                lblProgress.Text = row["f_Name"] + " (" + (progressBar1.Value + 1) + "/" + rows.Length + ")";
                lblProgress.Update();
                string rfa = row["f_Location"].ToString();
                try
                {
                    Document fd = app.Application.OpenDocumentFile(rfa);
                    row["f_Category"] = fd.OwnerFamily.FamilyCategory.Name;
                    fd.Close(false);
                    string xml = Path.ChangeExtension(rfa, ".xml");
                    app.Application.ExtractPartAtomFromFamilyFile(rfa, xml);
                    WriteTypeCatalogue(xml, Path.ChangeExtension(rfa, ".txt"));
                }
                catch (Exception ex)
                {
                    errors += "Could not read the family " + rfa + ": " + ex.Message + "\n";
                }
                progressBar1.Value++;
                progressBar1.Update();
            }
            ds.WriteXml(revitLibXml);
            if (errors.Length > 0)
            {
                MessageBox.Show(errors, "Errors!");
            }
            Close();
        }

        // A Revit type catalogue: a header of parameter names (name##OTHER##), then each type's name and values.
        private static void WriteTypeCatalogue(string partAtom, string txtFile)
        {
            XNamespace atom = "http://www.w3.org/2005/Atom", a = "urn:schemas-autodesk-com:partatom";
            var parts = XElement.Load(partAtom).Descendants(a + "part").ToList();
            var names = parts.SelectMany(p => p.Elements()).Select(e => e.Name).Where(n => n != atom + "title").Distinct().ToList();
            using (StreamWriter w = new StreamWriter(txtFile))
            {
                w.WriteLine(string.Concat(names.Select(n => "," + XmlConvert.DecodeName(n.LocalName) + "##OTHER##")));
                foreach (XElement p in parts)
                {
                    w.WriteLine((string)p.Element(atom + "title") + string.Concat(names.Select(n => "," + (string)p.Element(n))));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(281, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Reading the category and types of your unassigned families...";
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(12, 38);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(0, 13);
            this.lblProgress.TabIndex = 1;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(15, 60);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(357, 23);
            this.progressBar1.TabIndex = 2;
            // 
            // Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 101);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Extract Family Info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
