/*
 * Builds an EquationStorage either from one calc-set DLL or from one or more XML equation files,
 * and reports failure as a returned message string that is empty on success.
 * ConstructEquationStorage picks the route: a single DLL goes through CreateStorageFromCalcSetDll,
 * which loads the assembly in GetXmlStreamFromDll and reads its XML through a CalcsetDefinition
 * accessor. Other files go through PatchAccessors, which merges them into one accessor. Both
 * routes then initialize a stand-alone Core for an instance name and hand the accessor to
 * EquationStorage.GetEquationStorage. Every failure branch leaves the out storage null.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using DevExpress.XtraBars;
using BRARANIX.LabCalc.Calculation;
using DevExpress.XtraSplashScreen;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
   /// <summary>
   /// Each method returns its error text and passes its result through an out parameter, so callers
   /// test the string with IsNullOrWhiteSpace rather than catching exceptions.
   /// </summary>
   public static class StorageExtensions
   {
      #region Create Storage

      /// <summary>
      /// Creates the EquationStorage from CalcSet Dll
      /// </summary>
      public static string CreateStorageFromCalcSetDll(string filePath, out EquationStorage calcSetStorage)
      {
         // The out value is cleared first, so every early return leaves it null.
         calcSetStorage = null;
         string errorMessage = string.Empty;

         MemoryStream xmlStream;
         errorMessage = GetXmlStreamFromDll(filePath, out xmlStream);
         if (string.IsNullOrWhiteSpace(errorMessage))
         {
            // The accessor is fed the XML stream taken from the DLL, with the DLL path passed
            // alongside it.
            IEquationAccessor patchedEqAccessors = new StorageXML.CalcsetDefinition();
            string errors = patchedEqAccessors.Connect(xmlStream, filePath);
            if (string.IsNullOrEmpty(errors))
            {
               try
               {
                  // The instance name comes from the DLL's location, not from a caller argument.
                  string instanceName = BRARANIX.LabCalc.Environment.Deployment.GetInstanceByPath(filePath);
                  Core core = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", instanceName }, true));
                  calcSetStorage = EquationStorage.GetEquationStorage(patchedEqAccessors, core);
               }
               catch (Exception ex)
               {
                  // If either call throws, calcSetStorage is never assigned and stays null.
                  errorMessage = string.Format(Strings.FailedToCreateStorage, ex.Message);
                  Core.Instance.Logger.WriteStdException(errorMessage);
                  return errorMessage;
               }
            }
            else
            {
               Core.Instance.Logger.WriteStdError(errors);
               return errors;
            }
         }
         else
         {
            Core.Instance.Logger.WriteStdError(errorMessage);
            return errorMessage;
         }
         return errorMessage;
      }

      /// <summary>
      /// Constructs an EquationStorage from opened files -> supports EquationLibrary, CalcSet, and CompleteEquationLibrary
      /// </summary>
      public static string ConstructEquationStorage(string[] files, string instanceName, out EquationStorage storage)
      {
         string errorMessage = string.Empty;

         storage = null;

         // Only a lone file whose extension is ".dll", compared case-insensitively, takes the
         // calc-set route. For example, {"Set.DLL"} goes there, but {"Set.dll", "Lib.xml"} goes to
         // PatchAccessors as two library files.
         if (files.Length == 1 && Path.GetExtension(files[0]).Equals(".dll", StringComparison.OrdinalIgnoreCase))
         {
            errorMessage = CreateStorageFromCalcSetDll(files[0], out storage);
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
               storage = null;
               return errorMessage;
            }
         }
         else
         {
            IEquationAccessor patchedEqAccessors;
            errorMessage = PatchAccessors(files, out patchedEqAccessors);
            if (string.IsNullOrWhiteSpace(errorMessage))
            {
               try
               {
                  // A blank instance name is replaced by "NoInstance", so Core always receives a
                  // value after "-i".
                  var patchedInstanceName = string.IsNullOrWhiteSpace(instanceName) ? "NoInstance" : instanceName;
                  Core core = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", patchedInstanceName }, true));
                  storage = EquationStorage.GetEquationStorage(patchedEqAccessors, core);
               }
               catch (Exception ex)
               {
                  // Only the exception message is kept, and it is not logged here.
                  errorMessage = ex.Message;
               }
               // errorMessage was empty on entering the try, so this branch catches only a thrown
               // exception.
               if (!string.IsNullOrWhiteSpace(errorMessage))
               {
                  storage = null;
                  return errorMessage;
               }
            }
            else
            {
               storage = null;
               return errorMessage;
            }
         }
         return errorMessage;
      }


      /// <summary>
      /// Gets the BaseXML Stream from a CalcSet DLL
      /// </summary>
      private static string GetXmlStreamFromDll(string filePath, out MemoryStream xmlStream)
      {
         xmlStream = null;
         string errorMessage = string.Empty;
         if (!File.Exists(filePath))
         {
            errorMessage = string.Format(Strings.FileDoesNotExist, filePath);
            Core.Instance.Logger.WriteStdError(errorMessage);
            return errorMessage;
         }
         if (!Path.GetExtension(filePath).Equals(".dll", StringComparison.OrdinalIgnoreCase))
         {
            errorMessage = string.Format(Strings.File_0_IsNotDll, filePath);
            Core.Instance.Logger.WriteStdError(errorMessage);
            return errorMessage;
         }

         /* Here we cautiously load the DLL into our AppDomain - 
          * This DLL cannot be loaded into this AppDomain multiple times,
          * or more importantly, unloaded, so don't load more than one
         */
         Assembly assembly;
         // The symbols path sits beside the DLL, so C:\x\Set.dll gives C:\x\Set.pdb. It is loaded
         // together with the assembly only if it exists.
         string dllSymbolsPath = Path.ChangeExtension(filePath, ".pdb");
         try
         {
            byte[] dllBytes = File.ReadAllBytes(filePath);
            if (File.Exists(dllSymbolsPath))
            {
               byte[] symbolStoreBytes = File.ReadAllBytes(dllSymbolsPath);
               assembly = Assembly.Load(dllBytes, symbolStoreBytes);
            }
            else
            {
               assembly = Assembly.Load(dllBytes);
            }
         }
         catch (Exception ex)
         {
            // Any load failure is reported as the file not being a calc set, and the exception
            // text goes only to the log.
            errorMessage = string.Format(Strings.AssemblyIsNotCalcSet, filePath);
            Core.Instance.Logger.WriteStdException(errorMessage + " " + ex.Message);
            return errorMessage;
         }

         if (assembly != null)
         {
            CalcSet cs = null;
            try
            {
               // An instance of a CalcSet-derived type is created from the loaded assembly with no
               // constructor arguments, and its XMLStream becomes the out stream.
               cs = EnvironmentInitializer.InstantiateDescendant<CalcSet>(assembly, null, new object[0]);
               xmlStream = cs.XMLStream;
            }
            catch (LabCalcException ex)
            {
               // A LabCalcException is reported as a calc set without XML. Every other exception
               // is reported as the DLL not being a calc set.
               errorMessage = string.Format(Strings.CalcSetDllNotHaveXml, filePath);
               Core.Instance.Logger.WriteStdException(errorMessage + " " + ex.Message);
               return errorMessage;
            }
            catch (Exception ex)
            {
               errorMessage = string.Format(Strings.DllIsNotCalcSet, "\n" + filePath);
               Core.Instance.Logger.WriteStdException(errorMessage + " " + ex.Message);
               return errorMessage;
            }
         }
         // On success this is still the empty string set at the start.
         return errorMessage;
      }

      /// <summary>
      /// Generates an IEqnStruct from an array of files by accumulating equation structs from all the files
      /// </summary>
      private static string PatchAccessors(string[] filePaths, out IEquationAccessor patchedAccessors)
      {
         string errorMessage = string.Empty;
         patchedAccessors = null;
         try
         {
            IEquationAccessor eqAccessor = null;
            // Files are merged in array order: the first that connects becomes the base accessor,
            // and each later one is patched into it. For an empty array the loop never runs, so
            // the method returns an empty message with patchedAccessors still null.
            foreach (string file in filePaths)
            {
               eqAccessor = new StorageXML.EquationLibrary();
               errorMessage = eqAccessor.Connect(file, true);
               if (!string.IsNullOrEmpty(errorMessage))
               {
                  // The calc-set fallback applies only to a single file. With several files, the
                  // first one that fails to connect as a library ends the merge.
                  if (filePaths.Length == 1)
                  {
                     eqAccessor = new StorageXML.CalcsetDefinition();
                     errorMessage = eqAccessor.Connect(file, true);
                     if (!string.IsNullOrEmpty(errorMessage))
                     {
                        return string.Format(Strings.FileIsNotELorCS, file);
                     }
                     // The fallback accessor is returned at once, without any patching.
                     patchedAccessors = eqAccessor;
                     return string.Empty;
                  }
                  // Any files merged before this one remain in patchedAccessors, but
                  // ConstructEquationStorage discards the result whenever the message is
                  // non-empty.
                  return string.Format(Strings.FileIsNotEL, file);
               }
               if (patchedAccessors == null)
               {
                  patchedAccessors = eqAccessor;
               }
               else
               {
                  patchedAccessors.Patch(eqAccessor, true);
               }
            }
         }
         catch (Exception ex)
         {
            // An exception part-way through the merge clears the partial result and returns the
            // exception message.
            patchedAccessors = null;
            errorMessage = ex.Message;
            Core.Instance.Logger.WriteStdException(errorMessage);
         }
         return errorMessage;
      }

      #endregion
   }
}
