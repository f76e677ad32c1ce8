using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalbeTia.Models;
using Xunit;

namespace RalbeTia.Tests
{
    /// <summary>
    /// The tests in this collection share one MainForm and never run in parallel, because they also
    /// share the GlobalVars statics.
    /// </summary>
    [Collection("MainForm")]
    public class CmsCollectionTests
    {
        private readonly MainForm main;

        public CmsCollectionTests(MainForm main)
        {
            this.main = main;
            // xUnit builds a new instance for each test, so every test starts in CMS mode.
            main.CmsMode();
        }

        private System.Collections.Generic.Dictionary<string, string> SaveToDesktop(Keys? keys = null)
        {
            // The keys are read during the click and reset afterwards so that later tests see none
            // held.
            GlobalVars.PressedKeys = keys == null ? null : new KeyEventArgs(keys.Value);
            main.Run(() => main.Form.btnSaveLogsToDesktop.PerformClick());
            GlobalVars.PressedKeys = null;
            // Every save writes a new zip, so the newest one with this prefix belongs to this
            // click.
            return MainForm.NewestZip(MainForm.Desktop, "CMSLogs - " + Environment.MachineName + "-");
        }

        [Fact]
        public void SavesTheSitesLogsToADesktopZip()
        {
            main.SelectSite("JallavikCMS");
            var zip = SaveToDesktop();

            string[] expected = { "InstalledJallavikServices.txt", "Win Temp Folder Files.txt", "SystemInfo.txt", "IIS Site Bindings.txt", "hosts.txt",
                "CPU Cores Usage.txt", "Memory Usage Info.txt", "Running Processes List.csv", "Asset Server Table.csv", "Scheduler Table.csv",
                "Settings Table.csv", "CMS DB Version.csv", "ProxySettings.txt", "EWS/Jallavik.ASM.JallavikServices40.exe.config", "EWS/ews.cer",
                "EWS/Database/ewsqueue.sdf", "EWS/Logs/ews-new.log", "Website/Website Folders.txt", "Website/web.config",
                "Website/assetmanagement.config", "Website/cms.example.local.cer", "Sync/serverinfo.xml", "Application.evtx" };
            // Every expected entry has to be present, and extra entries are allowed.
            Assert.Empty(expected.Except(zip.Keys));
            // These files have to be left out even though they sit beside files that are
            // collected.
            Assert.DoesNotContain("EWS/Logs/ews-old.log", zip.Keys);
            Assert.DoesNotContain("Sync/profile.txt", zip.Keys);
            Assert.DoesNotContain("Website/default.aspx", zip.Keys);
            Assert.Contains(zip.Keys, name => name.StartsWith("LCAppLogs/CMS Collection - "));

            Assert.Matches("Currently-Selected-Site-+\\s+SITE \"JallavikCMS\"", zip["IIS Site Bindings.txt"]);
            Assert.Contains("127.0.0.1       cms.example.local", zip["hosts.txt"]);
            Assert.Contains("Host Name:", zip["SystemInfo.txt"]);
            // Only the file name before " - " is kept, and the blank lines are dropped.
            string[] temp = zip["Win Temp Folder Files.txt"].Split('\n').Where(line => line != "").Select(line => Path.GetFileName(line.Split(new[] { " - " }, StringSplitOptions.None)[0])).ToArray();
            // The order is checked as well as the names.
            Assert.Equal(new[] { "setup1234.tmp", "ews-worker.err", "ews-worker.out" }, temp);
            // The line ends are normalised to "\r\n", and "\n" is replaced first so that "\r\n"
            // does not become "\r\r\n".
            Assert.Equal("\"CMS DB Version\",\r\n\"9.2.0.73\",\r\n", zip["CMS DB Version.csv"].Replace("\r\n", "\n").Replace("\n", "\r\n"));
            Assert.Contains("Current User '" + Environment.UserName + "' ProxyServer Address: proxy.example.local:8080", zip["ProxySettings.txt"]);
            Assert.Contains("Workarea", zip["Website/Website Folders.txt"], StringComparison.OrdinalIgnoreCase);
            Assert.Equal("CMS Log File Collection Complete", main.Run(() => main.Form.lblCollectorStatus.Text));
        }

