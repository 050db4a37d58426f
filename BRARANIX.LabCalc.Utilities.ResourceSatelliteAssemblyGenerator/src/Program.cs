using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace BRARANIX.LabCalc.Utilities.ResourceSatelliteAssemblyGenerator
{
    public class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                // Generation of satellite assembly based on source text resource file or source assembly (with embedded resources) 
                // consists of 4 steps:
                //
                //   i.   For source assembly: extract the embedded resource which contains values to be translated
                //        into text resource file (*.resx).
                //
                //        -r <Name of embedded resource. Default: first embedded resource of the source assembly>
                //
                //
                //  ii.   While extracting, every resource value is modified by injecting any modifier (like pseudo 
                //        localisation or any other modifier) before it. The default value modifier is "" (empty string).
                //
                //        -m <Modifier which will be inserted before every resource value>
                //
                //        
                // iii.   Generation of resource file (*.resources) based on text resource file. 
                //        Resource File Generator (Resgen.exe) will be used to accomplish that.
                //
                //        -tools <Folder with Resgen.exe> 
                //
                //
                // iv.    The Assembly Linker (Al.exe) will be used to generate the satellite assembly 
                //        based on resource file (*.resources) (generated in step iii)
                //
                //        -c <Target culture, mandatory>
                //        -t <Target assembly name, default: source assembly name with extension .resources.dll>
                //        -out <Directory to store result, default: "Output"> 
                //        -tools <Folder with Al.exe> 

                //
                // SOURCE ASSEMBLY vs SOURCE RESOURCE FILE
                //
                //   -s <Source file: assembly (.dll) or text resource file (.txt, .resx, .restext)>
                //
                //   Default source assembly file (if source file is not explicitly specified) is
                //   "Binary\Shared\BRARANIX.LabCalc.dll" two folders above the application folder.
                //
                //   For source text resource file steps i and ii are skipped. Target resource file name and
                //   target assembly name are then derived from the default assembly and its first embedded resource.


                // 1. Get command line in form of key/pair values so will be  easier to work with
                //

                Console.WriteLine("Info: Command Lime: {0}", Environment.CommandLine);

                // Arguments are paired by position, so even indexes are keys and odd indexes are
                // values. For "-c de -s a.dll" the keys are "-c","-s" and the values are
                // "de","a.dll". A value never has to start with "-".
                var keyPairArray =
                    args.Where(
                        (x, i) =>
                            i % 2 == 0).ToArray();

                var valuePairArray =
                    args.Where(
                        (x, i) =>
                            i % 2 != 0).ToArray();

                // An odd argument count leaves one key without a value. Zip would drop it
                // silently, so it is rejected here.
                if (keyPairArray.Length != valuePairArray.Length)
                {
                    Console.WriteLine(@"Error: Command line arguments are not valid. Argument key and  value sizes are not equal.");
                    return (int)Constants.ErrorCode.InputParametersIssue;
                }

                // ToDictionary throws on a repeated key such as "-c" given twice. The outer catch
                // then returns UnexpectedException rather than InputParametersIssue.
                var inputArguments = keyPairArray.Zip(valuePairArray, (first, second) => new { first, second })
                    .ToDictionary(val => val.first, val => val.second);


                // 2.  Resolve and validate every parameter from command line. If some parameter was not specified
                //     in command line- try to resolve it to default value.
                //     If can not resolve it - exit with error.

                //    2.1. Resolve Source File name type parameter  -s (Important since define overall logic)
                //         In case if parameter was not specified - default value will be used: generate default path for source assembly - 
                //                   "Binary\Shared\BRARANIX.LabCalc.dll"

                string errorMessage;
                string sourceFile = null;

                if (inputArguments.ContainsKey("-s"))
                {
                    sourceFile = inputArguments["-s"];
                }

                // The default assembly path is resolved even when -s is given. A text resource
                // source still needs it to derive the resource name and the target assembly name.
                string defaultAssemblyPath = ResourceAssemblyGenerator.GetDefaultAssembly(out errorMessage);

                // An empty -s value counts as not specified and falls back to the default
                // assembly.
                if (string.IsNullOrEmpty(sourceFile))
                {
                    if (string.IsNullOrEmpty(defaultAssemblyPath))
                    {
                        Console.WriteLine(@"Error: Cannot auto-generate parameter {0}  value: {1} Please explicitly define its value as argument.", Constants.SourceFileArg, errorMessage);
                        return (int)Constants.ErrorCode.InputParametersIssue;
                    }
                    else
                    {
                        sourceFile = defaultAssemblyPath;
                        Console.WriteLine(@"Info: Source file parameter {0} is not specified so it is autogenerated as {1}", Constants.SourceFileArg, sourceFile);
                    }
                }

                // Defining concrete type for source file because resource value shall be 
                // extracted from assembly  (if it has type .dll), otherwise from resource file directly

                string sourceFileExtension = Path.GetExtension(sourceFile);
                bool assemblyIsSourceFile;

                // The comparison is ordinal and case-sensitive, so ".DLL" or ".Resx" is rejected
                // as unsupported. Although .exe appears in the error text, it is not accepted
                // here.
                if (sourceFileExtension == Constants.DllExtension)
                {
                    assemblyIsSourceFile = true;
                    Console.WriteLine(@"Info: Application will generate satellite assembly based on source assembly embedded resource");
                }
                else if (sourceFileExtension == Constants.TxtResourceExtension
                         || sourceFileExtension == Constants.ResxResourceExtension
                         || sourceFileExtension == Constants.RestextResourceExtension)
                {
                    assemblyIsSourceFile = false;
                }
                else
                {
                    Console.WriteLine(@"Error: Source file parameter {0} has not supported extension ""{1}"". Application supports only the following extensions: ""{2}"", ""{3}"" and ""{4}"", ""{5}"", ""{6}""",
                                      Constants.SourceFileArg,
                                      sourceFileExtension,
                                      Constants.DllExtension,
                                      Constants.ExeExtension,
                                      Constants.TxtResourceExtension,
                                      Constants.ResxResourceExtension,
                                      Constants.RestextResourceExtension);
                    return (int)Constants.ErrorCode.InputParametersIssue;
                }

                //        2.2 Resolve target culture name "-c". The parameter is mandatory.
                //            A culture which is not in the list of supported cultures only causes a warning.


                string targetCulture;
                if (inputArguments.ContainsKey("-c"))
                {
                    targetCulture = @inputArguments["-c"];
                }
                else
                {
                    Console.WriteLine(@"Error: Mandatory target culture parameter {0} is not specified", Constants.TargetCultureArg);
                    return (int)Constants.ErrorCode.InputParametersIssue;
                }

                string error;
                // An unknown culture or a failed lookup only warns. The culture is still passed to
                // Al.exe as given.
                if (!ResourceAssemblyGenerator.IsInCultureList(targetCulture, out error))
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        Console.WriteLine(@"Warning: Specified culture ""{0}"" is not available in the list of supported cultures in the locale", targetCulture);
                    }
                    else
                    {
                        Console.WriteLine(@"Warning: {0}", error);
                    }
                }

                //        2.3 Resolve Source resource file name  -r
                //

                string sourceResourceFileName = null; // used in all future calculation
                
                // For a text resource source, -r names the target resource file instead (see 211),
                // so it is ignored here.
                if (assemblyIsSourceFile && inputArguments.ContainsKey("-r"))
                {
                    sourceResourceFileName = inputArguments["-r"];
                }

                if (string.IsNullOrEmpty(sourceResourceFileName))
                {
                    // For a text resource source the name comes from the default assembly's first
                    // embedded resource. A failure is not fatal in that case, and the name may
                    // stay null.
                    string defaultSourceResourceFileName = ResourceAssemblyGenerator.GetDefaultResource(assemblyIsSourceFile ? sourceFile : defaultAssemblyPath, out errorMessage);
                    // Only an assembly source needs a resource to extract, so only that case stops
                    // on a missing default.
                    if (assemblyIsSourceFile && string.IsNullOrEmpty(defaultSourceResourceFileName))
                    {
                        Console.WriteLine(@"Error: Cannot auto-generate source resource file parameter {0}: {1} Please explicitly define its value as argument.", Constants.ResourceNameArg, errorMessage);
                        return (int)Constants.ErrorCode.InputParametersIssue;
                    }
                    else
                    {
                        sourceResourceFileName = defaultSourceResourceFileName;
                        if (assemblyIsSourceFile)
                        {
                            Console.WriteLine(@"Info: Source resource file name parameter {0} is not specified so it is autogenerated as {1}", Constants.ResourceNameArg, sourceResourceFileName);
                        }
                    }
                }

                //        2.4 Resolve Target resource file name  -r
                //
                //        If it is not specified, it is generated from source resource file name 
                //        with extension ".{TargetCulture}.resources"

                string targetResourceFileName = null;
                
                string targetResourceFileNameFullPath = null;

                // The same -r key has two meanings. For an assembly source it is the embedded
                // resource to read, and for a text source it is the .resources file to write.
                if (inputArguments.ContainsKey("-r") && !assemblyIsSourceFile)
                {
                    targetResourceFileName = inputArguments["-r"];
                }

                if (string.IsNullOrEmpty(targetResourceFileName))
                {
                    // The last extension is replaced with the culture. For example,
                    // "Lab.Strings.resources" with culture "de" gives "Lab.Strings.de.resources".
                    // If the source name is null, the result is null.
                    targetResourceFileName = Path.ChangeExtension(sourceResourceFileName, (string.IsNullOrEmpty(targetCulture) ? string.Empty : @".") + targetCulture + @".resources");
                    // The error is only reported for a text source. For an assembly source the
                    // name is always derived from a non-empty resource name.
                    if (!assemblyIsSourceFile && string.IsNullOrEmpty(targetResourceFileName))
                    {
                        Console.WriteLine(@"Error: Cannot auto-generate target resource file parameter {0}. Please specify it explicitly", Constants.ResourceNameArg);
                        return (int)Constants.ErrorCode.InputParametersIssue;
                    }
                    else
                    {
                        if (!assemblyIsSourceFile)
                        {
                            Console.WriteLine(@"Info: Target resource file name parameter {0} is not specified so it is autogenerated as {1}", Constants.ResourceNameArg, targetResourceFileName);
                        }
                    }
                }

                // Resolve value modifier '-m' for source assembly.
                // If it was not defined, empty string is used.

                string valueModifier = null;

                // The modifier only applies when values are extracted from an assembly. For a text
                // source it stays null and is never used.
                if (assemblyIsSourceFile)
                {
                    if (inputArguments.ContainsKey("-m"))
                    {
                        valueModifier = inputArguments["-m"];
                    }

                    if (string.IsNullOrEmpty(valueModifier))
                    {
                        valueModifier = string.Empty; // valueModifier was not specified , so use empty string instead of null value,
                        Console.WriteLine(@"Info: Prefix value modifier parameter {0} is not specified so it is autogenerated as ""{1}""", Constants.ValueModifierArg, valueModifier);
                    }
                }

                //        2.8  Calculate target assembly name 
                //
                //             Generate target assembly name based on source assembly name
                //             if it was not explicitly specified in command line .

                string targetAssemblyName = null;
                if (inputArguments.ContainsKey("-t"))
                {
                    targetAssemblyName = inputArguments["-t"];
                }

                if (string.IsNullOrEmpty(targetAssemblyName))
                {
                    if (assemblyIsSourceFile)
                    {
                        // For "BRARANIX.LabCalc.dll" this gives "BRARANIX.LabCalc.resources.dll".
                        targetAssemblyName = Path.ChangeExtension(Path.GetFileName(sourceFile), @".resources.dll");
                        Console.WriteLine(@"Info: Target assembly name parameter {0} is not specified so it is autogenerated as {1}", Constants.TargetAssemblyNameArg, targetAssemblyName);
                    }
                    else
                    {
                        targetAssemblyName = Path.ChangeExtension(Path.GetFileName(defaultAssemblyPath), @".resources.dll");
                        Console.WriteLine(@"Info: Target assembly name parameter {0} is not specified so it is autogenerated as {1}", Constants.TargetAssemblyNameArg, targetAssemblyName);                        
                    }
                }

                // The check is case-sensitive and mirrors the check in GenerateAssembly, so a bad
                // -t fails before any file is written.
                if (Path.GetExtension(targetAssemblyName) != Constants.DllExtension)
                {
                    Console.WriteLine(@"Error: Target assembly name ""{0}"" shall have {1} extension", targetAssemblyName, Constants.DllExtension);
                    return (int)Constants.ErrorCode.InputParametersIssue;
                }


                // Define common default output folder 

                string outputFolder = null;
                if (inputArguments.ContainsKey("-out"))
                {
                    outputFolder = inputArguments["-out"];
                }

                if (string.IsNullOrEmpty(outputFolder))
                {
                    // A relative folder resolves against the current working directory, not the
                    // application folder.
                    outputFolder = Constants.OutputFolder;
                    Console.WriteLine(@"Info: Output directory name parameter {0} is not specified so it is autogenerated as {1}", Constants.OutputArg, Path.GetFullPath(outputFolder));
                }

                // Define Tools directory


                string toolsFolder = null;
                if (inputArguments.ContainsKey("-tools"))
                {
                    toolsFolder = inputArguments["-tools"];
                }

                // Resgen.exe and Al.exe have no default location, so -tools is mandatory.
                if (string.IsNullOrEmpty(toolsFolder))
                {
                     Console.WriteLine(@"Error: Mandatory tool folder parameter {0} is not specified", Constants.ToolFolderArg);
                    return (int)Constants.ErrorCode.InputParametersIssue;
                }

                // 3.  Extract text resource file from source assembly
                string targetTextResourceFileName = null;
                
                if (assemblyIsSourceFile)
                {
                    
                    // The intermediate .resx is written next to the final .resources file in the
                    // output folder. For example, "Output\Lab.Strings.de.resx".
                    targetTextResourceFileName = Path.Combine(outputFolder, Path.ChangeExtension(targetResourceFileName, @".resx"));

                    if (!ResourceAssemblyGenerator.GenerateTextResource(sourceFile, sourceResourceFileName, valueModifier, targetTextResourceFileName, out error))
                    {
                        Console.WriteLine(@"Error: Modified text resource file {0} was not generated: {1}", Path.GetFullPath(targetTextResourceFileName), error);
                        return (int)Constants.ErrorCode.CannotGenerateTextResourceModified;
                    }
                }

                // 4. Generate target resource file from text resource file

                var sourceResourceFileNameFullPath = assemblyIsSourceFile ? targetTextResourceFileName : sourceFile;
                // The .resources file sits directly in the output folder. Only the satellite
                // assembly goes into the culture subfolder.
                targetResourceFileNameFullPath = Path.Combine(outputFolder, targetResourceFileName);
                if (!ResourceAssemblyGenerator.GenerateResource(sourceResourceFileNameFullPath, targetResourceFileNameFullPath, toolsFolder, out error))
                {
                    Console.WriteLine(@"Error: Resource assembly {0} was not generated: {1}", Path.GetFullPath(targetResourceFileNameFullPath), error);
                    return (int)Constants.ErrorCode.CannotGenerateResourceAssembly;
                }

                // 5. Generate target satellite assembly by linking target resource file into target culture directory
                var targetAssemblyPath = Path.Combine(outputFolder, targetCulture, targetAssemblyName);

                if (!ResourceAssemblyGenerator.GenerateAssembly(targetResourceFileNameFullPath, targetCulture, targetAssemblyPath, toolsFolder, out error))
                {
                    Console.WriteLine(@"Error: Assembly {0} was not generated: {1}", Path.GetFullPath(targetAssemblyPath), error);
                    return (int)Constants.ErrorCode.CannotGenerateSatelliteAssembly;
                }

                Console.WriteLine(@"Info: Application finished successfully. Satellite assembly was generated: {0}", Path.GetFullPath(targetAssemblyPath));
                return (int)Constants.ErrorCode.NoError;
            }
            catch (Exception ex)
            {
                // Any exception escaping the steps above maps to error code 100 instead of
                // crashing with a non-tool exit code.
                Console.WriteLine(@"Application Exception: {0}", ex);
                return (int)Constants.ErrorCode.UnexpectedException;
            }
        }
    }
}
