/*
 * Builds a zipped diagnostics pack for one of two products, the Solr search stack or the CMS,
 * driven from the main frmRalbeTia window. Each entry point wipes and recreates a temp folder
 * under GlobalVars.strTEMPFolder. It fills that folder with service lists, resource snapshots,
 * proxy settings, copied log and config files and event log exports. It then zips the folder to
 * the chosen save location and makes a second zip call on the same file for the tool's own
 * LCAppLogs folder. Work passes through shared static state: GlobalVars holds the pack name and
 * save path, GetProxySettings.keyROOT picks the registry root for each proxy dump, and
 * GetFiles.FileFilterlist picks which files each copy keeps, so each is set just before the call
 * that reads it. Everything runs on the UI thread, with Application.DoEvents calls keeping the
 * form painting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace RalbeTia.Models
{
    /// <summary>
    /// Holds no state of its own beyond the three registry root references below; both entry points
    /// read and write the same GlobalVars fields and main form controls.
    /// </summary>
    static class LogCollection
    {
        #region Global Variables

        /// <summary>
        /// Root keys handed to GetProxySettings.keyROOT: HKCU for the current user, HKU for another
        /// user's hive reached by SID, HKLM for machine-wide settings. They are the Registry static
        /// roots and are never opened or closed here.
        /// </summary>
        static RegistryKey HKCU = Registry.CurrentUser;
        static RegistryKey HKLM = Registry.LocalMachine;
        static RegistryKey HKU = Registry.Users;

        #endregion

        #region Solr Log Collection

        /// <summary>
        /// Collects the Solr pack. strSaveLocation is the folder the finished zip goes into and
        /// should have no trailing separator, since a backslash is added before the zip name.
        /// PressedKeys may be null. Any exception after the form lookup ends the run through the
        /// outer catch, which logs it and re-enables the close button.
        /// </summary>
        public static void SolrLogCollection(string strSaveLocation, KeyEventArgs PressedKeys)
        {
            // Single() throws unless exactly one frmRalbeTia is open. That happens before the try,
            // so the error is not logged by the catch below.
            frmRalbeTia MainForm = Application.OpenForms.OfType<frmRalbeTia>().Single();

            try
            {
                // KeyData must equal Shift+L exactly: a plain L or Ctrl+Shift+L gives false. The
                // flag is stored globally so the end of the run knows which UI to update.
                GlobalVars.blShowLogs = PressedKeys != null && PressedKeys.KeyData == (Keys.L | Keys.Shift);

                if (GlobalVars.blShowLogs)
                {
                    // Switches to the live status list: clears earlier entries, raises the panel
                    // and disables the close button until the run ends, so the panel cannot be
                    // dismissed midway.
                    MainForm.lstStatus.Items.Clear();
                    MainForm.pnllstStatus.BringToFront();
                    MainForm.pnllstStatus.Visible = true;
                    MainForm.btnCloseStatus.Enabled = false;
                    MainForm.lblCollectorStatus.Visible = false;
                    // Resizes whichever form currently has focus, not MainForm by reference, to
                    // 282 pixels high so the panel fits.
                    Form.ActiveForm.Height = 282;
                }

                LogWriter.WriteListLogEntry("Collecting Solr Logs");
                // Pumps pending messages so the panel change and first entry paint before the
                // blocking file work starts.
                Application.DoEvents();

                // Shared by both wait loops below; each resets it to zero before polling.
                int intCntr;
                // The Search1.0 layout keeps ManifoldCF logs under core and Tomcat under Tomcat7;
                // any other strSolrVersion value takes the other layout. Example: base D:\Solr
                // with Search1.0 gives D:\Solr\ManifoldCF\core\logs and D:\Solr\Tomcat7\logs,
                // otherwise D:\Solr\ManifoldCF\logs and D:\Solr\Tomcat\logs. The string comparison
                // is ordinal and case-sensitive.
                var LogSourcePath = GlobalVars.strSolrVersion == "Search1.0" ? GlobalVars.strSolrBasePath + @"\ManifoldCF\core\logs" : GlobalVars.strSolrBasePath + @"\ManifoldCF\logs";
                var WebAppsPath = GlobalVars.strSolrVersion == "Search1.0" ? GlobalVars.strSolrBasePath + @"\Tomcat7\logs" : GlobalVars.strSolrBasePath + @"\Tomcat\logs";
                var ATCLogsPath = GlobalVars.strSolrBasePath + @"\Asset Transfer Client";
                var PMLogsPath = GlobalVars.strSolrBasePath + @"\ProcessManager";
                var AdminServicePath = GlobalVars.strSolrBasePath + @"\Administrative Service";
                var WebRegistrationPath = GlobalVars.strSolrBasePath + @"\Web\SolrAdminConsole";
                // Unlike the log path, the crawl DB folder stays under ManifoldCF\core whatever
                // the version.
                var CrawlDBPath = GlobalVars.strSolrBasePath + @"\ManifoldCF\core\crawldb";
                var JallavikCrawlDB = "jallavikcrawldb.data";

                // Start the LogCollection process

                LogWriter.WriteListLogEntry("Starting Solr Log Collection");
                LogWriter.WriteTxtLogEntry("Starting Solr Log Collection");

                // Day-month-year with a 24-hour clock; DateTime.Now is read separately for the
                // event-log entry below, so the two stamps can differ by a second.
                LogWriter.WriteTxtLogEntry("=====New-Solr-Log-Collection======" + Environment.NewLine + "Solr Log Collection Initiated - " + string.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now));
                LogWriter.WriteEventLogEntry("Solr Log Collection Initiated - " + string.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now));

                // Create the name of the Server or Customer etc...
                if (Directory.Exists(GlobalVars.strTEMPFolder))
                {
                    // Create the folder name based on the server name or customer the log pack is for plus time stamp
                    GlobalVars.strZipName = "SolrLogs - " + GlobalVars.strFolderName;

                    // Reached only when strTEMPFolder exists; otherwise the method ends after the
                    // entries above with no pack, no zip and no change to the status label or
                    // close button. Example: strFolderName 'X' gives
                    // <TEMP>\SolrLogCollector\SolrLogs - X, and the zip later takes the same
                    // 'SolrLogs - X' name.
                    GlobalVars.strLogSavePath = GlobalVars.strTEMPFolder + @"\SolrLogCollector\" + GlobalVars.strZipName;

                    // Clean up any existing files
                    if (Directory.Exists(GlobalVars.strTEMPFolder + @"\SolrLogCollector"))
                    {
                        LogWriter.WriteListLogEntry("Waiting to Delete Temp Folder/Files");
                        LogWriter.WriteTxtLogEntry("Waiting to Delete Temp Folder/Files");
                        // Deletes the whole SolrLogCollector tree recursively, so any pack left by
                        // an earlier run goes too. A locked file makes Delete throw, which the
                        // outer catch turns into an error entry, ending the run.
                        Directory.Delete(GlobalVars.strTEMPFolder + @"\SolrLogCollector", true);

                        // Polls until the folder is gone, for at most 999 passes: the check breaks
                        // once the count reaches 1000. Every third pass (3, 6, ... 999, so 333
                        // times) repaints the status controls, and every pass pumps messages so
                        // the window stays responsive while it waits.
                        intCntr = 0;
                        while (Directory.Exists(GlobalVars.strTEMPFolder + @"\SolrLogCollector"))
                        {
                            intCntr++;
                            if (intCntr > 999) { break; }

                            if (intCntr % 3 == 0)
                            {
                                MainForm.lstStatus.Refresh();
                                MainForm.pnllstStatus.Refresh();
                                MainForm.btnCloseStatus.Refresh();
                                // ActiveForm is null when the application lacks focus; the
                                // null-conditional then skips that repaint.
                                Form.ActiveForm?.Refresh();
                            }
                            Application.DoEvents();
                        }

                        // A folder still present after the wait is only logged; the run goes on to
                        // create the pack folder inside it.
                        if (Directory.Exists(GlobalVars.strTEMPFolder + @"\SolrLogCollector"))
                        {
                            LogWriter.WriteListLogEntry("Error Deleting " + GlobalVars.strTEMPFolder + @"\SolrLogCollector");
                            LogWriter.WriteTxtLogEntry("Error Deleting " + GlobalVars.strTEMPFolder + @"\SolrLogCollector");
                            LogWriter.WriteEventLogEntry("InitiateLogCollection - Error Deleting " + GlobalVars.strTEMPFolder + @"\SolrLogCollector", false, true);
                        }
                        else
                        {
                            LogWriter.WriteListLogEntry(GlobalVars.strTEMPFolder + @"\SolrLogCollector" + " Temp Folder Deleted");
                            LogWriter.WriteTxtLogEntry(GlobalVars.strTEMPFolder + @"\SolrLogCollector" + " Temp Folder Deleted");
                        }

                    }

                    // Create the folder structure
                    LogWriter.WriteListLogEntry("Creating LogCollector Temp Folder");
                    LogWriter.WriteTxtLogEntry("Creating LogCollector Temp Folder");
                    // CreateDirectory also creates a missing SolrLogCollector parent, and does not
                    // fail if the path already exists.
                    Directory.CreateDirectory(GlobalVars.strLogSavePath);

                    // Same bounded poll as the delete wait, here until the new folder is visible.
                    intCntr = 0;
                    while (!Directory.Exists(GlobalVars.strLogSavePath))
                    {
                        intCntr++;
                        if (intCntr > 999) { break; }

                        if (intCntr % 3 == 0)
                        {
                            MainForm.lstStatus.Refresh();
                            MainForm.pnllstStatus.Refresh();
                            MainForm.btnCloseStatus.Refresh();
                            Form.ActiveForm?.Refresh();
                        }
                        Application.DoEvents();
                    }


                    // On failure only the error is logged; the collection block is skipped, but
                    // the zip steps after it still run against the path without a trailing
                    // backslash.
                    if (!Directory.Exists(GlobalVars.strLogSavePath))
                    {
                        LogWriter.WriteListLogEntry("Error Creating " + GlobalVars.strLogSavePath);
                        LogWriter.WriteTxtLogEntry("Error Creating " + GlobalVars.strLogSavePath);
                        LogWriter.WriteEventLogEntry("InitiateLogCollection - Error Creating " + GlobalVars.strLogSavePath, false, true);
                    }
                    else
                    {
                        LogWriter.WriteListLogEntry("LogCollector Temp Folder Created");
                        LogWriter.WriteTxtLogEntry("LogCollector Temp Folder Created");

                        //Write Services list to file
                        LogWriter.WriteListLogEntry("Writing Installed Solr Services To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Intalled Solr Services To The Collector");
                        //Get Solr Services
                        GlobalVars.strLogSavePath = GlobalVars.strLogSavePath + @"\";
                        var strLine = "";

                        // Reads the services list already shown on the form rather than querying
                        // services again. Each row becomes 'Text - Status: Tag' on its own line; a
                        // null Tag leaves the status blank, and an empty list gives an empty file
                        // text.
                        foreach (ListViewItem Item in MainForm.lstvInstalledServices.Items)
                        {
                            strLine = strLine + Item.Text + " - Status: " + Item.Tag + Environment.NewLine;
                        }
                        ExportToTXT.WriteTxtToFile("InstalledSolrServices.txt", GlobalVars.strLogSavePath, strLine);
                        // Only the pack folder is passed; which files get written is decided
                        // inside ExportToTXT.
                        ExportToTXT.OutputInfoToTxt(GlobalVars.strLogSavePath);

                        //Write Crawl/Db info

                        //Write Filesize to txtFile

                        var crawlDBFiles = new List<string> { (CrawlDBPath + "\\" + JallavikCrawlDB) };

                        // The size list holds one path, e.g.
                        // D:\Solr\ManifoldCF\core\crawldb\jallavikcrawldb.data, joined with a
                        // backslash because CrawlDBPath has none at its end.
                        LogWriter.WriteListLogEntry("Writing " + JallavikCrawlDB + " File Size To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing " + JallavikCrawlDB + " File Size To The Collector");
                        ExportToTXT.WriteFileSizeToTxtFile("Solr DB Filesizes.txt", GlobalVars.strLogSavePath, crawlDBFiles);

                        //Get CPU usage as text file. Always do this in case we can't query performance counters with WMI

                        LogWriter.WriteListLogEntry("Writing CPU Core Usage To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing CPU Core Usage To The Collector");
                        // Writes the current value of the static strCPUCoreUsageInfo string;
                        // nothing here refreshes it, so the content is whatever
                        // SystemResourceUsage last stored.
                        ExportToTXT.WriteTxtToFile("CPU Core Usage.txt", GlobalVars.strLogSavePath, SystemResourceUsage.strCPUCoreUsageInfo);

                        //Get Mem usage as text file. Always do this in case we can't query performance counters with WMI

                        LogWriter.WriteListLogEntry("Writing Memory Usage To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Memory Usage To The Collector");
                        // Same for memory: the stored strMemoryUsageInfo text is written
                        // unchanged.
                        ExportToTXT.WriteTxtToFile("Memory Usage.txt", GlobalVars.strLogSavePath, SystemResourceUsage.strMemoryUsageInfo);

                        //Get Solr Details

                        LogWriter.WriteListLogEntry("Writing Solr Details To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Solr Details To The Collector");
                        ExportToTXT.WriteTxtToFile("Solr Details.txt", GlobalVars.strLogSavePath, GlobalVars.GetSolrDetails);
                        // This exports strProcessList as the Solr checks filled it; the save
                        // buttons are enabled only after that step.
                        ExportToTXT.exportToCSVfile(GlobalVars.strLogSavePath + "Running Processes List.csv", GlobalVars.strProcessList);

                        //Proxy Server Settings

                        // Current User
                        GetProxySettings.keyROOT = HKCU;
                        // GetProxySettings.keyROOT is static state that the next WriteSettings
                        // call works with, so each block sets the root immediately before writing.
                        // Swapping the order would label one hive's settings with another's name.
                        WriteProxySettingsToLogs.WriteSettings("Current User " + "'" + GlobalVars.strCurrentUserName + "'");

                        // Parent User
                        if (GlobalVars.strCurrentUserSID != GlobalVars.strParentUserSID)
                        {
                            // Another user's settings are not reachable through HKCU, so HKU is
                            // used and the parent's SID is passed to pick that user's hive. The
                            // block is skipped when both SIDs match, which avoids a second copy of
                            // the current-user dump.
                            GetProxySettings.keyROOT = HKU;
                            WriteProxySettingsToLogs.WriteSettings("Parent User " + "'" + GlobalVars.strParentUserName + "'", GlobalVars.strParentUserSID);
                        }
                        // Local Machine
                        GetProxySettings.keyROOT = HKLM;
                        // HKLM is set last and stays in keyROOT after the method returns.
                        WriteProxySettingsToLogs.WriteSettings("'Local Machine Settings'");

                        #region Set File Filter/List

                        // FileFilterlist is static and used by GetLogFiles, so a fresh list
                        // replaces any earlier filter; here it holds only the .log extension for
                        // all six Solr folders.
                        GetFiles.FileFilterlist = new List<Filterlist>();

                        var logFilter = new Filterlist
                        {
                            FileExtensionFilter = ".log"
                        };

                        GetFiles.FileFilterlist.Add(logFilter);

                        #endregion

                        //Get log files for Solr Manifold
                        LogWriter.WriteListLogEntry("Writing Solr Manifold Logs To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Solr Manifold Logs To The Collector");
                        // Each copy goes to a named sub-folder of the pack, e.g.
                        // <TEMP>\SolrLogCollector\SolrLogs - X\Manifold Logs. All six Solr copies
                        // pass the same flags and the numeric argument 0.
                        GetFiles.GetLogFiles(LogSourcePath, GlobalVars.strLogSavePath + @"Manifold Logs", false, true, 0, false, true);

                        //Get log files for Solr Admin Service
                        LogWriter.WriteListLogEntry("Writing Solr Admin Service Logs To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Solr Admin Service Logs To The Collector");
                        GetFiles.GetLogFiles(AdminServicePath, GlobalVars.strLogSavePath + @"Admin Service Logs", false, true, 0, false, true);

                        //Get Solr Registration Logs
                        LogWriter.WriteListLogEntry("Writing Solr Regsitration Logs To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Solr Registration Logs To The Collector");
                        GetFiles.GetLogFiles(WebRegistrationPath, GlobalVars.strLogSavePath + @"Registration Logs", false, true, 0, false, true);

                        //Get Solr Process Manager Logs
                        LogWriter.WriteListLogEntry("Writing Solr Process Manager Logs To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Solr Process Manager Logs To The Collector");
                        GetFiles.GetLogFiles(PMLogsPath, GlobalVars.strLogSavePath + @"Process Manager Logs", false, true, 0, false, true);

                        //Get Solr Tomcat Logs
                        LogWriter.WriteListLogEntry("Writing Solr Tomcat Logs To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Solr Tomcat Logs To The Collector");
                        GetFiles.GetLogFiles(WebAppsPath, GlobalVars.strLogSavePath + @"Tomcat Logs", false, true, 0, false, true);

                        //Get Solr Asset Transfer Client Logs
                        LogWriter.WriteListLogEntry("Writing Solr Asset Transfer Logs To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Solr Asset Transfer Logs To The Collector");
                        // The Asset Transfer Client copy starts at its folder root, as do the
                        // Process Manager, Admin Service and registration copies; only the
                        // Manifold and Tomcat sources point at a logs folder.
                        GetFiles.GetLogFiles(ATCLogsPath, GlobalVars.strLogSavePath + @"Asset Transfer Client Logs", false, true, 0, false, true);

                        // Clears the shared filter so a later GetLogFiles caller does not inherit
                        // the .log filter.
                        GetFiles.FileFilterlist = null;

                        #region Account Info

                        // Its own try, so a failure while reading or granting rights is logged and
                        // the event log exports and zip still go ahead.
                        try
                        {
                            LogWriter.WriteListLogEntry("Getting Solr Admin Service UserName");
                            LogWriter.WriteTxtLogEntry("Getting Solr Admin Service UserName");
                            var strUserName = GetInstalledServices.GetServiceUserName(GlobalVars.strSolrAdminServiceName);
                            if (strUserName.StartsWith("."))
                            {
                                if (strUserName.Substring(1, 1) == "\\")
                                {
                                    strUserName = GlobalVars.strMachineName + strUserName.Substring(1, strUserName.Length - 1);
                                }
                            }

                            LogWriter.WriteListLogEntry("Getting Solr Admin Service User Rights For User: " + strUserName);
                            LogWriter.WriteTxtLogEntry("Getting Solr Admin Service User Rights For User: " + strUserName);
                            // GetRights returns the account's rights; Contains tests for the
                            // LogonAsService entry.
                            var rights = LSAWrapper.GetRights(strUserName);

                            LogWriter.WriteListLogEntry("Checking Solr Admin Service Logon As Service Rights For User: " + strUserName);
                            LogWriter.WriteTxtLogEntry("Checking Solr Admin Service Logon As Service Rights For User: " + strUserName);
                            // bool.ToString gives 'True' or 'False', hence the lower-case compare
                            // below; this string is what the output file records.
                            var ServiceLogonAccess = rights.Contains(LocalSecurityAuthorityRights.LogonAsService).ToString();

                            if (ServiceLogonAccess.ToLower() == "false")
                            {
                                // Modal on MainForm: the run pauses until the user answers, and
                                // only a Yes changes the account's rights.
                                DialogResult LogonRights = MessageBox.Show(MainForm, "Solr Admin Service User: " + strUserName + Environment.NewLine + Environment.NewLine + "Does Not Have The Required Logon As Service Rights" + Environment.NewLine + Environment.NewLine + "Do You Want To Grant " + strUserName + " Logon As Service Rights", "Check User Logon As Service Rights", MessageBoxButtons.YesNo);

                                if (LogonRights == DialogResult.Yes)
                                {
                                    // Grant SeServiceLogonRight to Service-Account.
                                    LogWriter.WriteListLogEntry("Granting Logon As Service Rights To User: " + strUserName);
                                    LogWriter.WriteEventLogEntry("Granting Logon As Service Rights To User: " + strUserName);
                                    LogWriter.WriteTxtLogEntry("Granting Logon As Service Rights To User: " + strUserName);

                                    // After the grant the rights are read again rather than
                                    // assumed, so ServiceLogonAccess records whether the grant
                                    // actually took effect.
                                    LSAWrapper.SetRight(strUserName, LocalSecurityAuthorityRights.LogonAsService);

                                    LogWriter.WriteListLogEntry("Getting Solr Admin Service User Rights For User: " + strUserName);
                                    LogWriter.WriteTxtLogEntry("Getting Solr Admin Service User Rights For User: " + strUserName);
                                    rights = LSAWrapper.GetRights(strUserName);

                                    LogWriter.WriteListLogEntry("Re-Checking Solr Admin Service Logon As Service Rights For User: " + strUserName);
                                    LogWriter.WriteTxtLogEntry("Re-Checking Solr Admin Service Logon As Service Rights For User: " + strUserName);
                                    ServiceLogonAccess = rights.Contains(LocalSecurityAuthorityRights.LogonAsService).ToString();

                                }
                                else
                                {
                                    // On No the value stays 'False' and is still written to the
                                    // file below.
                                    LogWriter.WriteTxtLogEntry("Error Solr Admin Service User: " + strUserName + " Does Not Have The Required Logon As Service Rights");
                                    LogWriter.WriteEventLogEntry("Error Solr Admin Service User: " + strUserName + " Does Not Have The Required Logon As Service Rights", false, true);
                                    LogWriter.WriteListLogEntry("Error Solr Admin Service User: " + strUserName + " Does Not Have The Required Logon As Service Rights");
                                }


                            }
                            LogWriter.WriteListLogEntry("Writing Solr Admin Service Logon Rights To The Collector");
                            LogWriter.WriteTxtLogEntry("Writing Solr Admin Service Logon Rights To The Collector");
                            // Runs with or without the prompt, e.g. 'Solr Admin Service User:
                            // SRV01\solrsvc - Logon As Service Rights = True'.
                            ExportToTXT.WriteTxtToFile("SolrAdminServiceLogonRights.txt", GlobalVars.strLogSavePath, "Solr Admin Service User: " + strUserName + " - Logon As Service Rights = " + ServiceLogonAccess);

                        }
                        catch (Exception ex)
                        {
                            // Only logged; the event log exports and zip still follow.
                            LogWriter.WriteTxtLogEntry("Error Writing User Logon Rights - WriteUserLogonRights", true, ex);
                            LogWriter.WriteEventLogEntry("Error Writing User Logon Rights - WriteUserLogonRights", true, false, ex);
                            LogWriter.WriteListLogEntry("Error Writing User Logon Rights - WriteUserLogonRights", true, ex);
                        }
                        #endregion
                        // Export application event log
                        LogWriter.WriteListLogEntry("Writing 'Application Event Logs' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'Application Event Logs' To The Collector");
                        // Exports the Application log, then the System log, into the pack folder;
                        // both calls pass the same 3.
                        GetEventLog.ExportEvtLogs(GlobalVars.strLogSavePath, "Application", 3);

                        // Export system event log
                        LogWriter.WriteListLogEntry("Writing 'System Event Logs' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'System Event Logs' To The Collector");
                        GetEventLog.ExportEvtLogs(GlobalVars.strLogSavePath, "System", 3);

                    }

                    // Start Zipping Files

                    var strFileNewZip = strSaveLocation + @"\" + GlobalVars.strZipName + ".zip";
                    // strSaveLocation, a backslash and the pack name, e.g. 'C:\Out' gives
                    // 'C:\Out\SolrLogs - X.zip'. This block runs whether or not the pack folder
                    // was created.
                    LogWriter.WriteListLogEntry("Zipping Logs To " + strFileNewZip);
                    LogWriter.WriteTxtLogEntry("Zipping Logs To " + strFileNewZip);
                    // Called once per run, before the two ZipFFile calls that both target
                    // strFileNewZip.
                    GlobalVars.NewZip();

                    // Zip up files in template directories
                    Zipper.ZipFFile(GlobalVars.strLogSavePath, strFileNewZip, false, GlobalVars.strZipName);

                    LogWriter.WriteListLogEntry("Solr Log File Collection Complete");
                    LogWriter.WriteTxtLogEntry("Solr Log File Collection Complete");

                    //Inject the LC AppLogs into the Zip - Always do this as zip check needs this
                    LogWriter.WriteListLogEntry("Injecting LogCollector Log file into Zip");
                    LogWriter.WriteTxtLogEntry("Injecting LogCollector Log file into Zip");
                    // The LCAppLogs folder sits next to the running executable, not in the temp
                    // tree. The second call uses the same zip path with true as its third argument
                    // and 'LCAppLogs\' as the name, and it runs only after the pack itself has
                    // been zipped.
                    string strThisExeFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                    var strLCAppLogsFolder = strThisExeFilePath + "\\LCAppLogs\\";
                    Zipper.ZipFFile(strLCAppLogsFolder, strFileNewZip, true, "LCAppLogs\\");

                    LogWriter.WriteListLogEntry("LogCollector Log File Injected into Zip");
                    LogWriter.WriteTxtLogEntry("LogCollector Log File Injected into Zip");

                    // Without the status panel the main label shows completion; with it, the close
                    // button is re-enabled so the panel can be left.
                    if (!GlobalVars.blShowLogs)
                    {
                        MainForm.lblCollectorStatus.Text = "Solr Log File Collection Complete";
                    }
                    else
                    {
                        MainForm.btnCloseStatus.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches everything after the form lookup, including failures in the delete, copy
                // and zip steps; the run stops where it failed and no completion text is set.
                LogWriter.WriteListLogEntry("Error Collecting Solr Logs - SolrLogCollection", true, ex);
                LogWriter.WriteTxtLogEntry("Error Collecting Solr Logs - SolrLogCollection", true, ex);
                LogWriter.WriteEventLogEntry("Error Collecting Solr Logs - SolrLogCollection", true, false, ex);

                // Re-enabled so a Shift+L panel can still be closed after an error.
                MainForm.btnCloseStatus.Enabled = true;

            }
        }

        #endregion

        #region Jallavik Log Collection

        /// <summary>
        /// Collects the CMS pack with the same temp-folder, wait-loop, zip and status handling as
        /// SolrLogCollection, but under CMSLogCollector with a 'CMSLogs - ' name. Beyond that it
        /// lists leftover files in the Windows temp folder, rebuilds the process list itself and
        /// exports four SQL queries. It also copies EWS, website, sync and install folders using
        /// the GlobalVars extension and name filters. As in the Solr path, the form lookup runs
        /// outside the try, so a missing or duplicate main form throws to the caller.
        /// </summary>
        public static void JallavikLogCollection(string strSaveLocation, KeyEventArgs PressedKeys)
        {
            frmRalbeTia MainForm = Application.OpenForms.OfType<frmRalbeTia>().Single();

            try
            {

                // Same Shift+L test; the global flag is overwritten on each run.
                GlobalVars.blShowLogs = PressedKeys != null && PressedKeys.KeyData == (Keys.L | Keys.Shift);

                if (GlobalVars.blShowLogs)
                {
                    MainForm.lstStatus.Items.Clear();
                    MainForm.pnllstStatus.BringToFront();
                    MainForm.pnllstStatus.Visible = true;
                    MainForm.btnCloseStatus.Enabled = false;
                    MainForm.lblCollectorStatus.Visible = false;
                    Form.ActiveForm.Height = 282;
                }

                LogWriter.WriteListLogEntry("Collecting CMS Logs");
                Application.DoEvents();
                // Start the Log Collection process
                LogWriter.WriteListLogEntry("Starting CMS Log Collection");
                LogWriter.WriteTxtLogEntry("Starting CMS Log Collection");

                LogWriter.WriteTxtLogEntry("=====New-CMS-Log-Collection======" + Environment.NewLine + "CMS Log Collection Initiated - " + string.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now));
                LogWriter.WriteEventLogEntry("CMS Log Collection Initiated - " + string.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now));

                // Create the name of the Server or Customer etc...
                if (Directory.Exists(GlobalVars.strTEMPFolder))
                {

                    #region CreateTemFolderStructure

                    // Create the folder name based on the server name or customer the log pack is for plus time stamp
                    GlobalVars.strZipName = "CMSLogs - " + GlobalVars.strFolderName;

                    // Example: folder name 'X' gives <TEMP>\CMSLogCollector\CMSLogs - X; the whole
                    // CMSLogCollector tree is removed first.
                    GlobalVars.strLogSavePath = GlobalVars.strTEMPFolder + @"\CMSLogCollector\" + GlobalVars.strZipName;
                    int intCntr;

                    // Clean up any existing files
                    if (Directory.Exists(GlobalVars.strTEMPFolder + @"\CMSLogCollector"))
                    {
                        LogWriter.WriteListLogEntry("Waiting to Delete Temp Folder/Files");
                        LogWriter.WriteTxtLogEntry("Waiting to Delete Temp Folder/Files");
                        // Recursive delete; a locked file throws to the outer catch.
                        Directory.Delete(GlobalVars.strTEMPFolder + @"\CMSLogCollector", true);

                        // At most 999 passes before giving up, repainting the status controls on
                        // every third pass.
                        intCntr = 0;
                        while (Directory.Exists(GlobalVars.strTEMPFolder + @"\CMSLogCollector"))
                        {
                            intCntr++;
                            if (intCntr > 999) { break; }

                            if (intCntr % 3 == 0)
                            {
                                MainForm.lstStatus.Refresh();
                                MainForm.pnllstStatus.Refresh();
                                MainForm.btnCloseStatus.Refresh();
                                Form.ActiveForm?.Refresh();
                            }
                            Application.DoEvents();
                        }

                        // A leftover folder is logged and the run continues.
                        if (Directory.Exists(GlobalVars.strTEMPFolder + @"\CMSLogCollector"))
                        {
                            LogWriter.WriteListLogEntry("Error Deleting " + GlobalVars.strTEMPFolder + @"\CMSLogCollector");
                            LogWriter.WriteTxtLogEntry("Error Deleting " + GlobalVars.strTEMPFolder + @"\CMSLogCollector");
                            LogWriter.WriteEventLogEntry("InitiateLogCollection - Error Deleting " + GlobalVars.strTEMPFolder + @"\CMSLogCollector", false, true);
                        }
                        else
                        {
                            LogWriter.WriteListLogEntry(GlobalVars.strTEMPFolder + @"\CMSLogCollector" + " Temp Folder Deleted");
                            LogWriter.WriteTxtLogEntry(GlobalVars.strTEMPFolder + @"\CMSLogCollector" + " Temp Folder Deleted");
                        }

                    }

                    // Create the folder structure
                    LogWriter.WriteListLogEntry("Creating LogCollector Temp Folder");
                    LogWriter.WriteTxtLogEntry("Creating LogCollector Temp Folder");
                    // Creates the pack folder and any missing parent, then waits for it with the
                    // same bounded loop.
                    Directory.CreateDirectory(GlobalVars.strLogSavePath);

                    intCntr = 0;
                    while (!Directory.Exists(GlobalVars.strLogSavePath))
                    {
                        intCntr++;
                        if (intCntr > 999) { break; }

                        if (intCntr % 3 == 0)
                        {
                            MainForm.lstStatus.Refresh();
                            MainForm.pnllstStatus.Refresh();
                            MainForm.btnCloseStatus.Refresh();
                            Form.ActiveForm?.Refresh();
                        }
                        Application.DoEvents();
                    }


                    // On failure the collection block is skipped, but the zip steps after the
                    // region still run.
                    if (!Directory.Exists(GlobalVars.strLogSavePath))
                    {

                        LogWriter.WriteListLogEntry("Error Creating " + GlobalVars.strLogSavePath);
                        LogWriter.WriteTxtLogEntry("Error Creating " + GlobalVars.strLogSavePath);
                        LogWriter.WriteEventLogEntry("InitiateLogCollection - Error Creating " + GlobalVars.strLogSavePath, false, true);

                    }
                    else
                    {

                        LogWriter.WriteListLogEntry("LogCollector Temp Folder Created");
                        LogWriter.WriteTxtLogEntry("LogCollector Temp Folder Created");

                        //Write Services list to file
                        LogWriter.WriteListLogEntry("Writing Services To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Services To The Collector");
                        // Trailing backslash added here, so every later destination is the pack
                        // path plus a name, e.g. ...\CMSLogs - X\Sync.
                        GlobalVars.strLogSavePath = GlobalVars.strLogSavePath + @"\";

                        var strLine = "";
                        // Same row format as the Solr services file; only the output name differs.
                        foreach (ListViewItem Item in MainForm.lstvInstalledServices.Items)
                        {
                            strLine = strLine + Item.Text + " - Status: " + Item.Tag + Environment.NewLine;
                        }
                        ExportToTXT.WriteTxtToFile("InstalledJallavikServices.txt", GlobalVars.strLogSavePath, strLine);

                        //Write Win service tmp files to file
                        var strTmpFiles = "";

                        LogWriter.WriteListLogEntry("Writing tmp files To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing tmp files To The Collector");
                        // Three passes over C:\Windows\Temp, one per extension (.tmp, .err, .out),
                        // each returning text that is appended in that order; the combined text
                        // goes into one file. The folder path is fixed, not read from the
                        // environment.
                        strTmpFiles = strTmpFiles + ExportToTXT.WriteFileOrFoldersListToTxt("C:\\Windows\\Temp", GlobalVars.strLogSavePath, "", ".tmp", true);
                        strTmpFiles = strTmpFiles + ExportToTXT.WriteFileOrFoldersListToTxt("C:\\Windows\\Temp", GlobalVars.strLogSavePath, "", ".err", true);
                        strTmpFiles = strTmpFiles + ExportToTXT.WriteFileOrFoldersListToTxt("C:\\Windows\\Temp", GlobalVars.strLogSavePath, "", ".out", true);
                        ExportToTXT.WriteTxtToFile("Win Temp Folder Files.txt", GlobalVars.strLogSavePath, strTmpFiles);

                        // Same environment summary call as the Solr pack, made once the temp
                        // listing is written.
                        ExportToTXT.OutputInfoToTxt(GlobalVars.strLogSavePath);

                        //Get CPU usage as text file. Always do this in case we can't query performance counters with WMI

                        LogWriter.WriteListLogEntry("Writing Memory And CPU information To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Memory And CPU information To The Collector");
                        // The DoEvents calls between writes only keep the window painting; they do
                        // not change what is written.
                        System.Windows.Forms.Application.DoEvents();
                        ExportToTXT.WriteTxtToFile("CPU Cores Usage.txt", GlobalVars.strLogSavePath, SystemResourceUsage.strCPUCoreUsageInfo);
                        System.Windows.Forms.Application.DoEvents();

                        //Get Mem usage as text file. Always do this in case we can't query performance counters with WMI
                        ExportToTXT.WriteTxtToFile("Memory Usage Info.txt", GlobalVars.strLogSavePath, SystemResourceUsage.strMemoryUsageInfo);
                        System.Windows.Forms.Application.DoEvents();

                        LogWriter.WriteListLogEntry("Writing Running Processes To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing Running Processes To The Collector");
                        // Replaces the shared GlobalVars.strProcessList with a fresh snapshot, so
                        // the CSV reflects processes at this moment, and any later reader of that
                        // list sees this snapshot.
                        GlobalVars.strProcessList = new List<string>();
                        // Header names the three fields formatted for each process below.
                        const string strHeader = "Process Name,PID,Working Set 64";
                        GlobalVars.strProcessList.Add(strHeader); //Write Process List Header to List array

                        //Query all the processes currently active
                        foreach (Process proc in Process.GetProcesses())
                        {
                            Application.DoEvents();
                            // One row per process: name, PID and the working set converted to
                            // UInt64 and passed through ConvertBytes.
                            GlobalVars.strProcessList.Add(string.Format("{0},{1},{2}", proc.ProcessName, proc.Id, SystemResourceUsage.ConvertBytes(Convert.ToUInt64(proc.WorkingSet64))));
                        }

                        //Write List array to CSV file
                        ExportToTXT.exportToCSVfile(GlobalVars.strLogSavePath + "Running Processes List.csv", GlobalVars.strProcessList);
                        System.Windows.Forms.Application.DoEvents();

                        // Get SQL CMS table data

                        //get asset server table
                        LogWriter.WriteListLogEntry("Writing 'Asset Server Table' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'Asset Server Table' To The Collector");
                        // Each call passes a title, a table name and a column expression, '*' for
                        // all columns; no output path is passed, so where the result lands is
                        // decided inside ExportSQL.
                        ExportSQL.GetSQLData("Asset Server Table", "assetservertable", "*");
                        System.Windows.Forms.Application.DoEvents();

                        // Get scheduler table
                        LogWriter.WriteListLogEntry("Writing 'Scheduler Table' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'Scheduler Table' To The Collector");
                        ExportSQL.GetSQLData("Scheduler Table", "scheduler", "*");
                        System.Windows.Forms.Application.DoEvents();

                        // Get settings table
                        LogWriter.WriteListLogEntry("Writing 'Settings Table' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'Settings Table' To The Collector");
                        ExportSQL.GetSQLData("Settings Table", "settings", "*");
                        System.Windows.Forms.Application.DoEvents();

                        // Get settings version table
                        LogWriter.WriteListLogEntry("Writing 'CMS DB Version' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'CMS DB Version' To The Collector");
                        // Selects only the version column, converted to varchar(50) and aliased
                        // 'CMS DB Version'.
                        ExportSQL.GetSQLData("CMS DB Version", " settings", "Convert(varchar(50),version) As [CMS DB Version]");
                        System.Windows.Forms.Application.DoEvents();

                        //Proxy Server Settings

                        // Current User
                        GetProxySettings.keyROOT = HKCU;
                        // Same three-root proxy dump as the Solr path; keyROOT is set before each
                        // WriteSettings call.
                        WriteProxySettingsToLogs.WriteSettings("Current User " + "'" + GlobalVars.strCurrentUserName + "'");

                        // Parent User
                        if (GlobalVars.strCurrentUserSID != GlobalVars.strParentUserSID)
                        {
                            GetProxySettings.keyROOT = HKU;
                            WriteProxySettingsToLogs.WriteSettings("Parent User " + "'" + GlobalVars.strParentUserName + "'", GlobalVars.strParentUserSID);
                        }
                        // Local Machine
                        GetProxySettings.keyROOT = HKLM;
                        WriteProxySettingsToLogs.WriteSettings("'Local Machine Settings'");

                        #region Set File Filter/List

                        // Shared filter set to the default extension list for the EWS and website
                        // copies.
                        GetFiles.FileFilterlist = new List<Filterlist>();
                        GetFiles.FileFilterlist.AddRange(GlobalVars.DefaultFileExtList);

                        #endregion

                        // Get the EWS Directories data
                        if (GlobalVars.JallavikBasePath != "")
                        {
                            foreach (DirectoryInfo ewsdir in GlobalVars.ArrEWSDir)
                            {
                                // The pack folder name is 'EWS' plus the last two characters of
                                // the folder path. Example: '...\Site01' gives 'EWS01'. Two
                                // folders ending in the same two characters write into the same
                                // pack folder.
                                var strEWSText = "EWS" + ewsdir.FullName.Substring(ewsdir.FullName.Length - 2, 2);

                                LogWriter.WriteListLogEntry("Writing 'EWS Config Files And Certs' To The Collector");
                                LogWriter.WriteTxtLogEntry("Writing 'EWS Config Files And Certs' To The Collector");
                                // Three copies per EWS folder: its root, its database sub-folder
                                // and its log sub-folder, each into a matching pack sub-folder.
                                GetFiles.GetLogFiles(ewsdir.FullName, GlobalVars.strLogSavePath + strEWSText, false, false, 0, false, true);

                                LogWriter.WriteListLogEntry("Writing 'EWS Database Files' To The Collector");
                                LogWriter.WriteTxtLogEntry("Writing 'EWS Database Files' To The Collector");
                                // FullName from GetDirectories has no trailing separator, so one
                                // is added before each sub-folder name.
                                GetFiles.GetLogFiles(ewsdir.FullName + "\\database", GlobalVars.strLogSavePath + strEWSText + "\\Database", false, false, 0, false,false);

                                LogWriter.WriteListLogEntry("Writing 'EWS Logs' To The Collector");
                                LogWriter.WriteTxtLogEntry("Writing 'EWS Logs' To The Collector");
                                // The log copy is the only one here that passes true first and 3
                                // as the numeric argument; the root and database copies pass false
                                // and 0, and only the root copy passes true last.
                                GetFiles.GetLogFiles(ewsdir.FullName + "\\log", GlobalVars.strLogSavePath + strEWSText + "\\Logs", true, false, 3,false,false);
                            }
                        }
                        else
                        {
                            LogWriter.WriteListLogEntry("Writing 'EWS Config Files And Certs' To The Collector");
                            LogWriter.WriteTxtLogEntry("Writing 'EWS Config Files And Certs' To The Collector");
                            // EWSLogPath is joined to 'database' and 'log' with no separator, so
                            // it must end in a backslash; e.g. 'D:\EWS\' gives 'D:\EWS\database'.
                            GetFiles.GetLogFiles(GlobalVars.EWSLogPath, GlobalVars.strLogSavePath + "EWS", false, false, 0, false, true);

                            LogWriter.WriteListLogEntry("Writing 'EWS Database' To The Collector");
                            LogWriter.WriteTxtLogEntry("Writing 'EWS Database' To The Collector");
                            GetFiles.GetLogFiles(GlobalVars.EWSLogPath + "database", GlobalVars.strLogSavePath + "EWS\\Database", false, false, 0, false,false);

                            LogWriter.WriteListLogEntry("Writing 'EWS Logs' To The Collector");
                            LogWriter.WriteTxtLogEntry("Writing 'EWS Logs' To The Collector");
                            GetFiles.GetLogFiles(GlobalVars.EWSLogPath + "log", GlobalVars.strLogSavePath + "EWS\\Logs", true, false, 3,false,false);

                            
                        }

                        LogWriter.WriteListLogEntry("Writing 'Website Dir List' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'Website Dir List' To The Collector");
                        // Lists the tree at the path typed in txtRootSitePath into Website\Website
                        // Folders.txt; the text box value is used as is, with no existence check
                        // here.
                        ExportToTXT.WriteFileOrFoldersListToTxt(MainForm.txtRootSitePath.Text,GlobalVars.strLogSavePath + "Website\\","Website Folders.txt", "", false);

                        // Get Website Folder data
                        
                            LogWriter.WriteListLogEntry("Writing 'Website Config Files and Certs' To The Collector");
                            LogWriter.WriteTxtLogEntry("Writing 'Website Config Files and Certs' To The Collector");
                            // Copies from the same site root with the extension filter still in
                            // place.
                            GetFiles.GetLogFiles(MainForm.txtRootSitePath.Text, GlobalVars.strLogSavePath + "Website", false, false, 0, false,true);
                        
                        GetFiles.FileFilterlist = null;

                        // Switches the shared filter to the default file-name list for the sync
                        // copy; it is cleared again right after.
                        GetFiles.FileFilterlist = new List<Filterlist>();
                        GetFiles.FileFilterlist.AddRange(GlobalVars.DefaultFileNameList);

                        //Get Sync folder content
                        LogWriter.WriteListLogEntry("Writing 'Sync Folder Content' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'Sync Folder Content' To The Collector");
                        // The only call in this file that passes true as the sixth argument.
                        GetFiles.GetLogFiles(GlobalVars.strSyncPath, GlobalVars.strLogSavePath + "Sync", false, false, 0, true, false);

                        GetFiles.FileFilterlist = null;

                        // Get CMS Install Log files if avaialble
                        if (Directory.Exists(GlobalVars.JallavikInstallLogsPath))
                        {
                            LogWriter.WriteListLogEntry("Writing 'CMS Install Log Files' To The Collector");
                            LogWriter.WriteTxtLogEntry("Writing 'CMS Install Log Files' To The Collector");
                            GetFiles.GetLogFiles(GlobalVars.JallavikInstallLogsPath, GlobalVars.strLogSavePath + "CMS-InstallLogs", false, false, 0,false,false);
                        }
                        // Export application event log
                        LogWriter.WriteListLogEntry("Writing 'Application Event logs' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'Application Event logs' To The Collector");
                        // Application and System logs as in the Solr pack, then the two product
                        // logs JallavikL4 and JallavikL2, all passing the same 3.
                        GetEventLog.ExportEvtLogs(GlobalVars.strLogSavePath, "Application", 3);

                        // Export system event log
                        LogWriter.WriteListLogEntry("Writing 'System Event logs' To The Collector");
                        LogWriter.WriteTxtLogEntry("Writing 'System Event logs' To The Collector");
                        GetEventLog.ExportEvtLogs(GlobalVars.strLogSavePath, "System", 3);

                        // Export L4 event log
                        LogWriter.WriteListLogEntry("Attempting To Writing 'L4 Event logs' To The Collector");
                        LogWriter.WriteTxtLogEntry("Attempting To Writing 'L4 Event logs' To The Collector");
                        GetEventLog.ExportEvtLogs(GlobalVars.strLogSavePath, "JallavikL4", 3);

                        // Export L2 event log
                        LogWriter.WriteListLogEntry("Attempting To Writing 'L2 Event logs' To The Collector");
                        LogWriter.WriteTxtLogEntry("Attempting To Writing 'L2 Event logs' To The Collector");
                        GetEventLog.ExportEvtLogs(GlobalVars.strLogSavePath, "JallavikL2", 3);
                    }
                    #endregion
                    // Start Zipping Files
                    var strFileNewZip = strSaveLocation + @"\" + GlobalVars.strZipName + ".zip";
                    // Zip path and both zip calls match the Solr path; this block sits outside the
                    // collection region and runs even when the pack folder could not be created.
                    LogWriter.WriteListLogEntry("Zipping Logs To " + strFileNewZip);
                    LogWriter.WriteTxtLogEntry("Zipping Logs To " + strFileNewZip);
                    GlobalVars.NewZip();

                    // Zip up files in template directories
                    Zipper.ZipFFile(GlobalVars.strLogSavePath, strFileNewZip, false, GlobalVars.strZipName);

                    LogWriter.WriteListLogEntry("CMS Log File Collection Complete");
                    LogWriter.WriteTxtLogEntry("CMS Log File Collection Complete");

                    //Inject the LC AppLogs into the Zip - Always do this as zip check needs this
                    LogWriter.WriteListLogEntry("Injecting LogCollector Log file into Zip");
                    LogWriter.WriteTxtLogEntry("Injecting LogCollector Log file into Zip");
                    // LCAppLogs is resolved next to the executable and passed to the second zip
                    // call on the same file, after the pack itself.
                    string strThisExeFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                    var strLCAppLogsFolder = strThisExeFilePath + "\\LCAppLogs\\";
                    Zipper.ZipFFile(strLCAppLogsFolder, strFileNewZip, true, "LCAppLogs\\");

                    LogWriter.WriteListLogEntry("LogCollector Log File Injected into Zip");
                    LogWriter.WriteTxtLogEntry("LogCollector Log File Injected into Zip");

                    // Completion UI as in the Solr path: label text when the panel is hidden,
                    // close button when it is shown.
                    if (!GlobalVars.blShowLogs)
                    {
                        MainForm.lblCollectorStatus.Text = "CMS Log File Collection Complete";
                    }
                    else
                    {
                        MainForm.btnCloseStatus.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs under the Jallavik name and re-enables the close button; the completion
                // label is left unchanged.
                LogWriter.WriteListLogEntry("Error Collecting Jallavik Logs - JallavikLogCollection", true, ex);
                LogWriter.WriteTxtLogEntry("Error Collecting Jallavik Logs - JallavikLogCollection", true, ex);
                LogWriter.WriteEventLogEntry("Error Collecting Jallavik Logs - JallavikLogCollection", true, false, ex);
                MainForm.btnCloseStatus.Enabled = true;

            }
        }
        #endregion
    }
}
