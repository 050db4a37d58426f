using System;
using System.Collections.Generic;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Calculation.Compiler.Source;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Equation.Library;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Calculation.Compiler
{
    /// <summary>
    /// State here belongs to one Build call: lookup, SectionList and ChannelList are rebuilt by
    /// CodeGenerate, but _listAssemblyLocationOfFunctions is only ever added to, so calling Build
    /// twice on one instance keeps the first run's function assemblies in the reference and
    /// resource lists.
    /// </summary>
    public class CalcSetBuilder
    {
        /// <summary>
        /// Supplies the logger, application settings and the parser factory's context; both
        /// constructors guarantee it is non-null.
        /// </summary>
        private Core core;
        /// <summary>
        /// Layered calculation tree filled by GetLayeredCalcTree in CodeGenerate. FillCollections
        /// and the entry-point loop read keys 0 to Count-1, so layers must be numbered
        /// consecutively from zero; a missing key yields an empty group and a key at Count or above
        /// is never visited.
        /// </summary>
        private ILookup<int, EquationChannel> lookup;
        /// <summary>
        /// Converts section, channel and condition names and expressions into VB identifiers and VB
        /// expressions; every generated name that ends in "InVb" comes from it.
        /// </summary>
        private IExpressionParser _expressionParser;
        private Logger Log => core.Logger;

        /// <summary>
        /// Unique sections in the order their first channel appears across layers; this order fixes
        /// the order of section declarations and of the per-section files.
        /// </summary>
        private List<EquationSection> SectionList = new List<EquationSection>();
        /// <summary>
        /// Unique channels seen by FillCollections, so that each channel's VB name and condition
        /// bodies are normalised only once.
        /// </summary>
        private List<EquationChannel> ChannelList = new List<EquationChannel>();
        private List<string> _listAssemblyLocationOfFunctions = new List<string>();

        /// <summary>
        /// Binds to the shared Core instance and creates the expression parser for it.
        /// </summary>
        public CalcSetBuilder()
        {
            this.core = Core.Instance;
            this._expressionParser = Core.ExpressionParserFactory.CreateExpressionParser(this.core, "");
        }

        public CalcSetBuilder(Core core)
        {
            // A null core falls back to Core.Instance, so the logger and settings lookups later in
            // the class never see a null core.
            if (core == null)
            {
                this.core = Core.Instance;
            }
            else
            {
                this.core = core;
            }

            this._expressionParser = Core.ExpressionParserFactory.CreateExpressionParser(this.core, "");
        }

        /// <summary>
        /// Building assembly for the CalcSet
        /// </summary>
        /// <param name="calcSetBuilderContext">context with building information</param>
        /// <returns>NULL if assembly was builded or message if we've got compile errors</returns>
        public string Build(CalcSetBuilderContext calcSetBuilderContext)
        {
            // A null context is a caller error and throws; every other failure in the build path
            // is reported as a returned message or a LabCalcException.
            if (calcSetBuilderContext == null)
            {
                throw new ArgumentNullException(nameof(calcSetBuilderContext));
            }

            try
            {
                // 0) Checking input      
                string fullPathCS = calcSetBuilderContext.FullPathToCalcSetXmlFile;
                // A missing XML file throws with the file-not-found exit code instead of returning
                // a message, so command-line callers can map it to that code.
                if (!File.Exists(fullPathCS))
                {
                    throw new LabCalcException(string.Format(Strings.FileWasNotFound_, fullPathCS), ConsoleExitCode.ERROR_FILE_NOT_FOUND);
                }

                // The XML must lie at least three folder levels deep. For "C:\a\b\cs.xml" the
                // folder is "C:\a\b", its parent "C:\a" and that parent's parent "C:\", so the
                // check passes; for "C:\b\cs.xml" the chain ends at "C:\" and the grandparent is
                // null, which throws with the directory exit code.
                string parentFolderCS = Path.GetDirectoryName(fullPathCS);
                DirectoryInfo directoryInfo = Directory.GetParent(parentFolderCS);
                var parentOfCS = directoryInfo.Parent;
                if (parentOfCS == null)
                {
                    throw new LabCalcException(string.Format(Strings.WrongPlaceXML_, parentFolderCS), ConsoleExitCode.ERROR_DIRECTORY);
                }

                // 1) Calculation deffinition reading
                IEquationAccessor equllibriumDef = new CalcsetDefinition();
                // Connect reports problems as a string; any non-blank text ends the build and is
                // handed back unchanged as Build's result.
                var errorMessage = equllibriumDef.Connect(fullPathCS, false);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    return errorMessage;
                }

                // Wraps the loaded definition in equation storage bound to this core; its
                // OutputChannels list later drives the output-channel file.
                var equations = EquationStorage.GetEquationStorage(equllibriumDef, core);
                // A non-blank message from tree construction stops the build before any file is
                // written; calcTree is only used after this check.
                errorMessage = CalculationTreeBuilder.CreateCalcTree(null, equations, out var calcTree, true);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return errorMessage;

                // Functions come back grouped per channel, so the same assembly can appear in
                // several groups; the loop below keeps one entry per path.
                errorMessage = calcTree.GetFunctions(null, "", false, out var functions);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return errorMessage;

                // List.Contains compares the path strings exactly and with case, so two spellings
                // of one file differing only in case are both kept.
                foreach (var dependenciesPerChannel in functions)
                {
                    foreach (var function in dependenciesPerChannel)
                    {
                        if (!_listAssemblyLocationOfFunctions.Contains(function.AssemblyPath))
                            _listAssemblyLocationOfFunctions.Add(function.AssemblyPath);
                    }
                }

                // 2) Generate code
                string sourceGenerating = CodeGenerate(equations.OutputChannels, calcSetBuilderContext, calcTree);
                // CodeGenerate returns blank on success; any other text is an error and
                // compilation is skipped. When OnlyRecompileSourceIfExists is set it returns blank
                // at once, so whatever .vb files already sit in the code folder get compiled.
                if (!string.IsNullOrWhiteSpace(sourceGenerating))
                    return sourceGenerating;

                // 3) Compiling code                
                return CodeCompile(calcSetBuilderContext);
            }
            catch (Exception ex)
            {
                // Exceptions are not turned into messages here; they reach the caller of Build.
                throw ex;
            }
        }

        /// <summary>
        /// deleting all previous files
        /// </summary>
        internal void DeletingCreatedFiles(CalcSetBuilderContext calcSetBuilderContext)
        {
            // The context owns the list of files; this method only reads it and leaves the list as
            // it is.
            if (calcSetBuilderContext == null)
            {
                throw new ArgumentNullException(nameof(calcSetBuilderContext));
            }

            // deleting ref
            foreach (var intemidateFile in calcSetBuilderContext.CreatedFiles)
            {
                // Each recorded path is checked separately, so paths already gone are skipped
                // without error.
                FileInfo fileInfo = new FileInfo(intemidateFile);

                // A file that cannot be deleted, for example because it is locked, is logged at
                // debug level and the loop moves on, so one failure does not keep the other files.
                if (fileInfo.Exists)
                {
                    try
                    {
                        fileInfo.Delete();
                    }
                    catch (Exception e)
                    {
                        core.Logger.WriteLogMessage(LogMessageType.ExceptionThrown, LogLevel.Debug, e.Message);
                    }
                }
            }
        }
        private static string AddLineAndColumnInErrorString(string errorMessage)
        {
            // Splits a compiler error string at the '(' that opens the position before ") : " and
            // the first ',' after it, turning "file(12,5) : error" into
            // "file(line=12,column=5) : error ". The line number it keeps still carries the
            // trailing comma. A message without a position, such as a missing library, is
            // returned as it is.
            int endOfPosition = errorMessage.IndexOf(") : ");
            // Only messages that carry the ") : " marker are rewritten; all others come back
            // untouched.
            if (endOfPosition < 0)
                return errorMessage;
            // Searching backwards from the marker picks the '(' nearest to it, so parentheses
            // earlier in the file path do not disturb the split.
            int firstIndexOfBrecket = errorMessage.LastIndexOf('(', endOfPosition);
            var error = errorMessage.Substring(0, firstIndexOfBrecket);
            var firstIndexOfComa = errorMessage.IndexOf(',', firstIndexOfBrecket);
            // Traced for "a.vb(12,5) : error X": the bracket is at index 4 and the comma at 7, so
            // lineNumber = Substring(5, 3) = "12,", columnNumber = "5) : error X", and the result
            // is "a.vb(line=12,column=5) : error X ".
            var lineNumber = errorMessage.Substring(firstIndexOfBrecket + 1, firstIndexOfComa - firstIndexOfBrecket);
            var columnNumber = errorMessage.Substring(firstIndexOfComa + 1);
            errorMessage = error + $"(line={lineNumber}column={columnNumber} ";
            return errorMessage;
        }

        /// <summary>
        /// Code compilation
        /// </summary>
        /// <param name="calcSetBuilderContext">context</param>
        /// <returns>NULL if all ok or message if there were compilation errors</returns>
        private string CodeCompile(CalcSetBuilderContext calcSetBuilderContext)
        {
            // Needs a non-null context because every path used here, output, code folder and XML,
            // comes from it.
            if (calcSetBuilderContext == null)
            {
                throw new ArgumentNullException(nameof(calcSetBuilderContext));
            }

            // Holds whichever message is current: a folder error, the created-binary note or the
            // deleted-sources note.
            string result = null;
            // Set to the GUID folder that holds the copied XML so it can be removed once
            // compilation has run; stays null when resources are unsupported or the XML is
            // missing.
            string temporaryPath = null;

            try
            {
                // The assembly folder is created on demand; a failure returns a message naming the
                // folder and the exception text and logs it, so Build reports it instead of
                // throwing.
                if (!Directory.Exists(calcSetBuilderContext.FullPathToOutputAssemblyFolder))
                {
                    Directory.CreateDirectory(calcSetBuilderContext.FullPathToOutputAssemblyFolder);
                }
            }
            catch (Exception e)
            {
                result = string.Format(Strings.CouldNotCreateFolder_, calcSetBuilderContext.FullPathToOutputAssemblyFolder, e.Message);
                core.Logger.WriteLogMessage(LogMessageType.ExceptionThrown, LogLevel.Debug, result);
                return result;
            }

            try
            {
                // The code folder gets the same treatment, since the *.vb files to compile are
                // read from it further down.
                if (!Directory.Exists(calcSetBuilderContext.FullPathToOutputCodeFolder))
                {
                    Directory.CreateDirectory(calcSetBuilderContext.FullPathToOutputCodeFolder);
                }
            }
            catch (Exception e)
            {
                result = string.Format(Strings.CouldNotCreateFolder_, calcSetBuilderContext.FullPathToOutputCodeFolder, e.Message);
                core.Logger.WriteLogMessage(LogMessageType.ExceptionThrown, LogLevel.Debug, result);
                return result;
            }

            // The generated sources are VB, so a VB CodeDom provider is used; the option
            // dictionary selects which compiler version the provider runs.
            var codeDomProvider = new Microsoft.VisualBasic.VBCodeProvider(new Dictionary<string, string> { { "CompilerVersion", "v4.0" } });
            // Output goes to the assembly folder as name + ".dll"; with folder "out" and name
            // "CS1" that is "out\CS1.dll". Debug information follows PreserveGeneratedSourceCode,
            // so kept sources come with matching debug data, and /platform:x64 targets 64-bit
            // processes.
            CompilerParameters compilerParameters = new CompilerParameters
            {
                GenerateExecutable = false,
                GenerateInMemory = true,
                IncludeDebugInformation = calcSetBuilderContext.PreserveGeneratedSourceCode,
                OutputAssembly = Path.Combine(calcSetBuilderContext.FullPathToOutputAssemblyFolder, calcSetBuilderContext.CalcSetAssemblyName) + ".dll",
                CompilerOptions = "/platform:x64",
            };

            // Embedding of function assemblies, their pdb files and the XML copy only happens when
            // the provider reports resource support; otherwise the assembly carries no resources
            // and temporaryPath stays null.
            if (codeDomProvider.Supports(GeneratorSupport.Resources))
            {
                // Each function assembly is embedded once, plus a pdb with the same base name in
                // the same folder when present: "lib\Fn.dll" brings in "lib\Fn.pdb".
                foreach (var pathEmbaddedDll in _listAssemblyLocationOfFunctions)
                {
                    if (!compilerParameters.EmbeddedResources.Contains(pathEmbaddedDll))
                    {
                        compilerParameters.EmbeddedResources.Add(pathEmbaddedDll);
                        string pdbFilePath = Path.Combine(Path.GetDirectoryName(pathEmbaddedDll), Path.GetFileNameWithoutExtension(pathEmbaddedDll)) + ".pdb";
                        if (File.Exists(pdbFilePath) && !compilerParameters.EmbeddedResources.Contains(pdbFilePath))
                            compilerParameters.EmbeddedResources.Add(pdbFilePath);
                    }
                }

                // Add CS.XML file as an embedded resource into CalcSet binding file.
                // Before, CS.XML file is copied into Temp\BRARANIX.LabCalc\folder (with GUID random name) and
                // this filename will be added as an embedded resource into CalcSet.bin file

                string fullPathToCs = calcSetBuilderContext.FullPathToCalcSetXmlFile;
                // The XML is copied under a fixed file name before embedding, so the embedded file
                // is named by Constants.Compiler.CalcSetXmlEmbeddedResourceName whatever the
                // source file is called.
                if (File.Exists(fullPathToCs) && !compilerParameters.EmbeddedResources.Contains(fullPathToCs))
                {
                    var fileCS = Path.GetFileName(fullPathToCs);
                    // Copies live in a subfolder of the system temp path, one fresh GUID folder
                    // per build.
                    var temporaryFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BRARANIX.LabCalc");

                    string toEmbedd = null;

                    // Try to create folder.
                    bool created = false;
                    // The loop draws GUIDs until it finds a folder name that does not exist yet; a
                    // clash only triggers another draw, and a successful create and copy ends it
                    // after one pass.
                    while (!created)
                    {
                        created = true;
                        Guid guid = Guid.NewGuid();
                        string guidAsString = guid.ToString();
                        temporaryPath = Path.Combine(temporaryFolder, guidAsString);
                        if (Directory.Exists(temporaryPath))
                        {
                            created = false;
                            continue;
                        }

                        // If creating the folder or copying fails, the user gets a short message
                        // naming the folder, the full exception goes to the log, and the method
                        // returns before anything is compiled.
                        try
                        {
                            Directory.CreateDirectory(temporaryPath);
                            toEmbedd = Path.Combine(temporaryPath, Constants.Compiler.CalcSetXmlEmbeddedResourceName);
                            File.Copy(fullPathToCs, toEmbedd);
                        }
                        catch (Exception exception)
                        {
                            var resultMessage = string.Format(Strings.CouldNotEmbedd0ToCalcSetDllSeeLogForTheDetails,
                                temporaryPath);
                            string log = string.Format(Strings.CouldNotEmbedd0ToCalcSetDllReason1,
                                temporaryPath, exception.ToString());
                            Core.Instance.Logger.WriteLogMessage(LogMessageType.InformationWriteToLog,
                                LogLevel.Debug, log);
                            return resultMessage;
                        }
                    }

                    // toEmbedd is set only after a successful copy, so only an existing file path
                    // is added as a resource.
                    if (!string.IsNullOrWhiteSpace(toEmbedd))
                    {
                        compilerParameters.EmbeddedResources.Add(toEmbedd);
                    }
                }
            }

            // The fixed libraries are looked up under the root's Binary folder.
            var path = System.IO.Path.Combine(Deployment.PathToRootFolderLabCalc, "Binary");
            // Add some custom assemblies into dependencies
            string[] libs = new string[] { "BRARANIX.LabCalc", "BRARANIX.LabCalc.Equation.Math.Native", "BRARANIX.LabCalc.Calculation.Tracker.TCPClient", "BRARANIX.LabCalc.Equation.Library" };
            // Each library path is Binary joined with its mapped location, then the library name
            // and ".dll" are appended directly, so a location must end with a directory separator
            // for the name to start a new segment. A missing file throws rather than returning a
            // message, and a library absent from the map throws from the dictionary lookup.
            foreach (var lib in libs)
            {
                string location = Deployment.LabCalcAssemblyPaths[lib];
                var pathAssemmbly = System.IO.Path.Combine(path, location) + lib + ".dll";
                if (!System.IO.File.Exists(pathAssemmbly))
                    throw new Exception(string.Format(Strings.Compiler_Wrong_assembly, pathAssemmbly));
                compilerParameters.ReferencedAssemblies.Add(pathAssemmbly);
            }

            //добавление
            for (int i = 0; i < _listAssemblyLocationOfFunctions.Count; i++)
            {
                if (!compilerParameters.ReferencedAssemblies.Contains(_listAssemblyLocationOfFunctions[i]))
                {
                    compilerParameters.ReferencedAssemblies.Add(_listAssemblyLocationOfFunctions[i]);
                }
            }

            // An older output assembly is removed before compiling; if the delete fails, the
            // exception leaves this method.
            if (System.IO.File.Exists(compilerParameters.OutputAssembly))
            {
                System.IO.File.Delete(compilerParameters.OutputAssembly);
            }
            // collecting the sources
            var files = new List<string>();
            // Every *.vb file in the code folder is compiled, not just those CodeGenerate
            // recorded, so files left by earlier builds or added by hand are part of the assembly.
            var dirInfo = new DirectoryInfo(calcSetBuilderContext.FullPathToOutputCodeFolder);
            foreach (var vbFile in dirInfo.GetFiles("*.vb"))
            {
                files.Add(vbFile.FullName);
            }
            // Mono's VBCodeProvider hands neither the embedded resources nor the debug information on
            // to vbnc, so they are passed in the compiler options.
            foreach (var resource in compilerParameters.EmbeddedResources)
                compilerParameters.CompilerOptions += " /resource:\"" + resource + "\"";
            if (compilerParameters.IncludeDebugInformation)
                compilerParameters.CompilerOptions += " /debug+";
            // Compiles the collected files into the output assembly with the references and
            // options built above.
            CompilerResults compilerResults = codeDomProvider.CompileAssemblyFromFile(compilerParameters, files.ToArray());
            // The temporary XML folder is removed whether compilation worked or not; failures to
            // delete it are ignored so they cannot hide the compile result.
            if (!string.IsNullOrWhiteSpace(temporaryPath))
            {
                if (Directory.Exists(temporaryPath))
                    try
                    {
                        Directory.Delete(temporaryPath, true);
                    }
                    catch { }
            }
            // Only errors make the build fail and only errors are reported; warnings are dropped,
            // and when there is no error they are not shown at all.
            if (compilerResults.Errors.HasErrors)
            {
                StringBuilder sbWarnings = new StringBuilder();

                foreach (CompilerError compilerError in compilerResults.Errors)
                {
                    if (!compilerError.IsWarning)
                    {
                        // Each error is rewritten to name its line and column and goes on its own
                        // line of the returned text, which is also logged.
                        sbWarnings.AppendLine(AddLineAndColumnInErrorString(compilerError.ToString()));
                    }
                }

                core.Logger.WriteLogMessage(LogMessageType.ExceptionThrown, LogLevel.Debug, sbWarnings.ToString());
                return sbWarnings.ToString();
            }
            // If all ok than removing code files
            result = string.Format(Strings.CreatedBinaryFileInPath_, calcSetBuilderContext.FullPathToOutputAssemblyFolder);
            core.Logger.WriteLogMessage(LogMessageType.InformationUserAction, LogLevel.Debug, result);

            // DeletingCreatedFiles removes only the paths recorded in CreatedFiles; a run with
            // OnlyRecompileSourceIfExists records none, so the sources it compiled stay on disk.
            if (!calcSetBuilderContext.PreserveGeneratedSourceCode)
            {
                DeletingCreatedFiles(calcSetBuilderContext);
                result = string.Format(Strings.DeletedSourcesFilesFromPath_, calcSetBuilderContext.FullPathToOutputCodeFolder);
                core.Logger.WriteLogMessage(LogMessageType.InformationUserAction, LogLevel.Debug, result);
            }

            // A blank result means success; Build passes it straight through to its caller.
            return string.Empty;
        }

        /// <summary>
        /// Normalises a condition's Equation into VB, stores the trimmed text in ConditionBodyInVB,
        /// then recurses into its child conditions depth-first. A parser exception becomes
        /// ArgumentOutOfRangeException naming the equation, which FillCollections turns into its
        /// channel error message. The return value is always blank.
        /// </summary>
        private string Fillconditions(EquationCondition cond)
        {
            string message;

            try
            {
                cond.ConditionBodyInVB = this._expressionParser
                    .NormalizeExpressionForVB(cond.Equation, true, out message)
                    .Trim();
            }
            catch (Exception ex)
            {
                message = string.Format("Error while operate with EquationCondition {0}: {1}", cond.Equation, ex.Message);
                throw new ArgumentOutOfRangeException(message);
            }

            foreach (EquationCondition childCond in cond.Conditions)
            {
                Fillconditions(childCond);
            }

            return string.Empty;
        }

        private string FillCollections()
        {
            // Both lists start empty on every call, so nothing from an earlier generation leaks
            // into this one.
            SectionList = new List<EquationSection>();
            ChannelList = new List<EquationChannel>();
            if (lookup == null)
            {
                // Returned as a non-blank message, so CodeGenerate treats a missing tree as an
                // error and stops.
                return "Warning (FillCollections): lookup == null";
            }

            // Layers are walked in key order, so sections and channels are listed in the order
            // they first appear from the lowest layer up.
            for (int i = 0; i < lookup.Count; i++)
            {
                foreach (var channel in lookup[i])
                {
#region section
                    // A section met again through another channel is skipped, so its VB name is
                    // set once; membership uses the section type's own equality.
                    if (!SectionList.Contains(channel.Section))
                    {
                        try
                        {
                            // A null section name becomes empty, so later Name.Equals lookups and
                            // string joins never meet null.
                            if (string.IsNullOrEmpty(channel.Section.Name))
                            {
                                channel.Section.Name = string.Empty;
                            }
                            channel.Section.SectionNameInVb = this._expressionParser.NormalizeNameForVB(channel.Section.Name);
                            SectionList.Add(channel.Section);
                        }
                        catch (Exception ex)
                        {
                            return string.Format("Error while operate with section {0}: {1}", channel.Section.Name, ex.Message);
                        }
                    }
                    #endregion

#region channel
                    // Channel setup also normalises every condition of the channel, so
                    // ConditionBodyInVB is filled before GetIFBlock and the condition generators
                    // read it.
                    if (!ChannelList.Contains(channel))
                    {
                        try
                        {
                            if (string.IsNullOrEmpty(channel.Name))
                            {
                                channel.Name = string.Empty;
                            }
                            ChannelList.Add(channel);
                            channel.ChannelNameInVb = this._expressionParser.NormalizeNameForVB(channel.Name);
                            foreach (var cond in channel.Conditions)
                            {
                                Fillconditions(cond);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The first failing channel ends the walk, and its message, naming the
                            // channel, becomes CodeGenerate's result.
                            return string.Format("Error while operate with channel {0}: {1}", channel.Name, ex.Message);
                        }
                    }
#endregion
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the non-empty lines of text with single spaces so it can go into one-line VB
        /// strings and comments; "a\r\n\r\nb" becomes "a b", and null or blank input gives an empty
        /// string.
        /// </summary>
        private string AsSingleLine(string source)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return string.Empty;
            }

            var strings = source.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            return string.Join(" ", strings);
        }

        /// <summary>
        /// Writes all VB source files for the tree and records each in the context's CreatedFiles
        /// so they can be deleted after a good compile. It returns blank on success or a message;
        /// exceptions while writing channel code are raised as LabCalcException.
        /// </summary>
        private string CodeGenerate(IList<OutputChannel> outputChannel, CalcSetBuilderContext calcSetBuilderContext, CalculationTreeBuilder calculationTree)
        {
            CodeStencils stencil = null;
            SourceWriter sourceWriter = null;

            if (calcSetBuilderContext == null)
            {
                throw new ArgumentNullException(nameof(calcSetBuilderContext));
            }

            if (calcSetBuilderContext.OnlyRecompileSourceIfExists)
            {
                return string.Empty;
            }
            if (calculationTree == null)
            {
                return Strings.Compiler_Calculation_Tree_is_empty;
            }

            try
            {
                // преобразуем дерево расчётов в плоский массив, в котором каждый элемент представлен в виде триады: канал-свойство-потомки канала
                // это позволит обрабатывать данные в едином цикле for 
                string message = string.Empty;
                // Fills the lookup field that FillCollections and the entry-point loop both read;
                // an error message from the tree stops generation.
                string errorMessage = calculationTree.GetLayeredCalcTree(false, out lookup);
                if (!string.IsNullOrEmpty(errorMessage))
                    return errorMessage;

                if (lookup == null)
                {
                    return string.Format(Strings.CalcTreeEmptyValue, typeof(CalculationTreeBuilder).ToString());
                }

                // An empty tree is only logged; generation continues and produces files that
                // contain no channels.
                if (lookup.Count == 0)
                {
                    message = string.Format(Strings.CalcTreeEmptyValue, typeof(CalculationTreeBuilder).ToString());
                    Log.WriteLogMessage(LogMessageType.ErrorGeneralError, LogLevel.Debug, message);
                }

                // FillCollections must run before any stencil is filled, since it sets the VB
                // names and condition bodies that every block below uses.
                message = FillCollections();
                if (!string.IsNullOrWhiteSpace(message))
                {
                    return message;
                }
                // One stencil serves the whole generation, and its Variables keep their values
                // between fills, so a block that does not set a variable gets the value left by
                // the previous block.
                stencil = new CodeStencils(true);
                message = string.Format(Strings.CreatedSourceFileInPath_, calcSetBuilderContext.FullPathToOutputCodeFolder);
                Log.WriteStdInfo(message);
                // Any exception in this block, not only folder trouble, is reported with the
                // could-not-create-folder text.
                sourceWriter = new SourceWriter(calcSetBuilderContext.FullPathToOutputCodeFolder);
            }
            catch (Exception ex)
            {
                var result = string.Format(Strings.CouldNotCreateFolder_, calcSetBuilderContext.FullPathToOutputCodeFolder, ex.Message);
                core.Logger.WriteLogMessage(LogMessageType.ExceptionThrown, LogLevel.Debug, result);
                return result;
            }

#region AssemblyInfo
            string nameOfFile = "AssemblyInfo.vb";
            SourceOneFile sourceAssemblyInfoVb = sourceWriter.AddSection("AssemblyInfo");
            sourceAssemblyInfoVb.BeginWrite(nameOfFile);

            stencil.Variables[CodeStencils.VariablesName.AssemblyInfoVar] = CompilerConstants.AssemblyInfo;
            stencil.Variables[CodeStencils.VariablesName.CalcSetAssemblyName] = calcSetBuilderContext.CalcSetAssemblyName;
            stencil.Variables[CodeStencils.VariablesName.KeySsid] = core.ApplicationSettings.KeySsid;
            // A new GUID is supplied on every build, so this file's text differs between two
            // builds of the same XML.
            stencil.Variables[CodeStencils.VariablesName.Guid] = Guid.NewGuid().ToString();
            var assemblyInfoText = stencil.FillWithVariables(CodeStencils.StencilNames.AssemblyInfoText);

            sourceAssemblyInfoVb.WriteLine(assemblyInfoText);
            sourceAssemblyInfoVb.EndWrite();

            sourceAssemblyInfoVb.Close();
            // Recorded after closing, so the cleanup after a good compile removes it.
            calcSetBuilderContext.CreatedFiles.Add(sourceAssemblyInfoVb.SourceFileName);
#endregion

            // The output-channel file is written next; it looks up sections by name in
            // SectionList, which FillCollections has just filled.
            GenerateOutputChannels(sourceWriter, stencil, outputChannel, calcSetBuilderContext);
#region 'prepare  BEGIN- CALCULATIONS\OBJ\***ENTRY_POINT_CLASS_NAME***_***ENTRY_POINT_METHOD_NAME***.cs

            string header = CompilerConstants.CalcSetEntryPointClassName + CompilerConstants.CalcSetEntryPointMethodName + ".vb";
            SourceOneFile sr = sourceWriter.AddSection(header);
            sr.BeginWrite(header);
            // The entry-point file is recorded as soon as it is opened, so it is on the cleanup
            // list even if generating a channel throws.
            calcSetBuilderContext.CreatedFiles.Add(sr.SourceFileName);

            var sbSectionDeclaration = new StringBuilder();

            // Two passes over SectionList build the section declaration and definition blocks in
            // the same order; both end up in the header stencil below.
            foreach (EquationSection section in this.SectionList)
            {
                stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = section.Name;
                stencil.Variables[CodeStencils.VariablesName.SectionDescription] = section.Description;
                var programBlock02 = stencil.FillWithVariables(CodeStencils.StencilNames.SectionDeclaration);
                sbSectionDeclaration.AppendLine(programBlock02);
            }
            var sbSectionDefinition = new StringBuilder();
            foreach (EquationSection section in this.SectionList)
            {
                stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = section.Name;
                stencil.Variables[CodeStencils.VariablesName.SectionDescription] = section.Description;
                var programBlock03 = stencil.FillWithVariables(CodeStencils.StencilNames.SectionDefinition);
                sbSectionDefinition.AppendLine(programBlock03);
            }
            stencil.Variables[CodeStencils.VariablesName.AssemblyInfoVar] = CompilerConstants.MainClass;
            stencil.Variables[CodeStencils.VariablesName.DescriptionOfAClass] = "The main class of the CalcSet, which serves to start all calculations.";
            stencil.Variables[CodeStencils.VariablesName.DescriptionOfAMethod] = @"Entry point of generated CalcSet. This method begins calculation, it contains
                    sequence of output equations to calculate and save into DB.";
            stencil.Variables[CodeStencils.VariablesName.NameOfAClass] = CompilerConstants.CalcSetEntryPointClassName;
            stencil.Variables[CodeStencils.VariablesName.NameOfAMethod] = CompilerConstants.CalcSetEntryPointMethodName;
            // The declarations travel through the generic First variable; the definitions have
            // their own variable.
            stencil.Variables[CodeStencils.VariablesName.First] = sbSectionDeclaration.ToString();
            stencil.Variables[CodeStencils.VariablesName.SectionDefinition] = sbSectionDefinition.ToString();

            string programBlock01 = stencil.FillWithVariables(CodeStencils.StencilNames.MainHeaderBodyStencil);

            sr.WriteLine(programBlock01);
            // A section header, and its control-vector block when the section has one, is written
            // each time the section differs from the previous channel's. Sections that alternate
            // across layers get several headers: channels A:x, B:y, A:z give headers A, B, A.
            EquationSection lastSection = null;
            for (int i = 0; i < lookup.Count; i++)
            {
                foreach (EquationChannel calc in lookup[i])
                {
                    try
                    {
                        if (lastSection != calc.Section)
                        {
                            stencil.Variables[CodeStencils.VariablesName.SectionName] = calc.Section.Name;
                            stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = calc.Section.SectionNameInVb;
                            stencil.Variables[CodeStencils.VariablesName.SectionDescription] = calc.Section.Description;
                            lastSection = calc.Section;

                            programBlock01 = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_CurrentSection);
                            sr.WriteLine(programBlock01);
                            var sectionControlVector = calc.Section.SectionControlVector;
                            if (sectionControlVector != null)
                            {
                                stencil.Variables[CodeStencils.VariablesName.SCV_SectionNameInVB] = sectionControlVector.Section.SectionNameInVb;
                                stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = sectionControlVector.ChannelNameInVb;
                                programBlock01 = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_SCV);
                                sr.WriteLine(programBlock01);
                            }
                        }

                        stencil.Variables[CodeStencils.VariablesName.ChannelDescription] = calc.Description;
                        stencil.Variables[CodeStencils.VariablesName.SectionName] = calc.Section.Name;
                        stencil.Variables[CodeStencils.VariablesName.ChannelName] = calc.Name;
                        stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = calc.Section.SectionNameInVb;
                        stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = calc.ChannelNameInVb;
                        stencil.Variables[CodeStencils.VariablesName.Unit] = calc.Unit;
                        stencil.Variables[CodeStencils.VariablesName.DataType] = calc.DataType.ToString();
                        // Tags are joined two ways: ["t1","t2"] gives "t1>, <t2" for Tags and
                        // "t1,t2" for Tags2; with no tags both are empty strings.
                        string tagName = string.Empty;
                        if (calc.Tags != null && calc.Tags.Count > 0)
                        {
                            tagName = string.Join(">, <", calc.Tags);
                        }

                        string tagName2 = string.Empty;
                        if (calc.Tags != null && calc.Tags.Count > 0)
                        {
                            tagName2 = string.Join(",", calc.Tags);
                        }


                        stencil.Variables[CodeStencils.VariablesName.Tags] = tagName;
                        stencil.Variables[CodeStencils.VariablesName.Tags2] = tagName2;
                        stencil.Variables[CodeStencils.VariablesName.Permute] = calc.PermutationType.ToString();
                        programBlock01 = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_ChannelDescription);
                        sr.WriteLine(programBlock01);
                        // A channel with a permutation type and a pattern collection gets pattern
                        // code and skips the normal IF block; with a permutation type but no
                        // pattern, an info comment is written and the normal IF block follows.
                        if (calc.PermutationType != PatternPermutationType.None)
                        {
                            if (calc.IsPatterned)
                            {
                                // A non-blank result, such as an unsupported permutation with
                                // conditions, ends generation and becomes CodeGenerate's result.
                                string msg = GeneratePatternedChannels(stencil, sr, calc);
                                if (!string.IsNullOrWhiteSpace(msg))
                                {
                                    return msg;
                                }
                                continue;
                            }

                            sr.WriteLine($"'INFO: Incorrect Permut={calc.PermutationType} and no collection {calc.Name}");
                        }

                        var ifBlock = GetIFBlock(stencil, calc);
                        sr.WriteLine(ifBlock);
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged, written into the file as a one-line VB comment
                        // for reference, then raised as LabCalcException with the compiler exit
                        // code, so Build's caller gets an exception rather than a message.
                        string message = string.Format(Strings.Compiler_Exception_when_a_try_to_generated_code, calc.Uri, calc.Provider?.Connection, ex.ToString());
                        core.Logger.WriteStdError(message);
                        sr.WriteLine("'Compiler ERROR: " + AsSingleLine(message));
                        throw new LabCalcException(message, ConsoleExitCode.E_COMPILER_GOT_EXCEPTION);
                    }
                }
            }
            // Closes the entry-point method after every layer has been written.
            programBlock01 = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_End);
            sr.WriteLine(programBlock01);
            sr.EndWrite();
            sr.Close();
