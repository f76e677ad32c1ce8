/*
 * Checks the program's CMS log mode against the example machine that the shared MainForm fixture
 * starts: the IIS site tree, the service list, per-core CPU lines, and the site and EWS config
 * details shown after a site or folder is picked. Form state is read and changed through main.Run,
 * which runs on the UI thread, while GlobalVars values are read directly. Tests that load XML into
 * GlobalVars' config documents call CloseXMLConfigs when done, so the next test does not start
 * from their documents.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalbeTia.Models;
using Xunit;

namespace RalbeTia.Tests
{
    /// <summary>
    /// Joins the MainForm collection, so xUnit passes in the one shared fixture and does not run
    /// these tests alongside the other classes that use it.
    /// </summary>
    [Collection("MainForm")]
    public class CmsModeTests
    {
        private readonly MainForm main;

        /// <summary>
        /// xUnit creates a new instance for each test, so CmsMode is clicked before every test and
        /// resets the view even after a Solr-mode test.
        /// </summary>
        public CmsModeTests(MainForm main)
        {
            this.main = main;
            main.CmsMode();
        }

        /// <summary>
        /// Reads all boxes in one Invoke and keeps the argument order, so the result can be
        /// compared position by position with an expected array.
        /// </summary>
        private string[] Texts(params TextBox[] boxes)
        {
            return main.Run(() => boxes.Select(box => box.Text).ToArray());
        }

        [Fact]
        public void SiteTreeListsEachIisSiteWithItsState()
        {
            // Joins the root node and every child site node with '|', so one string comparison
            // checks the heading and the order and state of every site.
            string tree = main.Run(() => main.Form.tvIISSites.Nodes[0].Text + "|" + string.Join("|", main.Form.tvIISSites.Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text)));
            Assert.Equal("Websites For " + Environment.MachineName + "|Default Web Site - Stopped|JallavikCMS - Started|JallavikCMSStaging - Stopped|JallavikSolrSearch - Started", tree);
        }

        [Fact]
        public void WithoutTheMetabaseValueTheIis6PrerequisiteIsMissing()
        {
            // A null value makes SetRegistryValue delete the value; the returned action writes the
            // old value back.
            Action restore = MainForm.SetRegistryValue(@"Software\Microsoft\InetStp\Components", "Metabase", null);
            try
            {
                Assert.False(PreReqs.IsIIS6Compatible());
            }
            finally
            {
                // Restoring in finally keeps the registry intact for later tests even if the
                // assertion fails; the check after it shows that the value's return makes the
                // prerequisite pass again.
                restore();
            }
            Assert.True(PreReqs.IsIIS6Compatible());
        }

        [Fact]
        public void ListsTheJallavikServicesWithTheStoppedOnesInRed()
        {
            // Maps each item's text to its Tag, with ' red' appended when its ForeColor is Red. A
            // stopped service drawn in red gives 'Stopped red'. ToDictionary throws if two items
            // share a text.
            var services = main.Run(() => main.Form.lstvInstalledServices.Items.Cast<ListViewItem>().ToDictionary(item => item.Text, item => item.Tag + (item.ForeColor == Color.Red ? " red" : "")));
            Assert.Equal(2, services.Count);
            Assert.Equal("Stopped red", services["Jallavik Windows Services 4.0"]);
            Assert.Equal("Running", services["Jallavik Solr Admin Service 2.0"]);
            Assert.EndsWith(@"\jallavikwindowsservice\", GlobalVars.JallavikSrv4Path);
            Assert.Equal(@".\solrsvc", GetInstalledServices.GetServiceUserName(GlobalVars.strSolrAdminServiceName));
        }

        [Fact]
        public void AFilterMatchingNoServiceShowsNotFound()
        {
            // Lists with a filter that matches nothing; the list must then hold exactly one 'not
            // found' row built from the filter text.
            main.Run(() => GetInstalledServices.GetServices("NoSuchProduct"));
            Assert.Equal(new[] { "NoSuchProduct Services Not Found" }, main.Run(() => main.Form.lstvInstalledServices.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray()));
        }

        [Fact]
        public void CpuUsageHasOneLineWithAPercentagePerCore()
        {
            // One line is expected per logical processor, each shaped like 'CoreNo: 0 = 12%'.
            var lines = SystemResourceUsage.strCPUCoreUsageInfo;
            Assert.Equal(Environment.ProcessorCount, lines.Count);
            Assert.All(lines, line => Assert.Matches(@"^CoreNo: \d+ = \d+%$", line));
        }

        [Fact]
        public void SelectingASiteShowsItsCmsAndEwsDetails()
        {
            // SelectSite selects the root first, so the site selection is always a change even
            // when the site was already selected.
            main.SelectSite("JallavikCMS");
            Assert.Equal(new[] { "9.2.0", "73", "SP1", "2", "FALSE", "4" }, Texts(main.Form.txtSiteVer, main.Form.txtSiteBuild, main.Form.txtSiteSP, main.Form.txtSiteCU, main.Form.txtSiteDebugEnabled, main.Form.txtSiteLogLevel));
            // The same settings come out differently for EWS than for the site: the version reads
            // 9.20 against 9.2.0, and the flag reads lower-case false against FALSE.
            Assert.Equal(new[] { "9.20", "73", "SP1", "2", "false", "4" }, Texts(main.Form.txtEWSVer, main.Form.txtEWSBuild, main.Form.txtEWSSP, main.Form.txtEWSCU, main.Form.txtEWSLogEnabled, main.Form.txtEWSLogLevel));
            Assert.Equal(@"c:\inetpub\jallavikcms", main.Run(() => main.Form.txtRootSitePath.Text));
            Assert.True(main.Run(() => main.Form.btnSaveLogsToDesktop.Enabled && !main.Form.lblWEBError.Visible));

            // Selecting the root node must clear the site path and disable saving, since no site
            // is chosen.
            main.Run(() => main.Form.tvIISSites.SelectedNode = main.Form.tvIISSites.Nodes[0]);
            Assert.Equal("", main.Run(() => main.Form.txtRootSitePath.Text));
            Assert.False(main.Run(() => main.Form.btnSaveLogsToDesktop.Enabled));
        }

        [Fact]
        public void ASiteWithoutWebConfigFallsBackToTheBasePathsEwsConfig()
        {
            main.SelectSite("JallavikCMSStaging");
            // The WEB error shows, but no EWS error does, so the EWS config is still found through
            // the base path.
            Assert.True(main.Run(() => main.Form.lblWEBError.Visible && !main.Form.lblEWSError.Visible));
            Assert.Equal(new[] { "", "9.20", "SP1" }, Texts(main.Form.txtSiteVer, main.Form.txtEWSVer, main.Form.txtEWSSP));
            Assert.Equal(@"c:\program files (x86)\jallavik\cms400\Logs", GlobalVars.JallavikInstallLogsPath);
        }

        [Fact]
        public void AChosenSiteFolderShowsTheSameDetails()
        {
            // Fills the path box and calls LoadConfig directly with an empty second argument; the
            // same versions as when the site is selected in the tree must result.
            main.Run(() => main.Form.txtRootSitePath.Text = @"c:\inetpub\jallavikcms");
            main.Run(() => LoadEWSWEBConfig.LoadConfig(@"c:\inetpub\jallavikcms", ""));
            Assert.Equal(new[] { "9.2.0", "9.20" }, Texts(main.Form.txtSiteVer, main.Form.txtEWSVer));
        }

        [Fact]
        public void SiteVersionRules()
        {
            // A five-part install build gives the CU; an old site shows the EWS version notice.
            GlobalVars.WEBXMLDoc.LoadXml("<configuration><appSettings><add key='ek_version' value='8.5.0'/><add key='ek_patchupdate' value='8.5.0.4'/></appSettings></configuration>");
            main.Run(() => GetWEBConfigData.ExtractSiteVer());
            Assert.Equal(new[] { "8.5.0", "Missing", "4" }, Texts(main.Form.txtSiteVer, main.Form.txtSiteBuild, main.Form.txtSiteCU));
            Assert.True(main.Run(() => main.Form.lblEWSVersionMsg.Visible));

            // A two-part version is read as x.y.0, so 9.0 gets the 4.0 service config.
            GlobalVars.WEBXMLDoc.LoadXml("<configuration><appSettings><add key='ek_version' value='9.0'/></appSettings></configuration>");
            main.Run(() => GetWEBConfigData.ExtractSiteVer());
            // ExtractSiteVer also sets EWSConfigPath, and it turns the notice off again after the
            // previous case left it on.
            Assert.EndsWith("JallavikServices40.exe.config", GlobalVars.EWSConfigPath);
            Assert.False(main.Run(() => main.Form.lblEWSVersionMsg.Visible));

            // The configs are closed before the document is reloaded with ek_cmsversion and
            // ek_installbuild in place of ek_version.
            GlobalVars.CloseXMLConfigs();
            GlobalVars.WEBXMLDoc.LoadXml("<configuration><appSettings><add key='ek_cmsversion' value='9.1.0'/><add key='ek_installbuild' value='9.1.0.12.6'/></appSettings></configuration>");
            main.Run(() => GetWEBConfigData.ExtractSiteVer());
            // The CU is the fifth part of the install build: 9.1.0.12.6 splits into 9, 1, 0, 12
            // and 6, which gives '6'.
            Assert.Equal(new[] { "9.1.0", "6" }, Texts(main.Form.txtSiteVer, main.Form.txtSiteCU));
            Assert.False(main.Run(() => main.Form.lblEWSVersionMsg.Visible));
            GlobalVars.CloseXMLConfigs();
        }

        [Fact]
        public void ConnectionStringRules()
        {
            // The password a=b holds an '=' and is expected whole, so each pair splits only at its
            // first '='. 'server=db,1433' keeps its port, and 'integrated security=true' becomes
            // the boolean true.
            GlobalVars.WEBXMLDoc.LoadXml("<configuration><connectionStrings><add name='Jallavik.DbConnection' connectionString='server=db,1433;database=cms;integrated security=true;user=u;pwd=a=b;'/></connectionStrings></configuration>");
            GetWEBConfigData.ExtractDBConfig();
            Assert.Equal(new object[] { "db,1433", "cms", true, "u", "a=b" }, new object[] { GlobalVars.strSQLServerName, GlobalVars.strSQLDBName, GlobalVars.blSQLIsIntegratedSecurity, GlobalVars.strSQLDBUserName, GlobalVars.strSQLPassword });

            // The SSPI keyword means integrated security, and the keys after it are still read.
            GlobalVars.WEBXMLDoc.LoadXml("<configuration><connectionStrings><add name='Jallavik.DbConnection' connectionString='server=db;integrated security=SSPI;user=v;'/></connectionStrings></configuration>");
            GetWEBConfigData.ExtractDBConfig();
            // The user 'v' replaces the 'u' left by the previous case, which shows that the name
            // is re-read on each call.
            Assert.Equal(new object[] { true, "v" }, new object[] { GlobalVars.blSQLIsIntegratedSecurity, GlobalVars.strSQLDBUserName });
            GlobalVars.CloseXMLConfigs();
        }

        [Fact]
        public void AMissingEwsLogLevelFromVersion861IsReported()
        {
            // 8.6.1.10.02.3 is expected to give version 8.61 from the first three parts, build 10,
            // SP2 from 02, and CU 3.
            GlobalVars.EWSXMLDoc.LoadXml("<configuration><appSettings><add key='installversion' value='8.6.1.10.02.3'/><add key='debugenabled' value='true'/></appSettings></configuration>");
            main.Run(() => GetEWSConfgData.ExtractEWSVer());
            // The missing log level raises a message box that blocks the UI thread, so the call is
            // run through RunAnswering, which clicks OK and returns the box text.
            string box = main.RunAnswering(() => GetEWSConfgData.ExtractEWSLogSettings(), "OK");
            Assert.Contains("EWS Config LogLevel Setting Is Missing!", box);
            // A log level absent from the config is shown as 'Missing'.
            Assert.Equal(new[] { "8.61", "10", "SP2", "3", "true", "Missing" }, Texts(main.Form.txtEWSVer, main.Form.txtEWSBuild, main.Form.txtEWSSP, main.Form.txtEWSCU, main.Form.txtEWSLogEnabled, main.Form.txtEWSLogLevel));
            GlobalVars.CloseXMLConfigs();
        }
    }
}