        [Fact]
        public void ASiteFoundThroughTheBasePathGetsItsEwsFoldersAndInstallLogs()
        {
            main.SelectSite("JallavikCMSStaging");
            var zip = SaveToDesktop();
            Assert.Contains("EWSce/Jallavik.ASM.JallavikServices40.exe.config", zip.Keys);
            Assert.Contains("EWSce/Database/ewsqueue.sdf", zip.Keys);
            Assert.Contains("EWSce/Logs/ews-new.log", zip.Keys);
            Assert.DoesNotContain("EWSce/Logs/ews-old.log", zip.Keys);
            Assert.Contains("CMS-InstallLogs/install.log", zip.Keys);
        }

        [Fact]
        public void AFileAlreadyInTheTargetFolderDoesNotStopTheCopy()
        {
            string from = Path.Combine(GlobalVars.strTEMPFolder, "copyfrom"), to = Path.Combine(GlobalVars.strTEMPFolder, "copyto");
            Directory.CreateDirectory(from);
            Directory.CreateDirectory(to);
            File.WriteAllText(Path.Combine(from, "ews.config"), "new");
            File.WriteAllText(Path.Combine(from, "ews.cer"), "cer");
            File.WriteAllText(Path.Combine(to, "ews.config"), "old");
            // The filter is set for this call only and cleared afterwards so that the other tests
            // see null.
            GetFiles.FileFilterlist = GlobalVars.DefaultFileExtList;
            main.Run(() => GetFiles.GetLogFiles(from, to, false, false, 0, false, true));
            GetFiles.FileFilterlist = null;
            // The file that was already in the target has been overwritten, and the copy went on
            // to ews.cer.
            Assert.Equal("new", File.ReadAllText(Path.Combine(to, "ews.config")));
            Assert.True(File.Exists(Path.Combine(to, "ews.cer")));
        }

        [Fact]
        public void ShiftLShowsTheStatusListUntilClosed()
        {
            main.SelectSite("JallavikCMS");
            SaveToDesktop(Keys.Shift | Keys.L);
            string[] steps = main.Run(() => main.Form.lstStatus.Items.Cast<string>().ToArray());
            Assert.Contains(steps, step => step.EndsWith("Starting CMS Log Collection"));
            Assert.Contains(steps, step => step.EndsWith("LogCollector Log File Injected into Zip"));
            // While the list is shown, the status label is hidden and the close button is enabled.
            Assert.True(main.Run(() => main.Form.pnllstStatus.Visible && main.Form.btnCloseStatus.Enabled && !main.Form.lblCollectorStatus.Visible));

            main.Run(() => main.Form.btnCloseStatus.PerformClick());
            // Closing the list empties it and brings the status label back.
            Assert.True(main.Run(() => !main.Form.pnllstStatus.Visible && main.Form.lblCollectorStatus.Visible && main.Form.lstStatus.Items.Count == 0));
        }

        [Fact]
        public void ExportsATableAsCsvAndLogsSqlErrors()
        {
            // The trailing "/" matters because the save path is joined to the file name by plain
            // concatenation.
            string folder = Path.Combine(GlobalVars.strTEMPFolder, "sql") + "/";
            Directory.CreateDirectory(folder);
            GlobalVars.strLogSavePath = folder;
            GlobalVars.ConnStr = "server=127.0.0.1,14330;database=JallavikCMS;integrated security=false;user=cmsuser;pwd=cmspass;";
            main.Run(() => ExportSQL.GetSQLData("Settings Table", "settings", "*"));
            string[] csv = File.ReadAllLines(folder + "Settings Table.csv");
            Assert.StartsWith("\"id\",\"version\",", csv[0]);
            Assert.StartsWith("\"1\",\"9.2.0.73\",", csv[1]);

            main.Run(() => ExportSQL.GetSQLData("Missing Table", "nosuchtable", "*"));
            // No server listens on this port, and Connect Timeout=2 keeps the failure down to
            // about two seconds.
            GlobalVars.ConnStr = "server=127.0.0.1,14339;database=JallavikCMS;integrated security=false;user=cmsuser;pwd=cmspass;Connect Timeout=2";
            main.Run(() => ExportSQL.GetSQLData("Stopped Server", "settings", "*"));
            // A failed export leaves no CSV behind; the failure only reaches the application log.
            Assert.False(File.Exists(folder + "Missing Table.csv") || File.Exists(folder + "Stopped Server.csv"));
            Assert.Contains("Invalid object name 'nosuchtable'", MainForm.AppLog());
            Assert.Contains("Error Extracting SQL - GetSQLData" + Environment.NewLine + "Error Message: Snix_Connect", MainForm.AppLog());
        }
    }
}
