/*
 * Holds application-wide state in one static class: paths, SQL and site settings, Solr details,
 * the current zip archive, and timestamped names for logs and output folders. Most members are
 * plain settable properties that one part of the program writes and another reads, so the order of
 * those writes matters, and ReLoadVars clears most of them for a fresh run. Several read-only
 * properties compute their value on every read, from the clock, the environment, the process tree
 * through ProcessUtils, or the open main form, instead of caching it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using Ionic.Zip;

namespace RalbeTia.Models
{
	internal static class GlobalVars
    {
        [System.ComponentModel.DefaultValue(null)]
        public static List<string> strProcessList {get;set;}
        private static List<string> _strSolrDetails;

        #region VARIABLES / PROPERTIES

        /// <summary>
        /// Built once at type initialisation and reused by ReplaceWhitespace; \s+ matches each run
        /// of spaces, tabs or line breaks.
        /// </summary>
        private static readonly Regex sWhitespace = new Regex(@"\s+");

        /// <summary>
        /// The ten ports 7600 to 7609 used for Solr. The getter returns this same array, so a
        /// caller that changes an element changes it for every other caller.
        /// </summary>
        private static int[] _intSolrPorts = {7600, 7601, 7602, 7603, 7604, 7605, 7606, 7607, 7608, 7609};
        private static int[] _intEsyncPort = {8732};
        private static int[] _intDxHPort = {808};
        /// <summary>
        /// Both paths are fixed at type initialisation from the executable's folder, so logs go to
        /// an LCAppLogs folder beside the executable.
        /// </summary>
        private static string _strAppLogPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\LCAppLogs";
        private static string _strAppPath = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Four default extension filters and, below, one file name filter. The getters hand out
        /// these same list instances, so anything a caller adds stays for later readers.
        /// </summary>
        private static List<Filterlist> _DefaultFileExtList = new List<Filterlist>
		{
			new Filterlist {FileExtensionFilter = ".config"},
			new Filterlist {FileExtensionFilter = ".cer"},
			new Filterlist {FileExtensionFilter = ".pfx"},
			new Filterlist {FileExtensionFilter = ".pvk"}
		};
        private static List<Filterlist> _DefaultFileNameList = new List<Filterlist> {new Filterlist {FileNameFilter = "serverinfo"}};
        /// <summary>
        /// Both config documents start empty. EWSXMLDoc and WEBXMLDoc expose them read-only, and
        /// CloseXMLConfigs or ReLoadVars swap in new empty instances, so a reference taken earlier
        /// keeps pointing at the old document.
        /// </summary>
        private static XmlDocument _EWSXMLDoc = new XmlDocument();
        private static XmlDocument _WEBXMLDoc = new XmlDocument();

        public static string[] FullVerSplit { get; set; }
        public static string[] ConnStrSplit { get; set; }
        public static string JallavikSrv4Path { get; set; }
        public static string JallavikSrv3Path { get; set; }
        public static string EWSConfigPath { get; set; }
        public static string WEBConfigPath { get; set; }
        public static string RootSitePath { get; set; }

		/// <summary>
		/// DefaultValue is metadata for designers and serializers only and does not initialise the
		/// property. Strings marked "" therefore start as null, and bools as false, until they are
		/// set or ReLoadVars assigns them.
		/// </summary>
		[System.ComponentModel.DefaultValue("")]
        public static string SiteInstanceName { get; set; }
        public static string strSQLServerName { get; set; }
        public static string strSQLDBName { get; set; }
        public static string ConnStr { get; set; }
        public static string strSiteCustomErrorSetting { get; set; }
        public static string strSQLDBUserName { get; set; }
        public static string strSQLPassword { get; set; }
        public static string strZipName { get; set; }
        public static string strSiteDebugSetting { get; set; }
        public static string strSiteLogLevelSetting { get; set; }
		public static string strSolrVersion { get; set; }
        public static string strSolrBasePath { get; set; }
        public static string strSolrAdminServiceName { get; set; }

		public static int intSiteVer { get; set; }

		public static bool blSQLIsIntegratedSecurity { get; set; }

		[System.ComponentModel.DefaultValue(null)]
		public static List<DirectoryInfo> ArrEWSDir { get; set; }

		[System.ComponentModel.DefaultValue("")]
        public static string strSyncPath { get; set; }

		[System.ComponentModel.DefaultValue("")]
		public static string strFullVer { get; set; }

		[System.ComponentModel.DefaultValue("")]
		public static string EWSLogPath { get; set; }

		[System.ComponentModel.DefaultValue("")]
        public static string JallavikBasePath { get; set; }

		[System.ComponentModel.DefaultValue("")]
		public static string JallavikInstallLogsPath { get; set; }

		[System.ComponentModel.DefaultValue("")]
		public static string strLogZipPath { get; set; }

		[System.ComponentModel.DefaultValue("")]
		public static string strLogSavePath { get; set; }

		[System.ComponentModel.DefaultValue(false)]
		public static bool blShowLogs { get; set; }

		[System.ComponentModel.DefaultValue(false)]
		public static bool blDirCreated {get;set;}

		[System.ComponentModel.DefaultValue(false)]
		public static bool blDirDeleted {get;set;}

        [System.ComponentModel.DefaultValue(null)]
        public static ZipFile zipFile { get; set; }

		[System.ComponentModel.DefaultValue(null)]
		public static KeyEventArgs PressedKeys { get; set; }


		#endregion


		#region FUNCTIONS

		/// <summary>
		/// Starts a fresh archive in zipFile. ReLoadVars sets zipFile back to null, so NewZip must
		/// run again before the next collection adds entries.
		/// </summary>
		public static void NewZip()
		{
			zipFile = new ZipFile();
		}

		public static XmlDocument EWSXMLDoc { get { return _EWSXMLDoc; } }

		public static XmlDocument WEBXMLDoc { get { return _WEBXMLDoc; } }

		public static void CloseXMLConfigs()
		{
			_WEBXMLDoc = new XmlDocument();
			_EWSXMLDoc = new XmlDocument();
		}


        /// <summary>
        /// Each read asks ProcessUtils again. The parent lookup can return null, and the SID and
        /// user-name properties below pass that result on.
        /// </summary>
        public static Process prcCurrentProcess
        {
            get { return ProcessUtils.GetCurrentProc; }
        }

        public static Process prcParentProcess
        {
            get { return ProcessUtils.GetParentProc; }
        }

		public static string strParentUserSID {
            get { return ProcessUtils.GetProcessOwnerSID(prcParentProcess); }
        }

		public static string strCurrentUserSID {
            get { return ProcessUtils.GetProcessOwnerSID(prcCurrentProcess); }
        }

		public static string strCurrentUserName {
            get { return ProcessUtils.GetProcessUser(prcCurrentProcess); }
        }

		public static string strParentUserName {
            get { return ProcessUtils.GetProcessUser(prcParentProcess); }
        }

		/// <summary>
		/// Set once at type initialisation to "App Start - " followed by the launch time as
		/// day-month-year_hour-minute-second, using only hyphens and an underscore so the text is
		/// valid in a file name.
		/// </summary>
		private static string _strLogFileName = string.Format("{0} - {1:dd-MM-yyyy_HH-mm-ss}", "App Start", DateTime.Now);

		public static string strLogFileName {
            get { return _strLogFileName; }
        }

        public static void SetLogFileName(string strAppendTxt = "")
        {
            if (strAppendTxt != "")
            {
                strAppendTxt += " - ";
            }

            // With "Collect" the name becomes "Collect - " plus the current timestamp. With no
            // text it is the timestamp alone, and the App Start prefix is gone.
            _strLogFileName = string.Format("{0}{1:dd-MM-yyyy_HH-mm-ss}", strAppendTxt, DateTime.Now);
        }

		public static string strFolderName {
            get {
                // Computed on every read, so two reads a second apart give different names; read
                // it once and keep the value when a single folder name is needed.
                return string.Format( "{0}-{1:dd-MM-yyyy_HH-mm-ss}", Environment.MachineName, DateTime.Now);
            }
        }

		public static string QuoteName {
            get {
                return "\"";
            }
        }

		public static string strDesktopPath {
			get {
				// When this process runs as a different account from its parent, the result is the
				// profile path found for the parent's SID with \Desktop appended.
				// GetProcessOwnerSID returns "" on failure, so if both lookups fail the SIDs match
				// and this account's desktop is used.
				if (strCurrentUserSID == strParentUserSID)
					return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				else
					return GetRegValues.GetUserProfilePathBySID(strParentUserSID) + @"\Desktop";
			}
		}

		public static string EWSErrorLabel {
            get {
                return "Error Opening EWS Config File" + Environment.NewLine + Environment.NewLine +
                    "You May Still Be Able To Run The Log Collection";
            }
        }

		public static string WEBErrorLabel {
            get {
                return "Error Opening WEB Config File." + Environment.NewLine + Environment.NewLine +
                    "You May Still Be Able To Run The Log Collection";
            }
        }

		public static string strTEMPFolder {
            // Returns null when TEMP is not defined in the environment.
            get { return Environment.GetEnvironmentVariable("TEMP"); }
        }


		public static List<Filterlist> DefaultFileNameList {
            get { return _DefaultFileNameList; }
        }


		public static List<Filterlist> DefaultFileExtList {
            get { return _DefaultFileExtList; }
        }

		public static string strMachineName {
            get { return Environment.MachineName; }
        }


		public static int[] intSolrPorts {
            get { return _intSolrPorts; }
        }

        public static int[] intEsyncPort
        {
            get { return _intEsyncPort; }
        }

        public static int[] intDxHPort
        {
            get { return _intDxHPort; }
        }

        public static string strAppPath {
            get { return _strAppPath; }
        }

        public static string strAppLogPath {
            get { return _strAppLogPath; }
        }
        
        public static string ReplaceWhitespace(string input, string replacement)
        {
            // Each run of whitespace becomes one copy of the replacement, so "a \t b" with "_"
            // gives "a_b".
            return sWhitespace.Replace(input, replacement);
        }

        /// <summary>
        /// Single throws unless exactly one frmRalbeTia is open. Reading its text boxes touches
        /// controls, which Windows Forms expects on the UI thread.
        /// </summary>
        public static List<string> GetSolrDetails
        {
            get {

                frmRalbeTia WinForm = Application.OpenForms.OfType<frmRalbeTia>().Single();

                // A new six-entry list is built on every read, each entry being a fixed label
                // followed by the current text of one box.
                _strSolrDetails = new List<string>();
                _strSolrDetails.Add("Solr Version: " + WinForm.txtSolrVersion.Text);
                _strSolrDetails.Add("Solr Base Path: " + WinForm.txtSolrBasePath.Text);
				_strSolrDetails.Add("Solr Query Service: " + WinForm.txtSolrQueryService.Text);
                _strSolrDetails.Add("Active Solr Ports: " + WinForm.txtActiveSolrPorts.Text);
                _strSolrDetails.Add("JDK Versions: " + WinForm.txtJDKVersion.Text);
                _strSolrDetails.Add("No Of Java Processes: " + WinForm.txtNoOfJavaProcesses.Text);

				WinForm = null;

				return _strSolrDetails;

            }
        }

		/// <summary>
		/// SiteInstanceName, strProcessList, the Solr strings, JallavikSrv4Path, JallavikSrv3Path
		/// and JallavikInstallLogsPath are not reset here and keep their values.
		/// </summary>
		public static void ReLoadVars()
        {
            // Clears the per-run settings so that a new configuration load starts empty. The two
            // XML documents at the end are replaced exactly as CloseXMLConfigs does.
            EWSConfigPath = "";
			WEBConfigPath = "";
			RootSitePath = "";
            FullVerSplit = null;
            ConnStrSplit = null;
            strSQLServerName = "";
			strSQLDBName = "";
			blSQLIsIntegratedSecurity = false;
			ConnStr = "";
			strSiteCustomErrorSetting = "";
			strSQLDBUserName = "";
			strSQLPassword = "";
			strFullVer = "";
			JallavikBasePath = "";
			EWSLogPath = "";
            intSiteVer = 0;
			blDirCreated = false;
			blDirDeleted = false;
			strSyncPath = "";
			strZipName = "";
            strLogZipPath = "";
            strLogSavePath = "";
			strSiteDebugSetting = "";
			strSiteLogLevelSetting = "";
			ArrEWSDir = null;
			zipFile = null;
			blShowLogs = false;
            _WEBXMLDoc = new XmlDocument();
            _EWSXMLDoc = new XmlDocument();
		}

		#endregion

	}

}
