namespace BRARANIX.LabCalc.Environment.Utilities.Ini {
    /// <summary>
    ///     The ini.
    /// </summary>
    internal class NamespaceDoc {
    }
}
