namespace CalroNor.Ltd
{
    partial class ChangeRating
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeRating));
            this.ck1 = new System.Windows.Forms.CheckBox();
            this.ck0 = new System.Windows.Forms.CheckBox();
            this.ck2 = new System.Windows.Forms.CheckBox();
            this.ck3 = new System.Windows.Forms.CheckBox();
            this.ck4 = new System.Windows.Forms.CheckBox();
            this.ck5 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ck1
            // 
            this.ck1.AutoSize = true;
            this.ck1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ck1.Image = ((System.Drawing.Image)(resources.GetObject("ck1.Image")));
            this.ck1.Location = new System.Drawing.Point(12, 45);
            this.ck1.Name = "ck1";
            this.ck1.Size = new System.Drawing.Size(99, 16);
            this.ck1.TabIndex = 2;
            this.ck1.UseVisualStyleBackColor = true;
            this.ck1.CheckedChanged += new System.EventHandler(this.ck1_CheckedChanged);
            // 
            // ck0
            // 
            this.ck0.AutoSize = true;
            this.ck0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ck0.Image = ((System.Drawing.Image)(resources.GetObject("ck0.Image")));
            this.ck0.Location = new System.Drawing.Point(13, 13);
            this.ck0.Name = "ck0";
            this.ck0.Size = new System.Drawing.Size(99, 16);
            this.ck0.TabIndex = 1;
            this.ck0.UseVisualStyleBackColor = true;
            this.ck0.CheckedChanged += new System.EventHandler(this.chk0_CheckedChanged);
            // 
            // ck2
            // 
            this.ck2.AutoSize = true;
            this.ck2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ck2.Image = ((System.Drawing.Image)(resources.GetObject("ck2.Image")));
            this.ck2.Location = new System.Drawing.Point(13, 77);
            this.ck2.Name = "ck2";
            this.ck2.Size = new System.Drawing.Size(99, 16);
            this.ck2.TabIndex = 3;
            this.ck2.UseVisualStyleBackColor = true;
            this.ck2.CheckedChanged += new System.EventHandler(this.ck2_CheckedChanged);
            // 
            // ck3
            // 
            this.ck3.AutoSize = true;
            this.ck3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ck3.Image = ((System.Drawing.Image)(resources.GetObject("ck3.Image")));
            this.ck3.Location = new System.Drawing.Point(13, 109);
            this.ck3.Name = "ck3";
            this.ck3.Size = new System.Drawing.Size(99, 16);
            this.ck3.TabIndex = 4;
            this.ck3.UseVisualStyleBackColor = true;
            this.ck3.CheckedChanged += new System.EventHandler(this.ck3_CheckedChanged);
            // 
            // ck4
            // 
            this.ck4.AutoSize = true;
            this.ck4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ck4.Image = ((System.Drawing.Image)(resources.GetObject("ck4.Image")));
            this.ck4.Location = new System.Drawing.Point(13, 141);
            this.ck4.Name = "ck4";
            this.ck4.Size = new System.Drawing.Size(99, 16);
            this.ck4.TabIndex = 5;
            this.ck4.UseVisualStyleBackColor = true;
            this.ck4.CheckedChanged += new System.EventHandler(this.ck4_CheckedChanged);
            // 
            // ck5
            // 
            this.ck5.AutoSize = true;
            this.ck5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ck5.Image = ((System.Drawing.Image)(resources.GetObject("ck5.Image")));
            this.ck5.Location = new System.Drawing.Point(13, 173);
            this.ck5.Name = "ck5";
            this.ck5.Size = new System.Drawing.Size(99, 16);
            this.ck5.TabIndex = 6;
            this.ck5.UseVisualStyleBackColor = true;
            this.ck5.CheckedChanged += new System.EventHandler(this.ck5_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 195);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(56, 21);
            this.button1.TabIndex = 7;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(74, 195);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(56, 21);
            this.button2.TabIndex = 8;
            this.button2.Text = "Close";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ChangeRating
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(151, 228);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ck5);
            this.Controls.Add(this.ck4);
            this.Controls.Add(this.ck3);
            this.Controls.Add(this.ck2);
            this.Controls.Add(this.ck1);
            this.Controls.Add(this.ck0);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChangeRating";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Ratings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
