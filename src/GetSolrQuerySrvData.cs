/*
 * Reads a text file embedded in the assembly as a manifest resource and returns its whole content
 * as one string; failures are logged to the text and event logs and give an empty string.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Management;
using RalbeTia.Models;

namespace RalbeTia.Models
{
    internal static class GetSolrQuerySrvData
    {
        public static string GetSolrQueryCompareData()
        {
            try
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();

                string strResourceName = "RalbeTia.Resources.SolrQueryServiceCompare.txt";

                // If no resource has this name, GetManifestResourceStream returns null and the
                // StreamReader constructor throws, so the catch returns an empty string.
                using (Stream stream = asm.GetManifestResourceStream(strResourceName))
                {
                    StreamReader reader = new StreamReader(stream);

                    return reader.ReadToEnd();
                }

            }
            catch (Exception exErrorMessage)
            {
                LogWriter.WriteTxtLogEntry("Error Validating Solr Query Service Page - GetSolrQueryCompareData", true, exErrorMessage);
                LogWriter.WriteEventLogEntry("Error Validating Solr Query Service Page - GetSolrQueryCompareData", true, false, exErrorMessage);

                return "";
            }
            
        } // End GetSolrQueryCompareData
        
    }   // End GetSolrQuerySrvData
} // End RalbeTia.Models
