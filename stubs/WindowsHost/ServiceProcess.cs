// Stand-in for Windows' service manager (System.ServiceProcess.ServiceController), which Mono
// does not implement. It lists the Win32 services that the registry holds under
// HKLM\SYSTEM\CurrentControlSet\Services, as Windows keeps them; a service is Running while a
// process runs its ImagePath's program, and Stopped otherwise.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController
    {
        public string ServiceName { get; private set; }
        public string DisplayName { get; private set; }
        public ServiceControllerStatus Status { get; private set; }
        internal string ObjectName { get; private set; }

        public static ServiceController[] GetServices()
        {
            var services = new List<ServiceController>();
            var running = RunningProgramNames();
            using (RegistryKey root = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services"))
            {
                if (root == null)
                    return services.ToArray();
                foreach (string name in root.GetSubKeyNames())
                {
                    using (RegistryKey key = root.OpenSubKey(name))
                    {
                        // Only Win32 services (own or shared process); drivers are not listed.
                        if ((Convert.ToInt32(key.GetValue("Type", 0)) & 0x30) == 0)
                            continue;
                        string program = ProgramName(Convert.ToString(key.GetValue("ImagePath", "")));
                        services.Add(new ServiceController
                        {
                            ServiceName = name,
                            DisplayName = Convert.ToString(key.GetValue("DisplayName", name)),
                            ObjectName = Convert.ToString(key.GetValue("ObjectName", "LocalSystem")),
                            Status = program != "" && running.Contains(program) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped
                        });
                    }
                }
            }
            return services.ToArray();
        }

        /// <summary>
        /// The program's file name without folder and extension, lower case, from an ImagePath
        /// such as "c:\dir\prog.exe -arg" or "\"c:\dir with space\prog.exe\"".
        /// </summary>
        private static string ProgramName(string imagePath)
        {
            string path = imagePath.Trim().TrimStart('"');
            int end = path.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            if (end != -1)
                path = path.Substring(0, end);
            return path.Split('\\', '/').Last().Trim('"').ToLowerInvariant();
        }

        /// <summary>
        /// The names of every program and script that running processes were started with.
        /// </summary>
        private static HashSet<string> RunningProgramNames()
        {
            var names = new HashSet<string>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    foreach (string arg in File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0'))
                        names.Add(Path.GetFileNameWithoutExtension(arg.Split('\\', '/').Last()).ToLowerInvariant());
                }
                catch (Exception)
                {
                    // Not a process folder, or the process has ended.
                }
            }
            return names;
        }
    }
}
