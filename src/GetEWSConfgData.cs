/*
 * Reads settings from the appSettings section of the XML document in GlobalVars.EWSXMLDoc and
 * shows them on the single open frmRalbeTia form. ExtractEWSVer parses the installversion value
 * into GlobalVars.strFullVer and FullVerSplit. ExtractEWSLogSettings depends on those values to
 * decide whether a missing log level is an error, so it must run after ExtractEWSVer. Both methods
 * log errors instead of rethrowing, but each does its form lookup outside the try.
 */
using System;                                                                   //Convert
using System.Xml;                                                               //XmlDocument; XmlNodeList
using System.Windows.Forms;                                                     //MessageBoX
using System.Collections.Generic;                                               //List
using System.Linq;                                                              //List<T>, Single

namespace RalbeTia.Models
{
    static class GetEWSConfgData
    {
        public static void ExtractEWSLogSettings()
        {
            // Single throws if no frmRalbeTia or more than one is open. This lookup is outside the
            // try, so that exception reaches the caller.
            frmRalbeTia frmMainOBJ = Application.OpenForms.OfType<frmRalbeTia>().Single();
            // "N/A" marks a key that was not found, and later tests compare against this exact
            // text.
            string strLogLevelValue = "N/A";
            string strDebugEnabled = "N/A";
            XmlNodeList tempRootList = null;
            XmlNodeList tempNodeList = null;

            try
            {
                tempRootList = GlobalVars.EWSXMLDoc.GetElementsByTagName("appSettings");
                // Only the first appSettings element is read. If there is none, tempRootList[0] is
                // null and this call throws into the catch.
                tempNodeList = tempRootList[0].SelectNodes("add");

                for (int i = 0; i <= tempNodeList.Count - 1; i++)
                {
                    // Keys are matched in lowercase, so "DebugLogLevel" and "debugloglevel" both
                    // count, and a key that occurs twice keeps its last value. An entry with a key
                    // but no value attribute throws and skips the remaining settings.
                    if (tempNodeList[i].Attributes["key"] != null)
                    {
                        switch (tempNodeList[i].Attributes["key"].Value.ToLower())
                        {
                            case "debugloglevel":
                                strLogLevelValue = tempNodeList[i].Attributes["value"].Value;
                                break;
                            case "debugenabled":
                                strDebugEnabled = tempNodeList[i].Attributes["value"].Value;
                                break;
                        }
                    }
                }

                tempRootList = null;
                tempNodeList = null;

                // An absent enabled flag is always shown as "Missing", whatever the version.
                frmMainOBJ.txtEWSLogEnabled.Text = strDebugEnabled == "N/A" ? "Missing" : strDebugEnabled;

                // FullVerSplit must hold at least three numeric parts here, or int.Parse or the
                // index throws into the catch.
                if (GlobalVars.strFullVer != "")
                {
                    // The first three version parts are weighted, so that two-digit parts keep their
                    // order. For example, "8.6.1" gives 80601, while "8.5.10" gives 80510.
                    int intEWSFullVal = int.Parse(GlobalVars.FullVerSplit[0]) * 10000 + int.Parse(GlobalVars.FullVerSplit[1]) * 100 + int.Parse(GlobalVars.FullVerSplit[2]);

                    // The LogLevel setting is only required from 8.6.1 upward. Below that, a missing
                    // value still shows as N/A.
                    if (intEWSFullVal >= 80601)
                    {
                        if (strLogLevelValue == "N/A")
                        {
                            frmMainOBJ.txtEWSLogLevel.Text = "Missing";
                            LogWriter.WriteTxtLogEntry("ExtractEWSLogSettings - Error: EWS Config LogLevel Setting Is Missing!");
                            LogWriter.WriteEventLogEntry("ExtractEWSLogSettings - Error: EWS Config LogLevel Setting Is Missing!", false, true);
                            MessageBox.Show("ExtractEWSLogSettings - Error: EWS Config LogLevel Setting Is Missing!");
                        }
                        else
                        {
                            frmMainOBJ.txtEWSLogLevel.Text = strLogLevelValue;
                        }
                    }
                    else
                    {
                        frmMainOBJ.txtEWSLogLevel.Text = strLogLevelValue;
                        LogWriter.WriteTxtLogEntry("ExtractEWSLogSettings - Warning: EWS Config LogLevel Setting Not Used In This CMS Version - " + frmMainOBJ.txtEWSVer.Text);
                        LogWriter.WriteEventLogEntry("ExtractEWSLogSettings - Warning: EWS Config LogLevel Setting Not Used In This CMS Version - " + frmMainOBJ.txtEWSVer.Text, false, true);
                    }
                }
                else
                {
                    // Without a known version, the log level is shown as read, which may be "N/A".
                    frmMainOBJ.txtEWSLogLevel.Text = strLogLevelValue;
                    LogWriter.WriteTxtLogEntry("ExtractEWSLogSettings - Error: EWS Version Unverfied!");
                    LogWriter.WriteEventLogEntry("ExtractEWSLogSettings - Error: EWS Version Unverfied!", false, true);
                }

                frmMainOBJ = null;
            }
            catch (Exception ex)
            {
                LogWriter.WriteTxtLogEntry("ExtractEWSLogSettings - Error: Collecting EWS Log Settings", true, ex);
                LogWriter.WriteEventLogEntry("ExtractEWSLogSettings - Error: Collecting EWS Log Settings", true, false, ex);
            }
            finally
            {
                frmMainOBJ = null;
                tempRootList = null;
                tempNodeList = null;
            }
        }

