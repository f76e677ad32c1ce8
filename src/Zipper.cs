/*
 * Adds folders to the shared ZipFile in GlobalVars and saves it, and offers a save progress
 * handler that shows message boxes when saving starts and when it completes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using RalbeTia.Models;

namespace RalbeTia.Models
{
    internal static class Zipper 
    {
        //Add Files and Folders To Zip File
        public static bool ZipFFile(string SourceDirectory, string DestinationDirectory, bool IsUpdate, string strZipFolder = "")
        {
            try
            {
                // Without IsUpdate, the folder goes in at the archive root and the archive stays
                // open for more additions. With IsUpdate, the folder goes under strZipFolder
                // inside the archive, and after saving the shared ZipFile is disposed and set to
                // null, so a new one must be assigned before the next call.
                if (IsUpdate)
                {
                    GlobalVars.zipFile.AddDirectory(SourceDirectory, strZipFolder);
                    GlobalVars.zipFile.Save(DestinationDirectory);
                    GlobalVars.zipFile.Dispose();
                    GlobalVars.zipFile = null;
                }
                else
                {
                    GlobalVars.zipFile.AddDirectory(SourceDirectory);
                    GlobalVars.zipFile.Save(DestinationDirectory);
                }
                
               return true;
                
            }
            catch (Exception exErrorMessage)
            {
                LogWriter.WriteListLogEntry("Error Zipping Logs - Zipfile", true, exErrorMessage);
                LogWriter.WriteTxtLogEntry("Error Zipping Logs - Zipfile", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Zipping Logs - Zipfile", true, false, exErrorMessage);

                return false;
            }

        } // End ZipFFile 

        public static void SaveProgress(object sender, SaveProgressEventArgs e) 
        {
		    if (e.EventType == ZipProgressEventType.Saving_Started) 
            { 
                  System.Windows.Forms.MessageBox.Show("Begin Saving: " + e.ArchiveName); }
            else if (e.EventType == ZipProgressEventType.Saving_Completed) 
            { 
                  System.Windows.Forms.MessageBox.Show("Done: " + e.ArchiveName); 
            } 
        }


    } // End Zipper       

} // End RalbeTia.Models
