/*
 * Revit external command that starts the CalroNor desktop program, but refuses if a process of
 * that name already runs under the current Windows account. Ownership is checked for each matching
 * process through a WMI Win32_Process query and its GetOwner method. The launch first tries the
 * Program Files install path. If Process.Start throws there, it reads f_l_AppLocation from
 * LibraryLocations.xml beside the add-in assembly, asks the user to pick the executable when the
 * stored value is shorter than two characters, writes that choice back to the file, and starts it.
 */
using System;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using System.Security.Principal;
using System.Xml;
using System.Diagnostics;
using System.Management;
using System.Security;

namespace GaldeLio.FamilyExporter

{
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]

    public class CmdRevit_OpenCalroNor : IExternalCommand
    {

        /// <summary>
        /// Fails if this Windows user already runs CalroNor. Otherwise it starts the program from
        /// Program Files, or falls back to the path stored in LibraryLocations.xml and asks for the
        /// file when none is stored.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                #region run process
                // Any failure in the ownership check, such as WMI being unavailable, is swallowed,
                // so the launch still goes ahead.
                try
                {
                    String appName = "CalroNor";
                    String userName = WindowsIdentity.GetCurrent().Name;
                    int countName = 0;
                    // The process name is matched without the .exe extension.
                    var process = Process.GetProcessesByName(appName);


                    if (process.Count() > 0)
                    {

                        foreach (var p in process)
                        {
                            int id = p.Id;
                            // Get the user which owns the process

                            string query = "Select * From Win32_Process Where ProcessID = " + id;
                            using (var searcher = new ManagementObjectSearcher(query))
                            using (var results = searcher.Get())
                            {
                                foreach (ManagementObject mo in results)
                                {
                                    // GetOwner fills this array by position: index 0 receives the
                                    // user name and index 1 the domain, which is why the owner is
                                    // assembled as argList[1] + "\" + argList[0].
                                    string[] argList = new string[] { string.Empty, string.Empty };

                                    // A return value of 0 means GetOwner succeeded; any other code
                                    // skips that process.
                                    int returnVal = Convert.ToInt32(mo.InvokeMethod("GetOwner", argList));

                                    if (returnVal == 0)

                                    {
                                        // return DOMAIN\user
                                        string owner = argList[1] + "\\" + argList[0];
                                        if (owner == userName)
                                        {
                                            countName++;
                                            // The first match returns from the command, so
                                            // countName never goes past 1; same-named processes
                                            // owned by other users do not block the launch.
                                            if (countName==1)
                                            {
                                                MessageBox.Show("Calronor is already open!", "CalroNor");
                                                return Result.Failed;
                                            }
                                        }
                                    }

                                }
                            }

                        }
                    }
                }
                catch {

                }

                #endregion

                #region start app


                try
                {
                    // If the executable is not at this path, Process.Start throws and control
                    // drops into the catch below, which uses the configured location instead.
                    Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\CalroNor Ltd\CalroNor\CalroNor.exe");
                    return Result.Succeeded;
                }
                catch
                {
                    // LibraryLocations.xml is expected next to the add-in assembly; if it cannot
                    // be loaded, the exception reaches the outer catch and its message is shown.
                    String assemblyDirectory = AppDocEvents.AssemblyDirectory;
                    String libraryLocationsPath = assemblyDirectory + @"\LibraryLocations.xml";
                    String CSappLocation = "";

                    // get and set xml
                    var doc = new XmlDocument();
                    // With a null resolver, Load does not fetch external DTDs or entities
                    // referenced by the file.
                    doc.XmlResolver = null;
                    doc.Load(libraryLocationsPath);
                    XmlNodeList nodeList = doc.GetElementsByTagName(@"f_l_AppLocation");
                    // If several f_l_AppLocation elements exist, the last one's text wins; if
                    // there are none, CSappLocation stays empty.
                    foreach (XmlElement node in nodeList)
                    {
                        CSappLocation = node.InnerText;
                    }

                    // A stored value of zero or one character counts as unset and opens the file
                    // picker.
                    if (CSappLocation.Length<2)
                    {
                        var od = new System.Windows.Forms.OpenFileDialog { InitialDirectory = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", Title = "Please select the CalroNor executable", CheckFileExists = false, Multiselect = false, Filter = "CalroNor|*.exe;" };
                        if (od.ShowDialog() == DialogResult.OK)
                        {
                            XmlElement root = doc.DocumentElement;
                            // The selection is written only to /Settings_Table/f_l_AppLocation, so
                            // the file needs that root and element; otherwise SelectSingleNode
                            // returns null and the assignment throws into the outer catch.
                            XmlNode locationNode = root.SelectSingleNode("/Settings_Table/f_l_AppLocation");
                            locationNode.InnerText = od.FileName;

                            CSappLocation = od.FileName;
                            doc.Save(libraryLocationsPath);

                        }

                    }

                    // If the dialog was cancelled, the short value is still in place, so this
                    // start throws and the outer catch reports it.
                    Process.Start(CSappLocation);
                    return Result.Succeeded;
                }


                #endregion
            }
            catch (Exception er)
            {
                // The exception message is appended directly after the fixed text.
                MessageBox.Show("An error occured!" + er.Message, "CalroNor");

                return Result.Failed;
            }

        }


    }

}
