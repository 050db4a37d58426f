#pragma warning disable 1591
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;

    /// <summary>
    /// Bit flags that can be combined, for example ShowUnit | ShowDataType = 3; NameOnly is 0,
    /// meaning no flags set.
    /// </summary>
    [Flags]
    public enum NodeRenderingFeatures
    {
        /// <summary>
        /// Display name of source node items only.
        /// </summary>
        NameOnly = 0,

        /// <summary>
        /// Display unit.
        /// </summary>
        ShowUnit = 1,

        /// <summary>
        /// Display type of vector data.
        /// </summary>
        ShowDataType = 2,

        /// <summary>
        /// Display different properties specific to particular vector.
        /// </summary>
        ShowProperties = 4
    }
}
