/*
 * Writes diagnostic text files: folder or file listings, lists of lines, file sizes, the captured
 * console output of three system commands, and CSV exports from string lists or a SqlDataReader.
 * The text writers share one pattern: they make sure the target folder exists, build the whole
 * text in memory, then create the file or append to it with a leading newline. CreateNewCmdProcess
 * feeds its captured output into the string WriteTxtToFile, and exportSQLRSToCSVfile relies on
 * GetColumnNames for its header. Every public method logs failures to three sinks and does not
 * rethrow.
 */
using System;                                                                   //Environment.NewLine, Int32
using System.IO;                                                                //StreamWriter
using System.Diagnostics;                                                       //ProcessStartInfo
using System.Windows.Forms;                                                     //MessageBox
using System.Threading;                                                         //Thread.Sleep
using System.Collections.Generic;                                               //List
using System.Linq;                                                              //List<T>, Single
using System.Data.SqlClient;                                                    //SqlDataReader
using System.Data;                                                              //DataTable
using System.Text;                                                              //Encoding


namespace RalbeTia.Models
{
    static class ExportToTXT
    {
        /// <summary>
        /// Lists subdirectories when strFilter is empty and files otherwise, each entry as
        /// "&lt;full path&gt; - Last Modified: &lt;time&gt;" followed by a newline. With
        /// blReturnData false the text goes to strSaveTxtToFolder + strTxtFileName and "" is
        /// returned. With true nothing is written and the text is returned. Errors also return "".
        /// </summary>
        public static string WriteFileOrFoldersListToTxt(string strGetFromFolder, string strSaveTxtToFolder, string strTxtFileName, string strFilter = "", bool blReturnData = false)
        {
            try
            {
                string strTxtContent = "";

                DirectoryInfo dirDirGetDir = new DirectoryInfo(strGetFromFolder);

                // An empty filter lists folders only and ignores the files directly inside
                // strGetFromFolder.
                if (strFilter == "")
                {
                    DirectoryInfo[] TempDirectories = dirDirGetDir.GetDirectories();
                    foreach (var TempDirectory in TempDirectories)
                    {
                        strTxtContent = strTxtContent + TempDirectory.FullName + " - Last Modified: " + TempDirectory.LastWriteTime.ToString() + Environment.NewLine;
                    }
                }
                else
                {
                    // The full path is lowercased but strFilter is not, so the filter matches only
                    // when it is written in lowercase. Because the whole path is searched, a
                    // filter "logs" matches every file inside C:\Logs\.
                    FileInfo[] TempFiles = dirDirGetDir.GetFiles().Where(TempFile => TempFile.FullName.ToLower().Contains(strFilter)).ToArray();
                    foreach (var TempFile in TempFiles)
                    {
                        strTxtContent = strTxtContent + TempFile.FullName + " - Last Modified: " + TempFile.LastWriteTime.ToString() + Environment.NewLine;
                    }
                    TempFiles = null;
                }

                if (!blReturnData)
                {
                    WriteTxtToFile(strTxtFileName, strSaveTxtToFolder, strTxtContent);
                    strTxtContent = "";
                    dirDirGetDir = null;

                    return "";
                }
                else
                {
                    return strTxtContent;
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Writing File or Folders List To TXT - WriteFileOrFoldersListToTxt", true, ex);
                LogWriter.WriteTxtLogEntry("Error Writing File or Folders List To TXT - WriteFileOrFoldersListToTxt", true, ex);
                LogWriter.WriteEventLogEntry("Error Writing File or Folders List To TXT - WriteFileOrFoldersListToTxt", true, false, ex);
                return "";
            }
        }

        /// <summary>
        /// Joins the lines with Environment.NewLine into one block and writes it to
        /// strTxtSaveToPath + strFileName, so the folder path must end with a separator. If the
        /// file exists, the block is appended after a newline: an existing "a" plus ["b","c"] gives
        /// a, b and c on three lines.
        /// </summary>
        public static void WriteTxtToFile(string strFileName, string strTxtSaveToPath, List<string> strTxtContent)
        {
            try
            {
                // CreateDirectory is followed by a poll that checks up to ten times, one second
                // apart, so the write waits at most about ten seconds for the folder to appear.
                if (!Directory.Exists(strTxtSaveToPath))
                {
                    Directory.CreateDirectory(strTxtSaveToPath);
                    int intCounter = 0;
                    while (!Directory.Exists(strTxtSaveToPath) && intCounter < 10)
                    {
                        intCounter++;
                        Thread.Sleep(1000);
                    }
                }
                string strWriteStringContent = "";
                string strExtraString = "";
                foreach (string txtLine in strTxtContent)
                {
                    strExtraString = "";
                    // A "search2.0" line, in any case, gets one of two version suffixes, chosen by
                    // whether a particular DLL exists under GlobalVars.strSolrBasePath.
                    if (txtLine.ToLower() == "search2.0")
                    {
                        if (File.Exists(GlobalVars.strSolrBasePath + @"\Asset Transfer Client\Jallavik.Newtonsoft.Json.dll"))
                        {
                            strExtraString = " (For CMS 9.2 And Above)";
                        }
                        else
                        {
                            strExtraString = " (For CMS 9.1)";
                        }
                    }

                    // The separator goes before every line except the first, so the block has no
                    // trailing newline.
                    strWriteStringContent = strWriteStringContent != "" ? strWriteStringContent + Environment.NewLine + txtLine + strExtraString : txtLine + strExtraString;
                }

                bool blFileExist = File.Exists(strTxtSaveToPath + strFileName);
                string strAppendStr = blFileExist ? Environment.NewLine : "";
                StreamWriter createTxtFileOBJ = new StreamWriter(strTxtSaveToPath + strFileName, blFileExist);
                createTxtFileOBJ.Write(strAppendStr + strWriteStringContent);
                createTxtFileOBJ.Close();
                createTxtFileOBJ = null;
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Writing Txt To File - WriteTxtToFile(List<string>)", true, ex);
                LogWriter.WriteTxtLogEntry("Error Writing Txt To File - WriteTxtToFile(List<string>)", true, ex);
                LogWriter.WriteEventLogEntry("Error Writing Txt To File - WriteTxtToFile(List<string>)", true, false, ex);
            }
        }

        /// <summary>
        /// Uses the same folder check and create-or-append rule as the list overload, but writes
        /// the text as given. WriteFileOrFoldersListToTxt and CreateNewCmdProcess both write
        /// through this overload.
        /// </summary>
        public static void WriteTxtToFile(string strFileName, string strTxtSaveToPath, string strTxtContent)
        {
            try
            {
                if (!Directory.Exists(strTxtSaveToPath))
                {
                    Directory.CreateDirectory(strTxtSaveToPath);
                    int intCounter = 0;
                    while (!Directory.Exists(strTxtSaveToPath) && intCounter < 10)
                    {
                        intCounter++;
                        Thread.Sleep(1000);
                    }
                }
                bool blFileExist = File.Exists(strTxtSaveToPath + strFileName);
                string strAppendStr = blFileExist ? Environment.NewLine : "";
                StreamWriter createTxtFileOBJ = new StreamWriter(strTxtSaveToPath + strFileName, blFileExist);
                createTxtFileOBJ.Write(strAppendStr + strTxtContent);
                createTxtFileOBJ.Close();
                createTxtFileOBJ = null;
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Writing Txt To File - WriteTxtToFile(string)", true, ex);
                LogWriter.WriteTxtLogEntry("Error Writing Txt To File - WriteTxtToFile(string)", true, ex);
                LogWriter.WriteEventLogEntry("Error Writing Txt To File - WriteTxtToFile(string)", true, false, ex);
            }
        }

        /// <summary>
        /// Writes one "name = size" line per path, using only the file name and
        /// SystemResourceUsage.ConvertBytes of its length. The text is built before anything is
        /// written, so a missing file makes FileInfo.Length throw and nothing at all is written for
        /// the batch.
        /// </summary>
        public static void WriteFileSizeToTxtFile(string strFileName, string strTxtSaveToPath, List<string> strFilePath)
        {
            try
            {
                if (!Directory.Exists(strTxtSaveToPath))
                {
                    Directory.CreateDirectory(strTxtSaveToPath);
                    int intCounter = 0;
                    while (!Directory.Exists(strTxtSaveToPath) && intCounter < 10)
                    {
                        intCounter++;
                        Thread.Sleep(1000);
                    }
                }
                string strWriteStringContent = "";
                foreach (string txtLine in strFilePath)
                {
                    FileInfo TempFileInfo = new FileInfo(txtLine);
                    strWriteStringContent = strWriteStringContent != "" ? strWriteStringContent + Environment.NewLine + TempFileInfo.Name + " = " + SystemResourceUsage.ConvertBytes(Convert.ToUInt64(TempFileInfo.Length)) : TempFileInfo.Name + " = " + SystemResourceUsage.ConvertBytes(Convert.ToUInt64(TempFileInfo.Length));
                }

                bool blFileExist = File.Exists(strTxtSaveToPath + strFileName);
                string strAppendStr = blFileExist ? Environment.NewLine : "";
                StreamWriter createTxtFileOBJ = new StreamWriter(strTxtSaveToPath + strFileName, blFileExist);
                createTxtFileOBJ.Write(strAppendStr + strWriteStringContent);
                createTxtFileOBJ.Close();
                createTxtFileOBJ = null;
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Writing File Size To Txt File - WriteFileSizeToTxtFile", true, ex);
                LogWriter.WriteTxtLogEntry("Error Writing File Size To Txt File - WriteFileSizeToTxtFile", true, ex);
                LogWriter.WriteEventLogEntry("Error Writing File Size To Txt File - WriteFileSizeToTxtFile", true, false, ex);
            }
        }

        private static void CreateNewCmdProcess(string strArgs, string strFileName, string strTxtSavePath, string strLogMsg)
        {
            // Single throws when no frmRalbeTia form or more than one is open. This method has no
            // catch, so that error and any failure below reach the caller.
            frmRalbeTia frmMainOBJ = Application.OpenForms.OfType<frmRalbeTia>().Single();

            // Only standard output is redirected; UseShellExecute must be false for redirection to
            // work, and CreateNoWindow keeps the console hidden.
            Process InfoTxt = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = "cmd.exe",
                    Arguments = strArgs,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };
            string strFileContent = "";
            LogWriter.WriteListLogEntry(strLogMsg);
            LogWriter.WriteTxtLogEntry(strLogMsg);
            InfoTxt.Start();
            // Reads until the end of the stream, so the call blocks until the command finishes
            // writing. Each line gets a newline appended.
            while (!InfoTxt.StandardOutput.EndOfStream)
            {
                string Line = InfoTxt.StandardOutput.ReadLine();
                string strNewLine = Environment.NewLine;

                if (frmMainOBJ.rdbCollectJallavikLogs.Checked)
                {
                    string strSiteInstanceName = GlobalVars.SiteInstanceName.ToLower();
                    // appcmd prints each site as SITE "name" (id:...), so splitting on the quote
                    // character puts the site name at index 1: SITE "Default Web Site" gives
                    // "Default Web Site". A non-empty line with no quote makes index 1 throw,
                    // which ends the capture without writing the file.
                    if (strFileName == "IIS Site Bindings.txt" && Line != "")
                    {
                        string[] strLineSplit = Line.Split(new char[] { '"' });
                        string strBindingSiteName = strLineSplit[1].ToLower();

                        if (strBindingSiteName == strSiteInstanceName)
                        {
                            // The matching site's line is framed by banner lines so the selected
                            // site stands out in the saved file.
                            Line = strNewLine + "------------------Currently-Selected-Site------------------" + strNewLine + Line + strNewLine + "-----------------------------------------------------------" + strNewLine;
                        }
                    }
                }
                strFileContent = strFileContent + Line + strNewLine;
            }
            InfoTxt.Close();
            InfoTxt = null;
            frmMainOBJ = null;

            // The output goes through the string WriteTxtToFile, so a rerun appends to an existing
            // file instead of replacing it.
            WriteTxtToFile(strFileName, strTxtSavePath, strFileContent);
        }

