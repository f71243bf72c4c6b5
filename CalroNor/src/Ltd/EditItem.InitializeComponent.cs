namespace CalroNor.Ltd
{
    partial class EditItem
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.ckBName = new System.Windows.Forms.CheckBox();
            this.txtBName = new System.Windows.Forms.TextBox();
            this.ckBCategory = new System.Windows.Forms.CheckBox();
            this.cbCat = new System.Windows.Forms.ComboBox();
            this.ckBVersion = new System.Windows.Forms.CheckBox();
            this.txtBVersion = new System.Windows.Forms.TextBox();
            this.ckBKeywords = new System.Windows.Forms.CheckBox();
            this.txtBKeywords = new System.Windows.Forms.TextBox();
            this.chkAddTags = new System.Windows.Forms.CheckBox();
            this.chkReplaceTags = new System.Windows.Forms.CheckBox();
            this.ckBDescription = new System.Windows.Forms.CheckBox();
            this.txtBDescription = new System.Windows.Forms.TextBox();
            this.ckBDocType = new System.Windows.Forms.CheckBox();
            this.txtBDocType = new System.Windows.Forms.TextBox();
            this.ckBSector = new System.Windows.Forms.CheckBox();
            this.txtBSector = new System.Windows.Forms.TextBox();
            this.ckBSize = new System.Windows.Forms.CheckBox();
            this.txtBSize = new System.Windows.Forms.TextBox();
            this.ckBDownloads = new System.Windows.Forms.CheckBox();
            this.txtBDownloads = new System.Windows.Forms.TextBox();
            this.ckBRating = new System.Windows.Forms.CheckBox();
            this.pbRating = new System.Windows.Forms.PictureBox();
            this.ckBThumbnail = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCheckout = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.chkcustom1 = new System.Windows.Forms.CheckBox();
            this.txtcustom1 = new System.Windows.Forms.TextBox();
            this.chkCustom2 = new System.Windows.Forms.CheckBox();
            this.txtCustom2 = new System.Windows.Forms.TextBox();
            this.chkCustom3 = new System.Windows.Forms.CheckBox();
            this.txtCustom3 = new System.Windows.Forms.TextBox();
            this.button11 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnViewTypeCat = new System.Windows.Forms.Button();
            this.btnTypeCatalog = new System.Windows.Forms.Button();
            this.btnAddTypeCat = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkStatus = new System.Windows.Forms.CheckBox();
            this.cbStatus = new System.Windows.Forms.ComboBox();
            this.chkAuthor = new System.Windows.Forms.CheckBox();
            this.txtAuthor = new System.Windows.Forms.TextBox();
            this.chkLastUpdatedBy = new System.Windows.Forms.CheckBox();
            this.txtLastUpdatedBy = new System.Windows.Forms.TextBox();
            this.chkModified = new System.Windows.Forms.CheckBox();
            this.txtModifiedDate = new System.Windows.Forms.TextBox();
            this.chkComments = new System.Windows.Forms.CheckBox();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnUploadAttachment = new System.Windows.Forms.Button();
            this.btnDeleteAttachment = new System.Windows.Forms.Button();
            this.btnDownloadAttachment = new System.Windows.Forms.Button();
            this.bwDrawPictureBox = new System.ComponentModel.BackgroundWorker();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRating)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(6, 6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(628, 530);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Click += new System.EventHandler(this.tabControl1_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ckBName);
            this.tabPage1.Controls.Add(this.txtBName);
            this.tabPage1.Controls.Add(this.ckBCategory);
            this.tabPage1.Controls.Add(this.cbCat);
            this.tabPage1.Controls.Add(this.ckBVersion);
            this.tabPage1.Controls.Add(this.txtBVersion);
            this.tabPage1.Controls.Add(this.ckBKeywords);
            this.tabPage1.Controls.Add(this.txtBKeywords);
            this.tabPage1.Controls.Add(this.chkAddTags);
            this.tabPage1.Controls.Add(this.chkReplaceTags);
            this.tabPage1.Controls.Add(this.ckBDescription);
            this.tabPage1.Controls.Add(this.txtBDescription);
            this.tabPage1.Controls.Add(this.ckBDocType);
            this.tabPage1.Controls.Add(this.txtBDocType);
            this.tabPage1.Controls.Add(this.ckBSector);
            this.tabPage1.Controls.Add(this.txtBSector);
            this.tabPage1.Controls.Add(this.ckBSize);
            this.tabPage1.Controls.Add(this.txtBSize);
            this.tabPage1.Controls.Add(this.ckBDownloads);
            this.tabPage1.Controls.Add(this.txtBDownloads);
            this.tabPage1.Controls.Add(this.ckBRating);
            this.tabPage1.Controls.Add(this.pbRating);
            this.tabPage1.Controls.Add(this.ckBThumbnail);
            this.tabPage1.Controls.Add(this.pictureBox1);
            this.tabPage1.Controls.Add(this.btnCheckout);
            this.tabPage1.Controls.Add(this.button7);
            this.tabPage1.Controls.Add(this.button8);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.button2);
            this.tabPage1.Controls.Add(this.button3);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Details";
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.chkcustom1);
            this.tabPage4.Controls.Add(this.txtcustom1);
            this.tabPage4.Controls.Add(this.chkCustom2);
            this.tabPage4.Controls.Add(this.txtCustom2);
            this.tabPage4.Controls.Add(this.chkCustom3);
            this.tabPage4.Controls.Add(this.txtCustom3);
            this.tabPage4.Controls.Add(this.button11);
            this.tabPage4.Controls.Add(this.button10);
            this.tabPage4.Controls.Add(this.button9);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Custom Fields";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.cbType);
            this.tabPage3.Controls.Add(this.dataGridView1);
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.groupBox1);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Type Parameters";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.chkStatus);
            this.tabPage2.Controls.Add(this.cbStatus);
            this.tabPage2.Controls.Add(this.chkAuthor);
            this.tabPage2.Controls.Add(this.txtAuthor);
            this.tabPage2.Controls.Add(this.chkLastUpdatedBy);
            this.tabPage2.Controls.Add(this.txtLastUpdatedBy);
            this.tabPage2.Controls.Add(this.chkModified);
            this.tabPage2.Controls.Add(this.txtModifiedDate);
            this.tabPage2.Controls.Add(this.chkComments);
            this.tabPage2.Controls.Add(this.txtComments);
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.button4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.TabIndex = 3;
            this.tabPage2.Text = "Moderation";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.flowLayoutPanel1);
            this.tabPage5.Controls.Add(this.btnUploadAttachment);
            this.tabPage5.Controls.Add(this.btnDeleteAttachment);
            this.tabPage5.Controls.Add(this.btnDownloadAttachment);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Attachments";
            // 
            // ckBName
            // 
            this.ckBName.Location = new System.Drawing.Point(10, 14);
            this.ckBName.Name = "ckBName";
            this.ckBName.Size = new System.Drawing.Size(105, 20);
            this.ckBName.TabIndex = 0;
            this.ckBName.Text = "Name";
            // 
            // txtBName
            // 
            this.txtBName.Location = new System.Drawing.Point(120, 12);
            this.txtBName.Name = "txtBName";
            this.txtBName.Size = new System.Drawing.Size(270, 20);
            this.txtBName.TabIndex = 1;
            this.txtBName.Click += new System.EventHandler(this.txtBName_Click);
            this.txtBName.TextChanged += new System.EventHandler(this.txtBName_TextChanged);
            // 
            // ckBCategory
            // 
            this.ckBCategory.Location = new System.Drawing.Point(10, 41);
            this.ckBCategory.Name = "ckBCategory";
            this.ckBCategory.Size = new System.Drawing.Size(105, 20);
            this.ckBCategory.TabIndex = 2;
            this.ckBCategory.Text = "Category";
            // 
            // cbCat
            // 
            this.cbCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCat.FormattingEnabled = true;
            this.cbCat.Location = new System.Drawing.Point(120, 40);
            this.cbCat.Name = "cbCat";
            this.cbCat.Size = new System.Drawing.Size(270, 21);
            this.cbCat.TabIndex = 3;
            this.cbCat.SelectedIndexChanged += new System.EventHandler(this.cbCat_SelectedIndexChanged);
            this.cbCat.Click += new System.EventHandler(this.cbCat_Click);
            // 
            // ckBVersion
            // 
            this.ckBVersion.Location = new System.Drawing.Point(10, 68);
            this.ckBVersion.Name = "ckBVersion";
            this.ckBVersion.Size = new System.Drawing.Size(105, 20);
            this.ckBVersion.TabIndex = 4;
            this.ckBVersion.Text = "Version";
            // 
            // txtBVersion
            // 
            this.txtBVersion.Location = new System.Drawing.Point(120, 67);
            this.txtBVersion.Name = "txtBVersion";
            this.txtBVersion.Size = new System.Drawing.Size(270, 20);
            this.txtBVersion.TabIndex = 5;
            this.txtBVersion.Click += new System.EventHandler(this.txtBVersion_Click);
            this.txtBVersion.TextChanged += new System.EventHandler(this.txtBVersion_TextChanged);
            // 
            // ckBKeywords
            // 
            this.ckBKeywords.Location = new System.Drawing.Point(10, 95);
            this.ckBKeywords.Name = "ckBKeywords";
            this.ckBKeywords.Size = new System.Drawing.Size(105, 20);
            this.ckBKeywords.TabIndex = 6;
            this.ckBKeywords.Text = "Keywords";
            // 
            // txtBKeywords
            // 
            this.txtBKeywords.Location = new System.Drawing.Point(120, 94);
            this.txtBKeywords.Name = "txtBKeywords";
            this.txtBKeywords.Size = new System.Drawing.Size(270, 20);
            this.txtBKeywords.TabIndex = 7;
            this.txtBKeywords.Click += new System.EventHandler(this.txtBKeywords_Click);
            this.txtBKeywords.TextChanged += new System.EventHandler(this.txtBKeywords_TextChanged);
            // 
            // chkAddTags
            // 
            this.chkAddTags.Enabled = false;
            this.chkAddTags.Location = new System.Drawing.Point(120, 118);
            this.chkAddTags.Name = "chkAddTags";
            this.chkAddTags.Size = new System.Drawing.Size(90, 20);
            this.chkAddTags.TabIndex = 8;
            this.chkAddTags.Text = "Add Tags";
            this.chkAddTags.CheckedChanged += new System.EventHandler(this.chkAddTags_CheckedChanged);
            // 
            // chkReplaceTags
            // 
            this.chkReplaceTags.Enabled = false;
            this.chkReplaceTags.Location = new System.Drawing.Point(215, 118);
            this.chkReplaceTags.Name = "chkReplaceTags";
            this.chkReplaceTags.Size = new System.Drawing.Size(110, 20);
            this.chkReplaceTags.TabIndex = 9;
            this.chkReplaceTags.Text = "Replace Tags";
            this.chkReplaceTags.CheckedChanged += new System.EventHandler(this.chkReplaceTags_CheckedChanged);
            // 
            // ckBDescription
            // 
            this.ckBDescription.Location = new System.Drawing.Point(10, 145);
            this.ckBDescription.Name = "ckBDescription";
            this.ckBDescription.Size = new System.Drawing.Size(105, 20);
            this.ckBDescription.TabIndex = 10;
            this.ckBDescription.Text = "Description";
            // 
            // txtBDescription
            // 
            this.txtBDescription.Location = new System.Drawing.Point(120, 144);
            this.txtBDescription.Multiline = true;
            this.txtBDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBDescription.Name = "txtBDescription";
            this.txtBDescription.Size = new System.Drawing.Size(270, 70);
            this.txtBDescription.TabIndex = 11;
            this.txtBDescription.Click += new System.EventHandler(this.txtBDescription_Click);
            this.txtBDescription.TextChanged += new System.EventHandler(this.txtBDescription_TextChanged);
            // 
            // ckBDocType
            // 
            this.ckBDocType.Location = new System.Drawing.Point(10, 222);
            this.ckBDocType.Name = "ckBDocType";
            this.ckBDocType.Size = new System.Drawing.Size(105, 20);
            this.ckBDocType.TabIndex = 12;
            this.ckBDocType.Text = "Doc Type";
            // 
            // txtBDocType
            // 
            this.txtBDocType.Location = new System.Drawing.Point(120, 221);
            this.txtBDocType.Name = "txtBDocType";
            this.txtBDocType.Size = new System.Drawing.Size(270, 20);
            this.txtBDocType.TabIndex = 13;
            this.txtBDocType.Click += new System.EventHandler(this.txtBDocType_Click);
            this.txtBDocType.TextChanged += new System.EventHandler(this.txtBDocType_TextChanged);
            // 
            // ckBSector
            // 
            this.ckBSector.Location = new System.Drawing.Point(10, 249);
            this.ckBSector.Name = "ckBSector";
            this.ckBSector.Size = new System.Drawing.Size(105, 20);
            this.ckBSector.TabIndex = 14;
            this.ckBSector.Text = "Sector";
            // 
            // txtBSector
            // 
            this.txtBSector.Location = new System.Drawing.Point(120, 248);
            this.txtBSector.Name = "txtBSector";
            this.txtBSector.Size = new System.Drawing.Size(270, 20);
            this.txtBSector.TabIndex = 15;
            this.txtBSector.Click += new System.EventHandler(this.txtBSector_Click);
            this.txtBSector.TextChanged += new System.EventHandler(this.txtBSector_TextChanged);
            // 
            // ckBSize
            // 
            this.ckBSize.Location = new System.Drawing.Point(10, 276);
            this.ckBSize.Name = "ckBSize";
            this.ckBSize.Size = new System.Drawing.Size(105, 20);
            this.ckBSize.TabIndex = 16;
            this.ckBSize.Text = "File Size";
            // 
            // txtBSize
            // 
            this.txtBSize.Location = new System.Drawing.Point(120, 275);
            this.txtBSize.Name = "txtBSize";
            this.txtBSize.Size = new System.Drawing.Size(270, 20);
            this.txtBSize.TabIndex = 17;
            // 
            // ckBDownloads
            // 
            this.ckBDownloads.Location = new System.Drawing.Point(10, 303);
            this.ckBDownloads.Name = "ckBDownloads";
            this.ckBDownloads.Size = new System.Drawing.Size(105, 20);
            this.ckBDownloads.TabIndex = 18;
            this.ckBDownloads.Text = "Downloads";
            // 
            // txtBDownloads
            // 
            this.txtBDownloads.Location = new System.Drawing.Point(120, 302);
            this.txtBDownloads.Name = "txtBDownloads";
            this.txtBDownloads.Size = new System.Drawing.Size(270, 20);
            this.txtBDownloads.TabIndex = 19;
            this.txtBDownloads.Click += new System.EventHandler(this.txtBDownloads_Click);
            // 
            // ckBRating
            // 
            this.ckBRating.Location = new System.Drawing.Point(10, 330);
            this.ckBRating.Name = "ckBRating";
            this.ckBRating.Size = new System.Drawing.Size(105, 20);
            this.ckBRating.TabIndex = 20;
            this.ckBRating.Text = "Rating";
            // 
            // pbRating
            // 
            this.pbRating.Location = new System.Drawing.Point(120, 329);
            this.pbRating.Name = "pbRating";
            this.pbRating.Size = new System.Drawing.Size(100, 22);
            this.pbRating.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbRating.TabIndex = 21;
            this.pbRating.TabStop = false;
            this.pbRating.Click += new System.EventHandler(this.pbRating_Click);
            // 
            // ckBThumbnail
            // 
            this.ckBThumbnail.Location = new System.Drawing.Point(405, 14);
            this.ckBThumbnail.Name = "ckBThumbnail";
            this.ckBThumbnail.Size = new System.Drawing.Size(105, 20);
            this.ckBThumbnail.TabIndex = 22;
            this.ckBThumbnail.Text = "Preview";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(405, 38);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(200, 200);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // btnCheckout
            // 
            this.btnCheckout.Location = new System.Drawing.Point(405, 250);
            this.btnCheckout.Name = "btnCheckout";
            this.btnCheckout.Size = new System.Drawing.Size(200, 28);
            this.btnCheckout.TabIndex = 24;
            this.btnCheckout.Text = "Edit Listing";
            this.btnCheckout.Click += new System.EventHandler(this.button12_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(405, 286);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(200, 28);
            this.button7.TabIndex = 25;
            this.button7.Text = "Download";
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(405, 322);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(200, 28);
            this.button8.TabIndex = 26;
            this.button8.Text = "Upload New Version";
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(293, 462);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 27;
            this.button1.Text = "Save and Close";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(399, 462);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 28;
            this.button2.Text = "Save";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(505, 462);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 28);
            this.button3.TabIndex = 29;
            this.button3.Text = "Close";
            this.button3.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // chkcustom1
            // 
            this.chkcustom1.Location = new System.Drawing.Point(10, 14);
            this.chkcustom1.Name = "chkcustom1";
            this.chkcustom1.Size = new System.Drawing.Size(105, 20);
            this.chkcustom1.TabIndex = 0;
            this.chkcustom1.Text = "Custom 1";
            // 
            // txtcustom1
            // 
            this.txtcustom1.Location = new System.Drawing.Point(120, 12);
            this.txtcustom1.Name = "txtcustom1";
            this.txtcustom1.Size = new System.Drawing.Size(485, 20);
            this.txtcustom1.TabIndex = 1;
            this.txtcustom1.Click += new System.EventHandler(this.txtcustom1_Click);
            this.txtcustom1.TextChanged += new System.EventHandler(this.txtcustom1_TextChanged);
            // 
            // chkCustom2
            // 
            this.chkCustom2.Location = new System.Drawing.Point(10, 41);
            this.chkCustom2.Name = "chkCustom2";
            this.chkCustom2.Size = new System.Drawing.Size(105, 20);
            this.chkCustom2.TabIndex = 2;
            this.chkCustom2.Text = "Custom 2";
            // 
            // txtCustom2
            // 
            this.txtCustom2.Location = new System.Drawing.Point(120, 39);
            this.txtCustom2.Name = "txtCustom2";
            this.txtCustom2.Size = new System.Drawing.Size(485, 20);
            this.txtCustom2.TabIndex = 3;
            this.txtCustom2.Click += new System.EventHandler(this.txtCustom2_Click);
            this.txtCustom2.TextChanged += new System.EventHandler(this.txtCustom2_TextChanged);
            // 
            // chkCustom3
            // 
            this.chkCustom3.Location = new System.Drawing.Point(10, 68);
            this.chkCustom3.Name = "chkCustom3";
            this.chkCustom3.Size = new System.Drawing.Size(105, 20);
            this.chkCustom3.TabIndex = 4;
            this.chkCustom3.Text = "Custom 3";
            // 
            // txtCustom3
            // 
            this.txtCustom3.Location = new System.Drawing.Point(120, 66);
            this.txtCustom3.Name = "txtCustom3";
            this.txtCustom3.Size = new System.Drawing.Size(485, 20);
            this.txtCustom3.TabIndex = 5;
            this.txtCustom3.Click += new System.EventHandler(this.txtCustom3_Click);
            this.txtCustom3.TextChanged += new System.EventHandler(this.txtCustom3_TextChanged);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(293, 462);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(100, 28);
            this.button11.TabIndex = 6;
            this.button11.Text = "Save and Close";
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(399, 462);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(100, 28);
            this.button10.TabIndex = 7;
            this.button10.Text = "Save";
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(505, 462);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(100, 28);
            this.button9.TabIndex = 8;
            this.button9.Text = "Close";
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Type:";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(120, 12);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(300, 21);
            this.cbType.TabIndex = 1;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(10, 42);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(595, 340);
            this.dataGridView1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(10);
            this.label2.Size = new System.Drawing.Size(593, 338);
            this.label2.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(10, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(595, 340);
            this.panel1.TabIndex = 3;
            // 
            // btnViewTypeCat
            // 
            this.btnViewTypeCat.Location = new System.Drawing.Point(10, 22);
            this.btnViewTypeCat.Name = "btnViewTypeCat";
            this.btnViewTypeCat.Size = new System.Drawing.Size(120, 28);
            this.btnViewTypeCat.TabIndex = 0;
            this.btnViewTypeCat.Text = "View";
            this.btnViewTypeCat.Click += new System.EventHandler(this.button12_Click_1);
            // 
            // btnTypeCatalog
            // 
            this.btnTypeCatalog.Location = new System.Drawing.Point(136, 22);
            this.btnTypeCatalog.Name = "btnTypeCatalog";
            this.btnTypeCatalog.Size = new System.Drawing.Size(120, 28);
            this.btnTypeCatalog.TabIndex = 1;
            this.btnTypeCatalog.Text = "Edit";
            this.btnTypeCatalog.Click += new System.EventHandler(this.btnTypeCatalog_Click);
            // 
            // btnAddTypeCat
            // 
            this.btnAddTypeCat.Location = new System.Drawing.Point(262, 22);
            this.btnAddTypeCat.Name = "btnAddTypeCat";
            this.btnAddTypeCat.Size = new System.Drawing.Size(120, 28);
            this.btnAddTypeCat.TabIndex = 2;
            this.btnAddTypeCat.Text = "Add";
            this.btnAddTypeCat.Click += new System.EventHandler(this.btnAddTypeCat_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnViewTypeCat);
            this.groupBox1.Controls.Add(this.btnTypeCatalog);
            this.groupBox1.Controls.Add(this.btnAddTypeCat);
            this.groupBox1.Location = new System.Drawing.Point(10, 392);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(595, 60);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Type Catalogue";
            // 
            // chkStatus
            // 
            this.chkStatus.Location = new System.Drawing.Point(10, 14);
            this.chkStatus.Name = "chkStatus";
            this.chkStatus.Size = new System.Drawing.Size(105, 20);
            this.chkStatus.TabIndex = 0;
            this.chkStatus.Text = "Status";
            // 
            // cbStatus
            // 
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.FormattingEnabled = true;
            this.cbStatus.Items.AddRange(new object[] {
            "Awaiting Approval",
            "Approved",
            "Rejected"});
            this.cbStatus.Location = new System.Drawing.Point(120, 12);
            this.cbStatus.Name = "cbStatus";
            this.cbStatus.Size = new System.Drawing.Size(200, 21);
            this.cbStatus.TabIndex = 1;
            this.cbStatus.SelectedIndexChanged += new System.EventHandler(this.cbStatus_SelectedIndexChanged);
            this.cbStatus.Click += new System.EventHandler(this.cbStatus_Click);
            // 
            // chkAuthor
            // 
            this.chkAuthor.Location = new System.Drawing.Point(10, 41);
            this.chkAuthor.Name = "chkAuthor";
            this.chkAuthor.Size = new System.Drawing.Size(105, 20);
            this.chkAuthor.TabIndex = 2;
            this.chkAuthor.Text = "Author";
            // 
            // txtAuthor
            // 
            this.txtAuthor.Location = new System.Drawing.Point(120, 39);
            this.txtAuthor.Name = "txtAuthor";
            this.txtAuthor.ReadOnly = true;
            this.txtAuthor.Size = new System.Drawing.Size(270, 20);
            this.txtAuthor.TabIndex = 3;
            // 
            // chkLastUpdatedBy
            // 
            this.chkLastUpdatedBy.Location = new System.Drawing.Point(10, 68);
            this.chkLastUpdatedBy.Name = "chkLastUpdatedBy";
            this.chkLastUpdatedBy.Size = new System.Drawing.Size(105, 20);
            this.chkLastUpdatedBy.TabIndex = 4;
            this.chkLastUpdatedBy.Text = "Last Updated By";
            // 
            // txtLastUpdatedBy
            // 
            this.txtLastUpdatedBy.Location = new System.Drawing.Point(120, 66);
            this.txtLastUpdatedBy.Name = "txtLastUpdatedBy";
            this.txtLastUpdatedBy.ReadOnly = true;
            this.txtLastUpdatedBy.Size = new System.Drawing.Size(270, 20);
            this.txtLastUpdatedBy.TabIndex = 5;
            // 
            // chkModified
            // 
            this.chkModified.Location = new System.Drawing.Point(10, 95);
            this.chkModified.Name = "chkModified";
            this.chkModified.Size = new System.Drawing.Size(105, 20);
            this.chkModified.TabIndex = 6;
            this.chkModified.Text = "Modified";
            // 
            // txtModifiedDate
            // 
            this.txtModifiedDate.Location = new System.Drawing.Point(120, 93);
            this.txtModifiedDate.Name = "txtModifiedDate";
            this.txtModifiedDate.ReadOnly = true;
            this.txtModifiedDate.Size = new System.Drawing.Size(270, 20);
            this.txtModifiedDate.TabIndex = 7;
            // 
            // chkComments
            // 
            this.chkComments.Location = new System.Drawing.Point(10, 122);
            this.chkComments.Name = "chkComments";
            this.chkComments.Size = new System.Drawing.Size(105, 20);
            this.chkComments.TabIndex = 8;
            this.chkComments.Text = "Comments";
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(120, 120);
            this.txtComments.Multiline = true;
            this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(485, 150);
            this.txtComments.TabIndex = 9;
            this.txtComments.Click += new System.EventHandler(this.txtComments_Click);
            this.txtComments.TextChanged += new System.EventHandler(this.txtComments_TextChanged);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(293, 462);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(100, 28);
            this.button6.TabIndex = 10;
            this.button6.Text = "Save and Close";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(399, 462);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(100, 28);
            this.button5.TabIndex = 11;
            this.button5.Text = "Save";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(505, 462);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(100, 28);
            this.button4.TabIndex = 12;
            this.button4.Text = "Close";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(595, 444);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btnUploadAttachment
            // 
            this.btnUploadAttachment.Location = new System.Drawing.Point(293, 462);
            this.btnUploadAttachment.Name = "btnUploadAttachment";
            this.btnUploadAttachment.Size = new System.Drawing.Size(100, 28);
            this.btnUploadAttachment.TabIndex = 1;
            this.btnUploadAttachment.Text = "Upload";
            this.btnUploadAttachment.Click += new System.EventHandler(this.btnUploadAttachment_Click);
            // 
            // btnDeleteAttachment
            // 
            this.btnDeleteAttachment.Location = new System.Drawing.Point(399, 462);
            this.btnDeleteAttachment.Name = "btnDeleteAttachment";
            this.btnDeleteAttachment.Size = new System.Drawing.Size(100, 28);
            this.btnDeleteAttachment.TabIndex = 2;
            this.btnDeleteAttachment.Text = "Delete";
            this.btnDeleteAttachment.Click += new System.EventHandler(this.btnDeleteAttachment_Click);
            // 
            // btnDownloadAttachment
            // 
            this.btnDownloadAttachment.Location = new System.Drawing.Point(505, 462);
            this.btnDownloadAttachment.Name = "btnDownloadAttachment";
            this.btnDownloadAttachment.Size = new System.Drawing.Size(100, 28);
            this.btnDownloadAttachment.TabIndex = 3;
            this.btnDownloadAttachment.Text = "Download";
            this.btnDownloadAttachment.Click += new System.EventHandler(this.btnDownloadAttachment_Click);
            // 
            // bwDrawPictureBox
            // 
            this.bwDrawPictureBox.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwDrawPictureBox_DoWork);
            // 
            // EditItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 542);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditItem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Listing Details";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbRating)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
