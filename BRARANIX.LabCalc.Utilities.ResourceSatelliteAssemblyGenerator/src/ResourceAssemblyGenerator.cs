/*
 * Builds a culture-specific satellite assembly from resources in three stages that Main calls in
 * order. GenerateTextResource copies an assembly's embedded .resources stream into a .resx file
 * and puts a modifier before each value. GenerateResource runs resgen.exe to compile a .txt, .resx
 * or .restext file into .resources. GenerateAssembly runs al.exe to embed that file in a culture
 * .dll. GetDefaultAssembly, GetDefaultResource and IsInCultureList supply defaults and checks
 * while Main resolves its arguments. Each public method catches its own exceptions and reports
 * failure through a false or null result plus its out error text, which is set to empty first, so
 * success leaves it empty.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace BRARANIX.LabCalc.Utilities.ResourceSatelliteAssemblyGenerator
{
    public static class ResourceAssemblyGenerator
    {
        /// <summary>
        /// Builds the fallback source assembly path from the running executable's folder. The path
        /// is not checked for existence here; GetDefaultResource checks it before loading.
        /// </summary>
        public static string GetDefaultAssembly(out string error)
        {
            error = string.Empty;
            try
            {
                var executablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Path.GetDirectoryName gives null for a root path, so that case falls through to
                // the error below.
                if (executablePath != null)
                {
                    // Combining keeps the "..\..\" segments unresolved. For example,
                    // "C:\App\Bin\..\..\Binary\Shared\BRARANIX.LabCalc.dll".
                    return Path.Combine(executablePath, "..", "..", Constants.SourceAssembly);
                }

                error = "Cannot get application current execution folder in order to get default assembly path";
                return null;
            }
            catch (Exception ex)
            {
                error = string.Format("Warning: Cannot get default assembly path. Exception: {0}", ex);
                return null;
            }
        }

        /// <summary>
        /// Picks the first manifest resource name as the default resource. Main also calls this
        /// with the default assembly when the source is a text file, so that target names can still
        /// be derived from it.
        /// </summary>
        public static string GetDefaultResource(string assembly, out string error)
        {
            error = string.Empty;
            try
            {
                // File.Exists also returns false for a null path, so a missing default assembly
                // path ends here rather than in the catch.
                if (!File.Exists(assembly))
                {
                    error = "Default assembly " + assembly + " used to get default resource file does not exist.";
                    return null;
                }

                // LoadFrom loads the assembly into the running process. An assembly with no
                // embedded resources gives an empty array; indexing it throws, and the catch turns
                // that into a null result with the exception text.
                return Assembly.LoadFrom(assembly).GetManifestResourceNames()[0];
            }
            catch (Exception ex)
            {
                error = string.Format("Cannot get list of embedded resources from assembly {0}. Exception: {1}", assembly, ex);
                return null;
            }
        }

        public static bool IsInCultureList(string culture, out string error)
        {
            error = string.Empty;
            try
            {
                // Matches case-insensitively against every culture the runtime knows, so "de-de"
                // matches "de-DE". An unknown name returns false with error left empty, which Main
                // reports differently from the exception case, where error is filled.
                var isInList = CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(x => x.Name.Equals(culture, StringComparison.OrdinalIgnoreCase));
                return (isInList != null);
            }
            catch (Exception ex)
            {
                error = string.Format("Cannot check if culture {0} is available in the list of supported cultures in the locale. Exception {1}", culture,  ex);
                return false;
            }
        }

        /// <summary>
        /// Checks run in this order, and the first failing one sets error and returns false: source
        /// path given, .dll or .exe extension, file exists, resource name given and ending in
        /// .resources, target given and ending in .resx.
        /// </summary>
        public static bool GenerateTextResource(string sourceAssembly, string sourceResourceName, string targetValueModifier, string targetTextResource, out string error)
        {
            error = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(sourceAssembly))
                {
                    error = @"Error: Source Assembly cannot be null or empty";
                    return false;
                }

                var sourceAssemblyExt = Path.GetExtension(sourceAssembly);
                if (sourceAssemblyExt != Constants.DllExtension && sourceAssemblyExt != Constants.ExeExtension)
                {
                    error = @"Error: Source assembly file " + sourceAssembly + " shall have extension either " + Constants.DllExtension + " or " + Constants.ExeExtension;
                    return false;          
                }

                if (!File.Exists(sourceAssembly))
                {
                    error = @"Error: Source assembly  file " + sourceAssembly + " does not exist.";
                    return false;
                }

                if (string.IsNullOrEmpty(sourceResourceName))
                {
                    error = @"Error: Source resource file name cannot be null or empty";
                    return false;
                }

                if (Path.GetExtension(sourceResourceName) != Constants.ResourcesExtension)
                {
                    error = @"Error: Source resource file name " + sourceResourceName + " shall have extension " + Constants.ResourcesExtension;
                    return false;
                }

                if (string.IsNullOrEmpty(targetTextResource))
                {
                    error = @"Error: Target text resource file cannot be null or empty";
                    return false;
                }

                if (Path.GetExtension(targetTextResource) != Constants.ResxResourceExtension)
                {
                    error = @"Error: Target text resource  file " + targetTextResource + " shall have extension " + Constants.ResxResourceExtension;
                    return false;
                }

                // A resource name that is not in the assembly gives a null stream. The exception
                // thrown here is caught below, so the caller gets false with the exception text.
                var sourceResources = Assembly.LoadFrom(sourceAssembly).GetManifestResourceStream(sourceResourceName);
                if (sourceResources == null)
                {
                    throw new InvalidOperationException();
                }

                using (var reader = new ResourceReader(sourceResources))
                {
                    // Create an IDictionaryEnumerator to retrieve resources.
                    IDictionaryEnumerator enumerator = reader.GetEnumerator();

                    // Create target directory if it does not exist
                    DirectoryInfo dir = new DirectoryInfo( Path.GetDirectoryName(targetTextResource) ?? throw new System.InvalidOperationException());
                    // The folder must exist before ResXResourceWriter creates the target file.
                    if (!dir.Exists)
                        dir.Create();

                    // Create a ResXResourceWriter object to write the resources to a file.
                    using (var writer = new ResXResourceWriter(targetTextResource))
                    {
                        // Enumerate the resources. Add modification to resource values.
                        while (enumerator.MoveNext())
                        {
                            var name = enumerator.Key as string;
                            // The modifier goes before every value: with modifier "[!]", the entry
                            // "Open" is written as "[!]Open". A value that is not a string becomes
                            // null after the cast, and concatenation treats null as empty, so that
                            // entry is written as just "[!]".
                            var value = targetValueModifier + (enumerator.Value as string);
                            // A non-string key throws here, and the catch turns it into a false
                            // result.
                            writer.AddResource(name ?? throw new System.InvalidOperationException(), value);
                        }
                    }
                }

                // The writer is disposed when its using block ends, which writes the .resx content
                // before true is returned.
                return true;
            }
            catch (Exception ex)
            {
                error = String.Format(@"Exception: {0}", ex);
                return false;
            }
        }

        /// <summary>
        /// Compiles a .txt, .resx or .restext file into a binary .resources file by running
        /// resgen.exe from the given folder. It passes the source and target paths as the tool's
        /// two arguments, and it checks both paths and the tool file before starting the process.
        /// </summary>
        public static bool GenerateResource(string sourceTextResource, string targetResource, string resgenToolFolder, out string error)
        {
            error = string.Empty;
            try
            {

                if (string.IsNullOrEmpty(sourceTextResource))
                {
                    error = "Source resource file cannot be null or empty";
                    return false;
                }

                var sourceExt = Path.GetExtension(sourceTextResource);
                if (sourceExt != Constants.TxtResourceExtension && sourceExt != Constants.ResxResourceExtension && sourceExt != Constants.RestextResourceExtension)
                {
                    error = "Source resource file " + sourceTextResource + " shall have extension either " + Constants.TxtResourceExtension + " or " + Constants.ResxResourceExtension + " or " + Constants.RestextResourceExtension;
                    return false;
                }

                if (!File.Exists(sourceTextResource))
                {
                    error = "Specified text file with resources " + sourceTextResource + " does not exist";
                    return false;
                }

                if (string.IsNullOrEmpty(targetResource))
                {
                    error = "Target resource file cannot be null or empty";
                    return false;
                }

                if (Path.GetExtension(targetResource) != Constants.ResourcesExtension)
                {
                    error = "Target resource file " + targetResource + " shall have extension " + Constants.ResourcesExtension;
                    return false;
                }

                if (string.IsNullOrEmpty(resgenToolFolder))
                {
                    error = "Resgen.exe folder cannot be null or empty";
                    return false;
                }

                if (!File.Exists(Path.Combine(resgenToolFolder, Constants.ResgenToolName)))
                {
                    error = "Cannot find " + Constants.ResgenToolName + " in the specified folder " + resgenToolFolder;
                    return false;
                }

                using (Process resgenProcess = new Process())
                {
                    // Shell execution must be off for standard error to be redirected below.
                    resgenProcess.StartInfo.UseShellExecute = false;
                    resgenProcess.StartInfo.FileName = Path.Combine(resgenToolFolder, Constants.ResgenToolName);

                    // Create target directory if it does not exist
                    DirectoryInfo dir = new DirectoryInfo( Path.GetDirectoryName(targetResource) ?? throw new System.InvalidOperationException());
                    if (!dir.Exists)
                        dir.Create();

                    // QuoteArgument keeps each path a single argument even when folder names
                    // contain spaces.
                    resgenProcess.StartInfo.Arguments = QuoteArgument(sourceTextResource) + " " + QuoteArgument(targetResource);
                    resgenProcess.StartInfo.CreateNoWindow = true;
                    resgenProcess.StartInfo.RedirectStandardError = true;


                    resgenProcess.Start();
                    // ReadToEnd blocks until resgen closes its error stream. Success here depends
                    // only on whether resgen wrote anything to standard error.
                    var errorMsg = resgenProcess.StandardError.ReadToEnd();
                    
                    if (string.IsNullOrEmpty(errorMsg))
                    {
                        return true;
                    }

                    // The tool's own error text is passed back with a prefix so that Main can
                    // print it.
                    error = @"Error (Resgen.exe): " + errorMsg;
                    return false;
                }
            }
            catch (Exception ex)
            {
                error = String.Format(@"Exception: {0}", ex);
                return false;
            }
        }

        /// <summary>
        /// Links a compiled .resources file into a library satellite assembly for the target
        /// culture by running al.exe. It first creates the output folder, which Main sets to the
        /// output folder plus the culture name.
        /// </summary>
        public static bool GenerateAssembly(string sourceResource, string targetCulture, string targetAssembly, string assemblyLinkerFolder, out string error)
        {
            try
            {
                error = string.Empty;

                if (string.IsNullOrEmpty(sourceResource))
                {
                    error = "Source resource file path cannot be null or empty";
                    return false;
                }

                if (Path.GetExtension(sourceResource) != Constants.ResourcesExtension)
                {
                    error = "Source resource file shall have extension \".resources\"";
                    return false;
                }

                if (!File.Exists(sourceResource))
                {
                    error = "Specified file resource assembly file " + sourceResource + " does not exist";
                    return false;
                }

                // A null culture becomes empty, so the -culture argument is still formed and
                // passed as "" after quoting.
                targetCulture = targetCulture ?? string.Empty;

                if (string.IsNullOrEmpty(targetAssembly))
                {
                    error = "Target assembly path cannot be null or empty";
                    return false;
                }

                if (Path.GetExtension(targetAssembly) != Constants.DllExtension)
                {
                    error = "Target assembly file " + targetAssembly + " shall have extension " + Constants.DllExtension;
                    return false;
                }

                if (string.IsNullOrEmpty(assemblyLinkerFolder))
                {
                    error = "Al.exe folder cannot be null or empty";
                    return false;
                }

                string toolPath = Path.Combine(assemblyLinkerFolder, Constants.AlToolName);
                if (!File.Exists(toolPath))
                {
                    error = "Cannot find " + Constants.AlToolName + " in the specified folder " + assemblyLinkerFolder;
                    return false;
                }

                using (Process process = new Process())
                {
                    process.StartInfo.UseShellExecute = false; 
                    process.StartInfo.FileName = toolPath;
                    
                    // Create target directory if it does not exist
                    DirectoryInfo dir = new DirectoryInfo( Path.GetDirectoryName(targetAssembly) ?? throw new System.InvalidOperationException());
                    if (!dir.Exists)
                        dir.Create();
                    
                    // For example, source Output\x.de-DE.resources, culture de-DE and target
                    // Output\de-DE\x.resources.dll give: -target:lib
                    // -embed:"Output\x.de-DE.resources" -culture:"de-DE"
                    // -out:"Output\de-DE\x.resources.dll".
                    process.StartInfo.Arguments = "-target:lib -embed:" + QuoteArgument(sourceResource) + " -culture:" + QuoteArgument(targetCulture) + " -out:" + QuoteArgument(targetAssembly);
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.RedirectStandardOutput = true;


                    process.Start();
                    // Standard output is drained asynchronously while standard error is read on
                    // this thread, so neither redirected pipe can fill up and stall al.exe while
                    // the other is being read.
                    var outputTask = process.StandardOutput.ReadToEndAsync();
                    var errorMsg = process.StandardError.ReadToEnd();
                    var outputMsg = outputTask.Result;
                    // The process must have exited before ExitCode can be read below.
                    process.WaitForExit();

                    // Success needs both an empty error stream and exit code 0.
                    if (string.IsNullOrEmpty(errorMsg) && process.ExitCode == 0)
                    {
                        return true;
                    }

                    // If al.exe fails without writing to standard error, its standard output is
                    // reported instead, with the exit code appended.
                    error = @"Error (Al.exe): " + (string.IsNullOrEmpty(errorMsg) ? outputMsg : errorMsg) + " (exit code " + process.ExitCode + ")";
                    return false;
                }
            }
            catch (Exception ex)
            {
                error = String.Format(@"Exception: {0}", ex);
                return false;
            }
        }

        // Wraps a command line argument in quotes so that it is passed to the tool as a single value
        private static string QuoteArgument(string value)
        {
            // Double quotes inside the value are dropped because they would end the quoted
            // argument early; a null value becomes an empty quoted argument.
            var text = (value ?? string.Empty).Replace("\"", string.Empty);
            // Trailing backslashes are counted and doubled, because under Windows command-line
            // parsing, backslashes just before a closing quote would escape it. For example,
            // C:\Out\ has one trailing backslash, so it becomes "C:\Out\\", which the tool reads
            // back as C:\Out\.
            int trailingBackslashes = text.Length - text.TrimEnd('\\').Length;
            return "\"" + text + new string('\\', trailingBackslashes) + "\"";
        }
    }
}
