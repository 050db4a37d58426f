/*
 * Builds an EquationStorage either from one calc-set DLL or from a set of equation library files,
 * and reports failure as a message string instead of throwing; a null, empty or blank message
 * means success. For a DLL, GetXmlStreamFromDll loads the assembly from its bytes, adding a
 * same-named .pdb when one exists, creates its CalcSet descendant and takes its XML stream, which
 * a CalcsetDefinition then connects to. Other file sets go through PatchAccessors, which merges
 * them into one accessor. Both paths call Core.StandAloneInitialize with ApplicationSettings
 * before EquationStorage.GetEquationStorage combines the accessor with that core.
 */
using System;
using System.IO;
using System.Reflection;
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.StorageXML;

namespace BRARANIX.LabCalc.Equation.Library.Storage
{
	public static class StorageExtensions
    {
		public static string CreateStorageFromCalcSetDll(string filePath, out EquationStorage calcSetStorage)
		{
			calcSetStorage = null;
			IEquationAccessor csDefinition;
			string msg = string.Empty;
			MemoryStream xmlStream;

			msg = GetXmlStreamFromDll(filePath, out xmlStream);
			if (string.IsNullOrWhiteSpace(msg))
			{
				csDefinition = new CalcsetDefinition();
				msg = csDefinition.Connect(xmlStream, filePath);
				if (string.IsNullOrEmpty(msg))
				{
					try
					{
						// The instance name comes from the DLL's file path and is passed as "-i",
						// so the core is set up for the instance the DLL was deployed in.
						Deployment.GetInstanceNameFromFilePath(filePath, out var instanceName);
						Core core = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", instanceName }, true));
						calcSetStorage = EquationStorage.GetEquationStorage(csDefinition, core);
		            }
					catch (Exception ex)
					{
						// An exception from the instance lookup, core setup or storage creation
						// becomes the formatted message, and calcSetStorage is left unassigned.
						msg = string.Format(Strings.FailedToCreateStorage, ex.Message);
						Core.Instance.Logger.WriteStdException(msg);
						return msg;
					}
				}
				else
				{
					Core.Instance.Logger.WriteStdError(msg);
					return msg;
				}
			}
			else
			{
				Core.Instance.Logger.WriteStdError(msg);
				return msg;
			}
			return msg;
		}

        /// <summary>
        /// Runs the same load and connect steps as CreateStorageFromCalcSetDll but stops before
        /// core setup and storage creation, so it can check a DLL without building storage.
        /// </summary>
        public static string ValidateCalcSetDll(this string filePath)
        {
            string msg = string.Empty;
            MemoryStream xmlStream;

            msg = GetXmlStreamFromDll(filePath, out xmlStream);
            if (string.IsNullOrWhiteSpace(msg))
			{
			    IEquationAccessor csDefinition = new CalcsetDefinition();
                msg = csDefinition.Connect(xmlStream, filePath);

                return msg;
			}

            return msg;
        }

        public static string ConstructEquationStorage(string[] files, string[] args, out EquationStorage storage)
        {
            string msg = string.Empty;
            storage = null;

            // Only a single file with a .dll extension, in any case such as "Set.DLL", takes the
            // calc-set path; two DLLs, or one non-DLL file, go to PatchAccessors.
            if (files.Length == 1 && Path.GetExtension(files[0]).Equals(".dll", StringComparison.OrdinalIgnoreCase))
            {
                msg = CreateStorageFromCalcSetDll(files[0], out storage);

                if (!string.IsNullOrWhiteSpace(msg))
                {
                    storage = null;
                    return msg;
                }
            }
            else
            {
                // merge accessors from n number of files
                IEquationAccessor accessors;
                msg = PatchAccessors(files, out accessors);

                if (string.IsNullOrWhiteSpace(msg))
                {
                    try
                    {
                        // With no arguments the core uses the "NoInstance" instance and the
                        // units.dat file in that instance's unit folder.
                        if (args == null)
                        {
                            args = new[] { "-i", "NoInstance", "-udb", Deployment.GetPathToUnitFolderiTest("NoInstance") + Path.DirectorySeparatorChar + "units.dat" };
                        }

                        // We need all these to create storage - We pass in the Accessors, the Services, and Core.
                        var core = Core.StandAloneInitialize(new ApplicationSettings(args, true));
                        storage = EquationStorage.GetEquationStorage(accessors, core);
                    }
                    catch (Exception ex)
                    {
                        msg = ex.Message;
                    }

                    // This message can only come from the caught exception, because PatchAccessors
                    // already succeeded to reach this point.
                    if (!string.IsNullOrWhiteSpace(msg))
                    {
                        storage = null;
                        return msg;
                    }
                }
                else
                {
                    storage = null;
                    return msg;
                }
            }
            return msg;
        }

