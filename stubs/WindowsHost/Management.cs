// Stand-in for WMI (System.Management), which Mono does not implement. It answers the two classes
// the collector queries: Win32_Service (name and start account) from the services the
// registry holds, and Win32_PerfFormattedData_PerfOS_Processor (busy percentage per core and
// _Total) measured from /proc/stat. Any other class fails as an invalid class does.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class SelectQuery
    {
        public SelectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!properties.TryGetValue(propertyName, out value))
                    throw new ManagementException("Not found");
                return value;
            }
        }
    }

    public class ManagementObjectCollection : ReadOnlyCollection<ManagementObject>
    {
        internal ManagementObjectCollection(List<ManagementObject> objects) : base(objects)
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        /// <summary>
        /// This accepts only a column list, a class and at most one quoted comparison with =, != or
        /// &lt;&gt;, whereas WMI also accepts AND, OR and LIKE.
        /// </summary>
        private static readonly Regex Wql = new Regex(@"^\s*select\s+(?<cols>.+?)\s+from\s+(?<class>\w+)(\s+where\s+(?<prop>\w+)\s*(?<op>=|!=|<>)\s*'(?<value>(?:[^'\\]|\\.)*)')?\s*$", RegexOptions.IgnoreCase);
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectSearcher(SelectQuery query) : this(query.QueryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            Match match = Wql.Match(query);
            if (!match.Success)
                throw new ManagementException("Invalid query");

            List<Dictionary<string, object>> rows;
            switch (match.Groups["class"].Value.ToLowerInvariant())
            {
                case "win32_service":
                    rows = ServiceRows();
                    break;
                case "win32_perfformatteddata_perfos_processor":
                    rows = ProcessorRows();
                    break;
                default:
                    throw new ManagementException("Invalid class");
            }

            if (match.Groups["prop"].Success)
            {
                string prop = match.Groups["prop"].Value;
                string value = Regex.Replace(match.Groups["value"].Value, @"\\(.)", "$1");
                bool equal = match.Groups["op"].Value == "=";
                rows = rows.Where(row => row.ContainsKey(prop) && string.Equals(Convert.ToString(row[prop]), value, StringComparison.OrdinalIgnoreCase) == equal).ToList();
            }

            string cols = match.Groups["cols"].Value.Trim();
            if (cols != "*")
            {
                string[] wanted = cols.Split(',').Select(col => col.Trim()).ToArray();
                rows = rows.Select(row => row.Where(pair => wanted.Contains(pair.Key, StringComparer.OrdinalIgnoreCase))
                    .ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.OrdinalIgnoreCase)).ToList();
            }

            return new ManagementObjectCollection(rows.Select(row => new ManagementObject(row)).ToList());
        }

        private static List<Dictionary<string, object>> ServiceRows()
        {
            return ServiceController.GetServices().Select(service => new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                { "Name", service.ServiceName },
                { "StartName", service.ObjectName }
            }).ToList();
        }

        /// <summary>
        /// Two readings of /proc/stat a quarter second apart; a core's busy share is the part of
        /// that interval not spent idle or waiting for I/O.
        /// </summary>
        private static List<Dictionary<string, object>> ProcessorRows()
        {
            Dictionary<string, ulong[]> first = ReadCpuTimes();
            Thread.Sleep(250);
            Dictionary<string, ulong[]> second = ReadCpuTimes();

            var rows = new List<Dictionary<string, object>>();
            foreach (var cpu in second)
            {
                ulong total = cpu.Value[0] - first[cpu.Key][0];
                ulong idle = cpu.Value[1] - first[cpu.Key][1];
                ulong busy = total == 0 ? 0 : (ulong)Math.Round(100.0 * (total - idle) / total);
                rows.Add(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    { "Name", cpu.Key == "cpu" ? "_Total" : cpu.Key.Substring(3) },
                    { "PercentProcessorTime", busy }
                });
            }
            return rows;
        }

        private static Dictionary<string, ulong[]> ReadCpuTimes()
        {
            var times = new Dictionary<string, ulong[]>();
            foreach (string line in File.ReadAllLines("/proc/stat").Where(l => l.StartsWith("cpu")))
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                ulong[] values = parts.Skip(1).Take(8).Select(ulong.Parse).ToArray();
                times[parts[0]] = new[] { (ulong)values.Sum(v => (decimal)v), values[3] + values[4] };
            }
            return times;
        }

        public void Dispose()
        {
        }
    }
}
