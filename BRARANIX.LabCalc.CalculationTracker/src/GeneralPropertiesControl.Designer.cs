namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using System;

    partial class GeneralPropertiesControl
    {
        private EditorRow row1;
        private EditorRow row2;

        private void InitializeComponent()
        {
            try
            {
                row1 = new EditorRow();
                row2 = new EditorRow();
                // 
                // row1
                // 
                this.row1.Name = "row1";
                this.row1.Properties.Caption = "row1";
                // 
                // row2
                // 
                this.row2.Name = "row2";
                this.row2.Properties.Caption = "row2";
                // 
                // GeneralPropertiesControl
                // 
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.Dock = System.Windows.Forms.DockStyle.Fill;
                this.Location = new System.Drawing.Point(2, 2);
                this.Name = "propertyGridControl1";
                this.OptionsBehavior.PropertySort = PropertySort.NoSort;
                this.RecordWidth = 140;
                this.RowHeaderWidth = 60;
                this.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
                this.row1,
                this.row2});
                this.Size = new System.Drawing.Size(454, 333);
                this.TabIndex = 0;

                // attach event handler
                this.CustomRecordCellEdit += Property_CustomRecordCellEdit;
                this.CustomDrawRowHeaderCell += Property_CustomDrawRowHeaderCell;
                this.CustomDrawRowValueCell += Property_CustomDrawRowValueCell;
               
            }
            catch (Exception)
            { }
        }
    }
}
