/*
 * Finds the installed Windows services whose names contain a given text and lists them on the main
 * form's installed-services list, and looks up the account a single service runs under.
 * GetServices walks every service, adds each match to the list, colours non-running ones red and
 * moves the progress bar once per service. For a few known service names it also stores registry
 * image paths and the Solr admin service name in GlobalVars. ExtractSiteVer later builds the EWS
 * config path from those paths. Both methods log errors and return instead of throwing.
 */
using System;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Drawing;
using RalbeTia.Models;              // Log Writing - LogWriter.WriteTxtLogEntry

namespace RalbeTia.Models
{
    /// <summary>
    /// Stateless helpers; all results go to the caller, to GlobalVars or to controls on the main
    /// form.
    /// </summary>
    internal static class GetInstalledServices
    {

        /// <summary>
        /// Looks the service up through a WMI query on Win32_Service by exact name and returns its
        /// startname value, or "No User Found" when no service matches or the query fails.
        /// </summary>
        public static string GetServiceUserName(string strServiceFilter)
        {
            string strUserName = "No User Found";
            try
            {
                // Backslashes and single quotes are escaped so the name stays inside the quoted
                // WQL literal; a null filter becomes an empty name, which matches nothing.
                string strEscapedFilter = (strServiceFilter ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
                SelectQuery sQuery = new SelectQuery("select name, startname from Win32_Service WHERE name = '" + strEscapedFilter + "'");
                using (ManagementObjectSearcher mgmtSearcher = new ManagementObjectSearcher(sQuery))
                {
                    // If more than one object came back, the last one's start name would be the
                    // result.
                    foreach (ManagementObject mgmtObject in mgmtSearcher.Get())
                    {
                        strUserName = mgmtObject["startname"].ToString();
                    }
                }
                return strUserName;
            }
            catch (Exception UnhandledException)
            {
                // Errors go to the text log, the event log and the list log, and the default or
                // last value read is still returned.
                LogWriter.WriteTxtLogEntry("Error Getting Service UserName - GetServiceUserName",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Getting Services UserName - GetServiceUserName",
                    true, false, UnhandledException);
                LogWriter.WriteListLogEntry("Error Getting Services UserName - GetServiceUserName",
                    true, UnhandledException);
                return strUserName;
            }
        }

        /// <summary>
        /// Fills lstvInstalledServices with every service whose name contains strServiceName,
        /// ignoring case, and reports progress on lblCollectorStatus and pbCollectorProgress.
        /// </summary>
        public static void GetServices(string strServiceName)
        {
            string strServiceFilter; 
            // This lookup is outside the try, so if no main form, or more than one, is open, the
            // exception reaches the caller.
            frmRalbeTia frmRalbeTia = Application.OpenForms.OfType<frmRalbeTia>().Single();  //  Get to access to the main form and the textbox value objects
            try
            {
                // ListView.Clear removes columns as well as items, so the list starts empty on
                // each call.
                frmRalbeTia.lstvInstalledServices.Clear();
                frmRalbeTia.lblCollectorStatus.Text = "Searching For Installed " + strServiceName + " Services";
                // pbCollectorProgress.Maximum is set to this count, and every service, matched or
                // not, moves the bar one step.
                ServiceController[] scServices = ServiceController.GetServices();
                strServiceFilter = strServiceName.ToLower();   //  Windows Services Variable

                //  Process Status Bar Item
                frmRalbeTia.pbCollectorProgress.Maximum = scServices.Count();  //  Set the Limit of the Status Bar

                foreach (ServiceController scEachSrv in scServices)
                {
                    // Matching is by substring, so a filter of "jallavik" also matches both EWS
                    // services and both Solr admin services below.
                    if (scEachSrv.ServiceName.ToLower().IndexOf(strServiceFilter) != -1)
                    {
                        ListViewItem JallavikBaseServices = frmRalbeTia.lstvInstalledServices.Items.Add(scEachSrv.DisplayName);
                        // The Tag keeps the status text, for example "Running", for later use by
                        // the list.
                        JallavikBaseServices.Tag = scEachSrv.Status.ToString();
                        // For the versioned service names the executable's folder is stored; for
                        // example, a match on "jallavikwindowsservices40" stores its ImagePath
                        // with "Jallavik.ASM.JallavikServices40.exe" removed in JallavikSrv4Path.
                        switch (scEachSrv.ServiceName.ToLower())
                        {
                            case "jallavikwindowsservices40":
                                GlobalVars.JallavikSrv4Path = GetRegValues.GetServiceImagePath(scEachSrv.ServiceName, 4);
                                break;
                            case "jallavikwindowsservices30":
                                GlobalVars.JallavikSrv3Path = GetRegValues.GetServiceImagePath(scEachSrv.ServiceName, 3);
                                break;
                            // Either Solr admin name sets the same global, so whichever appears
                            // later in the service list wins.
                            case "jallaviksolradminservice2.0":
                                GlobalVars.strSolrAdminServiceName = scEachSrv.ServiceName;
                                break;
                            case "jallaviksolradminservice1.0":
                                GlobalVars.strSolrAdminServiceName = scEachSrv.ServiceName;
                                break;
                        }
                        if (scEachSrv.Status.ToString().ToLower() == "stopped" || scEachSrv.Status.ToString().ToLower() == "starting" || scEachSrv.Status.ToString().ToLower() == "stopping")
                        {
                            JallavikBaseServices.ForeColor = Color.Red; //  Flag services that are not running
                        }

                        frmRalbeTia.lblCollectorStatus.Text = "Searching For Installed " + strServiceName
                            + " Services - " + scEachSrv.DisplayName + " Found";
                        // The loop runs on the UI thread, so Update and Refresh repaint the label
                        // now rather than after the method returns.
                        frmRalbeTia.lblCollectorStatus.Update();
                        frmRalbeTia.lblCollectorStatus.Refresh();

                        frmRalbeTia.lstvInstalledServices.Update();
                        frmRalbeTia.lstvInstalledServices.Refresh();
                    }
                    //  Increment the status bar
                    if (frmRalbeTia.pbCollectorProgress.Value != scServices.Count())
                    {
                        // The check above keeps Value from going past Maximum, which would make
                        // the progress bar throw.
                        frmRalbeTia.pbCollectorProgress.Value = frmRalbeTia.pbCollectorProgress.Value + 1;
                        frmRalbeTia.pbCollectorProgress.Update();
                        frmRalbeTia.pbCollectorProgress.Refresh();

                        frmRalbeTia.lblCollectorStatus.Text = "Searching For Installed " + strServiceName + " Services";
                        frmRalbeTia.lblCollectorStatus.Update();
                        frmRalbeTia.lblCollectorStatus.Refresh();
                    }
                }
                // "Completed" is shown only once the bar has reached the service count.
                if (frmRalbeTia.pbCollectorProgress.Value == scServices.Count())
                {
                    frmRalbeTia.lblCollectorStatus.Text = "Searching For Installed " + strServiceName + " Services - Completed";
                    frmRalbeTia.lblCollectorStatus.Update();
                    frmRalbeTia.lblCollectorStatus.Refresh();
                }
                // With no matches, a single placeholder item is added so the list is not left
                // blank.
                if (frmRalbeTia.lstvInstalledServices.Items.Count == 0)
                {
                    frmRalbeTia.lstvInstalledServices.Items.Add(strServiceName + " Services Not Found");
                }
                frmRalbeTia = null;
                scServices = null;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Getting Services - GetServices",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Getting Services - GetServices",
                    true, false, UnhandledException);
            }
            finally
            {
                frmRalbeTia = null;
            }
        }
    }
}
