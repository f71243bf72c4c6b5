using GaldeLio.FamilyExporter;

namespace CalroNor.Ltd
{
    partial class AdvancedSearch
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSearch));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbParameterType = new System.Windows.Forms.ComboBox();
            this.txtBParameterType = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBkeywords = new System.Windows.Forms.TextBox();
            this.txtBParameterName = new System.Windows.Forms.TextBox();
            this.cbParameterName = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBParameterValue = new System.Windows.Forms.TextBox();
            this.cbParameterValue = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtBFileName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbFileName = new System.Windows.Forms.ComboBox();
            this.cbKeywords = new System.Windows.Forms.ComboBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.chk2013 = new System.Windows.Forms.CheckBox();
            this.chk2012 = new System.Windows.Forms.CheckBox();
            this.chkUnknown = new System.Windows.Forms.CheckBox();
            this.chkIncludeTypeCat = new System.Windows.Forms.CheckBox();
            this.chkIncludeTypeParameters = new System.Windows.Forms.CheckBox();
            this.chk2014 = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbHost = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(41, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Filter By Category:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(168, 56);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(165, 21);
            this.comboBox1.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(41, 175);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Type Name:";
            // 
            // cbParameterType
            // 
            this.cbParameterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbParameterType.FormattingEnabled = true;
            this.cbParameterType.Items.AddRange(new object[] {
            "contains",
            "does not contain"});
            this.cbParameterType.Location = new System.Drawing.Point(373, 175);
            this.cbParameterType.Name = "cbParameterType";
            this.cbParameterType.Size = new System.Drawing.Size(121, 21);
            this.cbParameterType.TabIndex = 12;
            // 
            // txtBParameterType
            // 
            this.txtBParameterType.Location = new System.Drawing.Point(168, 176);
            this.txtBParameterType.Name = "txtBParameterType";
            this.txtBParameterType.Size = new System.Drawing.Size(165, 20);
            this.txtBParameterType.TabIndex = 11;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(42, 363);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 17;
            this.button1.Text = "Search";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(41, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Filter By Version:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(41, 134);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 51;
            this.label4.Text = "Keyword Filter:";
            // 
            // txtBkeywords
            // 
            this.txtBkeywords.Location = new System.Drawing.Point(168, 134);
            this.txtBkeywords.Name = "txtBkeywords";
            this.txtBkeywords.Size = new System.Drawing.Size(165, 20);
            this.txtBkeywords.TabIndex = 9;
            // 
            // txtBParameterName
            // 
            this.txtBParameterName.Location = new System.Drawing.Point(168, 218);
            this.txtBParameterName.Name = "txtBParameterName";
            this.txtBParameterName.Size = new System.Drawing.Size(165, 20);
            this.txtBParameterName.TabIndex = 13;
            // 
            // cbParameterName
            // 
            this.cbParameterName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbParameterName.FormattingEnabled = true;
            this.cbParameterName.Items.AddRange(new object[] {
            "contains",
            "does not contain"});
            this.cbParameterName.Location = new System.Drawing.Point(373, 216);
            this.cbParameterName.Name = "cbParameterName";
            this.cbParameterName.Size = new System.Drawing.Size(121, 21);
            this.cbParameterName.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(41, 216);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 53;
            this.label5.Text = "Parameter Name:";
            // 
            // txtBParameterValue
            // 
            this.txtBParameterValue.Location = new System.Drawing.Point(168, 260);
            this.txtBParameterValue.Name = "txtBParameterValue";
            this.txtBParameterValue.Size = new System.Drawing.Size(165, 20);
            this.txtBParameterValue.TabIndex = 15;
            // 
            // cbParameterValue
            // 
            this.cbParameterValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbParameterValue.FormattingEnabled = true;
            this.cbParameterValue.Items.AddRange(new object[] {
            "contains"});
            this.cbParameterValue.Location = new System.Drawing.Point(373, 260);
            this.cbParameterValue.Name = "cbParameterValue";
            this.cbParameterValue.Size = new System.Drawing.Size(121, 21);
            this.cbParameterValue.TabIndex = 16;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(41, 257);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 13);
            this.label6.TabIndex = 56;
            this.label6.Text = "Parameter Value:";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(393, 13);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(101, 23);
            this.button3.TabIndex = 5;
            this.button3.Text = "Reset Filters";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(433, 363);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(61, 23);
            this.button4.TabIndex = 19;
            this.button4.Text = "Close";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtBFileName
            // 
            this.txtBFileName.Location = new System.Drawing.Point(168, 95);
            this.txtBFileName.Name = "txtBFileName";
            this.txtBFileName.Size = new System.Drawing.Size(165, 20);
            this.txtBFileName.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(41, 95);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 13);
            this.label7.TabIndex = 61;
            this.label7.Text = "File Name:";
            // 
            // cbFileName
            // 
            this.cbFileName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFileName.FormattingEnabled = true;
            this.cbFileName.Items.AddRange(new object[] {
            "contains",
            "does not contain"});
            this.cbFileName.Location = new System.Drawing.Point(373, 95);
            this.cbFileName.Name = "cbFileName";
            this.cbFileName.Size = new System.Drawing.Size(121, 21);
            this.cbFileName.TabIndex = 8;
            // 
            // cbKeywords
            // 
            this.cbKeywords.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKeywords.FormattingEnabled = true;
            this.cbKeywords.Items.AddRange(new object[] {
            "contains",
            "does not contain"});
            this.cbKeywords.Location = new System.Drawing.Point(373, 134);
            this.cbKeywords.Name = "cbKeywords";
            this.cbKeywords.Size = new System.Drawing.Size(121, 21);
            this.cbKeywords.TabIndex = 10;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(168, 363);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(199, 23);
            this.progressBar1.TabIndex = 66;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(373, 363);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(54, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(165, 393);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 68;
            // 
            // chk2013
            // 
            this.chk2013.AutoSize = true;
            this.chk2013.BackColor = System.Drawing.Color.Transparent;
            this.chk2013.Checked = true;
            this.chk2013.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk2013.FlatAppearance.BorderSize = 0;
            this.chk2013.Image = ((System.Drawing.Image)(resources.GetObject("chk2013.Image")));
            this.chk2013.Location = new System.Drawing.Point(283, 18);
            this.chk2013.Name = "chk2013";
            this.chk2013.Padding = new System.Windows.Forms.Padding(2);
            this.chk2013.Size = new System.Drawing.Size(49, 18);
            this.chk2013.TabIndex = 4;
            this.chk2013.UseVisualStyleBackColor = false;
            // 
            // chk2012
            // 
            this.chk2012.AutoSize = true;
            this.chk2012.BackColor = System.Drawing.Color.Transparent;
            this.chk2012.Checked = true;
            this.chk2012.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk2012.FlatAppearance.BorderSize = 0;
            this.chk2012.Image = ((System.Drawing.Image)(resources.GetObject("chk2012.Image")));
            this.chk2012.Location = new System.Drawing.Point(230, 18);
            this.chk2012.Name = "chk2012";
            this.chk2012.Padding = new System.Windows.Forms.Padding(2);
            this.chk2012.Size = new System.Drawing.Size(49, 18);
            this.chk2012.TabIndex = 3;
            this.chk2012.UseVisualStyleBackColor = false;
            // 
            // chkUnknown
            // 
            this.chkUnknown.AutoSize = true;
            this.chkUnknown.BackColor = System.Drawing.Color.Transparent;
            this.chkUnknown.Checked = true;
            this.chkUnknown.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUnknown.FlatAppearance.BorderSize = 0;
            this.chkUnknown.Image = ((System.Drawing.Image)(resources.GetObject("chkUnknown.Image")));
            this.chkUnknown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkUnknown.Location = new System.Drawing.Point(168, 18);
            this.chkUnknown.Name = "chkUnknown";
            this.chkUnknown.Padding = new System.Windows.Forms.Padding(2);
            this.chkUnknown.Size = new System.Drawing.Size(58, 18);
            this.chkUnknown.TabIndex = 1;
            this.chkUnknown.UseVisualStyleBackColor = false;
            // 
            // chkIncludeTypeCat
            // 
            this.chkIncludeTypeCat.AutoSize = true;
            this.chkIncludeTypeCat.Checked = true;
            this.chkIncludeTypeCat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeTypeCat.Location = new System.Drawing.Point(44, 336);
            this.chkIncludeTypeCat.Name = "chkIncludeTypeCat";
            this.chkIncludeTypeCat.Size = new System.Drawing.Size(190, 17);
            this.chkIncludeTypeCat.TabIndex = 69;
            this.chkIncludeTypeCat.Text = "Include Type Catalogues in search";
            this.chkIncludeTypeCat.UseVisualStyleBackColor = true;
            this.chkIncludeTypeCat.CheckedChanged += new System.EventHandler(this.chkIncludeTypeCat_CheckedChanged);
            // 
            // chkIncludeTypeParameters
            // 
            this.chkIncludeTypeParameters.AutoSize = true;
            this.chkIncludeTypeParameters.Checked = true;
            this.chkIncludeTypeParameters.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeTypeParameters.Location = new System.Drawing.Point(237, 336);
            this.chkIncludeTypeParameters.Name = "chkIncludeTypeParameters";
            this.chkIncludeTypeParameters.Size = new System.Drawing.Size(190, 17);
            this.chkIncludeTypeParameters.TabIndex = 70;
            this.chkIncludeTypeParameters.Text = "Include Type Parameters in search";
            this.chkIncludeTypeParameters.UseVisualStyleBackColor = true;
            this.chkIncludeTypeParameters.CheckedChanged += new System.EventHandler(this.chkIncludeTypeParameters_CheckedChanged);
            // 
            // chk2014
            // 
            this.chk2014.AutoSize = true;
            this.chk2014.BackColor = System.Drawing.Color.Transparent;
            this.chk2014.Checked = true;
            this.chk2014.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk2014.FlatAppearance.BorderSize = 0;
            this.chk2014.Image = ((System.Drawing.Image)(resources.GetObject("chk2014.Image")));
            this.chk2014.Location = new System.Drawing.Point(336, 18);
            this.chk2014.Name = "chk2014";
            this.chk2014.Padding = new System.Windows.Forms.Padding(2);
            this.chk2014.Size = new System.Drawing.Size(49, 18);
            this.chk2014.TabIndex = 71;
            this.chk2014.UseVisualStyleBackColor = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(41, 294);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(32, 13);
            this.label8.TabIndex = 72;
            this.label8.Text = "Host:";
            // 
            // cbHost
            // 
            this.cbHost.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHost.FormattingEnabled = true;
            this.cbHost.Items.AddRange(new object[] {
            "Any",
            "Ceiling",
            "Face",
            "Floor",
            "Roof",
            "Wall"});
            this.cbHost.Location = new System.Drawing.Point(168, 298);
            this.cbHost.Name = "cbHost";
            this.cbHost.Size = new System.Drawing.Size(121, 21);
            this.cbHost.TabIndex = 73;
            // 
            // AdvancedSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 411);
            this.ControlBox = false;
            this.Controls.Add(this.cbHost);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.chk2014);
            this.Controls.Add(this.chkIncludeTypeParameters);
            this.Controls.Add(this.chkIncludeTypeCat);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.cbKeywords);
            this.Controls.Add(this.cbFileName);
            this.Controls.Add(this.txtBFileName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.txtBParameterValue);
            this.Controls.Add(this.cbParameterValue);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtBParameterName);
            this.Controls.Add(this.cbParameterName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtBkeywords);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chk2013);
            this.Controls.Add(this.chk2012);
            this.Controls.Add(this.chkUnknown);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtBParameterType);
            this.Controls.Add(this.cbParameterType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.MaximumSize = new System.Drawing.Size(532, 450);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 450);
            this.Name = "AdvancedSearch";
            this.ShowInTaskbar = false;
            this.Text = "Advanced Search";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbParameterType;
        private System.Windows.Forms.TextBox txtBParameterType;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chk2013;
        private System.Windows.Forms.CheckBox chk2012;
        private System.Windows.Forms.CheckBox chkUnknown;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtBkeywords;
        private System.Windows.Forms.TextBox txtBParameterName;
        private System.Windows.Forms.ComboBox cbParameterName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtBParameterValue;
        private System.Windows.Forms.ComboBox cbParameterValue;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ComboBox cbKeywords;
        private System.Windows.Forms.ComboBox cbFileName;
        private System.Windows.Forms.TextBox txtBFileName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.CheckBox chkIncludeTypeCat;
        private System.Windows.Forms.CheckBox chkIncludeTypeParameters;
        private System.Windows.Forms.CheckBox chk2014;
        private System.Windows.Forms.ComboBox cbHost;
        private System.Windows.Forms.Label label8;
    }
}
