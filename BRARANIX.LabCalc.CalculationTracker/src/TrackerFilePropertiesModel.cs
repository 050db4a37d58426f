using System.ComponentModel;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// This class is the model behind the property grid for the tracker UI
    /// </summary>
    public class TrackerFilePropertiesModel
    {
        /// <summary>
        /// The location of the file selected
        /// </summary>
        [ReadOnly(true),
            LocalizedDisplayName("TrackerFileProperties_FileLocation"),
            LocalizedCategory("TrackerFileProperties_Category_TrackerFileProperties")]
        public string FileLocation { get; set; }
        /// <summary>
        /// The DateTime of last modification
        /// </summary>
        [ReadOnly(true),
            LocalizedDisplayName("TrackerFileProperties_FileDateModified"),
            LocalizedCategory("TrackerFileProperties_Category_TrackerFileProperties")]
        public string FileDateModified { get; set; }
        /// <summary>
        /// The Name of the Test Tracked in the file
        /// </summary>
        [ReadOnly(true),
            LocalizedDisplayName("TrackerFileProperties_TestName"),
            LocalizedCategory("TrackerFileProperties_Category_TrackerFileProperties")]
        public string TestName { get; set; }
        /// <summary>
        /// The Instance of the calculation that was performed to generate a tracker file
        /// </summary>
        [ReadOnly(true),
            LocalizedDisplayName("TrackerFileProperties_Instance"),
            LocalizedCategory("TrackerFileProperties_Category_TrackerFileProperties")]
        public string Instance { get; set; }
        /// <summary>
        /// The Session ID for the current log section in the tracker file
        /// </summary>
        [ReadOnly(true),
            LocalizedDisplayName("TrackerFileProperties_Ssid"),
            LocalizedCategory("TrackerFileProperties_Category_TrackerFileProperties")]
        public string SessionID { get; set; }
        /// <summary>
        /// The Status
        /// </summary>
        [ReadOnly(true),
            LocalizedDisplayName("TrackerFileProperties_Status"),
            LocalizedCategory("TrackerFileProperties_Category_TrackerFileProperties")]
        public string Status { get; set; }
    }
}
