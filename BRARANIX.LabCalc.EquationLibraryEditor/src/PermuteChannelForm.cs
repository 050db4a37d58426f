/*
 * A modal dialog for editing the list of values for each named pattern in a two-column grid, one
 * row per pattern. The constructor strips double quotes from the incoming values and keeps them as
 * arrays. It shows each list as one editable text, with each value quoted and the values
 * comma-joined. OK parses each row's text back into arrays and publishes them through
 * ResultArguments. The editor show and hide events compare the cell's text before and after
 * editing to decide whether OK is enabled.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using BRARANIX.LabCalc.Environment.Localizaton;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

#endregion

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class PermuteChannelForm : XtraForm
    {
        private List<MappingEditorPatternArgumentModel> mappingEditorPatternArgumentModels;
        /// <summary>
        /// Pattern name to unquoted values; filled in the constructor and rebuilt from the grid
        /// rows when OK is clicked.
        /// </summary>
        private Dictionary<string, string[]> result = new Dictionary<string, string[]>();
        private Point startingLocation;
        /// <summary>
        /// Cell text captured when an editor opens, compared with the cell value when it closes.
        /// </summary>
        private string cachedValue;
        /// <summary>
        /// Set once a closed editor shows a changed value; nothing resets it afterwards.
        /// </summary>
        private bool isDirty;

        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private SimpleButton cancelButton;
        private SimpleButton okButton;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn PatrnNameCol;
        private DevExpress.XtraGrid.Columns.GridColumn PatrnValCol;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;

        public PermuteChannelForm(KeyValuePair<string, IList<string>>[] initArguments
            , Point location)
        {
            InitializeComponent();

            Load += PermuteChannelForm_Load;

            // Center form accordingly
            startingLocation = new Point(location.X, location.Y - Height/2);

            // Translations
            okButton.Text = Strings.OKButtonText;
            cancelButton.Text = Strings.CancelButtonText;
            Text = Strings.EditPatternValues;
            PatrnNameCol.Caption = Strings.PatternName;
            PatrnValCol.Caption = Strings.PatternValues;

            gridView1.ShownEditor += GridView1_ShownEditor;
            gridView1.HiddenEditor += GridView1_HiddenEditor;
            gridView1.CellValueChanging += GridView1_CellValueChanging;

            ResultArguments = new KeyValuePair<string, string[]>[0];
            mappingEditorPatternArgumentModels = new List<MappingEditorPatternArgumentModel>();
            foreach (var initArgs in initArguments)
            {
                for (var i = 0; i < initArgs.Value.Count; i++)
                {
                    // This rewrites the caller's lists in place, so they also lose their quotes.
                    initArgs.Value[i] = initArgs.Value[i].Replace("\"", string.Empty);
                }

                result.Add(initArgs.Key, initArgs.Value.ToArray());

                string temp = string.Empty;
                foreach (var str in initArgs.Value)
                {
                    // Example: values a and b give "a","b", with a trailing comma removed below;
                    // an empty list gives an empty string.
                    temp += "\"" + str + "\",";
                }

                if (temp.EndsWith(","))
                {
                    temp = temp.Remove(temp.Length - 1, 1);
                }

                // Only multi-value lists get braces, so a and b become {"a","b"} while a alone
                // stays "a".
                if (initArgs.Value.Count > 1)
                {
                    temp = "{" + temp + "}";
                }

                mappingEditorPatternArgumentModels.Add(new MappingEditorPatternArgumentModel(initArgs.Key, temp));
            }

            // Published now so a cancelled dialog still exposes the initial, unquoted values.
            ResultArguments = result.ToArray();
            RefreshDataSource();
            
            isDirty = false;
            okButton.Enabled = false;

            // Puts focus on the Values column, the only editable one.
            gridView1.FocusedColumn = gridView1.Columns[1];
        }

        public KeyValuePair<string, string[]>[] ResultArguments { get; private set; }

        /// <summary>
        /// Escape closes the form without setting an OK result.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        private void SimpleButton2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void SimpleButton1_Click(object sender, EventArgs e)
        {
            result.Clear();

            foreach (var arg in mappingEditorPatternArgumentModels)
            {
                string[] tempArray = null;
                // Turns the edited cell text back into separate values.
                StringHelpers.ParseStringValues_NotEmptyValuesInQuotesAndCommaSeparated(arg.Values, out tempArray);

                for (var i = 0; i < tempArray.Length; i++)
                {
                    // TrimStart and TrimEnd strip every leading and trailing quote character, not
                    // just one.
                    tempArray[i] = tempArray[i].TrimStart('"').TrimEnd('"');
                }

                // Keys are unique because the constructor already added the same names to this
                // dictionary.
                result.Add(arg.Argument, tempArray);
            }

            ResultArguments = result.ToArray();
            DialogResult = DialogResult.OK;
        }

        private void RefreshDataSource()
        {
            // The list is bound only once; later calls just redraw rows from it.
            if (gridControl1.DataSource == null)
            {
                gridControl1.DataSource = mappingEditorPatternArgumentModels;
            }

            gridControl1.RefreshDataSource();
        }

        private void PermuteChannelForm_Load(object sender, EventArgs e)
        {
            Location = startingLocation;
        }

        private void GridView1_HiddenEditor(object sender, EventArgs e)
        {
            // A row with any non-blank Error disables OK, whatever was edited.
            foreach (var mappingEditorModel in mappingEditorPatternArgumentModels)
            {
                if (!string.IsNullOrWhiteSpace(mappingEditorModel.Error))
                {
                    okButton.Enabled = false;
                    return;
                }
            }

            // Until something has changed, closing an editor with the value it opened with leaves
            // OK disabled. Once dirty, OK stays enabled unless a row reports an error.
            if (!isDirty)
            {
                if (!Equals(cachedValue, gridView1.FocusedValue))
                {
                    isDirty = true;
                }
                else
                {
                    okButton.Enabled = false;
                    return;
                }
            }

            okButton.Enabled = true;
        }

        private void GridView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // OK is enabled on each keystroke; HiddenEditor recomputes it when the editor closes.
            okButton.Enabled = true;
        }

        private void GridView1_ShownEditor(object sender, EventArgs e)
        {
            // The original text is captured only before the first change, because after that the
            // comparison no longer matters.
            if (!isDirty)
            {
                cachedValue = gridView1.EditingValue.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            cancelButton = new SimpleButton();
            okButton = new SimpleButton();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            PatrnNameCol = new DevExpress.XtraGrid.Columns.GridColumn();
            PatrnValCol = new DevExpress.XtraGrid.Columns.GridColumn();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(components);
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)gridControl1).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)behaviorManager1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            layoutControl1.Controls.Add(cancelButton);
            layoutControl1.Controls.Add(okButton);
            layoutControl1.Controls.Add(gridControl1);
            layoutControl1.Location = new Point(3, 3);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(439, 256);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(348, 222);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(79, 22);
            cancelButton.StyleController = layoutControl1;
            cancelButton.TabIndex = 7;
            cancelButton.Text = "Cancel";
            cancelButton.Click += SimpleButton2_Click;
            // 
            // okButton
            // 
            okButton.Location = new Point(265, 222);
            okButton.Name = "okButton";
            okButton.Size = new Size(79, 22);
            okButton.StyleController = layoutControl1;
            okButton.TabIndex = 6;
            okButton.Text = "OK";
            okButton.Click += SimpleButton1_Click;
            // 
            // gridControl1
            // 
            gridControl1.Location = new Point(12, 12);
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new Size(415, 206);
            gridControl1.TabIndex = 5;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new[] { PatrnNameCol, PatrnValCol });
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.OptionsView.ShowIndicator = false;
            // 
            // PatrnNameCol
            // 
            PatrnNameCol.Caption = "Pattern Name";
            PatrnNameCol.FieldName = "Argument";
            PatrnNameCol.Name = "PatrnNameCol";
            PatrnNameCol.OptionsColumn.AllowEdit = false;
            PatrnNameCol.OptionsFilter.AllowAutoFilter = false;
            PatrnNameCol.OptionsFilter.AllowFilter = false;
            PatrnNameCol.Visible = true;
            PatrnNameCol.VisibleIndex = 0;
            // 
            // PatrnValCol
            // 
            PatrnValCol.Caption = "Pattern Values";
            PatrnValCol.FieldName = "Values";
            PatrnValCol.Name = "PatrnValCol";
            PatrnValCol.Visible = true;
            PatrnValCol.VisibleIndex = 1;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem3, layoutControlItem4, emptySpaceItem1 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new Size(439, 256);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = gridControl1;
            layoutControlItem2.Location = new Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(419, 210);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = okButton;
            layoutControlItem3.Location = new Point(253, 210);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(83, 26);
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = cancelButton;
            layoutControlItem4.Location = new Point(336, 210);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(83, 26);
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 210);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(253, 26);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // PermuteChannelForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(445, 261);
            Controls.Add(layoutControl1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PermuteChannelForm";
            ShowIcon = false;
            Text = "Edit Pattern Values";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)gridControl1).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)behaviorManager1).EndInit();
            ResumeLayout(false);
        }
    }
}
