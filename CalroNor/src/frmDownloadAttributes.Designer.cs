using System;
using System.Windows.Forms;
using CalroNor.Widgets;
using CalroNor.Platform;
using CalroNor.Ltd.Properties;

namespace CalroNor
{
    partial class frmDownloadAttributes
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.btyes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.groupPanel2 = new CalroNor.Widgets.GroupPanel();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(25, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(204, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Do you want to download the attributes file?";
            // 
            // btyes
            // 
            this.btyes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btyes.BackColor = System.Drawing.Color.Transparent;
            this.btyes.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Button_Cancel_Active_91x23;
            this.btyes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btyes.ForeColor = System.Drawing.Color.White;
            this.btyes.Location = new System.Drawing.Point(31, 163);
            this.btyes.Name = "btyes";
            this.btyes.Size = new System.Drawing.Size(103, 32);
            this.btyes.TabIndex = 4;
            this.btyes.Text = "Yes";
            this.btyes.UseVisualStyleBackColor = false;
            this.btyes.Click += new System.EventHandler(this.btyes_Click);
            // 
            // btnNo
            // 
            this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNo.BackColor = System.Drawing.Color.White;
            this.btnNo.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Button_Cancel_91x23;
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNo.ForeColor = System.Drawing.Color.White;
            this.btnNo.Location = new System.Drawing.Point(31, 205);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(103, 32);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "No";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // groupPanel2
            // 
            this.groupPanel2.BackColor = System.Drawing.Color.Transparent;
            this.groupPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanel2.HeaderImage = global::CalroNor.Ltd.Properties.Resources.DownloadSelected;
            this.groupPanel2.HeaderImageSize = new System.Drawing.Size(84, 84);
            this.groupPanel2.HeaderText = "Download Attributes File";
            this.groupPanel2.Location = new System.Drawing.Point(0, 0);
            this.groupPanel2.Name = "groupPanel2";
            this.groupPanel2.Size = new System.Drawing.Size(389, 251);
            this.groupPanel2.TabIndex = 5;
            // 
            // frmDownloadAttributes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(389, 251);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btyes);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.groupPanel2);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmDownloadAttributes";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download Attributes File";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btyes;
        private System.Windows.Forms.Button btnNo;
        private GroupPanel groupPanel2;
    }
}
