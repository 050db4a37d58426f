/*
 * Holds the fixed values the generator shares: the default source assembly path, the file
 * extensions that Program and ResourceAssemblyGenerator check, the resgen.exe and al.exe file
 * names, the command-line switch names, and the exit codes that Main returns.
 */
using System.Diagnostics.CodeAnalysis;

namespace BRARANIX.LabCalc.Utilities.ResourceSatelliteAssemblyGenerator
{
    public static class Constants
    {
        /// <summary>
        /// Relative path, not read-only const, because it is built with Path.Combine at startup;
        /// GetDefaultAssembly places it two folders above the executable's folder.
        /// </summary>
        public static readonly string SourceAssembly =  System.IO.Path.Combine("Binary", "Shared", "BRARANIX.LabCalc.dll"); 

        public const string TxtResourceExtension = ".txt";
        public const string RestextResourceExtension = ".restext";
        public const string ResxResourceExtension = ".resx";
        public const string ResourcesExtension = ".resources";
        public const string ExeExtension = ".exe";
        public const string DllExtension = ".dll";
        public const string OutputFolder = "Output";
        public const string ResgenToolName = "resgen.exe";
        public const string AlToolName = "al.exe";

        public const string SourceFileArg = "-s";
        public const string ResourceNameArg = "-r";
        public const string TargetCultureArg = "-c";
        public const string ValueModifierArg = "-m";
        public const string OutputArg = "-out";
        public const string TargetAssemblyNameArg = "-t";
        public const string ToolFolderArg = "-tools";

        /// <summary>
        /// Main returns these values, cast to int, as the process exit code: failed steps give 2 to
        /// 4 and any caught exception gives 100.
        /// </summary>
        public enum ErrorCode: ushort
        {
            NoError = 0,
            InputParametersIssue = 1,
            CannotGenerateTextResourceModified = 2,
            CannotGenerateResourceAssembly = 3,
            CannotGenerateSatelliteAssembly = 4,
            UnexpectedException = 100
        } ;
    }
}