        /// <summary>
        /// Takes the installversion key, in any case, and expects six dot-separated parts. For
        /// "8.6.1.100.02.3" the version box shows "8.61", the build "100", the service pack "SP2"
        /// because Convert.ToInt32 drops the leading zero, and the last box "3". Fewer than six
        /// parts throws after strFullVer and some boxes are already set.
        /// </summary>
        public static void ExtractEWSVer()
        {
            frmRalbeTia frmMainOBJ = Application.OpenForms.OfType<frmRalbeTia>().Single();
            XmlNodeList tempRootList = null;
            XmlNodeList tempNodeList = null;
            try
            {
                tempRootList = GlobalVars.EWSXMLDoc.GetElementsByTagName("appSettings");
                tempNodeList = tempRootList[0].SelectNodes("add");

                for (int i = 0; i <= tempNodeList.Count - 1; i++)
                {
                    if (tempNodeList[i].Attributes["key"] != null)
                    {
                        switch (tempNodeList[i].Attributes["key"].Value.ToLower())
                        {
                            case "installversion":
                                // These globals are what ExtractEWSLogSettings reads later, so
                                // they are set before the form fields.
                                GlobalVars.strFullVer = tempNodeList[i].Attributes["value"].Value;
                                GlobalVars.FullVerSplit = GlobalVars.strFullVer.Split(new char[] { '.' });
                                frmMainOBJ.txtEWSVer.Text = GlobalVars.FullVerSplit[0] + "." + GlobalVars.FullVerSplit[1] + GlobalVars.FullVerSplit[2];
                                frmMainOBJ.txtEWSBuild.Text = GlobalVars.FullVerSplit[3];
                                frmMainOBJ.txtEWSSP.Text = "SP" + Convert.ToInt32(GlobalVars.FullVerSplit[4]);
                                frmMainOBJ.txtEWSCU.Text = GlobalVars.FullVerSplit[5];
                                break;
                        }
                    }
                }

                tempRootList = null;
                tempNodeList = null;
                // This only reports when strFullVer still equals "", so it relies on the global
                // starting as an empty string when no installversion key exists.
                if (GlobalVars.strFullVer == "")
                {
                    LogWriter.WriteTxtLogEntry("ExtractEWSLogSettings - Error: EWS Version not Found");
                    LogWriter.WriteEventLogEntry("ExtractEWSLogSettings - Error: EWS Version not Found", false, true);
                }
                frmMainOBJ = null;
            }
            catch (Exception ex)
            {
                LogWriter.WriteTxtLogEntry("Error Collecting EWS Version - ExtractEWSLogSettings", true, ex);
                LogWriter.WriteEventLogEntry("Error Collecting EWS Version - ExtractEWSLogSettings", true, false, ex);
            }
            finally
            {
                frmMainOBJ = null;
                tempRootList = null;
                tempNodeList = null;
            }
        }
    }
}
