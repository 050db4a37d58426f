/*
 * Finds math functions by reflecting over the public static methods of DLLs taken from deployment
 * folders, from an explicit path list, or from the .dll resources embedded in one assembly, and
 * sorts them into native, custom and duplicate lists. It also builds a set of reference names:
 * inside the dlls named by the instance's import directives, each function's qualified name is
 * shortened as far as it stays unambiguous. The lists load lazily through
 * RefreshFunctionCollections and are then cached. Load and scan failures become error strings that
 * are returned or logged. Managers created from a connection are pooled per instance name and
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Helpers;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Localizaton;
using Core = BRARANIX.LabCalc.Environment.Core;
using Deployment = BRARANIX.LabCalc.Environment.Deployment;
namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    public class MathAssemblyManager
    {
        /// <summary>
        /// True when the connection names a .dll file. Only that file's embedded .dll resources are
        /// then scanned, and every function found counts as native.
        /// </summary>
        private readonly bool isCalcSetAssemblyManager;
        /// <summary>
        /// Shared by all instances. Managers built from a connection register here under MakeId,
        /// and Create returns the registered one instead of building another.
        /// </summary>
        private static readonly Dictionary<int, MathAssemblyManager> poolMathAssemblyManagers = new Dictionary<int, MathAssemblyManager>();
        /// <summary>
        /// An assembly counts as a math library only if it holds a non-abstract type assignable to
        /// this base.
        /// </summary>
        private Type baseType  = typeof( Math.MathBase );
        private List<Function> nativeMathMethods;
        private List<Function> cusMathMethods;
        private List<Function> duplicateMethods;
        private bool hasCached;
        private readonly string connectionString;
        private List<string> assemblyFunctionsList;
        private HashSet<string> uniqueMathFunctionNames;
        /// <summary>
        /// Holds one name helper per function for each import dll. RefreshUniqueMathFunctionNames
        /// fills it, and Scan reads it to give functions their shorter namespaces.
        /// </summary>
        private Dictionary<string, List<FunctionNameHelper>> functionNameModels;
        /// <summary>
        /// Set while RefreshUniqueMathFunctionNames runs, so a nested call returns at once instead
        /// of recursing.
        /// </summary>
        private bool isRefreshingMathFunctionLists;
        private MathAssemblyManager( string connection, Core core )
        {
            this.Instance = core.ApplicationSettings?.KeyInstanceName;
            this.Core = core;
            this.connectionString = connection;
            this.functionNameModels = new Dictionary<string, List<FunctionNameHelper>>();
            // An empty connection, an .xml file and any extension other than .dll all read the
            // deployment folders; only .dll switches to single-assembly mode.
            if (string.IsNullOrEmpty(connection) || System.IO.Path.GetExtension(connection).Equals(".xml", StringComparison.OrdinalIgnoreCase))
            {
                this.isCalcSetAssemblyManager = false;
                this.assemblyFunctionsList    = this.GetDeploymentPaths(this.Instance);
            }
            else if (System.IO.Path.GetExtension(connection).Equals(".dll", StringComparison.OrdinalIgnoreCase))
            {
                this.isCalcSetAssemblyManager = true;
                this.assemblyFunctionsList    = new List<string>();
                this.assemblyFunctionsList.Add(this.connectionString);
            } 
            else
            {
                this.isCalcSetAssemblyManager = false;
                this.assemblyFunctionsList    = this.GetDeploymentPaths(this.Instance);
            }

            this.ManagerId = MakeId(this.Instance, this.connectionString);
            // Dictionary.Add throws on an existing id; Create checks the pool before calling this
            // constructor, so the id is new here.
            poolMathAssemblyManagers.Add(this.ManagerId, this);
        }

        /// <summary>
        /// Returns the pooled manager for this instance name and connection, or builds and
        /// registers a new one. Keys ignore case, so "Lib.DLL" and "lib.dll" share a manager.
        /// </summary>
        public static MathAssemblyManager Create(string connection, Core core)
        {
            var id = MakeId(core?.ApplicationSettings?.KeyInstanceName, connection);
            if (poolMathAssemblyManagers.ContainsKey(id))
                return poolMathAssemblyManagers[id];

            return new MathAssemblyManager(connection, core);
        }

        /// <summary>
        /// Builds a manager over explicit files or folders. It is not added to the pool and stays
        /// out of single-assembly mode. It drops any path ending in this library's own file name,
        /// so the library does not scan itself.
        /// </summary>
        public MathAssemblyManager(List<string> pathToAssemblyFunctions, Core core)
        {
            if (pathToAssemblyFunctions == null)
            {
                throw new ArgumentNullException(Strings.MAMNoPathsPassed);
            }

            this.connectionString = string.Empty;
            this.Instance = core.ApplicationSettings.KeyInstanceName;
            this.Core = core;
            this.functionNameModels = new Dictionary<string, List<FunctionNameHelper>>();
            var currentExecutingAssemblyPath = Assembly.GetExecutingAssembly().GetName().Name;
            this.assemblyFunctionsList = pathToAssemblyFunctions
                .Where(p => !p.EndsWith(currentExecutingAssemblyPath + MathAssemblyManagerConstants.dllExtension))
                .ToList();
        }

        public string Instance { get; private set; }
        public Core Core { get; private set; }
        public List<string> PathFunctionAssemblies
        {
            get { return this.assemblyFunctionsList; }
        }
        private int ManagerId { get; set; }

        /// <summary>
        /// Joins the instance and the connection with "-", treats null as empty, upper-cases the
        /// result and hashes it; "Lab" and "a.dll" give the hash of "LAB-A.DLL".
        /// </summary>
        private static int MakeId (string instanceName, string connectionString)
        {
            var fullName = string.Join("-",instanceName ?? string.Empty, connectionString ?? string.Empty ).ToUpperInvariant();
            return fullName.GetHashCode();
        }

        public IList<Function> NativeMathFunctions
        {
            get
            {
                // This and the following collection properties load on first read through
                // RefreshFunctionCollections and return the cached lists afterwards.
                if (!this.hasCached)
                {
                    this.RefreshFunctionCollections();
                }

                return this.nativeMathMethods;
            }
        }

        public IList<Function> CustomMathFunctions
        {
            get
            {
                if (!this.hasCached)
                {
                    this.RefreshFunctionCollections();
                }

                return this.cusMathMethods;
            }
        }

        public List<Function> DuplicateMethods
        {
            get
            {
                if (!this.hasCached)
                {
                    this.RefreshFunctionCollections();
                }

                return this.duplicateMethods;
            }
        }

        public HashSet<string> UniqueMathFunctionNames
        {
            get
            {
                if (!this.hasCached)
                {
                    var message = this.RefreshFunctionCollections();
                    // Unlike the other properties, this one logs the refresh result at debug
                    // level, and it logs an empty result too.
                    Core.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Debug, message);
                }

                return this.uniqueMathFunctionNames;
            }
        }

        /// <summary>
        /// Runs RefreshUniqueMathFunctionNames and then RefreshFunctionList, stopping at the first
        /// non-empty error text. The order matters: the first step loads the functions once and
        /// builds functionNameModels, and only the second scan can then use those models to set
        /// each function's short namespaces.
        /// </summary>
        private string RefreshFunctionCollections()
        {
            var result = string.Empty;
            var functions = new List<Func<string>> { this.RefreshUniqueMathFunctionNames, this.RefreshFunctionList };

            foreach (var function in functions)
            {
                result = function();
                if (!string.IsNullOrEmpty(result)) return result;
            }

            return result;
        }

        /// <summary>
        /// Loads every assembly reachable from PathFunctionAssemblies, scans them all into one list
        /// and splits that list by FunctionType. Problems with single files are logged and skipped.
        /// Only single-assembly mode returns an error text, and in that case the cache flag stays
        /// unset.
        /// </summary>
        private string RefreshFunctionList()
        {
            var notTypedfoundFunctions = new List<Function>();

            foreach (var assemblyPath in this.PathFunctionAssemblies)
            {
                List<string> dlls;

                try
                {
                    // A path may be a file or a folder. Folders are searched recursively with the
                    // DLL mask, and any other path is logged and skipped.
                    if (System.IO.File.Exists(assemblyPath))
                    {
                        dlls = new List<string> { assemblyPath };
                    }
                    else if (System.IO.Directory.Exists(assemblyPath))
                    {
                        dlls = new List<string>(
                        System.IO.Directory.GetFiles(
                            assemblyPath, 
                            MathAssemblyManagerConstants.maskDLLExtension, 
                            System.IO.SearchOption.AllDirectories));
                    }
                    else
                    {
                        throw new Exception(Strings.IncorrectPath);
                    }
                }
                catch (Exception ex)
                {
                    Core.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Debug, string.Format(Strings.ErrorGetFiles_, assemblyPath, ex.Message));
                    continue;
                }

                if (this.isCalcSetAssemblyManager)
                {
                    try
                    {
                        // Reads the file named by the connection as bytes and loads it. Each
                        // embedded resource ending in the DLL extension is then loaded and scanned
                        // as a separate assembly.
                        var assembly1 = Assembly.Load(System.IO.File.ReadAllBytes(this.connectionString));
                        var resNames = assembly1.GetManifestResourceNames().ToList()
                            .Where(n => n.EndsWith(MathAssemblyManagerConstants.dllExtension));

                        if (resNames.Count() > 0)
                        {
                            foreach (var r in resNames)
                            {
                                using (var s = assembly1.GetManifestResourceStream(r))
                                {
                                    if (s == null) continue;
                                    var b = new byte[s.Length];
                                    s.Read(b, 0, b.Length);
                                    var assembly = Assembly.Load(b);
                                    var error = this.Scan(assembly, notTypedfoundFunctions);
                                    if (!string.IsNullOrEmpty(error))
                                        this.Core.Logger.WriteLogMessage(
                                            LogMessageType.System,
                                            LogLevel.Debug,
                                            error);
                                }
                            }

                            // At least one resource was found, so the loop goes on. A file without
                            // any such resource ends the whole refresh with an error text.
                            continue;
                        }
                        return string.Format(Strings.AssemblyNotContainMathAssm, this.connectionString);
                    }
                    catch (Exception ex)
                    {
                        var str = string.Format(Strings.CouldNotReadAssembly, this.connectionString, ex.Message);
                        Core.Logger.WriteStdException(str);
                        return str;
                    }
                }
                else
                {
                    foreach (var path in dlls)
                    {
                        var error = string.Empty;

                        // This library's own file is skipped. Load and scan errors are logged, and
                        // the loop goes on.
                        if (!path.EndsWith(Assembly.GetExecutingAssembly().GetName().Name + MathAssemblyManagerConstants.dllExtension))
                        {
                            Assembly assembly;
                            error = this.LoadAssembly(path, out assembly);
                            if (string.IsNullOrEmpty(error)) error = this.Scan(assembly, notTypedfoundFunctions);
                        }
                        if (!string.IsNullOrEmpty(error))
                            Core.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Debug, error);
                    }
                }
            }

            // The three lists are filtered copies of the same scan, kept in scan order.
            this.nativeMathMethods = this.SeekerOfFunctions(notTypedfoundFunctions, FunctionType.Native);
            this.cusMathMethods = this.SeekerOfFunctions(notTypedfoundFunctions, FunctionType.Custom);
            this.duplicateMethods = this.SeekerOfFunctions(notTypedfoundFunctions, FunctionType.Duplicat);
            // Set before the check below, so reading NativeMathFunctions there returns the list
            // and does not start another refresh.
            this.hasCached = true;

            if (this.NativeMathFunctions == null)
                Core.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Debug, Strings.NoFunctionsFound);

            return string.Empty;
        }

        /// <summary>
        /// Returns the assembly names that define a function with this exact, case-sensitive name,
        /// or null if none does. Custom functions are searched when no native function matches.
        /// </summary>
        public IList<string> LookUp(string name)
        {
            if (!this.hasCached)
            {
                this.RefreshFunctionCollections();
            }

            // Native functions win: once any native function has this name, custom ones are not
            // consulted. The result has one entry per matching method, so an assembly with several
            // overloads appears several times.
            if (this.nativeMathMethods != null)
            {
                foreach (var function in this.nativeMathMethods)
                {
                    if (function.Name.Equals(name))
                    {
                        return this.LookUpType(this.nativeMathMethods, name);
                    }
                }
            }
            if (this.cusMathMethods != null)
            {
                foreach (var function in this.cusMathMethods)
                {
                    if (function.Name.Equals(name))
                    {
                        return this.LookUpType(this.cusMathMethods, name);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches a case-insensitive name plus either the full namespace or one of the shorter
        /// namespaces that Scan assigned. For Sqrt in "A.B" with short name "B.Sqrt", both "A.B"
        /// and "b" match.
        /// </summary>
        public bool MatchByAnyQualifiedName(Function func, string nameFunction, string nameSpace)
        {
            if (!func.Name.Equals(nameFunction, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (func.Namespace.Equals(nameSpace, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (func.ShortNamespaces.Contains(nameSpace, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads the assembly by path and returns an empty string on success. On failure it returns
        /// a formatted error and sets the assembly to null.
        /// </summary>
        private string LoadAssembly(string pathFile, out Assembly assembly)
        {
            try
            {
                assembly = Assembly.LoadFile(pathFile);
                return string.Empty;
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(Strings.MAMErrorLoadAssembly_, pathFile, ex.Message);
                assembly = null;
                return errorMessage;
            }
        }

        /// <summary>
        /// Classifies an assembly, then turns every public static method of every type in it into a
        /// Function appended to foundFunctions. Any exception is returned as error text, and
        /// functions appended before it stay in the list.
        /// </summary>
        private string Scan(Assembly assembly, IList<Function> foundFunctions)
        {
            try
            {
                var assemblyLocation = assembly.Location;
                var assemblyPaths = assemblyLocation.Split(System.IO.Path.DirectorySeparatorChar);
                var appType = string.Empty;
                var typeFunction = FunctionType.Unknown;
                // Single-assembly mode marks everything native. Otherwise the folder names in the
                // assembly's path decide: a NativeMath segment means native, and a
                // CalculationLibrary or CustomMath segment means custom. Either case still needs a
                // concrete MathBase type, or the assembly yields nothing.
                if (this.isCalcSetAssemblyManager)
                {
                    typeFunction = FunctionType.Native;
                }
                else
                {
                    if (assemblyPaths.Contains(MathAssemblyManagerConstants.NativeMath))
                    {
                        appType = MathAssemblyManagerConstants.NativeMath;
                        typeFunction = this.GetTypeOrCustom(assembly, FunctionType.Native);
                    }
                    else if (assemblyPaths.Contains(MathAssemblyManagerConstants.CalculationLibrary) ||
                            assemblyPaths.Contains(MathAssemblyManagerConstants.CustomMath))
                    {
                        appType = MathAssemblyManagerConstants.CalculationLibrary;
                        typeFunction = this.GetTypeOrCustom(assembly, FunctionType.Custom);
                    }
                }
                
                if (typeFunction == FunctionType.Unknown)
                {
                    return Strings.NoFunctionsFound;
                }

                foreach (var type in assembly.GetTypes())
                {
                    bool isBinMathBase = false;
                    // Only the direct base type is checked, and only by its simple name.
                    if (type.BaseType != null && type.BaseType.Name == "BinMathBase")
                    {
                        isBinMathBase = true;
                    }

                    var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Static);
                    foreach (var info in methods)
                    {
                        // Special names are skipped, which leaves out property accessors and
                        // operator methods.
                        if (!info.IsSpecialName)
                        {
                            var methodParameters = info.GetParameters();
                            var arguments = new List<Argument>();

                            foreach (var methodParameter in methodParameters)
                            {
                                // Parameters of type Dictionary<string, object> are not listed as
                                // arguments.
                                if (methodParameter.ParameterType == typeof(Dictionary<string, object>))
                                    continue;

                                // Argument and return type names are trimmed of
                                // MathAssemblyManagerConstants.andSign at both ends.
                                var argumentType = methodParameter.ParameterType.FullName.Trim(MathAssemblyManagerConstants.andSign);

                                arguments.Add(new Argument
                                {
                                    Type = argumentType,
                                    Name = methodParameter.Name,
                                    IsOptional = methodParameter.IsOptional
                                }
                                );
                            }
                            
                            var returnType = info.ReturnType.FullName.Trim(MathAssemblyManagerConstants.andSign);

                            // Nested types are written with dots, so "Ns.Outer+Inner" becomes
                            // "Ns.Outer.Inner".
                            var typeName = type.FullName.Replace('+', '.');

                            var function = new Function(
                                info.Name,
                                System.IO.Path.GetFileName(assembly.CodeBase),
                                assemblyLocation,
                                typeName,
                                $"/[Fun]{info.Name}/[App]{appType}/[Asm]{System.IO.Path.GetFileName(assembly.Location)}",
                                typeFunction,
                                returnType,
                                arguments,
                                isBinMathBase);


                            // Short namespaces are set only when the function's assembly has
                            // models and one of them has exactly this namespace (case-sensitive).
                            // The full namespace itself is removed, so a model at "B.Sqrt" for
                            // "A.B.Sqrt" gives ["B"].
                            if (this.functionNameModels.ContainsKey(function.Assembly))
                            {
                                var functionModel = this.functionNameModels[function.Assembly]
                                                                            .Where(f => string.Equals(f.FunctionNamespace, function.Namespace))
                                                                            .FirstOrDefault();
                                if (functionModel != null)
                                {
                                    var namespaces = functionModel.GetAllUniqueNamespaces()
                                                                    .Where(n => !string.Equals(n, functionModel.FunctionNamespace, StringComparison.OrdinalIgnoreCase))
                                                                    .ToArray();

                                    function.SetShortNamespaces(namespaces);
                                }
                            }
                            
                            
                            // When a Function equal by Function.Equals was found earlier,
                            // IsDuplicatOf is set to the earliest such entry.
                            if (foundFunctions.Contains(function))
                            {
                                foundFunctions.Add(function);
                                foreach (var current in foundFunctions)
                                {
                                    if (current.Equals(function))
                                    {
                                        function.IsDuplicatOf = current;
                                        break;
                                    }
                                }
                            }

                            foundFunctions.Add(function);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return string.Format(Strings.MAMErrorReadingFunctions_, assembly.FullName, assembly.Location, ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Keeps the functions of one type in their original order.
        /// </summary>
        private List<Function> SeekerOfFunctions(IList<Function> notTypedFunctions, FunctionType type)
        {
            var typedFunctions = new List<Function>();
            foreach (var current in notTypedFunctions)
            {
                if (current.FunctionType == type)
                {
                    typedFunctions.Add(current);
                }
            }

            return typedFunctions;
        }

        /// <summary>
        /// Returns the given type if the assembly holds any non-abstract type assignable to
        /// Math.MathBase, and Unknown otherwise.
        /// </summary>
        private FunctionType GetTypeOrCustom(Assembly assembly, FunctionType functionType)
        {
            foreach (var type in assembly.GetTypes())
            {
                if (this.baseType.IsAssignableFrom(type) && !type.IsAbstract)
                {
                    return functionType;
                }
            }

            return FunctionType.Unknown;
        }

        /// <summary>
        /// Collects the assembly of each exact, case-sensitive name match, keeping repeats.
        /// </summary>
        private IList<string> LookUpType(IList<Function> functions, string name)
        {
            IList<string> assemblies = new List<string>();
            foreach (var function in functions)
            {
                if (function.Name.Equals(name))
                {
                    assemblies.Add(function.Assembly);
                }
            }

            return assemblies;
        }

        /// <summary>
        /// Gathers the standard math DLLs under the NativeMath subfolder, plus every DLL under the
        /// CustomMath subfolders of both the shared native folder and the instance's custom folder.
        /// Each folder is searched recursively, and missing folders are skipped.
        /// </summary>
        private List<string> GetDeploymentPaths(string instanceName)
        {
            var result = new List<string>();

            // Native Math
            var pathToNativeFolder = Deployment.GetPathToNativeMathFolder();
            if (System.IO.Directory.Exists(pathToNativeFolder))
            {
                var nativeMathPath = $@"{pathToNativeFolder}{System.IO.Path.DirectorySeparatorChar}NativeMath";
                if (System.IO.Directory.Exists(nativeMathPath))
                {
                    var libraries = System.IO.Directory.GetFiles(
                        nativeMathPath,
                        MathAssemblyManagerConstants.standardMathDLL,
                        System.IO.SearchOption.AllDirectories);
                    result.AddRange(libraries);
                }
                
                var customMathPath = $@"{pathToNativeFolder}{System.IO.Path.DirectorySeparatorChar}CustomMath";
                if (System.IO.Directory.Exists(customMathPath))
                {
                    var libraries = System.IO.Directory.GetFiles(
                        customMathPath,
                        MathAssemblyManagerConstants.maskDLLExtension,
                        System.IO.SearchOption.AllDirectories);
                    result.AddRange(libraries);
                }
            }

            // Custom math
            var pathToCustomMathFolder = Deployment.GetPathToCustomMathFolder(instanceName);
            if (System.IO.Directory.Exists(pathToCustomMathFolder))
            {
                var customMathPath = $@"{pathToCustomMathFolder}{System.IO.Path.DirectorySeparatorChar}CustomMath";
                if (System.IO.Directory.Exists(customMathPath))
                {
                    var libraries = System.IO.Directory.GetFiles(
                        customMathPath,
                        MathAssemblyManagerConstants.maskDLLExtension,
                        System.IO.SearchOption.AllDirectories);
                    result.AddRange(libraries);
                }
            }

            var fileName = Assembly.GetExecutingAssembly().GetName().Name;
            foreach (var file in result)
            {
                if (file.Equals(fileName))
                {
                    result.Remove(file);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the set of names by which functions can be referenced. It loads the function
        /// lists first if they are missing, reads the instance's import directives to learn which
        /// dlls get shortened names, and passes the (qualified name, assembly) pairs to
        /// GetMathFunctions. On any error text the set becomes null and the text is returned.
        /// </summary>
        private string RefreshUniqueMathFunctionNames()
        {
            var message = string.Empty;
            if (this.isRefreshingMathFunctionLists)
            {
                return string.Empty;
            }

            this.isRefreshingMathFunctionLists = true;
            try
            {
                // The lists are made empty before the scan, so a failed load still leaves them
                // non-null and a later call skips this rescan.
                if (this.nativeMathMethods == null || this.cusMathMethods == null)
                {
                    this.nativeMathMethods = new List<Function>();
                    this.cusMathMethods = new List<Function>();

                    var errorRefreshUniqueMathFunctionNames = this.RefreshFunctionList();
                    if (!string.IsNullOrWhiteSpace(errorRefreshUniqueMathFunctionNames))
                    {
                        this.uniqueMathFunctionNames = null;
                        this.isRefreshingMathFunctionLists = false;
                        return errorRefreshUniqueMathFunctionNames;
                    }
                }

                message = new EquationStorage(this.Instance, this.Core).ReadInstanceImportDirectives(out List<string> dlls);
                if (!string.IsNullOrEmpty(message))
                {
                    this.uniqueMathFunctionNames = null;
                    return message;
                }

                var methodNames = new List<string>();
                var mathFunctionsData = new List<Tuple<string, string>>(); //Function Name, dll it belongs to
                // Native and custom functions are reduced to one pair per qualified name and
                // assembly, ignoring case, so overloads collapse into a single entry.
                new List<IList<Function>>() { this.nativeMathMethods, this.cusMathMethods }
                    .ForEach(mfs =>
                    {
                        if (mfs != null)
                        {
                            mfs.ToList().ForEach(f =>
                                {
                                    var functionName = $"{f.Namespace}.{f.Name}";
                                    var assembly = f.Assembly;
                                    if (mathFunctionsData.Where(m => string.Equals(m.Item1, functionName, StringComparison.OrdinalIgnoreCase) &&
                                                                     string.Equals(m.Item2, assembly, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() == null)
                                    {
                                        mathFunctionsData.Add(Tuple.Create(functionName, assembly));
                                    }
                                }
                            );
                        }
                    }
                );

                List<string> mathFunctionList;
                Dictionary<string, List<FunctionNameHelper>> functionModelSets;
                message = this.GetMathFunctions(dlls, mathFunctionsData, out mathFunctionList, out functionModelSets);
                if (string.IsNullOrWhiteSpace(message))
                {
                    // An existing set is added to, not cleared.
                    if (this.uniqueMathFunctionNames == null)
                    {
                        this.uniqueMathFunctionNames = new HashSet<string>();
                    }

                    methodNames.AddRange(mathFunctionList);
                    methodNames.ForEach(f => this.uniqueMathFunctionNames.Add(f)); // adding for faster searching
                    
                    this.functionNameModels = functionModelSets;
                }
            }
            finally
            {
                this.isRefreshingMathFunctionLists = false;
                // Any error, including one from GetMathFunctions, leaves the set null; the flag is
                // cleared on every way out.
                if (!string.IsNullOrWhiteSpace(message))
                {
                    this.uniqueMathFunctionNames = null;
                }
            }

            return message;
        }

        /// <summary>
        /// Wraps each pair from an import dll in a FunctionNameHelper and shortens those names
        /// within each dll. Returns the resulting names together with the full names of all other
        /// functions. A name repeated across dlls or against those full names raises an ambiguity
        /// error, and the names gathered so far are still returned with it.
        /// </summary>
        private string GetMathFunctions( List<string>dlls, List<Tuple<string, string>> mathFunctionsData, out List<string> mathFunctions, out Dictionary<string,List<FunctionNameHelper>> functionModelSets)
        {
            mathFunctions = new List<string>();
            functionModelSets = new Dictionary<string, List<FunctionNameHelper>>();
            var additionalMathFunctionList = new HashSet<string>(StringComparer.OrdinalIgnoreCase); // to eliminate duplicates
            var message = string.Empty;

            // Each dll must appear only once: Add throws on a repeat, and this loop sits outside
            // the try below.
            foreach (var dll in dlls)
            {
                functionModelSets.Add(dll, new List<FunctionNameHelper>());
            }

            foreach (var m in mathFunctionsData)
            {
                // The match is case-sensitive. Functions outside the imported dlls can be
                // referenced only by their full qualified name.
                if (dlls.Contains(m.Item2))
                {
                    functionModelSets[m.Item2].Add(new FunctionNameHelper(m.Item1, m.Item2));
                }
                else
                {
                    additionalMathFunctionList.Add(m.Item1);
                }
            }

            var tempMathFunctionList = additionalMathFunctionList.ToList();
            try
            {
                foreach (var fs in functionModelSets)
                {
                    // A failure here returns at once, leaving the name list empty.
                    message = this.MakeUniqueMathFunctionNames(fs.Value);
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        return message;
                    }

                    //add names to the additionalMathFunctionList ( tempMathFunctionList ) 
                    //  and double check that names are not duplicated
                    fs.Value.ForEach(m =>
                    {
                        m.GetAllUniqueNames().ForEach(n =>
                        {
                            tempMathFunctionList.ForEach(f =>
                            {
                                // Uniqueness is only ensured within one dll. "X.Sqrt" in one dll
                                // and "Y.Sqrt" in another both keep "Sqrt", so the second raises
                                // this ambiguity.
                                if (f.Equals(n, StringComparison.InvariantCultureIgnoreCase))
                                    throw new Exception(string.Format(Strings.MAMShortNameAmbiguityFound_, n));
                            });
                            tempMathFunctionList.Add(n);
                        });
                    });
                }
            }
            catch(Exception e ) 
            {
                message = e.Message;
            }

            mathFunctions.AddRange(tempMathFunctionList);
            return message;
        }

        /// <summary>
        /// Widens colliding short names until each one differs, ignoring case, from every other in
        /// the list. For "A.B.Sqrt" and "C.B.Sqrt", both become "B.Sqrt" and then "A.B.Sqrt" and
        /// "C.B.Sqrt". If a colliding model is already at its full name, as "A.Sqrt" is next to
        /// "B.A.Sqrt", an error listing every colliding full name is returned.
        /// </summary>
        private string MakeUniqueMathFunctionNames(List<FunctionNameHelper> models)
        {
            var message = string.Empty;

            try
            {
                models.ForEach(current =>
                {
                    var modelFound = false;
                    while (!modelFound)
                    {
                        var newList = models.Where(m => string.Equals(m.ShortName, current.ShortName, StringComparison.OrdinalIgnoreCase)).ToList();
                        // Every colliding model, including the current one, is widened by one
                        // segment, and then the check repeats.
                        if (newList.Count > 1)
                        {
                            newList.ForEach(model =>
                            {
                                if (!model.EnlargeName())
                                {
                                    var sb = new System.Text.StringBuilder();
                                    newList.ForEach(fm => sb.Append(fm.FullFunctionName + ";"));
                                    throw new Exception($"Cannot resolve ambiguity for the following functions: { sb.ToString()}");
                                }
                            });
                        }
                        else
                        {
                            modelFound = true;
                        }
                    }
                });
            }   
            catch (Exception e )
            {
                message = e.Message;
            }

            return message;
        }
    }
}
