using GaldeLio;
using System;
using System.Linq; 
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Security.Principal;
using System.Management;
using System.Diagnostics;
using System.Security.Permissions;


namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// Starts CalroNor unless the current Windows user already has an instance running.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdRevit_OpenCalroNor: Autodesk.Revit.UI.IExternalCommand 
    {
        /// <summary>
        /// Returns Failed when an owned instance is found or an exception reaches the outer catch,
        /// and Succeeded once a Process.Start call returns.
        /// </summary>
        public Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                // Any exception during the ownership check is caught and ignored, so the command
                // goes on to launch the program.
                try
                {
                    string AppName = "CalroNor";
                    string OwnerStr = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                    int openedCounter = 0;                
                                         
                    // GetProcessesByName matches the name without ".exe"; an empty array skips the
                    // whole check.
                    var processes = System.Diagnostics.Process.GetProcessesByName(AppName);

                    if (processes.Count() > 0)
                    {
                        foreach (Process p in processes)
                        {
                            // Get all instances of CalroNor running on the local computer
                            int id = p.Id;
                            // Filtering on ProcessID limits each query to the single Win32_Process
                            // row for that process.
                            string wmiQuery = "Select * From Win32_Process Where ProcessID = " + id;
                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery))
                            using (ManagementObjectCollection retObjectCollection = searcher.Get())
                            {
                                foreach (ManagementObject retObject in retObjectCollection)
                                {
                                    String[] sOwner = new String[2] { String.Empty, String.Empty };
                                    // GetOwner writes the user name to index 0 and the domain to
                                    // index 1, and returns 0 on success; any nonzero code skips
                                    // the process.
                                    int error = Convert.ToInt32(retObject.InvokeMethod("GetOwner", sOwner));
                                    if (error == 0) // See if process owner id is the owner of CalroNor
                                    {
                                        string userName = sOwner[1] + "\\" + sOwner[0];
                                        if (userName == OwnerStr) // check if the owner of CalroNor is the current user
                                        {
                                            openedCounter = openedCounter + 1;
                                            // The counter starts at zero, so the first matching
                                            // process triggers this and returns at once; later
                                            // processes are never examined.
                                            if (openedCounter == 1) // only the first time when there is only one image of Conent Studio open
                                            {
                                                System.Windows.Forms.MessageBox.Show("Calronor is already open!", AppName);
                                                Variables.firstTimeAskingUserToOverwrite = false;
                                                return Autodesk.Revit.UI.Result.Failed;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }              
                }
                catch (Exception ex)
                { 
                             
                }
            
                try
                {
                    Variables.firstTimeAskingUserToOverwrite = false;
                    // If the executable is not at this path, Process.Start throws and control
                    // moves to the fallback in the catch below.
                    System.Diagnostics.Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) +  "\\CalroNor Ltd\\CalroNor\\CalroNor.exe");
                    return Result.Succeeded;
                }
                catch
                {
                    // A missing or malformed XML file makes Load throw, which the outer catch
                    // reports.
                    string thisAssemblyDirectory = AppDocEvents.AssemblyDirectory;     
                    string lbMangerFileName = thisAssemblyDirectory + "\\LibraryLocations.xml";                
                    string fullPath = "";   
               
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, no external resources are fetched while the XML loads.
                    doc.XmlResolver = null;
                    doc.Load(lbMangerFileName);
                    XmlNodeList elemList = doc.GetElementsByTagName("f_l_AppLocation");
                    // If several f_l_AppLocation elements exist, the last one's text wins; with
                    // none, fullPath stays empty.
                    foreach (XmlElement el in elemList)
                    {
                        fullPath = el.InnerText;
                    }    
               
                    // A length under 2 treats empty or one-character text as no saved location.
                    if (fullPath.Length < 2)
                    { 
                        // the user has not selected a location; browse for it.
                   
                        OpenFileDialog fdlg = new OpenFileDialog();
                        fdlg.InitialDirectory = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}"; ; 
                        fdlg.Title = "Please select the CalroNor executable";
                        // The dialog may return a name that does not exist; starting it then
                        // throws into the outer catch.
                        fdlg.CheckFileExists = false;
                        fdlg.Multiselect = false;
                        fdlg.Filter = "CalroNor|*.exe;";
                        if (fdlg.ShowDialog() == DialogResult.OK)
                        {
                            XmlElement root = doc.DocumentElement;
                            // This absolute path needs a Settings_Table root with an
                            // f_l_AppLocation child; if there is none, node is null and the
                            // assignment throws.
                            XmlNode node = root.SelectSingleNode("/Settings_Table/f_l_AppLocation");
                            node.InnerText = fdlg.FileName;
                            fullPath = fdlg.FileName;
                            // Saving the choice lets later runs skip the dialog.
                            doc.Save(lbMangerFileName);
                        }
                    }

                    Variables.firstTimeAskingUserToOverwrite = false;
                    // If the dialog was cancelled, fullPath keeps the short stored value; an empty
                    // path makes Process.Start throw into the outer catch.
                    System.Diagnostics.Process.Start(fullPath);
                    return Result.Succeeded;
               
                }     
            }
            catch (Exception ex)
            {
                // Reports any exception from the fallback, such as XML or dialog failures, and
                // returns Failed.
                System.Windows.Forms.MessageBox.Show("An error occured!" + ex.Message, "CalroNor");
                Variables.firstTimeAskingUserToOverwrite = false;
                return Result.Failed;
            }
        }  
        
    }
   
}
