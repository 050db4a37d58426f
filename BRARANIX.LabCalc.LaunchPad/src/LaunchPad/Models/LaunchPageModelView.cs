using BRARANIX.LabCalc.Environment;

namespace BRARANIX.LabCalc.LaunchPad.Models
{
    /// <summary>
    /// The numeric values are explicit and may be stored or compared as integers, so they should
    /// stay unchanged.
    /// </summary>
    public enum LaunchPageTypeEnum
    {
        //LaunchPad welcome page. Shows links to create projects + open existing projects.
        PageAllRecentProjects = 0,

        //Shows list of CS to create project with (left) + project info (right).
        PageParticularProject = 1,

        //Shows all instances available (left) + list of projects in selected instance (right).
        PageAllInstances = 2,

        //Shows list of CS to create project with in selected instance (left) + project list in selected instance (right).
        PageParticularInstance = 3,
    }

    public enum SelectedItemTypeEnum
    {
        Project = 0,
        CalcSet = 1
    }

    public enum ProjectExecutionStatusEnum
    {
        Idle = 0,
        Executing = 1
    }
}
