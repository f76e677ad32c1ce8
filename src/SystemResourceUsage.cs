/*
 * Reports processor and memory usage as display strings. Per-core and average CPU load come from
 * WMI, and physical memory figures come from the Visual Basic ComputerInfo class and are scaled by
 * ConvertBytes. The two string-list properties combine these into labelled lines and build a fresh
 * list on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using RalbeTia.Models;
using Microsoft.VisualBasic.Devices;

namespace RalbeTia.Models
{
    public struct CPUCores
    {
        public string CoreNo { get; set; }
        public string CoreUsage { get; set; }
    }

    internal static class SystemResourceUsage
    {
        /// <summary>
        /// One ComputerInfo instance is created with the class and shared by all memory properties.
        /// </summary>
        private static ComputerInfo memUsage = new ComputerInfo();
        private static ulong ulGBConvertor = 1073741824;
        private static ulong ulMBConvertor = 1048576;
        private static ulong ulKBConvertor = 1024;

        /// <summary>
        /// Each read runs the WMI query, and every instance except _Total gives one entry. A
        /// failure yields a single entry with empty strings rather than an empty list.
        /// </summary>
        public static List<CPUCores> GetCPUCoresUsage
        {
            get
            {
                List<CPUCores> CPUUsageInfo;

                try
                {
                    using (var searcher = new ManagementObjectSearcher("select * from Win32_PerfFormattedData_PerfOS_Processor WHERE Name!='_Total'"))
                    {
                        CPUUsageInfo = (from mo in searcher.Get().Cast<ManagementObject>()
                                        select new CPUCores
                                        {
                                            CoreNo = Convert.ToString(mo["Name"]),
                                            CoreUsage = Convert.ToString(mo["PercentProcessorTime"]) + "%"
                                        }).ToList();

                        return CPUUsageInfo;
                    }
                }
                catch (Exception exErrorMessage)
                {
                    LogWriter.WriteTxtLogEntry("Error Getting CPU Core Usage - GetCPUCoresUsage", true, exErrorMessage);
                    LogWriter.WriteEventLogEntry("Error Getting CPU Core Usage - GetCPUCoresUsage", true, false, exErrorMessage);

                    CPUUsageInfo = new List<CPUCores>() { new CPUCores { CoreNo = "", CoreUsage = "" } };

                    return CPUUsageInfo;
                }
            }

        } // End GetCPUCoresUsage

        public static string GetCPUTotalUsage
        {
            get
            {
                try
                {

                    using (var searcher = new ManagementObjectSearcher("select * from Win32_PerfFormattedData_PerfOS_Processor WHERE Name!='_Total'"))
                    {
                        var usage = (from mo in searcher.Get().Cast<ManagementObject>()
                                     select (new { Usage = Convert.ToDecimal(mo["PercentProcessorTime"]) })).ToList();


                        // Averages the per-core loads and rounds up: loads 10, 15 and 20 give 45 /
                        // 3 = 15%, and loads 10 and 15 give 12.5, shown as 13%. With no rows, the
                        // decimal division by zero throws and the catch returns an empty string.
                        int results = Convert.ToInt32(Math.Ceiling(usage.Sum(c => c.Usage) / usage.Count()));

                        return results.ToString() + "%";
                    }

                }
                catch (Exception exErrorMessage)
                {
                    LogWriter.WriteTxtLogEntry("Error Getting CPU Total Usage - GetCPUTotalUsage", true, exErrorMessage);
                    LogWriter.WriteEventLogEntry("Error Getting CPU Total Usage - GetCPUTotalUsage", true, false, exErrorMessage);

                    return "";
                }

            }

        } // End GetCPUTotalUsage

        public static string GetMemoryUsed
        {
            get
            {
                // Used memory is total minus available: 8 GiB total and 2 GiB available give 6
                // GiB, which ConvertBytes shows as 6.0GB.
                return ConvertBytes(memUsage.TotalPhysicalMemory - memUsage.AvailablePhysicalMemory);
            }

        } // End GetMemoryUsed

        public static string GetMemoryUsedPercent
        {
            get
            {
                // The same difference as a whole percentage of the total, so 6 GiB used of 8 GiB
                // gives 75%.
                return string.Format("{0:0}", ((Convert.ToDecimal(memUsage.TotalPhysicalMemory - memUsage.AvailablePhysicalMemory) / memUsage.TotalPhysicalMemory) * 100)) + "%";
            }

        } // End GetMemoryUsedPercent

        public static string GetAvailablePhysicalMemory
        {
            get
            {
                // ConvertBytes already returns a string, so the {0:0} format leaves it unchanged.
                return string.Format("{0:0}", ConvertBytes(memUsage.AvailablePhysicalMemory));
            }

        } // End GetAvailablePhysicalMemory

        public static string GetTotalPhysicalMemory
        {
            get
            {
                return string.Format("{0:0}", ConvertBytes(memUsage.TotalPhysicalMemory));
            }

        } // End GetTotalPhysicalMemory

        private static List<string> _strCPUCoreUsageInfo;
        public static List<string> strCPUCoreUsageInfo
        {
            get
            {
                // The backing list is replaced on every read, with one line per core, such as
                // CoreNo: 0 = 12%.
                _strCPUCoreUsageInfo = new List<string>();
                GetCPUCoresUsage.ForEach(delegate(CPUCores CPUInfo) { _strCPUCoreUsageInfo.Add("CoreNo: " + CPUInfo.CoreNo + " = " + CPUInfo.CoreUsage); });

                return _strCPUCoreUsageInfo;
            }

        }

        private static List<string> _strMemoryUsageInfo;
        public static List<string> strMemoryUsageInfo
        {
            get
            {
                _strMemoryUsageInfo = new List<string>();
                _strMemoryUsageInfo.Add("Total Physical Memory: " + GetTotalPhysicalMemory);
                _strMemoryUsageInfo.Add("Available Physical Memory: " + GetAvailablePhysicalMemory);
                _strMemoryUsageInfo.Add("Physical Memory Used: " + GetMemoryUsed);
                _strMemoryUsageInfo.Add("Physical Memory Used %: " + GetMemoryUsedPercent);

                return _strMemoryUsageInfo;
            }
        }
        
        /// <summary>
        /// Picks exactly one unit by range, using decimal thresholds but binary divisors. For
        /// example, 1,024,000,000 bytes gives 0.95, shown as 1.0GB; 1,500,000,000 gives 1.4GB;
        /// 1,024,000 gives 0.98, shown as 1mb; 2,048 gives 2kb; and 512 gives 512bytes.
        /// </summary>
        public static string ConvertBytes(ulong btBytes)
        {
            string value = "";

            // 1,024,000,000 is about 1GB
            if (btBytes >= 1024000000)
            {
                value = string.Format("{0:0.0}", Convert.ToDecimal(btBytes) / ulGBConvertor) + "GB";
            }

            // 1,024,000 is about 1MB
            if (btBytes < 1024000000 && btBytes >= 1024000)
            {
                value = string.Format("{0:0}", Convert.ToDecimal(btBytes) / ulMBConvertor) + "mb";
            }

            // 1,024 is 1KB
            if (btBytes < 1024000 && btBytes >= ulKBConvertor)
            {
                value = string.Format("{0:0}", Convert.ToDecimal(btBytes) / ulKBConvertor) + "kb";
            }

            if (btBytes < ulKBConvertor)
            {
                value = string.Format("{0:0}", btBytes) + "bytes";
            }

            return value;
        } //End ConvertBytes

    } // End SystemResourceUsage

} // End RalbeTia.Models
