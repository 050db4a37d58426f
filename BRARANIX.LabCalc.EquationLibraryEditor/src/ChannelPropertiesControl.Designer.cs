namespace BRARANIX.LabCalc.Equation.Library.UI
{
    partial class ChannelPropertiesControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelPropertiesControl));
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.descrLabel = new DevExpress.XtraEditors.LabelControl();
            this.rTBox = new System.Windows.Forms.RichTextBox();
            this.NameTextEdit = new System.Windows.Forms.TextBox();
            this.LayersGridControl = new DevExpress.XtraGrid.GridControl();
            this.LayersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.TitleLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.UriTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.PermutationTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.DataTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.fullNameEdit = new DevExpress.XtraEditors.TextEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.UnitLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.UriLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.EmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.UnitDataTypeEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.DataTypePermutationTypeEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.DataTypeLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.PermutationTypeLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.TitleLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.TitleLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayersLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.NameLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.fullNameLayoutControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.DescrLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.descrLabelLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.UnitComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LayersGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayersGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PermutationTypeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTypeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fullNameEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitDataTypeEmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTypePermutationTypeEmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PermutationTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayersLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fullNameLayoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescrLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descrLabelLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 738);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(717, 25);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(50, 20);
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Controls.Add(this.descrLabel);
            this.LayoutControl.Controls.Add(this.rTBox);
            this.LayoutControl.Controls.Add(this.NameTextEdit);
            this.LayoutControl.Controls.Add(this.LayersGridControl);
            this.LayoutControl.Controls.Add(this.TitleLabelControl);
            this.LayoutControl.Controls.Add(this.UriTextEdit);
            this.LayoutControl.Controls.Add(this.PermutationTypeComboBoxEdit);
            this.LayoutControl.Controls.Add(this.DataTypeComboBoxEdit);
            this.LayoutControl.Controls.Add(this.fullNameEdit);
            this.LayoutControl.Controls.Add(this.UnitComboBoxEdit);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(522, 207, 805, 640);
            this.LayoutControl.Root = this.Root;
            this.LayoutControl.Size = new System.Drawing.Size(500, 500);
            this.LayoutControl.TabIndex = 8;
            this.LayoutControl.Text = "LayoutControl";
            // 
            // descrLabel
            // 
            this.descrLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.descrLabel.Appearance.Options.UseFont = true;
            this.descrLabel.Appearance.Options.UseTextOptions = true;
            this.descrLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.descrLabel.Location = new System.Drawing.Point(12, 192);
            this.descrLabel.Name = "descrLabel";
            this.descrLabel.Size = new System.Drawing.Size(47, 12);
            this.descrLabel.StyleController = this.LayoutControl;
            this.descrLabel.TabIndex = 10;
            this.descrLabel.Text = "descrLabel";
            // 
            // rTBox
            // 
            this.rTBox.BackColor = System.Drawing.SystemColors.Window;
            this.rTBox.Location = new System.Drawing.Point(12, 143);
            this.rTBox.Name = "rTBox";
            this.rTBox.Size = new System.Drawing.Size(476, 45);
            this.rTBox.TabIndex = 5;
            this.rTBox.Text = "";
            this.rTBox.TextChanged += new System.EventHandler(this.RTBox_TextChanged);
            this.rTBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.rTBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this.rTBox.Validating += new System.ComponentModel.CancelEventHandler(this.DescriptionEdit_Validating);
            // 
            // NameTextEdit
            // 
            this.NameTextEdit.Location = new System.Drawing.Point(12, 63);
            this.NameTextEdit.Name = "NameTextEdit";
            this.NameTextEdit.Size = new System.Drawing.Size(476, 20);
            this.NameTextEdit.TabIndex = 1;
            this.NameTextEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.NameTextEdit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this.NameTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.NameTextEdit_Validating);
            // 
            // LayersGridControl
            // 
            this.LayersGridControl.Location = new System.Drawing.Point(12, 224);
            this.LayersGridControl.MainView = this.LayersGridView;
            this.LayersGridControl.MinimumSize = new System.Drawing.Size(0, 90);
            this.LayersGridControl.Name = "LayersGridControl";
            this.LayersGridControl.Size = new System.Drawing.Size(476, 124);
            this.LayersGridControl.TabIndex = 7;
            this.LayersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.LayersGridView});
            this.LayersGridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LayersGridControl_KeyDown);
            // 
            // LayersGridView
            // 
            this.LayersGridView.GridControl = this.LayersGridControl;
            this.LayersGridView.Name = "LayersGridView";
            this.LayersGridView.OptionsBehavior.Editable = false;
            this.LayersGridView.OptionsCustomization.AllowFilter = false;
            this.LayersGridView.OptionsCustomization.AllowSort = false;
            this.LayersGridView.OptionsMenu.EnableColumnMenu = false;
            this.LayersGridView.OptionsMenu.EnableFooterMenu = false;
            this.LayersGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.LayersGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.LayersGridView.OptionsView.ShowGroupPanel = false;
            this.LayersGridView.OptionsView.ShowIndicator = false;
            // 
            // TitleLabelControl
            // 
            this.TitleLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLabelControl.Appearance.ImageList = this.ImageList;
            this.TitleLabelControl.Appearance.Options.UseFont = true;
            this.TitleLabelControl.Appearance.Options.UseImageList = true;
            this.TitleLabelControl.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.TitleLabelControl.Location = new System.Drawing.Point(15, 15);
            this.TitleLabelControl.Name = "TitleLabelControl";
            this.TitleLabelControl.Size = new System.Drawing.Size(470, 25);
            this.TitleLabelControl.StyleController = this.LayoutControl;
            this.TitleLabelControl.TabIndex = 9;
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "");
            // 
            // UriTextEdit
            // 
            this.UriTextEdit.Location = new System.Drawing.Point(12, 408);
            this.UriTextEdit.Name = "UriTextEdit";
            this.UriTextEdit.Properties.ReadOnly = true;
            this.UriTextEdit.Size = new System.Drawing.Size(476, 20);
            this.UriTextEdit.StyleController = this.LayoutControl;
            this.UriTextEdit.TabIndex = 9;
            // 
            // PermutationTypeComboBoxEdit
            // 
            this.PermutationTypeComboBoxEdit.Location = new System.Drawing.Point(342, 103);
            this.PermutationTypeComboBoxEdit.Name = "PermutationTypeComboBoxEdit";
            this.PermutationTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.PermutationTypeComboBoxEdit.Size = new System.Drawing.Size(146, 20);
            this.PermutationTypeComboBoxEdit.StyleController = this.LayoutControl;
            this.PermutationTypeComboBoxEdit.TabIndex = 4;
            this.PermutationTypeComboBoxEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.PermutationTypeComboBoxEdit.Validating += new System.ComponentModel.CancelEventHandler(this.PermutationTypeComboBoxEdit_Validating);
            // 
            // DataTypeComboBoxEdit
            // 
            this.DataTypeComboBoxEdit.AllowDrop = true;
            this.DataTypeComboBoxEdit.Location = new System.Drawing.Point(198, 103);
            this.DataTypeComboBoxEdit.Name = "DataTypeComboBoxEdit";
            this.DataTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.DataTypeComboBoxEdit.Size = new System.Drawing.Size(125, 20);
            this.DataTypeComboBoxEdit.StyleController = this.LayoutControl;
            this.DataTypeComboBoxEdit.TabIndex = 3;
            this.DataTypeComboBoxEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.DataTypeComboBoxEdit.Validating += new System.ComponentModel.CancelEventHandler(this.DataTypeComboBoxEdit_Validating);
            // 
            // fullNameEdit
            // 
            this.fullNameEdit.Location = new System.Drawing.Point(12, 368);
            this.fullNameEdit.Name = "fullNameEdit";
            this.fullNameEdit.Properties.ReadOnly = true;
            this.fullNameEdit.Size = new System.Drawing.Size(476, 20);
            this.fullNameEdit.StyleController = this.LayoutControl;
            this.fullNameEdit.TabIndex = 8;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.UnitLayoutControlItem,
            this.UriLayoutControlItem,
            this.EmptySpaceItem,
            this.UnitDataTypeEmptySpaceItem,
            this.DataTypePermutationTypeEmptySpaceItem,
            this.DataTypeLayoutControlItem,
            this.PermutationTypeLayoutControlItem,
            this.TitleLayoutControlGroup,
            this.LayersLayoutControlItem,
            this.NameLayoutControlItem,
            this.fullNameLayoutControl,
            this.DescrLayoutControlItem,
            this.descrLabelLayout});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(500, 500);
            this.Root.TextVisible = false;
            // 
            // UnitLayoutControlItem
            // 
            this.UnitLayoutControlItem.Control = this.UnitComboBoxEdit;
            this.UnitLayoutControlItem.Location = new System.Drawing.Point(0, 75);
            this.UnitLayoutControlItem.MinSize = new System.Drawing.Size(50, 25);
            this.UnitLayoutControlItem.Name = "UnitLayoutControlItem";
            this.UnitLayoutControlItem.Size = new System.Drawing.Size(176, 40);
            this.UnitLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.UnitLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.UnitLayoutControlItem.TextSize = new System.Drawing.Size(172, 13);
            // 
            // UriLayoutControlItem
            // 
            this.UriLayoutControlItem.Control = this.UriTextEdit;
            this.UriLayoutControlItem.Location = new System.Drawing.Point(0, 380);
            this.UriLayoutControlItem.MaxSize = new System.Drawing.Size(0, 40);
            this.UriLayoutControlItem.MinSize = new System.Drawing.Size(54, 40);
            this.UriLayoutControlItem.Name = "UriLayoutControlItem";
            this.UriLayoutControlItem.Size = new System.Drawing.Size(480, 40);
            this.UriLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.UriLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.UriLayoutControlItem.TextSize = new System.Drawing.Size(172, 13);
            // 
            // EmptySpaceItem
            // 
            this.EmptySpaceItem.AllowHotTrack = false;
            this.EmptySpaceItem.BestFitWeight = 90;
            this.EmptySpaceItem.Location = new System.Drawing.Point(0, 420);
            this.EmptySpaceItem.MinSize = new System.Drawing.Size(10, 10);
            this.EmptySpaceItem.Name = "EmptySpaceItem";
            this.EmptySpaceItem.Size = new System.Drawing.Size(480, 60);
            this.EmptySpaceItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.EmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // UnitDataTypeEmptySpaceItem
            // 
            this.UnitDataTypeEmptySpaceItem.AllowHotTrack = false;
            this.UnitDataTypeEmptySpaceItem.BestFitWeight = 90;
            this.UnitDataTypeEmptySpaceItem.Location = new System.Drawing.Point(176, 75);
            this.UnitDataTypeEmptySpaceItem.MinSize = new System.Drawing.Size(10, 10);
            this.UnitDataTypeEmptySpaceItem.Name = "UnitDataTypeEmptySpaceItem";
            this.UnitDataTypeEmptySpaceItem.Size = new System.Drawing.Size(10, 40);
            this.UnitDataTypeEmptySpaceItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.UnitDataTypeEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DataTypePermutationTypeEmptySpaceItem
            // 
            this.DataTypePermutationTypeEmptySpaceItem.AllowHotTrack = false;
            this.DataTypePermutationTypeEmptySpaceItem.BestFitWeight = 90;
            this.DataTypePermutationTypeEmptySpaceItem.Location = new System.Drawing.Point(315, 75);
            this.DataTypePermutationTypeEmptySpaceItem.MinSize = new System.Drawing.Size(10, 10);
            this.DataTypePermutationTypeEmptySpaceItem.Name = "DataTypePermutationTypeEmptySpaceItem";
            this.DataTypePermutationTypeEmptySpaceItem.Size = new System.Drawing.Size(15, 40);
            this.DataTypePermutationTypeEmptySpaceItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.DataTypePermutationTypeEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DataTypeLayoutControlItem
            // 
            this.DataTypeLayoutControlItem.Control = this.DataTypeComboBoxEdit;
            this.DataTypeLayoutControlItem.Location = new System.Drawing.Point(186, 75);
            this.DataTypeLayoutControlItem.MaxSize = new System.Drawing.Size(0, 40);
            this.DataTypeLayoutControlItem.MinSize = new System.Drawing.Size(94, 40);
            this.DataTypeLayoutControlItem.Name = "DataTypeLayoutControlItem";
            this.DataTypeLayoutControlItem.Size = new System.Drawing.Size(129, 40);
            this.DataTypeLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.DataTypeLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.DataTypeLayoutControlItem.TextSize = new System.Drawing.Size(172, 13);
            // 
            // PermutationTypeLayoutControlItem
            // 
            this.PermutationTypeLayoutControlItem.Control = this.PermutationTypeComboBoxEdit;
            this.PermutationTypeLayoutControlItem.Location = new System.Drawing.Point(330, 75);
            this.PermutationTypeLayoutControlItem.MaxSize = new System.Drawing.Size(0, 40);
            this.PermutationTypeLayoutControlItem.MinSize = new System.Drawing.Size(94, 40);
            this.PermutationTypeLayoutControlItem.Name = "PermutationTypeLayoutControlItem";
            this.PermutationTypeLayoutControlItem.Size = new System.Drawing.Size(150, 40);
            this.PermutationTypeLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.PermutationTypeLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.PermutationTypeLayoutControlItem.TextSize = new System.Drawing.Size(172, 13);
            // 
            // TitleLayoutControlGroup
            // 
            this.TitleLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.TitleLayoutControlItem});
            this.TitleLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.TitleLayoutControlGroup.Name = "TitleLayoutControlGroup";
            this.TitleLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.TitleLayoutControlGroup.Size = new System.Drawing.Size(480, 35);
            this.TitleLayoutControlGroup.TextVisible = false;
            // 
            // TitleLayoutControlItem
            // 
            this.TitleLayoutControlItem.Control = this.TitleLabelControl;
            this.TitleLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.TitleLayoutControlItem.Name = "TitleLayoutControlItem";
            this.TitleLayoutControlItem.Size = new System.Drawing.Size(474, 29);
            this.TitleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.TitleLayoutControlItem.TextVisible = false;
            // 
            // LayersLayoutControlItem
            // 
            this.LayersLayoutControlItem.Control = this.LayersGridControl;
            this.LayersLayoutControlItem.Location = new System.Drawing.Point(0, 196);
            this.LayersLayoutControlItem.Name = "LayersLayoutControlItem";
            this.LayersLayoutControlItem.Size = new System.Drawing.Size(480, 144);
            this.LayersLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.LayersLayoutControlItem.TextSize = new System.Drawing.Size(172, 13);
            // 
            // NameLayoutControlItem
            // 
            this.NameLayoutControlItem.Control = this.NameTextEdit;
            this.NameLayoutControlItem.Location = new System.Drawing.Point(0, 35);
            this.NameLayoutControlItem.Name = "NameLayoutControlItem";
            this.NameLayoutControlItem.Size = new System.Drawing.Size(480, 40);
            this.NameLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.NameLayoutControlItem.TextSize = new System.Drawing.Size(172, 13);
            // 
            // fullNameLayoutControl
            // 
            this.fullNameLayoutControl.Control = this.fullNameEdit;
            this.fullNameLayoutControl.Location = new System.Drawing.Point(0, 340);
            this.fullNameLayoutControl.MaxSize = new System.Drawing.Size(0, 40);
            this.fullNameLayoutControl.MinSize = new System.Drawing.Size(176, 40);
            this.fullNameLayoutControl.Name = "fullNameLayoutControl";
            this.fullNameLayoutControl.Size = new System.Drawing.Size(480, 40);
            this.fullNameLayoutControl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.fullNameLayoutControl.Text = "fullNameLayout";
            this.fullNameLayoutControl.TextLocation = DevExpress.Utils.Locations.Top;
            this.fullNameLayoutControl.TextSize = new System.Drawing.Size(172, 13);
            // 
            // DescrLayoutControlItem
            // 
            this.DescrLayoutControlItem.Control = this.rTBox;
            this.DescrLayoutControlItem.Location = new System.Drawing.Point(0, 115);
            this.DescrLayoutControlItem.Name = "DescrLayoutControlItem";
            this.DescrLayoutControlItem.Size = new System.Drawing.Size(480, 65);
            this.DescrLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.DescrLayoutControlItem.TextSize = new System.Drawing.Size(172, 13);
            // 
            // descrLabelLayout
            // 
            this.descrLabelLayout.Control = this.descrLabel;
            this.descrLabelLayout.Location = new System.Drawing.Point(0, 180);
            this.descrLabelLayout.Name = "descrLabelLayout";
            this.descrLabelLayout.Size = new System.Drawing.Size(480, 16);
            this.descrLabelLayout.TextSize = new System.Drawing.Size(0, 0);
            this.descrLabelLayout.TextVisible = false;
            // 
            // UnitComboBoxEdit
            // 
            this.UnitComboBoxEdit.Location = new System.Drawing.Point(12, 103);
            this.UnitComboBoxEdit.Name = "UnitComboBoxEdit";
            this.UnitComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.UnitComboBoxEdit.Properties.DropDownRows = 20;
            this.UnitComboBoxEdit.Size = new System.Drawing.Size(172, 20);
            this.UnitComboBoxEdit.StyleController = this.LayoutControl;
            this.UnitComboBoxEdit.TabIndex = 2;
            this.UnitComboBoxEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.UnitComboBoxEdit.Validating += new System.ComponentModel.CancelEventHandler(this.UnitComboBoxEdit_Validating);
            // 
            // ChannelPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.Name = "ChannelPropertiesControl";
            this.Size = new System.Drawing.Size(500, 500);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LayersGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayersGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PermutationTypeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTypeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fullNameEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitDataTypeEmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTypePermutationTypeEmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PermutationTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayersLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fullNameLayoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescrLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descrLabelLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.ComboBoxEdit DataTypeComboBoxEdit;
        private DevExpress.XtraEditors.ComboBoxEdit PermutationTypeComboBoxEdit;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpaceItem;
        private DevExpress.XtraLayout.LayoutControlItem UnitLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem DataTypeLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem PermutationTypeLayoutControlItem;
        private DevExpress.XtraLayout.EmptySpaceItem UnitDataTypeEmptySpaceItem;
        private DevExpress.XtraLayout.EmptySpaceItem DataTypePermutationTypeEmptySpaceItem;
        private System.Windows.Forms.ImageList ImageList;
        private DevExpress.XtraEditors.LabelControl TitleLabelControl;
        private DevExpress.XtraLayout.LayoutControlItem TitleLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlGroup TitleLayoutControlGroup;
        private DevExpress.XtraGrid.GridControl LayersGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView LayersGridView;
        private DevExpress.XtraLayout.LayoutControlItem LayersLayoutControlItem;
        private System.Windows.Forms.TextBox NameTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem NameLayoutControlItem;
        private DevExpress.XtraEditors.TextEdit UriTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem UriLayoutControlItem;
        private DevExpress.XtraEditors.TextEdit fullNameEdit;
        private DevExpress.XtraLayout.LayoutControlItem fullNameLayoutControl;
        private System.Windows.Forms.RichTextBox rTBox;
        private DevExpress.XtraLayout.LayoutControlItem DescrLayoutControlItem;
        private DevExpress.XtraEditors.LabelControl descrLabel;
        private DevExpress.XtraLayout.LayoutControlItem descrLabelLayout;
        private DevExpress.XtraEditors.ComboBoxEdit UnitComboBoxEdit;
    }
}
