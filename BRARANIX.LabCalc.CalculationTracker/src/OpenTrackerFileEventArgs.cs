using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Asks the main window to open a tracker file.
    /// </summary>
    public class OpenTrackerFileEventArgs : EventArgs
    {
        public OpenTrackerFileEventArgs(string filePath)
        {
            FilePath = filePath;
        }

        /// <summary>
        /// Full path of the tracker file (.ltf) to open.
        /// </summary>
        public string FilePath { get; }
    }
}
