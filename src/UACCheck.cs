/*
 * Answers three checks about the machine and user: a value from the Windows system policies
 * registry key, whether the logged-on user name exists in the domain, and whether the process
 * holds the Administrators role. Failures are logged; the registry read then gives null, the
 * domain check gives false, and the administrator check closes the application.
 */
using System;
using Microsoft.Win32;
using System.Security.Principal;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.ServiceProcess;
using System.Windows.Forms;
using RalbeTia.Models;

namespace RalbeTia.Models
{
    internal static class UACCheck
    {
        // Method Checks UAC Status
        public static string UACEnabled(string KeyName)
        {
            Microsoft.Win32.RegistryKey RegLocalMachine = Microsoft.Win32.Registry.LocalMachine; //Default Registry Key LocalMachine

            try
            {
                Microsoft.Win32.RegistryKey RegSubKey = RegLocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\System");
                RegLocalMachine = null;

                if (RegSubKey == null)
                    return null;

                // Registry value names are not case-sensitive, so upper-casing KeyName does not
                // change which value is found. A missing value makes GetValue return null and
                // ToString throw, which the catch turns into null; a DWORD of 1 comes back as the
                // string 1.
                return RegSubKey.GetValue(KeyName.ToUpper()).ToString(); 
            }
            catch (Exception exErrorMessage)
            {
                LogWriter.WriteTxtLogEntry("UACEnabled - Error Reading registry " + KeyName.ToUpper(), true, exErrorMessage);
                LogWriter.WriteEventLogEntry("UACEnabled - Error Reading registry " + KeyName.ToUpper(), true, false, exErrorMessage);
                return null; 
            }
        }

        //Check If User Domain Is Valid
        public static bool IsDomainUser()
        {
            bool retVal = false;
            string UserName = Environment.UserName;

            try
            {
                // Binding to the domain throws when the machine is not joined or no domain
                // controller answers, which ends in the catch with false.
                using (PrincipalContext ctx = new PrincipalContext(ContextType.Domain))
                {
                    Application.DoEvents();
                    // retVal turns true only when the domain lookup finds the user.
                    using (UserPrincipal usr = UserPrincipal.FindByIdentity(ctx, IdentityType.SamAccountName, UserName))
                    {
                        Application.DoEvents();
                        retVal = usr != null;
                    }
                }

            }

            catch (Exception exErrorMessage)
            {
                LogWriter.WriteTxtLogEntry("User Not Found In Domain - IsDomainUser", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("User Not Found In Domain - IsDomainUser", true, false, exErrorMessage);
            }

            return retVal;
        }

        //Check If Current User Is Local Administrator
        public static bool IsCurrentUserLocalAdmin()
        {
            bool returnValue;

            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);

                // With UAC on, a non-elevated process carries a filtered token, so this is false
                // for an administrator unless the program runs elevated.
                returnValue = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception exErrorMessage)
            {
                LogWriter.WriteTxtLogEntry("Error Identifying Current Users' Administrator Group Membership - IsDomainLocalAdmin", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Identifying Current Users' Administrator Group Membership - IsDomainLocalAdmin", true, false, exErrorMessage);

                //Close The Application
                Environment.Exit(0);

                returnValue = false;
            }


            return returnValue;

        } // End IsCurrentUserLocalAdmin

    } // End UACCheck
}
