namespace BRARANIX.LabCalc.ITest.DatFileSupport.Mapping
{
    using System;

    /// <summary>
    /// Specifies which field names (Names) are displayed in the import / export csv file.
    /// </summary>
    [Flags]
    public enum MappingFieldSelector
    {
        // No field is selected or displayed.
        None = 0,
        
        // *.in.dat:LabCalcName -or- *.exp.dat:cs_name, database chName, database summaryName (in that prority)
        LabCalcName = 0x1,
        
        // *.in.dat:DatName -or- *.exp.dat:OutColName
        DatName = 0x2,

        /// <summary>
        /// Flag values are powers of two, so several fields can be chosen at once, for example
        /// LabCalcName | DatName is 0x3.
        /// </summary>
        LabCalcSectionName = 0x4,

        Fields_DatName_LabCalcName = LabCalcName,

        VectorName = DatName,

        DataArtifactName = LabCalcName
    }
}
