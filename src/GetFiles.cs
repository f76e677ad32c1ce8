/*
 * Copies log files from one folder to another, choosing them by age, by name fragment or by
 * extension, or keeping only the newest match per filter. Callers set the shared FileFilterlist
 * before calling GetLogFiles with either the name flag or the extension flag, and that flag
 * selects which filter property is used. The target folder is created if needed, and the UI is
 * kept responsive while the method waits for it to appear. Errors are logged rather than rethrown.
 */
using System;                                                                   //DateTime
using System.IO;                                                                //DirectoryInfo, FileInfo
using System.Windows.Forms;                                                     //Application.DoEvents(), ActiveForm
using System.Diagnostics.Eventing.Reader;                                       //EventLogInvalidDataException
using System.Collections.Generic;                                               //List
using System.Linq;                                                              //List<T>, Single
using System.Data;                                                              //Data not valid


namespace RalbeTia.Models
{
    static class GetFiles
    {
        /// <summary>
        /// Shared between calls. GetLogFiles reads FileNameFilter or FileExtensionFilter from each
        /// entry, depending on which filter flag is set; when the list is null and a filter flag is
        /// set, no files are selected.
        /// </summary>
        public static List<Filterlist> FileFilterlist;

        /// <summary>
        /// blFilterDays wins over blFilterLast when both are set, and blFilterLast has no effect
        /// without a name or extension filter. intLimitDays counts 24-hour periods: with 7, a file
        /// written 6.9 days ago is kept and one written 7.1 days ago is not.
        /// </summary>
        public static void GetLogFiles(string strGetFromFolderPath, string strSaveToFolderPath, bool blFilterDays = false, bool blFilterLast = false, int intLimitDays = 0, bool blFilterName = false, bool blFilterExt = false)
        {
            // This lookup is outside the try, so Single's exception for zero or several open
            // frmRalbeTia forms reaches the caller.
            frmRalbeTia frmMainOBJ = Application.OpenForms.OfType<frmRalbeTia>().Single();

            try
            {
                // The exception thrown here lands in this method's own catch and is only logged.
                if(blFilterName & blFilterExt)
                {
                    throw new EventLogInvalidDataException("Coding Error Both Ext and FileName Filters cannot be set to true at the same time");
                }
                List<FileInfo> TempFileList = new List<FileInfo>();

                // The path is lowercased before use; Windows paths ignore case, so the same folder
                // is found.
                if(Directory.Exists(strGetFromFolderPath.ToLower()))
                {
                    DirectoryInfo dirFROMGet = new DirectoryInfo(strGetFromFolderPath.ToLower());

                    // One pass per filter entry. A file matching two entries is added twice, and
                    // the second copy overwrites the first.
                    if (FileFilterlist != null & blFilterName)
                    {
                        foreach (Filterlist nameFilter in FileFilterlist)
                        {
                            if (blFilterDays)
                            {
               // The fragment is compared against the file name, both lowercased.
               TempFileList.AddRange(dirFROMGet.GetFiles().Where(TempFile => DateTime.Now.Subtract(TempFile.LastWriteTime).TotalDays <= intLimitDays && TempFile.Name.ToLower().Contains(nameFilter.FileNameFilter.ToLower())).ToList());
                            }
                            else if (blFilterLast)
                            {
               // Only the newest matching file is kept.
               TempFileList.AddRange(dirFROMGet.GetFiles().Where(TempFile => TempFile.Name.ToLower().Contains(nameFilter.FileNameFilter.ToLower())).OrderByDescending(TempFile => TempFile.LastWriteTime).Take(1).ToList());
                            }
                            else
                            {
               // With neither the day option nor the last option, every file whose name contains
               // the fragment is taken.
               TempFileList.AddRange(dirFROMGet.GetFiles().Where(TempFile => TempFile.Name.ToLower().Contains(nameFilter.FileNameFilter.ToLower())).ToList());
                            }
                        }
                    }

                    // Uses the same three modes as the name pass, but compares the whole extension
                    // against FileExtensionFilter.
                    if (FileFilterlist != null & blFilterExt)
                    {
                        foreach (Filterlist extFilter in FileFilterlist)
                        {
                            if (blFilterDays)
                            {
               // Extension includes the leading dot and is compared ignoring case, so ".log"
               // matches ".LOG".
               TempFileList.AddRange(dirFROMGet.GetFiles().Where(TempFile => DateTime.Now.Subtract(TempFile.LastWriteTime).TotalDays <= intLimitDays && TempFile.Extension.Equals(extFilter.FileExtensionFilter, StringComparison.OrdinalIgnoreCase)).ToList());
                            }
                            else if (blFilterLast)
                            {
               TempFileList.AddRange(dirFROMGet.GetFiles().Where(TempFile => TempFile.Extension.Equals(extFilter.FileExtensionFilter, StringComparison.OrdinalIgnoreCase)).OrderByDescending(TempFile => TempFile.LastWriteTime).Take(1).ToList());
                            }
                            else
                            {
               TempFileList.AddRange(dirFROMGet.GetFiles().Where(TempFile => TempFile.Extension.Equals(extFilter.FileExtensionFilter, StringComparison.OrdinalIgnoreCase)).ToList());
                            }
                        }
                    }

                    // Without a name or extension filter, every file in the folder is taken,
                    // optionally limited by age. Subfolders are never searched, since GetFiles
                    // without options reads only the top level.
                    if (blFilterName == false & blFilterExt == false)
                    {
                        if (blFilterDays)
                        {
               TempFileList.AddRange(dirFROMGet.GetFiles().Where(TempFile => DateTime.Now.Subtract(TempFile.LastWriteTime).TotalDays <= intLimitDays).ToList());
                        }
                        else
                        {
                            TempFileList.AddRange(dirFROMGet.GetFiles().ToList());
                        }
                    }

                    dirFROMGet = null;

                    // The wait loop runs at most 1000 passes without sleeping. It calls DoEvents
                    // on each pass and refreshes the status controls on every third pass, then
                    // moves on whether or not the folder exists.
                    if(!Directory.Exists(strSaveToFolderPath))
                    {
                        LogWriter.WriteListLogEntry("Attempting To Create " + strSaveToFolderPath);
                        LogWriter.WriteTxtLogEntry("Attempting To Create " + strSaveToFolderPath);
                        Directory.CreateDirectory(strSaveToFolderPath);

                        int intWaitCounter = 0;
                        while(!Directory.Exists(strSaveToFolderPath))
                        {
                            intWaitCounter++;
                            if (intWaitCounter > 999)
                            {
                                break;
                            }
                            else if(intWaitCounter % 3 ==0)
                            {
                                frmMainOBJ.lstStatus.Refresh();
                                frmMainOBJ.pnllstStatus.Refresh();
                                frmMainOBJ.btnCloseStatus.Refresh();
                                Form.ActiveForm?.Refresh();
                            }
                            Application.DoEvents();
                        }
                    }

                    // "Created" is logged whether the folder was just made or already existed.
                    if(Directory.Exists(strSaveToFolderPath))
                    {
                        LogWriter.WriteListLogEntry(strSaveToFolderPath + " Created");
                        LogWriter.WriteTxtLogEntry(strSaveToFolderPath + " Created");
                        // Files are copied to strSaveToFolderPath + "\" + name. A source file that
                        // cannot be read throws and stops the remaining copies.
                        foreach (FileInfo f in TempFileList)
                        {
                            // An existing target file is overwritten, so the remaining files are
                            // still copied.
                            f.CopyTo(strSaveToFolderPath + "\\" + f.Name, true);
                        }
                        TempFileList = null;
                    }
                    else
                    {
                        // The collected files are not copied when the folder still does not exist
                        // after the wait.
                        LogWriter.WriteListLogEntry("Error Creating " + strSaveToFolderPath);
                        LogWriter.WriteTxtLogEntry("Error Creating " + strSaveToFolderPath);
                        LogWriter.WriteEventLogEntry("GetLogFiles - Error Creating " + strSaveToFolderPath);
                    }
                }
                else
                {
                    // A missing source folder is logged but is not treated as an error, so nothing
                    // reaches the catch.
                    LogWriter.WriteListLogEntry("Could Not Find Directory " + strGetFromFolderPath);
                    LogWriter.WriteTxtLogEntry("Could Not Find Directory " + strGetFromFolderPath);
                    LogWriter.WriteEventLogEntry("Could Not Find Directory " + strGetFromFolderPath);
                }

                frmMainOBJ = null;
            }
            catch (Exception ex)
            {
                LogWriter.WriteListLogEntry("Error Getting Log Files - GetLogFiles", true, ex);
                LogWriter.WriteTxtLogEntry("Error Getting Log Files - GetLogFiles", true, ex);
                LogWriter.WriteEventLogEntry("Error Getting Log Files - GetLogFiles", true, false, ex);
            }
            finally
            {
                frmMainOBJ = null;
            }
        }
    }
}
