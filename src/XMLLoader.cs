/*
 * Loads a configuration file into one of two shared documents in GlobalVars, chosen by the XMLFile
 * tag, and shows error labels on the main form when loading fails.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using RalbeTia.Models;

namespace RalbeTia.Models
{
    internal static class XMLLoader
    {
        //Loads XML Configuration File Into Memory For Data Parsing
        public static bool LoadXMLConfig(string XMLFilePath, string XMLFile)
        {
            //Get Current Open Form
            frmRalbeTia frmCollector = (from f in Application.OpenForms.OfType<frmRalbeTia>() select f).Single();

            try
            {
                // A path equal to one of these two bare file names is treated as a missing file:
                // the throw goes to the catch, which shows the error labels and returns false.
                if (XMLFilePath == "Jallavik.ASM.JallavikServices40.exe.config" || XMLFilePath == "Jallavik.ASM.JallavikServices30.exe.config")
                {
                    throw new Exception("EWS Config File Not Found");
                }

                // EWS loads into EWSXMLDoc and Web into WEBXMLDoc; any other tag loads nothing and
                // still returns true.
                switch (XMLFile)
                {
                    case "EWS":
                        GlobalVars.EWSXMLDoc.Load(XMLFilePath);
                        break;
                    case "Web":
                        GlobalVars.WEBXMLDoc.Load(XMLFilePath);
                        break;
                };

                frmCollector = null;

                return true;
            }
            catch (Exception exErrorMessage)
            {
                // The catch uses frmCollector, so it has to stay set until here; a Web failure
                // shows both the Web and the EWS error labels.
                frmCollector.lblEWSVersionMsg.Visible = false;

                if (XMLFile == "EWS")
                {
                    frmCollector.lblEWSError.Visible = true;
                }
                else if (XMLFile == "Web")
                {
                    frmCollector.lblWEBError.Visible = true;
                    frmCollector.lblEWSError.Visible = true;
                }


                LogWriter.WriteTxtLogEntry("Error Loading " + XMLFile + " Config File - LoadXMLConfig", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Loading " + XMLFile + " Config File - LoadXMLConfig", true, false, exErrorMessage);

                frmCollector = null;
                
                return false;
            }
            
        } // End LoadXMLConfig
                
    } // End XMLLoader

} // End RalbeTia.Models
