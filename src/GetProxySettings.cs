/*
 * Reads the Internet Settings registry key of the current user, or of a hive the caller chooses,
 * and turns three proxy values into one-line status strings. Each method pads the location label,
 * prefixes the root path, opens the key under the shared keyROOT, reads one value, and returns
 * text that starts with the hive name in parentheses. Any failure, including a missing key or
 * value, is logged through LogWriter and returned as a "not found" or "failed" string rather than
 * thrown.
 */
using System;
using Microsoft.Win32;


namespace RalbeTia.Models
{
    static class GetProxySettings
    {
        /// <summary>
        /// Root hive shared by all three methods. When it is still null it becomes
        /// HKEY_CURRENT_USER on first use. A caller can assign another hive beforehand so that
        /// strRegRootPath is resolved under that hive.
        /// </summary>
        private static RegistryKey _keyROOT = null;
        /// <summary>
        /// Holds the opened subkey across the try and catch blocks so that the catch can close it.
        /// </summary>
        private static RegistryKey RegRetVal = null;
        public static RegistryKey keyROOT { get { return _keyROOT; } set { _keyROOT = value; } }

        public static string GetProxyServerAddress(string strRegRootPath = "", string strLocation = "")
        {

            // The trailing space separates the label from the text after it, so "Main" yields
            // "(HKEY_CURRENT_USER) - Main ProxyServer Address: ...". An empty label leaves a
            // double space.
            strLocation = strLocation + " ";

            if (strRegRootPath != "")
            {
                strRegRootPath = strRegRootPath + @"\";
            }

            try
            {
                if (keyROOT == null)
                {
                    keyROOT = Registry.CurrentUser;
                }

                string RegKey = strRegRootPath + @"Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

				RegRetVal = keyROOT.OpenSubKey(RegKey);

                // If OpenSubKey returned null, or ProxyServer is absent, this line throws a
                // NullReferenceException and the catch returns the Not Found/Set text.
                string strProxServer = RegRetVal.GetValue("ProxyServer").ToString();

                RegRetVal.Close();

                keyROOT.Close();

				RegRetVal = null;

				return "(" + keyROOT.ToString() + ") - " + strLocation + "ProxyServer Address: " + strProxServer;

            }
		    catch (Exception ex)
		    {
			    RegRetVal?.Close();
			    RegRetVal = null;
			    LogWriter.WriteTxtLogEntry("Error Getting ProxyServer Setting - GetProxyServerAddress", true, ex);
			    LogWriter.WriteEventLogEntry("Error Getting ProxyServer Setting - GetProxyServerAddress", true, false, ex);
				LogWriter.WriteListLogEntry("Error Getting ProxyServer Setting - GetProxyServerAddress", true, ex);

				return "(" + keyROOT.ToString() + ") - " + strLocation + "ProxyServer - RegKey Not Found/Set";

		    }
			
        }

        public static string IsProxyServerEnabled(string strRegRootPath = "", string strLocation = "")
        {

            strLocation = strLocation + " ";

            if (strRegRootPath != "")
            {
                strRegRootPath = strRegRootPath + @"\";
            }

            try
            {
                string strValue = string.Empty;

                if (keyROOT == null)
                {
                    keyROOT = Registry.CurrentUser;
                }

                string RegKey = strRegRootPath + @"Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

                RegRetVal = keyROOT.OpenSubKey(RegKey);

                if (RegRetVal != null)
                {
                    // Parsing through int and back turns the stored value into plain decimal text.
                    // A missing ProxyEnable value makes GetValue return null, and the ToString
                    // call then throws, so control goes to the catch.
                    strValue = int.Parse(RegRetVal.GetValue("ProxyEnable").ToString()).ToString();
                }


                RegRetVal.Close();

                keyROOT.Close();

                RegRetVal = null;

                // Only a value of exactly 0 reports FALSE; any other integer, such as 1, reports
                // TRUE.
                return (strValue == "0") ? "(" + keyROOT.ToString() + ") - " + strLocation + "Proxy Enabled: FALSE" : "(" + keyROOT.ToString() + ") - " + strLocation + "Proxy Enabled: TRUE";

            }
		    catch (Exception ex)
		    {
			    RegRetVal?.Close();
			    RegRetVal = null;
			    LogWriter.WriteTxtLogEntry("Error Getting ProxyEnable Setting - IsProxyServerEnabled", true, ex);
			    LogWriter.WriteEventLogEntry("Error Getting ProxEnable Setting - IsProxyServerEnabled", true, false, ex);
				LogWriter.WriteListLogEntry("Error Getting ProxyEnable Setting - IsProxyServerEnabled", true, ex);

				return "(" + keyROOT.ToString() + ") - " + strLocation + "Get ProxyEnable Setting Failed";
		    }
        }

        public static string GetPacEntry(string strRegRootPath = "", string strLocation = "")
        {

            strLocation = strLocation + " ";

            if (strRegRootPath != "")
            {
                strRegRootPath = strRegRootPath + @"\";
            }

            try
            {
                if (keyROOT == null)
                {
                    keyROOT = Registry.CurrentUser;
                }

                string RegKey = strRegRootPath + @"Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

                RegRetVal = keyROOT.OpenSubKey(RegKey);

                // AutoConfigURL holds the PAC script location. When it is not set, the null from
                // GetValue throws here and the catch reports the entry as not found.
                string strProxServer = RegRetVal.GetValue("AutoConfigURL").ToString();

                RegRetVal.Close();

                keyROOT.Close();

                RegRetVal = null;

				return "(" + keyROOT.ToString() + ") - " + strLocation + "AutoConfigURL (Pac File): " + strProxServer;

            }
		    catch (Exception ex)
		    {
			    RegRetVal?.Close();
			    RegRetVal = null;
			    LogWriter.WriteTxtLogEntry("Error Getting AutoConfigURL (pac) Setting - GetPacEntry", true, ex);
			    LogWriter.WriteEventLogEntry("Error Getting AutoConfigURL (pac) Setting - GetPacEntry", true, false, ex);
				LogWriter.WriteListLogEntry("Error Getting AutoConfigURL (pac) Setting - GetPacEntry", true, ex);

				return "(" + keyROOT.ToString() + ") - " + strLocation + "AutoConfigURL (Pac File) - RegKey Not Found/Set";
		    }

        }
    }
}
