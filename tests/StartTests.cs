/*
 * Checks start-up and event log export. The first test relies on the fixture's start having left
 * the form in CMS mode, with log files named by prefix and an Application event from the 'Log
 * Collector' source. The second writes an event, exports Application and a missing log into a temp
 * folder, and checks the exported text and the logged error.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using RalbeTia.Models;
using Xunit;

namespace RalbeTia.Tests
{
    [Collection("MainForm")]
    public class StartTests
    {
        private readonly MainForm main;

        public StartTests(MainForm main)
        {
            this.main = main;
        }

        [Fact]
        public void OpensTheMainWindowInCmsModeAndLogsTheStart()
        {
            Assert.Equal("Jallavik CMS And Solr Log Collector", main.Run(() => main.Form.Text));
            Assert.True(main.Run(() => main.Form.rdbCollectJallavikLogs.Checked && !main.Form.grbSolrDetails.Visible));
            string[] logs = Directory.GetFiles(GlobalVars.strAppLogPath.Replace('\\', '/')).Select(Path.GetFileName).ToArray();
            Assert.Contains(logs, name => name.StartsWith("App Start - "));
            Assert.Contains(logs, name => name.StartsWith("CMS Collection - "));
            Assert.Contains(new EventLog("Application").Entries.Cast<EventLogEntry>(), entry => entry.Source == "Log Collector" && entry.Message.Contains("Loading CMS log Mode"));
        }

        [Fact]
        public void ExportsAnEventLogAndReportsAMissingOne()
        {
            string folder = Path.Combine(GlobalVars.strTEMPFolder, "evtx") + "/";
            Directory.CreateDirectory(folder);
            // Points the log save path at the export folder before the event is written.
            GlobalVars.strLogSavePath = folder;
            main.Run(() => LogWriter.WriteEventLogEntry("Event for the export test"));

            main.Run(() => GetEventLog.ExportEvtLogs(folder, "Application", 3));
            main.Run(() => GetEventLog.ExportEvtLogs(folder, "NoSuchLog", 3));

            Assert.Contains("Event for the export test", File.ReadAllText(folder + "Application.evtx"));
            // Export must leave no LocaleMetaData folder in the target.
            Assert.False(Directory.Exists(folder + "LocaleMetaData"));
            Assert.Contains("NoSuchLog Event Log Doesn't Exist - ExportEvtLogs", MainForm.AppLog());
        }
    }
}