        /// <summary>
        /// The commands run one after another. An exception from any of them skips the rest, since
        /// the single catch covers all three.
        /// </summary>
        public static void OutputInfoToTxt(string strTxtSavePath)
        {
            try
            {
                Application.DoEvents();
                CreateNewCmdProcess("/C systeminfo", "SystemInfo.txt", strTxtSavePath, "Writing 'System Info' To The Collector");

                Application.DoEvents();
                CreateNewCmdProcess(@"/C C:\windows\system32\inetsrv\appcmd.exe list site", "IIS Site Bindings.txt", strTxtSavePath, "Writing 'IIS Bindings' To The Collector");

                Application.DoEvents();
                CreateNewCmdProcess(@"/C type C:\windows\system32\drivers\etc\hosts", "hosts.txt", strTxtSavePath, "Writing 'hosts' File To The Collector");

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Writing SysInfo To File - OutputInfoToTxt", true, ex);
                LogWriter.WriteTxtLogEntry("Error Writing SysInfo To File - OutputInfoToTxt", true, ex);
                LogWriter.WriteEventLogEntry("Error Writing SysInfo To File - OutputInfoToTxt", true, false, ex);
            }
        }

        /// <summary>
        /// Overwrites strFileOut using code page 1252, writes the header first only when it is
        /// non-empty, then writes one line per list entry. Returns true on success and false after
        /// logging any error.
        /// </summary>
        public static Boolean exportToCSVfile(string strFileOut, List<string> strDataList, string strHeader = "")
        {
            try
            {
                //Create the CSV StreamWriter
                StreamWriter strmOut = new StreamWriter(strFileOut, false, Encoding.GetEncoding(1252));
                if (strHeader != "")
                {
                    strmOut.WriteLine(strHeader);
                }
                foreach(string strLineOfData in strDataList)
                {
                    strmOut.WriteLine(strLineOfData);
                }

                strmOut.Close();
                strmOut = null;
                return true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Exporting string DataList Data To CSV File - exportToCSVfile", true, ex);
                LogWriter.WriteTxtLogEntry("Error Exporting string DataList To CSV File - exportToCSVfile", true, ex);
                LogWriter.WriteEventLogEntry("Error Exporting string DataList To CSV File - exportToCSVfile", true, false, ex);
                return false;
            }
        }

