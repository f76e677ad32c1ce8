using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Microsoft.Win32;
using RalbeTia;
using RalbeTia.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalbeTia.Tests
{
    /// <summary>
    /// Starts the program once, as Program.Main does, on its own UI thread (the splash can only be
    /// shown once a process), with the SQL Server and Solr stand-ins of the example machine, and
    /// the example machine's drive folder as working directory, as the start command does.
    /// </summary>
    public sealed class MainForm : IDisposable
    {
        public static readonly string Desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "..", "..", "..", ".."));
        internal frmRalbeTia Form { get; private set; }
        private readonly Thread uiThread;
        private Process sqlServer;
        private Process solr;

        public MainForm()
        {
            Environment.CurrentDirectory = Path.Combine(Root, "stubs", "machine", "drive");
            sqlServer = StartStandIn("sqlserver/sqlservr.py", 14330);
            solr = StartStandIn("solr/JallavikSolrAdminService.py", 7600);
            uiThread = new Thread(Program.Main);
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            // The start-up is over once the Shown handler has listed the services.
            Wait(() => (Form = Application.OpenForms.OfType<frmRalbeTia>().SingleOrDefault()) != null && Run(() => Form.lstvInstalledServices.Items.Count > 0));
        }

        public T Run<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public void Run(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// Runs an action that shows a message box, answers it with the given button and returns
        /// the box's text.
        /// </summary>
        public string RunAnswering(Action action, string button)
        {
            Form[] before = Run(() => Application.OpenForms.Cast<Form>().ToArray());
            IAsyncResult pending = Form.BeginInvoke(action);
            Form box = null;
            Wait(() => (box = Run(() => Application.OpenForms.Cast<Form>().Except(before).FirstOrDefault(f => f.Controls.OfType<Button>().Any(b => b.Text == button)))) != null);
            // Mono's message box paints its text itself, so the text is read from its fields.
            string text = Run(() => box.Text + " " + string.Join(" ", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box))));
            Run(() => box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick());
            Form.EndInvoke(pending);
            return text;
        }

        public void CmsMode()
        {
            Run(() => Form.rdbCollectJallavikLogs.PerformClick());
        }

        public void SolrMode()
        {
            Run(() => { Form.rdbCollectSolrLogs.Enabled = true; Form.rdbCollectSolrLogs.PerformClick(); });
        }

        /// <summary>
        /// Clicks a site in the IIS tree (after its root node, so the selection always changes).
        /// </summary>
        public void SelectSite(string name)
        {
            Run(() =>
            {
                TreeNode root = Form.tvIISSites.Nodes[0];
                Form.tvIISSites.SelectedNode = root;
                Form.tvIISSites.SelectedNode = root.Nodes.Cast<TreeNode>().Single(node => node.Name == name);
            });
        }

        /// <summary>
        /// The names and texts of the entries of the newest zip in the folder whose name starts
        /// with the prefix.
        /// </summary>
        public static Dictionary<string, string> NewestZip(string folder, string prefix)
        {
            string zip = new DirectoryInfo(folder).GetFiles(prefix + "*.zip").OrderBy(f => f.LastWriteTime).Last().FullName;
            using (ZipFile file = ZipFile.Read(zip))
                return file.Entries.Where(e => !e.IsDirectory).ToDictionary(e => e.FileName, e => new StreamReader(e.OpenReader()).ReadToEnd());
        }

        public void StopSolr()
        {
            solr.Kill();
            solr.WaitForExit();
        }

        public void StartSolr()
        {
            solr = StartStandIn("solr/JallavikSolrAdminService.py", 7600);
        }

        /// <summary>
        /// The text the program has logged to its current log file.
        /// </summary>
        public static string AppLog()
        {
            return File.ReadAllText(Path.Combine(GlobalVars.strAppLogPath.Replace('\\', '/'), GlobalVars.strLogFileName + ".log"));
        }

        /// <summary>
        /// Changes the example machine's registry (the run's copy) for one test; the returned
        /// action puts the value back.
        /// </summary>
        public static Action SetRegistryValue(string keyPath, string name, object value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath))
            {
                object old = key.GetValue(name);
                if (value == null) key.DeleteValue(name, false); else key.SetValue(name, value);
                return () => { using (RegistryKey back = Registry.LocalMachine.CreateSubKey(keyPath)) { if (old == null) back.DeleteValue(name, false); else back.SetValue(name, old); } };
            }
        }

        public static void Wait(Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        private static Process StartStandIn(string script, int port)
        {
            Process process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", script) + "\"") { UseShellExecute = false });
            Wait(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } });
            return process;
        }

        public void Dispose()
        {
            Run(() => Form.Close());
            uiThread.Join();
            foreach (Process process in new[] { sqlServer, solr }.Where(p => !p.HasExited))
                process.Kill();
        }
    }

    [CollectionDefinition("MainForm")]
    public class MainFormCollection : ICollectionFixture<MainForm>
    {
    }
}
