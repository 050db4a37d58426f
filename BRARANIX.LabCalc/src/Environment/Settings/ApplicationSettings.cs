/*
 * Builds one instance's configuration at startup from three sources: the parsed command line, a
 * shared environment ini file and a local ini file named after the running executable. The
 * constructor settles the instance name first, because every config path depends on it. It then
 * reads both ini files and, when asked, merges values so that command-line arguments beat mapped
 * "Settings" entries from the local file, which in turn beat the stored or default required
 * options. KeyL, KeySsid and KeyInstanceName read that merged set, and Parameter splits the
 * section-and-key URIs used as its keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRARANIX.LabCalc.Environment.Utilities.Ini;
using System.Linq;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using LabCalcException = BRARANIX.LabCalc.Environment.Utilities.LabCalcException;
using Strings = BRARANIX.LabCalc.Environment.Localizaton.Strings;

namespace BRARANIX.LabCalc.Environment.Settings
{
    class NamespaceDoc
    {

    }
    public static class SettingsExtensions
    {
        /// <summary>
        /// The ID is the local time to the millisecond plus a fixed suffix. FFF drops trailing zero
        /// digits, so 14:05:09.120 ends in "140509.12LabCalc" and the length varies. Two calls in
        /// the same millisecond return the same ID.
        /// </summary>
        public static string GenerateSessionID()
        {
            return string.Format("{0:yyyyMMddHHmmss.FFF}", DateTime.Now) + "LabCalc";
        }
    }
    public class ApplicationSettings
    {
         /// <summary>
        ///     Parameters  which were passed with command line.
        ///     <para>Format: '-parametername=parametervalue'</para>
        /// </summary>
        public IDictionary<string, string> CommandLineArguments { get; protected set; }

        
        public IDictionary<string, string> SharedOptions { get; protected set; }
        /// <summary>
        ///     Parameters which were read from local ini file.
        /// </summary>
        public IniFileAccessor LocalIniFileAccessor { get; set; }

        #region private properties
        private IniFileAccessor _sharedIniFileAccessor { get; set; }
        private string _instanceName { get; set; }
        #endregion
        #region public getters
        /// <summary>
        /// Each of the three getters returns an empty string instead of throwing when its key is
        /// absent from the current option set.
        /// </summary>
        public string KeyL
        {
            get
            {
                 if (!_requiredOptionsForCoreInit.ContainsKey(Constants.Uri.KeyL))
                     return string.Empty;

                 return _requiredOptionsForCoreInit[Constants.Uri.KeyL];
               
            }
        }
        public string KeySsid
        {
            get
            {
                if (!_requiredOptionsForCoreInit.ContainsKey(Constants.Uri.KeySsid))
                    return string.Empty;

                return _requiredOptionsForCoreInit[Constants.Uri.KeySsid];
            }
        }
        public string KeyInstanceName
        {
            get
            {
                if (!_requiredOptionsForCoreInit.ContainsKey(Constants.Uri.KeyI))
                    return string.Empty;

                return _requiredOptionsForCoreInit[Constants.Uri.KeyI];
            }
        }
        #endregion
        /// <summary>
        /// Set before the constructor body runs, to a copy of the defaults. When
        /// writeRequiredOptionsForCoreInit is false, this copy is what the getters read.
        /// </summary>
        private IDictionary<string, string> _requiredOptionsForCoreInit = new Dictionary<string, string>(Constants.RequiredOptionsForCoreInit);
        #region Constructor
        public ApplicationSettings(string[] args, bool writeRequiredOptionsForCoreInit = true)
        {
            try
            {
                // Set before anything can throw, so the wrapped error below always names an
                // instance. A missing or blank "-i" keeps this value.
                _instanceName = "NoInstance";
                CommandLineArguments = CommandLineHelpers.BreakCommandLine(args, true);
                if (CommandLineArguments.ContainsKey("-i") && !string.IsNullOrWhiteSpace(CommandLineArguments["-i"]))
                    _instanceName = CommandLineArguments["-i"];

                Deployment.GetPathToConfiguratonEnvironmentFolder(_instanceName);
                // The shared file name is fixed and sits in the instance's environment folder, so
                // it does not depend on which executable is running.
                string pathToShared = Path.Combine(Deployment.GetPathToConfiguratonEnvironmentFolder(_instanceName),String.Format("{0}Config.ini", "BRARANIX.LabCalc.Environment"));
              _sharedIniFileAccessor  = new IniFileAccessor(pathToShared);
              SharedOptions = _sharedIniFileAccessor.ReadRestoreSettingFile(Constants.EnvironmentSettings);
              
              Deployment.CreateConfigurationSubfoldersAndFiles(_instanceName);
              Deployment.CreateTraceSubfolders(_instanceName);
              string pathToLocal = Path.Combine(Deployment.GetPathToConfiguratonApplicationFolder(_instanceName), String.Format("{0}Config.ini", Deployment.ExeAssemblyName));

              LocalIniFileAccessor = new IniFileAccessor(pathToLocal, new Dictionary<string, string> { { Constants.Uri.KeySsid, string.Empty } });
              if (writeRequiredOptionsForCoreInit)
              {
                  var settingsToMap = new List<KeyValuePair<string, string>>();
                  // Keys of the local "Settings" section that appear in
                  // Constants.StandartKeysByName are renamed to their mapped names, which are then
                  // compared with command-line keys. Other keys are dropped, and a missing section
                  // leaves the list empty.
                  var localsettingsSection = LocalIniFileAccessor.FileSettings.GetSectionKeyValuesAsList("Settings");
                  if (localsettingsSection != null)
                      foreach (var setting in localsettingsSection)
                      {
                          if (Constants.StandartKeysByName.Keys.Contains(setting.Key))
                              settingsToMap.Add(new KeyValuePair<string, string>(Constants.StandartKeysByName[setting.Key], setting.Value));
                      }
                  // Stored values for the required options are read first. Each is then replaced
                  // by a matching command-line argument or by its "*Auto" mapping.
                  var localOptions = LocalIniFileAccessor.ReadRestoreSettingFile(_requiredOptionsForCoreInit);
                  _requiredOptionsForCoreInit = UpdateValuesFromCommandLineParameters(localOptions);
                   // The command line wins: "-udb=x" given on the command line and "-udb"="y"
                   // mapped from Settings gives "x". ToDictionary throws on a duplicate key, such
                   // as two Settings keys mapped to one name.
                   var mergedSettings = CommandLineArguments.Concat(settingsToMap.Where(ls=>!CommandLineArguments.ContainsKey(ls.Key))).ToDictionary(x => x.Key, x => x.Value); 
                  _requiredOptionsForCoreInit = mergedSettings.Concat(_requiredOptionsForCoreInit.Where(ro => !mergedSettings.ContainsKey(ro.Key))).ToDictionary(x => x.Key, x => x.Value);
                  //патч на установку выбранного user.db, если пользователь переопределил этот параметр
                  foreach (var option in CommandLineArguments.Concat(settingsToMap.Where(ls => string.Equals(ls.Key, "-udb") && !CommandLineArguments.ContainsKey(ls.Key))).ToDictionary(x => x.Key, x => x.Value))
                      CommandLineArguments[option.Key] = option.Value;
              }
               

            }
             catch (LabCalcException ex)
            {
                // Passed on unwrapped, since it already carries its own message and exit code.
                throw ex;
            }
            catch (Exception ex1)
            {
                
                // Any other failure, such as a malformed option URI or a duplicate key, becomes a
                // LabCalcException with the instance name, all nested messages and the
                // CannotInitializeConfigForInstance exit code.
                throw new LabCalcException(
                    string.Format(Strings.UnableInitializeSettingsForInstance_, _instanceName, ex1.GetAllMessages()), ConsoleExitCode.CannotInitializeConfigForInstance);
            }

        }

        /// <summary>
        /// Builds a new dictionary with the same keys and leaves the input unchanged. Only the name
        /// part of each URI key is matched against command-line keys, so "A\-n" and "B\-n" both
        /// take the value of "-n". A key that is not a two-part URI makes Parameter throw. Requires
        /// CommandLineArguments to be set.
        /// </summary>
        public IDictionary<string, string> UpdateValuesFromCommandLineParameters(IDictionary<string, string> dictonatyParams)
        {
            var newDictioanry = new Dictionary<string, string>();
            foreach (var kvPair in dictonatyParams)
            {
                var parameter = new Parameter(kvPair.Key);
                if (CommandLineArguments.ContainsKey(parameter.Name))
                {
                    string value = CommandLineArguments[parameter.Name];
                    newDictioanry.Add(kvPair.Key, value);
                }
                else
                {
                    if (kvPair.Value.Equals("*Auto", StringComparison.OrdinalIgnoreCase) && Constants.MappingAutoValue.ContainsKey(kvPair.Key))
                        newDictioanry.Add(kvPair.Key, Constants.MappingAutoValue[kvPair.Key]);
                    else
                        newDictioanry.Add(kvPair.Key, kvPair.Value);

                }
            }

            return newDictioanry;
        }

        #endregion


    }
    #region structs
    /// <summary>
    /// The URI constructor splits on "\" or "/" and drops empty parts, so "/Core/Port/" gives
    /// Section "Core" and Name "Port". Input such as "a/b/c" or "Core" throws ArgumentException.
    /// </summary>
    public struct Parameter
    {
        /// <summary>
        /// The name of the parameter
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// key to access to the parameter in the configuration file
        /// </summary>
        public string Section { get; private set; }

        public Parameter(string section, string name)
        {
            this.Name = name;
            this.Section = section;
            if (string.IsNullOrWhiteSpace(this.Name) || string.IsNullOrWhiteSpace(this.Section))
                throw new ArgumentNullException("The name of the option or name of the section cannot be null");
        }
        public Parameter(string parameterUri)
        {
            if (string.IsNullOrWhiteSpace(parameterUri))
                throw new ArgumentNullException(parameterUri);
            var strings = parameterUri.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (strings.Count() != 2)
                throw new ArgumentException("Wrong Uri: " + parameterUri + ", The uri should consist of two parts of the section name and the key name");
            this.Section = strings[0];
            this.Name = strings[1];
            if (string.IsNullOrWhiteSpace(this.Name) || string.IsNullOrWhiteSpace(this.Section))
                throw new ArgumentNullException("The name of the option or name of the section cannot be null, uri=" + parameterUri);

        }
        /// <summary>
        /// Always joins with a backslash, so a URI parsed from "Core/Port" prints as "Core\Port".
        /// </summary>
        public override string ToString()
        {
            return string.Format(@"{0}\{1}", Section, Name);
        }
    }
    #endregion

  }