        /// <summary>
        /// Leaves the reader open for the caller to close. GetValue().ToString() turns a database
        /// NULL into an empty string.
        /// </summary>
        public static bool exportSQLRSToCSVfile(string strFileOut, SqlDataReader SQLRS)
        {
            StreamWriter strmOut = null;
            try
            {
                string strDelim = ",";
                var dtSchemaTable = SQLRS.GetSchemaTable();

                //Create the CSV StreamWriter
                strmOut = new StreamWriter(strFileOut, false, Encoding.GetEncoding(1252));
                strmOut.WriteLine(GetColumnNames(dtSchemaTable, strDelim));                         //Create the CSV Header Columns

                //Read the SQL and write the row values to the CSV file
                while (SQLRS.Read())
                {
                    string strRowValues = "";
                    for (int intCounter = 0; intCounter <= SQLRS.FieldCount - 1; intCounter++)
                    {
                        // Every value is wrapped in GlobalVars.QuoteName and followed by the
                        // delimiter. With Q standing for QuoteName, values a and b give QaQ,QbQ,
                        // with a trailing comma, matching the header from GetColumnNames.
                        strRowValues = strRowValues + GlobalVars.QuoteName + SQLRS.GetValue(intCounter).ToString() + GlobalVars.QuoteName;
                        strRowValues = strRowValues + strDelim;
                    }
                    strmOut.WriteLine(strRowValues);
                }
                strmOut.Close();
                strmOut = null;
                return true;
            }
            catch (Exception ex)
            {
                // A read that throws midway leaves the writer open; it is closed here so the
                // partial file is not kept locked.
                strmOut?.Close();
                LogWriter.WriteListLogEntry("Error Exporting SQL Data To CSV File - exportToCSVfile", true, ex);
                LogWriter.WriteTxtLogEntry("Error Exporting SQL Data To CSV File - exportToCSVfile", true, ex);
                LogWriter.WriteEventLogEntry("Error Exporting SQL Data To CSV File - exportToCSVfile", true, false, ex);
                return false;
            }
        }

