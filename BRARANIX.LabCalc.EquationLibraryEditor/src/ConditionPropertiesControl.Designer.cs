namespace BRARANIX.LabCalc.Equation.Library.UI
{
    partial class ConditionPropertiesControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionPropertiesControl));
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.descriptionButton = new DevExpress.XtraEditors.SimpleButton();
            this.imageList16x16 = new System.Windows.Forms.ImageList(this.components);
            this.expressionButton = new DevExpress.XtraEditors.SimpleButton();
            this.DescriptionMemoEdit = new System.Windows.Forms.TextBox();
            this.expressionLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.UriTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.EquationMemoEdit = new System.Windows.Forms.TextBox();
            this.NameTextEdit = new System.Windows.Forms.TextBox();
            this.LogicalExprMemoEdit = new System.Windows.Forms.TextBox();
            this.conditionLinkCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.TitleLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.equationLabel = new System.Windows.Forms.Label();
            this.equationButton = new DevExpress.XtraEditors.SimpleButton();
            this.MainLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.TitleLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.TitleLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.LogicalExprLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.NameLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.EquationLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.UriLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.descriptionLabelLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.expressionLabelLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.equationLabelLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonLCI = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UriTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionLinkCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogicalExprLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EquationLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLabelLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expressionLabelLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.equationLabelLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleButtonLCI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 738);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(717, 25);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(50, 20);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.memoEdit2);
            this.layoutControl1.Controls.Add(this.memoEdit1);
            this.layoutControl1.Location = new System.Drawing.Point(2, 1);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(460, 47);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // memoEdit2
            // 
            this.memoEdit2.Location = new System.Drawing.Point(192, 58);
            this.memoEdit2.Name = "memoEdit2";
            this.memoEdit2.Size = new System.Drawing.Size(239, 16);
            this.memoEdit2.StyleController = this.layoutControl1;
            this.memoEdit2.TabIndex = 5;
            // 
            // memoEdit1
            // 
            this.memoEdit1.Location = new System.Drawing.Point(12, 38);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(419, 16);
            this.memoEdit1.StyleController = this.layoutControl1;
            this.memoEdit1.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(460, 47);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(440, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(439, 48);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(439, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(93, 13);
            // 
            // LayoutControl
            // 
            this.LayoutControl.Controls.Add(this.descriptionButton);
            this.LayoutControl.Controls.Add(this.expressionButton);
            this.LayoutControl.Controls.Add(this.DescriptionMemoEdit);
            this.LayoutControl.Controls.Add(this.expressionLabel);
            this.LayoutControl.Controls.Add(this.descriptionLabel);
            this.LayoutControl.Controls.Add(this.UriTextEdit);
            this.LayoutControl.Controls.Add(this.EquationMemoEdit);
            this.LayoutControl.Controls.Add(this.NameTextEdit);
            this.LayoutControl.Controls.Add(this.LogicalExprMemoEdit);
            this.LayoutControl.Controls.Add(this.conditionLinkCombo);
            this.LayoutControl.Controls.Add(this.TitleLabelControl);
            this.LayoutControl.Controls.Add(this.equationLabel);
            this.LayoutControl.Controls.Add(this.equationButton);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Margin = new System.Windows.Forms.Padding(0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1013, 265, 650, 600);
            this.LayoutControl.OptionsCustomizationForm.QuickModeLoadIndicatorSize = new System.Drawing.Size(7, 15);
            this.LayoutControl.OptionsView.IsReadOnly = DevExpress.Utils.DefaultBoolean.True;
            this.LayoutControl.Root = this.MainLayoutControlGroup;
            this.LayoutControl.Size = new System.Drawing.Size(500, 500);
            this.LayoutControl.TabIndex = 0;
            this.LayoutControl.Text = "layoutControl1";
            // 
            // descriptionButton
            // 
            this.descriptionButton.Enabled = false;
            this.descriptionButton.ImageOptions.ImageIndex = 0;
            this.descriptionButton.ImageOptions.ImageList = this.imageList16x16;
            this.descriptionButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.descriptionButton.Location = new System.Drawing.Point(470, 85);
            this.descriptionButton.Margin = new System.Windows.Forms.Padding(0);
            this.descriptionButton.Name = "descriptionButton";
            this.descriptionButton.Size = new System.Drawing.Size(20, 20);
            this.descriptionButton.StyleController = this.LayoutControl;
            this.descriptionButton.TabIndex = 48;
            this.descriptionButton.Click += new System.EventHandler(this.DescriptionButton_Click);
            // 
            // imageList16x16
            // 
            this.imageList16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16x16.ImageStream")));
            this.imageList16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16x16.Images.SetKeyName(0, "");
            // 
            // expressionButton
            // 
            this.expressionButton.Enabled = false;
            this.expressionButton.ImageOptions.ImageIndex = 0;
            this.expressionButton.ImageOptions.ImageList = this.imageList16x16;
            this.expressionButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.expressionButton.Location = new System.Drawing.Point(470, 167);
            this.expressionButton.Name = "expressionButton";
            this.expressionButton.Size = new System.Drawing.Size(20, 20);
            this.expressionButton.StyleController = this.LayoutControl;
            this.expressionButton.TabIndex = 47;
            this.expressionButton.Click += new System.EventHandler(this.ExpressionButton_Click);
            // 
            // DescriptionMemoEdit
            // 
            this.DescriptionMemoEdit.Location = new System.Drawing.Point(12, 107);
            this.DescriptionMemoEdit.Multiline = true;
            this.DescriptionMemoEdit.Name = "DescriptionMemoEdit";
            this.DescriptionMemoEdit.ReadOnly = true;
            this.DescriptionMemoEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DescriptionMemoEdit.Size = new System.Drawing.Size(476, 58);
            this.DescriptionMemoEdit.TabIndex = 46;
            this.DescriptionMemoEdit.TextChanged += new System.EventHandler(this.DescriptionMemoEdit_TextChanged);
            this.DescriptionMemoEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.DescriptionMemoEdit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this.DescriptionMemoEdit.Validating += new System.ComponentModel.CancelEventHandler(this.DescriptionMemoEdit_Validating);
            // 
            // expressionLabel
            // 
            this.expressionLabel.Location = new System.Drawing.Point(10, 167);
            this.expressionLabel.Margin = new System.Windows.Forms.Padding(0);
            this.expressionLabel.MaximumSize = new System.Drawing.Size(0, 15);
            this.expressionLabel.MinimumSize = new System.Drawing.Size(0, 15);
            this.expressionLabel.Name = "expressionLabel";
            this.expressionLabel.Size = new System.Drawing.Size(460, 15);
            this.expressionLabel.TabIndex = 43;
            this.expressionLabel.Text = "expressionLabel";
            this.expressionLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(10, 85);
            this.descriptionLabel.Margin = new System.Windows.Forms.Padding(0);
            this.descriptionLabel.MaximumSize = new System.Drawing.Size(0, 15);
            this.descriptionLabel.MinimumSize = new System.Drawing.Size(0, 15);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(460, 15);
            this.descriptionLabel.TabIndex = 40;
            this.descriptionLabel.Text = "descriptionLabel";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // UriTextEdit
            // 
            this.UriTextEdit.Location = new System.Drawing.Point(12, 391);
            this.UriTextEdit.Name = "UriTextEdit";
            this.UriTextEdit.Properties.ReadOnly = true;
            this.UriTextEdit.Size = new System.Drawing.Size(476, 20);
            this.UriTextEdit.StyleController = this.LayoutControl;
            this.UriTextEdit.TabIndex = 36;
            // 
            // EquationMemoEdit
            // 
            this.EquationMemoEdit.AcceptsTab = true;
            this.EquationMemoEdit.Location = new System.Drawing.Point(12, 271);
            this.EquationMemoEdit.Multiline = true;
            this.EquationMemoEdit.Name = "EquationMemoEdit";
            this.EquationMemoEdit.ReadOnly = true;
            this.EquationMemoEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.EquationMemoEdit.Size = new System.Drawing.Size(476, 60);
            this.EquationMemoEdit.TabIndex = 35;
            this.EquationMemoEdit.TextChanged += new System.EventHandler(this.EquationMemoEdit_TextChanged);
            this.EquationMemoEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.EquationMemoEdit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this.EquationMemoEdit.Validating += new System.ComponentModel.CancelEventHandler(this.EquationMemoEdit_Validating);
            // 
            // NameTextEdit
            // 
            this.NameTextEdit.Location = new System.Drawing.Point(12, 63);
            this.NameTextEdit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.NameTextEdit.Name = "NameTextEdit";
            this.NameTextEdit.ReadOnly = true;
            this.NameTextEdit.Size = new System.Drawing.Size(476, 20);
            this.NameTextEdit.TabIndex = 32;
            this.NameTextEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.NameTextEdit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this.NameTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.NameTextEdit_Validating);
            // 
            // LogicalExprMemoEdit
            // 
            this.LogicalExprMemoEdit.Location = new System.Drawing.Point(12, 189);
            this.LogicalExprMemoEdit.Multiline = true;
            this.LogicalExprMemoEdit.Name = "LogicalExprMemoEdit";
            this.LogicalExprMemoEdit.ReadOnly = true;
            this.LogicalExprMemoEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LogicalExprMemoEdit.Size = new System.Drawing.Size(476, 58);
            this.LogicalExprMemoEdit.TabIndex = 30;
            this.LogicalExprMemoEdit.TextChanged += new System.EventHandler(this.LogicalExprMemoEdit_TextChanged);
            this.LogicalExprMemoEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.LogicalExprMemoEdit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this.LogicalExprMemoEdit.Validating += new System.ComponentModel.CancelEventHandler(this.LogicalExprMemoEdit_Validating);
            // 
            // conditionLinkCombo
            // 
            this.conditionLinkCombo.Location = new System.Drawing.Point(12, 351);
            this.conditionLinkCombo.Name = "conditionLinkCombo";
            this.conditionLinkCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.conditionLinkCombo.Properties.ReadOnly = true;
            this.conditionLinkCombo.Size = new System.Drawing.Size(476, 20);
            this.conditionLinkCombo.StyleController = this.LayoutControl;
            this.conditionLinkCombo.TabIndex = 28;
            this.conditionLinkCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            this.conditionLinkCombo.Validating += new System.ComponentModel.CancelEventHandler(this.ConditionLinkCombo_Validating);
            // 
            // TitleLabelControl
            // 
            this.TitleLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLabelControl.Appearance.ImageList = this.imageList;
            this.TitleLabelControl.Appearance.Options.UseFont = true;
            this.TitleLabelControl.Appearance.Options.UseImageList = true;
            this.TitleLabelControl.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.TitleLabelControl.Location = new System.Drawing.Point(15, 15);
            this.TitleLabelControl.Name = "TitleLabelControl";
            this.TitleLabelControl.Size = new System.Drawing.Size(470, 25);
            this.TitleLabelControl.StyleController = this.LayoutControl;
            this.TitleLabelControl.TabIndex = 9;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // equationLabel
            // 
            this.equationLabel.Location = new System.Drawing.Point(10, 249);
            this.equationLabel.Margin = new System.Windows.Forms.Padding(0);
            this.equationLabel.MaximumSize = new System.Drawing.Size(0, 15);
            this.equationLabel.MinimumSize = new System.Drawing.Size(0, 15);
            this.equationLabel.Name = "equationLabel";
            this.equationLabel.Size = new System.Drawing.Size(460, 15);
            this.equationLabel.TabIndex = 44;
            this.equationLabel.Text = "equationLabel";
            this.equationLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // equationButton
            // 
            this.equationButton.AutoWidthInLayoutControl = true;
            this.equationButton.Enabled = false;
            this.equationButton.ImageOptions.ImageIndex = 0;
            this.equationButton.ImageOptions.ImageList = this.imageList16x16;
            this.equationButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.equationButton.Location = new System.Drawing.Point(470, 249);
            this.equationButton.Margin = new System.Windows.Forms.Padding(0);
            this.equationButton.MaximumSize = new System.Drawing.Size(20, 20);
            this.equationButton.MinimumSize = new System.Drawing.Size(20, 20);
            this.equationButton.Name = "equationButton";
            this.equationButton.Size = new System.Drawing.Size(20, 20);
            this.equationButton.StyleController = this.LayoutControl;
            this.equationButton.TabIndex = 4;
            this.equationButton.Click += new System.EventHandler(this.EquationButton_Click);
            // 
            // MainLayoutControlGroup
            // 
            this.MainLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.MainLayoutControlGroup.GroupBordersVisible = false;
            this.MainLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.TitleLayoutControlGroup,
            this.layoutControlItem1,
            this.LogicalExprLayoutControlItem,
            this.NameLayoutControlItem,
            this.EquationLayoutControlItem,
            this.UriLayoutControlItem,
            this.descriptionLabelLayout,
            this.expressionLabelLayout,
            this.equationLabelLayout,
            this.layoutControlItem10,
            this.emptySpaceItem3,
            this.simpleButtonLCI,
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.MainLayoutControlGroup.Name = "Root";
            this.MainLayoutControlGroup.ShowInCustomizationForm = false;
            this.MainLayoutControlGroup.Size = new System.Drawing.Size(500, 500);
            this.MainLayoutControlGroup.TextVisible = false;
            // 
            // TitleLayoutControlGroup
            // 
            this.TitleLayoutControlGroup.CustomizationFormText = "TitleLayoutControlGroup";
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
            this.TitleLayoutControlItem.CustomizationFormText = "TitleLayoutControlItem";
            this.TitleLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.TitleLayoutControlItem.Name = "TitleLayoutControlItem";
            this.TitleLayoutControlItem.Size = new System.Drawing.Size(474, 29);
            this.TitleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.TitleLayoutControlItem.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.conditionLinkCombo;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 323);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(480, 40);
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(117, 13);
            // 
            // LogicalExprLayoutControlItem
            // 
            this.LogicalExprLayoutControlItem.Control = this.LogicalExprMemoEdit;
            this.LogicalExprLayoutControlItem.Location = new System.Drawing.Point(0, 177);
            this.LogicalExprLayoutControlItem.Name = "LogicalExprLayoutControlItem";
            this.LogicalExprLayoutControlItem.Size = new System.Drawing.Size(480, 62);
            this.LogicalExprLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.LogicalExprLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.LogicalExprLayoutControlItem.TextVisible = false;
            // 
            // NameLayoutControlItem
            // 
            this.NameLayoutControlItem.Control = this.NameTextEdit;
            this.NameLayoutControlItem.Location = new System.Drawing.Point(0, 35);
            this.NameLayoutControlItem.Name = "NameLayoutControlItem";
            this.NameLayoutControlItem.Size = new System.Drawing.Size(480, 40);
            this.NameLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.NameLayoutControlItem.TextSize = new System.Drawing.Size(117, 13);
            // 
            // EquationLayoutControlItem
            // 
            this.EquationLayoutControlItem.Control = this.EquationMemoEdit;
            this.EquationLayoutControlItem.Location = new System.Drawing.Point(0, 259);
            this.EquationLayoutControlItem.Name = "EquationLayoutControlItem";
            this.EquationLayoutControlItem.Size = new System.Drawing.Size(480, 64);
            this.EquationLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.EquationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.EquationLayoutControlItem.TextVisible = false;
            // 
            // UriLayoutControlItem
            // 
            this.UriLayoutControlItem.Control = this.UriTextEdit;
            this.UriLayoutControlItem.Location = new System.Drawing.Point(0, 363);
            this.UriLayoutControlItem.Name = "UriLayoutControlItem";
            this.UriLayoutControlItem.Size = new System.Drawing.Size(480, 40);
            this.UriLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.UriLayoutControlItem.TextSize = new System.Drawing.Size(117, 13);
            // 
            // descriptionLabelLayout
            // 
            this.descriptionLabelLayout.Control = this.descriptionLabel;
            this.descriptionLabelLayout.Location = new System.Drawing.Point(0, 75);
            this.descriptionLabelLayout.Name = "descriptionLabelLayout";
            this.descriptionLabelLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.descriptionLabelLayout.Size = new System.Drawing.Size(460, 20);
            this.descriptionLabelLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.descriptionLabelLayout.TextLocation = DevExpress.Utils.Locations.Bottom;
            this.descriptionLabelLayout.TextSize = new System.Drawing.Size(0, 0);
            this.descriptionLabelLayout.TextToControlDistance = 0;
            this.descriptionLabelLayout.TextVisible = false;
            // 
            // expressionLabelLayout
            // 
            this.expressionLabelLayout.Control = this.expressionLabel;
            this.expressionLabelLayout.ControlAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.expressionLabelLayout.Location = new System.Drawing.Point(0, 157);
            this.expressionLabelLayout.Name = "expressionLabelLayout";
            this.expressionLabelLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.expressionLabelLayout.Size = new System.Drawing.Size(460, 20);
            this.expressionLabelLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.expressionLabelLayout.TextLocation = DevExpress.Utils.Locations.Bottom;
            this.expressionLabelLayout.TextSize = new System.Drawing.Size(0, 0);
            this.expressionLabelLayout.TextToControlDistance = 0;
            this.expressionLabelLayout.TextVisible = false;
            // 
            // equationLabelLayout
            // 
            this.equationLabelLayout.Control = this.equationLabel;
            this.equationLabelLayout.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.equationLabelLayout.Location = new System.Drawing.Point(0, 239);
            this.equationLabelLayout.Name = "equationLabelLayout";
            this.equationLabelLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.equationLabelLayout.Size = new System.Drawing.Size(460, 20);
            this.equationLabelLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.equationLabelLayout.TextLocation = DevExpress.Utils.Locations.Left;
            this.equationLabelLayout.TextSize = new System.Drawing.Size(0, 0);
            this.equationLabelLayout.TextToControlDistance = 0;
            this.equationLabelLayout.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.DescriptionMemoEdit;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 95);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(480, 62);
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 403);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(480, 77);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleButtonLCI
            // 
            this.simpleButtonLCI.Control = this.equationButton;
            this.simpleButtonLCI.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.simpleButtonLCI.CustomizationFormText = "simpleButtonLCI";
            this.simpleButtonLCI.Location = new System.Drawing.Point(460, 239);
            this.simpleButtonLCI.MaxSize = new System.Drawing.Size(20, 20);
            this.simpleButtonLCI.MinSize = new System.Drawing.Size(20, 20);
            this.simpleButtonLCI.Name = "simpleButtonLCI";
            this.simpleButtonLCI.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.simpleButtonLCI.Size = new System.Drawing.Size(20, 20);
            this.simpleButtonLCI.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.simpleButtonLCI.TextLocation = DevExpress.Utils.Locations.Left;
            this.simpleButtonLCI.TextSize = new System.Drawing.Size(0, 0);
            this.simpleButtonLCI.TextVisible = false;
            this.simpleButtonLCI.TrimClientAreaToControl = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.expressionButton;
            this.layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem3.Location = new System.Drawing.Point(460, 157);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(20, 20);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(20, 20);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem3.Size = new System.Drawing.Size(20, 20);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.descriptionButton;
            this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem4.Location = new System.Drawing.Point(460, 75);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(20, 20);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(20, 20);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem4.Size = new System.Drawing.Size(20, 20);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // ConditionPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.Name = "ConditionPropertiesControl";
            this.Size = new System.Drawing.Size(500, 500);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UriTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionLinkCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogicalExprLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EquationLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UriLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLabelLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expressionLabelLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.equationLabelLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleButtonLCI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.MemoEdit memoEdit2;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup MainLayoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlGroup TitleLayoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlItem TitleLayoutControlItem;
        private DevExpress.XtraEditors.LabelControl TitleLabelControl;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.XtraEditors.ComboBoxEdit conditionLinkCombo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox NameTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem NameLayoutControlItem;
        private DevExpress.XtraEditors.TextEdit UriTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem UriLayoutControlItem;
        private System.Windows.Forms.Label descriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem descriptionLabelLayout;
        private System.Windows.Forms.Label expressionLabel;
        private DevExpress.XtraLayout.LayoutControlItem expressionLabelLayout;
        private System.Windows.Forms.Label equationLabel;
        private DevExpress.XtraLayout.LayoutControlItem equationLabelLayout;
        private System.Windows.Forms.TextBox DescriptionMemoEdit;
        private System.Windows.Forms.TextBox EquationMemoEdit;
        private System.Windows.Forms.TextBox LogicalExprMemoEdit;
        private DevExpress.XtraLayout.LayoutControlItem LogicalExprLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem EquationLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.SimpleButton equationButton;
        private DevExpress.XtraLayout.LayoutControlItem simpleButtonLCI;
        private DevExpress.XtraEditors.SimpleButton descriptionButton;
        private DevExpress.XtraEditors.SimpleButton expressionButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private System.Windows.Forms.ImageList imageList16x16;
    }
}
