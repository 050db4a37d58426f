using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Forms;
using BRARANIX.LabCalc.Calculation.Tracker.TCPServer;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    /// <summary>
    /// The settings in use and, while shown, the clients connected to TrackerServer (refreshed
    /// every second).
    /// </summary>
    public class HealthMonitorView : SettingsView
    {
        private readonly DataGridView clientsGrid;
        private readonly Timer refreshTimer = new Timer { Interval = 1000 };

        public HealthMonitorView()
        {
            Width = 900;
            Height = 400;
            // The settings list keeps a fixed strip at the top, and the client grid fills the
            // rest.
            settingsList.Dock = DockStyle.Top;
            settingsList.Height = 120;
            clientsGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            // One column per ClientModel property, headed by its Display name if it has one, else
            // by the property name.
            foreach (var property in typeof(ClientModel).GetProperties())
            {
                var display = (DisplayAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayAttribute));
                clientsGrid.Columns.Add(property.Name, display?.Name ?? property.Name);
            }
            Controls.Add(clientsGrid);
            // Docking follows reverse z-order, so bringing the Fill grid to the front makes it
            // take only the space left below the list.
            clientsGrid.BringToFront();
            refreshTimer.Tick += (sender, e) => RefreshClients();
            // Refreshes once on each show or hide, and lets the timer tick only while the view is
            // visible.
            VisibleChanged += (sender, e) => { RefreshClients(); refreshTimer.Enabled = Visible; };
        }

        public ServerClass TrackerServer { get; set; }

        private void RefreshClients()
        {
            // Cleared before the null check, so with no server the grid stays empty.
            clientsGrid.Rows.Clear();
            if (TrackerServer == null)
            {
                return;
            }
            foreach (string[] client in TrackerServer.ActiveClients)
            {
                var model = new ClientModel(client);
                // Values are taken in the same GetProperties order that built the columns, so each
                // value lands under its own header.
                clientsGrid.Rows.Add(typeof(ClientModel).GetProperties().Select(p => p.GetValue(model)).ToArray());
            }
        }
    }
}
