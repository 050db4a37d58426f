namespace LabCalc.Tests.Tracker
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Calculation.Tracker;
    using BRARANIX.LabCalc.Calculation.Tracker.ServerUI;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Client = BRARANIX.LabCalc.Calculation.Tracker.TCPClient;

    /// <summary>030: the tracker server program (deployed exe) and its views under the MainController.</summary>
    [TestClass]
    public class TrackerServerProgramTests
    {
        /// <summary>
        /// The deployment root sits two levels above the test binaries.
        /// </summary>
        private static readonly string Deploy = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        private static readonly string Exe = Path.Combine(Deploy, "Binary", "CalculationTrackerServer", "BRARANIX.LabCalc.Calculation.TrackerServer.exe");

        [TestMethod]
        public void Preset_StoresCheckedOptions()
        {
            string ini = Path.Combine(Deploy, "Data", "NoInstance", "Configuration", "CalculationTrackerServer", "BRARANIX.LabCalc.Calculation.TrackerServerConfig.ini");
            // The old contents are written back afterwards. If no file existed before, the one
            // written by the test is kept.
            string kept = File.Exists(ini) ? File.ReadAllText(ini) : null;
            try
            {
                Assert.AreEqual(0, Run("-preset -l 2 -port 49321").ExitCode);
                string text = File.ReadAllText(ini);
                StringAssert.Contains(text, "LogLevel=2");
                StringAssert.Contains(text, "Port=49321");
                // A rejected preset must leave the stored values alone, as checked two lines
                // below.
                Assert.AreNotEqual(0, Run("-preset -l abc").ExitCode, "-l must be an integer");
                // Exit code 5 is NoSettingToRestore.
                Assert.AreEqual(5, Run("-preset -x 1").ExitCode, "NoSettingToRestore");
                StringAssert.Contains(File.ReadAllText(ini), "LogLevel=2");
            }
            finally
            {
                if (kept != null) File.WriteAllText(ini, kept);
            }
        }

        [TestMethod]
        public void Server_ListensOnLoopback_RefusesWithoutLicence_OneInstanceAtATime()
        {
            int port = TrackerClientTests.FreePort();
            Process server = Start("-l 0 -port " + port + " -silent");
            try
            {
                WaitListening(port, server);
                var client = new Client.ClientClass(ApplicationType.CalculatorGeneric, "Calculator", "S1", "NoInstance", "T1", Client.Messages.TrackerFileLogLevel.All);
                Assert.AreEqual(Client.Messages.TransactionErrorCode.ConnectionRequest_HandlerNotAvailable, client.Connect("127.0.0.1", (ushort)port, 5000, out string error));
                StringAssert.Contains(error, "3201");
                client.Close();
                // CalculationTrackerTwoInstancesCannotRun (-56) as a process exit code.
                Assert.AreEqual(200, Run("-l 0 -port " + TrackerClientTests.FreePort() + " -silent").ExitCode);
            }
            finally
            {
                // Kills the server only if it is still running, since it may already have exited.
                if (!server.HasExited) server.Kill();
            }
        }

        [TestMethod]
        public void Views_ShowAndShutDownConfirms()
        {
            TrackerFileTests.InitCore();
            int port = TrackerClientTests.FreePort();
            var current = new Dictionary<string, string> { { "LogLevel", "0" }, { "Port", port.ToString() } };
            var main = new MainView();
            var controller = new MainController(new Dictionary<string, string>(current), current, main, new SettingsView(), new HealthMonitorView(), new HelpView(), new AboutView(), new ConfirmationView());
            var shown = new List<string>();
            string[] steps = { "Health monitor", "Settings", "Help", "About", "Shut down" };
            int step = 0, clients = -1;
            Task<Client.Messages.TransactionErrorCode> connect = null;
            // A Forms timer ticks on the UI thread inside controller.Run's message loop, so it can
            // reach the modal dialogs.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // Looks only at visible modal dialogs from the server UI assembly.
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.GetType().Assembly == typeof(HealthMonitorView).Assembly);
                if (modal != null)
                {
                    if (modal is HealthMonitorView) clients = Find<DataGridView>(modal).Single().Rows.Count;
                    shown.Add(modal.Text);
                    // Yes closes each dialog. For the shut-down confirmation it also ends Run.
                    modal.DialogResult = DialogResult.Yes;
                }
                else if (connect == null)
                {
                    var client = new Client.ClientClass(ApplicationType.ImporterDAT, "Importer", "S1", "NoInstance", "T1", Client.Messages.TrackerFileLogLevel.All);
                    // Connects on the thread pool so the UI thread keeps pumping while the server
                    // accepts the client.
                    connect = Task.Run(() => client.Connect("127.0.0.1", (ushort)port, 5000, out string error));
                }
                else if (connect.IsCompleted && step < steps.Length)
                {
                    string text = steps[step++];
                    Button button = Find<Button>(main).Single(b => b.Text == text);
                    // BeginInvoke lets the tick return before the click opens a modal dialog,
                    // which would otherwise block the handler.
                    main.BeginInvoke(new Action(button.PerformClick));
                }
            };
            timer.Start();
            // Blocks until the main view closes after the shut-down confirmation.
            controller.Run();
            timer.Stop();

            Assert.AreEqual(5, shown.Count, string.Join(" | ", shown));
            Assert.AreEqual(1, clients, "the health monitor lists the connected client");
            StringAssert.Contains(shown[0], "Calculation Tracker Server");
            Assert.AreEqual("About", shown[3]);
            Assert.IsTrue(main.IsDisposed || !main.Visible, "the main view is closed after Yes");
            // A refused connection shows the listener is gone.
            Assert.ThrowsExactly<SocketException>(() => new TcpClient("127.0.0.1", port), "the server is stopped");
        }

        private static IEnumerable<T> Find<T>(Control c)
        {
            // Searches the whole control tree depth first, not just the direct children.
            return c.Controls.Cast<Control>().SelectMany(x => (x is T t ? new[] { t } : new T[0]).Concat(Find<T>(x)));
        }

        private static Process Start(string args)
        {
            return Process.Start(new ProcessStartInfo("mono", "\"" + Exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        }

        private static Process Run(string args)
        {
            Process p = Start(args);
            // Gives the exe up to 120 s to exit.
            Assert.IsTrue(p.WaitForExit(120000), "exits: " + args);
            return p;
        }

        private static void WaitListening(int port, Process server)
        {
            // Polls every 200 ms for up to 60 s, and stops early if the process has already
            // exited.
            for (DateTime end = DateTime.Now.AddSeconds(60); ; Thread.Sleep(200))
            {
                Assert.IsFalse(server.HasExited, "the server exited");
                Assert.IsTrue(DateTime.Now < end, "the server did not listen in 60 s");
                try { using (new TcpClient("127.0.0.1", port)) return; } catch (SocketException) { }
            }
        }
    }
}
