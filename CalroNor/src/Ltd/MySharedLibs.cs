using CalroNor.Ltd;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    public partial class MySharedLibs : Form
    {
        /// <summary>
        /// Adds a bold name label and a location label per shared library, with a flow break after
        /// each location. Hashtable order is undefined, so list order is too.
        /// </summary>
        public MySharedLibs()
        {
            InitializeComponent();
            foreach (DictionaryEntry entry in Variables.secondaryLibLocation)
            {
                Label n = new Label();
                n.AutoSize = true;
                Font theFont = new Font(n.Font, FontStyle.Bold);
                n.Font = theFont;
                Label l = new Label();
                l.AutoSize = true;
                n.Text = entry.Key.ToString() ;

                l.Text=entry.Value.ToString();
                
            flowLayoutPanel1.Controls.Add(n);
            flowLayoutPanel1.Controls.Add(l);
            flowLayoutPanel1.SetFlowBreak(l, true);
            }
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
        
    }
}
