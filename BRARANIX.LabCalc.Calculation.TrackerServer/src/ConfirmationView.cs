using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    public interface IConfirmationView
    {
        void SetHeader(string header);
        void SetContent(string content);
        void ShowView();
        DialogResult Result { get; }
    }

    /// <summary>
    /// A Yes/No question; Result holds the answer after ShowView.
    /// </summary>
    public class ConfirmationView : Form, IConfirmationView
    {
        private readonly Label contentLabel;

        public ConfirmationView()
        {
            Width = 420;
            Height = 160;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            contentLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            Controls.Add(contentLabel);
            // With RightToLeft flow, the first button added sits rightmost, so No appears to the
            // right of Yes.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var noButton = new Button { Text = "No", DialogResult = DialogResult.No };
            var yesButton = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
            buttons.Controls.Add(noButton);
            buttons.Controls.Add(yesButton);
            Controls.Add(buttons);
            // Enter answers Yes and Esc answers No. Yes holds the focus when the dialog opens.
            AcceptButton = yesButton;
            ActiveControl = yesButton;
            CancelButton = noButton;
        }

        public DialogResult Result { get; private set; }

        public void SetHeader(string header)
        {
            Text = header;
        }

        public void SetContent(string content)
        {
            contentLabel.Text = content;
        }

        public void ShowView()
        {
            // Before the first ShowView, Result is None. Closing through the title bar gives
            // Cancel, so callers can see a value other than Yes or No.
            Result = ShowDialog();
        }
    }
}
