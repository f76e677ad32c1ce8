/*
 * Writes status and error messages to three sinks: a text file next to the executable, the Windows
 * Application event log, and the status list or label of the open main form. Each method takes the
 * message plus an optional exception. When the thrown flag is set, the entry is framed by dashed
 * lines and carries a timestamp and the exception's message, source, data, stack trace and inner
 * exception; otherwise it is one line prefixed with a dd-MM-yyyy HH:mm:ss timestamp. Catch blocks
 * elsewhere call the text method and then the event method with the same text, and Zipper's catch
 * calls the list method first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using RalbeTia.Models;

namespace RalbeTia.Models
{
    internal static class LogWriter
    {
        /// <summary>
        /// Opens the file, writes one entry and closes it on every call, so no writer is kept
        /// between calls.
        /// </summary>
        public static void WriteTxtLogEntry(string strErrorMessage, bool blexThrown = false, Exception exError = null) // Default Silent Log
        {

            string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
            // The LCAppLogs folder must already exist, because StreamWriter does not create
            // directories; its exception would leave this method, even when it is called from
            // another method's catch block.
            string LogFile = exeDir + "\\LCAppLogs\\" + GlobalVars.strLogFileName + ".log";
            bool blFileExist = (File.Exists(LogFile)); // Check to See If Log File Exists
            // The writer is opened before the try, so a failure to open it skips the finally and
            // propagates straight to the caller.
            StreamWriter stwSWLog = new StreamWriter(LogFile, blFileExist, Encoding.Default); //Create Or Append Log File

            try
            {
                //Test If Error Has Been Thrown or String Error Message
                if (blexThrown)
                {
                    // When blexThrown is true, exError must be non-null or the Message line throws;
                    // the writer is still closed.
                    stwSWLog.WriteLine("-----------------------------------------------------");
                    stwSWLog.WriteLine("Event Date/Time dd-MM-yyyy HH:mm:ss: " + String.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now));
                    stwSWLog.WriteLine(strErrorMessage);
                    stwSWLog.WriteLine("Error Message: " + exError.Message);
                    stwSWLog.WriteLine("Error Source: " + exError.Source);
                    stwSWLog.WriteLine("Error Data: " + exError.Data?.ToString());
                    stwSWLog.WriteLine("Error Stack Trace: " + exError.StackTrace);
                    stwSWLog.WriteLine("Error Inner Exception: " + exError.InnerException?.ToString());
                    stwSWLog.WriteLine("-----------------------------------------------------");
                }
                else
                {
                    stwSWLog.WriteLine(String.Format("{0:dd-MM-yyyy HH:mm:ss} - ", DateTime.Now) + strErrorMessage);
                }
            }
            finally
            {
                //Close StreamWriter, also when a write throws
                stwSWLog.Close();
            }
            stwSWLog = null;
                      
        } // End WriteTxtLogEntry

        /// <summary>
        /// Writes one entry under the source Log Collector. Either blexThrown or blError makes it
        /// an Error entry with event ID 1; otherwise it is an Information entry with event ID 0.
        /// This lets blError record a plain message as an error without an exception.
        /// </summary>
        public static void WriteEventLogEntry(string strErrorMessage, bool blexThrown = false, bool blError = false, Exception exError = null) // Default Silent Event Log
        {
            string strCollectorSource = "Log Collector";
            string strCollectorLogName = "Application";

            string strErrMessage;

            //Test If Error Has Been Thrown or String Error Message
            if(blexThrown)
            {
                strErrMessage = "-----------------------------------------------------" + Environment.NewLine;
                strErrMessage = strErrMessage + "Event Date/Time dd-MM-yyyy HH:mm:ss: " + String.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now) + Environment.NewLine;
                strErrMessage = strErrMessage + "Code Error: " + strErrorMessage + Environment.NewLine;
                strErrMessage = strErrMessage + "Error Message: " + exError.Message + Environment.NewLine;
                strErrMessage = strErrMessage + "Error Source: " + exError.Source + Environment.NewLine;
                strErrMessage = strErrMessage + "Error Data: " + exError.Data?.ToString() + Environment.NewLine;
                strErrMessage = strErrMessage + "Error Stack Trace: " + exError.StackTrace + Environment.NewLine;
                strErrMessage = strErrMessage + "Error Inner Exception: " + exError.InnerException?.ToString() + Environment.NewLine;
                strErrMessage = strErrMessage + "-----------------------------------------------------" + Environment.NewLine;
            }
            else
            {
                strErrMessage = String.Format("{0:dd-MM-yyyy HH:mm:ss} - ", DateTime.Now) + strErrorMessage + Environment.NewLine;
            }

            // Check if Source and Log exist
            if (!EventLog.SourceExists(strCollectorSource))
            {
                // Registering a source writes to the registry and needs administrative rights;
                // once registered, the source persists, so later calls skip this step.
                EventLog.CreateEventSource(strCollectorSource, strCollectorLogName);
            }

            //Write To Log
            EventLog.WriteEntry(strCollectorSource, strErrMessage, (blexThrown || blError) ? EventLogEntryType.Error : EventLogEntryType.Information, (blexThrown || blError) ? 1 : 0);
                        
        } // End WriteEventLogEntry

        /// <summary>
        /// Shows a message on the single open frmRalbeTia; Single throws when there is no such form
        /// or more than one. GlobalVars.blShowLogs chooses between appending to lstStatus, which
        /// includes the exception block when one is thrown, and replacing the status label text,
        /// where any exception is ignored.
        /// </summary>
        public static void WriteListLogEntry(string strMessage, bool blexThrown = false, Exception exError = null) // Default Silent List Entry
        {
            //Get Current Open Form
            frmRalbeTia frmCollector = (from f in Application.OpenForms.OfType<frmRalbeTia>() select f).Single();

            //Test Is Show Logs Button Is Checked
            if (GlobalVars.blShowLogs)
            {
                if (blexThrown)
                {
                    frmCollector.lstStatus.Items.Add("-----------------------------------------------------");
                    frmCollector.lstStatus.Items.Add("Event Date/Time dd-MM-yyyy HH:mm:ss: " + String.Format("{0:dd-MM-yyyy HH:mm:ss}", DateTime.Now));
                    frmCollector.lstStatus.Items.Add(strMessage);
                    frmCollector.lstStatus.Items.Add("Error Message: " + exError.Message);
                    frmCollector.lstStatus.Items.Add("Error Source: " + exError.Source);
                    frmCollector.lstStatus.Items.Add("Error Data: " + exError.Data?.ToString());
                    frmCollector.lstStatus.Items.Add("Error Stack Trace: " + exError.StackTrace);
                    frmCollector.lstStatus.Items.Add("Error Inner Exception: " + exError.InnerException?.ToString());
                    frmCollector.lstStatus.Items.Add("-----------------------------------------------------");
                }
                else
                {
                    frmCollector.lstStatus.Items.Add(String.Format("{0:dd-MM-yyyy HH:mm:ss} - ", DateTime.Now) + strMessage);
                }
                // Scrolls so the newest item is visible. With a client height of 130 and an item
                // height of 13, ten items fit, so with 25 items TopIndex becomes 25 - 10 + 1 = 16.
                // Math.Max keeps it at 0 while the list is shorter than the view.
                int visibleItems = frmCollector.lstStatus.ClientSize.Height / frmCollector.lstStatus.ItemHeight;
                frmCollector.lstStatus.TopIndex = Math.Max(frmCollector.lstStatus.Items.Count - visibleItems + 1, 0);
                // Refresh repaints the list, its panel and the close button immediately instead of
                // waiting for the message loop.
                frmCollector.lstStatus.Refresh();
                frmCollector.pnllstStatus.Refresh();
                frmCollector.btnCloseStatus.Refresh();
            }
            else
            {
                // DoEvents before and after the label change lets the form process pending
                // messages, so the new text shows while the calling code keeps the UI thread busy.
                Application.DoEvents();
                frmCollector.lblCollectorStatus.Text = strMessage;
                frmCollector.lblCollectorStatus.Refresh();
                frmCollector.Refresh();
                Application.DoEvents();
            }

            frmCollector = null;

        } // End WriteListLogEntry

    } // End LogWriter

} // End RalbeTia.Models
