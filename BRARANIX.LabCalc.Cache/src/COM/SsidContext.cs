/*
 * Binds a COM caller's connection string to a named instance that the Manager shares between
 * contexts. The constructor reads the instance name from the connection string, gets or creates
 * that instance, and, while holding the instance's lock, builds the core and settings if the
 * instance has none yet. Failures are stored in _error rather than thrown, so callers check
 * IsError. Debug level and chunk size are read lazily from the local ini file and cached.
 * SsidHelper adds logging extensions that accept a null context, and formatters that turn arrays
 * into short strings for traces.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    [ComVisible(false)]
    public class SsidContext
    {
        /// <summary>
        /// When no instance is bound, for example after a failed constructor or after Disconnect,
        /// messages go to the log of the Manager's unique context instead.
        /// </summary>
        public Logger log
        {
            get
            {
                if (_instance == null)
                {
                    return Manager.Instance.GetUniqueContext().log;
                }
                return InstanceData._core.Logger;
            }
        }
        /// <summary>
        /// Throws when unbound, so anything reached through it, including _core, needs a successful
        /// constructor and no Disconnect since.
        /// </summary>
        public InstanceValue InstanceData
        {
            get
            {
                if (_instance == null)
                {
                    throw new Exception("InstanceValue is not initialized.");
                }
                return _instance;
            }
        }
        /// <summary>
        /// Empty until settings exist; InitializeCore assigns them only when the instance had no
        /// core yet.
        /// </summary>
        public string SsId
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return string.Empty;
                }
                return _applicationSettings.KeySsid;
            }
        }
        public string InstanceName
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return string.Empty;
                }
                return _applicationSettings.KeyInstanceName;
            }
        }
        /// <summary>
        /// The constructor records failures here instead of throwing, so this is the caller's
        /// success check.
        /// </summary>
        public bool IsError
        {
            get
            {
                return !string.IsNullOrWhiteSpace(_error);
            }
        }
        /// <summary>
        /// Both accessors forward to the shared instance; InitializeCore uses the setter to store
        /// the core it creates on that instance.
        /// </summary>
        public Core _core
        {
            get
            {
                if (InstanceData == null)
                {
                    throw new Exception("InstanceData not initialized!");
                }
                return InstanceData._core;
            }
            set
            {
                if (InstanceData == null)
                {
                    throw new Exception("InstanceData not initialized!");
                }
                InstanceData._core = value;
            }
        }
        public ApplicationSettings _applicationSettings;
        private InstanceValue _instance;
        /// <summary>
        /// Zero or below means not read yet; the getter then reads the ini file again.
        /// </summary>
        private long _maximumChunkSize;
        public string _error = string.Empty;
        public string _connectionString = string.Empty;
        /// <summary>
        /// -1 marks the value as not read yet.
        /// </summary>
        private int _debugLevel = -1;
        /// <summary>
        /// Running totals of time per operation, all starting at zero.
        /// </summary>
        internal TimeSpan total_Connect = default(TimeSpan);
        internal TimeSpan total_CreateChildren = default(TimeSpan);

        internal TimeSpan total_Delete = default(TimeSpan);

        internal TimeSpan total_ListChildren = default(TimeSpan);

        internal TimeSpan total_SetFathers = default(TimeSpan);

        internal TimeSpan total_MoveChannel = default(TimeSpan);

        internal TimeSpan total_SetProperties = default(TimeSpan);

        internal TimeSpan total_GetProperties = default(TimeSpan);

        internal TimeSpan total_GetPropertyNames = default(TimeSpan);

        internal TimeSpan total_SetValue = default(TimeSpan);

        internal TimeSpan total_GetValue = default(TimeSpan);

        /// <summary>
        /// Keeps outside code from making a context without a connection string.
        /// </summary>
        private SsidContext()
        {
        }
        /// <summary>
        /// Reads the level once and caches it. A value that isn't an integer logs an error, writes
        /// "0" back to the ini file and returns 0 without the clamp or the info line. Any
        /// exception, including an unbound instance, gives 0. Values above 1 are clamped, so an ini
        /// value of 3 yields 1. A negative value is returned but not cached, so the next call reads
        /// the file again.
        /// </summary>
        internal int DebugLevel
        {
            get
            {
                if (_debugLevel >= 0)
                {
                    return _debugLevel;
                }
                try
                {
                    int debugLevel;
                    string value = _instance._core.ApplicationSettings.LocalIniFileAccessor.ReadKey(Constants.Uri.CacheDebugLevel);
                    if (!int.TryParse(value, out debugLevel))
                    {
                        _debugLevel = 0;
                        SsidHelper.SafeError(this, string.Format(Strings.Config_contains_an_incorrect_value_for_key_used__efault_size, value, Constants.Uri.CacheDebugLevel, _debugLevel));
                        _instance._core.ApplicationSettings.LocalIniFileAccessor.WriteKey(Constants.Uri.CacheDebugLevel, "0");
                        return _debugLevel;
                    }
                    _debugLevel = debugLevel;
                }
                catch (Exception ex)
                {
                    SsidHelper.SafeError(this, string.Format(Strings.Reading_value_for_key_caused_an_exception, Constants.Uri.CacheDebugLevel, ex.Message));
                    _debugLevel = 0;
                }
                if (_debugLevel > 1)
                {
                    _debugLevel = 1;
                }
                SsidHelper.SafeInfo(this, string.Format(Strings.Cache_DebugLevel, _debugLevel.ToString()));
                return _debugLevel;
            }
        }
        /// <summary>
        /// The ini value is in thousands of items: "250" gives 250000, and "20000" gives 20000000,
        /// which is capped to 10000000. An unparsable value falls back to 100000 and writes "100"
        /// back. A value of 0 or below is returned without being cached.
        /// </summary>
        internal long MaximumChunkSize
        {
            get
            {
                if (_maximumChunkSize > 0L)
                {
                    return _maximumChunkSize;
                }
                long result;
                string value;
                long value2;
                try
                {
                    value = _instance._core.ApplicationSettings.LocalIniFileAccessor.ReadKey(Constants.Uri.CacheChunkSize);
                    if (!long.TryParse(value, out result))
                    {
                        _maximumChunkSize = 100000L;
                        SsidHelper.SafeError(this, string.Format(Strings.Config_contains_an_incorrect_value_for_key_used__efault_size, value, Constants.Uri.CacheChunkSize, _maximumChunkSize));
                        IniFileAccessor localIniFileAccessor = _instance._core.ApplicationSettings.LocalIniFileAccessor;
                        string key = Constants.Uri.CacheChunkSize;
                        value2 = _maximumChunkSize / 1000L;
                        localIniFileAccessor.WriteKey(key, value2.ToString());
                        return _maximumChunkSize;
                    }
                    _maximumChunkSize = result * 1000L;
                    if (_maximumChunkSize > 10000000L)
                    {
                        _maximumChunkSize = 10000000L;
                    }
                }
                catch (Exception ex)
                {
                    SsidHelper.SafeError(this, string.Format(Strings.Reading_value_for_key_caused_an_exception, Constants.Uri.CacheChunkSize, ex.Message));
                    _maximumChunkSize = 100000L;
                }
                SsidHelper.SafeInfo(this, string.Format(Strings.Cache_Cache_uses_MaxChunkSizeInItems, _maximumChunkSize.ToString()));
                return _maximumChunkSize;
            }
        }

        public SsidContext(string connectionString)
        {
            try
            {
                _connectionString = connectionString;

                string instanceName = Manager.Instance.GlobalInstanceName;
                Dictionary<string, string> progPath_Params = CommandLineHelpers.BreakCommandLine(connectionString, true, true);
                if (!progPath_Params.TryGetValue("-i", out instanceName))
                {
                    instanceName = Manager.Instance.GlobalInstanceName;
                }
                // A missing or blank name leaves the context unbound, with only _error set.
                if (string.IsNullOrWhiteSpace(instanceName))
                {
                    _error = Strings.Something_wrong_Name_Instance_is_Empty;
                    return;
                }
                _instance = Manager.Instance.GetOrCreateInstance(instanceName);

                if (_instance == null)
                {
                    _error = string.Format(Strings.Could_not_get_Instance_with_name, instanceName, string.Empty);
                    return;
                }

                Trace.Write(_instance.Name + " is initialized.");
                // The lock means concurrent constructors on one instance see a consistent _core,
                // so only the first one creates the core.
                lock (_instance.Lock())
                {
                    // Flattens the parsed pairs into alternating key and value entries, the form
                    // ApplicationSettings receives.
                    List<string> argsList = new List<string>();
                    foreach (KeyValuePair<string, string> kv in progPath_Params)
                    {
                        argsList.Add(kv.Key);
                        argsList.Add(kv.Value);
                    }
                    InitializeCore(argsList.ToArray());
                    // DebugLevel is read here, after the core exists, because it reads the core's
                    // settings. The instance keeps the highest level of all contexts that
                    // connected.
                    _instance.DebugLevelOnSave = Math.Max(_instance.DebugLevelOnSave, DebugLevel);
                }
                if (DebugLevel > 1)
                {
                    SsidHelper.TraceInfo(this, "Instance data flush on disk on disconnect function call.");
                }
            }
            catch (Exception ex)
            {
                // Any failure unbinds the context, so IsError is true and InstanceData throws from
                // then on.
                _error = ex.Message;
                if (_instance != null)
                {
                    _instance = null;
                }
            }
        }
        /// <summary>
        /// The order matters: settings first, then the core built from them and stored on the
        /// instance through _core, then the instance is given this context. Later contexts for the
        /// same instance skip all three.
        /// </summary>
        private void InitializeCore(string[] args)
        {
            if (_instance._core == null)
            {
                _applicationSettings = new ApplicationSettings(args, true);
                _core = Core.StandAloneInitialize(_applicationSettings);
                _instance.InitializeInstance(this, _applicationSettings);
            }
        }
        internal void Info(string msg)
        {
            log.WriteLogMessage(LogMessageType.Information, LogLevel.Item, msg);
        }
        /// <summary>
        /// The log entry gets an "ERROR: " prefix, but the message is returned as passed in.
        /// </summary>
        internal string Error(string msg)
        {
            log.WriteLogMessage(LogMessageType.Error, LogLevel.Item, "ERROR: " + msg);
            return msg;
        }
        /// <summary>
        /// Overwrites the instance's DebugLevelOnSave with this context's level, replacing the
        /// maximum set at construction. Manager.Disconnect runs before unbinding so it still sees
        /// the instance. A second call does nothing.
        /// </summary>
        internal void Disconnect()
        {
            if (_instance != null)
            {
                _instance._core.Logger.WriteStdInfo("instance " + _instance.Name + " DebugLevelOnSave = " + DebugLevel);
                _instance.DebugLevelOnSave = DebugLevel;
                Manager.Instance.Disconnect(this);
                _instance = null;
            }
        }
    }
    internal static class SsidHelper
    {
        /// <summary>
        /// With a null context the message goes to the COM server's standard error; with a context
        /// it goes to the context's log. Either way the message is returned for reuse, for example
        /// in an exception.
        /// </summary>
        public static string SafeError(this SsidContext context, string message)
        {
            if (context == null)
            {
                ExeCOMServer.Instance.WriteStdError(message);
                return message;
            }
            context.Error(message);
            return message;
        }
        public static string SafeInfo(this SsidContext context, string message)
        {
            // Unlike SafeError, a null context drops the message.
            context?.Info(message);
            return message;
        }
        /// <summary>
        /// With a context, the message is logged only when DebugLevel is above 1. A null context
        /// always writes to standard error.
        /// </summary>
        public static string TraceError(this SsidContext context, string message)
        {
            if (context == null)
            {
                ExeCOMServer.Instance.WriteStdError(message);
                return message;
            }
            if (context.DebugLevel > 1)
            {
                context.Error(message);
            }
            return message;
        }
        public static string TraceInfo(this SsidContext context, string message)
        {
            if (context == null)
            {
                ExeCOMServer.Instance.WriteStdInfo(message);
                return message;
            }
            if (context.DebugLevel > 1)
            {
                context.Info(message);
            }
            return message;
        }
        /// <summary>
        /// A non-array is shown as "= {value}". Arrays show their length and at most the first 15
        /// elements, and the closing " ...}" is added even when nothing was cut: new[] {1, 2} gives
        /// "Array[2] {1; 2 ...}". A null element or a multidimensional array throws inside the
        /// loop, and the catch turns that into "Error[?] {message}".
        /// </summary>
        public static string PutArray(this object values)
        {
            try
            {
                if (values == null)
                {
                    return " NULL";
                }
                if (!(values is Array))
                {
                    return "= {" + values.ToString() + "}";
                }
                Array array = values as Array;
                if (array == null)
                {
                    return "size[0] {}";
                }
                StringBuilder stringBuilder = new StringBuilder(string.Format("Array[{0}] {{", array.Length));
                int num = array.Length;
                if (num > 15)
                {
                    num = 15;
                }
                for (int i = 0; i < num; i++)
                {
                    if (i != 0)
                    {
                        stringBuilder.Append("; ");
                    }
                    stringBuilder.Append(array.GetValue(i).ToString());
                }
                stringBuilder.Append(" ...}");
                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                return "Error[?] {" + ex.Message + "}";
            }
        }

        /// <summary>
        /// A null vector gives "NULL" without the leading space of the object overload. Otherwise
        /// its Data goes to the object overload.
        /// </summary>
        public static string PutArray(this VectorValue vector)
        {
            try
            {
                if (vector == null)
                {
                    return "NULL";
                }
                return PutArray(vector.Data);
            }
            catch (Exception ex)
            {
                return "==> Error[?] {" + ex.Message + "}";
            }
        }
    }
}
