using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalbeTia.Models;

namespace RalbeTia
{
    public partial class frmSplash : Form
    {
        public frmSplash()
        {
            InitializeComponent();

            //if application is running from the network
            if (IsRunningFromNetwork(Application.StartupPath))
            {
                MessageBox.Show(this, "This Application Cannot be run from the Network" + Environment.NewLine + Environment.NewLine + "Please Copy This Application to Your local CMS or Solr Machine To Run");
                // Exit ends the process right away, before the splash is ever shown, so nothing
                // after this runs for a network copy.
                Environment.Exit(0);
            }
        }

        //hook up the shown event on load
        private void frmSplash_Load(object sender, EventArgs e)
        {
            // The checks run on Shown rather than Load so the splash is already on screen while
            // they work.
            Shown += frmSplash_Shown;
        }

        /// <summary>
        /// when splash screen has been shown, close the splash, and allow the application to display
        /// </summary>
        private void frmSplash_Shown(object sender, EventArgs e)
        {
            try
            {
                //make the application directory
                if (!Directory.Exists(GlobalVars.strAppLogPath))
                {
                    Directory.CreateDirectory(GlobalVars.strAppLogPath);
                }

                // DoEvents lets the splash repaint between the slow steps.
                Application.DoEvents();

                //write into the log file that a new app instance is being started
                LogWriter.WriteTxtLogEntry("=====New--App--Start======" + string.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now) + "=============");
                LogWriter.WriteTxtLogEntry("Log Collector Version: " + Application.ProductVersion);
                LogWriter.WriteEventLogEntry("Log Collector Version: " + Application.ProductVersion + " Started - " + string.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now));
                Application.DoEvents();

                Process prcCurrentProcess = GlobalVars.prcCurrentProcess;
                bool isAlreadyOpen = false;

                //find the current process that is running the application
                foreach (Process prcSameName in Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName))
                {
                    System.Windows.Forms.Application.DoEvents();
                    string title = prcSameName.MainWindowTitle;

                    // Any other process with this name is killed, not counted, if its main window
                    // title is the "LogCollector Error" caption. A copy still showing one of the
                    // error boxes below is therefore removed by the next start. An empty title (a
                    // copy still starting, or in another session) counts as a running instance.
                    if (prcCurrentProcess.Id != prcSameName.Id)
                    {
                        //if an error open - don't count this as another instance
                        if (title == "LogCollector Error")
                        {
                            prcSameName.Kill();
                            continue;
                        }

                        // Every other same-named process counts as a running instance. All of them
                        // are still checked so that the error copies above get killed too.
                        isAlreadyOpen = true;
                        continue;
                    }
                }
                prcCurrentProcess = null;

                //if an instance is true, that means another instance is already open - close the app
                if (isAlreadyOpen)
                {
                    MessageBox.Show("LogCollector Is Already Open, Cannot Run Twice" + Environment.NewLine + Environment.NewLine + "Please Check Processes If You Cannot See The Application Window Already Open", "LogCollector Error");
                    Environment.Exit(0);
                }

                //if they use a local admin account, close the splash and proceed loading the application
                if (UACCheck.IsCurrentUserLocalAdmin())
                {
                    // This is the only path that closes the splash normally. Every other branch
                    // below ends the process with exit code 0.
                    Close();
                }
                else
                {     
                    //if they have UAC enabled
                    //make them run the app as admin so they have permissions to collect the logs
                    if (UACCheck.UACEnabled("EnableLUA") == "1")
                    {                   
                        try
                        {
                            string RunAsAdminLogMsg = "UAC Is Registered As Enabled, However RunAs Verb Is Not RespondingThis Could Be Due To A Pending Reboot After Turning UAC OnTo Run Without A Reboot, Please Log In As A Full Administator";
                            string RunAsAdminMsg = "UAC Is Registered As Enabled, However RunAs Verb Is Not Responding" + Environment.NewLine + Environment.NewLine + "This Could Be Due To A Pending Reboot After Turning UAC On" + Environment.NewLine + Environment.NewLine + "To Run Without A Reboot, Please Log In As A Full Administator";

                            LogWriter.WriteTxtLogEntry(RunAsAdminLogMsg);
                            LogWriter.WriteEventLogEntry(RunAsAdminLogMsg, false, true);
                            MessageBox.Show(RunAsAdminMsg, "LogCollector Error");
                            Environment.Exit(0);
                        }
                        catch (Exception Ex)
                        { 
                            string errMsg = "Access Denied: You Must Run As An Administrator to Run This Application - UACEnabledCheck";

                            LogWriter.WriteTxtLogEntry(errMsg, true, Ex);
                            LogWriter.WriteEventLogEntry(errMsg, true, false, Ex);
                            MessageBox.Show("Access Denied\n\nYou Must Run As An Administrator to Run This Application", "LogCollector Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Environment.Exit(0);
                        }

                        Environment.Exit(0);
                    }
                    else
                    {
                        string notAdminMsg = "UAC is Disabled: Cannot 'Run As' Without UAC Enabled";
                        LogWriter.WriteTxtLogEntry(notAdminMsg);
                        LogWriter.WriteEventLogEntry(notAdminMsg, false, true);
                        MessageBox.Show("This Application Requires Admin Level Access To Run Correctly" + "\n\nUAC is Disabled" + "\n\nCannot 'Run As' Without UAC" + "\n\nYou Must Log In As An Administrator to Run This Application", "LogCollector Error");
                        Environment.Exit(0);
                    }
                }
            }
            catch (Exception EX)
            {
                string errMsg = "Error Opening Log Collector - frmLogCollector";
                LogWriter.WriteTxtLogEntry(errMsg, true, EX);
                LogWriter.WriteEventLogEntry(errMsg, true, false, EX);
                MessageBox.Show("Error Opening Log Collector - frmLogCollector" + Environment.NewLine + Environment.NewLine + "Please Check Event Logs or Log File For Full Error", "LogCollector Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// checks to see if the application is running from a network
        /// </summary>
        public static bool IsRunningFromNetwork(string rootPath)
        {

            try
            {
                // DriveInfo throws for a UNC path such as \\server\share, so those paths are
                // caught by the Uri check below instead.
                DriveInfo rootPathInfo = new DriveInfo(rootPath);

                if (rootPathInfo.DriveType == DriveType.Network)
                {
                    return true;
                }
            
                return false;
            }
            catch
            {
                // When DriveInfo fails, a path counts as network only if it parses as a UNC Uri. A
                // path that cannot be parsed at all is treated as local.
                try
                {

                    Uri myUri = new Uri(rootPath);
                    return myUri.IsUnc;

                }
                catch
                {
                    return false;
                }

            }

        }
    }
}