        /// <summary>
        /// Builds the header from the schema table, which has one row per result column with the
        /// column name in its first field. The word "tab", in any case, is replaced by a tab
        /// character; any other delimiter is used as given. Errors return "".
        /// </summary>
        public static String GetColumnNames(DataTable dtSchemaTable, String strDelimiter)
        {
            try
            {
                String strReturn = "";
                if (strDelimiter.ToLower() == "tab")
                    strDelimiter = "\t";

                for (int intCounter = 0; intCounter <= dtSchemaTable.Rows.Count - 1; intCounter++)
                {
                    // Like the data rows, every name is quoted and followed by the delimiter, so
                    // columns Id and Name give QIdQ,QNameQ, ending in a delimiter.
                    strReturn = strReturn + GlobalVars.QuoteName + dtSchemaTable.Rows[intCounter][0].ToString() + GlobalVars.QuoteName;
                    strReturn = strReturn + strDelimiter;
                }

                dtSchemaTable = null;

                return strReturn;
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Getting DB Columns From SQL Data - GetColumnNames", true, ex);
                LogWriter.WriteTxtLogEntry("Error Getting DB Columns From SQL Data - GetColumnNames", true, ex);
                LogWriter.WriteEventLogEntry("Error Getting DB Columns From SQL Data - GetColumnNames", true, false, ex);
                return "";
            }
        }
    }
}
