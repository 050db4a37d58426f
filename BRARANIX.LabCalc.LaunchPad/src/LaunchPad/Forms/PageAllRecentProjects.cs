/*
 * A page with a search text box and a caption that shows the number of recent projects in the
 * LaunchPadModel passed to the constructor. The designer layout is built first, and then
 * InitializeControls fills in the caption, so the model has to be stored before that call.
 */
using BRARANIX.LabCalc.LaunchPad.Models;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.LaunchPad.Forms
{
    public class PageAllRecentProjects : XtraUserControl
    {
        private LaunchPadModel model;
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private TextEdit textEdit1;
        private LayoutControlItem SearchTextBox;
        private SimpleLabelItem CollectionAllRecentProjects;
        public PageAllRecentProjects(LaunchPadModel model)
        {
            InitializeComponent();
            this.model = model;
            InitializeControls();
        }

        private void InitializeControls()
        {
            // Both placeholders receive the RecentProjects count; if the model or its list is
            // null, both values are null and string.Format renders them as empty.
            CollectionAllRecentProjects.Text = string.Format(Strings.CollectionAllRecentProj0From1, model?.RecentProjects?.Count, model?.RecentProjects?.Count);
        }

        public void ProjectStatusChanged(LaunchProject project, ProjectExecutionStatusEnum status)
        {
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
            components = new System.ComponentModel.Container();
            layoutControl1 = new LayoutControl();
            layoutControlGroup1 = new LayoutControlGroup();
            CollectionAllRecentProjects = new SimpleLabelItem();
            textEdit1 = new TextEdit();
            SearchTextBox = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)CollectionAllRecentProjects).BeginInit();
            ((ISupportInitialize)textEdit1.Properties).BeginInit();
            ((ISupportInitialize)SearchTextBox).BeginInit();
            SuspendLayout();
            layoutControl1.Controls.Add(textEdit1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(578, 313);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { SearchTextBox, CollectionAllRecentProjects });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new Size(578, 313);
            layoutControlGroup1.TextVisible = false;
            CollectionAllRecentProjects.AllowHotTrack = false;
            CollectionAllRecentProjects.Location = new Point(0, 0);
            CollectionAllRecentProjects.Name = "CollectionAllRecentProjects";
            CollectionAllRecentProjects.Size = new Size(558, 17);
            CollectionAllRecentProjects.Text = "Collection: AllRecentProjects ";
            CollectionAllRecentProjects.TextSize = new Size(140, 13);
            textEdit1.Location = new Point(12, 29);
            textEdit1.Name = "textEdit1";
            textEdit1.Size = new Size(554, 20);
            textEdit1.StyleController = layoutControl1;
            textEdit1.TabIndex = 4;
            SearchTextBox.Control = textEdit1;
            SearchTextBox.Location = new Point(0, 17);
            SearchTextBox.Name = "SearchTextBox";
            SearchTextBox.Size = new Size(558, 276);
            SearchTextBox.Text = "Search";
            SearchTextBox.TextSize = new Size(0, 0);
            SearchTextBox.TextVisible = false;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "PageAllRecentProjects";
            Size = new Size(578, 313);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)CollectionAllRecentProjects).EndInit();
            ((ISupportInitialize)textEdit1.Properties).EndInit();
            ((ISupportInitialize)SearchTextBox).EndInit();
            ResumeLayout(false);
        }
    }
}