		/// <summary>
		/// Gets xml stream from the dll.
		/// Returns message if it fails
		/// </summary>
        private static string GetXmlStreamFromDll(string filePath, out MemoryStream xmlStream)
        {
            // The checks run in order: file existence, then a case-insensitive .dll extension,
            // then loading; the first failure is logged and returned.
            xmlStream = null;
            string msg = string.Empty;

            if (!File.Exists(filePath))
            {
                msg = String.Format(Strings.FileDoesNotExist, filePath);
                Core.Instance.Logger.WriteStdError(msg);
                return msg;
            }

            if (!Path.GetExtension(filePath).Equals(".dll", StringComparison.OrdinalIgnoreCase))
            {
                msg = String.Format(Strings.File_0_IsNotDll, filePath);
                Core.Instance.Logger.WriteStdError(msg);
                return msg;
            }

	        string pdbFile = Path.ChangeExtension(filePath, ".pdb");

	        Assembly asm;
            try
            {
                var fileBytes = File.ReadAllBytes(filePath);
                if (File.Exists(pdbFile))
                {
	                var pdbBytes = File.ReadAllBytes(pdbFile);
	                asm = Assembly.Load(fileBytes, pdbBytes);
                }
                else
                {
	                asm = Assembly.Load(fileBytes);
                }
            }
            catch (Exception ex)
            {
                // Any load failure, such as a file that is not a valid assembly, is reported as
                // "not a calc set" with the exception text added only to the log.
                msg = String.Format(Strings.AssemblyIsNotCalcSet, filePath);
                Core.Instance.Logger.WriteStdException(msg + " " + ex.Message);
                return msg;
            }

            if (asm != null)
            {
                CalcSet csPrototype = null;
                try
                {
                    csPrototype = EnvironmentInitializer.InstantiateDescendant<CalcSet>(asm);
                    xmlStream = csPrototype.XMLStream;
                }
                catch (LabCalcException ev)
                {
                    msg = string.Format(Strings.CalcSetDllNotHaveXml, filePath);
                    Core.Instance.Logger.WriteStdException(msg + " " + ev.Message);
                    return msg;
                }
                catch (Exception ex)
                {
                    msg = String.Format(Strings.DllIsNotCalcSet, "\n" + filePath);
                    Core.Instance.Logger.WriteStdException(msg + " " + ex.Message);
                    return msg;
                }
            }
            return msg;
        }

        /// <summary>
        /// The first file's accessor becomes the result and each later one is patched into it, so
        /// for files A, B and C, B and then C are patched into A.
        /// </summary>
        private static string PatchAccessors(string[] filePaths, out IEquationAccessor patchedAccessors)
        {
            string msg = string.Empty;
            patchedAccessors = null;
            try
            {
                IEquationAccessor itsAccessor = null;
                foreach (string filePath in filePaths)
                {
                    itsAccessor = new EquationLibrary();
                    msg = itsAccessor.Connect(filePath, true);

                    if (!string.IsNullOrEmpty(msg))
                    {
                        // Only a single file may fall back to a calc-set definition; in a
                        // multi-file set, every file has to connect as an equation library.
                        if (filePaths.Length == 1)
                        {
                            itsAccessor = new CalcsetDefinition();
                            msg = itsAccessor.Connect(filePath, true);
                            if (!string.IsNullOrEmpty(msg))
                            {
                                return string.Format(Strings.FileIsNotELorCS, filePath);
                            }
                            patchedAccessors = itsAccessor;
                            return string.Empty;
                        }

                        return string.Format(Strings.FileIsNotEL, filePath);
                    }

                    if (patchedAccessors == null)
                    {
                        patchedAccessors = itsAccessor;
                    }
                    else
                    {
                        patchedAccessors.Patch(itsAccessor, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception clears the merged result so callers never get a partly patched
                // accessor.
                patchedAccessors = null;
                msg = ex.Message;
            }
            return msg;
        }
    }
}
