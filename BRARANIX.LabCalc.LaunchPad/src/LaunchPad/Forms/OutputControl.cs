/*
 * Shows log text in a read-only, multiline text box that fills the control, with a right-click
 * menu to clear, select all and copy. Text reaches the box through WriteLog, either called
 * directly, from process output events via LogDataReceived, or through the TextWriter exposed by
 * TextBoxWriter. WriteLog moves calls made on other threads onto the UI thread before it appends.
 * The constructor builds the menu after InitializeComponent has created the box. Output_MouseDown
 * recomputes which menu items are enabled on a right button press, and ClearOutput brings the
 * hosting dock panel into view before it empties the box.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.LaunchPad.Models;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.LaunchPad.Forms
{
    public class OutputControl : XtraUserControl
    {
        /// <summary>
        /// Has the same signature as WriteLog, so WriteLog can be passed to Control.Invoke.
        /// </summary>
        private delegate void WriteLogDelegate(string logMessage);
        /// <summary>
        /// Created once in the constructor and reused for every cross-thread call.
        /// </summary>
        private readonly WriteLogDelegate writeLogInvokerValue;
        private ContextMenu contextMenu;
        private TextBoxWriter textBoxWriter;
        private MenuItem menuItemSelectAll;
        private MenuItem menuItemClearAll;
        private MenuItem menuItemCopy;
        private IContainer components;
        private TextBox outputBox;
        public OutputControl()
        {
            InitializeComponent();
            writeLogInvokerValue = new WriteLogDelegate(WriteLog);

            // Each item pairs a localized caption with the private handler of the same name.
            menuItemSelectAll = new MenuItem(Strings.SelectAll, MenuItemSelectAll);
            menuItemClearAll = new MenuItem(Strings.ClearAll, MenuItemClearAll);
            menuItemCopy = new MenuItem(Strings.Copy, MenuItemCopy);
            contextMenu = new ContextMenu(new MenuItem[]
            {
                menuItemClearAll, menuItemSelectAll, menuItemCopy
            });
            // Must come after InitializeComponent, because outputBox does not exist until then.
            outputBox.ContextMenu = contextMenu;
            // The writer holds this control, so text written to it ends up in WriteLog.
            textBoxWriter = new TextBoxWriter(this);

        }

        /// <summary>
        /// Each read returns a new synchronized wrapper around the same single writer.
        /// </summary>
        public TextWriter TextBoxWriter => TextWriter.Synchronized(textBoxWriter);

        public void WriteLog(string logMessage)
        {
            // Invoke blocks the caller until the UI thread has run WriteLog again, where
            // InvokeRequired is false and the text is appended.
            if (InvokeRequired)
            {
                Invoke(writeLogInvokerValue, new object[] { logMessage });
            }
            else
            {
                // Every call becomes its own line; for example, Write("a") and then Write("b")
                // through TextBoxWriter show as two lines.
                outputBox.AppendText(logMessage + "\r\n");
            }
        }

        /// <summary>
        /// The signature matches the Process OutputDataReceived and ErrorDataReceived events; a
        /// null Data, sent when the stream closes, is skipped, and any exception is swallowed.
        /// </summary>
        public void LogDataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                if (e != null && e.Data != null)
                {
                    WriteLog(e.Data);
                }
            }
            catch (Exception)
            {
            }
        }

        public void ClearOutput()
        {
            // The panel is shown first so that the user sees the emptied output.
            ShowOutputPanel();
            outputBox.Clear();
        }

        private void ShowOutputPanel()
        {
            if (Parent == null)
            {
                return;
            }
            // Acts only when the grandparent is a DockPanel, making the panel visible and bringing
            // it forward.
            if (Parent?.Parent is DockPanel panel)
            {
                if (panel.Visibility != DockVisibility.Visible)
                {
                    panel.Visibility = DockVisibility.Visible;
                }
                panel.Show();
            }
        }

        /// <summary>
        /// Copy needs a selection, Select All is off once everything is already selected, and Clear
        /// All needs any text at all; an empty box disables all three items.
        /// </summary>
        private void UpdateContextMenu()
        {
            if (outputBox.SelectedText.Length <= 0 && string.IsNullOrEmpty(outputBox.Text))
            {
                menuItemSelectAll.Enabled = false;
                menuItemClearAll.Enabled = false;
                menuItemCopy.Enabled = false;
            }
            else if (outputBox.SelectedText.Length > 0 && !string.IsNullOrEmpty(outputBox.Text) &&
                outputBox.SelectedText == outputBox.Text)
            {
                menuItemSelectAll.Enabled = false;
                menuItemClearAll.Enabled = true;
                menuItemCopy.Enabled = true;
            }
            else if (outputBox.SelectedText.Length > 0 && !string.IsNullOrEmpty(outputBox.Text) &&
                outputBox.SelectedText != outputBox.Text)
            {
                menuItemSelectAll.Enabled = true;
                menuItemClearAll.Enabled = true;
                menuItemCopy.Enabled = true;
            }
            else if (outputBox.SelectedText.Length <= 0 && !string.IsNullOrEmpty(outputBox.Text))
            {
                menuItemSelectAll.Enabled = true;
                menuItemClearAll.Enabled = true;
                menuItemCopy.Enabled = false;
            }
            else if (string.IsNullOrEmpty(outputBox.Text))
            {
                menuItemSelectAll.Enabled = false;
                menuItemClearAll.Enabled = false;
                menuItemCopy.Enabled = false;
            }
        }

        private void Output_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    UpdateContextMenu();
                }
            }
            catch
            {
            }
        }

        private void MenuItemCopy(object sender, EventArgs e)
        {
            try
            {
                outputBox.Copy();
            }
            catch
            {
            }
        }

        private void MenuItemSelectAll(object sender, EventArgs e)
        {
            try
            {
                // The box gets focus so that the new selection is drawn highlighted.
                outputBox.SelectAll();
                outputBox.Focus();
            }
            catch
            {
            }
        }

        private void MenuItemClearAll(object sender, EventArgs e)
        {
            try
            {
                // Unlike ClearOutput, this does not show the dock panel.
                outputBox.Text = string.Empty;
            }
            catch
            {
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
            outputBox = new TextBox();
            SuspendLayout();
            outputBox.BackColor = SystemColors.Desktop;
            outputBox.BorderStyle = BorderStyle.FixedSingle;
            outputBox.Dock = DockStyle.Fill;
            outputBox.ForeColor = SystemColors.ControlLightLight;
            outputBox.Location = new Point(0, 0);
            outputBox.Multiline = true;
            outputBox.Name = "outputBox";
            outputBox.ReadOnly = true;
            outputBox.ScrollBars = ScrollBars.Vertical;
            outputBox.Size = new Size(150, 150);
            outputBox.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(outputBox);
            Name = "OutputPanel";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
