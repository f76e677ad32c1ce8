// Stand-in for System.Diagnostics.Eventing.Reader (the Windows event log reader), absent from
// Mono. EventLogSession.ExportLogAndMessages reads the named log from Mono's local event log
// store (MONO_EVENTLOG_TYPE=local:DIR), keeps the entries whose age fits the query's
// timediff(@SystemTime) milliseconds, writes them to the target file in a plain readable form and
// creates the LocaleMetaData folder beside it, as Windows does. A log that does not exist fails
// as it does on Windows.
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Diagnostics.Eventing.Reader
{
    public enum PathType
    {
        LogName = 1,
        FilePath = 2
    }

    public class EventLogException : Exception
    {
        public EventLogException(string message) : base(message) { }
    }

    public class EventLogNotFoundException : EventLogException
    {
        public EventLogNotFoundException(string message) : base(message) { }
    }

    public class EventLogInvalidDataException : EventLogException
    {
        public EventLogInvalidDataException(string message) : base(message) { }
    }

    public class EventLogSession : IDisposable
    {
        public void ExportLogAndMessages(string path, PathType pathType, string query, string targetFilePath, bool tolerateQueryErrors, CultureInfo targetCultureInfo)
        {
            if (pathType != PathType.LogName || !EventLog.Exists(path))
                throw new EventLogNotFoundException("The specified channel could not be found.");
            if (File.Exists(targetFilePath))
                throw new EventLogException("The file exists.");

            Match limit = Regex.Match(query ?? "", @"timediff\(@SystemTime\)\s*(?:&lt;|<)=\s*(\d+)");
            double maxAge = limit.Success ? double.Parse(limit.Groups[1].Value) : double.MaxValue;
            var export = new StringBuilder();
            using (EventLog log = new EventLog(path))
            {
                foreach (EventLogEntry entry in log.Entries)
                {
                    if ((DateTime.Now - entry.TimeGenerated).TotalMilliseconds > maxAge)
                        continue;
                    export.AppendLine(string.Format(targetCultureInfo, "{0:G}\t{1}\t{2}\t{3}", entry.TimeGenerated, entry.EntryType, entry.Source, entry.InstanceId));
                    export.AppendLine(entry.Message.TrimEnd());
                    export.AppendLine();
                }
            }
            File.WriteAllText(targetFilePath, export.ToString());

            string metaData = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(targetFilePath)), "LocaleMetaData");
            Directory.CreateDirectory(metaData);
            File.WriteAllText(Path.Combine(metaData, Path.GetFileNameWithoutExtension(targetFilePath) + "_" + targetCultureInfo.LCID + ".MTA"), targetCultureInfo.Name);
        }

        public void Dispose()
        {
        }
    }
}
