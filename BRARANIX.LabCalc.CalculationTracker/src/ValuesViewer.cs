using System.Collections.Generic;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Window listing the dumped values of a channel, one row per value index. One instance lives
    /// in Manager; closing the window only hides it.
    /// </summary>
    public class ValuesViewer : Form
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public ValuesViewer()
        {
            grid.Columns.Add("number", Strings.ValuesViewer_ColumnNumber);
            grid.Columns.Add("value", Strings.ValuesViewer_ColumnValue);
            Controls.Add(grid);
            Text = string.Format(Strings.ValuesViewerTitle, string.Empty);
            Size = new System.Drawing.Size(360, 480);
        }

        /// <summary>
        /// Shows the values under the given title, numbered from 0.
        /// </summary>
        public void FillGrid(string title, List<string> values)
        {
            Text = string.Format(Strings.ValuesViewerTitle, title);
            grid.Rows.Clear();
            for (int i = 0; i < values.Count; i++)
            {
                grid.Rows.Add(i, values[i]);
            }
        }

        /// <summary>
        /// Hides the window, and disposes it only when asked to.
        /// </summary>
        public void CloseForm(bool dispose)
        {
            Hide();
            if (dispose)
            {
                Dispose();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }

            base.OnFormClosing(e);
        }
    }
}
