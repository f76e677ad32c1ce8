using System;                                                                   //Convert
using System.Diagnostics.Eventing.Reader;                                       //EventLogSession
using System.Windows.Forms;                                                     //Application, MessageBoX
using System.IO;                                                                //Directory
using System.Collections.Generic;                                               //List
using System.Linq;                                                              //List<T>, Single
using System.Data;                                                              //Data not valid
using System.Globalization;                                                     //CultureInfo.CurrentCulture                                     

namespace RalbeTia.Models
{
    /// <summary>
    /// Exports a Windows event log, limited to recent days, to an .evtx file in the save folder.
    /// </summary>
    static class GetEventLog
    {
        /// <summary>
        /// strSavePath must end with a separator, because the file name is appended directly to it.
        /// </summary>
        public static void ExportEvtLogs(string strSavePath, string strLogName, int intDays)
        {
            string strMillisecondsVal;

            frmRalbeTia frmMainOBJ = Application.OpenForms.OfType<frmRalbeTia>().Single();

            // Days are converted to milliseconds for timediff. The cast to long avoids int
            // overflow; for example, 30 days gives 2592000000, which is above int.MaxValue.
            strMillisecondsVal = Convert.ToString((long)intDays * 86400000);
            try
            {
                EventLogSession EvtSessionOBJ = new EventLogSession();

                // The XPath keeps events whose age in milliseconds is at most the limit. The "<="
                // has to be written as &lt;= because the query is XML.
                string strEvtQryStatement = "<QueryList>" +
                                            "  <Query Id=\"0\" Path=\"" + strLogName + "\">" +
                                            "    <Select Path=\"" + strLogName + "\">" +
                                            "        *[System[" +
                                            "        TimeCreated[timediff(@SystemTime) &lt;= " + strMillisecondsVal + "]]]" +
                                            "    </Select>" +
                                            "  </Query>" +
                                            "</QueryList>";

                // Passing false for the target-path flag makes ExportLogAndMessages treat the path
                // as a file path. The call also writes locale metadata beside the export. The
                // session is disposed even when the export throws.
                using (EvtSessionOBJ)
                {
                    EvtSessionOBJ.ExportLogAndMessages(strLogName, PathType.LogName, strEvtQryStatement, strSavePath + strLogName + ".evtx", false, CultureInfo.CurrentCulture);
                }
                // This removes the LocaleMetaData folder that the export creates beside the file.
                System.IO.Directory.Delete(strSavePath + "LocaleMetaData", true);

                LogWriter.WriteListLogEntry(strLogName + " Event Log Captured");
                LogWriter.WriteTxtLogEntry(strLogName + " Event Log Captured");
                frmMainOBJ = null;
            }
            catch (Exception ex)
            {
                // Every failure is reported as a missing log, including access-denied errors and
                // the LocaleMetaData folder not existing.
                LogWriter.WriteListLogEntry(strLogName + " Event Log Doesn't Exist - ExportEvtLogs", true, ex);
                LogWriter.WriteTxtLogEntry(strLogName + " Event Log Doesn't Exist - ExportEvtLogs", true, ex);
                LogWriter.WriteEventLogEntry(strLogName + " Event Log Doesn't Exist - ExportEvtLogs", true, false, ex);
            }
        }
    }
}
