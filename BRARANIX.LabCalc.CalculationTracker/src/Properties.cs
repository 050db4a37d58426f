using System.Windows.Forms;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using BRARANIX.LabCalc.Environment.Localizaton;
using DevExpress.XtraEditors;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Properties page: where the open tracker file lies, when it was written, and the test,
    /// instance, session id and overall status it records.
    /// </summary>
    public class Properties : XtraUserControl
    {
        /// <summary>
        /// The page builds its controls once, here. A later change to the tracker file is not
        /// reflected until a new page is created.
        /// </summary>
        public Properties(TrackerFile trackerFile)
        {
            GeneralPropertiesControl propertiesControl = new GeneralPropertiesControl();
            Controls.Add(propertiesControl);
            Controls.Add(new Label { Text = Strings.CalculationTracker_PageProperties, Dock = DockStyle.Top, AutoSize = true, Font = Manager.Instance.FontHeader2, ForeColor = Manager.Instance.ColorHeader2 });
            // With no tracker file, the page shows only the header and an empty property grid.
            if (trackerFile != null)
            {
                propertiesControl.SelectedObject = new TrackerFilePropertiesModel
                {
                    FileLocation = trackerFile.FullPathToFile,
                    FileDateModified = System.IO.File.GetLastWriteTime(trackerFile.FullPathToFile).ToString(),
                    TestName = trackerFile.TestName,
                    Instance = trackerFile.InstanceName,
                    SessionID = trackerFile.Ssid,
                    Status = trackerFile.FileResult.ToString()
                };
            }
        }

        /// <summary>
        /// The control is disposed, so it must not be used after Close.
        /// </summary>
        public void Close()
        {
            Dispose();
        }
    }
}
