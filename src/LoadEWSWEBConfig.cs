/*
 * Loads a site's web.config and, through GetWEBConfigData, fills GlobalVars and the main form with
 * its database, version, error, log-level and debug settings. If web.config is missing or won't
 * load, it falls back to the install base path from the registry and looks for a single EWS
 * service config to load instead. The main form's error labels are hidden at the start and shown
 * again only on the failures that set them. Failures are written to the text and event logs and
 * are not passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalbeTia.Models;              // Log Writing - LogWriter.WriteTxtLogEntry

namespace RalbeTia.Models
{
    internal static class LoadEWSWEBConfig
    {
        /// <summary>
        /// Called with the site root folder and instance name, which it stores in GlobalVars before
        /// anything is read.
        /// </summary>
        public static void LoadConfig(string strSitePath, string strSiteInstanceName)
        {
            // This lookup is outside the try, so if no main form, or more than one, is open, the
            // exception reaches the caller.
            frmRalbeTia frmCollector = Application.OpenForms.OfType<frmRalbeTia>().Single();
            bool webConfigXMLLoaded = false;
            // Set the Text control where the the web path is displayed
            frmCollector.lblEWSVersionMsg.Visible = false;
            // Error labels are reset on every call so that a previous site's errors don't stay
            // visible.
            frmCollector.lblEWSError.Visible = false;
            frmCollector.lblWEBError.Visible = false;
            GlobalVars.RootSitePath = strSitePath;
            GlobalVars.SiteInstanceName = strSiteInstanceName;
            frmCollector.txtRootSitePath.Text = GlobalVars.RootSitePath;



            GlobalVars.WEBConfigPath = GlobalVars.RootSitePath + "\\web.config";
            try
            {
                if (File.Exists(GlobalVars.WEBConfigPath))
                {
                    webConfigXMLLoaded = XMLLoader.LoadXMLConfig(GlobalVars.WEBConfigPath, "Web");  //  loads the web.config in the requested root path
                }
                else
                {
                    String strMessage = GlobalVars.RootSitePath;
                    LogWriter.WriteTxtLogEntry("LoadConfig - Error: Web.Config not Found for site - " + strMessage,
                        false, null);
                    LogWriter.WriteEventLogEntry("LoadConfig - Error: Web.Config not Found for site - " + strMessage,
                        false, true, null);
                    // Both error labels are shown only when the file is absent; if the file exists
                    // but won't load, the labels stay hidden.
                    frmCollector.lblWEBError.Visible = true;
                    frmCollector.lblEWSError.Visible = true;
                }
                // ExtractDBConfig runs first, and ExtractSiteVer needs GlobalVars.JallavikSrv3Path
                // or JallavikSrv4Path to be set by GetInstalledServices.GetServices beforehand.
                if (webConfigXMLLoaded)
                {
                    GetWEBConfigData.ExtractDBConfig();
                    GetWEBConfigData.ExtractSiteVer();
                    GetWEBConfigData.ExtractSiteCustomErrorSetting();
                    GetWEBConfigData.ExtractSiteLogLevelSetting();
                    GetWEBConfigData.ExtractSiteDebugSetting();
                }
                else
                {
                    LogWriter.WriteTxtLogEntry("LoadConfig - Error: Web Config Failed to load",
                        false, null);
                    LogWriter.WriteEventLogEntry("LoadConfig - Error: Web Config Failed to load",
                        false, true, null);
                    // The fallback runs both when web.config is absent and when it fails to load;
                    // GetJallavikBasePath returns "" on failure, which fails the Directory.Exists
                    // check below.
                    GlobalVars.JallavikBasePath = GetRegValues.GetJallavikBasePath();
                    GlobalVars.JallavikInstallLogsPath = GlobalVars.JallavikBasePath + @"\Logs";
                    GlobalVars.ArrEWSDir = new List<DirectoryInfo>();
                    DirectoryInfo dirEWS;
                    List<FileInfo> arrEWSFile = new List<FileInfo>();
                    if (Directory.Exists(GlobalVars.JallavikBasePath))
                    {
                        dirEWS = new DirectoryInfo(GlobalVars.JallavikBasePath);

                        //  Each directory holding the EWS currently like: JallavikWindowsService, JallavikWindowsService2, JallavikWindowsService3
                        GlobalVars.ArrEWSDir.AddRange(dirEWS.GetDirectories().Where(TempDir => TempDir.FullName.ToLower().Contains("jallavikwindowsservice")).ToList());
                        // The EWS folders are kept in GlobalVars.ArrEWSDir even when no config
                        // file is found in them.
                        if (GlobalVars.ArrEWSDir.Count > 0)
                        {
                            foreach (DirectoryInfo TempEWSDir in GlobalVars.ArrEWSDir)
                            {
                                dirEWS = new DirectoryInfo(TempEWSDir.FullName);
                                // The version 3 name is matched as a substring of the file name
                                // and the version 4 name must match exactly, both in lower case.
                                arrEWSFile.AddRange(dirEWS.GetFiles().Where(TempFile => TempFile.Name.ToLower().Contains("jallavik.asm.jallavikservices30.exe.config") || TempFile.Name.ToLower() == "jallavik.asm.jallavikservices40.exe.config").ToList());
                            }
                        }
                        // The EWS config is loaded only when exactly one candidate file exists
                        // across all folders, because it can't tell which of several is in use.
                        if (arrEWSFile.Count == 1)
                        {
                            bool EWS_Config_Loaded = XMLLoader.LoadXMLConfig(arrEWSFile[0].FullName, "EWS");
                            if (EWS_Config_Loaded)
                            {
                                frmCollector.lblEWSError.Visible = false;
                                GetEWSConfgData.ExtractEWSVer();
                                GetEWSConfgData.ExtractEWSLogSettings();
                            }
                        }
                        else
                        {
                            // Handles Situations where there is 0 or >1 EWS Config
                            string EWSError = "";
                            string EWSFileNames = "";
                            if (arrEWSFile.Count == 0)
                            {
                                EWSError = "No EWS Config Files found";
                            }
                            else
                            {
                                EWSError = "More than one EWS config file Found";
                                foreach (FileInfo eachFile in arrEWSFile)
                                {
                                    // With several candidates, each file name is put on its own
                                    // line in the log entry.
                                    EWSFileNames = EWSFileNames + Environment.NewLine + eachFile.Name;
                                }
                            }
                            LogWriter.WriteTxtLogEntry("LoadConfig - Error: EWS version could not be verified" + Environment.NewLine
                                + EWSError + Environment.NewLine + EWSFileNames,
                                 false, null);
                            LogWriter.WriteEventLogEntry("LoadConfig - Error: EWS version could not be verified" + Environment.NewLine
                                + EWSError + Environment.NewLine + EWSFileNames,
                                 false, true, null);
                            EWSFileNames = "";
                            arrEWSFile = null;
                            dirEWS = null;
                        }
                    }
                    else
                    {
                        LogWriter.WriteTxtLogEntry("LoadConfig - Error: No EWS Directory or EWS Files found",
                                 false, null);
                        LogWriter.WriteEventLogEntry("LoadConfig - Error: No EWS Directory or EWS Files found",
                                 false, true, null);
                    }
                }
                frmCollector = null;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("LoadConfig - Error: Error Loading XML Config Files",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("LoadConfig - Error: Error Loading XML Config Files",
                    true, false, UnhandledException);
            }
            finally
            {
                frmCollector = null;
            }
        }

    }
}
