/*
 * Fills the tvIISSites tree of the open main form with the local IIS websites, read from the IIS
 * metabase through DirectoryServices. GetWebSitesList walks the children of the W3SVC node and
 * turns each website entry into a WebSite holding its description, root folder path and state. It
 * then adds a tree node whose Tag carries that path, using the helper methods below for the pool
 * check, the folder path and the state. A radio button on the form chooses between listing every
 * site and listing only sites whose name contains jallaviksolrsearch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.DirectoryServices;
using System.Windows.Forms;
using RalbeTia.Models;

namespace RalbeTia.Models
{
    internal static class PopulateSitesTree
    {
        /// <summary>
        /// Clears and rebuilds the tree and advances the form's progress bar by one step per
        /// metabase child. It needs exactly one open frmRalbeTia, because Single throws before the
        /// try otherwise.
        /// </summary>
        public static void GetWebSitesList()
        {
            //Get Collector Form
            frmRalbeTia frmCollector = (from f in Application.OpenForms.OfType<frmRalbeTia>() select f).Single();

            string iis_Root = @"IIS://localhost/W3SVC";
            DirectoryEntry iis = null;

            List<WebSite> webSites = new List<WebSite>();
            bool blSolrSite = false;

            //Clear Existing Sites List
            frmCollector.tvIISSites.Nodes.Clear();
            
            try
            {
                // Create an instance of DirectoryEntry and bind it to iis_Root 
                iis = new DirectoryEntry(iis_Root);

                //Test If Application Pools Exists
                bool bl_HasAppPools = HasApplicationPools();
                
                // bl_HasAppPools, computed just above, controls whether any site node is added:
                // when the AppPools node cannot be read, the children are still counted and
                // stepped through, but the tree gets no sites.
                frmCollector.lblCollectorStatus.Text = "Getting IIS Websites"; //Update Form Label Status
                
                //Add Parent Treeview Node
                string strParentNodeText = frmCollector.rdbCollectJallavikLogs.Checked ? "Websites" + " For " + GlobalVars.strMachineName : "Solr Websites" + " For " + GlobalVars.strMachineName;

                TreeNode parentWebSites = frmCollector.tvIISSites.Nodes.Add(strParentNodeText);                                
                
                frmCollector.pbCollectorProgress.Value = 0;                

                //Get Number Of Websites
                int iSiteCount = 0;
                // The first pass only counts children so the progress bar maximum is known before
                // the real pass. Each child is disposed right after counting, and iis.Children is
                // enumerated afresh below.
                foreach (DirectoryEntry iterator in iis.Children) 
                {
                    iSiteCount++;                    
                    iterator.Dispose();
                }
                frmCollector.pbCollectorProgress.Maximum = iSiteCount;

                // Every child advances the progress bar, including those that are not websites, so
                // the bar ends at the count from the first pass.
                foreach (DirectoryEntry iterator in iis.Children)
                {
                    int id;

                    // When the class equals IIsWebServer, the child name should be an integer 
                    if (iterator.SchemaClassName == "IIsWebServer" && int.TryParse(iterator.Name, out id))
                    {
                        // Read the relevant key values into a WebSite object
                        var site = new WebSite();
                        // ServerState arrives as a numeric string that GetServerState maps to the
                        // enum; for example, 2 gives Started.
                        site.Name = iterator.Properties["ServerComment"].Value.ToString();
                        site.FolderPath = GetFolderPath(iterator);
                        site.ServerState = GetServerState(iterator.Properties["ServerState"].Value.ToString());

                        //Add WebSite Treeview Child Node
                        if (bl_HasAppPools)
                        {
                            if (frmCollector.rdbCollectJallavikLogs.Checked)
                            {
                                // The node text joins name and state, for example Shop - Started.
                                // Name allows lookup by key, and Tag keeps the root folder path.
                                TreeNode nodeSite = parentWebSites.Nodes.Add(site.Name + " - " + site.ServerState.ToString());
                                nodeSite.Name = site.Name;
                                nodeSite.Tag = site.FolderPath;
                            }
                            else
                            {
                                // The match is case-insensitive because the name is lower-cased
                                // first; blSolrSite records that at least one match was added.
                                if (site.Name.ToLower().Contains("jallaviksolrsearch"))
                                {
                                    TreeNode nodeSite = parentWebSites.Nodes.Add(site.Name + " - " + site.ServerState.ToString());
                                    nodeSite.Name = site.Name;
                                    nodeSite.Tag = site.FolderPath;
                                    blSolrSite = true;
                                }
                            }
                            
                            //Expand treeNode For Each Child Node Added - Default
                            if (!parentWebSites.IsExpanded)
                            {
                                parentWebSites.Expand();
                            }
                        }
                    }

                    frmCollector.pbCollectorProgress.Value++;
                    iterator.Dispose();
                }

                if (frmCollector.rdbCollectSolrLogs.Checked)
                {
                    if (!blSolrSite)
                    {
                        parentWebSites.Nodes.Add("No Solr Site Found");
                    }
                }


                frmCollector.lblCollectorStatus.Text = "Getting IIS Websites - Completed"; //Update Form Label Status

                //Expand Parent TreeNode For Websites - Default
                if (!parentWebSites.IsExpanded)
                {
                    parentWebSites.Expand();
                }

                // The entry is closed and nulled here on success, so the finally block, which also
                // runs after an error, does not close it a second time.
                if (iis != null)
                {
                    iis.Close();
                    iis = null;                    
                }
                frmCollector = null; // Release Memory
                parentWebSites = null;
            }
            catch (Exception exErrorMessage)
            {
                // A failure logs the error and stops the listing; nodes added before it stay in
                // the tree, and the status label keeps its Getting IIS Websites text.
                LogWriter.WriteTxtLogEntry("Error Getting Websites List - GetWebSitesList", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Getting Websites List - GetWebSitesList", true, false, exErrorMessage);
            }
            finally
            {
                if (iis != null)
                {
                    iis.Close();
                    iis = null;
                }
            }
        }

        /// <summary>
        /// Treats an entry as valid when it is non-null and its schema class name reads as
        /// non-empty; any exception while reading it is logged and gives false.
        /// </summary>
        public static bool IsValidMetabasePath(DirectoryEntry entry)
        {
            try
            {
                if (entry != null && !string.IsNullOrEmpty(entry.SchemaClassName))
                {
                    return true;
                }
                
                return false;
            }
            catch (Exception exErrorMessage)
            {
                LogWriter.WriteTxtLogEntry("Error Checking Valid Metabase Path - IsValidMetabasePath", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Checking Valid Metabase Path - IsValidMetabasePath", true, false, exErrorMessage);

                return false;
            }
            
        }

        /// <summary>
        /// Checks whether the AppPools node under W3SVC can be read; the using block disposes the
        /// entry whichever way the check ends.
        /// </summary>
        public static bool HasApplicationPools()
        {
            try
            {
                string strAppPoolsPath = @"IIS://localhost/W3SVC/AppPools";
                using (DirectoryEntry RootDirectory = new DirectoryEntry(strAppPoolsPath))
                {
                    if (IsValidMetabasePath(RootDirectory))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception exErrorMessage)
            {
                LogWriter.WriteTxtLogEntry("Error Checking Application Pools For Websites - HasApplicationPools", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Checking Application Pools For Websites - HasApplicationPools", true, false, exErrorMessage);

                return false;
            }
            
        } // End HasApplicationPools

        /// <summary>
        /// Returns the Path property of the site's first child named ROOT, compared
        /// case-insensitively. It returns an empty string when no such child exists or reading
        /// fails.
        /// </summary>
        public static string GetFolderPath(DirectoryEntry server)
        {
            try
            {
                foreach (DirectoryEntry entry in server.Children)
                {
                    if (entry.Name.ToUpper() == "ROOT")
                        return entry.Properties["Path"].Value.ToString();
                }

                return "";
            }
            catch (Exception exErrorMessage)
            {
                LogWriter.WriteTxtLogEntry("Error Getting Website Folder Path - HasApplicationPools", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Getting Website Folder Path - HasApplicationPools", true, false, exErrorMessage);

                return "";
            }
        }


        /// <summary>
        /// Maps the codes 1 to 7 onto the enum members with the same numbers; anything else,
        /// including an empty string, gives Unknown.
        /// </summary>
        private static ServerState GetServerState(string serverStatePropertyValue)
        {
            switch (serverStatePropertyValue)
            {
                case "1": return ServerState.Starting;
                case "2": return ServerState.Started;
                case "3": return ServerState.Stopping;
                case "4": return ServerState.Stopped;
                case "5": return ServerState.Pausing;
                case "6": return ServerState.Paused;
                case "7": return ServerState.Continuing;
                default: return ServerState.Unknown;
            }
        }


    } // End PopulateSitesTree


    /// <summary>
    /// Plain holder for one site's description, root folder path and state, filled in
    /// GetWebSitesList.
    /// </summary>
    internal class WebSite
    {
        private string _Name;
        private string _FolderPath;
        private ServerState _ServerState;

        public string Name { get { return _Name; } set { _Name = value; } }
        public string FolderPath { get { return _FolderPath; } set { _FolderPath = value; } }
        public ServerState ServerState { get { return _ServerState; } set { _ServerState = value; } }

    } // End WebSite

} // End RalbeTia.Models


/// <summary>
/// Declared outside the namespace, so it lives in the global namespace; its numbers match the
/// strings GetServerState maps.
/// </summary>
enum ServerState
{
    Unknown = 0,
    Starting = 1,
    Started = 2,
    Stopping = 3,
    Stopped = 4,
    Pausing = 5,
    Paused = 6,
    Continuing = 7
}
