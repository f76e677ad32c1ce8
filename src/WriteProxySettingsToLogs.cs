/*
 * Records three proxy settings of one user: the PAC file address, the proxy server address and the
 * proxy enabled flag. Each setting goes through the same steps. The step is announced in the
 * form's list and the text log. The value is fetched through GetProxySettings with the registry
 * root path and user name. It is then passed to ExportToTXT.WriteTxtToFile for ProxySettings.txt
 * in GlobalVars.strLogSavePath and echoed to the list and the text log.
 */
using RalbeTia.Models;

namespace RalbeTia.Models
{
    static class WriteProxySettingsToLogs
    {
        public static void WriteSettings(string strUserName, string strRegRootPath = "")
        {
            //pac (ProxyURL)
            string strMessage = string.Empty;

            // Every step calls WriteListLogEntry, which throws unless exactly one main form is
            // open.
            LogWriter.WriteListLogEntry("Getting " + strUserName + " Pac File (AutoConfigURL) Entry");
            LogWriter.WriteTxtLogEntry("Getting " + strUserName + " Pac File (AutoConfigURL) Entry");
            strMessage = GetProxySettings.GetPacEntry(strRegRootPath, strUserName);
            ExportToTXT.WriteTxtToFile("ProxySettings.txt", GlobalVars.strLogSavePath, strMessage);
            LogWriter.WriteListLogEntry(strMessage);
            LogWriter.WriteTxtLogEntry(strMessage);
                        
            //ProxyServer
            LogWriter.WriteListLogEntry("Getting " + strUserName + " Proxy Server Address (ProxyServer) Entry");
            LogWriter.WriteTxtLogEntry("Getting " + strUserName + " Proxy Server Address (ProxyServer) Entry");
            strMessage = GetProxySettings.GetProxyServerAddress(strRegRootPath, strUserName);
            ExportToTXT.WriteTxtToFile("ProxySettings.txt", GlobalVars.strLogSavePath, strMessage);
            LogWriter.WriteListLogEntry(strMessage);
            LogWriter.WriteTxtLogEntry(strMessage);

            //ProxyEnable
            LogWriter.WriteListLogEntry("Getting " + strUserName + " Proxy Enabled Status (ProxyEnable) Entry");
            LogWriter.WriteTxtLogEntry("Getting " + strUserName + " Proxy Enabled Status (ProxyEnable) Entry");
            strMessage = GetProxySettings.IsProxyServerEnabled(strRegRootPath, strUserName);
            ExportToTXT.WriteTxtToFile("ProxySettings.txt", GlobalVars.strLogSavePath, strMessage);
            LogWriter.WriteListLogEntry(strMessage);
            LogWriter.WriteTxtLogEntry(strMessage);
        } // End WriteSettings
    }
} // End RalbeTia.Models