#endregion 'prepare  END- CALCULATIONS\OBJ\***ENTRY_POINT_CLASS_NAME***_***ENTRY_POINT_METHOD_NAME***.cs
            #region prepare BEGIN- CALCULATIONS\OBJ\Section_{0}.cs 
            // Each section gets its own file "Section" + VB name + ".vb", holding its channel
            // members, wildcard fields and pattern lookups.
            foreach (EquationSection section in this.SectionList)
            {
                string sectionClassFilename = $"Section{section.SectionNameInVb}.vb";
                SourceOneFile forSection = sourceWriter.AddSection(sectionClassFilename);
                forSection.BeginWrite(sectionClassFilename);
                calcSetBuilderContext.CreatedFiles.Add(forSection.SourceFileName);

                stencil.Variables[CodeStencils.VariablesName.AssemblyInfoVar] = section.Name;
                stencil.Variables[CodeStencils.VariablesName.SectionDescription] = section.Description;
                stencil.Variables[CodeStencils.VariablesName.SectionDescriptionInformation] = SpecialSymbols.ConvertMultilineToSingleline(section.Description);
                if (section.SectionControlVector == null)
                {
                    // With no control vector the variable is the VB empty string literal;
                    // otherwise it is a VB string expression. For section "S" and control channel
                    // "V" it reads "/[Test]" & testInstance.Name & "/[Section]S/[Channel]V".
                    stencil.Variables[CodeStencils.VariablesName.SectionSCVInformation] = "\"\"";
                }
                else
                {
                    stencil.Variables[CodeStencils.VariablesName.SectionSCVInformation] = "\"/[Test]\" & testInstance.Name & \"/[Section]" + section.SectionControlVector.Section.Name + "/[Channel]" + section.SectionControlVector.Name + "\"";
                }
                stencil.Variables[CodeStencils.VariablesName.SectionURIInformation] = section.Uri;

                stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = section.SectionNameInVb;
                stencil.Variables[CodeStencils.VariablesName.SectionName] = section.Name;
                // Reset for every section so a previous section's control-vector URI cannot leak
                // into this file through the shared stencil.
                stencil.Variables[CodeStencils.VariablesName.SCV_Uri] = "";
                if (section.SectionControlVector != null)
                {
                    stencil.Variables[CodeStencils.VariablesName.SCV_Uri] = section.SectionControlVector.Uri;
                }
                var blockContent = stencil.FillWithVariables(CodeStencils.StencilNames.SectionFile_Part1);
                forSection.WriteLine(blockContent);

#region wildcard
                // One wildcard definition per distinct pattern channel used by any patterned
                // channel of this section, named "Section:Channel".
                var wildcards = GetPatternedChannelOfSection(section);
                if (wildcards.Count > 0)
                {
                    foreach (EquationChannel channel in wildcards)
                    {
                        stencil.Variables[CodeStencils.VariablesName.AttributeName] = channel.Section.Name + ":" + channel.Name;
                        stencil.Variables[CodeStencils.VariablesName.AttributeNameInVB] = channel.ChannelNameInVb;

                        blockContent = stencil.FillWithVariables(CodeStencils.StencilNames.SectionWildcardDefinition);
                        forSection.WriteLine(blockContent);
                    }
                }
#endregion wildcard

#region SmartVariableDeclaration
                // Patterned channels of the section are listed by VB name, one per line, inside
                // the smart-pointer block.
                var channels = GetChannelUsedWildcardInSection(section);
                if (channels.Count > 0)
                {
                    List<string> smartNames = new List<string>();
                    foreach (EquationChannel channelDeclared in channels)
                    {
                        smartNames.Add(channelDeclared.ChannelNameInVb);
                    }
                    stencil.Variables[CodeStencils.VariablesName.SmartNamesList] = string.Join("\r\n", smartNames);

                    {
                        var smartnames = stencil.FillWithVariables(CodeStencils.StencilNames.SectionSmartPointers);

                        forSection.WriteLine(smartnames);
                    }
                }
#endregion
#region channels block
                foreach (EquationChannel channel in section.Channels)
                {
                    stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
                    stencil.Variables[CodeStencils.VariablesName.ChannelName] = channel.Name;
                    stencil.Variables[CodeStencils.VariablesName.ChannelDescription] = channel.Description;
                    stencil.Variables[CodeStencils.VariablesName.ChannelDescription1Line] = SpecialSymbols.ConvertMultilineToSingleline(channel.Description);

                    stencil.Variables[CodeStencils.VariablesName.ChannelUnit] = channel.Unit;
                    // Both type variables get the same VB type name; an unsupported data type
                    // throws here and stops generation.
                    stencil.Variables[CodeStencils.VariablesName.DataType_name] = DataTypeToSystemType(channel.Name, channel.DataType);
                    stencil.Variables[CodeStencils.VariablesName.SystemDataType] = DataTypeToSystemType(channel.Name, channel.DataType);

                    if (channel.IsPatterned)
                    {
                        StringBuilder sbPatternedValues = new StringBuilder();

                        StringBuilder sbPatternedValues2 = new StringBuilder();

                        foreach (var patternChannel in wildcards)
                        {
                            // Each wildcard of the section yields two key/value lines: for section
                            // "S", channel "W" with VB name "W" they are "S:W", WildcardW and
                            // "{S:W}", WildcardW. Every wildcard of the section is listed, not
                            // only this channel's own pattern channels.
                            string temp = @"""" + patternChannel.Section.Name + ":" + patternChannel.Name + @""", Wildcard" + patternChannel.ChannelNameInVb;
                            sbPatternedValues.AppendLine(temp);
                            temp = @"""{" + patternChannel.Section.Name + ":" + patternChannel.Name + @"}"", Wildcard" + patternChannel.ChannelNameInVb;
                            sbPatternedValues2.AppendLine(temp);
                        }
                        // Drops the line break that AppendLine left after the last pair. If
                        // wildcards is empty, Length would be set below 0 and throw, so a patterned
                        // channel needs at least one wildcard in its section.
                        sbPatternedValues.Length = sbPatternedValues.Length - System.Environment.NewLine.Length;
                        sbPatternedValues2.Length = sbPatternedValues2.Length - System.Environment.NewLine.Length;
                        stencil.Variables[CodeStencils.VariablesName.ListPatternedKeyValue] = sbPatternedValues.ToString();
                        stencil.Variables[CodeStencils.VariablesName.ListPatternedKeyValue2] = sbPatternedValues2.ToString();
                        var blockTemp = stencil.FillWithVariables(CodeStencils.StencilNames.Section_PatternedChannelName);
                        forSection.WriteLine(blockTemp);

                        blockContent = stencil.FillWithVariables(CodeStencils.StencilNames.SectionFile_PatternedChannel);
                        forSection.WriteLine(blockContent);
                    }
                    else
                    {
                        // Non-patterned channels choose the leaf or non-leaf stencil by IsLeaf.
                        if (channel.IsLeaf())
                        {
                            blockContent = stencil.FillWithVariables(CodeStencils.StencilNames.SectionFile_ChannelLeaf);
                        }
                        else
                        {
                            blockContent = stencil.FillWithVariables(CodeStencils.StencilNames.SectionFile_Channel);
                        }

                        forSection.WriteLine(blockContent);
                    }
                }
#endregion
                blockContent = stencil.FillWithVariables(CodeStencils.StencilNames.SectionFile_LastPart);

                forSection.WriteLine(blockContent);

                forSection.EndWrite();
                forSection.Close();
            }

            #endregion
            // The writer is closed only after all section files have been closed.
            sourceWriter.Close();

            return string.Empty;
        }

        /// <summary>
        /// Maps the four supported data types to VB type names. Any other value throws
        /// ApplicationException naming the channel, which ends generation of the section files.
        /// </summary>
        private string DataTypeToSystemType(string name, DataType source)
        {
            switch (source)
            {
                case DataType.Boolean:
                    return "Boolean";
                case DataType.String:
                    return "String";
                case DataType.Int32:
                    return "Int32";
                case DataType.Double:
                    return "Double";
                default:
                    throw new ApplicationException(string.Format(Strings.CannotcreateVectorwithDataType, name, source.ToString()));
            }
        }

        /// <summary>
        /// Builds the VB code that lists the output channels, one line or pattern loop per
        /// configured output. A failure on one channel becomes a warning comment and the others
        /// still get their lines.
        /// </summary>
        private void GenerateOutputChannels(SourceWriter sourceWriter, CodeStencils stencil, IList<OutputChannel> outputChannel, CalcSetBuilderContext calcSetBuilderContext)
        {
            // The file is added to CreatedFiles only at the end, once it has been closed.
            string header = CompilerConstants.CalcSetEntryPointClassName + CompilerConstants.OutputChannel + ".vb";
            SourceOneFile sr = sourceWriter.AddSection(header);
            sr.BeginWrite(header);

            // prepare programm part FILE - OutputChannels
            sr.WriteLine("' @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            StringBuilder sb = new StringBuilder();
            string progDataBlock;
            // Each output is matched by exact, case-sensitive section name, then by channel name
            // in that section; section names are never null because FillCollections replaces null
            // with empty.
            foreach (OutputChannel Chan in outputChannel)
            {
                try
                {
                    EquationChannel chanObj = null;
                    string clog = string.Empty;
                    var section = SectionList.FirstOrDefault(p => p.Name.Equals(Chan.Section));
                    if (section != null)
                    {
                        chanObj = section.Channels.FirstOrDefault(p => p.Name.Equals(Chan.Channel));
                    }

                    if (chanObj != null)
                    {
                        // Patterned outputs expand by permutation type: All gives nested loops,
                        // OneToOne gives a single indexed loop, and any other type gives a warning
                        // comment and a log entry.
                        if (chanObj.IsPatterned)
                        {
                            if (chanObj.PatternChannels == null || chanObj.PatternChannels.Count == 0)
                            {
                                sb.AppendLine("' ERROR: PatternChannels.Count == 0");
                            }
                            else if (Chan.PermutationType == PatternPermutationType.All)
                            {
                                sb.AppendLine(Remove12spaces(OutputAllToAllPatternCase(stencil, sr, chanObj, Chan.DataType, Chan.Unit)));
                            }
                            else if (Chan.PermutationType == PatternPermutationType.OneToOne)
                            {
                                sb.AppendLine(Remove12spaces(OutputOneToOnePatternCase(stencil, sr, chanObj, Chan.DataType, Chan.Unit)));
                            }
                            else
                            {
                                clog = "The patterned channel " + Chan.Section + ":" + Chan.Channel + @"  is not added to the list of output channels, because it has the wrong permutation type " + Chan.PermutationType.ToString() + @".";
                                sb.AppendLine("' Warning: " + clog);
                                Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorGeneralError, LogLevel.Debug, clog);
                            }
                        }
                        else
                        {
                            // For identifier "S:C", type Double and unit "V" the line is
                            // outputChannels.Add( New OutputChannel( "S:C", DataType.Double, "V" )
                            // ).
                            sb.AppendLine(@"outputChannels.Add( New OutputChannel( """ + Chan.ChannelIndentifier + @""", DataType." + Chan.DataType.ToString() + @", """ + Chan.Unit + @""" ) )");
                        }
                    }
                    else
                    {
                        // An output missing from the definition is still emitted when its
                        // permutation type is None, so the list can name channels the XML does not
                        // define; patterned ones get a warning instead.
                        if (Chan.PermutationType == PatternPermutationType.None)
                        {
                            sb.AppendLine(@"outputChannels.Add( New OutputChannel( """ + Chan.ChannelIndentifier + @""", DataType." + Chan.DataType.ToString() + @", """ + Chan.Unit + @""" ) )");
                        }
                        else
                        {
                            clog = string.Format("The channel {0}:{1} is not added to the list of output channels, because it is NOT defined in CS.xml either as input channels or calculated channels.", Chan.Section, Chan.Channel);
                            sb.AppendLine(@"' Warning: " + clog);
                            Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorGeneralError, LogLevel.Debug, clog);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format("When we processed output channel {0}:{1} happened unexpected:{2}", Chan.Section, Chan.Channel, ex.Message);
                    sb.AppendLine(@"'   Warning: " + msg);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorGeneralError, LogLevel.Debug, msg);
                }
            }

            sr.WriteLine("' @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

            stencil.Variables[CodeStencils.VariablesName.AssemblyInfoVar] = CompilerConstants.OutputChannel;
            stencil.Variables[CodeStencils.VariablesName.NameOfAClass] = CompilerConstants.CalcSetEntryPointClassName;
            // The generic First variable carries the collected lines into the stencil;
            // CodeOutputChannels is set empty.
            stencil.Variables[CodeStencils.VariablesName.CodeOutputChannels] = "";

            stencil.Variables[CodeStencils.VariablesName.First] = sb.ToString();

            progDataBlock = stencil.FillWithVariables(CodeStencils.StencilNames.GetOutputChannelsStencil);
            sr.WriteLine(progDataBlock);

            sr.EndWrite();
            sr.Close();
            calcSetBuilderContext.CreatedFiles.Add(sr.SourceFileName);
        }

        /// <summary>
        /// Wraps the add-output line in one For block per pattern channel, innermost first, with
        /// index names counting down from the number of pattern channels. With P1 and P2, P1's loop
        /// over i2 is built first and P2's loop over i1 wraps it, so i1 is the outermost index.
        /// </summary>
        private string OutputAllToAllPatternCase(CodeStencils stencil, SourceOneFile source, EquationChannel channel,
            DataType dt, string unit)
        {
            string outputLine = "outputChannels.Add(New OutputChannel( \"" + channel.Section.Name + ":\" & " + channel.Section.SectionNameInVb + ".NameChannel_" + channel.ChannelNameInVb + ", DataType." + dt.ToString() + ", \"" + unit + "\" ) )";
            string progDataBlockFIFO = string.Empty;
            string progDataBlockFIFODepend = string.Empty;

            stencil.Variables[CodeStencils.VariablesName.CondDescription] = channel.Description;
            stencil.Variables[CodeStencils.VariablesName.ChannelName] = channel.Name;
            stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
            stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = channel.Section.SectionNameInVb;
            int pointer_iTemp = channel.PatternChannels.Count;
            foreach (EquationChannel patternChannel in channel.PatternChannels)
            {
                string iTemp = "i" + pointer_iTemp;
                StringBuilder sb = new StringBuilder();
                // Inside each loop the channel section's WildCard property for that pattern
                // channel is set to the current element of the pattern channel's collection.
                sb.AppendFormat(channel.Section.SectionNameInVb + ".WildCard" + patternChannel.ChannelNameInVb + " = " + patternChannel.Section.SectionNameInVb + "." + patternChannel.ChannelNameInVb + "( " + iTemp + " )\r\n");

                stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = patternChannel.ChannelNameInVb;
                stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = patternChannel.Section.SectionNameInVb;

                stencil.Variables[CodeStencils.VariablesName.First] = sb.ToString();
                stencil.Variables[CodeStencils.VariablesName.Second] = outputLine;
                stencil.Variables[CodeStencils.VariablesName.IdName] = iTemp;

                outputLine = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_PatternAll_For);

                --pointer_iTemp;
            }

            // The fully nested loops become the body of the outer output stencil.
            stencil.Variables[CodeStencils.VariablesName.First] = outputLine;
            outputLine = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_PatternAll_mainOutput);

            return outputLine;
        }

        /// <summary>
        /// Builds a single-index loop for a one-to-one output. MinSize lists each pattern channel
        /// collection as "Section.Channel", one per line, and every wildcard is set from element ii
        /// of its collection. With no pattern channels both parts stay empty.
        /// </summary>
        private string OutputOneToOnePatternCase(CodeStencils stencil, SourceOneFile source,
            EquationChannel channel, DataType dt, string unit)
        {
            string outputLine = "outputChannels.Add(New OutputChannel( \"" + channel.Section.Name + ":\" & " + channel.Section.SectionNameInVb + ".NameChannel_" + channel.ChannelNameInVb + ", DataType." + dt.ToString() + ", \"" + unit + "\" ) )";
            string progDataBlockMinSize = string.Empty;
            string progDataBlockUpdateWilds = string.Empty;

            stencil.Variables[CodeStencils.VariablesName.CondDescription] = channel.Description;
            stencil.Variables[CodeStencils.VariablesName.ChannelName] = channel.Name;
            stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
            stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = channel.Section.SectionNameInVb;
            if (channel.PatternChannels.Count > 0)
            {
                List<string> sectionNameChannelList = new List<string>();
                foreach (EquationChannel patternChannel in channel.PatternChannels)
                {
                    sectionNameChannelList.Add(patternChannel.Section.SectionNameInVb + "." + patternChannel.ChannelNameInVb);
                }

                string First = String.Join("\r\n", sectionNameChannelList);

                stencil.Variables[CodeStencils.VariablesName.First] = First;
                progDataBlockMinSize = stencil.FillWithVariables(CodeStencils.StencilNames.MinSize);

                List<string> secondPartChunk = new List<string>();

                foreach (EquationChannel patternChannel in channel.PatternChannels)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(channel.Section.SectionNameInVb + ".WildCard" + patternChannel.ChannelNameInVb + " = " + patternChannel.Section.SectionNameInVb + "." + patternChannel.ChannelNameInVb + "( " + "ii" + " )");
                    secondPartChunk.Add(sb.ToString());
                }

                progDataBlockUpdateWilds = String.Join("\r\n", secondPartChunk);
            }

            stencil.Variables[CodeStencils.VariablesName.First] = progDataBlockMinSize;
            stencil.Variables[CodeStencils.VariablesName.Second] = progDataBlockUpdateWilds;
            stencil.Variables[CodeStencils.VariablesName.ExpressionInVB_asText] = "";
            stencil.Variables[CodeStencils.VariablesName.ExpressionBlock] = outputLine;
            return stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_PatternOneToOne);
        }

        /// <summary>
        /// Collects the distinct pattern channels used by the section's patterned channels, in
        /// first-seen order; these become the section's wildcard fields.
        /// </summary>
        private List<EquationChannel> GetPatternedChannelOfSection(EquationSection sec)
        {
            List<EquationChannel> result = new List<EquationChannel>();

            foreach (var channel in sec.Channels)
            {
                if (channel.IsPatterned)
                {
                    foreach (var child in channel.PatternChannels)
                    {
                        if (!result.Contains(child))
                        {
                            result.Add(child);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Lists the section's patterned channels once each, in channel order.
        /// </summary>
        private List<EquationChannel> GetChannelUsedWildcardInSection(EquationSection sec)
        {
            List<EquationChannel> result = new List<EquationChannel>();

            foreach (var channel in sec.Channels)
            {
                if (channel.IsPatterned)
                {
                    if (!result.Contains(channel))
                    {
                        result.Add(channel);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the pattern generator by permutation type. Missing conditions only add an info
        /// comment. A type other than OneToOne or All with conditions returns an error, which
        /// aborts CodeGenerate; without conditions a placeholder comment is written.
        /// </summary>
        private string GeneratePatternedChannels(CodeStencils stencil, SourceOneFile source, EquationChannel channel)
        {
            stencil.Variables[CodeStencils.VariablesName.ChannelDescription] = channel.Description;
            if (channel.Conditions == null || channel.Conditions.Count == 0)
            {
                source.WriteLine(string.Format("'Info: Empty condition in {0}:{1} [{2}] ", channel.Section.Name, channel.Name, channel.PermutationType));
            }

            #region Генерация кода
            if (channel.PermutationType == PatternPermutationType.OneToOne)
            {
                DoOneToOnePatternCase(channel.Conditions, stencil, source, channel);
            }
            else if (channel.PermutationType == PatternPermutationType.All)
            {
                DoAllToAllPatternCase(channel.Conditions, stencil, source, channel);
            }
            else
            {
                if (channel.Conditions != null && channel.Conditions.Count > 0)
                {
                    return string.Format(Strings.Compiler_The_channel_with_permut_type_and_conditions_is_not_supported, channel.Section.Name + ":" + channel.Name,
                                            channel.PermutationType.ToString());
                }
                source.WriteLine(string.Format("'TODO permut=\"[{0}]\"   {1}:{2} ", channel.PermutationType, channel.Section.Name, channel.Name));
            }
            #endregion

            return string.Empty;

        }
        private void DoOneToOnePatternCase(EquationCollection<EquationCondition> conditions, CodeStencils stencil, SourceOneFile source, EquationChannel channel)
        {
            stencil.Variables[CodeStencils.VariablesName.CondDescription] = channel.Description;
            stencil.Variables[CodeStencils.VariablesName.ChannelName] = channel.Name;
            stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
            stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = channel.Section.SectionNameInVb;
            stencil.Variables[CodeStencils.VariablesName.DescriptionInOneLine] = SpecialSymbols.ConvertMultilineToSingleline(channel.Description);

            string progDataBlock = string.Empty;
            string progDataBlockMinSize = string.Empty;
            string progDataBlockUpdateWilds = string.Empty;

            // Loop bounds and wildcard updates only exist when the channel has pattern channels;
            // otherwise both parts stay empty in the stencil.
            if (channel.PatternChannels.Count > 0)
            {
                #region MinSize
                List<string> sectionNameChannelList = new List<string>();
                foreach (EquationChannel patternChannel in channel.PatternChannels)
                {
                    sectionNameChannelList.Add(patternChannel.Section.SectionNameInVb + "." + patternChannel.ChannelNameInVb);
                }

                string First = String.Join("\r\n", sectionNameChannelList);

                stencil.Variables[CodeStencils.VariablesName.First] = First;
                progDataBlockMinSize = stencil.FillWithVariables(CodeStencils.StencilNames.MinSize);
                #endregion

                #region Update WILDCARDS
                // A condition that uses a pattern channel this channel does not declare is an
                // error and throws, naming the channel and the reason.
                Dictionary<EquationChannel, List<EquationSection>> wildcardToSections = GetMapWildcardInitialization(source, channel,
                    conditions, out string error);
                if (!string.IsNullOrWhiteSpace(error))
                {
                    throw new ArgumentOutOfRangeException(
                        string.Format(Strings.Compiler_Cannot_generate_conditionbecause, "", channel.Section.Name, channel.Name, error));
                }

                List<string> secondPartChunk = new List<string>();

                // Each pattern channel updates its wildcard in every section mapped to it. With
                // channel in A, pattern B:P, and a condition using a patterned channel from C over
                // B:P, the lines are A.WildCardP = B.P( ii ) and C.WildCardP = B.P( ii ).
                foreach (var item in wildcardToSections)
                {
                    var sb = new StringBuilder();
                    foreach (EquationSection eqSection in item.Value)
                    {
                        sb.AppendFormat(eqSection.SectionNameInVb + ".WildCard" + item.Key.ChannelNameInVb + " = " + item.Key.Section.SectionNameInVb + "." + item.Key.ChannelNameInVb + "( ii )\r\n");
                    }
                    secondPartChunk.Add(sb.ToString());
                }
                progDataBlockUpdateWilds = String.Join("\r\n", secondPartChunk);
                #endregion
            }

            #region context
            stencil.Variables[CodeStencils.VariablesName.ChannelName] = channel.Name;
            stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
            stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = channel.Section.SectionNameInVb;
            // The context block is filled before GetIFBlock runs, since GetIFBlock overwrites
            // SetChannelDependencies and SetSCVDependencies with its own values.
            string ctxDataDependent = GetChannelDependensAsUris(channel.PatternChannels);

            // The control-vector URI is added only when the section has a control vector and one
            // of the channel's functions reports IsBin; the result is a single
            // "Section.URI_Channel " entry.
            stencil.Variables[CodeStencils.VariablesName.SetSCVDependencies] = channel.Section.SectionControlVector != null && IsBin(channel) ? GetChannelDependensAsUris(channel.Section.SectionControlVector, null) : "";

            // An empty pattern list yields "Nothing", which is not blank, so the variable becomes
            // ", Nothing" rather than empty.
            if (string.IsNullOrWhiteSpace(ctxDataDependent))
            {
                stencil.Variables[CodeStencils.VariablesName.SetChannelDependencies] = ctxDataDependent;
            }
            else
            {
                stencil.Variables[CodeStencils.VariablesName.SetChannelDependencies] = ", " + ctxDataDependent;
            }

            progDataBlock = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelContextForPattern);
            source.WriteLine(progDataBlock);
            #endregion

            // The IF block loses 12 spaces of indent so it fits inside the one-to-one loop
            // stencil.
            string ifBlock = Remove12spaces(GetIFBlock(stencil, channel));

            stencil.Variables[CodeStencils.VariablesName.First] = progDataBlockMinSize;
            stencil.Variables[CodeStencils.VariablesName.Second] = progDataBlockUpdateWilds;
            stencil.Variables[CodeStencils.VariablesName.ExpressionInVB_asText] = "";
            stencil.Variables[CodeStencils.VariablesName.ExpressionBlock] = ifBlock;
            progDataBlock = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_PatternOneToOne);
            source.WriteLine(progDataBlock);
        }

        private void DoAllToAllPatternCase(EquationCollection<EquationCondition> conditions, CodeStencils stencil, SourceOneFile source, EquationChannel channel)
        {
            string progDataBlock = string.Empty;
            // Starts as an empty map, so a channel without pattern channels gets its body written
            // once with no For wrapping.
            Dictionary<EquationChannel, List<EquationSection>> wildcardToSections = new Dictionary<EquationChannel, List<EquationSection>>();

            if (channel.PatternChannels.Count > 0)
            {
                wildcardToSections = GetMapWildcardInitialization(source, channel, conditions, out string error);
                if (!string.IsNullOrWhiteSpace(error))
                {
                    throw new ArgumentOutOfRangeException(
                        string.Format(Strings.Compiler_Cannot_generate_conditionbecause, "", channel.Section.Name, channel.Name, error));
                }
            }

            stencil.Variables[CodeStencils.VariablesName.ChannelName] = channel.Name;
            stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
            stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = channel.Section.SectionNameInVb;
            stencil.Variables[CodeStencils.VariablesName.DescriptionInOneLine] = SpecialSymbols.ConvertMultilineToSingleline(channel.Description);
            string ctxDataDependent = GetChannelDependensAsUris(channel.PatternChannels);

            stencil.Variables[CodeStencils.VariablesName.SetSCVDependencies] = channel.Section.SectionControlVector != null && IsBin(channel) ? GetChannelDependensAsUris(channel.Section.SectionControlVector, null) : "";

            if (string.IsNullOrWhiteSpace(ctxDataDependent))
            {
                stencil.Variables[CodeStencils.VariablesName.SetChannelDependencies] = ctxDataDependent;
            }
            else
            {
                stencil.Variables[CodeStencils.VariablesName.SetChannelDependencies] = ", " + ctxDataDependent;
            }

            var sb = new StringBuilder();
            // One If check per pattern channel is collected into DepPattIfCollection, each
            // labelled "Section:Channel".
            if (channel.PatternChannels != null)
            {
                foreach (EquationChannel patternChannel in channel.PatternChannels)
                {
                    stencil.Variables[CodeStencils.VariablesName.DepPattSection] = patternChannel.Section.SectionNameInVb;
                    stencil.Variables[CodeStencils.VariablesName.DepPattChannel] = patternChannel.ChannelNameInVb;
                    stencil.Variables[CodeStencils.VariablesName.DepPattInfo] = patternChannel.Section.Name + ":" + patternChannel.Name;

                    progDataBlock = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelContextForPatternIf);
                    sb.AppendLine(progDataBlock);
                }
            }
            var depPattIfCollection = sb.ToString();

            stencil.Variables[CodeStencils.VariablesName.DepPattIfCollection] = depPattIfCollection;
            progDataBlock = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelContextForPattern);
            source.WriteLine(progDataBlock);

            stencil.Variables[CodeStencils.VariablesName.PatternedCalculationUsing] = channel.Name;
            string beforeContext = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelBeforeContext);
            // The before-context block and the IF block form the innermost body that the loops
            // below wrap.
            progDataBlock = Remove12spaces(beforeContext + GetIFBlock(stencil, channel));

            // Same nesting as the output case: the first map entry is wrapped first with the
            // highest index, and each loop sets the entry's wildcard in every section mapped to
            // it.
            int pointer_iTemp = wildcardToSections.Count;
            foreach (var item in wildcardToSections)
            {
                string iTemp = "i" + pointer_iTemp;
                var sbWildcards = new StringBuilder();
                foreach (EquationSection eqSection in item.Value)
                {
                    sbWildcards.AppendFormat(eqSection.SectionNameInVb + ".WildCard" + item.Key.ChannelNameInVb + " = " + item.Key.Section.SectionNameInVb + "." + item.Key.ChannelNameInVb + "( " + iTemp + " )\r\n");
                }

                stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = item.Key.ChannelNameInVb;
                stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = item.Key.Section.SectionNameInVb;
                stencil.Variables[CodeStencils.VariablesName.First] = sbWildcards.ToString();
                stencil.Variables[CodeStencils.VariablesName.Second] = progDataBlock;
                stencil.Variables[CodeStencils.VariablesName.IdName] = iTemp;

                progDataBlock = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_PatternAll_For);

                --pointer_iTemp;
            }

            // The nested loops and the channel's name, unit and type fill the main all-to-all
            // stencil.
            stencil.Variables[CodeStencils.VariablesName.First] = progDataBlock;
            stencil.Variables[CodeStencils.VariablesName.ChannelDescription1Line] = SpecialSymbols.ConvertMultilineToSingleline(channel.Description);
            stencil.Variables[CodeStencils.VariablesName.SectionName] = channel.Section.Name;
            stencil.Variables[CodeStencils.VariablesName.ChannelName] = channel.Name;
            stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = channel.Section.SectionNameInVb;
            stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
            stencil.Variables[CodeStencils.VariablesName.Unit] = channel.Unit;
            stencil.Variables[CodeStencils.VariablesName.DataType] = channel.DataType.ToString();
            progDataBlock = stencil.FillWithVariables(CodeStencils.StencilNames.MainDoCalculation_PatternAll_main);
            source.WriteLine(progDataBlock);
        }

        /// <summary>
        /// Maps each pattern channel to the sections whose WildCard fields must follow it, starting
        /// with the channel's own section. Only top-level conditions are inspected. A patterned
        /// dependency that uses a pattern channel outside the map sets error and returns the
        /// partial map at once.
        /// </summary>
        private Dictionary<EquationChannel, List<EquationSection>> GetMapWildcardInitialization(SourceOneFile source, EquationChannel channel,
            EquationCollection<EquationCondition> conditions, out string error)
        {
            error = string.Empty;
            var result = new Dictionary<EquationChannel, List<EquationSection>>();

            foreach (EquationChannel patternChannel in channel.PatternChannels)
            {
                List<EquationSection> sections = new List<EquationSection>();
                sections.Add(channel.Section);
                result[patternChannel] = sections;
            }

            foreach (EquationCondition condition in conditions)
            {
                IList<EquationChannel> dependencies = condition.EquationChildrenChannels;
                if (dependencies == null)
                {
                    dependencies = new List<EquationChannel>();
                }

                IList<EquationChannel> logicalDependencies = condition.LogicalExpressionChildrenChannels;
                if (logicalDependencies != null && logicalDependencies.Count > 0)
                {
                    (dependencies as List<EquationChannel>).AddRange(logicalDependencies);
                }

                foreach (EquationChannel dependency in dependencies)
                {
                    if (dependency.IsPatterned)
                    {
                        foreach (EquationChannel patternChannel in dependency.PatternChannels)
                        {
                            if (!result.ContainsKey(patternChannel))
                            {
                                // With pattern channels {B:P} and a condition that depends on a
                                // patterned channel over {B:Q}, the error reads "Channel 'Q'
                                // cannot be present in WildCard reference".
                                error = string.Format("Channel '{0}' cannot be present in WildCard reference", patternChannel.Name);
                                return result;
                            }

                            List<EquationSection> sections = result[patternChannel];
                            // A dependency's section is added only once per pattern channel, so
                            // several conditions in one section produce a single update line for
                            // it.
                            if (!sections.Contains(dependency.Section))
                            {
                                sections.Add(dependency.Section);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removes exactly 12 leading spaces from each CRLF-separated line that has them; a line
        /// with 16 spaces keeps 4 and a line with fewer than 12 is unchanged. Text broken only by
        /// LF counts as one line, and blank input gives an empty string.
        /// </summary>
        private string Remove12spaces(string source)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return string.Empty;
            }

            string[] lines = source.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            if (lines == null || lines.Length == 0)
            {
                return source;
            }

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line == null)
                {
                    lines[i] = string.Empty;
                }
                else if (line.StartsWith("            "))
                {
                    lines[i] = line.Remove(0, 12);
                }
            }

            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// True when any child function of the channel reports IsBin; null channel or null function
        /// list gives false.
        /// </summary>
        private bool IsBin(EquationChannel channel)
        {
            if (channel != null && channel.ChildrenFunctions != null)
            {
                foreach (Function function in channel.ChildrenFunctions)
                {
                    if (function.IsBin)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the complete VB block that computes one channel: input read, If/ElseIf/Else
        /// chain, default fallback, wrapped in the scalar or vector try block. It sets many shared
        /// stencil variables, which callers that filled their own blocks first rely on being
        /// overwritten only afterwards.
        /// </summary>
        private string GetIFBlock(CodeStencils stencil, EquationChannel channel)
        {
            EquationCondition defaultCondition = null;
            bool hasDefault = false;
            bool hasElse = false;
            // Flags Else and Default conditions; when there are several Default conditions the
            // last one becomes defaultCondition.
            for (int i = 0; i < channel.Conditions.Count; i++)
            {
                if (channel.Conditions[i].ConditionType == EquationConditionType.Else)
                {
                    hasElse = true;
                }
                else if (channel.Conditions[i].ConditionType == EquationConditionType.Default)
                {
                    defaultCondition = channel.Conditions[i];
                    hasDefault = true;
                }
            }

            stencil.Variables[CodeStencils.VariablesName.SectionName] = channel.Section.Name;
            stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = channel.Section.SectionNameInVb;
            stencil.Variables[CodeStencils.VariablesName.ChannelName] = channel.Name;
            stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
            // A name containing "{" is written as a templated property reference with
            // %SectionNameInVB% and %ChannelNameInVB% markers; any other name becomes a quoted
            // literal.
            if (channel.Name.Contains("{"))
            {
                stencil.Variables[CodeStencils.VariablesName.ChannelShortName] = "%SectionNameInVB%.NameChannel_%ChannelNameInVB%";
            }
            else
            {
                stencil.Variables[CodeStencils.VariablesName.ChannelShortName] = "\"" + channel.Name + "\"";
            }

            stencil.Variables[CodeStencils.VariablesName.DescriptionInOneLine] = SpecialSymbols.ConvertMultilineToSingleline(channel.Description);
            string ctxDataDependent = GetChannelDependensAsUris(channel.PatternChannels);

            stencil.Variables[CodeStencils.VariablesName.SetSCVDependencies] = channel.Section.SectionControlVector != null && IsBin(channel) ? GetChannelDependensAsUris(channel.Section.SectionControlVector, null) : "";

            // Always prefixed with a comma, so a channel without pattern channels gets ",
            // Nothing".
            stencil.Variables[CodeStencils.VariablesName.SetChannelDependencies] = ", " + ctxDataDependent;

            if (channel.PatternChannels != null && channel.PatternChannels.Count > 0)
            {
                stencil.Variables[CodeStencils.VariablesName.PatternDependencies] = "Core.Tracker.ReportMessage(\"Patterned calculation using " + channel.Section.Name + ":" + channel.Name + "\", MessageTag.Info)" + "\r\n";
            }
            else
            {
                stencil.Variables[CodeStencils.VariablesName.PatternDependencies] = string.Empty;
            }

            string ifBlock = string.Empty;

            // A channel without conditions is an input channel; its stencil is returned directly
            // without the try/catch wrapper.
            if (channel.Conditions.Count == 0)
            {
                if (channel.IsPatterned)
                    stencil.Variables[CodeStencils.VariablesName.PatternedCalculationUsing] = channel.Name;
                else
                    stencil.Variables[CodeStencils.VariablesName.PatternedCalculationUsing] = "";


                var ifFill = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelInput);
                return ifBlock + ifFill;
            }
            // A single Default or Else goes through GenerateCondition, and any other single
            // condition goes through the scalar or vector generator.
            if (channel.Conditions.Count == 1)
            {
                if (channel.Conditions[0].ConditionType == EquationConditionType.Default || channel.Conditions[0].ConditionType == EquationConditionType.Else)
                {
                    ifBlock = GenerateCondition(stencil, channel.Conditions[0], channel);
                }
                else
                {
                    ifBlock = GenerateConditionScalarOrVector(stencil, channel);
                }
            }
            else if (channel.Conditions.Count > 0)
            {
                // Exactly one Else plus one Default are generated Else first, then Default, joined
                // by CRLF. GenerateCondition returns text for the Default only when its equation
                // is blank; a Default with an equation adds nothing here and is handled by the
                // default block below.
                if (channel.Conditions.Count == 2 && hasDefault && hasElse)
                {
                    EquationCondition cond1 = channel.Conditions[0];
                    EquationCondition cond2 = channel.Conditions[1];
                    if (cond1.ConditionType == EquationConditionType.Else)
                    {
                        ifBlock = GenerateCondition(stencil, cond1, channel);
                        string temp = "\r\n" + GenerateCondition(stencil, cond2, channel);
                        ifBlock = ifBlock + temp;
                    }
                    else
                    {
                        ifBlock = GenerateCondition(stencil, cond2, channel);
                        string temp = "\r\n" + GenerateCondition(stencil, cond1, channel);
                        ifBlock = ifBlock + temp;
                    }
                }
                else
                {
                    ifBlock = GenerateConditionScalarOrVector(stencil, channel);
                }
            }

            // The chain is stored de-indented in First for the wrapper stencils.
            stencil.Variables[CodeStencils.VariablesName.First] = Remove12spaces(ifBlock);
            stencil.Variables[CodeStencils.VariablesName.ChannelUnit] = channel.Unit;
            stencil.Variables[CodeStencils.VariablesName.DataType] = channel.DataType.ToString();

            string ifFinal = string.Empty;
            // The default condition's equation and dependencies come from its LinkedTo target when
            // it has one; its own description and logical expression are still used.
            if (hasDefault)
            {
                EquationCondition cond = defaultCondition;

                EquationCondition referent = cond;
                if (cond.LinkedTo != null)
                {
                    referent = cond.LinkedTo;
                }
                string equationExpression = GetEquationExpressionWithCheckLink(cond);

                stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = channel.Section.SectionNameInVb;
                stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = channel.ChannelNameInVb;
                stencil.Variables[CodeStencils.VariablesName.CondDescription] = cond.Description;

                stencil.Variables[CodeStencils.VariablesName.ExpressionInVB] = equationExpression;
                stencil.Variables[CodeStencils.VariablesName.CondDescriptionAsLine] = SpecialSymbols.ConvertMultilineToSingleline(cond.Description);
                stencil.Variables[CodeStencils.VariablesName.ConditionContextLogicalExpression] = AddExpressionIfNeeded(cond.LogicalExpression);
                stencil.Variables[CodeStencils.VariablesName.ConditionContextLogicalExpressionPure] = cond.LogicalExpression;
                stencil.Variables[CodeStencils.VariablesName.ConditionContextEquation] = AddExpressionIfNeeded(referent.Equation);

                stencil.Variables[CodeStencils.VariablesName.ConditionInVB_asText] = NormalizeLogicalExpressionForVB(cond);
                stencil.Variables[CodeStencils.VariablesName.Condition] = EncodingStringReplaceQuoteToDouble(AsSingleLine(cond.LogicalExpression));

                stencil.Variables[CodeStencils.VariablesName.ConditionUri] = cond.Name;

                stencil.Variables[CodeStencils.VariablesName.ExpressionInVB_asText] = EncodingStringReplaceQuoteToDouble(AsSingleLine(cond.ConditionBodyInVB));
                stencil.Variables[CodeStencils.VariablesName.ConditionDependsUriList] = GetChannelDependensAsUris(cond.LogicalExpressionChildrenChannels);
                stencil.Variables[CodeStencils.VariablesName.ExpressionDependsUriList] = GetChannelDependensAsUris(referent.EquationChildrenChannels);

                // The condition's VB variable is "Cond_" plus its normalised name, matching the
                // prefix GenerateConditionIfBlock starts from.
                var condVarName = "Cond_" + _expressionParser
                                      .NormalizeNameForVB(cond.Name);
                stencil.Variables[CodeStencils.VariablesName.ConditionVariable] = condVarName;

                try
                {
                    // The default context stencil is chosen vector first, then leaf, then the
                    // general one. If filling it throws, the exception is swallowed and
                    // CondContext keeps whatever value it had before.
                    var ifFillClausePart1 = stencil.FillWithVariables((channel.IsVectorCondition()) ? CodeStencils.StencilNames.ConditionSetConditionVectorDefault
                        : (channel.IsLeaf()) ? CodeStencils.StencilNames.ConditionSetConditionDefaultLeaf
                        : CodeStencils.StencilNames.ConditionSetConditionDefault);
                    stencil.Variables[CodeStencils.VariablesName.CondContext] = ifFillClausePart1;

                }
                catch { }
                // A leaf whose only condition is the default returns the leaf default stencil
                // directly, skipping the try/catch wrapper; other cases pick a catch variant by
                // leaf and vector.
                if (channel.IsLeaf())
                {
                    if (channel.Conditions.Count == 1)
                    {
                        ifFinal = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelCondDefaultLeaf);

                        return ifFinal;
                    }
                    ifFinal = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelCondDefaultCatchLeaf);
                } else
                {
                    if (channel.IsVectorCondition())
                    {
                        ifFinal = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelCondDefaultCatchVector);
                    }
                    else
                    {
                        ifFinal = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelCondDefaultCatch);
                    }
                }
            }

            // Stays empty when there is no default condition, so the wrapper emits no default
            // block.
            stencil.Variables[CodeStencils.VariablesName.CondDefaultBlock] = ifFinal;

            if (channel.IsVectorCondition())
            {
                return stencil.FillWithVariables(CodeStencils.StencilNames.TryCatchVectorBlock);
            }
            return stencil.FillWithVariables(CodeStencils.StencilNames.TryCatchBlock);
        }

        /// <summary>
        /// Generates the If chain for a channel's conditions, then picks the vector or scalar
        /// stencil. The last Default condition, if any, supplies the expression variables for the
        /// fallback, and vector channels also receive the sizes of their non-pattern inputs.
        /// </summary>
        private string GenerateConditionScalarOrVector(CodeStencils stencil, EquationChannel equationChannel)
        {
            string result;
            // We will store all tracking code inside separated stringbuilders
            StringBuilder sbConditionHitToTracker = new StringBuilder();

            StringBuilder sbConditionHitToTracker0 = new StringBuilder();

            EquationCollection<EquationCondition> CC = equationChannel.Conditions;
            bool isVector = equationChannel.IsVectorCondition();
            bool hendletVectorCondition = false;
            int pElse = 0;
            for (int i = 0; i < CC.Count; i++)
            {
                if (CC[i].ConditionType == EquationConditionType.Default)
                {
                    hendletVectorCondition = true;
                    pElse = i;
                }
            }

            List<EquationChannel> upperBuffer = new List<EquationChannel>();

            // Recursion starts with prefix "Cond", level 0 and an empty dependency buffer.
            var lastCondition = GenerateConditionIfBlock("Cond", stencil, CC, 0, 0, isVector,
                ref sbConditionHitToTracker, ref sbConditionHitToTracker0, upperBuffer);

            stencil.Variables[CodeStencils.VariablesName.BodyConditionIfBlock] = lastCondition;
            stencil.Variables[CodeStencils.VariablesName.CondHitAddDependencyToTracker] = sbConditionHitToTracker0.ToString()
                + "\r\n" + sbConditionHitToTracker.ToString();

            stencil.Variables[CodeStencils.VariablesName.ChannelUnit] = equationChannel.Unit;
            stencil.Variables[CodeStencils.VariablesName.DataType] = equationChannel.DataType.ToString();

            if (hendletVectorCondition)
            {
                // Default values come from the condition found last; expression dependencies come
                // from its LinkedTo target when set.
                EquationCondition cond = CC[pElse];
                EquationCondition referent = cond;
                if (cond.LinkedTo != null)
                {
                    referent = cond.LinkedTo;
                }
                string equationExpression = GetEquationExpressionWithCheckLink(cond);

                stencil.Variables[CodeStencils.VariablesName.SectionNameInVB] = equationChannel.Section.SectionNameInVb;
                stencil.Variables[CodeStencils.VariablesName.ChannelNameInVB] = equationChannel.ChannelNameInVb;
                stencil.Variables[CodeStencils.VariablesName.CondDescription] = cond.Description;

                stencil.Variables[CodeStencils.VariablesName.ExpressionInVB] = equationExpression;
                stencil.Variables[CodeStencils.VariablesName.ConditionInVB_asText] = NormalizeLogicalExpressionForVB(cond);
                stencil.Variables[CodeStencils.VariablesName.Condition] = EncodingStringReplaceQuoteToDouble(AsSingleLine(cond.LogicalExpression));
                stencil.Variables[CodeStencils.VariablesName.ConditionDependsUriList] = GetChannelDependensAsUris(cond.LogicalExpressionChildrenChannels);
                stencil.Variables[CodeStencils.VariablesName.ExpressionInVB_asText] = EncodingStringReplaceQuoteToDouble(AsSingleLine(cond.ConditionBodyInVB));
                stencil.Variables[CodeStencils.VariablesName.ConditionDependsUriList] = GetChannelDependensAsUris(referent.LogicalExpressionChildrenChannels);
                stencil.Variables[CodeStencils.VariablesName.ExpressionDependsUriList] = GetChannelDependensAsUris(referent.EquationChildrenChannels);
            }

            if (isVector)
            {
                // Vector channels get the sizes of their non-pattern child channels, such as
                // "A.x.Count, B.y.Count".
                stencil.Variables[CodeStencils.VariablesName.ChannelDependsSizeList] = GetChannelDependensSizeAsList(equationChannel);

                result = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelCondVector);

            }
            else
            {
                stencil.Variables[CodeStencils.VariablesName.ChannelDependsSizeList] = "";

                result = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelCondScalar);
            }
            return result;
        }

        /// <summary>
        /// Builds one level of an If/ElseIf/Else chain and recurses into nested conditions. Default
        /// conditions are skipped here, since callers handle them. The first ordinary condition
        /// becomes the If, later ones become ElseIf, and every Else is collected as an Else block.
        /// </summary>
        private string GenerateConditionIfBlock(string identiferPrefix, CodeStencils stencil,
            EquationCollection<EquationCondition> conditions,
            int level,
            int subLevel,
            bool hasVectorCondition,
            ref StringBuilder sbConditionHitToTracker,
            ref StringBuilder sbConditionHitToTracker0,
            List<EquationChannel> upperBufferDependencies)
        {
            // Each level works on a copy of its parent's dependencies, so siblings at this level
            // pile up their logical dependencies while additions never flow back to the parent.
            List<EquationChannel> bufferDependencies = new List<EquationChannel>(upperBufferDependencies);
            level++;
            string childConditionBody;
            var result = string.Empty;
            var tempElse = string.Empty;
            var tempElses = string.Empty;
            var ifblocks = string.Empty;
            bool hasComparing = false;
            for (int u = 0; u < conditions.Count; u++)
            {
                var cond = conditions[u];
                string equationExpression = GetEquationExpressionWithCheckLink(cond);

                // Names chain through the levels: with prefix "Cond", condition a becomes
                // "Cond_N(a)", and its child b becomes "Cond_N(a)_N(b)", where N is the parser's
                // normalised name.
                string varNameChildConditionKey = identiferPrefix + "_" + _expressionParser.NormalizeNameForVB(cond.Name);
                stencil.Variables[CodeStencils.VariablesName.ConditionVariable] = varNameChildConditionKey;

                if (cond.ConditionType != EquationConditionType.Default)
                {
                    var condResult = NormalizeLogicalExpressionForVB(cond);

                    var referent = cond;
                    if (cond.LinkedTo != null)
                    {
                        referent = cond.LinkedTo;
                    }
                    bufferDependencies.AddRange(referent.LogicalExpressionChildrenChannels);

                    stencil.Variables[CodeStencils.VariablesName.ConditionInVB_asText] = EncodingStringReplaceQuoteToDouble(condResult);
                    stencil.Variables[CodeStencils.VariablesName.Condition] = EncodingStringReplaceQuoteToDouble(AsSingleLine(cond.LogicalExpression));
                    stencil.Variables[CodeStencils.VariablesName.ConditionDependsUriList] = GetChannelDependensAsUris(cond.LogicalExpressionChildrenChannels);
                    stencil.Variables[CodeStencils.VariablesName.Expression] = EncodingStringReplaceQuoteToDouble(AsSingleLine(referent.Equation));
                    stencil.Variables[CodeStencils.VariablesName.ExpressionInVB_asText] = EncodingStringReplaceQuoteToDouble(AsSingleLine(cond.ConditionBodyInVB));
                    // This dependency list merges the referent's logical dependencies with
                    // everything buffered so far on this branch, ancestors and earlier siblings,
                    // without duplicates.
                    stencil.Variables[CodeStencils.VariablesName.ConditionDependsUriList] = GetChannelDependensAsUris(referent.LogicalExpressionChildrenChannels, bufferDependencies);
                    stencil.Variables[CodeStencils.VariablesName.ExpressionDependsUriList] = GetChannelDependensAsUris(referent.EquationChildrenChannels);
                    stencil.Variables[CodeStencils.VariablesName.ConditionVariable] = varNameChildConditionKey;
                    stencil.Variables[CodeStencils.VariablesName.CondDescription] = cond.Description;
                    stencil.Variables[CodeStencils.VariablesName.ExpressionInVB] = cond.ConditionBodyInVB.Trim();
                    stencil.Variables[CodeStencils.VariablesName.ConditionUri] = cond.Name;
                    stencil.Variables[CodeStencils.VariablesName.CondDescriptionAsLine] = SpecialSymbols.ConvertMultilineToSingleline(cond.Description);
                    stencil.Variables[CodeStencils.VariablesName.ConditionContextLogicalExpressionPure] = cond.LogicalExpression;
                    stencil.Variables[CodeStencils.VariablesName.ConditionContextLogicalExpression] = AddExpressionIfNeeded(cond.LogicalExpression);
                    stencil.Variables[CodeStencils.VariablesName.ConditionContextEquation] = AddExpressionIfNeeded(referent.Equation);
                    stencil.Variables[CodeStencils.VariablesName.ConditionLinkedTo] = cond.LinkedTo != null ? cond.LinkedTo.Name : string.Empty;
                    stencil.Variables[CodeStencils.VariablesName.ConditionContextVectorFlag] = hasVectorCondition.ToString();

                    // A condition with children fills the set-condition stencil first, then
                    // recurses with this condition's variable as the new prefix.
                    if (cond.Conditions.Count > 0)
                    {
                        var childConditionBodyBlock0 = stencil.FillWithVariables(hasVectorCondition
                            ? CodeStencils.StencilNames.ConditionSetConditionVector
                            : CodeStencils.StencilNames.ConditionSetCondition);

                        // The child prefix is this condition's variable name, built from the
                        // normalised name. subLevel++ passes the old value and increments only
                        // this frame's copy.
                        childConditionBody = GenerateConditionIfBlock(varNameChildConditionKey, stencil, cond.Conditions, level, subLevel++,
                            hasVectorCondition,
                            ref sbConditionHitToTracker,
                            ref sbConditionHitToTracker0,
                            bufferDependencies);
                        childConditionBody = string.Format("\r\n' Nesting-specific block of code\r\n{0}\r\n\r\n{1}\r\n", childConditionBodyBlock0, childConditionBody);
                    }
                    else
                    {
                        // A leaf condition's body uses the link-checked expression, which becomes
                        // "Nothing" when blank.
                        stencil.Variables[CodeStencils.VariablesName.ExpressionInVB] = equationExpression;
                        stencil.Variables[CodeStencils.VariablesName.CondName] = cond.Name;
                        var childConditionBodyBlock = stencil.FillWithVariables(hasVectorCondition ? CodeStencils.StencilNames.ConditionBodyVectorBlock : CodeStencils.StencilNames.ConditionBodyBlock);

                        childConditionBody = string.Format("' Not Nesting-specific block of code\r\n{0}\r\n", childConditionBodyBlock);
                    }

                    stencil.Variables[CodeStencils.VariablesName.CondDescription] = cond.Description;

                    // Else conditions are not part of the If/ElseIf order; each is appended as its
                    // own Else block and the loop moves on.
                    if (cond.ConditionType == EquationConditionType.Else)
                    {
                        stencil.Variables[CodeStencils.VariablesName.ConditionBlock] = childConditionBody;
                        stencil.Variables[CodeStencils.VariablesName.CondName] = cond.Name;
                        var childBlocks = stencil.FillWithVariables(CodeStencils.StencilNames.ConditionElseBlock);

                        tempElses = tempElses + "\r\n" + childBlocks;
                        continue;
                    }

                    stencil.Variables[CodeStencils.VariablesName.CondDescription] = cond.Description;
                    stencil.Variables[CodeStencils.VariablesName.ConditionInVB] = condResult;
                    stencil.Variables[CodeStencils.VariablesName.CondName] = cond.Name;
                    stencil.Variables[CodeStencils.VariablesName.ConditionBlock] = childConditionBody;

                    // hasComparing is local to this level, so every nested level starts its own
                    // If.
                    if (!hasComparing)
                    {
                        childConditionBody = stencil.FillWithVariables(CodeStencils.StencilNames.ConditionIfBlock_small);
                        ifblocks = ifblocks + "\r\n" + childConditionBody;
                        hasComparing = true;
                    }
                    else
                    {
                        // Else Record - Default

                        childConditionBody = stencil.FillWithVariables(CodeStencils.StencilNames.ConditionElseIfBlock);
                        tempElse = tempElse + "\r\n" + childConditionBody;
                    }
                }
            }

            stencil.Variables[CodeStencils.VariablesName.ConditionBlock] = ifblocks.ToString();
            stencil.Variables[CodeStencils.VariablesName.CondElseIfBlock] = tempElse.ToString();
            stencil.Variables[CodeStencils.VariablesName.CondElseBlock] = tempElses.ToString();

            // If this level had only Default conditions, all three block variables are empty when
            // the chain stencil is filled.
            childConditionBody = stencil.FillWithVariables(CodeStencils.StencilNames.ConditionIfBlock);

            return childConditionBody;
        }

        /// <summary>
        /// A linked condition's body replaces the condition's own; blank text becomes the VB
        /// literal Nothing, so "  " gives "Nothing".
        /// </summary>
        private string GetEquationExpressionWithCheckLink(EquationCondition condition)
        {
            string equationExpression = AsSingleLine(condition.ConditionBodyInVB);

            if (condition.LinkedTo != null)
            {
                equationExpression = AsSingleLine(condition.LinkedTo.ConditionBodyInVB);
            }

            if (string.IsNullOrWhiteSpace(equationExpression))
                equationExpression = "Nothing";
            return equationExpression;
        }

        /// <summary>
        /// Fills the variables for a single Default or Else condition and returns text only in two
        /// cases: a blank Equation, for any condition type, gives the no-expression stencil, and an
        /// Else with an equation gives the Else stencil. A Default with an equation returns an
        /// empty string.
        /// </summary>
        private string GenerateCondition(CodeStencils stencil, EquationCondition cond, EquationChannel equationChannel)
        {
            EquationCondition referent = cond;
            if (cond.LinkedTo != null)
            {
                referent = cond.LinkedTo;
            }

            string result = string.Empty;

            stencil.Variables[CodeStencils.VariablesName.Expression] = EncodingStringReplaceQuoteToDouble(AsSingleLine(referent.Equation));
            stencil.Variables[CodeStencils.VariablesName.CondDescription] = cond.Description;

            var condition = NormalizeLogicalExpressionForVB(cond);

            stencil.Variables[CodeStencils.VariablesName.ConditionInVB_asText] = EncodingStringReplaceQuoteToDouble(condition);
            stencil.Variables[CodeStencils.VariablesName.Condition] = EncodingStringReplaceQuoteToDouble(AsSingleLine(cond.LogicalExpression));
            stencil.Variables[CodeStencils.VariablesName.ExpressionInVB] = cond.ConditionBodyInVB.Trim();
            stencil.Variables[CodeStencils.VariablesName.ExpressionInVB_asText] = EncodingStringReplaceQuoteToDouble(AsSingleLine(cond.ConditionBodyInVB));
            stencil.Variables[CodeStencils.VariablesName.ConditionUri] = cond.Name;
            stencil.Variables[CodeStencils.VariablesName.CondDescriptionAsLine] = SpecialSymbols.ConvertMultilineToSingleline(cond.Description);
            stencil.Variables[CodeStencils.VariablesName.ConditionContextLogicalExpression] = AddExpressionIfNeeded(cond.LogicalExpression);
            stencil.Variables[CodeStencils.VariablesName.ConditionContextLogicalExpressionPure] = cond.LogicalExpression;
            stencil.Variables[CodeStencils.VariablesName.ConditionContextEquation] = AddExpressionIfNeeded(referent.Equation);
            stencil.Variables[CodeStencils.VariablesName.ConditionLinkedTo] = cond.LinkedTo != null ? cond.LinkedTo.Name : string.Empty;

            // These single conditions are always generated in scalar form.
            stencil.Variables[CodeStencils.VariablesName.ConditionContextVectorFlag] = "False";

            stencil.Variables[CodeStencils.VariablesName.ConditionDependsUriList] = GetChannelDependensAsUris(cond.LogicalExpressionChildrenChannels);
            stencil.Variables[CodeStencils.VariablesName.ExpressionDependsUriList] = GetChannelDependensAsUris(cond.EquationChildrenChannels);

            if (string.IsNullOrWhiteSpace(cond.Equation))
            {
                result = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelCondDefault_NoExpression);
            }
            else if (cond.ConditionType == EquationConditionType.Else)
            {
                result = stencil.FillWithVariables(CodeStencils.StencilNames.ChannelCondElse);
            }
            return result;
        }

        /// <summary>
        /// Turns an equation into a VB argument after SpecialSymbols.QuoteToDoubluQuote. Blank
        /// gives "" (an empty VB string), text with "{" becomes a call to the section's Expression_
        /// property with templated names, and anything else is quoted, so x+1 becomes "x+1".
        /// </summary>
        private string AddExpressionIfNeeded(string equation)
        {
            string expression = SpecialSymbols.QuoteToDoubluQuote(equation);
            if (string.IsNullOrWhiteSpace(expression))
            {
                return "\"\"";
            }

            if (expression.Contains("{"))
            {
                return $"%SectionNameInVB%.Expression_%ChannelNameInVB%(\"{expression}\")";
            }

            return "\"" + expression + "\"";
        }

        private string EncodingStringReplaceQuoteToDouble(string input)
        {
            // Doubles every quote so the text can sit inside a VB string literal: a"b becomes
            // a""b.
            var result = input.Replace("\"", "\"\"");
            return result;
        }


        /// <summary>
        /// Returns one URI for a given control channel, merged with any pattern channels passed in.
        /// With no control channel and no pattern channels the result is an empty string, not
        /// "Nothing"; callers here pass null pattern lists, so the result is just
        /// "Section.URI_Channel ".
        /// </summary>
        private string GetChannelDependensAsUris(EquationChannel svcChannel, IList<EquationChannel> patternedChannels)
        {
            List<EquationChannel> ctxDataDependentList = new List<EquationChannel>();
            if (svcChannel != null)
            {
                ctxDataDependentList.Add(svcChannel);
            }
            else if (patternedChannels == null || patternedChannels.Count == 0)
            {
                return string.Empty;
            }
            return GetChannelDependensAsUris(ctxDataDependentList, patternedChannels, null);
        }

        /// <summary>
        /// Lists channels as VB URI references separated by ", ", each followed by a space: two
        /// channels give "S.URI_A , T.URI_B ". A null or empty list gives "Nothing".
        /// </summary>
        private string GetChannelDependensAsUris(IList<EquationChannel> equationChannels)
        {
            if (equationChannels == null || equationChannels.Count == 0)
            {
                return "Nothing";
            }

            StringBuilder sbCntxDataDependentList = new StringBuilder();

            int lastParamCounter = equationChannels.Count - 1;
            for (int i = 0; i < equationChannels.Count; i++)
            {
                string sectionName = equationChannels[i].Section.SectionNameInVb;
                string channelName = equationChannels[i].ChannelNameInVb;
                sbCntxDataDependentList.Append(sectionName + ".URI_" + channelName + " ");

                if (i != lastParamCounter)
                {
                    sbCntxDataDependentList.Append(", ");
                }
            }
            string result = sbCntxDataDependentList.ToString();
            if ("\"\"".Equals(result))
                return "Nothing";
            return result;
        }

        /// <summary>
        /// Merges the three lists in order without duplicates, using the channels' equality, then
        /// formats the union with the single-list overload.
        /// </summary>
        private string GetChannelDependensAsUris(IList<EquationChannel> condDependencies, IList<EquationChannel> logicalDependencies, IList<EquationChannel> bufferDependencies)
        {
            List<EquationChannel> list = new List<EquationChannel>();
            if (condDependencies != null)
            {
                foreach (var dep in condDependencies)
                {
                    if (!list.Contains(dep))
                    {
                        list.Add(dep);
                    }
                }
            }

            if (logicalDependencies != null)
            {
                foreach (var dep in logicalDependencies)
                {
                    if (!list.Contains(dep))
                    {
                        list.Add(dep);
                    }
                }
            }

            if (bufferDependencies != null)
            {
                foreach (var dep in bufferDependencies)
                {
                    if (!list.Contains(dep))
                    {
                        list.Add(dep);
                    }
                }
            }
            return GetChannelDependensAsUris(list);
        }

        /// <summary>
        /// A null list defers to the other one. Otherwise the first list is taken whole, duplicates
        /// within it included, and only items of the second list that are not already present are
        /// added.
        /// </summary>
        private string GetChannelDependensAsUris(IList<EquationChannel> equationChannels1, IList<EquationChannel> equationChannels2)
        {
            if (equationChannels1 == null)
            {
                return GetChannelDependensAsUris(equationChannels2);
            }

            if (equationChannels2 == null)
            {
                return GetChannelDependensAsUris(equationChannels1);
            }
            List<EquationChannel> list = new List<EquationChannel>();
            list.AddRange(equationChannels1);
            if (equationChannels2 != null)
            {
                foreach (var dep in equationChannels2)
                {
                    if (!list.Contains(dep))
                    {
                        list.Add(dep);
                    }
                }
            }
            return GetChannelDependensAsUris(list);
        }



        /// <summary>
        /// Lists the Count of each child channel that is not one of the pattern channels,
        /// comma-separated: children A.x and B.y with none patterned give "A.x.Count, B.y.Count".
        /// No children gives an empty string.
        /// </summary>
        private string GetChannelDependensSizeAsList(EquationChannel chan)
        {
            IList<EquationChannel> exclusion = chan.PatternChannels;
            if (exclusion == null)
            {
                exclusion = new List<EquationChannel>();
            }

            var list = chan.ChildrenChannels;
            if (list == null || list.Count == 0)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            bool flag = false;
            foreach (var depList in list)
            {
                if (!exclusion.Contains(depList))
                {
                    if (flag)
                    {
                        sb.Append(", ");
                    }
                    flag = true;
                    sb.Append(depList.Section.SectionNameInVb + "." + depList.ChannelNameInVb + ".Count");

                }
            }
            return sb.ToString();

        }

        /// <summary>
        /// Applies the same filter as GetChannelDependensSizeAsList but returns the channels
        /// themselves.
        /// </summary>
        private List<EquationChannel> GetChannelDependensSizeAsListChannels(EquationChannel chan)
        {
            IList<EquationChannel> exclusion = chan.PatternChannels;
            if (exclusion == null)
            {
                exclusion = new List<EquationChannel>();
            }

            var list = chan.ChildrenChannels;
            if (list == null || list.Count == 0)
            {
                return new List<EquationChannel>();
            }

            List<EquationChannel> resList = new List<EquationChannel>();
            foreach (var depList in list)
            {
                if (!exclusion.Contains(depList))
                {
                    resList.Add(depList);
                }
            }
            return resList;
        }

        private string NormalizeLogicalExpressionForVB(EquationCondition equationCondition)
        {
            string errorMessage = null;
            // Logical expressions are normalised with false as the flag, where condition bodies
            // use true. Any message from the parser throws ArgumentOutOfRangeException naming the
            // expression and the condition URI.
            string normExpression = this._expressionParser.NormalizeExpressionForVB(equationCondition.LogicalExpression, false, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                throw new ArgumentOutOfRangeException(string.Format("Failed to normalize logicatlExpression:{0} in condition uri:{1}", equationCondition.LogicalExpression, equationCondition.Uri));
            }
            return normExpression;
        }
    }
}
