/*
 * Reads settings from the web.config document held in GlobalVars.WEBXMLDoc and puts them into
 * GlobalVars and text boxes on the main form. Each Extract method first sets its result to a
 * sentinel such as "Missing", then overwrites it if the element or attribute is found, so a
 * missing setting is shown as that sentinel. LoadEWSWEBConfig.LoadConfig calls these methods one
 * after another once the document has loaded. ExtractSiteVer also picks and loads the EWS config
 * file and calls GetEWSConfgData, using service paths that GetInstalledServices.GetServices has
 * stored. Each method logs and swallows its own exception, so one failing method doesn't stop the
 * ones called after it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using RalbeTia.Models;              // Log Writing - LogWriter.WriteTxtLogEntry

namespace RalbeTia.Models
{
    /// <summary>
    /// Every method reads the shared GlobalVars.WEBXMLDoc, which XMLLoader.LoadXMLConfig has to
    /// load first.
    /// </summary>
    internal static class GetWEBConfigData
    {
        /// <summary>
        /// Sets strSiteLogLevelSetting and txtSiteLogLevel from the add entry named "LogLevel"
        /// under system.diagnostics.
        /// </summary>
        public static void ExtractSiteLogLevelSetting()
        {
            frmRalbeTia frmRalbeTia = Application.OpenForms.OfType<frmRalbeTia>().Single();  //  Get to access to the main form and the textbox value objects
            //  Clear the SiteLogLevelSetting
            GlobalVars.strSiteLogLevelSetting = "Missing";
            XmlNodeList xmlConfigSystemDiagnostics = null;
            XmlNodeList xmlConfigSystemDiagnosticsNodes = null;
            try
            {
                xmlConfigSystemDiagnostics = GlobalVars.WEBXMLDoc.GetElementsByTagName("system.diagnostics");
                // XmlNodeList's indexer returns null when the list is empty, so without a
                // system.diagnostics element this line throws; the global then stays "Missing" and
                // the text box isn't updated.
                xmlConfigSystemDiagnosticsNodes = xmlConfigSystemDiagnostics[0].FirstChild.SelectNodes("add");
                for (int i = 0; i <= xmlConfigSystemDiagnosticsNodes.Count - 1; i++)
                {
                    if (xmlConfigSystemDiagnosticsNodes[i].Attributes["name"] != null)
                    {
                        // The name must match "LogLevel" exactly, including case, and the loop
                        // stops at the first match.
                        if (xmlConfigSystemDiagnosticsNodes[i].Attributes["name"].Value == "LogLevel")
                        {
                            // A matching entry with no value attribute throws here, which skips
                            // the text box update.
                            GlobalVars.strSiteLogLevelSetting = xmlConfigSystemDiagnosticsNodes[i].Attributes["value"].Value;
                            break;
                        }
                    }
                }
                frmRalbeTia.txtSiteLogLevel.Text = GlobalVars.strSiteLogLevelSetting;
                frmRalbeTia = null;
                xmlConfigSystemDiagnostics = null;
                xmlConfigSystemDiagnosticsNodes = null;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Collecting Site LogLevel Setting - ExtractSiteLogLevelSetting",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Collecting Site LogLevel Setting - ExtractSiteLogLevelSetting",
                    true, false, UnhandledException);
            }
            finally
            {
                frmRalbeTia = null;
                xmlConfigSystemDiagnostics = null;
                xmlConfigSystemDiagnosticsNodes = null;
            }
        }
        /// <summary>
        /// Sets strSiteDebugSetting from the compilation element's debug attribute and shows it in
        /// upper case.
        /// </summary>
        public static void ExtractSiteDebugSetting()
        {
            frmRalbeTia frmRalbeTia = Application.OpenForms.OfType<frmRalbeTia>().Single();  //  Get to access to the main form and the textbox value objects
            //  Clear the SiteDebugSetting
            GlobalVars.strSiteDebugSetting = "Missing";
            XmlNodeList xmlConfigCompilation = null;
            try
            {
                xmlConfigCompilation = GlobalVars.WEBXMLDoc.GetElementsByTagName("compilation");
                // When the attribute is absent, the global becomes "Missing" but
                // txtSiteDebugEnabled keeps its earlier text, because the text box is only written
                // inside this branch.
                if (xmlConfigCompilation[0].Attributes["debug"] != null)
                {
                    GlobalVars.strSiteDebugSetting = xmlConfigCompilation[0].Attributes["debug"].Value;
                    frmRalbeTia.txtSiteDebugEnabled.Text = GlobalVars.strSiteDebugSetting.ToUpper();
                }
                frmRalbeTia = null;
                xmlConfigCompilation = null;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Collecting Site Debug Setting - ExtractSiteDebugSetting",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Collecting Site Debug Setting - ExtractSiteDebugSetting",
                    true, false, UnhandledException);
            }
            finally
            {
                frmRalbeTia = null;
                xmlConfigCompilation = null;
            }
        }

        /// <summary>
        /// Sets only GlobalVars.strSiteCustomErrorSetting, from the first customErrors element's
        /// mode attribute; no form control is touched.
        /// </summary>
        public static void ExtractSiteCustomErrorSetting()
        {
            //  Clear the SiteCustomErrorSetting
            GlobalVars.strSiteCustomErrorSetting = "Missing";
            XmlNodeList xmlConfigCustomErrors = null;
            try
            {
                // Without a customErrors element, the next line throws and the setting stays
                // "Missing".
                xmlConfigCustomErrors = GlobalVars.WEBXMLDoc.GetElementsByTagName("customErrors");
                if (xmlConfigCustomErrors[0].Attributes["mode"] != null)
                {
                    GlobalVars.strSiteCustomErrorSetting = xmlConfigCustomErrors[0].Attributes["mode"].Value;
                }
                xmlConfigCustomErrors = null;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Collecting Site Custom Error Settingng - ExtractSiteCustomErrorSetting",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Collecting Site Custom Error Setting - ExtractSiteCustomErrorSetting",
                    true, false, UnhandledException);
            }
            finally
            {
                xmlConfigCustomErrors = null;
            }
        }
        /// <summary>
        /// Reads the version, service pack, build and patch from appSettings, shows them on the
        /// form, then uses the version to choose and load the EWS config and read its settings.
        /// </summary>
        public static void ExtractSiteVer()
        {
            frmRalbeTia frmRalbeTia = Application.OpenForms.OfType<frmRalbeTia>().Single();  //  Get to access to the main form and the textbox value objects

            // "Missing" and "Unknown" work as sentinels; the checks below compare against these
            // exact strings.
            string strSiteEK_Version = "Missing";
            string strSiteEK_ServicePack = "Missing";
            string strSiteEK_BuildNumber = "Missing";
            string strSiteEK_InstallBuild = "Missing";
            string strSiteEK_PatchUpdate = "Unknown";
            XmlNodeList xmlConfigAppSettings = null;
            XmlNodeList xmlConfigAppSettingsNodes = null;
            try
            {
                xmlConfigAppSettings = GlobalVars.WEBXMLDoc.GetElementsByTagName("appSettings");
                xmlConfigAppSettingsNodes = xmlConfigAppSettings[0].SelectNodes("add");
                for (int i = 0; i <= xmlConfigAppSettingsNodes.Count - 1; i++)
                {
                    if (xmlConfigAppSettingsNodes[i].Attributes["key"] != null)
                    {
                        // Keys are compared in lower case; ek_version and ek_cmsversion both write
                        // the version, so the one later in the file wins.
                        switch (xmlConfigAppSettingsNodes[i].Attributes["key"].Value.ToLower())
                        {
                            case "ek_version":
                                // An entry with a key but no value attribute throws here, and the
                                // rest of the method is skipped.
                                strSiteEK_Version = xmlConfigAppSettingsNodes[i].Attributes["value"].Value;
                                break;
                            case "ek_cmsversion":
                                strSiteEK_Version = xmlConfigAppSettingsNodes[i].Attributes["value"].Value;
                                break;
                            case "ek_servicepack":
                                strSiteEK_ServicePack = xmlConfigAppSettingsNodes[i].Attributes["value"].Value;
                                break;
                            case "ek_buildnumber":
                                strSiteEK_BuildNumber = xmlConfigAppSettingsNodes[i].Attributes["value"].Value;
                                break;
                            case "ek_installbuild":
                                strSiteEK_InstallBuild = xmlConfigAppSettingsNodes[i].Attributes["value"].Value;
                                break;
                            case "ek_patchupdate":
                                strSiteEK_PatchUpdate = xmlConfigAppSettingsNodes[i].Attributes["value"].Value;
                                break;
                        }
                    }
                }
                xmlConfigAppSettings = null;
                xmlConfigAppSettingsNodes = null;
                if (strSiteEK_InstallBuild != "Missing")
                {
                    // Only an install build with exactly five parts sets the patch; "9.1.0.42.3"
                    // gives "3" and overrides any ek_patchupdate value.
                    string[] Version = strSiteEK_InstallBuild.Split('.');
                    //Strips the Install_Build value, the last part gives the patch version
                    if (Version.Length == 5)
                    {
                        strSiteEK_PatchUpdate = Version[Version.Length - 1];
                    }
                }
                //If any version key is present, an unknown patch becomes None, otherwise only the last part of the patch is kept
                if (strSiteEK_Version != "Missing" || strSiteEK_ServicePack != "Missing" || strSiteEK_BuildNumber != "Missing")
                {
                    if (strSiteEK_PatchUpdate == "Unknown")
                    {
                        strSiteEK_PatchUpdate = "None";
                    }
                    else
                    {
                        // A dotted patch value keeps only its last part, so "2.7" becomes "7". If
                        // none of the version, service pack and build keys are present, the patch
                        // is left as read, or as "Unknown".
                        if (strSiteEK_PatchUpdate.Contains("."))
                        {
                            string[] strInstallBuild = strSiteEK_PatchUpdate.Split('.');
                            strSiteEK_PatchUpdate = strInstallBuild[strInstallBuild.Length - 1];
                        }
                    }
                }
                frmRalbeTia.txtSiteVer.Text = strSiteEK_Version;
                if (strSiteEK_BuildNumber != "Missing")
                {
                    string[] BuildArray = strSiteEK_BuildNumber.Split('.');
                    strSiteEK_BuildNumber = BuildArray[BuildArray.Length - 1];
                }
                frmRalbeTia.txtSiteBuild.Text = strSiteEK_BuildNumber;
                frmRalbeTia.txtSiteSP.Text = strSiteEK_ServicePack;
                frmRalbeTia.txtSiteCU.Text = strSiteEK_PatchUpdate;
                // The first three parts, with missing ones taken as 0, are joined and read as one
                // integer, for example "8.6.1" becomes 861 and "8.5" becomes 850. If the version is
                // "Missing" or not numeric, this throws and the catch skips the whole EWS step. The
                // 850 and 860 limits compare these joined digits.
                int SiteVersion = int.Parse(string.Join("", (strSiteEK_Version + ".0.0").Split('.').Take(3)));
                // JallavikSrv3Path and JallavikSrv4Path are filled by
                // GetInstalledServices.GetServices; if it hasn't run, the config path is only the
                // bare file name. A two-digit major version such as "10.0" joins to 1000 and takes
                // the version 4 path.
                if (SiteVersion < 850)
                {
                    GlobalVars.EWSLogPath = GlobalVars.JallavikSrv3Path;
                    GlobalVars.EWSConfigPath = GlobalVars.JallavikSrv3Path + "Jallavik.ASM.JallavikServices30.exe.config";
                }
                else
                {
                    GlobalVars.EWSLogPath = GlobalVars.JallavikSrv4Path;
                    GlobalVars.EWSConfigPath = GlobalVars.JallavikSrv4Path + "Jallavik.ASM.JallavikServices40.exe.config";
                }
                // The EWS file is loaded for every version; the version only decides which
                // GetEWSConfgData methods run on it.
                bool EWS_Config_Loaded = XMLLoader.LoadXMLConfig(GlobalVars.EWSConfigPath, "EWS");
                // Below 860, lblEWSVersionMsg is shown and only the log settings are read; from
                // 860 up, the EWS version is read as well.
                if (SiteVersion < 860)
                {
                    frmRalbeTia.lblEWSVersionMsg.Visible = true;
                    if (EWS_Config_Loaded)
                    {
                        GetEWSConfgData.ExtractEWSLogSettings();
                    }
                }
                else
                {
                    frmRalbeTia.lblEWSVersionMsg.Visible = false;
                    if (EWS_Config_Loaded)
                    {
                        GetEWSConfgData.ExtractEWSVer();
                        GetEWSConfgData.ExtractEWSLogSettings();
                    }
                }
                frmRalbeTia = null;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Collecting Web Version - ExtractSiteVer",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Collecting Web Version - ExtractSiteVer",
                    true, false, UnhandledException);
            }
            finally
            {
                frmRalbeTia = null;
                xmlConfigAppSettings = null;
                xmlConfigAppSettingsNodes = null;
            }
        }
        /// <summary>
        /// Finds the add entry named "jallavik.dbconnection", ignoring case, in connectionStrings
        /// and splits its connection string into the server, database, security, user and password
        /// globals.
        /// </summary>
        public static void ExtractDBConfig()
        {
            XmlNodeList xmlConfigConnStrNode = null;
            XmlNodeList xmlConfigConnStrNodes = null;
            try
            {
                xmlConfigConnStrNode = GlobalVars.WEBXMLDoc.GetElementsByTagName("connectionStrings");  //  Connection String Section
                // A configSource attribute means the strings are kept in another file, so the
                // method shows a message box and returns without reading anything.
                if (xmlConfigConnStrNode[0].Attributes["configSource"] != null)
                {
                    MessageBox.Show("Invalid SQL ConnectionString Configuration Found");
                    xmlConfigConnStrNode = null;
                    return;
                }
                xmlConfigConnStrNodes = xmlConfigConnStrNode[0].SelectNodes("add");
                for (int i = 0; i <= xmlConfigConnStrNodes.Count - 1; i++)
                {
                    if (xmlConfigConnStrNodes[i].Attributes["name"] != null)
                    {
                        if (xmlConfigConnStrNodes[i].Attributes["name"].Value.ToLower() == "jallavik.dbconnection")
                        {
                            if (xmlConfigConnStrNodes[i].Attributes["connectionString"] != null)
                            {
                                GlobalVars.ConnStr = xmlConfigConnStrNodes[i].Attributes["connectionString"].Value;
                                // "server=S1;database=D1;integrated security=SSPI;" splits into
                                // four pieces; the empty last piece is skipped by the check below.
                                GlobalVars.ConnStrSplit = GlobalVars.ConnStr.Split(';');
                                foreach (string EachKeyValue in GlobalVars.ConnStrSplit)
                                {
                                    if ((EachKeyValue != null) && (EachKeyValue != ""))
                                    {
                                        // Only the first '=' splits, so a value may itself contain
                                        // '='. A piece with no '=' makes Substring throw, and
                                        // parsing stops at that piece.
                                        int intfirstequalsign = EachKeyValue.IndexOf("=", 0, EachKeyValue.Length);
                                        string strkey = EachKeyValue.Substring(0, intfirstequalsign);
                                        string strvalue = EachKeyValue.Substring(intfirstequalsign + 1, EachKeyValue.Length - (intfirstequalsign + 1));
                                        // Keys are matched exactly as written, with no trimming or
                                        // case folding, so "Server" or " database" are ignored.
                                        switch (strkey)
                                        {
                                            case "server":
                                                GlobalVars.strSQLServerName = strvalue;
                                                break;
                                            case "database":
                                                GlobalVars.strSQLDBName = strvalue;
                                                break;
                                            case "integrated security":
                                                // bool.Parse accepts only true or false, ignoring
                                                // case; the SSPI keyword also means true.
                                                GlobalVars.blSQLIsIntegratedSecurity = strvalue.ToLower() == "sspi" || bool.Parse(strvalue);
                                                break;
                                            case "user":
                                                GlobalVars.strSQLDBUserName = strvalue;
                                                break;
                                            case "pwd":
                                                GlobalVars.strSQLPassword = strvalue;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                xmlConfigConnStrNode = null;
                xmlConfigConnStrNodes = null;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Collecting DB Config - ExtractDBConfig",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Collecting DB Config - ExtractDBConfig",
                    true, false, UnhandledException);
            }
            finally
            {
                xmlConfigConnStrNode = null;
                xmlConfigConnStrNodes = null;
            }
        }
    }
}
