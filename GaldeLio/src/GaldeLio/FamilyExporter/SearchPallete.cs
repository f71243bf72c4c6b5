using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Autodesk.Revit.UI;
using CalroNor.Ltd;

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// The modeless library palette: the current library's (or group's) families as cards. It owns its
    /// ExternalEvent and handler: Revit work on the active card is posted through them, the palette dozes
    /// off meanwhile and the handler wakes it up (App.WakeFormUp).
    /// </summary>
    public partial class SearchPallete : Form
    {
        private ExternalEvent m_ExEvent;
        private RequestHandler m_Handler;
        private UIApplication m_uiapp;
        private DataSet dsCentralFamilies;
        private string mainLibraryPath;
        private ImageViewer m_ActiveImageViewer;
        public DataView dv;
        public ThumbnailController m_Controller = new ThumbnailController();

        private delegate void DelegateAddImage(string imageFilename, int rowIndex);
        private delegate void DelegateAddShowMore(int rowIndex);

        public SearchPallete(ExternalEvent exEvent, RequestHandler handler, UIApplication uiapp)
        {
            InitializeComponent();
            m_ExEvent = exEvent;
            m_Handler = handler;
            m_uiapp = uiapp;
            m_Controller.OnAdd += (s, e) => AddImage(e.ImageFilename, e.rowIndex);
            m_Controller.OnShowMore += (s, e) => ShowMore(e.rowIndex);
            UseMainLibrary();
            mainLibraryPath = Variables.centralFilePath;
        }

        private void SearchPallete_Load(object sender, EventArgs e)
        {
            ShowLibrary(null);
        }

        /// <summary>
        /// Points Variables at the main library: revitCLib.xml beside the central settings file the
        /// desktop program's settings name (f_c_ConfigLocation).
        /// </summary>
        internal static void UseMainLibrary()
        {
            XmlDocument settings = new XmlDocument();
            settings.Load(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitEnvSettings.xml");
            Variables.centralFilePath = Path.GetDirectoryName(settings.SelectSingleNode("/Settings_Table/f_c_ConfigLocation").InnerText) + "\\revitCLib.xml";
            Variables.centralFileStorePath = Path.GetDirectoryName(Variables.centralFilePath) + "\\Data\\";
            Variables.isSecondaryLib = false;
            Variables.currentLibName = "Main Library";
        }

        /// <summary>
        /// The library at Variables.centralFilePath; its default view is newest first, without the
        /// schema row and, for a group file, with the group's c_id rows only.
        /// </summary>
        internal static DataSet ReadLibrary(string groupFile)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(Variables.centralFilePath, XmlReadMode.InferTypedSchema);
            ds.Tables[0].DefaultView.Sort = "c_Id DESC";
            ds.Tables[0].DefaultView.RowFilter = "f_Id not in (273)" + (groupFile == null ? ""
                : " and c_Id in (" + string.Join(",", XElement.Load(groupFile).DescendantsAndSelf("c_id").Select(e => (int)e)) + ",0)");
            return ds;
        }

        private void ShowLibrary(string groupFile)
        {
            dsCentralFamilies = ReadLibrary(groupFile);
            DataView view = dsCentralFamilies.Tables[0].DefaultView;
            // A view of its own, which the cards index until AdvancedSearch shows its results in another.
            dv = new DataView(view.Table, view.RowFilter, view.Sort, DataViewRowState.CurrentRows);
            lblLibrary.Text = groupFile == null ? Variables.currentLibName : "Group: " + Path.GetFileName(groupFile).Replace("_group.xml", "");
            flowLayoutPanel1.Controls.Clear();
            m_ActiveImageViewer = null;
            m_Controller.RowIndexStart = 0;
            m_Controller.NumberOfIntervals = 1;
            m_Controller.AddFolder(dv);
            numRows.Text = dv.Count + " Library items";
        }

        private void AddImage(string imageFilename, int rowIndex)
        {
            if (InvokeRequired)
            {
                Invoke(new DelegateAddImage(AddImage), new object[] { imageFilename, rowIndex });
                return;
            }
            ImageViewer imageViewer = new ImageViewer();
            imageViewer.LoadImage(imageFilename, 115, 115, rowIndex, dv);
            imageViewer.IsThumbnail = true;
            imageViewer.ContextMenuStrip = contextMenuStrip1;
            imageViewer.MouseClick += imageViewer_MouseClick;
            toolTip1.SetToolTip(imageViewer, Path.GetFileNameWithoutExtension(imageFilename));
            flowLayoutPanel1.Controls.Add(imageViewer);
            if (rowIndex == 0)
                imageViewer_MouseClick(imageViewer, null);
        }

        /// <summary>A link after the page's last card; clicking it removes the link and adds the next page.</summary>
        private void ShowMore(int rowIndex)
        {
            if (InvokeRequired)
            {
                Invoke(new DelegateAddShowMore(ShowMore), new object[] { rowIndex });
                return;
            }
            LinkLabel linkLabel1 = new LinkLabel();
            linkLabel1.Text = "Displaying first " + rowIndex + ". Click to show more...";
            linkLabel1.LinkArea = new LinkArea(19 + rowIndex.ToString().Length, 21);
            linkLabel1.Width = flowLayoutPanel1.Width - 30;
            linkLabel1.TextAlign = ContentAlignment.BottomCenter;
            linkLabel1.LinkClicked += (s, e) =>
            {
                flowLayoutPanel1.Controls.Remove(linkLabel1);
                m_Controller.AddFolder(dv);
            };
            flowLayoutPanel1.SetFlowBreak(linkLabel1, true);
            flowLayoutPanel1.Controls.Add(linkLabel1);
        }

        private void imageViewer_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_ActiveImageViewer != null)
                m_ActiveImageViewer.IsActive = false;
            m_ActiveImageViewer = (ImageViewer)sender;
            m_ActiveImageViewer.IsActive = true;
        }

        /// <summary>The active card's family file.</summary>
        private string SelectedFamilyPath()
        {
            return m_ActiveImageViewer.getAbsoluteRelativePath(dv[m_ActiveImageViewer.index]["f_Location"].ToString(), Variables.centralFileStorePath);
        }

        private void MakeRequest(RequestId request)
        {
            Variables.familyFilePath = SelectedFamilyPath();
            m_Handler.Request.Make(request);
            m_ExEvent.Raise();
            DozeOff();
        }

        private void loadFamilyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.LoadFamily);
        }

        private void placeInstanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.PlaceInstance);
        }

        private void openFamilyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.OpenFamilyFile);
        }

        private void extractDwfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.ExtractDwf);
        }

        private void loadFromTypeCatalogueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = SelectedFamilyPath();
            string typeCatalog = Path.GetDirectoryName(path) + "\\" + Path.GetFileNameWithoutExtension(path) + ".txt";
            if (!File.Exists(typeCatalog))
            {
                MessageBox.Show("This family has no type catalogue.", "CalroNor");
                return;
            }
            using (TypeParametersFormByGroup form = new TypeParametersFormByGroup(dv[m_ActiveImageViewer.index]["f_Name"].ToString(), typeCatalog, Variables.centralFilePath, path, m_Handler.familySymbolsToLoadHsh))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                m_Handler.familySymbolsToLoadHsh = form.familySymbolsToLoadHsh;
            }
            MakeRequest(RequestId.loadFromTypeCat);
        }

        /// <summary>Reloads the family over the project's copy, with the overwrite choice Form2 asks for.</summary>
        private void reloadFamilyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (MessageBox.Show("Click Yes to overwrite existing families and parameters.\nClick No to overwrite existing familes only.", "CalroNor", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    Variables.overwriteExistingParameters = (int)OverwriteOptions.FamiliesandParameters;
                    break;
                case DialogResult.No:
                    Variables.overwriteExistingParameters = (int)OverwriteOptions.OverwriteandDoNotOverWriteParameters;
                    break;
            }
            MakeRequest(RequestId.familyExporter);
        }

        /// <summary>The main library or a secondary one (revitSLib.xml); a cancelled choice keeps the current one.</summary>
        private void btnLibrary_Click(object sender, EventArgs e)
        {
            string current = Variables.centralFilePath;
            Variables.centralFilePath = mainLibraryPath;
            string library;
            using (SelectLibrary select = new SelectLibrary(false))
            {
                if (select.IsDisposed || select.ShowDialog(this) != DialogResult.OK)
                {
                    Variables.centralFilePath = current;
                    return;
                }
                library = select.returnVal;
            }
            UseMainLibrary();
            if (library != mainLibraryPath)
            {
                Variables.isSecondaryLib = true;
                Variables.currentLibName = XElement.Load(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitSLib.xml")
                    .Descendants("libraries").First(l => (string)l.Element("l_Location") == library).Element("l_Name").Value;
                Variables.centralFilePath = library;
                Variables.centralFileStorePath = Path.GetDirectoryName(library) + "\\Data\\";
            }
            ShowLibrary(null);
        }

        /// <summary>A group of the main or a secondary library; SelectGroup points Variables at its library.</summary>
        private void btnGroup_Click(object sender, EventArgs e)
        {
            string current = Variables.centralFilePath;
            Variables.centralFilePath = mainLibraryPath;
            using (SelectGroup select = new SelectGroup())
            {
                if (select.IsDisposed || select.ShowDialog(this) != DialogResult.OK)
                    Variables.centralFilePath = current;
                else
                    ShowLibrary(select.returnVal);
            }
        }

        private void btnAdvancedSearch_Click(object sender, EventArgs e)
        {
            using (AdvancedSearch search = new AdvancedSearch(this, dsCentralFamilies, flowLayoutPanel1, m_Controller, dv))
                search.ShowDialog(this);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_Controller.CancelScanning = true;
            m_ExEvent.Dispose();
            m_ExEvent = null;
            m_Handler = null;
            base.OnFormClosed(e);
        }

        public void DozeOff()
        {
            EnableCommands(false);
        }

        public void WakeUp()
        {
            EnableCommands(true);
        }

        private void EnableCommands(bool status)
        {
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Enabled = status;
            }
        }
    }
}
