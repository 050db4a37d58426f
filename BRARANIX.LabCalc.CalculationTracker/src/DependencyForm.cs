using System.Collections.Generic;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Dialog listing the channels a condition depends on, under a label, with the condition's
    /// expression below them.
    /// </summary>
    public class DependencyForm : Form
    {
        private readonly Label label = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly TextBox expression = new TextBox { Dock = DockStyle.Bottom, ReadOnly = true, Multiline = true, Height = 60 };

        public DependencyForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(560, 360);
            // The Fill grid is added first so it is docked last and gets only the space the label
            // and the expression box leave.
            Controls.Add(grid);
            Controls.Add(expression);
            Controls.Add(label);
        }

        public void SetModel(string labelText, List<ChannelDependencyModel> dependencies, string conditionExpression)
        {
            Text = label.Text = labelText;
            // A plain List raises no change events, so later edits to it show only after it is
            // bound again.
            grid.DataSource = dependencies;
            expression.Text = conditionExpression;
        }
    }
}
