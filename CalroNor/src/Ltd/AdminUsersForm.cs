/*
 * Shows one company's administrators, fetched as a DataSet from a web service, as labels whose
 * address opens a mail message. The constructor first calls the service through the system proxy
 * for the given URL, using default credentials. On any failure it retries once without a proxy. If
 * no "User" rows can be read, a message box reports it.
 */
using CalroNor.Ltd.net.melnoto.www1;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
  public class AdminUsersForm : Form
  {
    private FlowLayoutPanel flowLayoutPanel1;
    private Button button1;
    public string csUser = "YOUR_SERVICE_USER";
    public string csPassword = "YOUR_SERVICE_PASSWORD";
    private string webSUrl = "";
    private IContainer components = null;

    public AdminUsersForm(string company, string webServiceUrl)
    {
      this.webSUrl = webServiceUrl;
      this.InitializeComponent();
      this.Text = "CalroNor Administrators for " + company;
      DataSet dataSet = new DataSet();
      // Turns off the 100-Continue handshake for every later request in the process, not only this
      // one.
      System.Net.ServicePointManager.Expect100Continue = false;
      try
      {
        System.Net.IWebProxy defaultWebProxy = System.Net.WebRequest.DefaultWebProxy;
        // The URL is used here only to pick the proxy the system would use for it.
        Uri proxy = defaultWebProxy.GetProxy(new Uri(this.webSUrl));
        System.Net.WebProxy webProxy = new System.Net.WebProxy(proxy);
        webProxy.Credentials = CredentialCache.DefaultCredentials;
        SecureWebService secureWebService = new SecureWebService();
        secureWebService.Proxy = webProxy;
        dataSet = secureWebService.GetAdmins(this.csUser, this.csPassword, company);
      }
      catch (System.Exception)
      {
        try
        {
          SecureWebService secureWebService = new SecureWebService();
          dataSet = secureWebService.GetAdmins(this.csUser, this.csPassword, company);
        }
        catch
        {
        }
      }
      try
      {
        StringBuilder stringBuilder = new StringBuilder();
        // If both calls failed, dataSet has no "User" table, so reading Rows throws and the catch
        // below shows the message.
        foreach (DataRow row in dataSet.Tables["User"].Rows)
        {
          LinkLabel linkLabel = new LinkLabel();
          linkLabel.AutoSize = true;
          string emailAddress = row[0].ToString();
          string text = row[1].ToString() + " " + row[2].ToString();
          linkLabel.Links.Add(text.Length + 1, emailAddress.Length, emailAddress);
          linkLabel.Text = text + " " + emailAddress;
          linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
          // Each label ends its own row in the panel.
          this.flowLayoutPanel1.SetFlowBreak(linkLabel, true);
          this.flowLayoutPanel1.Controls.Add(linkLabel);
        }
      }
      catch
      {
        System.Windows.Forms.MessageBox.Show("Could not find any admin users!", "CalroNor Administrators for " + company, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }

    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Process.Start("mailto:" + e.Link.LinkData.ToString());
    }

    private void button1_Click(object sender, EventArgs e) => this.Close();

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.flowLayoutPanel1 = new FlowLayoutPanel();
      this.button1 = new Button();
      this.SuspendLayout();
      this.flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.Location = new Point(12, 12);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new Size(383, 13);
      this.flowLayoutPanel1.TabIndex = 0;
      this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.button1.Location = new Point(12, 45);
      this.button1.Name = "button1";
      this.button1.Size = new Size(75, 23);
      this.button1.TabIndex = 1;
      this.button1.Text = "Close";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new EventHandler(this.button1_Click);
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSize = true;
      this.ClientSize = new Size(407, 75);
      this.ControlBox = false;
      this.Controls.Add((Control) this.button1);
      this.Controls.Add((Control) this.flowLayoutPanel1);
      this.Name = nameof (AdminUsersForm);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
