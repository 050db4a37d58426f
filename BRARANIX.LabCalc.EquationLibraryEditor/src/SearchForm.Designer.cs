namespace BRARANIX.LabCalc.Equation.Library.UI
{
    partial class SearchForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            this.SearchFormBehavior = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.allResultsListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.listBoxToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.findAllButton = new DevExpress.XtraEditors.SimpleButton();
            this.findNextButton = new DevExpress.XtraEditors.SimpleButton();
            this.closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.MatchTextCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.searchBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.closeButtLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.findNextButtLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.searchComboLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.matchTextLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.findAllButtonLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.listBoxLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.listBoxLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SearchFormBehavior)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allResultsListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MatchTextCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButtLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.findNextButtLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchComboLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchTextLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.findAllButtonLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.allResultsListBox);
            this.layoutControl1.Controls.Add(this.findAllButton);
            this.layoutControl1.Controls.Add(this.findNextButton);
            this.layoutControl1.Controls.Add(this.closeButton);
            this.layoutControl1.Controls.Add(this.MatchTextCheckBox);
            this.layoutControl1.Controls.Add(this.searchBox);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(993, 0, 759, 1050);
            this.layoutControl1.OptionsView.GroupStyle = DevExpress.Utils.GroupStyle.Title;
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(681, 641);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            this.layoutControl1.GroupExpandChanging += new DevExpress.XtraLayout.Utils.LayoutGroupCancelEventHandler(this.LayoutControl1_GroupExpandChanging);
            // 
            // allResultsListBox
            // 
            this.allResultsListBox.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.allResultsListBox.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.allResultsListBox.Appearance.BackColor2 = System.Drawing.Color.Gray;
            this.allResultsListBox.Appearance.Options.UseTextOptions = true;
            this.allResultsListBox.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.allResultsListBox.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Standard;
            this.allResultsListBox.HorizontalScrollbar = true;
            this.allResultsListBox.ItemAutoHeight = true;
            this.allResultsListBox.Location = new System.Drawing.Point(11, 118);
            this.allResultsListBox.Margin = new System.Windows.Forms.Padding(0);
            this.allResultsListBox.Name = "allResultsListBox";
            this.allResultsListBox.Size = new System.Drawing.Size(659, 512);
            this.allResultsListBox.StyleController = this.layoutControl1;
            this.allResultsListBox.TabIndex = 6;
            this.allResultsListBox.ToolTipController = this.listBoxToolTipController;
            this.allResultsListBox.SelectedIndexChanged += new System.EventHandler(this.AllResultsListBox_SelectedIndexChanged);
            this.allResultsListBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.AllResultsListBox_DrawItem);
            this.allResultsListBox.DoubleClick += new System.EventHandler(this.AllResultsListBox_DoubleClick);
            this.allResultsListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AllResultsListBox_KeyDown);
            // 
            // listBoxToolTipController
            // 
            this.listBoxToolTipController.AllowHtmlText = true;
            this.listBoxToolTipController.AutoPopDelay = 600000;
            this.listBoxToolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.listBoxToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ListBoxToolTipController_GetActiveObjectInfo);
            // 
            // findAllButton
            // 
            this.findAllButton.Location = new System.Drawing.Point(493, 62);
            this.findAllButton.Name = "findAllButton";
            this.findAllButton.Size = new System.Drawing.Size(86, 22);
            this.findAllButton.StyleController = this.layoutControl1;
            this.findAllButton.TabIndex = 5;
            this.findAllButton.Text = "Find &all";
            this.findAllButton.Click += new System.EventHandler(this.FindAllButton_Click);
            // 
            // findNextButton
            // 
            this.findNextButton.Location = new System.Drawing.Point(403, 62);
            this.findNextButton.Name = "findNextButton";
            this.findNextButton.Size = new System.Drawing.Size(86, 22);
            this.findNextButton.StyleController = this.layoutControl1;
            this.findNextButton.TabIndex = 2;
            this.findNextButton.Text = "Find &next";
            this.findNextButton.Click += new System.EventHandler(this.FindNextButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(583, 62);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(86, 22);
            this.closeButton.StyleController = this.layoutControl1;
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "&Close";
            this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // MatchTextCheckBox
            // 
            this.MatchTextCheckBox.Location = new System.Drawing.Point(65, 38);
            this.MatchTextCheckBox.Name = "MatchTextCheckBox";
            this.MatchTextCheckBox.Properties.Caption = "Match entire text";
            this.MatchTextCheckBox.Size = new System.Drawing.Size(604, 20);
            this.MatchTextCheckBox.StyleController = this.layoutControl1;
            this.MatchTextCheckBox.TabIndex = 1;
            this.MatchTextCheckBox.CheckedChanged += new System.EventHandler(this.MatchTextCheckBox_CheckedChanged);
            // 
            // searchBox
            // 
            this.searchBox.Location = new System.Drawing.Point(62, 12);
            this.searchBox.Name = "searchBox";
            this.searchBox.Properties.AutoComplete = false;
            this.searchBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.searchBox.Properties.CaseSensitiveSearch = true;
            this.searchBox.Properties.DropDownRows = 5;
            this.searchBox.Size = new System.Drawing.Size(607, 20);
            this.searchBox.StyleController = this.layoutControl1;
            this.searchBox.TabIndex = 0;
            this.searchBox.EditValueChanged += new System.EventHandler(this.SearchBox_EditValueChanged);
            this.searchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchBox_KeyDown);
            // 
            // Root
            // 
            this.Root.AllowDrawBackground = false;
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.closeButtLayout,
            this.findNextButtLayout,
            this.emptySpaceItem2,
            this.searchComboLayout,
            this.matchTextLayout,
            this.emptySpaceItem1,
            this.findAllButtonLayout,
            this.listBoxLayoutGroup});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(681, 641);
            this.Root.TextVisible = false;
            // 
            // closeButtLayout
            // 
            this.closeButtLayout.Control = this.closeButton;
            this.closeButtLayout.Location = new System.Drawing.Point(571, 50);
            this.closeButtLayout.MaxSize = new System.Drawing.Size(90, 26);
            this.closeButtLayout.MinSize = new System.Drawing.Size(90, 26);
            this.closeButtLayout.Name = "closeButtLayout";
            this.closeButtLayout.Size = new System.Drawing.Size(90, 26);
            this.closeButtLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.closeButtLayout.TextSize = new System.Drawing.Size(0, 0);
            this.closeButtLayout.TextVisible = false;
            // 
            // findNextButtLayout
            // 
            this.findNextButtLayout.Control = this.findNextButton;
            this.findNextButtLayout.Location = new System.Drawing.Point(391, 50);
            this.findNextButtLayout.MaxSize = new System.Drawing.Size(90, 26);
            this.findNextButtLayout.MinSize = new System.Drawing.Size(90, 26);
            this.findNextButtLayout.Name = "findNextButtLayout";
            this.findNextButtLayout.Size = new System.Drawing.Size(90, 26);
            this.findNextButtLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.findNextButtLayout.TextSize = new System.Drawing.Size(0, 0);
            this.findNextButtLayout.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 50);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(391, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // searchComboLayout
            // 
            this.searchComboLayout.Control = this.searchBox;
            this.searchComboLayout.CustomizationFormText = "searchComboLayout";
            this.searchComboLayout.Location = new System.Drawing.Point(0, 0);
            this.searchComboLayout.Name = "searchComboLayout";
            this.searchComboLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.searchComboLayout.Size = new System.Drawing.Size(661, 26);
            this.searchComboLayout.Text = "Find what";
            this.searchComboLayout.TextSize = new System.Drawing.Size(47, 13);
            // 
            // matchTextLayout
            // 
            this.matchTextLayout.Control = this.MatchTextCheckBox;
            this.matchTextLayout.Location = new System.Drawing.Point(53, 26);
            this.matchTextLayout.Name = "matchTextLayout";
            this.matchTextLayout.Size = new System.Drawing.Size(608, 24);
            this.matchTextLayout.TextSize = new System.Drawing.Size(0, 0);
            this.matchTextLayout.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 26);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(53, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(53, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(53, 24);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // findAllButtonLayout
            // 
            this.findAllButtonLayout.Control = this.findAllButton;
            this.findAllButtonLayout.Location = new System.Drawing.Point(481, 50);
            this.findAllButtonLayout.MaxSize = new System.Drawing.Size(90, 26);
            this.findAllButtonLayout.MinSize = new System.Drawing.Size(90, 26);
            this.findAllButtonLayout.Name = "findAllButtonLayout";
            this.findAllButtonLayout.Size = new System.Drawing.Size(90, 26);
            this.findAllButtonLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.findAllButtonLayout.TextSize = new System.Drawing.Size(0, 0);
            this.findAllButtonLayout.TextVisible = false;
            // 
            // listBoxLayoutGroup
            // 
            this.listBoxLayoutGroup.AllowCustomizeChildren = false;
            this.listBoxLayoutGroup.AllowDrawBackground = false;
            this.listBoxLayoutGroup.ExpandButtonVisible = true;
            this.listBoxLayoutGroup.GroupStyle = DevExpress.Utils.GroupStyle.Title;
            this.listBoxLayoutGroup.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.listBoxLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.listBoxLayout});
            this.listBoxLayoutGroup.Location = new System.Drawing.Point(0, 76);
            this.listBoxLayoutGroup.Name = "listBoxLayoutGroup";
            this.listBoxLayoutGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.listBoxLayoutGroup.Size = new System.Drawing.Size(661, 545);
            this.listBoxLayoutGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 0);
            // 
            // listBoxLayout
            // 
            this.listBoxLayout.Control = this.allResultsListBox;
            this.listBoxLayout.Location = new System.Drawing.Point(0, 0);
            this.listBoxLayout.MinSize = new System.Drawing.Size(54, 4);
            this.listBoxLayout.Name = "listBoxLayout";
            this.listBoxLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.listBoxLayout.Size = new System.Drawing.Size(659, 512);
            this.listBoxLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.listBoxLayout.TextSize = new System.Drawing.Size(0, 0);
            this.listBoxLayout.TextVisible = false;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.SearchFormBehavior.SetBehaviors(this, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.Behaviors.Common.PersistenceBehavior.Create(typeof(DevExpress.Utils.BehaviorSource.PersistenceBehaviorSourceForForm), null, DevExpress.Utils.Behaviors.Common.Storage.File, DevExpress.Utils.DefaultBoolean.Default)))});
            this.ClientSize = new System.Drawing.Size(681, 641);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.ShowIcon = false;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1500, 1130);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 155);
            this.Name = "SearchForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SearchForm";
            this.Load += new System.EventHandler(this.SearchForm_Load);
            this.Shown += new System.EventHandler(this.SearchForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.SearchFormBehavior)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.allResultsListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MatchTextCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButtLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.findNextButtLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchComboLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchTextLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.findAllButtonLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.Utils.Behaviors.BehaviorManager SearchFormBehavior;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton findNextButton;
        private DevExpress.XtraEditors.SimpleButton closeButton;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem closeButtLayout;
        private DevExpress.XtraLayout.LayoutControlItem findNextButtLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem searchComboLayout;
        private DevExpress.XtraEditors.CheckEdit MatchTextCheckBox;
        private DevExpress.XtraLayout.LayoutControlItem matchTextLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.ComboBoxEdit searchBox;
        private DevExpress.XtraEditors.SimpleButton findAllButton;
        private DevExpress.XtraLayout.LayoutControlItem findAllButtonLayout;
        private DevExpress.XtraEditors.ListBoxControl allResultsListBox;
        private DevExpress.XtraLayout.LayoutControlItem listBoxLayout;
        private DevExpress.XtraLayout.LayoutControlGroup listBoxLayoutGroup;
        private DevExpress.Utils.ToolTipController listBoxToolTipController;
        private DevExpress.Utils.ImageCollection imageCollection1;
    }
}
