/*
 * Adds a Parent extension to Process that finds the creating process through the Process
 * performance counters. It first finds the counter instance name of the process, then reads that
 * instance's Creating Process ID counter and returns the process with that ID.
 */
using System.Diagnostics;


namespace RalbeTia.Models
{
    internal static class ProcessExtensions
    {
        private static string FindIndexedProcessName(int pid)
        {
            var processName = Process.GetProcessById(pid).ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            string processIndexdName = null;

            // Instances of same-named processes are called name, name#1, name#2 and so on. Each is
            // tried until its ID Process counter equals the pid; if none matches, the last name
            // tried is returned.
            for (var index = 0; index < processesByName.Length; index++)
            {
                processIndexdName = index == 0 ? processName : processName + "#" + index;
                using (var processId = new PerformanceCounter("Process", "ID Process", processIndexdName))
                {
                    if ((int)processId.NextValue() == pid)
                    {
                        break;
                    }
                }
            }

            return processIndexdName;
            
        } // End FindIndexedProcessName

        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            using (var parentID = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName))
            {
                PerformanceCounter.CloseSharedResources();
                return Process.GetProcessById((int)parentID.NextValue());
            }
            
        } // End FindPidFromIndexedProcessName

        public static Process Parent(this Process process)
        {
            return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));
        
        } // End Parent

    } // End ProcessExtensions


} // End RalbeTia.Models
