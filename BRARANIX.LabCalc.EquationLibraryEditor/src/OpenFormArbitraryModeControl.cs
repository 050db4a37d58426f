namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    /// <summary>
    /// The list of files chosen anywhere on disk for the "Arbitrary Files" node of the open form.
    /// EventHandler is called with the grid view each time the list changes.
    /// </summary>
    public class OpenFormArbitraryModeControl : XtraUserControl
    {
        /// <summary>
        /// The grid is added before the button panel so it is docked last. Windows Forms docks the
        /// last-added control first, so the Fill grid gets only the space below the panel.
        /// </summary>
        private readonly GridControl pathsGrid = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView pathsView = new GridView();

        public OpenFormArbitraryModeControl()
        {
            pathsGrid.MainView = pathsView;
            pathsView.OptionsBehavior.Editable = false;
            pathsView.Columns.Add(new GridColumn { FieldName = "Path", Caption = Strings.FullPath, Visible = true, VisibleIndex = 0 });
            pathsView.AutoFillColumn = pathsView.Columns[0];
            var addButton = new Button { Text = Strings.AddFile, AutoSize = true };
            addButton.Click += AddButtonClick;
            var removeButton = new Button { Text = Strings.Remove, AutoSize = true };
            removeButton.Click += RemoveButtonClick;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.Add(addButton);
            buttons.Controls.Add(removeButton);
            Controls.Add(pathsGrid);
            Controls.Add(buttons);
        }

        public List<string> Paths { get; } = new List<string>();

        public EventHandler EventHandler { get; set; }

        private void AddButtonClick(object sender, EventArgs e)
        {
            using (var open = new OpenFileDialog { Multiselect = true, Filter = "Equation library (*.xml;*.peql)|*.xml;*.peql|CalcSet (*.dll)|*.dll|All files (*.*)|*.*" })
            {
                if (open.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // Paths already in the list are skipped. The check is case-sensitive, so the same
                // file chosen with different letter case is added again.
                Paths.AddRange(open.FileNames.Where(f => !Paths.Contains(f)));
                Reload();
            }
        }

        private void RemoveButtonClick(object sender, EventArgs e)
        {
            var row = pathsView.GetFocusedRow();
            if (row != null)
            {
                // The focused row is an anonymous object built in Reload, so its value is read by
                // reflection. The property name must stay "Path".
                Paths.Remove((string)row.GetType().GetProperty("Path").GetValue(row));
                Reload();
            }
        }

        private void Reload()
        {
            // Strings are wrapped because the column binds to a property named Path, which matches
            // its FieldName. A new list is bound on every change.
            pathsGrid.DataSource = Paths.Select(p => new { Path = p }).ToList();
            EventHandler?.Invoke(pathsView, EventArgs.Empty);
        }
    }
}
