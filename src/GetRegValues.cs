/*
 * Reads install details from HKEY_LOCAL_MACHINE: Java subkey names under JavaSoft, the Solr
 * version and base path, a service's ImagePath folder, a profile path for a SID, and the product
 * base path. Each method opens its key, reads its values, closes the key and returns. On failure
 * it logs to the text and event logs and returns null, an empty string or an empty SolrDetails
 * instead of throwing. GetServiceImagePath is called by GetInstalledServices.GetServices to fill
 * GlobalVars.JallavikSrv3Path and JallavikSrv4Path. GetJallavikBasePath is used by
 * LoadEWSWEBConfig when web.config can't be loaded.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using RalbeTia.Models;              // Log Writing - LogWriter.WriteTxtLogEntry

namespace RalbeTia.Models
{
    /// <summary>
    /// Value pair returned by GetSolrDetails; on failure both members are empty strings rather than
    /// null.
    /// </summary>
    public struct SolrDetails
    {
        public string Version { get; set; }
        public string BasePath { get; set; }
    }

    internal static class GetRegValues
    {
        /// <summary>
        /// Shared by GetJDKVersion and GetSolrDetails, which both store the key they just opened
        /// here and test it for null; it keeps the last key opened after the method returns.
        /// </summary>
        private static RegistryKey RegRetVal = null;
        //
        //  EWS Related
        //
        public static string[] GetJDKVersion(string strJDKRegPath)
        {
            // Returns the names of the subkeys under JavaSoft\<strJDKRegPath>, an empty array if
            // the key has no subkeys, or null if the key can't be opened or reading fails.
            try
            {
                string[] strJDKVersion;  //  Variables required to manage error messages and process the keyvalue Data
                RegistryKey currentKeyVers = Registry.LocalMachine;
                //Java Usage - HKEY_LOCAL_MACHINE\Software\JavaSoft\<key>
                string strOpenJDKPath = string.Format(@"Software\\JavaSoft\\{0}", strJDKRegPath);
                RegistryKey OpenJDKKey;
                RegRetVal = OpenJDKKey = currentKeyVers.OpenSubKey(strOpenJDKPath);
                if (RegRetVal != null)
                {
                    int i = 0;
                    // GetSubKeyNames is called twice, once to size the array and once to fill it.
                    strJDKVersion = new string[Enumerable.Count(OpenJDKKey.GetSubKeyNames())];
                    foreach (string subKeyName in OpenJDKKey.GetSubKeyNames())
                    {
                        // Every name after the first gets a leading newline, so joining the array
                        // gives one name per line; subkeys "1.8" and "11" become "1.8" and NewLine
                        // + "11".
                        strJDKVersion[i] = i > 0 ? Environment.NewLine + subKeyName : subKeyName;
                        i++;
                    }
                    OpenJDKKey.Close();
                    currentKeyVers.Close();
                    OpenJDKKey = null;
                    return strJDKVersion;
                }
                else
                {
                    // A missing key is logged without an exception object and the caller receives
                    // null.
                    LogWriter.WriteTxtLogEntry("Error Retrieving JDK Version Keys - Failed to Open Key",
                        false, null);
                    LogWriter.WriteEventLogEntry("Error Retrieving JDK Version Keys - Failed to Open Key",
                        false, true, null);
                    return null;
                }
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Getting JDK Version - GetJDKVersion",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Getting JDK Version - GetJDKVersion",
                    true, false, UnhandledException);
                return null;
            }
        }
        //
        //  Solr Related
        //
        public static SolrDetails GetSolrDetails()
        {
            // Reads the single version subkey under JallavikSolrSearch as Version, then that
            // subkey's BasePath value.
            try
            {
                RegistryKey currentKeyVers = Registry.LocalMachine;
                string strJallavikSolrSearchPath = "Software\\\\Wow6432Node\\\\JallavikSolrSearch";
                RegistryKey jallavikSolrSearchKey;
                RegRetVal = jallavikSolrSearchKey = currentKeyVers.OpenSubKey(strJallavikSolrSearchPath);

                SolrDetails jallavikSolrSearchValues = new SolrDetails();
                if (RegRetVal != null)
                {
                    // Version is set only when exactly one subkey exists; any other count is
                    // logged and Version stays unset.
                    switch (jallavikSolrSearchKey.SubKeyCount)
                    {
                        case 1:
                            jallavikSolrSearchValues.Version = jallavikSolrSearchKey.GetSubKeyNames()[0];
                            break;
                        default:
                            LogWriter.WriteTxtLogEntry("Error Retrieving Solr Keys - Key Enumeration Failed",
                                false, null);
                            LogWriter.WriteEventLogEntry("Error Retrieving Solr Keys - Key Enumeration Failed",
                                false, true, null);
                            break;
                    }
                    jallavikSolrSearchKey.Close();
                    // The version subkey has to be opened again to read BasePath.
                    jallavikSolrSearchKey = currentKeyVers.OpenSubKey(strJallavikSolrSearchPath + "\\" + jallavikSolrSearchValues.Version);
                    // If the key or the BasePath value is missing, this line throws and the catch
                    // returns an empty SolrDetails.
                    jallavikSolrSearchValues.BasePath = jallavikSolrSearchKey.GetValue("BasePath").ToString();
                    jallavikSolrSearchKey.Close();
                    currentKeyVers.Close();
                    jallavikSolrSearchKey = null;
                    return jallavikSolrSearchValues;
                }
                else
                {
                    LogWriter.WriteTxtLogEntry("Error Retrieving Solr Keys - Failed to Open Key",
                        false, null);
                    LogWriter.WriteEventLogEntry("Error Retrieving Solr Keys - Failed to Open Key",
                        false, true, null);
                    return new SolrDetails() { Version = "", BasePath = "" };
                }
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Getting Solr Details - GetSolrDetails",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Getting Solr Details - GetSolrDetails",
                    true, false, UnhandledException);
                return new SolrDetails() { Version = "", BasePath = "" };
            }
        }
        //
        // Service Related
        //
        public static string GetServiceImagePath(string ServiceName, int ServiceVer) //EWS
        {
            // Returns the folder part of a service's ImagePath by removing the executable name
            // built from ServiceVer, or "" on any failure.
            try
            {
                string strServiceRegPath = "SYSTEM\\CurrentControlSet\\Services\\" + ServiceName;
                RegistryKey currentKeyServices = Registry.LocalMachine;
                RegistryKey ServiceKey = currentKeyServices.OpenSubKey(strServiceRegPath);
                // OpenSubKey gives null for a service with no registry key, so this line throws
                // and the catch returns "".
                string strServiceImagePath = ServiceKey.GetValue("ImagePath").ToString();
                ServiceKey.Close();
                currentKeyServices.Close();
                ServiceKey = null;
                currentKeyServices = null;
                // For ServiceVer 3 the name searched for is "Jallavik.ASM.JallavikServices30.exe";
                // an ImagePath of "...\Svc\Jallavik.ASM.JallavikServices30.exe" gives "...\Svc\".
                int iEWSAppendPos = strServiceImagePath.IndexOf("Jallavik.ASM.JallavikServices" + ServiceVer.ToString() + "0.exe");
                string strServicesBasePath;
                if (iEWSAppendPos == -1)
                {
                    // If the expected executable name isn't in the path, the full ImagePath is
                    // returned unchanged.
                    strServicesBasePath = strServiceImagePath;
                }
                else
                {
                    strServicesBasePath = strServiceImagePath.Replace("Jallavik.ASM.JallavikServices" + ServiceVer.ToString() + "0.exe","");
                }
                return strServicesBasePath;
              }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Getting Service ImagePath - GetImagePath",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Getting Service ImagePath - GetImagePath",
                    true, false, UnhandledException);
                return "";
            }
        }
        /// <summary>
        /// Returns ProfileImagePath from the ProfileList entry for the SID, or "" if the entry or
        /// value is missing.
        /// </summary>
        public static string GetUserProfilePathBySID(string strSID)
        {
            try
            {
                string strProfilePath = "Software\\Microsoft\\Windows NT\\CurrentVersion\\ProfileList\\" + strSID;
                RegistryKey currentKeyProfiles = Registry.LocalMachine;
                RegistryKey SIDKey = currentKeyProfiles.OpenSubKey(strProfilePath);
                string strSIDProfilePath = SIDKey.GetValue("ProfileImagePath").ToString();
                SIDKey.Close();
                currentKeyProfiles.Close();
                SIDKey = null;
                currentKeyProfiles = null;
                return strSIDProfilePath;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Getting Profile ImagePath - GetUserProfilePathBySID",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Getting Service ImagePath - GetUserProfilePathBySID",
                    true, false, UnhandledException);
                return "";
            }
        }
        //
        //   Jallavik db and logs path based on install
        //
        public static string GetJallavikBasePath()
        {
            // Returns JallavikBasePath from the CurrentJallavikBasePath key under Wow6432Node, or
            // "" if the key or value is missing.
            try
            {

                // LoadConfig appends "\Logs" to this value and searches it for the EWS service
                // folders.
                string strJallavikPath = "SOFTWARE\\Wow6432Node\\Jallavik\\CMS400\\CurrentJallavikBasePath";
                RegistryKey currentKeyJallavik = Registry.LocalMachine;
                RegistryKey JallavikPathKey = currentKeyJallavik.OpenSubKey(strJallavikPath);
                string strOpenJallavikPath = JallavikPathKey.GetValue("JallavikBasePath").ToString();
                JallavikPathKey.Close();
                currentKeyJallavik.Close();
                JallavikPathKey = null;
                currentKeyJallavik = null;
                return strOpenJallavikPath;
            }
            catch (Exception UnhandledException)
            {
                LogWriter.WriteTxtLogEntry("Error Getting Jallavik Base Path - GetJallavikBasePath",
                    true, UnhandledException);
                LogWriter.WriteEventLogEntry("Error Getting Jallavik Base Path - GetJallavikBasePath",
                    true, false, UnhandledException);
                return "";
            }
        }
    }
}
