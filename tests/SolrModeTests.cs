/*
 * Checks Solr log mode on the example machine: the Solr details panel, the JDK detection rules,
 * refusal when the Solr registry keys are gone, the desktop zip with its logon-right prompt, and
 * the return to CMS mode. The constructor sets no mode; a test that needs Solr mode calls SolrMode
 * itself, which enables the Solr radio button before clicking it. Tests that stop the Solr process
 * or change registry keys or the marker file put them back, in finally blocks or at the end of the
 * test, because every class shares one MainForm and its machine.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using RalbeTia.Models;
using Xunit;

namespace RalbeTia.Tests
{
    [Collection("MainForm")]
    public class SolrModeTests
    {
        private const string JavaKeys = @"Software\JavaSoft";
        /// <summary>
        /// Solr install key under the 32-bit registry view; its search2.0 subkey holds BasePath.
        /// </summary>
        private const string SolrKey = @"Software\Wow6432Node\JallavikSolrSearch";
        /// <summary>
        /// The JDK rules test uses this file's presence to tell a Solr for CMS 9.2 and above from
        /// an older one.
        /// </summary>
        private const string Marker = "c:/jallavik/solrsearch/asset transfer client/Jallavik.Newtonsoft.Json.dll";
        /// <summary>
        /// File named by RALBETIA_LSA_RIGHTS that receives granted account rights; the logon-right
        /// tests delete it first and then check whether it was written.
        /// </summary>
        private static readonly string RightsFile = Environment.GetEnvironmentVariable("RALBETIA_LSA_RIGHTS");
        private readonly MainForm main;

        public SolrModeTests(MainForm main)
        {
            this.main = main;
        }

        /// <summary>
        /// The order is version, base path, JDK, query service, ports; ReportsAStoppedQueryService
        /// skips the first three to get the last two.
        /// </summary>
        private string[] SolrDetails()
        {
            return main.Run(() => new[] { main.Form.txtSolrVersion, main.Form.txtSolrBasePath, main.Form.txtJDKVersion, main.Form.txtSolrQueryService, main.Form.txtActiveSolrPorts }.Select(box => box.Text).ToArray());
        }

        private bool SaveButtonsEnabled()
        {
            return main.Run(() => main.Form.btnSaveLogsToDesktop.Enabled && main.Form.btnSaveLogsToLocation.Enabled);
        }

        [Fact]
        public void ChecksTheSolrInstall()
        {
            main.SolrMode();
            // Port 7600 is the one the fixture's Solr process listens on, so the query page
            // responds.
            Assert.Equal(new[] { "search2.0 (For CMS 9.2 and Above)", @"c:\jallavik\solrsearch", "(1.8.0_202)", "Page Responded", "7600" }, SolrDetails());
            // Only the form of the count is checked, since the number of Java processes depends on
            // the machine.
            Assert.Matches(@"^\d+$", main.Run(() => main.Form.txtNoOfJavaProcesses.Text));
            Assert.Equal("Installed Solr Services", main.Run(() => main.Form.gbInstalledServices.Text));
            Assert.True(SaveButtonsEnabled() && main.Run(() => main.Form.grbSolrDetails.Visible && !main.Form.btnLoadRootDir.Enabled));
        }

        [Fact]
        public void ReportsAStoppedQueryService()
        {
            // Stopping Solr closes port 7600. StartSolr in finally waits until the port accepts
            // connections again, so later tests see Solr running.
            main.StopSolr();
            try
            {
                main.SolrMode();
                Assert.Equal(new[] { "Error: Check Logs", "Error No Active Solr Ports Detected" }, SolrDetails().Skip(3));
            }
            finally
            {
                main.StartSolr();
            }
        }

        [Fact]
        public void JdkRules()
        {
            // Opened writable, so JDK version keys can be added and removed.
            using (RegistryKey java = Registry.LocalMachine.OpenSubKey(JavaKeys, true))
            {
                // A second major version.
                java.CreateSubKey(@"Java Development Kit\1.7.0_80").Close();
                // A 1.7 key next to the existing 1.8 one counts as a second major version; the box
                // is answered OK and saving stays disabled.
                Assert.Contains("Multiple JDK Versions installed", main.RunAnswering(main.SolrMode, "OK"));
                Assert.False(SaveButtonsEnabled());
                Assert.Equal("JDK Version Error", main.Run(() => main.Form.txtJDKVersion.Text));
                java.DeleteSubKeyTree(@"Java Development Kit\1.7.0_80");

                // Any JDK key (OpenJDK) is refused for this Solr.
                java.CreateSubKey(@"JDK\11").Close();
                Assert.Contains("Unsupported JDK version detected", main.RunAnswering(main.SolrMode, "OK"));
                Assert.False(SaveButtonsEnabled());
                java.DeleteSubKeyTree("JDK");

                // No JDK at all.
                RenameJdkKeys(java, "Java Development Kit", "Moved");
                Assert.Contains("Cannot Find/Identify/Detect JDK version", main.RunAnswering(main.SolrMode, "OK"));
                Assert.False(SaveButtonsEnabled());

                // A JDK 10, numbered from its major version, is refused for Solr 2.0 before CMS
                // 9.2 (without the marker file) and supported for this Solr.
                java.CreateSubKey(@"Java Development Kit\10.0.2").Close();
                File.Move(Marker, Marker + ".off");
                try
                {
                    // Without the marker file, the Solr counts as older than CMS 9.2, and JDK
                    // 10.0.2 is refused with its version named.
                    Assert.Contains("Unsupported JDK version detected (10.0.2)", main.RunAnswering(main.SolrMode, "OK"));
                }
                finally
                {
                    File.Move(Marker + ".off", Marker);
                }
                // With the marker back, the same JDK 10 key is accepted and shown, and saving is
                // enabled.
                main.SolrMode();
                Assert.Equal("(10.0.2)", main.Run(() => main.Form.txtJDKVersion.Text));
                Assert.True(SaveButtonsEnabled());
                java.DeleteSubKeyTree("Java Development Kit");
                // Puts the original version keys back after the 10.0.2 key is gone; SolrMode is
                // then run again so the form reflects the restored keys.
                RenameJdkKeys(java, "Moved", "Java Development Kit");
            }
            main.SolrMode();
            Assert.True(SaveButtonsEnabled());
        }

        /// <summary>
        /// Copies only the version subkey names, as empty keys without values, from one key to
        /// another, then deletes the source tree.
        /// </summary>
        private static void RenameJdkKeys(RegistryKey java, string from, string to)
        {
            using (RegistryKey target = java.CreateSubKey(to))
            using (RegistryKey source = java.OpenSubKey(from))
                foreach (string version in source.GetSubKeyNames())
                    target.CreateSubKey(version).Close();
            java.DeleteSubKeyTree(from);
        }

        [Fact]
        public void WithoutSolrKeysTheSolrModeIsRefused()
        {
            // Without the Solr install key, Solr mode shows an error and disables its radio
            // button.
            Registry.LocalMachine.DeleteSubKeyTree(SolrKey);
            try
            {
                Assert.Contains("Failed To Retrieve Solr Installation Information", main.RunAnswering(main.SolrMode, "OK"));
                Assert.False(main.Run(() => main.Form.rdbCollectSolrLogs.Enabled));
            }
            finally
            {
                // Recreates only search2.0 with its BasePath value.
                using (RegistryKey version = Registry.LocalMachine.CreateSubKey(SolrKey + @"\search2.0"))
                    version.SetValue("BasePath", @"c:\jallavik\solrsearch");
            }
        }

        [Fact]
        public void SavesTheSolrLogsAndGrantsTheServiceLogonRight()
        {
            // Deleting the rights file makes the service account start without the logon right, so
            // saving prompts to grant it.
            File.Delete(RightsFile);
            main.SolrMode();
            Assert.Contains("Does Not Have The Required Logon As Service Rights", main.RunAnswering(() => main.Form.btnSaveLogsToDesktop.PerformClick(), "Yes"));
            // Picks the newest zip of this machine's Solr logs on the desktop.
            var zip = MainForm.NewestZip(MainForm.Desktop, "SolrLogs - " + Environment.MachineName + "-");

            string[] expected = { "InstalledSolrServices.txt", "SystemInfo.txt", "IIS Site Bindings.txt", "hosts.txt", "Solr DB Filesizes.txt",
                "CPU Core Usage.txt", "Memory Usage.txt", "Solr Details.txt", "Running Processes List.csv", "ProxySettings.txt",
                "Manifold Logs/manifoldcf.log", "Admin Service Logs/adminservice.log", "Registration Logs/registration.log",
                "Process Manager Logs/processmanager.log", "Tomcat Logs/catalina.log", "Asset Transfer Client Logs/assettransfer.log",
                "SolrAdminServiceLogonRights.txt", "Application.evtx" };
            // Every expected entry must be present; extra entries are allowed.
            Assert.Empty(expected.Except(zip.Keys));
            // Every entry in a ' Logs/' folder must be a .log file, except those under LCAppLogs.
            Assert.Empty(zip.Keys.Where(name => name.Contains(" Logs/") && !name.StartsWith("LCAppLogs/") && !name.EndsWith(".log")));
            Assert.Equal("jallavikcrawldb.data = 32bytes", zip["Solr DB Filesizes.txt"]);
            Assert.Contains("Solr Query Service: Page Responded", zip["Solr Details.txt"]);
            // The user is written with the machine name, where GetServiceUserName reads it as
            // .\solrsvc.
            Assert.Equal("Solr Admin Service User: " + Environment.MachineName + @"\solrsvc - Logon As Service Rights = True", zip["SolrAdminServiceLogonRights.txt"]);
            Assert.Contains("SeServiceLogonRight", File.ReadAllText(RightsFile));
            Assert.Equal("Solr Log File Collection Complete", main.Run(() => main.Form.lblCollectorStatus.Text));
        }

        [Fact]
        public void ADeclinedLogonRightIsRecordedAsMissing()
        {
            File.Delete(RightsFile);
            main.SolrMode();
            // Answering No leaves the right ungranted, so the rights file is not written.
            main.RunAnswering(() => main.Form.btnSaveLogsToDesktop.PerformClick(), "No");
            var zip = MainForm.NewestZip(MainForm.Desktop, "SolrLogs - " + Environment.MachineName + "-");
            Assert.EndsWith("Logon As Service Rights = False", zip["SolrAdminServiceLogonRights.txt"]);
            Assert.False(File.Exists(RightsFile));
        }

        [Fact]
        public void AnUnknownAccountHasNoRights()
        {
            // GetRights returns null for an account that does not exist and logs the error instead
            // of throwing.
            Assert.Null(main.Run(() => LSAWrapper.GetRights(Environment.MachineName + @"\nosuchuser")));
            Assert.Contains("Error Getting User Rights - GetRights", MainForm.AppLog());
        }

        [Fact]
        public void BackToCmsModeRestoresTheCmsView()
        {
            // Switching to Solr and back must restore the CMS group title, site tree, root-folder
            // button and disabled save button.
            main.SolrMode();
            main.CmsMode();
            Assert.Equal("Installed Jallavik Services", main.Run(() => main.Form.gbInstalledServices.Text));
            Assert.Equal("Websites For " + Environment.MachineName, main.Run(() => main.Form.tvIISSites.Nodes[0].Text));
            Assert.True(main.Run(() => !main.Form.grbSolrDetails.Visible && main.Form.btnLoadRootDir.Enabled && !main.Form.btnSaveLogsToDesktop.Enabled));
        }
    }
}
