/*
 * Hosts the tracker server's desktop session. The constructor creates the server and wires the
 * given views to handlers. Run starts the server on the configured port, subscribes to its events
 * and blocks in the Windows Forms message loop. Menu events on the main view open the monitor,
 * settings, help and about views, and the shutdown handler stops the server and ends the loop,
 * which lets Run return. Each connecting client is handed to a new TrackerClientWriter, built
 * under a lock shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRARANIX.LabCalc.Calculation.Tracker.TCPServer;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    public sealed class MainController
    {
        /// <summary>
        /// Used when the "Port" setting is missing, is not a number, or is zero.
        /// </summary>
        public const int DefaultPort = 49002;
        /// <summary>
        /// Passed to the server's Start as its client limit.
        /// </summary>
        public const int MaxClients = 10;
        public MainController(IDictionary<string, string> configSettings,
            IDictionary<string, string> currentSettings,
            IMainView mainView,
            ISettingsView configSettingsView,
            ISettingsView currentSettingsView,
            IHelpView helpView,
            IAboutView aboutView,
            IConfirmationView shutDownConfirmationView)
        {
            this.configSettings = configSettings;
            this.currentSettings = currentSettings;
            // Created before Initialize, because the monitor view receives this same server
            // reference there.
            trackerServer = new ServerClass();

            Initialize(mainView, configSettingsView, currentSettingsView, helpView, aboutView, shutDownConfirmationView);
        }

        /// <summary>
        /// Blocks until Application.Exit is called, normally by ShutDownHandler.
        /// </summary>
        public void Run()
        {
            string s = string.Empty;
            // TryGetValue leaves s null when the key is absent, and TryParse of null fails and
            // sets port to 0. Example: "Port"="abc" gives 0, then 49002.
            currentSettings.TryGetValue("Port", out s);
            int port = 0;
            int.TryParse(s, out port);
            if (port == 0)
            {
                port = DefaultPort;
            }

            // A non-empty string signals a start failure; it is only logged, and the UI still
            // opens.
            string errorString = trackerServer.Start(port, MaxClients);
            if (!string.IsNullOrEmpty(errorString))
            {
                Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Error,
                    LogLevel.Debug,
                    errorString);
            }

            trackerServer.ClientConnected += TrackerServer_ClientConnected;
            trackerServer.Log += OnServerLog;

            mainView.ShowView();
            try
            {
                // Runs the message loop with no main form, so closing a window does not end it;
                // only Application.Exit does. Exceptions escaping the loop are logged and Run then
                // returns.
                Application.Run();
            }
            catch (Exception e)
            {
                Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Error,
                    LogLevel.Debug,
                    e.Message);
            }
        }

        private static void OnServerLog(object sender, LogEventArgs e)
        {
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info,
                LogLevel.Debug,
                string.Format("Source: {0}  MsgType: {1} InstanceId: {2} Message: {3}", e.Source.ToString(), e.Type.ToString(), e.InstanceId, e.Mesage));
        }

        /// <summary>
        /// The static lock serializes writer construction across all controller instances. A
        /// failure is logged with the client's identifying fields and is not passed back to the
        /// server.
        /// </summary>
        private void TrackerServer_ClientConnected(object sender, ClientConnectedEventArgs e)
        {
            try
            {
                lock (criticalSection)
                {
                    TrackerClientWriter w = new TrackerClientWriter(e);
                }
            }
            catch (Exception ex)
            {
                string s = "Failed to create a TrackerClientWriter with parameters ApplicationType = "
                    + e.Client.ApplicationType + ", InstanceName = " + e.Client.InstanceName + ", TestName= "
                    + e.Client.TestName + ", Ssid" + e.Client.Ssid + " due to the error: " + ex.ToString();
                Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Error,
                    LogLevel.Debug,
                    s);
            }
        }

        /// <summary>
        /// The third view parameter is treated as the health monitor and must be a
        /// HealthMonitorView, since its header, settings and server reference are set through that
        /// type.
        /// </summary>
        private void Initialize(
            IMainView mainView,
            ISettingsView configSettingsView,
            ISettingsView clientsMonitorView,
            IHelpView helpView,
            IAboutView aboutView,
            IConfirmationView shutDownConfirmationView)
        {
            this.mainView = mainView;
            this.mainView.ShowClientsMonitor += ShowClientsMonitorHandler;
            this.mainView.ShowConfigSettings += ShowConfigSettingsHandler;
            this.mainView.ShowHelp += ShowHelpHandler;
            this.mainView.ShowAbout += ShowAboutHandler;
            this.mainView.ShutDown += ShutDownHandler;

            this.clientsMonitorView = clientsMonitorView as HealthMonitorView;
            this.clientsMonitorView.SetHeader(string.Format("{0} — {1}", Strings.CalculationTrackerServer_HealthMonitor, "Calculation Tracker Server"));
            // The monitor shows the effective settings, while the settings view below shows the
            // config settings.
            this.clientsMonitorView.SetSettings(currentSettings);
            this.clientsMonitorView.TrackerServer = trackerServer;

            this.configSettingsView = configSettingsView;
            this.configSettingsView.SetHeader(Strings.ConfigSettings);
            this.configSettingsView.SetSettings(configSettings);

            this.helpView = helpView;
            this.helpView.SetHeader(Strings.Help);
            this.helpView.SetContent(Strings.CalculationTrackerHelp);

            this.aboutView = aboutView;

            this.shutDownConfirmationView = shutDownConfirmationView;
            this.shutDownConfirmationView.SetHeader(Strings.Confirmation);
            this.shutDownConfirmationView.SetContent(Strings.TrackerServerShutDownConfirmation);
        }

        private void ShowClientsMonitorHandler()
        {
            clientsMonitorView.ShowView();
        }

        private void ShowConfigSettingsHandler()
        {
            configSettingsView.ShowView();
        }

        private void ShowHelpHandler()
        {
            helpView.ShowView();
        }

        private void ShowAboutHandler()
        {
            aboutView.ShowView();
        }

        /// <summary>
        /// Result is read right after ShowView, so the dialog's choice must be set when ShowView
        /// returns. Any answer other than Yes leaves the server running.
        /// </summary>
        private void ShutDownHandler()
        {
            shutDownConfirmationView.ShowView();
            if (shutDownConfirmationView.Result == DialogResult.Yes)
            {
                // The server is stopped before the window closes; a stop error is logged but does
                // not prevent the exit.
                string errorString = trackerServer.Stop();
                if (!string.IsNullOrEmpty(errorString))
                {
                    Core.Instance.Logger.WriteLogMessage(
                        LogMessageType.Error,
                        LogLevel.Debug,
                        errorString);
                }

                mainView.Close();

                // Ends the loop started in Run, so Run returns.
                Application.Exit();
            }
        }

        private readonly IDictionary<string, string> configSettings;
        private readonly IDictionary<string, string> currentSettings;

        private ServerClass trackerServer;
        private IMainView mainView;
        private ISettingsView configSettingsView;
        private HealthMonitorView clientsMonitorView;
        private IHelpView helpView;
        private IAboutView aboutView;
        private IConfirmationView shutDownConfirmationView;
        /// <summary>
        /// Static, so it is shared by every MainController.
        /// </summary>
        private static object criticalSection = new object();
    }
}
