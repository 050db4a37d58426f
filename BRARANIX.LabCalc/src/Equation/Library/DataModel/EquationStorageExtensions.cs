/*
 * Decides which DLL names an equation storage imports, from the ImportNames entries in the
 * Settings section of the local ini settings. With no entry, the native math DLL is used and
 * written back as the default. A single entry with value "0" limits imports to that DLL. Otherwise
 * the key's semicolon-separated list is used. Any failure falls back to the native math DLL and
 * returns an error text.
 */
namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Environment.Localizaton;
    using Environment.Settings;

    public static class EquationStorageExtensions
    {
        public static string ReadInstanceImportDirectives(this EquationStorage storage,
            out List<string> importDirectives)
        {
            // The comparer is case-insensitive, so "A.dll" and "a.DLL" count as one name.
            var dllNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string iniFileErr = string.Empty;
            try
            {
                var imports = storage?.Core?.ApplicationSettings?.LocalIniFileAccessor?.FileSettings
                    .GetSectionKeyValuesAsList(Constants.Sections.Settings)
                    ?.Where(pair => string.Equals(pair.Key, Constants.Uri.ImportNames, StringComparison.OrdinalIgnoreCase))
                    ?.ToList();

                if (imports == null)
                {
                    imports = new List<KeyValuePair<string, string>>();
                }
                
                if (imports.Count == 0)
                {
                    dllNames.Add("BRARANIX.LabCalc.Equation.Math.Native.dll");
                    // Writing the default means later calls find one entry and take the list
                    // branch.
                    storage?.Core?.ApplicationSettings?.LocalIniFileAccessor?.FileSettings.WriteKey(
                        Constants.Sections.Settings, Constants.Uri.ImportNames,
                        "BRARANIX.LabCalc.Equation.Math.Native.dll");
                }
                else if (imports.Count == 1 && string.Equals(imports[0].Value, "0", StringComparison.OrdinalIgnoreCase))
                {
                    //no import of other then math native DLLs.
                    dllNames.Add("BRARANIX.LabCalc.Equation.Math.Native.dll");
                }
                else
                {
                    // Empty pieces are dropped; for example, "X.dll;;y.DLL;x.dll" gives X.dll and
                    // y.DLL. The native DLL is not added automatically in this branch.
                    storage?.Core?.ApplicationSettings?.LocalIniFileAccessor
                        ?.ReadKey(Constants.Uri.ImportNames)
                        ?.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries)
                        ?.ToList()
                        ?.ForEach(v =>
                        {
                            if (!v.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                            {
                                // One name without a ".dll" ending fails the whole list, and the
                                // catch then falls back to the native DLL only.
                                throw new Exception(string.Format(
                                    Strings.EquationStorageImportDirectivesInvalid,
                                    storage.Core.ApplicationSettings.KeyInstanceName));
                            }

                            if (!dllNames.Contains(v))
                            {
                                dllNames.Add(v);
                            }
                        });
                }
            }
            catch (Exception e)
            {
                var instanceKey = storage.Core.ApplicationSettings.KeyInstanceName == null
                    ? string.Empty
                    : storage.Core.ApplicationSettings.KeyInstanceName;
                iniFileErr = string.Format(Strings.EquationStorageImportDirectivesExeption,
                    instanceKey, e.ToString());
                // Names collected before the failure are discarded.
                dllNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {"BRARANIX.LabCalc.Equation.Math.Native.dll"};
            }

            importDirectives = dllNames.ToList();
            // An empty string means no error.
            return iniFileErr;
        }
    }
}
