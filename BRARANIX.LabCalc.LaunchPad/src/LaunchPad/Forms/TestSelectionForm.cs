using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.LaunchPad.Models;
using DevExpress.XtraEditors;

namespace BRARANIX.LabCalc.LaunchPad.Forms
{
    /// <summary>
    /// Lists the tests found in the cache; after OK, SelectedTest holds the name of the chosen one.
    /// </summary>
    public class TestSelectionForm : XtraForm
    {
        private readonly ListBox testList = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public TestSelectionForm(TestInfo[] tests)
        {
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Text = Strings.TestNameSelector;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            testList.Items.AddRange(tests);
            // The first test is preselected, so OK returns it without a click. With an empty array
            // nothing is selected and SelectedTest is null.
            if (tests.Length > 0) testList.SelectedIndex = 0;
            // Setting DialogResult closes the modal form, so a double-click acts like OK.
            testList.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            Controls.Add(testList);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
        }

        public string SelectedTest => (testList.SelectedItem as TestInfo)?.Name;
    }
}
