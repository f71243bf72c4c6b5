/*
 * Shows the secondary libraries as a list. For each entry of Variables.secondaryLibLocation, the
 * constructor adds a bold label holding the key and a plain label holding the value. The Close
 * button closes the form.
 */
using CalroNor.Ltd;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    public partial class MySharedLibs : Form
    {
        public MySharedLibs()
        {
            InitializeComponent();
            foreach (DictionaryEntry entry in Variables.secondaryLibLocation)
            {
                Label nameLabel = new Label();
                nameLabel.AutoSize = true;
                nameLabel.Font = new Font(nameLabel.Font, FontStyle.Bold);
                Label locationLabel = new Label();
                locationLabel.AutoSize = true;
                nameLabel.Text = entry.Key.ToString() ;

                locationLabel.Text=entry.Value.ToString();
                
            flowLayoutPanel1.Controls.Add(nameLabel);
            flowLayoutPanel1.Controls.Add(locationLabel);
            // The flow break after each location label puts every name and location pair on its
            // own row of the panel.
            flowLayoutPanel1.SetFlowBreak(locationLabel, true);
            }
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
        
    }
}
