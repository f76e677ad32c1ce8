/*
 * Reports whether the IIS 6 metabase compatibility component is installed by looking for a
 * Metabase value under the InetStp Components key in HKLM. A missing key or value ends in the
 * catch, is logged and gives false.
 */
using System;
using System.Management;
using System.Security.Principal;
using System.ServiceProcess;
using System.DirectoryServices;
using Microsoft.Win32;
using RalbeTia.Models;

namespace RalbeTia.Models
{
    internal static class PreReqs
    {    

        // Check IIS Version for IIS6 Compatibility - Metabase Exists
        public static bool IsIIS6Compatible()
        {
            String strSubKeyName = "Software\\Microsoft\\InetStp\\Components";
            Microsoft.Win32.RegistryKey RegLocalMachine = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey RegSubKey = RegLocalMachine.OpenSubKey(strSubKeyName);

            try
            {
                // Only the value's presence matters; its content goes into strSubKeyName and is
                // not used. A missing key leaves RegSubKey null and a missing value makes GetValue
                // return null, and either way the call throws here.
                strSubKeyName = RegSubKey.GetValue("Metabase").ToString();
                RegSubKey.Close();
                RegLocalMachine = null;
                RegSubKey = null;
                return true;
            }
            catch (Exception exErrorMessage)
            {
                if (RegSubKey != null)
                {
                    RegSubKey.Close();
                }
                LogWriter.WriteTxtLogEntry("Error Checking II6 Compatibility - IsIIS6Compatible", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Checking II6 Compatibility - IsIIS6Compatible", true, false, exErrorMessage);  
                return false;
            }
        } // End IsIIS6Compatible   
    
    } // End PreReqs

} // End RalbeTia.Models
