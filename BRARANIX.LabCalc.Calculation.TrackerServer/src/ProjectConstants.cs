/*
 * Holds one icon file name, exposed as a mutable static field.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    public class ProjectConstants
    {
        public ProjectConstants()
        {
        }

        public static string HealthMonitorIcon = "CurentSettings.ico";
    }
}
