/*
 * Builds an EquationStorage from the files a user opens and reports failure as text: the public
 * methods return an empty string on success and a message otherwise. ConstructEquationStorage
 * chooses the route. A single .dll goes through CreateStorageFromCalcSetDll, which loads the
 * assembly, reads the XML stream exposed by its CalcSet, connects a CalcsetDefinition to it and
 * initializes a stand-alone Core for that instance. Any other file list goes through
 * PatchAccessors, which layers equation libraries onto one accessor before Core is initialized
 * from args. ValidateCalcSetDll runs the same load and connect steps without creating Core or a
 * storage.
 */
namespace BRARANIX.LabCalc.Equation.Library.Storage
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using BRARANIX.LabCalc.Calculation;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.StorageXML;

    /// <summary>
    /// StorageExtensions.
    /// </summary>
    public static class StorageExtensions
    {
        /// <summary>
        /// Creates the storage from calc set DLL.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="calcSetStorage">The calc set storage.</param>
        /// <returns>if error returns message</returns>
        public static string CreateStorageFromCalcSetDll(string filePath, out EquationStorage calcSetStorage)
        {
            calcSetStorage = null;
            IEquationAccessor genericStorageAccessors = null;
            string accessorsCreationResult = string.Empty;
            MemoryStream memoryStream;
            // The XML stream is only set when the returned text is empty, so the accessor is built
            // only then.
            accessorsCreationResult = GetXmlStreamFromDll(filePath, out memoryStream);

            if (string.IsNullOrWhiteSpace(accessorsCreationResult))
            {
                genericStorageAccessors = new CalcsetDefinition();
                string connectError = genericStorageAccessors.Connect(memoryStream, filePath);

                if (string.IsNullOrEmpty(connectError))
                {
                    try
                    {
                        string instanceName;
                        // The instance name taken from the DLL's path becomes the -i argument, so
                        // Core is set up for the instance found in that path.
                        Deployment.GetInstanceNameFromFilePath(filePath, out instanceName);

                        var core = Core.StandAloneInitialize(new ApplicationSettings(new string[] { "-i", instanceName }, true));
                        calcSetStorage = EquationStorage.GetEquationStorage(genericStorageAccessors, core);
                    }
                    catch (Exception e)
                    {
                        // Failures in Core setup or storage creation are logged and returned as a
                        // formatted message, leaving calcSetStorage null.
                        accessorsCreationResult = string.Format(Strings.FailedToCreateStorage, e.Message);
                        Core.Instance.Logger.WriteStdException(accessorsCreationResult);
                        return accessorsCreationResult;
                    }
                }
                else
                {
                    Core.Instance.Logger.WriteStdError(connectError);
                    return connectError;
                }
            }
            else
            {
                Core.Instance.Logger.WriteStdError(accessorsCreationResult);
                return accessorsCreationResult;
            }

            // Reached only on success, where the text is still empty.
            return accessorsCreationResult;
        }

        /// <summary>
        /// Validate calc set dll.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>is ok string.Empty, else returns error</returns>
        public static string ValidateCalcSetDll(string filePath)
        {
            string result = string.Empty;
            MemoryStream memoryStream;
            // Runs the same checks as the storage route, up to the Connect call. The returned text
            // is empty only when both the load and the connect succeed.
            result = GetXmlStreamFromDll(filePath, out memoryStream);

            if (string.IsNullOrWhiteSpace(result))
            {
                IEquationAccessor genericStorageAccessors = null;
                genericStorageAccessors = new CalcsetDefinition();
                result = genericStorageAccessors.Connect(memoryStream, filePath);

                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
            else
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Constructs the equation storage.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="args">The arguments.</param>
        /// <param name="storage">The storage.</param>
        /// <returns>is ok string.Empty, else returns error</returns>
        public static string ConstructEquationStorage(this string[] files, string[] args, out EquationStorage storage)
        {
            string connectError = string.Empty;
            storage = null;

            // The DLL route needs exactly one file with a .dll extension in any letter case, e.g.
            // CALC.DLL. A .dll listed together with other files goes to the library route.
            if (files.Length == 1 && Path.GetExtension(files[0]).Equals(".dll", StringComparison.OrdinalIgnoreCase))
            {
                connectError = CreateStorageFromCalcSetDll(files[0], out storage);
                if (!string.IsNullOrWhiteSpace(connectError))
                {
                    storage = null;
                    return connectError;
                }
            }
            else
            {
                IEquationAccessor patchedAccessors;

                connectError = PatchAccessors(files, out patchedAccessors);
                if (string.IsNullOrWhiteSpace(connectError))
                {
                    try
                    {
                        // With no arguments, Core is set up for an instance named NoInstance, with
                        // its units file taken from that instance's unit folder.
                        if (args == null)
                        {
                            // used for debugging or some error, to check null !!!!!!!
                            args = new string[] { "-i", "NoInstance", "-udb", Deployment.GetPathToUnitFolderiTest("NoInstance") + Path.DirectorySeparatorChar + "units.dat" };
                        }

                        // Core is initialized first, since GetEquationStorage receives the new
                        // core.
                        var core = Core.StandAloneInitialize(new ApplicationSettings(args, true));
                        storage = EquationStorage.GetEquationStorage(patchedAccessors, core);
                    }
                    catch (Exception connectException)
                    {
                        connectError = connectException.Message;
                    }

                    // Any error leaves storage null, so callers get a storage only together with
                    // an empty result.
                    if (!string.IsNullOrWhiteSpace(connectError))
                    {
                        storage = null;
                        return connectError;
                    }
                }
                else
                {
                    storage = null;
                    return connectError;
                }
            }

            return connectError;
        }

        /// <summary>
        /// Gets the XML stream.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="xmlStream">The XML stream.</param>
        private static string GetXmlStreamFromDll(string filePath, out MemoryStream xmlStream)
        {
            xmlStream = null;
            var result = string.Empty;

            // Checks run in order: existence, then extension, then loading. Each failure is logged
            // and returned before the next check.
            if (!File.Exists(filePath))
            {
                result = string.Format(Strings.FileDoesNotExist, filePath);
                Core.Instance.Logger.WriteStdError(result);
                return result;
            }

            if (!Path.GetExtension(filePath).Equals(".dll", StringComparison.OrdinalIgnoreCase))
            {
                result = string.Format(Strings.File_0_IsNotDll, filePath);
                Core.Instance.Logger.WriteStdError(result);
                return result;
            }

            Assembly assembly;
            string pdbFilePath = Path.ChangeExtension(filePath, ".pdb");
            try
            {
                // The DLL is read into memory and loaded from bytes, with its .pdb symbols when
                // one sits beside it. A load failure is reported as not a calc set.
                byte[] dllBytes = File.ReadAllBytes(filePath);

                if (File.Exists(pdbFilePath))
                {
                    byte[] pdbBytes = File.ReadAllBytes(pdbFilePath);
                    assembly = Assembly.Load(dllBytes, pdbBytes);
                }
                else
                {
                    assembly = Assembly.Load(dllBytes);
                }
            }
            catch (Exception e)
            {
                result = string.Format(Strings.AssemblyIsNotCalcSet, filePath);
                Core.Instance.Logger.WriteStdException(result + " " + e.Message);
                return result;
            }

            if (assembly != null)
            {
                CalcSet calcSet = null;
                try
                {
                    // A CalcSet descendant in the assembly is instantiated to get its XML stream.
                    // A LabCalcException is reported as a calc set without XML; any other
                    // exception is reported as a DLL that is not a calc set.
                    calcSet = EnvironmentInitializer.InstantiateDescendant<CalcSet>(assembly);
                    xmlStream = calcSet.XMLStream;
                }
                catch (LabCalcException e)
                {
                    result = string.Format(Strings.CalcSetDllNotHaveXml, filePath);
                    Core.Instance.Logger.WriteStdException(result + " " + e.Message);
                    return result;
                }
                catch (Exception e)
                {
                    result = string.Format(Strings.DllIsNotCalcSet, "\n" + filePath);
                    Core.Instance.Logger.WriteStdException(result + " " + e.Message);
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Patches the accessors.
        /// </summary>
        /// <param name="filePaths">The file paths.</param>
        /// <param name="patchedAccessors">The patched accessors.</param>
        private static string PatchAccessors(string[] filePaths, out IEquationAccessor patchedAccessors)
        {
            var result = string.Empty;
            patchedAccessors = null;

            try
            {
                IEquationAccessor currentAccessors = null;

                // Each path is connected as an EquationLibrary. The first becomes the base and
                // each later one is patched onto it in list order, e.g. A, B, C gives A with B and
                // then C applied.
                foreach (var filePath in filePaths)
                {
                    // use when only one path used (EL in UA).
                    currentAccessors = new EquationLibrary();

                    result = currentAccessors.Connect(filePath, true);

                    if (!string.IsNullOrEmpty(result))
                    {
                        // Only a lone file may fall back to a calc set definition. In a list of
                        // several files, any file that is not an equation library ends the whole
                        // call with an error.
                        if (filePaths.Length == 1)
                        {
                            currentAccessors = new CalcsetDefinition();
                            result = currentAccessors.Connect(filePath, true);

                            if (!string.IsNullOrEmpty(result))
                            {
                                return string.Format(Strings.FileIsNotELorCS, filePath);
                            }
                            else
                            {
                                patchedAccessors = currentAccessors;
                                return string.Empty;
                            }
                        }
                        else
                        {
                            return string.Format(Strings.FileIsNotEL, filePath);
                        }
                    }

                    // patchedAccessors starts null, which marks the first successfully connected
                    // file.
                    if (patchedAccessors == null)
                    {
                        patchedAccessors = currentAccessors;
                    }
                    else
                    {
                        patchedAccessors.Patch(currentAccessors, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // connect and patch use connect as try without exception, so here only in error from outside sourse
                patchedAccessors = null;
                result = ex.Message;
            }

            return result;
        }
    }
}
