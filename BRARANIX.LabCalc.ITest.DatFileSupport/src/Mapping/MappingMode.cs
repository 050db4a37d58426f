namespace BRARANIX.LabCalc.ITest.DatFileSupport.Mapping
{
    /// <summary>
    /// The mapping mode - describes whether the mapping will be used during import (input), export (output) or both.
    /// </summary>
    public enum MappingMode
    {
        /// <summary>
        /// Used during dat file import
        /// </summary>
        Import = 0,

        /// <summary>
        /// Used during dat file export
        /// </summary>
        Export = 1,

        /// <summary>
        /// Could be used for both import and export
        /// </summary>
        Both = 2,
        
        /// <summary>
        /// Mapping ignored (not used).
        /// </summary>
        None = 3,

        LabCalc = Import
    }
}
