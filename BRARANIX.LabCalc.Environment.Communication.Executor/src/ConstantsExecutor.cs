/*
 * Declares string constants: a section name, importer and exporter keys, and a default value for
 * each key.
 */
using System;

namespace BRARANIX.LabCalc.Environment.Communication.Executor
{
    public class ConstantsExecutor
    {
        public const String GeneralSection = "General";
        public const String ImporterKey = "Import";
        public const String ExporterKey = "Export";
        /// <summary>
        /// Being const, these values are copied into calling assemblies, which must be recompiled
        /// after any change.
        /// </summary>
        public const String ImporterDefault = "BRARANIX.LabCalc.ImporterITest";
        public const String ExporterDefault = "BRARANIX.LabCalc.ExporterITest";
    }
}
