namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.TestData.DataModel;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Properties of several selected tree nodes: the list of the entities, and, when all of them
    /// are channels, their data type and unit set at once.
    /// </summary>
    public class MultipleSelectionPropertiesControl : XtraUserControl
    {
        private readonly Label countLabel = new Label { Dock = DockStyle.Top, Height = 22 };
        private readonly ListView entitiesListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly ComboBox dataTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        private readonly TextBox unitTextBox = new TextBox { Width = 100 };
        private readonly Button applyButton = new Button { Text = Strings.Apply, AutoSize = true };
        private readonly FlowLayoutPanel channelPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
        private List<EquationStorageEntity> entities = new List<EquationStorageEntity>();
        private bool isReadOnly;

        public MultipleSelectionPropertiesControl()
        {
            entitiesListView.Columns.Add(Strings.NameLabel, 160);
            entitiesListView.Columns.Add(Strings.Type, 80);
            entitiesListView.Columns.Add(Strings.Path, 240);
            dataTypeComboBox.Items.AddRange(new object[] { DataType.Boolean, DataType.Int32, DataType.Double, DataType.String });
            applyButton.Click += ApplyButtonClick;
            channelPanel.Controls.Add(new Label { Text = Strings.DataTypeLabel, AutoSize = true });
            channelPanel.Controls.Add(dataTypeComboBox);
            channelPanel.Controls.Add(new Label { Text = string.Format(Strings.UnitLabel, string.Empty), AutoSize = true });
            channelPanel.Controls.Add(unitTextBox);
            channelPanel.Controls.Add(applyButton);
            // Added first, the list view is docked last and fills the space left by the panel and
            // the labels.
            Controls.Add(entitiesListView);
            Controls.Add(channelPanel);
            Controls.Add(countLabel);
            // Added last, this title is docked first and sits above the count label at the very
            // top.
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 22, Text = Strings.MultipleSelectionPropertiesControl, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) });
        }

        public bool IsReadOnly
        {
            get => isReadOnly;
            set
            {
                isReadOnly = value;
                // Only the channel editors are disabled; the entity list stays usable.
                channelPanel.Enabled = !value;
            }
        }

        public void SetModel(List<EquationStorageEntity> equationStorageEntities)
        {
            // A null list is treated as empty; the list passed in is kept by reference and reused
            // by the apply handler.
            entities = equationStorageEntities ?? new List<EquationStorageEntity>();
            countLabel.Text = string.Format(Strings.EquationLibraryEditor_0TreeNodesSelected, entities.Count);
            entitiesListView.BeginUpdate();
            entitiesListView.Items.Clear();
            foreach (var entity in entities)
            {
                entitiesListView.Items.Add(new ListViewItem(new[] { entity.Name, entity.EntityType.ToString(), entity.Uri }));
            }

            entitiesListView.EndUpdate();
            // Data type and unit are offered only when every selected node is a channel; a shared
            // value is shown, a differing one is left blank.
            var channels = entities.OfType<EquationChannel>().ToList();
            // An empty selection hides the panel, because zero channels fails the first test.
            channelPanel.Visible = channels.Count > 0 && channels.Count == entities.Count;
            if (channelPanel.Visible)
            {
                // The cast to object lets both branches share one type; null clears the selection,
                // so a mixed set shows no data type.
                dataTypeComboBox.SelectedItem = channels.All(c => c.DataType == channels[0].DataType) ? (object)channels[0].DataType : null;
                unitTextBox.Text = channels.All(c => c.Unit == channels[0].Unit) ? channels[0].Unit : string.Empty;
            }
        }

        /// <summary>
        /// Sets the chosen data type and the typed unit (left alone when blank) on every selected
        /// channel; refusals are written to the output panel.
        /// </summary>
        private void ApplyButtonClick(object sender, EventArgs e)
        {
            var toUpdate = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>();
            foreach (var channel in entities.OfType<EquationChannel>())
            {
                var values = new List<EquationPropertyValue>();
                if (dataTypeComboBox.SelectedItem != null)
                {
                    // The data type is sent as the combo box text under DataType.String, whichever
                    // type was chosen.
                    values.Add(new EquationPropertyValue("DataType", false, DataType.String, dataTypeComboBox.Text));
                }

                if (!string.IsNullOrWhiteSpace(unitTextBox.Text))
                {
                    values.Add(new EquationPropertyValue("Unit", false, DataType.String, unitTextBox.Text));
                }

                // A channel gets an entry even when both fields are blank; it then carries an
                // empty value array.
                toUpdate.Add(channel, values.ToArray());
            }

            ELReusableOperations.UpdateProperties(toUpdate, out var failed);
            // failed may be null; each refusal message is logged on its own line.
            foreach (var message in failed?.Values ?? Enumerable.Empty<string>())
            {
                Manager.Instance.OutputPanel?.WriteLog(message + "\n");
            }

            // Rebuilds from the same entities, so the shared data type and unit show the values
            // just applied.
            SetModel(entities);
        }
    }
}
