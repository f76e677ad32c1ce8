// Stand-in for the IIS metabase as ADSI shows it (System.DirectoryServices.DirectoryEntry on
// "IIS://localhost/W3SVC..."), which Mono's LDAP-only DirectoryEntry rejects. It answers from this
// machine's IIS configuration, %windir%\System32\inetsrv\config\applicationHost.config: each site
// is an IIsWebServer child named by its id, with ServerComment, ServerState (started 2, stopped 4)
// and a ROOT child whose Path is the physical path; AppPools holds the application pools. A
// machine without that file has no IIS, and binding fails as ADSI does there.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace System.DirectoryServices
{
    public class PropertyValueCollection
    {
        internal PropertyValueCollection(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public class PropertyCollection
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                object value;
                values.TryGetValue(propertyName, out value);
                return new PropertyValueCollection(value);
            }
        }

        internal void Set(string propertyName, object value)
        {
            values[propertyName] = value;
        }
    }

    public class DirectoryEntries : ReadOnlyCollection<DirectoryEntry>
    {
        internal DirectoryEntries(List<DirectoryEntry> entries) : base(entries)
        {
        }
    }

    public class DirectoryEntry : IDisposable
    {
        private const string W3svcPath = "IIS://localhost/W3SVC";
        private readonly string path;
        private bool bound;
        private string name;
        private string schemaClassName;
        private readonly PropertyCollection properties = new PropertyCollection();
        private readonly List<DirectoryEntry> children = new List<DirectoryEntry>();

        public DirectoryEntry(string path)
        {
            this.path = path;
        }

        private DirectoryEntry(string name, string schemaClassName)
        {
            this.name = name;
            this.schemaClassName = schemaClassName;
            bound = true;
        }

        public string Name { get { Bind(); return name; } }

        public string SchemaClassName { get { Bind(); return schemaClassName; } }

        public PropertyCollection Properties { get { Bind(); return properties; } }

        public DirectoryEntries Children { get { Bind(); return new DirectoryEntries(children); } }

        public void Close()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Reads applicationHost.config on first use, as ADSI binds on first use.
        /// </summary>
        private void Bind()
        {
            if (bound)
                return;

            string configPath = Environment.GetEnvironmentVariable("windir") + @"\System32\inetsrv\config\applicationHost.config";
            XElement config;
            try
            {
                config = XElement.Load(configPath);
            }
            catch (Exception ex)
            {
                throw new COMException("Unknown error (0x80005000): " + ex.Message, unchecked((int)0x80005000));
            }

            DirectoryEntry appPools = new DirectoryEntry("AppPools", "IIsApplicationPools");
            foreach (XElement pool in config.Descendants("applicationPools").Elements("add"))
                appPools.children.Add(new DirectoryEntry((string)pool.Attribute("name"), "IIsApplicationPool"));

            string relative = path.StartsWith(W3svcPath, StringComparison.OrdinalIgnoreCase) ? path.Substring(W3svcPath.Length).Trim('/') : null;
            // Only the W3SVC root and AppPools bind here, whereas ADSI also binds deeper paths
            // such as a site's own path.
            if (relative == null || (relative != "" && !string.Equals(relative, "AppPools", StringComparison.OrdinalIgnoreCase)))
                throw new COMException("The system cannot find the path specified.", unchecked((int)0x80070003));

            if (relative != "")
            {
                name = appPools.name;
                schemaClassName = appPools.schemaClassName;
                children.AddRange(appPools.children);
            }
            else
            {
                name = "W3SVC";
                schemaClassName = "IIsWebService";
                children.Add(appPools);
                foreach (XElement site in config.Descendants("sites").Elements("site"))
                {
                    DirectoryEntry server = new DirectoryEntry((string)site.Attribute("id"), "IIsWebServer");
                    server.properties.Set("ServerComment", (string)site.Attribute("name"));
                    // This comes from serverAutoStart, so it gives the start setting, while ADSI
                    // reports the site's current state.
                    server.properties.Set("ServerState", (string)site.Attribute("serverAutoStart") == "false" ? 4 : 2);
                    XElement rootDir = site.Elements("application").Where(app => (string)app.Attribute("path") == "/")
                        .Elements("virtualDirectory").FirstOrDefault(dir => (string)dir.Attribute("path") == "/");
                    if (rootDir != null)
                    {
                        DirectoryEntry root = new DirectoryEntry("ROOT", "IIsWebVirtualDir");
                        root.properties.Set("Path", (string)rootDir.Attribute("physicalPath"));
                        server.children.Add(root);
                    }
                    children.Add(server);
                }
            }
            bound = true;
        }
    }
}
