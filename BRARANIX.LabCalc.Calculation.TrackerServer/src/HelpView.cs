using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    public interface IHelpView
    {
        void SetHeader(string header);
        void SetContent(string content);
        void ShowView();
    }

    /// <summary>
    /// Shows a text read-only in a dialog.
    /// </summary>
    public class HelpView : Form, IHelpView
    {
        private readonly TextBox contentBox;

        public HelpView()
        {
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterScreen;
            // No wrapping and both scroll bars, so long lines scroll sideways. TabStop is off,
            // which keeps focus away from the text.
            contentBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, TabStop = false, ScrollBars = ScrollBars.Both, WordWrap = false };
            Controls.Add(contentBox);
            // Close returns Cancel, and Esc does the same.
            var closeButton = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(closeButton);
            CancelButton = closeButton;
        }

        public void SetHeader(string header)
        {
            Text = header;
        }

        public void SetContent(string content)
        {
            contentBox.Text = content;
        }

        public void ShowView()
        {
            ShowDialog();
        }
    }
}
