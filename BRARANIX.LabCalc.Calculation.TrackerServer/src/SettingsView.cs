using System.Collections.Generic;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    /// <summary>
    /// A window listing settings by name.
    /// </summary>
    public interface ISettingsView
    {
        void SetHeader(string header);
        void SetSettings(IDictionary<string, string> settings);
        void ShowView();
    }

    /// <summary>
    /// Shows the settings as a two-column list in a dialog.
    /// </summary>
    public class SettingsView : Form, ISettingsView
    {
        protected readonly ListView settingsList;

        public SettingsView()
        {
            Width = 480;
            Height = 300;
            StartPosition = FormStartPosition.CenterScreen;
            // The Details view is what makes the two columns below appear. FullRowSelect
            // highlights name and value together.
            settingsList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            settingsList.Columns.Add("Name", 200);
            settingsList.Columns.Add("Value", 250);
            Controls.Add(settingsList);
            var closeButton = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            // Added after the filled list so the layout docks the button first and the list fills
            // only the space above it.
            Controls.Add(closeButton);
            // Escape now closes the dialog, and the button's DialogResult ends ShowDialog when
            // clicked.
            CancelButton = closeButton;
        }

        public void SetHeader(string header)
        {
            Text = header;
        }

        public void SetSettings(IDictionary<string, string> settings)
        {
            // Clearing first makes each call replace the list, so repeated calls add no
            // duplicates.
            settingsList.Items.Clear();
            foreach (var setting in settings)
            {
                settingsList.Items.Add(new ListViewItem(new[] { setting.Key, setting.Value }));
            }
        }

        public void ShowView()
        {
            // Modal: blocks the caller until the dialog is closed.
            ShowDialog();
        }
    }
}
