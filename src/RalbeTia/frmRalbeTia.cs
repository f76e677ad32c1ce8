/*
 * Runs the main window of a log collector that works in two modes, CMS site logs and Solr logs,
 * chosen by two radio buttons. The constructor builds the controls, shows a splash and subscribes
 * the Shown handler. When the form first appears, that handler hides the splash, checks a
 * prerequisite, fills the site tree and lists services. In CMS mode, picking a tree node or a root
 * folder loads config details, and the root path text box enables or disables the save buttons
 * through its TextChanged handler. In Solr mode, one click runs a chain of checks: registry
 * details, version class, JDK versions, running processes, query service page and ports. The save
 * buttons are enabled only when every JDK check passes. State is shared through static GlobalVars
 * fields, including the keys currently held down, which are passed to each collection call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Diagnostics;
using System.IO;
using Ionic.Zip;
using System.Drawing;
using System.ServiceProcess;
using RalbeTia.Models;

namespace RalbeTia
{
    /// <summary>
    /// Holds every control as a field so that helpers given this form can read and write them; most
    /// handlers branch on rdbCollectJallavikLogs.Checked to tell which mode is active.
    /// </summary>
    class frmRalbeTia : System.Windows.Forms.Form
    {
        #region Forms Controls
        public ProgressBar pbCollectorProgress;
        public Label lblEWSVer;
        public Label lblEWSBuild;
        public Label lblEWSCU;
        public Label lblEWSSP;
        public GroupBox gbEWSDetails;
        public TextBox txtEWSCU;
        public TextBox txtEWSSP;
        public TextBox txtEWSBuild;
        public TextBox txtEWSVer;
        public GroupBox gbInstalledServices;
     
        public TextBox txtEWSLogLevel;
        public Label lblEWSLogLevel;
        public TextBox txtEWSLogEnabled;
        public Label lblEWSDebugEnabled;
        public GroupBox gbSiteVerDetails;
        public TextBox txtSiteDebugEnabled;
        public Label lblSiteDebugEnabled;
        public TextBox txtSiteLogLevel;
        public Label lblSiteLogLevel;
        public TextBox txtSiteCU;
        public TextBox txtSiteSP;
        public TextBox txtSiteBuild;
        public TextBox txtSiteVer;
        public Label lblSiteVer;
        public Label lblSiteCU;
        public Label lblSiteBuild;
        public Label lblSiteSP;
        private IContainer components = null;
        /// <summary>
        /// Level 0 is the root node; deeper nodes carry in Tag a path with a drive prefix, and
        /// AfterSelect splits that path on ':'.
        /// </summary>
        public TreeView tvIISSites;
        public Label lblIISTree;
        public Button btnEnableEWSLogging;
        public Button btnEnableSiteLogging;
        public Label lblTextRoot;
        /// <summary>
        /// In CMS mode this holds the chosen site path, and its TextChanged handler turns the save
        /// buttons on or off; Solr mode writes placeholder text and then the Solr base path here.
        /// </summary>
        public TextBox txtRootSitePath;
        public Label lblCollectorStatus;
        public Label lblEWSVersionMsg;
        public Label lblEWSError;
        public Label lblWEBError;
        /// <summary>
        /// Status list panel that btnCloseStatus hides and empties again.
        /// </summary>
        public Panel pnllstStatus;
        public Button btnCloseStatus;
        public ListBox lstStatus;
        public ListView lstvInstalledServices;
        /// <summary>
        /// Its Visible flag also records that the prerequisite check failed; both mode switches
        /// skip rebuilding the site tree while it is visible.
        /// </summary>
        private RichTextBox rtbII6RoleError;
        private Panel panel1;
        public RadioButton rdbCollectSolrLogs;
        /// <summary>
        /// Checked by default in InitializeComponent, so the form starts in CMS mode.
        /// </summary>
        public RadioButton rdbCollectJallavikLogs;

        public GroupBox grbSolrDetails;
        public TextBox txtSolrBasePath;
        public Label lblSolrPath;
        public TextBox txtSolrQueryService;
        public TextBox txtActiveSolrPorts;
        public TextBox txtSolrVersion;
        public TextBox txtJDKVersion;
        public Label lblJDKVersion;
        public Label lblSolrQueryService;
        public Label lblSolrVersion;
        public Label lblActiveSolrPorts;
        public Label lblNoOfJavaProcesses;
        public TextBox txtNoOfJavaProcesses;
        public Label lblSolrCollectorBTNInstructions;
        public Button btnAnalyseInstall;
        public Button btnSaveLogsToLocation;
        public Button btnSaveLogsToDesktop;
        public Button btnLoadRootDir;
        public Label lblCMSCollectorBTNInstructions;
        #endregion

        private void frmLogCollector_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Subscribed to Shown in the constructor, so it runs after the window is first drawn. Any
        /// exception is written to the text log and the event log and then swallowed, so the form
        /// stays open with whatever state it had reached.
        /// </summary>
        public void frmLogCollector_Shown(object sender, EventArgs e)
        {
            try
            {
                // Hides the splash opened in the constructor, then repaints the form before the
                // slower prerequisite and service lookups run.
                Splash.Show(false);
                this.Refresh();

                //Show Error Message if any from start up load
                lblEWSError.Text = GlobalVars.EWSErrorLabel;
                // Only the Text of the two error labels is set here; both labels start hidden in
                // InitializeComponent.
                lblWEBError.Text = GlobalVars.WEBErrorLabel;

                // load error title and make sure is in the middle
                rtbII6RoleError.SelectAll();
                // SelectAll first, so the centring applies to every paragraph of the preset error
                // text and not just to the caret position.
                rtbII6RoleError.SelectionAlignment = HorizontalAlignment.Center;
              
                //Make sure we are opening in Jallavik log collection mode
                GlobalVars.SetLogFileName("CMS Collection");
                // The log file name is set before the first log write, so these entries and the
                // later ones in this mode go to the CMS collection log.
                LogWriter.WriteTxtLogEntry("Loading CMS log Mode", false);
                LogWriter.WriteEventLogEntry("Loading CMS log Mode", false, false);

                //Do we have the II6 Feature Installed for the compatibility meta table lookup
                if (PreReqs.IsIIS6Compatible())
                {
                    //Build the Site tree view
                    PopulateSitesTree.GetWebSitesList();
                }
                else
                {
                    //Do not Populate Site list. Cannot as don't have legacy tables to populate it from
                    //Show Error and clear the  fields
                    if (this.rdbCollectJallavikLogs.Checked)
                    {
                        // The error box has the same location and size as tvIISSites (12,73 and
                        // 372x170), so bringing it to the front covers the empty tree.
                        this.rtbII6RoleError.BringToFront();
                        this.rtbII6RoleError.Visible = true;

                        // The error is reported only while CMS mode is selected; services are
                        // still listed below in either case.
                        LogWriter.WriteTxtLogEntry("This Program Requires II6 Compatibility Role To Be Installed, For CMS Logs And Configs Collection - frmLogCollector_Shown", false);
                        LogWriter.WriteEventLogEntry("This Program Requires II6 Compatibility Role To Be Installed, For CMS Logs And Configs Collection - frmLogCollector_Shown", false, true);
                        MessageBox.Show("This Program Requires II6 Compatibility Role To Be Installed, For CMS Logs And Configs Collection", "LogCollector Error");
                    }
                    
                }

                //Even if we don't have meta tables, we can detect CMS Services
                GetInstalledServices.GetServices("Jallavik");

            }
            catch (Exception ex)
            {
                LogWriter.WriteTxtLogEntry("Error Load Main Window - frmLogCollector_Shown", true, ex);
                LogWriter.WriteEventLogEntry("Error Loading Main Window - frmLogCollector_Shown", true, false, ex);
            }

        }

        #region Constructor
        /// <summary>
        /// If building the controls or showing the splash throws, the error is logged to both logs,
        /// a dialog is shown, and the process ends at once.
        /// </summary>
        public  frmRalbeTia()
        {
            try
            {
               
                InitializeComponent();

                Splash.Show(true);

                // Subscribed after InitializeComponent so that every control the handler touches
                // already exists.
                this.Shown += frmLogCollector_Shown;

                
            }
            catch (Exception ex)
            {

                LogWriter.WriteTxtLogEntry("Error Opening Log Collector - frmLogCollector", true, ex);
                LogWriter.WriteEventLogEntry("Error Opening Log Collector - frmLogCollector", true, false, ex);
                
                MessageBox.Show("Error Opening Log Collector - frmLogCollector" +
                                Environment.NewLine + Environment.NewLine + "Please Check Event Logs or Log File For Full Error",
                                "LogCollector Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Environment.Exit ends the whole process with exit code 0, even though startup
                // failed.
                Environment.Exit(0);
              
            }
           
        }

        #endregion

        #region Control Actions

        private void lblEWSVer_Click(object sender, EventArgs e)
        {

        }

        private void lblEWSBuild_Click(object sender, EventArgs e)
        {

        }
         
        private void lblCollectorBTNInstructions_Click(object sender, EventArgs e)
        {

        }

        public void pbCollectorProgress_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores the live key event so that collection calls made while a key is held receive it;
        /// KeyUp sets it back to null.
        /// </summary>
        private void tvIISSites_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            GlobalVars.PressedKeys = e;

        }

        private void tvIISSites_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            GlobalVars.PressedKeys = null;
        }

        /// <summary>
        /// Runs only in CMS mode. It resets the shared variables, clears both detail groups and
        /// then loads the config for the selected site; selecting the root node clears the path
        /// instead.
        /// </summary>
        private void tvIISSites_AfterSelect(object sender, TreeViewEventArgs NodeSelection)
        {
            try
            {
                //If we are loading configs from other location then don't actually show the below: 
                //BTW: GlobalVars.RootSitePath only gets set then to a value, until unselected or other site selected 
                if (rdbCollectJallavikLogs.Checked)
                {
                    // Clears the values left by the previously selected site before new ones are
                    // loaded.
                    GlobalVars.ReLoadVars();

                    CTRLCleanUp.ClearCtrlTextBoxes(this.gbSiteVerDetails);
                    CTRLCleanUp.ClearCtrlTextBoxes(this.gbEWSDetails);
                    
                    // Level 0 is the tree root, which names no site.
                    if (NodeSelection.Node.Level != 0)
                    {
                        if (rdbCollectJallavikLogs.Checked)
                        {
                            // For a Tag such as "D:\inetpub\site", the split gives "D", so
                            // strSyncPath becomes "D:\Sync"; a Tag without ':' leaves the whole
                            // string in sSitePath[0].
                            string[] sSitePath = NodeSelection.Node.Tag.ToString().Split(':');
                            GlobalVars.strSyncPath = sSitePath[0] + ":\\Sync";

                            // Passes the node path and the node Name; the root-folder button calls
                            // the same loader with an empty name.
                            LoadEWSWEBConfig.LoadConfig(NodeSelection.Node.Tag.ToString(), NodeSelection.Node.Name);
                            
                        }
                        else
                        {

                        }

                    }
                    else
                    {
                        //If Root Node is clicked then lets clear
                        GlobalVars.RootSitePath = "";
                        // Clearing the text fires TextChanged, which disables both save buttons.
                        txtRootSitePath.Clear();
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // The finally block below closes the XML configs on every path, including the
                // root-node and non-CMS paths and this error path.
                LogWriter.WriteTxtLogEntry("tvIISSites_AfterSelectException - Error: Selecting Website", true, ex);
                LogWriter.WriteEventLogEntry("tvIISSites_AfterSelectException - Error: Selecting Website", true, false, ex);
                MessageBox.Show("tvIISSites_AfterSelectException - Error: Selecting Website" +
                   " - Review Log file or Event logs for more information",
                   "LogCollector Error");
            }
            finally
            {
                //we don't need the files anymore as we have all the data we need
                GlobalVars.CloseXMLConfigs();
            }


        }

        /// <summary>
        /// Lets the user point at a site folder that is missing from the tree. Shared variables are
        /// reset before the dialog opens.
        /// </summary>
        private void btnLoadRootDir_Click(object sender, EventArgs e)
        {

            GlobalVars.ReLoadVars();

            FolderBrowserDialog loadRootSite = new FolderBrowserDialog();
            loadRootSite.Description = "Select Your Site Root Directory";
            loadRootSite.ShowNewFolderButton = false;

            DialogResult loadRootResult = loadRootSite.ShowDialog();

            // The path text is cleared whatever the dialog returns, so a cancel leaves both save
            // buttons disabled through TextChanged.
            txtRootSitePath.Clear();
            if (loadRootResult == DialogResult.OK)
            {
                // Clears the tree selection so that no tree site stays selected alongside the
                // chosen folder.
                tvIISSites.SelectedNode = null;

                string sRootSitePath = loadRootSite.SelectedPath; 
                // Non-empty text fires TextChanged, which enables the save buttons in CMS mode
                // before the config is loaded.
                txtRootSitePath.Text = sRootSitePath;
                LoadEWSWEBConfig.LoadConfig(sRootSitePath, "");
            }


        }

        private void btnEnableSiteLogging_Click(object sender, EventArgs e)
        {
            // Opened modally with this form as owner, so this form is blocked until it closes.
            frmSiteLogSettings frmSiteSetting = new frmSiteLogSettings();
            frmSiteSetting.ShowDialog(this);
        }

        private void btnEnableEWSLogging_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Collection runs synchronously on the UI thread. The three buttons are disabled for its
        /// duration, and the keys held at click time are passed along. If neither radio is checked,
        /// no collection runs.
        /// </summary>
        private void btnSaveLogsToDesktop_Click(object sender, EventArgs e)
        {

            //Stop another Click events
            btnSaveLogsToDesktop.Enabled = false;
            btnSaveLogsToLocation.Enabled = false;
            btnLoadRootDir.Enabled = false;

            if (rdbCollectJallavikLogs.Checked)
            {
                LogCollection.JallavikLogCollection(GlobalVars.strDesktopPath, GlobalVars.PressedKeys);
            }
            else if  (rdbCollectSolrLogs.Checked)
            {
                LogCollection.SolrLogCollection(GlobalVars.strDesktopPath, GlobalVars.PressedKeys);
            }
            
            btnSaveLogsToDesktop.Enabled = true;
            btnSaveLogsToLocation.Enabled = true;
            // The root-folder button is for CMS mode only.
            btnLoadRootDir.Enabled = rdbCollectJallavikLogs.Checked;
           
        }

        /// <summary>
        /// Unlike the desktop button, this handler does not disable any buttons while collection
        /// runs. A cancelled dialog does nothing.
        /// </summary>
        private void btnSaveLogsToLocation_Click(object sender, EventArgs e)
        {

            FolderBrowserDialog SaveLoadLocation = new FolderBrowserDialog();
            SaveLoadLocation.Description = "Select Location To Save Logs";
            
            DialogResult SaveLocation = SaveLoadLocation.ShowDialog();

            if (SaveLocation == DialogResult.OK)
            {
                string sSaveLocation = SaveLoadLocation.SelectedPath;

                // The selected path is checked again before use; a missing folder gets an error
                // dialog instead of a collection run.
                if (Directory.Exists(sSaveLocation))
                {
                   
                    if (rdbCollectJallavikLogs.Checked)
                    {
                        LogCollection.JallavikLogCollection(sSaveLocation, GlobalVars.PressedKeys);
                    }
                    else if (rdbCollectSolrLogs.Checked)
                    {
                        LogCollection.SolrLogCollection(sSaveLocation, GlobalVars.PressedKeys);
                    }
                }
                else
                {
                    MessageBox.Show("!! Cannot Find Folder " +
                        Environment.NewLine + Environment.NewLine +
                        sSaveLocation +
                        Environment.NewLine + Environment.NewLine +
                        "Please Select A Folder to Save To." ,
                    "LogCollector Error");
                }
            }
          

        }

        private void btnAnalyseInstall_Click(object sender, EventArgs e)
        {

        }

        private void lstInstalledServices_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty text disables both save buttons in either mode. Non-empty text enables them only
        /// in CMS mode, so the Solr path text written by the Solr checks leaves the buttons as that
        /// handler set them.
        /// </summary>
        private void txtRootSitePath_TextChanged(object sender, EventArgs e)
        {
            if (this.txtRootSitePath.Text == "")
            {
                //Disable Log collection
                this.btnSaveLogsToDesktop.Enabled = false;
                this.btnSaveLogsToLocation.Enabled = false;
               
            }
            else
            {
                if (rdbCollectJallavikLogs.Checked)
                {
                    //Enable Log collection
                    this.btnSaveLogsToDesktop.Enabled = true;
                    this.btnSaveLogsToLocation.Enabled = true;
                }

              

            }


        }

        private void lblCollectorStatus_Click(object sender, EventArgs e)
        {

        }

        private void lblCollectorStatus_Changed(object sender, EventArgs e)
        {
            lblCollectorStatus.Refresh();

            System.Windows.Forms.Application.DoEvents();
            System.Windows.Forms.Form.ActiveForm.Refresh();

        }

        /// <summary>
        /// Hides and empties the status panel, sends it behind the other controls, shows the status
        /// label again and sets the active form's height to 532 pixels.
        /// </summary>
        private void btnCloseStatus_Click(object sender, EventArgs e)
        {
            pnllstStatus.Visible = false;
            lstStatus.Items.Clear();

            pnllstStatus.SendToBack();
            lblCollectorStatus.Visible = true;

            System.Windows.Forms.Form.ActiveForm.Height = 532 ;
            

        }

        public void lstvInstalledServices_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lblEWSError_Click(object sender, EventArgs e)
        {

        }

        private void rdbCollectJallavikLogs_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Switches the form back to CMS mode. It clears the process list built by a Solr run,
        /// restores CMS labels and buttons, hides the Solr group, and rebuilds the tree and the
        /// service list. Exceptions are only logged.
        /// </summary>
        private void rdbCollectJallavikLogs_Click(object sender, EventArgs e)
        {
            try
            {
                // strProcessList is null until a Solr run has created it.
                if (GlobalVars.strProcessList != null )
                {
                    GlobalVars.strProcessList.Clear();
                }

                // Both instruction labels share the same bounds (393,99, 224x60), so the one in
                // front is the one shown.
                this.lblCMSCollectorBTNInstructions.BringToFront();

                //Make sure we are opening in Jallavik log collection mode
                GlobalVars.SetLogFileName("CMS Collection");
                LogWriter.WriteTxtLogEntry("Loading CMS log Mode", false);
                LogWriter.WriteEventLogEntry("Loading CMS log Mode", false, false);

                //Stop another Click events
                btnSaveLogsToDesktop.Enabled = false;
                btnSaveLogsToLocation.Enabled = false;
                btnLoadRootDir.Enabled = true;
                txtRootSitePath.Text = "";

                // ListView.Clear removes columns as well as items, so the service lookup below
                // starts from an empty list.
                lstvInstalledServices.Clear();
                gbInstalledServices.Text = "Installed Jallavik Services";



                //Clear label values
                CTRLCleanUp.ClearCtrlTextBoxes(gbSiteVerDetails);
                CTRLCleanUp.ClearCtrlTextBoxes(gbEWSDetails);

                // The Solr group overlaps the CMS site group at 12,298, so it is hidden and sent
                // back to reveal the CMS details.
                grbSolrDetails.Visible = false;
                grbSolrDetails.SendToBack();

                //Build the Site tree view
                if (!rtbII6RoleError.Visible)
                {
                    PopulateSitesTree.GetWebSitesList();
                }

                GetInstalledServices.GetServices("Jallavik");
                

            }
            catch (Exception ex)
            {

                LogWriter.WriteTxtLogEntry("rdbCollectJallavikLogs_ClickException - Error: Loading CMS Log Mode", true, ex);
                LogWriter.WriteEventLogEntry("rdbCollectJallavikLogs_ClickException - Error: Loading CMS Log Mode", true, false, ex);
            }

        }

        private void rdbCollectSolrLogs_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Runs the full Solr check sequence on the UI thread, using DoEvents so that progress text
        /// can repaint. The save buttons and this radio are re-enabled only when both the Solr
        /// details and the JDK checks pass. Each other path leaves them disabled after a message,
        /// and any exception is only logged.
        /// </summary>
        private void rdbCollectSolrLogs_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblSolrCollectorBTNInstructions.BringToFront();

                //Make sure we are opening in Solr log collection mode
                GlobalVars.SetLogFileName("Solr Collection");
                LogWriter.WriteTxtLogEntry("Loading Solr log Mode", false);
                LogWriter.WriteEventLogEntry("Loading Solr log Mode", false, false);

                //Stop another Click events
                rdbCollectSolrLogs.Enabled = false;
                btnSaveLogsToDesktop.Enabled = false;
                btnSaveLogsToLocation.Enabled = false;
                btnLoadRootDir.Enabled = false;
                txtRootSitePath.Text = "";

                lstvInstalledServices.Clear();
                gbInstalledServices.Text = "Installed Solr Services";

                //Clear label values
                CTRLCleanUp.ClearCtrlTextBoxes(grbSolrDetails);

                //Show Solr Results Group
                grbSolrDetails.BringToFront();
                // Shown in front of the CMS site group, which occupies the same spot.
                grbSolrDetails.Visible = true;

                //Build the Site tree view
                if (!rtbII6RoleError.Visible)
                {
                    PopulateSitesTree.GetWebSitesList();
                }

                GetInstalledServices.GetServices("Jallavik");


                // Lets pending paint messages run before the registry lookup.
                System.Windows.Forms.Application.DoEvents();

                //Get Solr Deatils
                lblCollectorStatus.Text = "Searching For Solr Details";
                SolrDetails solrDetails = GetRegValues.GetSolrDetails();


                // Both the version and the base path must be non-empty; otherwise the else branch
                // at the end keeps this mode disabled.
                if (solrDetails.Version != "" && solrDetails.BasePath != "")
                {
                    // Version class used by every JDK rule below: 1 for any version other than
                    // search2.0, 2 for search2.0 without the marker DLL, and 3 for search2.0 with
                    // it.
                    int iCMSSolrType = 0;
                    string strCMSSolrType = "";

                    #region Verify BasePath - Solr

                    lblCollectorStatus.Text = "Getting Solr Install Path";
                    txtRootSitePath.Text = "Getting Solr Install Path";
                    txtSolrBasePath.Text = "Getting Solr Install Path";
                    GlobalVars.strSolrVersion = solrDetails.Version;
                    // The comparison here is exact. With version "Search1.0" and base "C:\Solr",
                    // the path becomes "C:\Solr\Search1.0"; any other version uses the base path
                    // unchanged.
                    GlobalVars.strSolrBasePath = (GlobalVars.strSolrVersion == "Search1.0") ? solrDetails.BasePath + @"\" + GlobalVars.strSolrVersion : solrDetails.BasePath;
                    txtSolrBasePath .Text = GlobalVars.strSolrBasePath;
                    // This fires TextChanged, but the buttons stay disabled because CMS mode is
                    // not checked.
                    txtRootSitePath.Text = GlobalVars.strSolrBasePath;

                    #endregion


                    #region Verify Version - Solr

                    lblCollectorStatus.Text = "Checking Solr Version";
                    txtSolrVersion.Text = "Checking Solr Version";

                    // Lowercased here, so "Search2.0" and "SEARCH2.0" both match.
                    if (GlobalVars.strSolrVersion.ToLower() == "search2.0")
                    {

                        // The presence of this DLL is the only test that separates class 3 from
                        // class 2.
                        if (File.Exists(GlobalVars.strSolrBasePath + @"\Asset Transfer Client\Jallavik.Newtonsoft.Json.dll"))
                        {
                            //This is a 9.2 File - so must be Solr 2.0 for CMS 9.2
                            iCMSSolrType = 3;
                            strCMSSolrType = " (For CMS 9.2 and Above)";
                        }
                        else
                        {
                            iCMSSolrType = 2;
                            strCMSSolrType = " (For CMS 9.1)";
                        }
                    }
                    else
                    {
                        iCMSSolrType = 1;
                    }

                    // Class 2 displays as "Search2.0 (For CMS 9.1)"; class 1 adds no suffix.
                    txtSolrVersion.Text = GlobalVars.strSolrVersion + strCMSSolrType;

                    #endregion


                    #region Verify JDK Version(s)

                    lblCollectorStatus.Text = "Verifying Java JDK Versions";
                    txtJDKVersion.Text = "Verifying Java JDK Versions";


                    string strJDKErrors = "";
                    string strMultipleJDKErrors = "";

                    string[] arrJDKVersions;
                    // bErrors marks a version that breaks the rule for its class; bMErrors marks a
                    // change of major version between entries.
                    Boolean bErrors = false;
                    Boolean bMErrors = false;


                    //First Check for OpenJDK as won't show in wmi method
                    arrJDKVersions = GetRegValues.GetJDKVersion("JDK");

                    // Any result from the "JDK" lookup counts as an error for every class. A
                    // dialog is shown and the process, page and port checks are skipped, so saving
                    // stays disabled.
                    if (arrJDKVersions != null)
                    {
                        bErrors = true;
                        //Show JDK Errors
                        string sJDKVers = ((iCMSSolrType == 1) ? "1 (For CMS Up to 9.0)" : ((iCMSSolrType == 2) ? "2 (For CMS Up to 9.1)" : "2 (For CMS 9.2 And Above)"));

                        // Classes 1 and 2 are told to install version 7; class 3 is given the
                        // range from 8 to 10.
                        if (iCMSSolrType < 3)
                        {
                            strJDKErrors = "Unsupported JDK version detected" +
                            Environment.NewLine + Environment.NewLine +
                             "Solr " + sJDKVers + " will not work correctly with This Version of JDK" +
                             Environment.NewLine + Environment.NewLine +
                             "Please remove all JDK installations and install any Version Matching 1.7.x_xx (aka Version 7)";
                        }
                        else
                        {
                            strJDKErrors = "Unsupported JDK version detected" +
                            Environment.NewLine + Environment.NewLine +
                             "Solr " + sJDKVers + " will not work correctly with This Version of JDK" +
                             Environment.NewLine + Environment.NewLine +
                             "Versions Above Version 1.8.x (aka Version 8) need to be installed from OPENJDK." +
                             Environment.NewLine + Environment.NewLine +
                             "Please remove all JDK installations and install any Version from 1.8.x (aka Version 8) up to 1.10.x (aka Version 10)" +
                             Environment.NewLine + Environment.NewLine +
                             "Please refer to this URL for OPENJDK versions https://developers.redhat.com/products/openjdk/download";

                        }

                        MessageBox.Show(strJDKErrors, "JDK Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        txtJDKVersion.Text = "JDK Version Error";
                        lblCollectorStatus.Text = "Java JDK Version Check Complete";
                    }
                    else
                    {
                        // A null result here means no JDK was found and leads to the not-found
                        // message further down.
                        arrJDKVersions = GetRegValues.GetJDKVersion("Java Development Kit"); //WMI is slow in enumerating

                        if (arrJDKVersions != null)
                        {
                            bErrors = false;
                            bMErrors = false;
                            int iJDKVers = 0;

                            // 0 means no earlier entry has been seen yet, so the first entry is
                            // never compared.
                            int iPreviousVer = 0;
                            foreach (string JDKVersion in arrJDKVersions)
                            {

                                string[] sVers;
                                string sJDKVersion = JDKVersion.Replace(Environment.NewLine, "");
                                // The first entry replaces the placeholder and later entries are
                                // appended, for example "(1.7.0_80), (1.8.0_151)".
                                txtJDKVersion.Text = (txtJDKVersion.Text == "Verifying Java JDK Versions") ? "(" + sJDKVersion + ")" : txtJDKVersion.Text + ", (" + sJDKVersion + ")" ;

                                System.Windows.Forms.Application.DoEvents();

                                sVers = JDKVersion.Split('.');
                                // Takes the second dot-separated field as the major version when
                                // the first is 1, so "1.7.0_80" gives 7 and "1.8.0_151" gives 8;
                                // otherwise the first field is the major version, so "10.0.2"
                                // gives 10. An entry "1" with no dot throws here, and the outer
                                // catch ends the whole Solr check with only a log entry.
                                iJDKVers = (sVers[0] == "1") ? int.Parse(sVers[1]) : int.Parse(sVers[0]);  //Version 9 ~ 1.9.X or 9.X

                                string strPart1;
                                string sJDKVers = ((iCMSSolrType == 1) ? "1 (For CMS Up to 9.0)" : ((iCMSSolrType == 2) ? "2 (For CMS Up to 9.1)" : "2 (For CMS 9.2 And Above)"));
                                // For classes 1 and 2, any major version of 8 or above is
                                // rejected; "1.8.0_151" gives 8 and fails under class 2.
                                if (iJDKVers >= 8 && iCMSSolrType < 3)
                                {
                                    strPart1 = "Unsupported JDK version detected (" + sJDKVersion + ")" +
                                    Environment.NewLine + Environment.NewLine +
                                     "Version (" + sJDKVersion + ") Must not be installed." +
                                    Environment.NewLine + Environment.NewLine +
                                     "Solr " + sJDKVers + " will not Function correctly with version (" + sJDKVersion + ") installed" +
                                     Environment.NewLine + Environment.NewLine +
                                     "Please remove version (" + sJDKVersion + ") and install any Version Matching 1.7.x_xx (aka Version 7)";

                                    // Only the text of the last failing entry is kept, so the
                                    // dialog names a single version.
                                    strJDKErrors = strPart1;
                                    bErrors = true;
                                }

                                // For class 3, any major version below 8 is rejected; "1.7.0_80"
                                // gives 7 and fails.
                                if (iJDKVers < 8 && iCMSSolrType == 3)
                                {
                                    strPart1 = "Unsupported JDK version detected (" + sJDKVersion + ")" +
                                    Environment.NewLine + Environment.NewLine +
                                    "Version (" + sJDKVersion + ") Must not be installed." +
                                    Environment.NewLine + Environment.NewLine +
                                    "Solr " + sJDKVers + " will not Function Correctly with version (" + sJDKVersion + ") installed" +
                                    Environment.NewLine + Environment.NewLine +
                                    "Please remove version (" + sJDKVersion + ")" +
                                    " and install any version JDK from 1.8.x (aka Version 8) up to Version 1.10.x (aka Version 10)";

                                    strJDKErrors = strPart1;
                                    bErrors = true;
                                }
                                // Each entry is compared only with the one before it, by major
                                // version. 7,7,8 is flagged at the third entry; "1.7.0_80"
                                // followed by "1.7.0_25" gives 7 and 7 and passes.
                                if ((iJDKVers != iPreviousVer) && iPreviousVer != 0)
                                {
                                    if (iCMSSolrType < 3)
                                    {
                                        strMultipleJDKErrors = "Multiple JDK Versions installed !!" +
                                        Environment.NewLine + Environment.NewLine +
                                        "Please Remove All JDK Versions" +
                                        Environment.NewLine + Environment.NewLine +
                                        "Then install any version matching 1.7.x (aka Version 7)";
                                    }
                                    else
                                    {
                                        strMultipleJDKErrors = "Multiple JDK Versions installed !!" +
                                        Environment.NewLine + Environment.NewLine +
                                        "Please Remove All JDK Versions" +
                                        Environment.NewLine + Environment.NewLine +
                                        "Then install any version JDK from 1.8.x (aka Version 8) up to Version 1.10.x (aka Version 10)";

                                    }

                                    bMErrors = true;
                                }

                                iPreviousVer = iJDKVers;

                            }

                            // Exactly one dialog is shown, and the mixed-versions message takes
                            // precedence over the per-version one.
                            if (bErrors | bMErrors)
                            {
                                if (bMErrors)
                                {
                                    MessageBox.Show(strMultipleJDKErrors, "JDK Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    bMErrors = false;
                                }
                                else
                                {
                                    MessageBox.Show(strJDKErrors, "JDK Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                txtJDKVersion.Text = "JDK Version Error";
                                // Both flags are cleared and the remaining Solr checks are
                                // skipped, so saving stays disabled.
                                bErrors = false;

                                lblCollectorStatus.Text = "Java JDK Version Check Complete";
                            }
                            else
                            {
                                #endregion

                                #region Verify Java Processes


                                //Populate running Process To global Variable for checking later
                                int iJavaProcesses = 0;
                                // Rebuilt on each run, with a header row first and one
                                // "name,pid,size" line per process, ready for later use through
                                // GlobalVars.
                                GlobalVars.strProcessList = new List<string>();

                                lblCollectorStatus.Text = "Checking Running Java Processes";
                                txtNoOfJavaProcesses.Text = "Checking Running Java Processes";

                                string strPTitle = @"Process Name,PID,Working Set 64";
                                GlobalVars.strProcessList.Add(strPTitle);


                                foreach (Process theprocess in Process.GetProcesses())
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                    // WorkingSet64 is converted to unsigned and formatted by
                                    // ConvertBytes.
                                    GlobalVars.strProcessList.Add(String.Format("{0},{1},{2}", theprocess.ProcessName, theprocess.Id, SystemResourceUsage.ConvertBytes(Convert.ToUInt64(theprocess.WorkingSet64))));
                                    // The match ignores case and looks for a substring, so both
                                    // "java" and "javaw" are counted.
                                    if (theprocess.ProcessName.ToLower().Contains("java"))
                                    {
                                        iJavaProcesses++;
                                    }
                                }

                                lblCollectorStatus.Text = "Java Process Check Complete";

                                txtNoOfJavaProcesses.Text = iJavaProcesses.ToString();

                                #endregion

                                #region Verify SQS Page Responds


                                //Check Can We Reach the Solr Query Service Page
                                GetWebData.Url = "http://localhost:7600/SolrQueryService/SolrQueryService.svc";
                                lblCollectorStatus.Text = "Getting Solr Query Service Page";
                                txtSolrQueryService.Text = "Getting Solr Query Service Page";

                                // Both the fetched page and the reference text are lowercased and
                                // stripped of whitespace before the substring test, so differences
                                // in line breaks or spacing do not matter.
                                string strQSPage = GlobalVars.ReplaceWhitespace(GetWebData.GetWebPage().ToLower(), "");
                                string strQueryService = GlobalVars.ReplaceWhitespace(GetSolrQuerySrvData.GetSolrQueryCompareData().ToLower(), "");

                                if (strQSPage.Contains(strQueryService))
                                {
                                    txtSolrQueryService.Text = "Page Responded";
                                }
                                else
                                {
                                    txtSolrQueryService.Text = "Error: Check Logs";
                                }

                                lblCollectorStatus.Text = "Solr Query Service Page Check Complete";




                                #endregion

                                #region Verify Running Ports

                                lblCollectorStatus.Text = "Checking Solr Ports";
                                txtActiveSolrPorts.Text = "Checking Solr Ports";


                                //Check for listening Solr Ports
                                foreach (int port in GlobalVars.intSolrPorts)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                    // Each port is probed once, because only one arm of the outer
                                    // conditional below runs.
                                    lblCollectorStatus.Text = "Checking Solr Port: " + port;

                                    // This uses the same placeholder check with "Checking Solr
                                    // Ports" from above; an empty text (inactive ports so far)
                                    // counts as the placeholder. Each later active port is
                                    // appended after ", ".
                                    txtActiveSolrPorts.Text = (txtActiveSolrPorts.Text == "Checking Solr Ports" || txtActiveSolrPorts.Text == "") ?
                                        (PortUtil.CheckActiveSolrPorts(port) ? port.ToString() : "") :
                                        (PortUtil.CheckActiveSolrPorts(port) ? txtActiveSolrPorts.Text + ", " + port : txtActiveSolrPorts.Text);

                                
                                }

                                // Still empty after the loop means that none of the ports in
                                // GlobalVars.intSolrPorts was found active.
                                if (txtActiveSolrPorts.Text == "")
                                {
                                    txtActiveSolrPorts.Text = "Error No Active Solr Ports Detected";
                                }

                                #endregion

                                #region Enable Buttons for Log Collections

                                // This is the only place in Solr mode that re-enables the radio
                                // and the save buttons.
                                if ((bErrors | bMErrors) == false)
                                {
                                     rdbCollectSolrLogs.Enabled = true;
                                    btnSaveLogsToDesktop.Enabled = true;
                                    btnSaveLogsToLocation.Enabled = true;
                                }


                                lblCollectorStatus.Text = "Collect Solr Details Completed";
                            }
                        }
                        else
                        {
                            // Reached when neither JDK lookup returned anything; the process, page
                            // and port checks do not run.
                            strJDKErrors = "Cannot Find/Identify/Detect JDK version" +
                             Environment.NewLine + Environment.NewLine +
                             "It Would Appear either JDK is not Installed or the wrong Version is installed" +
                             Environment.NewLine + Environment.NewLine +
                             "Please Verify JDK installation";

                            MessageBox.Show(strJDKErrors, "JDK Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            txtJDKVersion.Text = "JDK Version Error";
                            lblCollectorStatus.Text = "Java JDK Version Check Complete";
                        }
                    }
                }
                else
                {
                    // Without Solr details the radio stays disabled, so this mode cannot be
                    // clicked again until CMS mode is selected.
                    rdbCollectSolrLogs.Enabled = false;
                    lblCollectorStatus.Text = "Failed To Retrieve Solr Installation Information";
                    MessageBox.Show(this, "Failed To Retrieve Solr Installation Information" +
                        Environment.NewLine + Environment.NewLine +
                        "Please Check This is Your Solr Server", 
                        "Solr Log Collector", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }
            catch (Exception ex)
            {

                // Covers parse failures in the version loop too; only a log entry is written, and
                // controls keep their state, with the radio left disabled.
                LogWriter.WriteTxtLogEntry("rdbCollectSolrLogs_ClickException - Error: Loading Solr Log Mode", true, ex);
                LogWriter.WriteEventLogEntry("rdbCollectSolrLogs_ClickException - Error: Loading Solr Log Mode", true, false, ex);
            }
        }

        private void rtbII6RoleError_TextChanged(object sender, EventArgs e)
        {

        }

        private void chkShowLogs_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnSaveLogsToDesktop_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void btnSaveLogsToDesktop_KeyUp(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// The form has KeyPreview set, so it sees key events before its controls; this handler and
        /// the tree's handler store the same shared value.
        /// </summary>
        private void frmLogCollector_KeyDown(object sender, KeyEventArgs e)
        {
            GlobalVars.PressedKeys = e;

        }

        private void frmLogCollector_KeyUp(object sender, KeyEventArgs e)
        {
            GlobalVars.PressedKeys = null;
        }



        #endregion

        #region Initialize

        /// <summary>
        /// Disposes the component container only when called from Dispose, not from the finalizer,
        /// and then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates every control, suspends layout, sets bounds, text and event wiring, adds the
        /// controls to their containers and then resumes layout. Several controls share bounds and
        /// are switched by visibility and z-order: the error box and the site tree, the Solr group
        /// and the CMS site group, and the two instruction labels. Controls added earlier to the
        /// same parent sit in front, so the CMS instructions start on top of the Solr ones.
        /// </summary>
        public void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRalbeTia));
            this.pbCollectorProgress = new System.Windows.Forms.ProgressBar();
            this.lblEWSVer = new System.Windows.Forms.Label();
            this.lblEWSBuild = new System.Windows.Forms.Label();
            this.lblEWSCU = new System.Windows.Forms.Label();
            this.lblEWSSP = new System.Windows.Forms.Label();
            this.gbEWSDetails = new System.Windows.Forms.GroupBox();
            this.lblEWSError = new System.Windows.Forms.Label();
            this.lblEWSVersionMsg = new System.Windows.Forms.Label();
            this.txtEWSLogLevel = new System.Windows.Forms.TextBox();
            this.lblEWSLogLevel = new System.Windows.Forms.Label();
            this.txtEWSCU = new System.Windows.Forms.TextBox();
            this.txtEWSSP = new System.Windows.Forms.TextBox();
            this.txtEWSBuild = new System.Windows.Forms.TextBox();
            this.txtEWSVer = new System.Windows.Forms.TextBox();
            this.txtEWSLogEnabled = new System.Windows.Forms.TextBox();
            this.lblEWSDebugEnabled = new System.Windows.Forms.Label();
            this.gbInstalledServices = new System.Windows.Forms.GroupBox();
            this.lstvInstalledServices = new System.Windows.Forms.ListView();
            this.gbSiteVerDetails = new System.Windows.Forms.GroupBox();
            this.lblWEBError = new System.Windows.Forms.Label();
            this.txtSiteLogLevel = new System.Windows.Forms.TextBox();
            this.lblSiteLogLevel = new System.Windows.Forms.Label();
            this.txtSiteCU = new System.Windows.Forms.TextBox();
            this.txtSiteSP = new System.Windows.Forms.TextBox();
            this.txtSiteBuild = new System.Windows.Forms.TextBox();
            this.txtSiteVer = new System.Windows.Forms.TextBox();
            this.lblSiteVer = new System.Windows.Forms.Label();
            this.lblSiteCU = new System.Windows.Forms.Label();
            this.lblSiteBuild = new System.Windows.Forms.Label();
            this.lblSiteSP = new System.Windows.Forms.Label();
            this.lblSiteDebugEnabled = new System.Windows.Forms.Label();
            this.txtSiteDebugEnabled = new System.Windows.Forms.TextBox();
            this.tvIISSites = new System.Windows.Forms.TreeView();
            this.lblIISTree = new System.Windows.Forms.Label();
            this.btnEnableEWSLogging = new System.Windows.Forms.Button();
            this.btnEnableSiteLogging = new System.Windows.Forms.Button();
            this.lblTextRoot = new System.Windows.Forms.Label();
            this.txtRootSitePath = new System.Windows.Forms.TextBox();
            this.lblCollectorStatus = new System.Windows.Forms.Label();
            this.pnllstStatus = new System.Windows.Forms.Panel();
            this.btnCloseStatus = new System.Windows.Forms.Button();
            this.lstStatus = new System.Windows.Forms.ListBox();
            this.rtbII6RoleError = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdbCollectSolrLogs = new System.Windows.Forms.RadioButton();
            this.rdbCollectJallavikLogs = new System.Windows.Forms.RadioButton();
            this.grbSolrDetails = new System.Windows.Forms.GroupBox();
            this.txtSolrBasePath = new System.Windows.Forms.TextBox();
            this.lblSolrPath = new System.Windows.Forms.Label();
            this.txtSolrQueryService = new System.Windows.Forms.TextBox();
            this.txtActiveSolrPorts = new System.Windows.Forms.TextBox();
            this.txtSolrVersion = new System.Windows.Forms.TextBox();
            this.txtJDKVersion = new System.Windows.Forms.TextBox();
            this.lblJDKVersion = new System.Windows.Forms.Label();
            this.lblSolrQueryService = new System.Windows.Forms.Label();
            this.lblSolrVersion = new System.Windows.Forms.Label();
            this.lblActiveSolrPorts = new System.Windows.Forms.Label();
            this.lblNoOfJavaProcesses = new System.Windows.Forms.Label();
            this.txtNoOfJavaProcesses = new System.Windows.Forms.TextBox();
            this.lblSolrCollectorBTNInstructions = new System.Windows.Forms.Label();
            this.btnAnalyseInstall = new System.Windows.Forms.Button();
            this.btnSaveLogsToLocation = new System.Windows.Forms.Button();
            this.btnSaveLogsToDesktop = new System.Windows.Forms.Button();
            this.btnLoadRootDir = new System.Windows.Forms.Button();
            this.lblCMSCollectorBTNInstructions = new System.Windows.Forms.Label();
            this.gbEWSDetails.SuspendLayout();
            this.gbInstalledServices.SuspendLayout();
            this.gbSiteVerDetails.SuspendLayout();
            this.pnllstStatus.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grbSolrDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbCollectorProgress
            // 
            this.pbCollectorProgress.Location = new System.Drawing.Point(12, 265);
            this.pbCollectorProgress.Name = "pbCollectorProgress";
            this.pbCollectorProgress.Size = new System.Drawing.Size(602, 23);
            this.pbCollectorProgress.Step = 20;
            this.pbCollectorProgress.TabIndex = 0;
            this.pbCollectorProgress.Click += new System.EventHandler(this.pbCollectorProgress_Click);
            // 
            // lblEWSVer
            // 
            this.lblEWSVer.AutoSize = true;
            this.lblEWSVer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblEWSVer.Location = new System.Drawing.Point(15, 25);
            this.lblEWSVer.Name = "lblEWSVer";
            this.lblEWSVer.Size = new System.Drawing.Size(42, 13);
            this.lblEWSVer.TabIndex = 1;
            this.lblEWSVer.Text = "Version";
            this.lblEWSVer.Click += new System.EventHandler(this.lblEWSVer_Click);
            // 
            // lblEWSBuild
            // 
            this.lblEWSBuild.AutoSize = true;
            this.lblEWSBuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblEWSBuild.Location = new System.Drawing.Point(15, 51);
            this.lblEWSBuild.Name = "lblEWSBuild";
            this.lblEWSBuild.Size = new System.Drawing.Size(30, 13);
            this.lblEWSBuild.TabIndex = 2;
            this.lblEWSBuild.Text = "Build";
            this.lblEWSBuild.Click += new System.EventHandler(this.lblEWSBuild_Click);
            // 
            // lblEWSCU
            // 
            this.lblEWSCU.AutoSize = true;
            this.lblEWSCU.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblEWSCU.Location = new System.Drawing.Point(15, 102);
            this.lblEWSCU.Name = "lblEWSCU";
            this.lblEWSCU.Size = new System.Drawing.Size(25, 13);
            this.lblEWSCU.TabIndex = 4;
            this.lblEWSCU.Text = "CU ";
            // 
            // lblEWSSP
            // 
            this.lblEWSSP.AutoSize = true;
            this.lblEWSSP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblEWSSP.Location = new System.Drawing.Point(15, 77);
            this.lblEWSSP.Name = "lblEWSSP";
            this.lblEWSSP.Size = new System.Drawing.Size(71, 13);
            this.lblEWSSP.TabIndex = 3;
            this.lblEWSSP.Text = "Service Pack";
            // 
            // gbEWSDetails
            // 
            this.gbEWSDetails.Controls.Add(this.lblEWSError);
            this.gbEWSDetails.Controls.Add(this.lblEWSVersionMsg);
            this.gbEWSDetails.Controls.Add(this.txtEWSLogLevel);
            this.gbEWSDetails.Controls.Add(this.lblEWSLogLevel);
            this.gbEWSDetails.Controls.Add(this.txtEWSCU);
            this.gbEWSDetails.Controls.Add(this.txtEWSSP);
            this.gbEWSDetails.Controls.Add(this.txtEWSBuild);
            this.gbEWSDetails.Controls.Add(this.txtEWSVer);
            this.gbEWSDetails.Controls.Add(this.lblEWSVer);
            this.gbEWSDetails.Controls.Add(this.lblEWSCU);
            this.gbEWSDetails.Controls.Add(this.lblEWSBuild);
            this.gbEWSDetails.Controls.Add(this.lblEWSSP);
            this.gbEWSDetails.Controls.Add(this.txtEWSLogEnabled);
            this.gbEWSDetails.Controls.Add(this.lblEWSDebugEnabled);
            this.gbEWSDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.gbEWSDetails.Location = new System.Drawing.Point(208, 297);
            this.gbEWSDetails.Name = "gbEWSDetails";
            this.gbEWSDetails.Size = new System.Drawing.Size(176, 187);
            this.gbEWSDetails.TabIndex = 5;
            this.gbEWSDetails.TabStop = false;
            this.gbEWSDetails.Text = "EWS Details";
            // 
            // lblEWSError
            // 
            this.lblEWSError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEWSError.ForeColor = System.Drawing.Color.Red;
            this.lblEWSError.Location = new System.Drawing.Point(15, 20);
            this.lblEWSError.Name = "lblEWSError";
            this.lblEWSError.Size = new System.Drawing.Size(150, 153);
            this.lblEWSError.TabIndex = 15;
            this.lblEWSError.Text = "Error Opening EWS Config File";
            this.lblEWSError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEWSError.Visible = false;
            this.lblEWSError.Click += new System.EventHandler(this.lblEWSError_Click);
            // 
            // lblEWSVersionMsg
            // 
            this.lblEWSVersionMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEWSVersionMsg.Location = new System.Drawing.Point(15, 20);
            this.lblEWSVersionMsg.Name = "lblEWSVersionMsg";
            this.lblEWSVersionMsg.Size = new System.Drawing.Size(150, 100);
            this.lblEWSVersionMsg.TabIndex = 14;
            this.lblEWSVersionMsg.Text = "EWS Version Information Unavailable Till Version 8.60";
            this.lblEWSVersionMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEWSVersionMsg.Visible = false;
            // 
            // txtEWSLogLevel
            // 
            this.txtEWSLogLevel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtEWSLogLevel.Location = new System.Drawing.Point(75, 152);
            this.txtEWSLogLevel.Name = "txtEWSLogLevel";
            this.txtEWSLogLevel.ReadOnly = true;
            this.txtEWSLogLevel.Size = new System.Drawing.Size(90, 20);
            this.txtEWSLogLevel.TabIndex = 11;
            this.txtEWSLogLevel.TabStop = false;
            this.txtEWSLogLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblEWSLogLevel
            // 
            this.lblEWSLogLevel.AutoSize = true;
            this.lblEWSLogLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblEWSLogLevel.Location = new System.Drawing.Point(15, 154);
            this.lblEWSLogLevel.Name = "lblEWSLogLevel";
            this.lblEWSLogLevel.Size = new System.Drawing.Size(54, 13);
            this.lblEWSLogLevel.TabIndex = 10;
            this.lblEWSLogLevel.Text = "Log Level";
            // 
            // txtEWSCU
            // 
            this.txtEWSCU.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtEWSCU.Location = new System.Drawing.Point(63, 100);
            this.txtEWSCU.Name = "txtEWSCU";
            this.txtEWSCU.ReadOnly = true;
            this.txtEWSCU.Size = new System.Drawing.Size(102, 20);
            this.txtEWSCU.TabIndex = 9;
            this.txtEWSCU.TabStop = false;
            this.txtEWSCU.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtEWSSP
            // 
            this.txtEWSSP.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtEWSSP.Location = new System.Drawing.Point(100, 74);
            this.txtEWSSP.Name = "txtEWSSP";
            this.txtEWSSP.ReadOnly = true;
            this.txtEWSSP.Size = new System.Drawing.Size(65, 20);
            this.txtEWSSP.TabIndex = 8;
            this.txtEWSSP.TabStop = false;
            this.txtEWSSP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtEWSBuild
            // 
            this.txtEWSBuild.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtEWSBuild.Location = new System.Drawing.Point(63, 48);
            this.txtEWSBuild.Name = "txtEWSBuild";
            this.txtEWSBuild.ReadOnly = true;
            this.txtEWSBuild.Size = new System.Drawing.Size(102, 20);
            this.txtEWSBuild.TabIndex = 7;
            this.txtEWSBuild.TabStop = false;
            this.txtEWSBuild.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtEWSVer
            // 
            this.txtEWSVer.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtEWSVer.Location = new System.Drawing.Point(63, 22);
            this.txtEWSVer.Name = "txtEWSVer";
            this.txtEWSVer.ReadOnly = true;
            this.txtEWSVer.Size = new System.Drawing.Size(102, 20);
            this.txtEWSVer.TabIndex = 6;
            this.txtEWSVer.TabStop = false;
            this.txtEWSVer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtEWSLogEnabled
            // 
            this.txtEWSLogEnabled.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtEWSLogEnabled.Location = new System.Drawing.Point(102, 126);
            this.txtEWSLogEnabled.Name = "txtEWSLogEnabled";
            this.txtEWSLogEnabled.ReadOnly = true;
            this.txtEWSLogEnabled.Size = new System.Drawing.Size(63, 20);
            this.txtEWSLogEnabled.TabIndex = 13;
            this.txtEWSLogEnabled.TabStop = false;
            this.txtEWSLogEnabled.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblEWSDebugEnabled
            // 
            this.lblEWSDebugEnabled.AutoSize = true;
            this.lblEWSDebugEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblEWSDebugEnabled.Location = new System.Drawing.Point(15, 128);
            this.lblEWSDebugEnabled.Name = "lblEWSDebugEnabled";
            this.lblEWSDebugEnabled.Size = new System.Drawing.Size(81, 13);
            this.lblEWSDebugEnabled.TabIndex = 12;
            this.lblEWSDebugEnabled.Text = "Debug Enabled";
            // 
            // gbInstalledServices
            // 
            this.gbInstalledServices.Controls.Add(this.lstvInstalledServices);
            this.gbInstalledServices.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.gbInstalledServices.Location = new System.Drawing.Point(406, 298);
            this.gbInstalledServices.Name = "gbInstalledServices";
            this.gbInstalledServices.Size = new System.Drawing.Size(211, 187);
            this.gbInstalledServices.TabIndex = 10;
            this.gbInstalledServices.TabStop = false;
            this.gbInstalledServices.Text = "Installed Jallavik Services";
            // 
            // lstvInstalledServices
            // 
            this.lstvInstalledServices.BackColor = System.Drawing.SystemColors.Control;
            this.lstvInstalledServices.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstvInstalledServices.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lstvInstalledServices.FullRowSelect = true;
            this.lstvInstalledServices.HideSelection = false;
            this.lstvInstalledServices.Location = new System.Drawing.Point(10, 19);
            this.lstvInstalledServices.Name = "lstvInstalledServices";
            this.lstvInstalledServices.Size = new System.Drawing.Size(186, 156);
            this.lstvInstalledServices.TabIndex = 7;
            this.lstvInstalledServices.UseCompatibleStateImageBehavior = false;
            this.lstvInstalledServices.View = System.Windows.Forms.View.List;
            this.lstvInstalledServices.SelectedIndexChanged += new System.EventHandler(this.lstvInstalledServices_SelectedIndexChanged);
            // 
            // gbSiteVerDetails
            // 
            this.gbSiteVerDetails.Controls.Add(this.lblWEBError);
            this.gbSiteVerDetails.Controls.Add(this.txtSiteLogLevel);
            this.gbSiteVerDetails.Controls.Add(this.lblSiteLogLevel);
            this.gbSiteVerDetails.Controls.Add(this.txtSiteCU);
            this.gbSiteVerDetails.Controls.Add(this.txtSiteSP);
            this.gbSiteVerDetails.Controls.Add(this.txtSiteBuild);
            this.gbSiteVerDetails.Controls.Add(this.txtSiteVer);
            this.gbSiteVerDetails.Controls.Add(this.lblSiteVer);
            this.gbSiteVerDetails.Controls.Add(this.lblSiteCU);
            this.gbSiteVerDetails.Controls.Add(this.lblSiteBuild);
            this.gbSiteVerDetails.Controls.Add(this.lblSiteSP);
            this.gbSiteVerDetails.Controls.Add(this.lblSiteDebugEnabled);
            this.gbSiteVerDetails.Controls.Add(this.txtSiteDebugEnabled);
            this.gbSiteVerDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.gbSiteVerDetails.Location = new System.Drawing.Point(12, 298);
            this.gbSiteVerDetails.Name = "gbSiteVerDetails";
            this.gbSiteVerDetails.Size = new System.Drawing.Size(176, 187);
            this.gbSiteVerDetails.TabIndex = 12;
            this.gbSiteVerDetails.TabStop = false;
            this.gbSiteVerDetails.Text = "CMS Site Version Details";
            // 
            // lblWEBError
            // 
            this.lblWEBError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblWEBError.ForeColor = System.Drawing.Color.Red;
            this.lblWEBError.Location = new System.Drawing.Point(15, 19);
            this.lblWEBError.Name = "lblWEBError";
            this.lblWEBError.Size = new System.Drawing.Size(150, 153);
            this.lblWEBError.TabIndex = 16;
            this.lblWEBError.Text = "Error Opening WEB Config File";
            this.lblWEBError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblWEBError.Visible = false;
            // 
            // txtSiteLogLevel
            // 
            this.txtSiteLogLevel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSiteLogLevel.Location = new System.Drawing.Point(75, 152);
            this.txtSiteLogLevel.Name = "txtSiteLogLevel";
            this.txtSiteLogLevel.ReadOnly = true;
            this.txtSiteLogLevel.Size = new System.Drawing.Size(90, 20);
            this.txtSiteLogLevel.TabIndex = 11;
            this.txtSiteLogLevel.TabStop = false;
            this.txtSiteLogLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSiteLogLevel
            // 
            this.lblSiteLogLevel.AutoSize = true;
            this.lblSiteLogLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSiteLogLevel.Location = new System.Drawing.Point(15, 154);
            this.lblSiteLogLevel.Name = "lblSiteLogLevel";
            this.lblSiteLogLevel.Size = new System.Drawing.Size(54, 13);
            this.lblSiteLogLevel.TabIndex = 10;
            this.lblSiteLogLevel.Text = "Log Level";
            // 
            // txtSiteCU
            // 
            this.txtSiteCU.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSiteCU.Location = new System.Drawing.Point(63, 100);
            this.txtSiteCU.Name = "txtSiteCU";
            this.txtSiteCU.ReadOnly = true;
            this.txtSiteCU.Size = new System.Drawing.Size(102, 20);
            this.txtSiteCU.TabIndex = 9;
            this.txtSiteCU.TabStop = false;
            this.txtSiteCU.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtSiteSP
            // 
            this.txtSiteSP.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSiteSP.Location = new System.Drawing.Point(100, 74);
            this.txtSiteSP.Name = "txtSiteSP";
            this.txtSiteSP.ReadOnly = true;
            this.txtSiteSP.Size = new System.Drawing.Size(65, 20);
            this.txtSiteSP.TabIndex = 8;
            this.txtSiteSP.TabStop = false;
            this.txtSiteSP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtSiteBuild
            // 
            this.txtSiteBuild.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSiteBuild.Location = new System.Drawing.Point(63, 48);
            this.txtSiteBuild.Name = "txtSiteBuild";
            this.txtSiteBuild.ReadOnly = true;
            this.txtSiteBuild.Size = new System.Drawing.Size(102, 20);
            this.txtSiteBuild.TabIndex = 7;
            this.txtSiteBuild.TabStop = false;
            this.txtSiteBuild.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtSiteVer
            // 
            this.txtSiteVer.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSiteVer.Location = new System.Drawing.Point(63, 22);
            this.txtSiteVer.Name = "txtSiteVer";
            this.txtSiteVer.ReadOnly = true;
            this.txtSiteVer.Size = new System.Drawing.Size(102, 20);
            this.txtSiteVer.TabIndex = 6;
            this.txtSiteVer.TabStop = false;
            this.txtSiteVer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSiteVer
            // 
            this.lblSiteVer.AutoSize = true;
            this.lblSiteVer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSiteVer.Location = new System.Drawing.Point(15, 25);
            this.lblSiteVer.Name = "lblSiteVer";
            this.lblSiteVer.Size = new System.Drawing.Size(42, 13);
            this.lblSiteVer.TabIndex = 1;
            this.lblSiteVer.Text = "Version";
            // 
            // lblSiteCU
            // 
            this.lblSiteCU.AutoSize = true;
            this.lblSiteCU.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSiteCU.Location = new System.Drawing.Point(15, 102);
            this.lblSiteCU.Name = "lblSiteCU";
            this.lblSiteCU.Size = new System.Drawing.Size(25, 13);
            this.lblSiteCU.TabIndex = 4;
            this.lblSiteCU.Text = "CU ";
            // 
            // lblSiteBuild
            // 
            this.lblSiteBuild.AutoSize = true;
            this.lblSiteBuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSiteBuild.Location = new System.Drawing.Point(15, 51);
            this.lblSiteBuild.Name = "lblSiteBuild";
            this.lblSiteBuild.Size = new System.Drawing.Size(30, 13);
            this.lblSiteBuild.TabIndex = 2;
            this.lblSiteBuild.Text = "Build";
            // 
            // lblSiteSP
            // 
            this.lblSiteSP.AutoSize = true;
            this.lblSiteSP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSiteSP.Location = new System.Drawing.Point(15, 77);
            this.lblSiteSP.Name = "lblSiteSP";
            this.lblSiteSP.Size = new System.Drawing.Size(71, 13);
            this.lblSiteSP.TabIndex = 3;
            this.lblSiteSP.Text = "Service Pack";
            // 
            // lblSiteDebugEnabled
            // 
            this.lblSiteDebugEnabled.AutoSize = true;
            this.lblSiteDebugEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSiteDebugEnabled.Location = new System.Drawing.Point(15, 128);
            this.lblSiteDebugEnabled.Name = "lblSiteDebugEnabled";
            this.lblSiteDebugEnabled.Size = new System.Drawing.Size(81, 13);
            this.lblSiteDebugEnabled.TabIndex = 12;
            this.lblSiteDebugEnabled.Text = "Debug Enabled";
            // 
            // txtSiteDebugEnabled
            // 
            this.txtSiteDebugEnabled.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSiteDebugEnabled.Location = new System.Drawing.Point(102, 126);
            this.txtSiteDebugEnabled.Name = "txtSiteDebugEnabled";
            this.txtSiteDebugEnabled.ReadOnly = true;
            this.txtSiteDebugEnabled.Size = new System.Drawing.Size(63, 20);
            this.txtSiteDebugEnabled.TabIndex = 13;
            this.txtSiteDebugEnabled.TabStop = false;
            this.txtSiteDebugEnabled.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tvIISSites
            // 
            this.tvIISSites.Location = new System.Drawing.Point(12, 73);
            this.tvIISSites.Name = "tvIISSites";
            this.tvIISSites.Size = new System.Drawing.Size(372, 170);
            this.tvIISSites.TabIndex = 14;
            this.tvIISSites.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvIISSites_AfterSelect);
            this.tvIISSites.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvIISSites_KeyDown);
            this.tvIISSites.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tvIISSites_KeyUp);
            // 
            // lblIISTree
            // 
            this.lblIISTree.AutoSize = true;
            this.lblIISTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblIISTree.Location = new System.Drawing.Point(9, 57);
            this.lblIISTree.Name = "lblIISTree";
            this.lblIISTree.Size = new System.Drawing.Size(155, 13);
            this.lblIISTree.TabIndex = 15;
            this.lblIISTree.Text = "IIS Sites On This Machine";
            // 
            // btnEnableEWSLogging
            // 
            this.btnEnableEWSLogging.Enabled = false;
            this.btnEnableEWSLogging.Location = new System.Drawing.Point(318, 53);
            this.btnEnableEWSLogging.Name = "btnEnableEWSLogging";
            this.btnEnableEWSLogging.Size = new System.Drawing.Size(300, 23);
            this.btnEnableEWSLogging.TabIndex = 21;
            this.btnEnableEWSLogging.Text = "Enable EWS Verbose Logging";
            this.btnEnableEWSLogging.UseVisualStyleBackColor = true;
            this.btnEnableEWSLogging.Visible = false;
            this.btnEnableEWSLogging.Click += new System.EventHandler(this.btnEnableEWSLogging_Click);
            // 
            // btnEnableSiteLogging
            // 
            this.btnEnableSiteLogging.Location = new System.Drawing.Point(12, 53);
            this.btnEnableSiteLogging.Name = "btnEnableSiteLogging";
            this.btnEnableSiteLogging.Size = new System.Drawing.Size(300, 23);
            this.btnEnableSiteLogging.TabIndex = 22;
            this.btnEnableSiteLogging.Text = "Enable Site Verbose Logging";
            this.btnEnableSiteLogging.UseVisualStyleBackColor = true;
            this.btnEnableSiteLogging.Visible = false;
            this.btnEnableSiteLogging.Click += new System.EventHandler(this.btnEnableSiteLogging_Click);
            // 
            // lblTextRoot
            // 
            this.lblTextRoot.AutoSize = true;
            this.lblTextRoot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblTextRoot.Location = new System.Drawing.Point(9, 11);
            this.lblTextRoot.Name = "lblTextRoot";
            this.lblTextRoot.Size = new System.Drawing.Size(224, 13);
            this.lblTextRoot.TabIndex = 36;
            this.lblTextRoot.Text = "Collect Logs From the Below Site Path";
            // 
            // txtRootSitePath
            // 
            this.txtRootSitePath.BackColor = System.Drawing.Color.White;
            this.txtRootSitePath.Enabled = false;
            this.txtRootSitePath.Location = new System.Drawing.Point(12, 27);
            this.txtRootSitePath.Name = "txtRootSitePath";
            this.txtRootSitePath.ReadOnly = true;
            this.txtRootSitePath.Size = new System.Drawing.Size(605, 20);
            this.txtRootSitePath.TabIndex = 35;
            this.txtRootSitePath.TextChanged += new System.EventHandler(this.txtRootSitePath_TextChanged);
            // 
            // lblCollectorStatus
            // 
            this.lblCollectorStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCollectorStatus.ForeColor = System.Drawing.Color.Red;
            this.lblCollectorStatus.Location = new System.Drawing.Point(9, 249);
            this.lblCollectorStatus.Name = "lblCollectorStatus";
            this.lblCollectorStatus.Size = new System.Drawing.Size(605, 13);
            this.lblCollectorStatus.TabIndex = 13;
            this.lblCollectorStatus.Text = "Start";
            this.lblCollectorStatus.Click += new System.EventHandler(this.lblCollectorStatus_Click);
            // 
            // pnllstStatus
            // 
            this.pnllstStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnllstStatus.Controls.Add(this.btnCloseStatus);
            this.pnllstStatus.Controls.Add(this.lstStatus);
            this.pnllstStatus.Location = new System.Drawing.Point(11, 4);
            this.pnllstStatus.Name = "pnllstStatus";
            this.pnllstStatus.Size = new System.Drawing.Size(606, 239);
            this.pnllstStatus.TabIndex = 45;
            this.pnllstStatus.Visible = false;
            // 
            // btnCloseStatus
            // 
            this.btnCloseStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.btnCloseStatus.Location = new System.Drawing.Point(8, 207);
            this.btnCloseStatus.Name = "btnCloseStatus";
            this.btnCloseStatus.Size = new System.Drawing.Size(587, 23);
            this.btnCloseStatus.TabIndex = 45;
            this.btnCloseStatus.Text = "Close";
            this.btnCloseStatus.UseVisualStyleBackColor = true;
            this.btnCloseStatus.Click += new System.EventHandler(this.btnCloseStatus_Click);
            // 
            // lstStatus
            // 
            this.lstStatus.FormattingEnabled = true;
            this.lstStatus.Location = new System.Drawing.Point(9, 9);
            this.lstStatus.Name = "lstStatus";
            this.lstStatus.Size = new System.Drawing.Size(585, 199);
            this.lstStatus.TabIndex = 46;
            // 
            // rtbII6RoleError
            // 
            this.rtbII6RoleError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtbII6RoleError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.rtbII6RoleError.ForeColor = System.Drawing.Color.Red;
            this.rtbII6RoleError.Location = new System.Drawing.Point(12, 73);
            this.rtbII6RoleError.Name = "rtbII6RoleError";
            this.rtbII6RoleError.Size = new System.Drawing.Size(372, 170);
            this.rtbII6RoleError.TabIndex = 46;
            this.rtbII6RoleError.Text = "Jallavik CMS Pre-Requisite Missing, \n\nRequired Web Server Role Missing\n\nCannot Popul" +
    "ate Site List\n\nPlease install II6 Meta Base Compatability";
            this.rtbII6RoleError.Visible = false;
            this.rtbII6RoleError.TextChanged += new System.EventHandler(this.rtbII6RoleError_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdbCollectSolrLogs);
            this.panel1.Controls.Add(this.rdbCollectJallavikLogs);
            this.panel1.Location = new System.Drawing.Point(254, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(362, 22);
            this.panel1.TabIndex = 47;
            // 
            // rdbCollectSolrLogs
            // 
            this.rdbCollectSolrLogs.AutoSize = true;
            this.rdbCollectSolrLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.rdbCollectSolrLogs.Location = new System.Drawing.Point(237, 3);
            this.rdbCollectSolrLogs.Name = "rdbCollectSolrLogs";
            this.rdbCollectSolrLogs.Size = new System.Drawing.Size(121, 17);
            this.rdbCollectSolrLogs.TabIndex = 1;
            this.rdbCollectSolrLogs.Text = "Collect Solr Logs";
            this.rdbCollectSolrLogs.UseVisualStyleBackColor = true;
            this.rdbCollectSolrLogs.CheckedChanged += new System.EventHandler(this.rdbCollectSolrLogs_CheckedChanged);
            this.rdbCollectSolrLogs.Click += new System.EventHandler(this.rdbCollectSolrLogs_Click);
            // 
            // rdbCollectJallavikLogs
            // 
            this.rdbCollectJallavikLogs.AutoSize = true;
            this.rdbCollectJallavikLogs.Checked = true;
            this.rdbCollectJallavikLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.rdbCollectJallavikLogs.Location = new System.Drawing.Point(88, 2);
            this.rdbCollectJallavikLogs.Name = "rdbCollectJallavikLogs";
            this.rdbCollectJallavikLogs.Size = new System.Drawing.Size(136, 17);
            this.rdbCollectJallavikLogs.TabIndex = 0;
            this.rdbCollectJallavikLogs.TabStop = true;
            this.rdbCollectJallavikLogs.Text = "Collect Jallavik Logs";
            this.rdbCollectJallavikLogs.UseVisualStyleBackColor = true;
            this.rdbCollectJallavikLogs.CheckedChanged += new System.EventHandler(this.rdbCollectJallavikLogs_CheckedChanged);
            this.rdbCollectJallavikLogs.Click += new System.EventHandler(this.rdbCollectJallavikLogs_Click);
            // 
            // grbSolrDetails
            // 
            this.grbSolrDetails.Controls.Add(this.txtSolrBasePath);
            this.grbSolrDetails.Controls.Add(this.lblSolrPath);
            this.grbSolrDetails.Controls.Add(this.txtSolrQueryService);
            this.grbSolrDetails.Controls.Add(this.txtActiveSolrPorts);
            this.grbSolrDetails.Controls.Add(this.txtSolrVersion);
            this.grbSolrDetails.Controls.Add(this.txtJDKVersion);
            this.grbSolrDetails.Controls.Add(this.lblJDKVersion);
            this.grbSolrDetails.Controls.Add(this.lblSolrQueryService);
            this.grbSolrDetails.Controls.Add(this.lblSolrVersion);
            this.grbSolrDetails.Controls.Add(this.lblActiveSolrPorts);
            this.grbSolrDetails.Controls.Add(this.lblNoOfJavaProcesses);
            this.grbSolrDetails.Controls.Add(this.txtNoOfJavaProcesses);
            this.grbSolrDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.grbSolrDetails.Location = new System.Drawing.Point(12, 298);
            this.grbSolrDetails.Name = "grbSolrDetails";
            this.grbSolrDetails.Size = new System.Drawing.Size(372, 187);
            this.grbSolrDetails.TabIndex = 48;
            this.grbSolrDetails.TabStop = false;
            this.grbSolrDetails.Text = "Solr Details";
            this.grbSolrDetails.Visible = false;
            // 
            // txtSolrBasePath
            // 
            this.txtSolrBasePath.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSolrBasePath.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtSolrBasePath.Location = new System.Drawing.Point(71, 152);
            this.txtSolrBasePath.Name = "txtSolrBasePath";
            this.txtSolrBasePath.ReadOnly = true;
            this.txtSolrBasePath.Size = new System.Drawing.Size(290, 20);
            this.txtSolrBasePath.TabIndex = 11;
            this.txtSolrBasePath.TabStop = false;
            // 
            // lblSolrPath
            // 
            this.lblSolrPath.AutoSize = true;
            this.lblSolrPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSolrPath.Location = new System.Drawing.Point(15, 154);
            this.lblSolrPath.Name = "lblSolrPath";
            this.lblSolrPath.Size = new System.Drawing.Size(50, 13);
            this.lblSolrPath.TabIndex = 10;
            this.lblSolrPath.Text = "Solr Path";
            // 
            // txtSolrQueryService
            // 
            this.txtSolrQueryService.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSolrQueryService.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtSolrQueryService.Location = new System.Drawing.Point(116, 100);
            this.txtSolrQueryService.Name = "txtSolrQueryService";
            this.txtSolrQueryService.ReadOnly = true;
            this.txtSolrQueryService.Size = new System.Drawing.Size(245, 20);
            this.txtSolrQueryService.TabIndex = 9;
            this.txtSolrQueryService.TabStop = false;
            // 
            // txtActiveSolrPorts
            // 
            this.txtActiveSolrPorts.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtActiveSolrPorts.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtActiveSolrPorts.Location = new System.Drawing.Point(102, 74);
            this.txtActiveSolrPorts.Name = "txtActiveSolrPorts";
            this.txtActiveSolrPorts.ReadOnly = true;
            this.txtActiveSolrPorts.Size = new System.Drawing.Size(259, 20);
            this.txtActiveSolrPorts.TabIndex = 8;
            this.txtActiveSolrPorts.TabStop = false;
            // 
            // txtSolrVersion
            // 
            this.txtSolrVersion.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSolrVersion.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtSolrVersion.Location = new System.Drawing.Point(84, 48);
            this.txtSolrVersion.Name = "txtSolrVersion";
            this.txtSolrVersion.ReadOnly = true;
            this.txtSolrVersion.Size = new System.Drawing.Size(277, 20);
            this.txtSolrVersion.TabIndex = 7;
            this.txtSolrVersion.TabStop = false;
            // 
            // txtJDKVersion
            // 
            this.txtJDKVersion.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtJDKVersion.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtJDKVersion.Location = new System.Drawing.Point(97, 22);
            this.txtJDKVersion.Name = "txtJDKVersion";
            this.txtJDKVersion.ReadOnly = true;
            this.txtJDKVersion.Size = new System.Drawing.Size(264, 20);
            this.txtJDKVersion.TabIndex = 6;
            this.txtJDKVersion.TabStop = false;
            // 
            // lblJDKVersion
            // 
            this.lblJDKVersion.AutoSize = true;
            this.lblJDKVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblJDKVersion.Location = new System.Drawing.Point(15, 25);
            this.lblJDKVersion.Name = "lblJDKVersion";
            this.lblJDKVersion.Size = new System.Drawing.Size(76, 13);
            this.lblJDKVersion.TabIndex = 1;
            this.lblJDKVersion.Text = "JDK Version(s)";
            // 
            // lblSolrQueryService
            // 
            this.lblSolrQueryService.AutoSize = true;
            this.lblSolrQueryService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSolrQueryService.Location = new System.Drawing.Point(15, 102);
            this.lblSolrQueryService.Name = "lblSolrQueryService";
            this.lblSolrQueryService.Size = new System.Drawing.Size(95, 13);
            this.lblSolrQueryService.TabIndex = 4;
            this.lblSolrQueryService.Text = "Solr Query Service";
            // 
            // lblSolrVersion
            // 
            this.lblSolrVersion.AutoSize = true;
            this.lblSolrVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSolrVersion.Location = new System.Drawing.Point(15, 51);
            this.lblSolrVersion.Name = "lblSolrVersion";
            this.lblSolrVersion.Size = new System.Drawing.Size(63, 13);
            this.lblSolrVersion.TabIndex = 2;
            this.lblSolrVersion.Text = "Solr Version";
            // 
            // lblActiveSolrPorts
            // 
            this.lblActiveSolrPorts.AutoSize = true;
            this.lblActiveSolrPorts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblActiveSolrPorts.Location = new System.Drawing.Point(15, 77);
            this.lblActiveSolrPorts.Name = "lblActiveSolrPorts";
            this.lblActiveSolrPorts.Size = new System.Drawing.Size(85, 13);
            this.lblActiveSolrPorts.TabIndex = 3;
            this.lblActiveSolrPorts.Text = "Active Solr Ports";
            // 
            // lblNoOfJavaProcesses
            // 
            this.lblNoOfJavaProcesses.AutoSize = true;
            this.lblNoOfJavaProcesses.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblNoOfJavaProcesses.Location = new System.Drawing.Point(15, 128);
            this.lblNoOfJavaProcesses.Name = "lblNoOfJavaProcesses";
            this.lblNoOfJavaProcesses.Size = new System.Drawing.Size(116, 13);
            this.lblNoOfJavaProcesses.TabIndex = 12;
            this.lblNoOfJavaProcesses.Text = "No. Of Java Processes";
            // 
            // txtNoOfJavaProcesses
            // 
            this.txtNoOfJavaProcesses.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtNoOfJavaProcesses.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtNoOfJavaProcesses.Location = new System.Drawing.Point(137, 126);
            this.txtNoOfJavaProcesses.Name = "txtNoOfJavaProcesses";
            this.txtNoOfJavaProcesses.ReadOnly = true;
            this.txtNoOfJavaProcesses.Size = new System.Drawing.Size(224, 20);
            this.txtNoOfJavaProcesses.TabIndex = 13;
            this.txtNoOfJavaProcesses.TabStop = false;
            // 
            // lblSolrCollectorBTNInstructions
            // 
            this.lblSolrCollectorBTNInstructions.Location = new System.Drawing.Point(393, 99);
            this.lblSolrCollectorBTNInstructions.Name = "lblSolrCollectorBTNInstructions";
            this.lblSolrCollectorBTNInstructions.Size = new System.Drawing.Size(224, 60);
            this.lblSolrCollectorBTNInstructions.TabIndex = 49;
            this.lblSolrCollectorBTNInstructions.Text = "Solr Log Collector Detects the correct path to extract the Logs From. Just Click" +
    " Below To Save The Logs";
            this.lblSolrCollectorBTNInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnAnalyseInstall
            // 
            this.btnAnalyseInstall.Enabled = false;
            this.btnAnalyseInstall.Location = new System.Drawing.Point(393, 220);
            this.btnAnalyseInstall.Name = "btnAnalyseInstall";
            this.btnAnalyseInstall.Size = new System.Drawing.Size(224, 23);
            this.btnAnalyseInstall.TabIndex = 53;
            this.btnAnalyseInstall.Text = "Analyse CMS Installation";
            this.btnAnalyseInstall.UseVisualStyleBackColor = true;
            // 
            // btnSaveLogsToLocation
            // 
            this.btnSaveLogsToLocation.Enabled = false;
            this.btnSaveLogsToLocation.Location = new System.Drawing.Point(393, 191);
            this.btnSaveLogsToLocation.Name = "btnSaveLogsToLocation";
            this.btnSaveLogsToLocation.Size = new System.Drawing.Size(224, 23);
            this.btnSaveLogsToLocation.TabIndex = 51;
            this.btnSaveLogsToLocation.Text = "Save Logs To Other Location";
            this.btnSaveLogsToLocation.UseVisualStyleBackColor = true;
            this.btnSaveLogsToLocation.Click += new System.EventHandler(this.btnSaveLogsToLocation_Click);
            // 
            // btnSaveLogsToDesktop
            // 
            this.btnSaveLogsToDesktop.Enabled = false;
            this.btnSaveLogsToDesktop.Location = new System.Drawing.Point(393, 162);
            this.btnSaveLogsToDesktop.Name = "btnSaveLogsToDesktop";
            this.btnSaveLogsToDesktop.Size = new System.Drawing.Size(224, 23);
            this.btnSaveLogsToDesktop.TabIndex = 52;
            this.btnSaveLogsToDesktop.Text = "Save Logs To Desktop";
            this.btnSaveLogsToDesktop.UseVisualStyleBackColor = true;
            this.btnSaveLogsToDesktop.Click += new System.EventHandler(this.btnSaveLogsToDesktop_Click);
            // 
            // btnLoadRootDir
            // 
            this.btnLoadRootDir.Location = new System.Drawing.Point(393, 72);
            this.btnLoadRootDir.Name = "btnLoadRootDir";
            this.btnLoadRootDir.Size = new System.Drawing.Size(224, 23);
            this.btnLoadRootDir.TabIndex = 50;
            this.btnLoadRootDir.Text = "Click If You Cant See Your Site";
            this.btnLoadRootDir.UseVisualStyleBackColor = true;
            this.btnLoadRootDir.Click += new System.EventHandler(this.btnLoadRootDir_Click);
            // 
            // lblCMSCollectorBTNInstructions
            // 
            this.lblCMSCollectorBTNInstructions.Location = new System.Drawing.Point(393, 99);
            this.lblCMSCollectorBTNInstructions.Name = "lblCMSCollectorBTNInstructions";
            this.lblCMSCollectorBTNInstructions.Size = new System.Drawing.Size(224, 60);
            this.lblCMSCollectorBTNInstructions.TabIndex = 54;
            this.lblCMSCollectorBTNInstructions.Text = "Select Your Site on the left and then click one of the Below. If you can't see yo" +
    "ur site on the left click above to select the Root folder of your site and then click one of the below";
            this.lblCMSCollectorBTNInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmRalbeTia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 493);
            this.Controls.Add(this.lblCMSCollectorBTNInstructions);
            this.Controls.Add(this.lblSolrCollectorBTNInstructions);
            this.Controls.Add(this.btnAnalyseInstall);
            this.Controls.Add(this.btnSaveLogsToLocation);
            this.Controls.Add(this.btnSaveLogsToDesktop);
            this.Controls.Add(this.btnLoadRootDir);
            this.Controls.Add(this.pbCollectorProgress);
            this.Controls.Add(this.lblTextRoot);
            this.Controls.Add(this.txtRootSitePath);
            this.Controls.Add(this.lblIISTree);
            this.Controls.Add(this.tvIISSites);
            this.Controls.Add(this.lblCollectorStatus);
            this.Controls.Add(this.gbSiteVerDetails);
            this.Controls.Add(this.gbInstalledServices);
            this.Controls.Add(this.gbEWSDetails);
            this.Controls.Add(this.btnEnableEWSLogging);
            this.Controls.Add(this.btnEnableSiteLogging);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rtbII6RoleError);
            this.Controls.Add(this.grbSolrDetails);
            this.Controls.Add(this.pnllstStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmRalbeTia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jallavik CMS And Solr Log Collector";
            this.Load += new System.EventHandler(this.frmLogCollector_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLogCollector_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmLogCollector_KeyUp);
            this.gbEWSDetails.ResumeLayout(false);
            this.gbEWSDetails.PerformLayout();
            this.gbInstalledServices.ResumeLayout(false);
            this.gbSiteVerDetails.ResumeLayout(false);
            this.gbSiteVerDetails.PerformLayout();
            this.pnllstStatus.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grbSolrDetails.ResumeLayout(false);
            this.grbSolrDetails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion





        
    }
}
