namespace BRARANIX.LabCalc.Equation.Library.UI
{
    partial class SectionPropertiesControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionPropertiesControl));
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.SCVTextEdit = new System.Windows.Forms.TextBox();
            this.NameTextEdit = new System.Windows.Forms.TextBox();
            this.TitleLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.SectionIconImageList = new System.Windows.Forms.ImageList(this.components);
            this.DescriptionMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.UriTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.MainLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.EmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.UriLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.DescriptionLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.TitleLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.TitleLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.NameLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.SCVLayoutControl = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SCVLayoutControl)).BeginInit();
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
            this.LayoutControl.Controls.Add(this.SCVTextEdit);
            this.LayoutControl.Controls.Add(this.NameTextEdit);
            this.LayoutControl.Controls.Add(this.TitleLabelControl);
            this.LayoutControl.Controls.Add(this.DescriptionMemoEdit);
            this.LayoutControl.Controls.Add(this.UriTextEdit);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(447, 0, 901, 1045);
            this.LayoutControl.Root = this.MainLayoutControlGroup;
            this.LayoutControl.Size = new System.Drawing.Size(500, 500);
            this.LayoutControl.TabIndex = 0;
            this.LayoutControl.Text = "layoutControl1";
            // 
            // SCVTextEdit
            // 
            this.SCVTextEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SCVTextEdit.Location = new System.Drawing.Point(12, 103);
            this.SCVTextEdit.Name = "SCVTextEdit";
            this.SCVTextEdit.Size = new System.Drawing.Size(476, 20);
            this.SCVTextEdit.TabIndex = 26;
            this.SCVTextEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.SCVTextEdit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this.SCVTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.SCVTextEdit_Validating);
            // 
            // NameTextEdit
            // 
            this.NameTextEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NameTextEdit.Location = new System.Drawing.Point(12, 63);
            this.NameTextEdit.Name = "NameTextEdit";
            this.NameTextEdit.Size = new System.Drawing.Size(476, 20);
            this.NameTextEdit.TabIndex = 25;
            this.NameTextEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.NameTextEdit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this.NameTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.NameTextEdit_Validating);
            // 
            // TitleLabelControl
            // 
            this.TitleLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F);
            this.TitleLabelControl.Appearance.ImageList = this.SectionIconImageList;
            this.TitleLabelControl.Appearance.Options.UseFont = true;
            this.TitleLabelControl.Appearance.Options.UseImageList = true;
            this.TitleLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.TitleLabelControl.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.TitleLabelControl.Location = new System.Drawing.Point(15, 15);
            this.TitleLabelControl.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.TitleLabelControl.Name = "TitleLabelControl";
            this.TitleLabelControl.Size = new System.Drawing.Size(470, 25);
            this.TitleLabelControl.StyleController = this.LayoutControl;
            this.TitleLabelControl.TabIndex = 23;
            // 
            // SectionIconImageList
            // 
            this.SectionIconImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SectionIconImageList.ImageStream")));
            this.SectionIconImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.SectionIconImageList.Images.SetKeyName(0, "");
            // 
            // DescriptionMemoEdit
            // 
            this.DescriptionMemoEdit.EditValue = "";
            this.DescriptionMemoEdit.Location = new System.Drawing.Point(12, 143);
            this.DescriptionMemoEdit.Name = "DescriptionMemoEdit";
            this.DescriptionMemoEdit.Properties.ReadOnly = true;
            this.DescriptionMemoEdit.Size = new System.Drawing.Size(476, 65);
            this.DescriptionMemoEdit.StyleController = this.LayoutControl;
            this.DescriptionMemoEdit.TabIndex = 19;
            this.DescriptionMemoEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.DescriptionMemoEdit.Validating += new System.ComponentModel.CancelEventHandler(this.DescriptionMemoEdit_Validating);
            // 
            // UriTextEdit
            // 
            this.UriTextEdit.Location = new System.Drawing.Point(12, 228);
            this.UriTextEdit.Name = "UriTextEdit";
            this.UriTextEdit.Properties.ReadOnly = true;
            this.UriTextEdit.Size = new System.Drawing.Size(476, 20);
            this.UriTextEdit.StyleController = this.LayoutControl;
            this.UriTextEdit.TabIndex = 18;
            // 
            // MainLayoutControlGroup
            // 
            this.MainLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.MainLayoutControlGroup.GroupBordersVisible = false;
            this.MainLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.EmptySpaceItem,
            this.UriLayoutControlItem,
            this.DescriptionLayoutControlItem,
            this.TitleLayoutControlGroup,
            this.NameLayoutControlItem,
            this.SCVLayoutControl});
            this.MainLayoutControlGroup.Name = "Root";
            this.MainLayoutControlGroup.Size = new System.Drawing.Size(500, 500);
            this.MainLayoutControlGroup.TextVisible = false;
            // 
            // EmptySpaceItem
            // 
            this.EmptySpaceItem.AllowHotTrack = false;
            this.EmptySpaceItem.Location = new System.Drawing.Point(0, 240);
            this.EmptySpaceItem.MinSize = new System.Drawing.Size(1, 1);
            this.EmptySpaceItem.Name = "EmptySpaceItem";
            this.EmptySpaceItem.Size = new System.Drawing.Size(480, 240);
            this.EmptySpaceItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.EmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // UriLayoutControlItem
            // 
            this.UriLayoutControlItem.Control = this.UriTextEdit;
            this.UriLayoutControlItem.Location = new System.Drawing.Point(0, 200);
            this.UriLayoutControlItem.MaxSize = new System.Drawing.Size(0, 40);
            this.UriLayoutControlItem.MinSize = new System.Drawing.Size(178, 40);
            this.UriLayoutControlItem.Name = "UriLayoutControlItem";
            this.UriLayoutControlItem.Size = new System.Drawing.Size(480, 40);
            this.UriLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.UriLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.UriLayoutControlItem.TextSize = new System.Drawing.Size(143, 13);
            // 
            // DescriptionLayoutControlItem
            // 
            this.DescriptionLayoutControlItem.Control = this.DescriptionMemoEdit;
            this.DescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 115);
            this.DescriptionLayoutControlItem.MinSize = new System.Drawing.Size(54, 50);
            this.DescriptionLayoutControlItem.Name = "DescriptionLayoutControlItem";
            this.DescriptionLayoutControlItem.Size = new System.Drawing.Size(480, 85);
            this.DescriptionLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.DescriptionLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.DescriptionLayoutControlItem.TextSize = new System.Drawing.Size(143, 13);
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
            // NameLayoutControlItem
            // 
            this.NameLayoutControlItem.Control = this.NameTextEdit;
            this.NameLayoutControlItem.Location = new System.Drawing.Point(0, 35);
            this.NameLayoutControlItem.Name = "NameLayoutControlItem";
            this.NameLayoutControlItem.Size = new System.Drawing.Size(480, 40);
            this.NameLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.NameLayoutControlItem.TextSize = new System.Drawing.Size(143, 13);
            // 
            // SCVLayoutControl
            // 
            this.SCVLayoutControl.Control = this.SCVTextEdit;
            this.SCVLayoutControl.Location = new System.Drawing.Point(0, 75);
            this.SCVLayoutControl.Name = "SCVLayoutControl";
            this.SCVLayoutControl.Size = new System.Drawing.Size(480, 40);
            this.SCVLayoutControl.TextLocation = DevExpress.Utils.Locations.Top;
            this.SCVLayoutControl.TextSize = new System.Drawing.Size(143, 13);
            // 
            // SectionPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.Name = "SectionPropertiesControl";
            this.Size = new System.Drawing.Size(500, 500);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SCVLayoutControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup MainLayoutControlGroup;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpaceItem;
        private DevExpress.XtraEditors.TextEdit UriTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem UriLayoutControlItem;
        private DevExpress.XtraEditors.LabelControl TitleLabelControl;
        private DevExpress.XtraLayout.LayoutControlItem TitleLayoutControlItem;
        private System.Windows.Forms.ImageList SectionIconImageList;
        private DevExpress.XtraLayout.LayoutControlGroup TitleLayoutControlGroup;
        private System.Windows.Forms.TextBox NameTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem NameLayoutControlItem;
        private System.Windows.Forms.TextBox SCVTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem SCVLayoutControl;
        private DevExpress.XtraEditors.MemoEdit DescriptionMemoEdit;
        private DevExpress.XtraLayout.LayoutControlItem DescriptionLayoutControlItem;
    }
}
