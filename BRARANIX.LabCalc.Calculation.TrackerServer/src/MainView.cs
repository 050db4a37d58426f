using System;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    /// <summary>
    /// The server's main window: the MainController listens to its commands.
    /// </summary>
    public interface IMainView
    {
        event Action ShowClientsMonitor;
        event Action ShowConfigSettings;
        event Action ShowHelp;
        event Action ShowAbout;
        event Action ShutDown;

        void ShowView();
        void Close();
    }

    /// <summary>
    /// One button per command; there is no close box, so the server ends only through ShutDown.
    /// </summary>
    public class MainView : Form, IMainView
    {
        public event Action ShowClientsMonitor;
        public event Action ShowConfigSettings;
        public event Action ShowHelp;
        public event Action ShowAbout;
        public event Action ShutDown;

        public MainView()
        {
            Text = "Calculation Tracker Server";
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            // The form grows and shrinks to fit the button panel, with no fixed size.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            // Each button raises its event only when a handler is attached. With no listener, a
            // click does nothing.
            panel.Controls.Add(CommandButton("Health monitor", () => ShowClientsMonitor?.Invoke()));
            panel.Controls.Add(CommandButton("Settings", () => ShowConfigSettings?.Invoke()));
            panel.Controls.Add(CommandButton("Help", () => ShowHelp?.Invoke()));
            panel.Controls.Add(CommandButton("About", () => ShowAbout?.Invoke()));
            panel.Controls.Add(CommandButton("Shut down", () => ShutDown?.Invoke()));
            Controls.Add(panel);
        }

        /// <summary>
        /// Modeless, unlike the other views: this returns at once and does not wait for the window
        /// to close.
        /// </summary>
        public void ShowView()
        {
            Show();
        }

        private static Button CommandButton(string text, Action command)
        {
            var button = new Button { Text = text, Width = 200 };
            button.Click += (sender, e) => command();
            return button;
        }
    }
}
