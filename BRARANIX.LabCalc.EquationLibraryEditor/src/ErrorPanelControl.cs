/*
 * Provides a read-only, console-style text panel that collects log lines and lets the user select,
 * copy or clear them from a right-click menu. Lines can come from any thread: WriteLog re-posts
 * itself to the control's owner thread through a cached delegate before appending. LogDataReceived
 * matches the signature of the process output events, so it can be subscribed directly to a child
 * process's output and error streams. ClearOutput also makes the surrounding dock panel visible.
 * Each right mouse press recomputes which menu items are enabled from the current text and
 * selection.
 */
using System;
using BRARANIX.LabCalc.Environment.Localizaton;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using System.Drawing;
using System.ComponentModel;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class ErrorPanelControl : DevExpress.XtraEditors.XtraUserControl
	{
        /// <summary>
        /// Matches WriteLog's signature so that Control.Invoke can call WriteLog back on the UI
        /// thread.
        /// </summary>
        private delegate void WriteLogDelegate(string logMessage);

        /// <summary>
        /// Built once in the constructor rather than on every cross-thread call.
        /// </summary>
        private WriteLogDelegate writeLogInvokerValue = null;

        private ContextMenu contextMenu = null;
        private MenuItem menuItemSelectAll = null;
        private MenuItem menuItemClearAll = null;
        private MenuItem menuItemCopy = null;

        private System.ComponentModel.IContainer components = null;
        private TextBox tb_Output;

        /// <summary>
        /// The menu lists Clear All first, then Select All and Copy; the items are kept in fields
        /// so UpdateContextMenu can enable or disable them later.
        /// </summary>
        public ErrorPanelControl()
		{
			InitializeComponent();
            writeLogInvokerValue = new WriteLogDelegate(WriteLog);

            menuItemSelectAll = new MenuItem(Strings.SelectAll, new System.EventHandler(MenuItemSelectAll));

            menuItemClearAll = new MenuItem(Strings.ClearAll, new System.EventHandler(MenuItemClearAll));

            menuItemCopy = new MenuItem(Strings.Copy, new System.EventHandler(MenuItemCopy));

            MenuItem[] menuItemArray = new MenuItem[] { menuItemClearAll, menuItemSelectAll, menuItemCopy };
            contextMenu = new ContextMenu(menuItemArray);

            tb_Output.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Makes the panel visible before emptying it, so whatever is logged next can be seen.
        /// </summary>
        public void ClearOutput()
        {
            ShowErrorPanel();
            tb_Output.Clear();
        }

        /// <summary>
        /// Invoke is synchronous, so a background caller waits until the UI thread has appended the
        /// line; on that thread InvokeRequired is false and the else branch runs.
        /// </summary>
        public void WriteLog(string logMessage)
        {
            // Since this method modifies a control it must be marshaled to the
            // owner thread via Invoke
            if (this.InvokeRequired)
            {
                this.Invoke(this.writeLogInvokerValue, logMessage);
            }
            else
            {
                // Each message becomes its own line because a "\r\n" break is appended after it.
                tb_Output.AppendText(logMessage + "\r\n");
            }
        }

        /// <summary>
        /// To be used when the Process's event handler for received output data is invoked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LogDataReceived(object sender, DataReceivedEventArgs e)
        {
            // A null Data value is skipped, as process output events report the end of a stream
            // that way; every exception is swallowed so none escapes into the event's caller.
            try
            {
                if (e == null)
                    return;
                if (e.Data == null)
                    return;

                WriteLog(e.Data);
            }
            catch(System.Exception ex)
            {
                // Nothing to do here
            }
        }

        /// <summary>
        /// Looks two levels up for a dock panel and turns it visible when it is hidden; if either
        /// parent is missing or is not a dock panel, nothing happens.
        /// </summary>
        private void ShowErrorPanel()
        {
            if (Parent == null)
                return;
            DevExpress.XtraBars.Docking.DockPanel panel = Parent.Parent as DevExpress.XtraBars.Docking.DockPanel;
            if (panel != null)
            {
                if (panel.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Visible)
                {
                    panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                }
            }
        }

        /// <summary>
        ///  Updates the enable/disable state of the context menu items
        /// </summary>
        void UpdateContextMenu()
        {

            // There is no text selected
            // There is no text in the text box
            if ((tb_Output.SelectedText.Length <= 0) &&
                (String.IsNullOrEmpty(tb_Output.Text))
                )
            {
                // For example, with "abc" in the box and "b" selected, the third branch runs and
                // all three items are enabled; once everything is selected, Select All is turned
                // off.
                menuItemSelectAll.Enabled = false;
                menuItemClearAll.Enabled = false;
                menuItemCopy.Enabled = false;
            }
            // There is text selected
            // There is text in the text box
            // Selected text is same as text in text box
            else if ((tb_Output.SelectedText.Length > 0) &&
                    (!String.IsNullOrEmpty(tb_Output.Text)) &&
                    (tb_Output.SelectedText == tb_Output.Text)
                    )
            {
                menuItemSelectAll.Enabled = false;
                menuItemClearAll.Enabled = true;
                menuItemCopy.Enabled = true;
            }
            // There is text selected
            // There is text in the text box
            // Selected text is not same as text in text box
            else if ((tb_Output.SelectedText.Length > 0) &&
                (!String.IsNullOrEmpty(tb_Output.Text)) &&
                (tb_Output.SelectedText != tb_Output.Text)
                )
            {
                menuItemSelectAll.Enabled = true;
                menuItemClearAll.Enabled = true;
                menuItemCopy.Enabled = true;
            }
            // There no text selected
            // There text in the text box
            else if ((tb_Output.SelectedText.Length <= 0) &&
                (!String.IsNullOrEmpty(tb_Output.Text)))
            {
                menuItemSelectAll.Enabled = true;
                menuItemClearAll.Enabled = true;
                menuItemCopy.Enabled = false;
            }
            // Text box is empty
            else if (String.IsNullOrEmpty(tb_Output.Text))
            {
                menuItemSelectAll.Enabled = false;
                menuItemClearAll.Enabled = false;
                menuItemCopy.Enabled = false;
            }
        }

        /// <summary>
        /// Only a right button press refreshes the menu, which happens before the context menu
        /// opens; any failure leaves the previous item states unchanged.
        /// </summary>
        private void Output_MouseDown(object sender, MouseEventArgs mouseEventArgs)
        {
            try
            {
                // If this is not an expected event type, return
                if (mouseEventArgs.Button != MouseButtons.Right)
                    return;

                UpdateContextMenu();
            }
            catch
            {
                // Nothing to do here
            }
        }

        /// <summary>
        /// Copies only the current selection to the clipboard, and errors are swallowed.
        /// </summary>
        private void MenuItemCopy(Object Sender, System.EventArgs e)
        {
            try
            {
                this.tb_Output.Copy();
            }
            catch
            {
                // Nothing to do here
            }
        }

        /// <summary>
        /// Focus is set after selecting so that the highlighted selection is shown in the text box.
        /// </summary>
        private void MenuItemSelectAll(Object sender, System.EventArgs e)
        {
            try
            {
                this.tb_Output.SelectAll();
                this.tb_Output.Focus();
            }
            catch
            {
                // Nothing to do here
            }
        }

        /// <summary>
        /// Unlike ClearOutput, this leaves the dock panel's visibility as it is.
        /// </summary>
        private void MenuItemClearAll(Object Sender, System.EventArgs e)
        {
            try
            {
                this.tb_Output.Text = String.Empty;
            }
            catch
            {
                // Nothing to do here
            }
        }

        /// <summary>
        /// Disposing the components container releases whatever was registered in it; the context
        /// menu is not added to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The box fills the control and is read-only, so the user cannot type into it; the
        /// MouseDown hook wired up here is what keeps the context menu states current.
        /// </summary>
        private void InitializeComponent()
        {
            this.tb_Output = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tb_Output
            // 
            this.tb_Output.BackColor = System.Drawing.Color.Black;
            this.tb_Output.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Output.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.tb_Output.ForeColor = System.Drawing.Color.White;
            this.tb_Output.Location = new System.Drawing.Point(0, 0);
            this.tb_Output.Multiline = true;
            this.tb_Output.Name = "tb_Output";
            this.tb_Output.ReadOnly = true;
            this.tb_Output.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Output.Size = new System.Drawing.Size(150, 150);
            this.tb_Output.TabIndex = 21;
            this.tb_Output.MouseDown += new System.Windows.Forms.MouseEventHandler(Output_MouseDown);
            // 
            // ErrorPanelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tb_Output);
            this.Name = "ErrorPanelControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
