/*
 * Runs a SELECT built from the caller's column list, table and trailing clause over
 * GlobalVars.ConnStr, and streams the reader into a CSV file through
 * ExportToTXT.exportSQLRSToCSVfile. Any failure is logged to three sinks and swallowed.
 */
using System;                                                                   //Convert
using System.IO;                                                                //DirectoryNotFoundException
using System.Windows.Forms;                                                     //Application.DoEvents
using System.Data.SqlClient;                                                    //SqlCommand; SqlConnection; SqlDataReader
using System.Collections.Generic;                                               //List
using System.Linq;                                                              //List<T>
using System.Data;                                                              //Data not valid


namespace RalbeTia.Models
{
    static class ExportSQL
    {
        public static void GetSQLData(string strExcelFName, string strTable, string strColumn = "*", string strWhere = "")
        {
            try
            {
                string strFullSkelQry = "SELECT {0} FROM {1} {2}";
                // The parts are pasted in verbatim, so strWhere must carry its own WHERE keyword.
                // GetSQLData("Out", "dbo.T") gives "SELECT * FROM dbo.T " with a trailing space.
                string strFullFormatQry = string.Format(strFullSkelQry, strColumn, strTable, strWhere);

                using (SqlConnection strSQLConn = new SqlConnection(GlobalVars.ConnStr))
                using (SqlCommand cmd = new SqlCommand(strFullFormatQry, strSQLConn))
                {
                    // DoEvents between the blocking steps lets the UI repaint while the connection
                    // opens and the query runs.
                    Application.DoEvents();
                    strSQLConn.Open();
                    Application.DoEvents();

                    var r = cmd.ExecuteReader();
                    Application.DoEvents();
                    DataTable dtSchemaTable = r.GetSchemaTable();
                    Application.DoEvents();

                    // The path is plain concatenation, so strLogSavePath must end with a
                    // separator. The reader must still be open here because the export reads it
                    // row by row.
                    ExportToTXT.exportSQLRSToCSVfile(GlobalVars.strLogSavePath + strExcelFName + ".csv", r);

                    r.Close();
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Extracting SQL - GetSQLData", true, ex);
                LogWriter.WriteTxtLogEntry("Error Extracting SQL - GetSQLData", true, ex);
                LogWriter.WriteEventLogEntry("Error Extracting SQL - GetSQLData", true, false, ex);
            }
        }
    }
}
