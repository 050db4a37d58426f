/*
 * Runs one named task by launching separate executables in a fixed order and reporting progress to
 * a text writer and the logger. The tasks are a calculation test, a recalculation, a cache
 * cleanup, a calculation-set build, an import alone and an export alone. ExecuteCommand parses the
 * task id, may start a tracker server, resolves path-like arguments through the Resolve helpers,
 * writes the resolved values back into the caller's dictionary, prints the settings and hands over
 * to one sequence method. Each sequence reuses or starts the cache. StartProcess then builds a
 * command line from the key list that CommandLineArgs holds for that executable, and
 * ExecuteProcess waits for it. The fields outStream, LocalCore, canToken and exitSignal are set on
 * each ExecuteCommand call and read by the helpers, so the helpers depend on that call having run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using BRARANIX.LabCalc.Environment.Utilities;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Threading;
using Constants = BRARANIX.LabCalc.Environment.Settings.Constants;

namespace BRARANIX.LabCalc.Environment.Communication.Executor
{

    // =============================================================================
    /// <summary>
    /// Provides all methods for executing tasks combining single tasks like the Import and using several processes.
    /// Pay attention that this implementation is used where the importer does the slicing!
    /// </summary>
    // -----------------------------------------------------------------------------
    public class Executor
    {
        #region Fields ************************************************************

        #region default parameters declarations

        /// <summary>
        /// Destination of every progress line written by this class; ExecuteCommand sets it to the
        /// redirect writer or to the console, and it stays null until then.
        /// </summary>
        private TextWriter outStream;
        /// <summary>
        /// Logger and settings source for the instance methods; the static helpers log through
        /// Core.Instance instead, so they use the singleton even when the caller passed another
        /// core.
        /// </summary>
        private Core LocalCore;

        /// <summary>
        /// Display labels used in the "finished successfully" lines and in ExecuteProcess failure
        /// messages; the executable names actually started come from GetImporterName,
        /// GetExporterName and Constants.Uri.
        /// </summary>
        private const string ImporterName = "Importer";
        private const string ExporterName = "Exporter";
        private const string CalculationName = "Calculation";

        /// <summary>
        /// {0} is a step label and {1} is seconds as a double, computed as milliseconds divided by
        /// 1000.0, so a step of 2500 ms prints as 2.5 seconds.
        /// </summary>
        private const string ProcFinishedSuccessfully = "    {0} finished successfully within {1} seconds";
        /// <summary>
        /// Same seconds format as above, with {0} the sequence name such as "CalcTest", measured
        /// from the start of the sequence method rather than from the start of ExecuteCommand.
        /// </summary>
        private const string SequenceFinishedSuccessfully = "Sequence '{0}' finished successfully within {1} seconds";

        #endregion // default parameters declarations

        /// <summary>
        /// Set by the console control callback and by a cancelled token, and read in the wait loop;
        /// volatile so the polling thread sees a write made on the thread the console delivers the
        /// signal on.
        /// </summary>
        private volatile bool exitSignal;
        /// <summary>
        /// Holds the delegate passed to native code in a field so it stays reachable while
        /// registered; a delegate reachable only from unmanaged code could be collected and the
        /// callback would fail.
        /// </summary>
        private EventHandler _handler;

        /// <summary>
        /// Defaults to a token that never cancels; replaced on each ExecuteCommand call and polled
        /// about once per second while a child process runs.
        /// </summary>
        private CancellationToken canToken = CancellationToken.None;

        /// <summary>
        /// Tasks for which a tracker server is started when the log level is above zero;
        /// CleanUpTest and BuildCS are not listed, so they never start one.
        /// </summary>
        private readonly IList<TaskName> tasksTracker = new ReadOnlyCollection<TaskName>(new List<TaskName> { TaskName.ImportOnly, TaskName.ExportOnly, TaskName.CalcTest, TaskName.ReCalc });

        /// <summary>
        /// Per-executable ordered key lists: StartProcess passes only these keys, in this order, to
        /// the child. A listed key missing from the arguments aborts the start with
        /// AssemblyCommandLineError, unless it is one of the four keys StartProcess treats as
        /// optional. An executable without an entry here cannot be started, and keys the caller
        /// supplies beyond a list are dropped for that child.
        /// </summary>
        private IDictionary<string, string[]> CommandLineArgs = new Dictionary<string, string[]>
        {
            {
                Constants.Uri.CacheName, 
                new string[] 
                {
                    Constants.Uri.KeyI,      
                    Constants.Uri.KeySsid,
                    Constants.Uri.KeyTdb,
                    Constants.Uri.KeyL,
                    Constants.Uri.KeyP,
                    Constants.Uri.KeyN,
                    Constants.Uri.CleanDB,
                    Constants.Uri.KeyUdb
                }
            },
            {
                Constants.Uri.CalculationTrackerServer,
                new string[]
                {
                    Constants.Uri.KeyL,
                    Constants.Uri.CalculationTrackerPortKey,  
                    Constants.Uri.CalculationTrackerSilentKey
                }
            },{
                Constants.Uri.AssemblyCompiler,      
                new string[]
                {               
                    Constants.Uri.KeyI,                
                    Constants.Uri.KeySsid,
                    Constants.Uri.KeyS,
                    Constants.Uri.KeyT,
                    Constants.Uri.KeyP,
                    Constants.Uri.KeyL,
                    Constants.Uri.KeyN
                }
            },
            {
                Constants.Uri.ImporterITest, 
                new string[]{
                    Constants.Uri.KeyI,      
                    Constants.Uri.KeySsid,
                    Constants.Uri.KeyS,
                    Constants.Uri.KeyTdb,
                    Constants.Uri.KeyUdb,
                    Constants.Uri.KeyL,
                    Constants.Uri.KeyN,
                    Constants.Uri.KeyM,
                    Constants.Uri.KeyEncoding,
                    Constants.Uri.KeySlice
                }
            },
            {
                Constants.Uri.ImporterASCII, 
                new string[]{
                    Constants.Uri.KeyI,      
                    Constants.Uri.KeySsid,
                    Constants.Uri.KeyS,
                    Constants.Uri.KeyTdb,
                    Constants.Uri.KeyUdb,
                    Constants.Uri.KeyL,
                    Constants.Uri.KeyN,
                    Constants.Uri.KeyM,
                    Constants.Uri.KeySlice
                }
            },
            {
                Constants.Uri.ApplicationCalculator, 
                new string[]{
                    Constants.Uri.KeyI,      
                    Constants.Uri.KeySsid,
                    Constants.Uri.KeyTdb,
                    Constants.Uri.KeyUdb,
                    Constants.Uri.KeyCS,
                    Constants.Uri.KeyL,
                    Constants.Uri.KeyN
                }
            },
            {
                Constants.Uri.ExporterITest, 
                new string[]{
                    Constants.Uri.KeyI,      
                    Constants.Uri.KeySsid,
                    Constants.Uri.KeyT,
                    Constants.Uri.KeyTdb,
                    Constants.Uri.KeyUdb,
                    Constants.Uri.KeyCS,
                    Constants.Uri.KeyL,
                    Constants.Uri.KeyN,
                    Constants.Uri.KeyM,
                    Constants.Uri.KeyAllCh,
                    Constants.Uri.KeyEncoding,
                    Constants.Uri.KeySlice
                }
            },
            {
                Constants.Uri.ExporterASCII, 
                new string[]{
                    Constants.Uri.KeyI,      
                    Constants.Uri.KeySsid,
                    Constants.Uri.KeyT,
                    Constants.Uri.KeyTdb,
                    Constants.Uri.KeyUdb,
                    Constants.Uri.KeyCS,
                    Constants.Uri.KeyL,
                    Constants.Uri.KeyN,
                    Constants.Uri.KeyM,
                    Constants.Uri.KeyAllCh,
                    Constants.Uri.KeySlice
                }
            }
        };

        /// <summary>
        /// Console control signals delivered when the user closes the console.
        /// </summary>
        private enum CtrlType
        {
            /// <summary>
            /// The values follow the event codes the console passes to a registered control
            /// handler; Handler reacts the same way to each of them.
            /// </summary>
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }
        /// <summary>
        /// Signature the native console expects for a control handler: it receives the event code
        /// and returns true when the event is handled.
        /// </summary>
        private delegate bool EventHandler(CtrlType sig);

        /// <summary>
        /// override the api function in Kernel32.dll to set the handler
        /// </summary>
        [DllImport("Kernel32", SetLastError = false)]
        private static extern bool SetConsoleCtrlHandler(EventHandler handler, bool add);

        /// <summary>
        /// Enum that wraps tasks names to enum values.
        /// </summary>
        private enum TaskName
        {
            /// <summary>
            /// GetTaskName parses the task id against these names ignoring case; numeric strings
            /// also parse, so "3" gives BuildCS, while "7" is not a defined value and gives None.
            /// </summary>
            CalcTest = 0,
            ReCalc = 1,
            CleanUpTest = 2,
            BuildCS = 3,
            ImportOnly = 4,
            ExportOnly = 5,
            /// <summary>
            /// OUTPUT ONLY. It is used to have an error code returned by the code.
            /// </summary>
            None = 101
        }
        #endregion // Fields *******************************************************

        #region Methods **********************************************************

        #region constructors & Destructor -------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="Executor"/> class.
        /// </summary>
        // ...........................................................................
        public Executor()
        {            
        }

        #endregion // constructors & Destructor

        #region public ---------------------------------------------------------

        // ---------------------------------------------------------------------------
        /// <summary>
        /// Executes the task name call.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        /// <returns>The console exit code of the executed task.</returns>
        // ---------------------------------------------------------------------------
        public ConsoleExitCode ExecuteCommand(IDictionary<string, string> arguments, string valueTid, Core core, CancellationToken cancellation, TextWriter redirect)
        {
            // Stored first so that the wait loop for every child started during this call polls
            // the caller's token.
            canToken = cancellation;
            ConsoleExitCode cec = ConsoleExitCode.AssemblyExecutedSuccessfully;

            // A null redirect falls back to the process console, so progress text always has a
            // writer.
            outStream = (redirect == null) ? System.Console.Out : redirect;
            // A null core falls back to the singleton, which the static helpers use in every case.
            LocalCore = (core != null) ? core : Core.Instance;

            try
            {
                // An unknown task returns at once, before any process is launched and before the
                // argument dictionary is changed.
                TaskName taskTid = GetTaskName(valueTid);
                if (taskTid == TaskName.None)
                {
                    string noTask = string.Format(Localizaton.Strings.ExecutorTaskNotRecognized_, valueTid);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, noTask);
                    outStream.WriteLine(noTask);

                    return ConsoleExitCode.ExecutorTaskNotFound;
                }

                // The tracker runs only when a log level key exists, parses above zero and the
                // task is listed in tasksTracker. A non-numeric level makes Convert.ToInt32 throw,
                // and the outer catch then returns GenericErrorReturnedByExecutor. For example "2"
                // with ImportOnly starts the tracker, while "0" or any level with CleanUpTest does
                // not.
                if (arguments.ContainsKey(Constants.Uri.KeyL) && Convert.ToInt32(arguments[Constants.Uri.KeyL]) > 0 && tasksTracker.Contains(taskTid))
                {
                    // A tracker failure is only printed and logged; the task still runs, and the
                    // switch below replaces cec with the sequence result, so the tracker code does
                    // not reach the caller.
                    cec = StartCalculationTrackerServer(arguments, out Process calcTrackerServerProcess);
                    if (cec != ConsoleExitCode.AssemblyExecutedSuccessfully)
                    {
                        string message = string.Format(Localizaton.Strings.Executor_TrackerServerFailed, (int)cec);
                        outStream.WriteLine(message);
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                    }
                }

                // For BuildCS an explicitly empty name becomes the auto value, so
                // ResolveCompilerAutoValueKeyN later derives the name from the source file instead
                // of failing on an empty string.
                if (taskTid == TaskName.BuildCS && arguments.ContainsKey(Constants.Uri.KeyN) && arguments[Constants.Uri.KeyN] == string.Empty)
                {
                    arguments[Constants.Uri.KeyN] = Constants.FrameworkProperties.AutoValueKeyXml;
                }

                // Builds "switch value " pairs for the start log, using the switch text that
                // Settings.Parameter gives for each key, in the dictionary's enumeration order.
                StringBuilder callStringBuilder = new StringBuilder();
                foreach (KeyValuePair<string, string> pair in arguments)
                {
                    LabCalc.Environment.Settings.Parameter rule = new Settings.Parameter(pair.Key);
                    callStringBuilder.Append(string.Format("{0} {1} ", rule.Name, pair.Value));
                }
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug,
                    string.Format(Localizaton.Strings.ExecutorTaskStarted, @"BRARANIX.LabCalc.Executor", taskTid, callStringBuilder.ToString()));

                // Measures the whole dispatch including all child processes; the elapsed time is
                // logged as a profiling message after the post-processing of the file list.
                Stopwatch timer = Stopwatch.StartNew();

                // Registered before any child starts, so a console signal arriving while a child
                // runs sets exitSignal and the wait loop then hands the child to
                // TerminateOnSignal.
                SetConsoleCtrlHandler();

                // These indexers throw KeyNotFoundException when a key is absent, which the outer
                // catch turns into a generic error. Every task therefore needs the keys read here
                // and below, such as P, MI, MO, M, I, CS and Slice, even when it does not use
                // them. A value other than "0" or "1" only prints as "Unknown".
                string mode = arguments[Constants.Uri.KeyP];
                string sessionMode = (mode == "0") ? "Volatile" : (mode == "1") ? "Persistent" : "Unknown";

                // Display value for the map input: MI is preferred, then M, then the word "none".
                // For example an empty MI with M set to "map.xml" prints map.xml;
                // GetArgsModifiedCopy does the actual substitution for the child.
                string mapInputFile = arguments[Constants.Uri.KeyMI];
                if (string.IsNullOrEmpty(mapInputFile))
                {
                    mapInputFile = arguments[Constants.Uri.KeyM];
                    if (string.IsNullOrEmpty(mapInputFile))
                    {
                        mapInputFile = "none";
                    }
                }

                // Same fallback as the map input but starting from MO; the exporter receives this
                // file as M through GetArgsModifiedCopy.
                string mapOutputFile = arguments[Constants.Uri.KeyMO];
                if (string.IsNullOrEmpty(mapOutputFile))
                {
                    mapOutputFile = arguments[Constants.Uri.KeyM];
                    if (string.IsNullOrEmpty(mapOutputFile))
                    {
                        mapOutputFile = "none";
                    }
                }

                // Only the presence of the key matters, so an AllCh entry with an empty value
                // still prints "yes".
                string allChannels = (arguments.ContainsKey(Constants.Uri.KeyAllCh)) ? "yes" : "no";

                string resultCS;
                // The calculation-set library is resolved for every task before dispatch. On
                // success the full path replaces the argument so children receive it. On failure
                // resultCS holds a message used only in the printout, and the argument keeps its
                // original value.
                if (ResolveShortPathKeyCS(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyCS], out resultCS))
                {
                    arguments[Constants.Uri.KeyCS] = resultCS;
                }
                else
                {
                    resultCS = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.CSFile, arguments[Constants.Uri.KeyCS]);
                }

                // Only usefull for Executor in general, could be seen as a right but with impacts.
                string slice = string.IsNullOrWhiteSpace(arguments[Constants.Uri.KeySlice]) ? "Not used" : arguments[Constants.Uri.KeySlice];

                // Magic here <instance>\Staging\<SID>_filelist.txt
                string oldFilePath = Deployment.GetDataFileListPath(arguments[Constants.Uri.KeyI]);
                // A file list left over from an earlier run is removed before the task, so the
                // file moved after the task is one written during this run; a failed delete is
                // only logged and the task continues.
                if (File.Exists(oldFilePath))
                {
                    try
                    {
                        File.Delete(oldFilePath);
                    }
                    catch (Exception ex)
                    {
                        string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);
                    }
                }

                // Common header; each case below prints its own settings block with the values it
                // resolved.
                outStream.WriteLine("");
                outStream.WriteLine("***************************************************************************");
                outStream.WriteLine("Current runtime settings:");

                #region HANDLE TASK

                // Each case resolves the path keys it needs, writes the resolved values back into
                // arguments, prints its settings and runs its sequence. A resolution failure does
                // not stop the task: the sequence runs with the original value while the printout
                // shows the failure message.
                switch (taskTid)
                {
                    case TaskName.CalcTest:
                        string resultS;
                        // The calculation test takes its source with the importer rules, so a
                        // short name is placed under the instance's import folder.
                        if (ResolveImporterShortPathKeyS(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyS], out resultS))
                        {
                            arguments[Constants.Uri.KeyS] = resultS;
                        }
                        else
                        {
                            resultS = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.SourceLocation, arguments[Constants.Uri.KeyS]);
                        }

                        // The test name is resolved from the source result, which is the resolved
                        // path or, if resolution failed, the message text set just above.
                        string resultN = null;
                        if (Deployment.ResolveUtilitiesAutoValueKeyN(arguments[Constants.Uri.KeyN], resultS, out resultN))
                        {
                            arguments[Constants.Uri.KeyN] = resultN;
                        }
                        else
                        {
                            resultN = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.TestName, arguments[Constants.Uri.KeyN]);
                        }

                        string resultT;
                        // The target is resolved in two stages: the short-path rules first, and
                        // the auto-value rules in Deployment only when the first stage succeeded.
                        // The auto value passes the first stage unchanged so the second stage can
                        // replace it.
                        if (ResolveExporterShortPathKeyT(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyN], arguments[Constants.Uri.KeyT], out resultT))
                        {
                            arguments[Constants.Uri.KeyT] = resultT;
                            if (Deployment.ResolveExporterAutoValueKeyT(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyCS], arguments[Constants.Uri.KeyN], arguments[Constants.Uri.KeyT], out resultT))
                            {
                                arguments[Constants.Uri.KeyT] = resultT;
                            }
                            else
                            {
                                resultT = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                            }
                        }
                        else
                        {
                            resultT = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                        }

                        // With a slice set, the target becomes the resolved source location so the
                        // exporter works on the importer's folder; this overrides both target
                        // resolutions above, and the printed target follows it.
                        if (!string.IsNullOrWhiteSpace(arguments[Constants.Uri.KeySlice]))
                        {
                            arguments[Constants.Uri.KeyT] = resultS; // Importer location for debug in exporter.
                            resultT = resultS;
                        }
                        // Applay after Slice changed it or not.

                        string resultEncoding, resolvedEncodingValue;
                        // The encoding is resolved only for display; the argument keeps the name
                        // the caller gave, so "utf-8" is passed on as "utf-8" but printed as its
                        // encoding name "Unicode (UTF-8)".
                        if (!ResolveEncodingValueFromParam(arguments[Constants.Uri.KeyEncoding], out resolvedEncodingValue))
                        {
                            resultEncoding = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.EncodingMode, arguments[Constants.Uri.KeyEncoding]);
                        }
                        else
                        {
                            resultEncoding = resolvedEncodingValue;
                        }

                        // KeyTid must be present in arguments as well, since it is read by indexer
                        // here.
                        outStream.WriteLine("    Running sequence: " + arguments[Constants.Uri.KeyTid]);
                        outStream.WriteLine("    Instance name   : " + arguments[Constants.Uri.KeyI]);
                        outStream.WriteLine("    SessionID       : " + arguments[Constants.Uri.KeySsid]);
                        outStream.WriteLine("    TestDataBase    : " + arguments[Constants.Uri.KeyTdb]);
                        outStream.WriteLine("    UnitDataBase    : " + arguments[Constants.Uri.KeyUdb]);
                        outStream.WriteLine("    SourceLocation  : " + resultS);
                        outStream.WriteLine("    TestName        : " + resultN);
                        outStream.WriteLine("    CalSetLocation  : " + resultCS);
                        outStream.WriteLine("    AllChannels     : " + allChannels);
                        outStream.WriteLine("    TargetLocation  : " + resultT);
                        outStream.WriteLine("    MapInputFile    : " + mapInputFile);
                        outStream.WriteLine("    MapOutputFile   : " + mapOutputFile);
                        outStream.WriteLine("    Persistence     : " + sessionMode);
                        outStream.WriteLine("    LogLevel        : " + arguments[Constants.Uri.KeyL]);
                        outStream.WriteLine("    DefaultEncoding : " + resultEncoding);
                        outStream.WriteLine("    Slice           : " + slice);

                        // The sequence receives the same dictionary, now holding the resolved S,
                        // N, T and CS values.
                        cec = ExecuteCalcTest(arguments);
                        break;
                    // A recalculation runs no importer, so no source is resolved and the encoding
                    // is printed as given rather than by name.
                    case TaskName.ReCalc:
                        string resultT1;
                        // Same two-stage target resolution as the calculation test, but there is
                        // no slice override here, so the exporter writes to the resolved results
                        // location.
                        if (ResolveExporterShortPathKeyT(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyN], arguments[Constants.Uri.KeyT], out resultT1))
                        {
                            arguments[Constants.Uri.KeyT] = resultT1;
                            if (Deployment.ResolveExporterAutoValueKeyT(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyCS], arguments[Constants.Uri.KeyN], arguments[Constants.Uri.KeyT], out resultT1))
                            {
                                arguments[Constants.Uri.KeyT] = resultT1;
                            }
                            else
                            {
                                resultT1 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                            }
                        }
                        else
                        {
                            resultT1 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                        }

                        outStream.WriteLine("    Running sequence: " + arguments[Constants.Uri.KeyTid]);
                        outStream.WriteLine("    Instance name   : " + arguments[Constants.Uri.KeyI]);
                        outStream.WriteLine("    SessionID       : " + arguments[Constants.Uri.KeySsid]);
                        outStream.WriteLine("    TestDataBase    : " + arguments[Constants.Uri.KeyTdb]);
                        outStream.WriteLine("    UnitDataBase    : " + arguments[Constants.Uri.KeyUdb]);
                        outStream.WriteLine("    TestName        : " + arguments[Constants.Uri.KeyN]);
                        outStream.WriteLine("    CalcSetLocation : " + resultCS);
                        outStream.WriteLine("    AllChannels     : " + allChannels);
                        outStream.WriteLine("    TargetLocation  : " + resultT1);
                        outStream.WriteLine("    MapOutputFile   : " + mapOutputFile);
                        outStream.WriteLine("    Persistence     : " + sessionMode);
                        outStream.WriteLine("    LogLevel        : " + arguments[Constants.Uri.KeyL]);
                        outStream.WriteLine("    DefaultEncoding : " + arguments[Constants.Uri.KeyEncoding]);
                        outStream.WriteLine("    Slice           : " + slice);

                        cec = ExecuteReCalc(arguments);
                        break;

                    // Cleanup resolves no paths; it only passes identity, session and log settings
                    // on to the cache.
                    case TaskName.CleanUpTest:
                        outStream.WriteLine("    Running sequence: " + arguments[Constants.Uri.KeyTid]);
                        outStream.WriteLine("    Instance name   : " + arguments[Constants.Uri.KeyI]);
                        outStream.WriteLine("    SessionID       : " + arguments[Constants.Uri.KeySsid]);
                        outStream.WriteLine("    LogLevel        : " + arguments[Constants.Uri.KeyL]);
                        outStream.WriteLine("    TestDataBase    : " + arguments[Constants.Uri.KeyTdb]);
                        outStream.WriteLine("    TestName        : " + arguments[Constants.Uri.KeyN]);
                        outStream.WriteLine("    Slice           : " + slice);

                        cec = ExecuteCleanUp(arguments);
                        break;

                    // The build resolves its source with the compiler rules, which look for an xml
                    // definition file instead of an import file.
                    case TaskName.BuildCS:
                        string resultS1;
                        if (ResolveCompilerShortPathKeyS(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyS], out resultS1))
                        {
                            arguments[Constants.Uri.KeyS] = resultS1;
                        }
                        else
                        {
                            resultS1 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.SourceLocation, arguments[Constants.Uri.KeyS]);
                        }

                        string resultTwo;
                        bool resolvedAutoPathT = false;
                        // A relative or empty target is first placed under the instance's
                        // calculation-set folder or turned into the auto value. An auto value then
                        // becomes the folder two levels above the source file. resolvedAutoPathT
                        // is true only when both stages succeed.
                        if (ResolveCompilerRelativePathKeyT(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyT], out resultTwo))
                        {
                            arguments[Constants.Uri.KeyT] = resultTwo;
                            if (ResolveCompilerAutoValueKeyT(arguments[Constants.Uri.KeyS], arguments[Constants.Uri.KeyT], out resultTwo))
                            {
                                arguments[Constants.Uri.KeyT] = resultTwo;
                                resolvedAutoPathT = true;
                            }
                            else
                            {
                                resultTwo = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                            }
                        }
                        else
                        {
                            resultTwo = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                        }

                        // This step is here just to do preview case in prints.
                        bool resolvedAutoValueKeyN = false;
                        string resultThree;
                        // An auto name becomes the source file name without its extension; for
                        // example a source of "...\Alpha\Def\Alpha.xml" gives "Alpha", which is
                        // also written back for the compiler.
                        if (ResolveCompilerAutoValueKeyN(arguments[Constants.Uri.KeyS], arguments[Constants.Uri.KeyN], out resultThree))
                        {
                            arguments[Constants.Uri.KeyN] = resultThree;
                            resolvedAutoValueKeyN = true;
                        }
                        else
                        {
                            resultThree = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.CalculationSetName, arguments[Constants.Uri.KeyN]);
                        }

                        // For Print propouses.
                        string resultFour = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                        // The printed output location defaults to a failure message. When the
                        // target resolved, it becomes target\<binary folder>\<name>.dll, or only
                        // target\<binary folder> when the name did not resolve, because the empty
                        // third part adds nothing.
                        if (resolvedAutoPathT)
                        {
                            // Based on operational convention, the default folder structure is.
                            // <CalculationSets>\<dll name>\Binary\<dllname.dll>
                            resultFour = Path.Combine(resultTwo, Constants.FrameworkProperties.BinaryFolderDefaultName, (resolvedAutoValueKeyN) ? resultThree + Constants.FrameworkProperties.DllFileDefaultExtension : string.Empty);
                        }

                        // Printout only; the compiler receives the values already written back
                        // into arguments.
                        outStream.WriteLine("    Running sequence: " + arguments[Constants.Uri.KeyTid]);
                        outStream.WriteLine("    Instance name   : " + arguments[Constants.Uri.KeyI]);
                        outStream.WriteLine("    SessionID       : " + arguments[Constants.Uri.KeySsid]);
                        outStream.WriteLine("    LogLevel        : " + arguments[Constants.Uri.KeyL]);
                        outStream.WriteLine("    SourceLocation  : " + resultS1);
                        outStream.WriteLine("    OutputLocation  : " + resultFour);
                        outStream.WriteLine("    Persistence     : " + sessionMode);
                        outStream.WriteLine("    CalcSetName     : " + resultThree);
                        outStream.WriteLine("    Slice           : " + slice);

                        // ExecuteBuildCS runs the compiler without the cache, unlike the importer,
                        // calculator and exporter sequences.
                        cec = ExecuteBuildCS(arguments);
                        break;

                    // The import takes its source with the importer rules, like the calculation
                    // test.
                    case TaskName.ImportOnly:
                        string resultS2;
                        if (ResolveImporterShortPathKeyS(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyS], out resultS2))
                        {
                            arguments[Constants.Uri.KeyS] = resultS2;
                        }
                        else
                        {
                            resultS2 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.SourceLocation, arguments[Constants.Uri.KeyS]);
                        }

                        string resultT2;
                        // Only the short-path stage runs for the import target, so the auto value
                        // is kept by the resolver and replaced below by a folder created on disk.
                        if (ResolveExporterShortPathKeyT(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyN], arguments[Constants.Uri.KeyT], out resultT2))
                        {
                            // The file list goes to T. No calc set names the auto folder and no exporter makes
                            // it here: it is the test's own folder in the export folder.
                            if (string.Equals(resultT2, Constants.FrameworkProperties.AutoValueKeyXml, StringComparison.Ordinal))
                            {
                                // CreateDirectory also returns an existing folder without error,
                                // so repeated runs reuse the test's folder; FullName gives the
                                // absolute path written back to T.
                                resultT2 = Directory.CreateDirectory(Path.Combine(Deployment.GetPathToExportFolder(arguments[Constants.Uri.KeyI], Deployment.ExporterTypeiTest), arguments[Constants.Uri.KeyN])).FullName;
                            }
                            arguments[Constants.Uri.KeyT] = resultT2;
                        }
                        else
                        {
                            resultT2 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                        }

                        // As for the calculation test, the encoding is resolved only for printing
                        // and the argument is left as given.
                        string resultEncoding2, encValue;
                        if (!ResolveEncodingValueFromParam(arguments[Constants.Uri.KeyEncoding], out encValue))
                        {
                            resultEncoding2 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.EncodingMode, arguments[Constants.Uri.KeyEncoding]);
                        }
                        else
                        {
                            resultEncoding2 = encValue;
                        }
                        outStream.WriteLine("    Running sequence: " + arguments[Constants.Uri.KeyTid]);
                        outStream.WriteLine("    Instance name   : " + arguments[Constants.Uri.KeyI]);
                        outStream.WriteLine("    SessionID       : " + arguments[Constants.Uri.KeySsid]);
                        outStream.WriteLine("    TestDataBase    : " + arguments[Constants.Uri.KeyTdb]);
                        outStream.WriteLine("    UnitDataBase    : " + arguments[Constants.Uri.KeyUdb]);
                        outStream.WriteLine("    SourceLocation  : " + resultS2);
                        outStream.WriteLine("    TestName        : " + arguments[Constants.Uri.KeyN]);
                        outStream.WriteLine("    TargetLocation  : " + resultT2);
                        outStream.WriteLine("    MapInputFile    : " + mapInputFile);
                        outStream.WriteLine("    Persistence     : " + sessionMode);
                        outStream.WriteLine("    LogLevel        : " + arguments[Constants.Uri.KeyL]);
                        outStream.WriteLine("    DefaultEncoding : " + resultEncoding2);
                        outStream.WriteLine("    Slice           : " + slice);

                        // The importer receives the resolved S and T; the file list written during
                        // the import is then moved into T after the switch.
                        cec = ExecuteImportOnly(arguments);
                        break;

                    // The export resolves the source too, because a set slice redirects the target
                    // to it.
                    case TaskName.ExportOnly:
                        string resultS3;
                        if (ResolveImporterShortPathKeyS(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyS], out resultS3))
                        {
                            arguments[Constants.Uri.KeyS] = resultS3;
                        }
                        else
                        {
                            resultS3 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.SourceLocation, arguments[Constants.Uri.KeyS]);
                        }

                        string resultT3;
                        // Same two-stage target resolution as the calculation test and the
                        // recalculation.
                        if (ResolveExporterShortPathKeyT(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyN], arguments[Constants.Uri.KeyT], out resultT3))
                        {
                            arguments[Constants.Uri.KeyT] = resultT3;
                            if (Deployment.ResolveExporterAutoValueKeyT(arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeyCS], arguments[Constants.Uri.KeyN], arguments[Constants.Uri.KeyT], out resultT3))
                            {
                                arguments[Constants.Uri.KeyT] = resultT3;
                            }
                            else
                            {
                                resultT3 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                            }
                        }
                        else
                        {
                            resultT3 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.OutputLocation, arguments[Constants.Uri.KeyT]);
                        }

                        // Only enabled if Slice used.
                        if (!string.IsNullOrWhiteSpace(arguments[Constants.Uri.KeySlice]))
                        {
                            // Only with a slice: the resolved source replaces the target in
                            // arguments and in the printout, as in the calculation test.
                            arguments[Constants.Uri.KeyT] = resultS3; // Importer location for debug in exporter.
                            resultT3 = resultS3;
                        }
                        // Applay after Slice changed it or not.

                        string resultEncoding3, resolvedValue;
                        // The encoding is resolved for printing only and the argument keeps its
                        // original name.
                        if (!ResolveEncodingValueFromParam(arguments[Constants.Uri.KeyEncoding], out resolvedValue))
                        {
                            resultEncoding3 = string.Format(Localizaton.Strings.Executor_Cannot_resolve_argument_0_1, Constants.CommandLineSwitches.EncodingMode, arguments[Constants.Uri.KeyEncoding]);
                        }
                        else
                        {
                            resultEncoding3 = resolvedValue;
                        }

                        outStream.WriteLine("    Running sequence: " + arguments[Constants.Uri.KeyTid]);
                        outStream.WriteLine("    Instance name   : " + arguments[Constants.Uri.KeyI]);
                        outStream.WriteLine("    SessionID       : " + arguments[Constants.Uri.KeySsid]);
                        outStream.WriteLine("    TestDataBase    : " + arguments[Constants.Uri.KeyTdb]);
                        outStream.WriteLine("    UnitDataBase    : " + arguments[Constants.Uri.KeyUdb]);
                        outStream.WriteLine("    TestName        : " + arguments[Constants.Uri.KeyN]);
                        outStream.WriteLine("    CalcSetLocation : " + resultCS);
                        outStream.WriteLine("    AllChannels     : " + allChannels);
                        outStream.WriteLine("    TargetLocation  : " + resultT3);
                        outStream.WriteLine("    MapOutputFile   : " + mapOutputFile);
                        outStream.WriteLine("    LogLevel        : " + arguments[Constants.Uri.KeyL]);
                        outStream.WriteLine("    DefaultEncoding : " + resultEncoding3);
                        outStream.WriteLine("    Slice           : " + slice);

                        // The exporter runs against a cache started or reused in the sequence; no
                        // importer or calculator step precedes it.
                        cec = ExecuteExportOnly(arguments);
                        break;
                    default:
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, string.Format(Localizaton.Strings.ExecutorTaskNotRecognized_, taskTid));
                        cec = ConsoleExitCode.ExecutorTaskNotFound;
                        break;
                }
                #endregion
                // A file list present now was written during the task and is moved into the folder
                // held in T, which by this point is the resolved value. An empty T leaves the file
                // where it is.
                if (File.Exists(oldFilePath))
                {
                    try
                    {
                        string folderLocationT = arguments[Constants.Uri.KeyT];
                        if (!string.IsNullOrEmpty(folderLocationT))
                        {
                            string newLocation = Path.Combine(folderLocationT, Path.GetFileName(oldFilePath));
                            // Overwrite is allowed, so a list from an earlier run in the target
                            // folder is replaced; the source is deleted only after the copy
                            // succeeds.
                            File.Copy(oldFilePath, newLocation, true);
                            File.Delete(oldFilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);
                        // A failed move downgrades only a successful result, so an error code
                        // returned by the task is never replaced by this one.
                        if (cec == ConsoleExitCode.AssemblyExecutedSuccessfully)
                            cec = ConsoleExitCode.GenericErrorReturnedByExecutor;
                    }
                }

                // Logged only on the normal path; an exception skips this and is reported by the
                // catch below instead.
                LocalCore.Logger.WriteProfilingMessage(Logging.LogLevel.Debug, timer.Elapsed, Localizaton.Strings.ExecutorTime);

                return cec;
            }
            catch (Exception ex)
            {
                // Any exception in the dispatch, including a missing argument key or a failed
                // tracker check, ends here as a generic executor error; the console handler stays
                // registered.
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        #endregion // public

        #region private -------------------------------------------------------

        /// <summary>
        /// Turns a calculation-set name into the full path of its library. An absolute path is
        /// returned without checks. A bare name is placed in the instance's calculation-set binary
        /// folder, and if the expected library is missing the folder's only .dll is used instead.
        /// Every false return leaves result empty.
        /// </summary>
        private bool ResolveShortPathKeyCS(string instanceName, string valueCS, out string result)
        {
            result = string.Empty;

            // An empty or blank value cannot be resolved, so the caller prints a failure message
            // and keeps the argument as given.
            if (string.IsNullOrWhiteSpace(valueCS))
                return false;

            try
            {
                // An absolute path is accepted as is, without checking that the file exists.
                if (Deployment.IsPathAbsolute(valueCS))
                {
                    result = valueCS;
                    return true;
                }

                string partOne, partTwo;

                // Any path separator, or a name made only of dots, rejects the value.
                if (valueCS.IndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.PathSeparator }) >= 0 || valueCS.Trim('.', ' ').Length == 0)
                {
                    // Values such as "Sub\Alpha", a name holding the PATH list separator, "." or
                    // ".." are rejected here; only bare names are resolved against the instance.
                    string message = string.Format(Localizaton.Strings.RelativePathNotAllowedForParameter0, Constants.CommandLineSwitches.CSFile);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                    return false;
                }

                // If is not complete path need to have this information to be resolved.

                if (string.IsNullOrWhiteSpace(instanceName))
                    return false;

                // Case of a calculation set name containing dots: the extension is only accepted if it is the dll extension.
                if (!Path.GetExtension(valueCS).Equals(Constants.FrameworkProperties.DllFileDefaultExtension, StringComparison.Ordinal))
                    valueCS = valueCS + Constants.FrameworkProperties.DllFileDefaultExtension;

                // Always default folder names under Calculation Sets structure.
                partOne = string.Format(Deployment.LocationCalcSetBinaryFolder, instanceName, Path.GetFileNameWithoutExtension(valueCS));
                // The folder name comes from the file name without its extension. "Alpha" becomes
                // "Alpha.dll" in a folder formatted with "Alpha", while "Alpha.v2" becomes
                // "Alpha.v2.dll" in a folder formatted with "Alpha.v2". The formatted location is
                // joined to the root by plain concatenation.
                valueCS = Path.Combine(Deployment.PathToRootFolderLabCalc + partOne, valueCS);

                // When the expected library is not found, the single library inside the folder is taken instead.
                partTwo = Path.GetDirectoryName(valueCS);

                // A missing folder fails before any search, because Directory.GetFiles would throw
                // on it.
                if (!Directory.Exists(partTwo))
                {
                    string message = string.Format(Localizaton.Strings.Path0ObtaindedFromCalcSetNameDoesNotExist, partTwo);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                    return false;
                }

                // Check proper file.
                if (!File.Exists(valueCS))
                {
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, @"Calculation set library does not exist by expected path: " + valueCS);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, @"Try to find calculation set library in folder: " + partTwo);

                    // The fallback search covers only the top level of the folder and only files
                    // with the library extension.
                    string[] searchFiles = Directory.GetFiles(partTwo, Constants.NameSpaces.Wildcard + Constants.FrameworkProperties.DllFileDefaultExtension);

                    // The fallback needs exactly one candidate; zero or two or more libraries fail
                    // and log the count found, so an ambiguous folder is never guessed.
                    if (searchFiles.Length != 1)
                    {
                        string message = string.Format(Localizaton.Strings.FoundFiles0Extension1ByPath2, searchFiles.Length, Constants.FrameworkProperties.DllFileDefaultExtension, partTwo);
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                        return false;
                    }

                    // The single library found replaces the expected path even when its name
                    // differs from the calculation-set name.
                    valueCS = searchFiles[0];
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, @"Chosen calculation set library: " + valueCS);
                }

                result = valueCS;
                return true;
            }
            catch
            {
                // Any exception, for example from invalid path characters, turns into a plain
                // false with nothing logged.
                return false;
            }
        }

        /// <summary>
        /// Try to resolved from a Short source path to a full source path based on a given instance
        /// </summary>
        /// <param name="instanceName">The instance name</param>
        /// <param name="valueS">The input source location</param>
        /// <param name="result">The Resolved string or input</param>
        /// <returns>If it was able to resolve the input location</returns>
        // ********************************************************************
        private bool ResolveImporterShortPathKeyS(string instanceName, string valueS, out string result)
        {
            // Returns the input unchanged when it is absolute. Otherwise the value is combined
            // with the instance's import folder for the default import tool, with no existence
            // check on the result.
            result = string.Empty;
            if (string.IsNullOrWhiteSpace(valueS))
                return false;
            try
            {
                if (Deployment.IsPathAbsolute(valueS))
                {
                    result = valueS;
                    return true;
                }

                // countParts counts occurrences of the PATH list separator: "a" gives 0, "a;b"
                // gives 1 and "a;b;c" gives 2, and two or more are rejected (the separator is ';'
                // on Windows and ':' on Unix).
                int countParts = valueS.Split(Path.PathSeparator).Length - 1;
                if (countParts > 1)
                {
                    string message = string.Format(Localizaton.Strings.RelativePathNotAllowedForParameter0, Constants.CommandLineSwitches.SourceLocation);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                    return false;
                }

                // If is not complete path need to have this information to be resolved.
                if (string.IsNullOrWhiteSpace(instanceName))
                    return false;

                if (countParts == 1 && !Path.GetExtension(valueS).Equals(Constants.FrameworkProperties.ADefaultImporterExtension, StringComparison.Ordinal))
                    valueS = valueS + Constants.FrameworkProperties.ADefaultImporterExtension;

                // ITest:: Always after "Raw" deployment folder uses "iTest"
                valueS = Path.Combine(Deployment.GetPathToImportFolder(instanceName, Constants.FrameworkProperties.DefaultImportDestinationTool), valueS);

                // Unlike the library and definition-file resolvers, the import source is returned
                // without checking that the file or folder exists.
                result = valueS;
                return true;
            }
            catch
            {
                // Exceptions from the deployment lookups or from Path.Combine turn into false, so
                // the caller keeps the original value.
                return false;
            }
        }

        /// <summary>
        /// Try to resolved from a Short target path to a full target path based on a given instance
        /// </summary>
        /// <param name="instanceName">The instance name</param>
        /// <param name="valueN">The input calculation set short name</param>
        /// <param name="valueT">The input target location</param>
        /// <param name="result">The Resolved string or input</param>
        /// <returns>If it was able to resolve the input location</returns>
        // ********************************************************************
        private bool ResolveExporterShortPathKeyT(string instanceName, string valueN, string valueT, out string result)
        {
            // Resolves an export target. The auto value and absolute paths are returned unchanged,
            // and any other value is placed under the instance's results folder for the given
            // calculation set.
            result = string.Empty;

            // An empty target fails, so the caller prints a failure message and passes the empty
            // value on.
            if (string.IsNullOrWhiteSpace(valueT))
                return false;

            // Just to avoid and log message (not needed).
            if (string.Equals(valueT, Constants.FrameworkProperties.AutoValueKeyXml, StringComparison.Ordinal))
            {
                // The auto value succeeds unchanged, so that the caller's second stage, or for the
                // import the caller itself, can replace it.
                result = valueT;
                return true;
            }

            try
            {
                // An absolute target is returned without checking that it exists.
                if (Deployment.IsPathAbsolute(valueT))
                {
                    result = valueT;
                    return true;
                }

                // If is not complete path need to have this information to be resolved.
                if (string.IsNullOrWhiteSpace(instanceName) || string.IsNullOrWhiteSpace(valueN))
                    return false;

                // Result folder structure is:
                // ..Raw\<Instance Name>\<Calculation Set Name>\Results\<rest_of_the_path>.
                string tmp = Deployment.GetPathToCalculationResultsFolder(instanceName);
                // The value passes through Deployment.RemoveLeadingSlash before combining; a
                // segment still beginning with a separator would make Path.Combine drop every part
                // before it.
                result = Deployment.RemoveLeadingSlash(valueT);
                // For example "run1" with calculation set "Alpha" becomes <results
                // folder>\Alpha\<results output folder>\run1.
                result = Path.Combine(tmp, valueN, Constants.NameSpaces.ResultsOutputFolder, result);

                return true;
            }
            catch
            {
                // Exceptions from the deployment lookups or the combine turn into false.
                return false;
            }
        }

        /// <summary>
        /// Try to resolve a short calculation set definition name to a full source path based on a given instance
        /// </summary>
        /// <param name="instanceName">The instance name</param>
        /// <param name="valueS">The input source location</param>
        /// <param name="result">The Resolved string or input</param>
        /// <returns>If it was able to resolve the input location</returns>
        // ********************************************************************
        private bool ResolveCompilerShortPathKeyS(string instanceName, string valueS, out string result)
        {
            // Resolves the calculation-set definition file for the compiler. Absolute paths pass
            // unchanged. A bare name gets the .xml extension and is placed in the instance's
            // definition folder, and the folder's only .xml file is used when the expected one is
            // missing.
            result = string.Empty;

            if (string.IsNullOrWhiteSpace(valueS))
                return false;

            try
            {
                if (Deployment.IsPathAbsolute(valueS))
                {
                    result = valueS;
                    return true;
                }

                string partOne;

                // Unlike the import source, any occurrence of the PATH list separator rejects the
                // value.
                if (valueS.IndexOf(Path.PathSeparator) >= 0)
                {
                    string message = string.Format(Localizaton.Strings.RelativePathNotAllowedForParameter0, Constants.CommandLineSwitches.SourceLocation);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                    return false;
                }

                // If is not complete path need to have this information to be resolved.
                if (string.IsNullOrWhiteSpace(instanceName))
                    return false;

                // The extension check is case-sensitive, so "Alpha" and "Alpha.XML" become
                // "Alpha.xml" and "Alpha.XML.xml".
                if (!Path.GetExtension(valueS).Equals(".xml", StringComparison.Ordinal))
                    valueS = valueS + ".xml";

                // Always default folder names under Calculation Sets structure.
                partOne = string.Format(Deployment.LocationCalculationSetDefinitionFile, instanceName, Path.GetFileNameWithoutExtension(valueS));
                // The folder comes from LocationCalculationSetDefinitionFile formatted with the
                // instance and the bare name, joined to the root by plain concatenation and then
                // combined with the file name.
                valueS = Path.Combine(Deployment.PathToRootFolderLabCalc + partOne, valueS);

                // Check proper file.
                if (!File.Exists(valueS))
                {
                    // A missing file is not an error yet; the fallback below searches its folder.
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, @"Calculation set definition file does not exist by expected path: " + valueS);
                    string folder = Path.GetDirectoryName(valueS);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, @"Try to find calculation set definition file in folder: " + folder);

                    // The folder must exist before searching, because Directory.GetFiles would
                    // throw on a missing folder.
                    if (!Directory.Exists(folder))
                    {
                        string message = string.Format(Localizaton.Strings.Path0ObtaindedFromCalcSetDefinitionFileNameDoesNotExist, folder);
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                        return false;
                    }

                    // Only the top level is searched, matching every file with the .xml extension.
                    string[] searchFiles = Directory.GetFiles(folder, "*.xml");

                    // Exactly one definition file is needed; otherwise the count is logged twice,
                    // once as plain text and once through the localized message, and resolution
                    // fails.
                    if (searchFiles.Length != 1)
                    {
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, string.Format("There are {0} files with {1} extension.", searchFiles.Length, ".xml"));
                        string message = string.Format(Localizaton.Strings.FoundFiles0Extension1ByPath2, searchFiles.Length, ".xml", folder);
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                        return false;
                    }

                    // The single file found replaces the expected path even if its name differs
                    // from the given one.
                    valueS = searchFiles[0];
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, @"Chosen calculation set definition file: " + valueS);
                }

                // The returned path was either present at the expected location or found as the
                // only .xml file in the definition folder.
                result = valueS;
                return true;
            }
            catch
            {
                // Any exception, such as invalid path characters, becomes a plain false.
                return false;
            }
        }

        /// <summary>
        /// Prepares the build output folder. An empty or auto value becomes the auto value, an
        /// absolute path passes unchanged, and a bare name is placed in the instance's
        /// calculation-sets folder.
        /// </summary>
        private bool ResolveCompilerRelativePathKeyT(string instanceName, string valueT, out string result)
        {
            result = string.Empty;

            // As OOTB...
            if (string.IsNullOrWhiteSpace(valueT))
            {
                // Unlike the other resolvers an empty target is not a failure; it becomes the auto
                // value and the next stage derives a folder from the source.
                result = Constants.FrameworkProperties.AutoValueKeyXml;
                return true;
            }

            // Matched ignoring case and returned in the constant's own spelling, so the later
            // ignoring-case comparison in ResolveCompilerAutoValueKeyT always recognises it.
            if (valueT.Equals(Constants.FrameworkProperties.AutoValueKeyXml, StringComparison.OrdinalIgnoreCase))
            {
                result = Constants.FrameworkProperties.AutoValueKeyXml;
                return true;
            }

            try
            {
                // An absolute target is returned unchanged and without checking that it exists.
                if (Deployment.IsPathAbsolute(valueT))
                {
                    result = valueT;
                    return true;
                }

                // A value holding the PATH list separator is rejected, as for the compiler source.
                if (valueT.IndexOf(Path.PathSeparator) >= 0)
                {
                    string message = string.Format(Localizaton.Strings.RelativePathNotAllowedForParameter0, Constants.CommandLineSwitches.OutputLocation);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                    return false;
                }

                // If is not complete path need to have this information to be resolved.
                if (string.IsNullOrWhiteSpace(instanceName))
                    return false;

                // For example "Beta" becomes <root><instance folder>\<calculation sets
                // folder>\Beta; the root and the formatted instance folder are joined by plain
                // concatenation.
                string tmp = string.Format(Deployment.ApplicationInstanceFolder, instanceName);
                valueT = Path.Combine(Deployment.PathToRootFolderLabCalc + tmp, Constants.FrameworkProperties.CalculationSetsFolderName, valueT);

                result = valueT;
                return true;
            }
            catch
            {
                // Exceptions from the deployment lookups or from Path.Combine become false.
                return false;
            }
        }

        /// <summary>
        /// Replaces an auto or empty target with the folder two levels above the source file, and
        /// keeps any other target as given.
        /// </summary>
        private static bool ResolveCompilerAutoValueKeyT(string valueS, string valueT, out string result)
        {
            result = string.Empty;

            // First Case: we have a proper Value for -t
            if (!string.IsNullOrWhiteSpace(valueT) && !valueT.Equals(Constants.FrameworkProperties.AutoValueKeyXml, StringComparison.OrdinalIgnoreCase))
            {
                // An explicit target is kept even when it is relative;
                // ResolveCompilerRelativePathKeyT has already made it absolute before this call.
                result = valueT;
                return true;
            }

            // Second case: we don't haave a Value for -t neither value for -s (just to be safe)
            if (string.IsNullOrWhiteSpace(valueS))
                return false;

            // Last Case: We have a value for both or we have auto for both or we have auto for -t and -s empty
            try
            {
                //<calc_set>\<build_folder>\<file> -> <calc_set>
                FileInfo fi = new FileInfo(valueS);
                // ff is the folder holding the source file and its parent is the result. For
                // example "C:\Sets\Alpha\Def\Alpha.xml" gives ff "C:\Sets\Alpha\Def" and the
                // result "C:\Sets\Alpha".
                DirectoryInfo ff = Directory.GetParent(fi.FullName);//build_folder
                // The parent is null only when the source file sits directly in a root folder, as
                // in "C:\Alpha.xml", where ff is "C:\" itself.
                if (ff.Parent != null)
                {
                    result = ff.Parent.FullName;//calc_set
                    return true;
                }

                // Has not enought folders to find CalcSets folder.
                // It shouldn't happen because empty value for both is very strange.
                string message = string.Format(Localizaton.Strings.WrongPlaceXML_, fi.FullName);
                // Being static, this logs through the singleton core rather than the core passed
                // to ExecuteCommand.
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                return false;
            }
            catch
            {
                // A source path FileInfo cannot accept, such as one with invalid characters, ends
                // here as false.
                return false;
            }
        }

        /// <summary>
        /// Resolves the calculation-set name for the build: an explicit name is kept, and the auto
        /// value becomes the source file name without its extension.
        /// </summary>
        private static bool ResolveCompilerAutoValueKeyN(string valueS, string valueN, out string result)
        {
            result = string.Empty;

            // An empty name fails; for BuildCS, ExecuteCommand has already turned a present but
            // empty name into the auto value.
            if (string.IsNullOrWhiteSpace(valueN))
                return false;

            // Has a proper value
            if (!valueN.Equals(Constants.FrameworkProperties.AutoValueKeyXml, StringComparison.OrdinalIgnoreCase))
            {
                // Any value other than the auto value, compared ignoring case, is taken as the
                // name without further checks.
                result = valueN;
                return true;
            }

            // The auto value needs a source path to derive the name from.
            if (string.IsNullOrWhiteSpace(valueS))
                return false;

            try
            {
                // Uses the -s file name instead a random AutoValueKeyXml
                result = Path.GetFileNameWithoutExtension(valueS);
                // For example a source of "C:\Sets\Alpha\Def\Alpha.xml" gives "Alpha"; only the
                // last extension is removed, so "Alpha.v2.xml" gives "Alpha.v2".
                return true;
            }
            catch
            {
                // A source path holding characters the path API rejects ends here as false.
                return false;
            }
        }

        /// <summary>
        /// Checks that a name is a known encoding and returns its display name; value stays null
        /// when it fails.
        /// </summary>
        private static bool ResolveEncodingValueFromParam(string paramValue, out string value)
        {
            value = null;
            try
            {
                // GetEncoding throws for a null value and for an unknown name, and both end in the
                // catch below; names such as "utf-8" are accepted.
                Encoding tryEncoding = Encoding.GetEncoding(paramValue);
                // The display name, for example "Unicode (UTF-8)" for "utf-8", is only printed by
                // the caller and is not passed on to children.
                value = tryEncoding.EncodingName;
            }
            catch (Exception)
            {
                string message = string.Format(Localizaton.Strings.Executor_Cannot_resolve_encoding_0, paramValue);
                // Being static, this logs through the singleton core rather than the core passed
                // to ExecuteCommand.
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                return false;
            }
            // Only if done
            return true;
        }

        /// <summary>
        /// EXPERIMENTAL Just to resolve issues caused by .ini when we have "-udb" spaces caused the OS resolved the double quotes and the overall process returns incorrect amount of args.
        /// </summary>
        /// <param name="arguments">The Method call Arguments</param>
        /// <returns>A copy of arguments with proper fixed key</returns>
        private IDictionary<string, string> FixKeys(IDictionary<string, string> arguments)
        {
            // Builds a new dictionary, so the caller's arguments are left unchanged; StartProcess
            // calls this on every launch before building the command line.
            IDictionary<string, string> result = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> pair in arguments)
            {
                // Both the literal "-udb" key and the KeyUdb constant pass through unquoted
                // whatever their content.
                if (string.Equals(pair.Key, "-udb") || string.Equals(pair.Key, Constants.Uri.KeyUdb)) //ignore entire -udb case
                {
                    result[pair.Key] = pair.Value;
                }
                else if (!string.IsNullOrWhiteSpace(pair.Value) && pair.Value.Contains(" ") && !pair.Value.StartsWith("\""))
                {
                    // A value holding a space and not already starting with a quote is wrapped in
                    // quotes, so "C:\My Data\in" is passed as one argument; values without spaces
                    // or already quoted are kept.
                    result[pair.Key] = string.Format("\"{0}\"",pair.Value);
                }
                else
                {
                    result[pair.Key] = pair.Value;
                }
            }
            // Keys are copied one for one, so the result has the same key set as the input.
            return result;
        }

        /// <summary>
        /// Execute the sequence steps of reCalculateSequence.
        /// </summary>
        /// <param name="arguments">The arguments list of reCalculateSequence.</param>
        /// <returns>The console exit code of the sequence.</returns>
        // -------------------------------------------------------------------------
        private ConsoleExitCode ExecuteReCalc(IDictionary<string, string> arguments)
        {
            // Runs cache, calculator and exporter in that order, stopping at the first step whose
            // exit code is not success and returning that code.
            try
            {
                // The exporter comes from the settings file; GetExporterName only returns names
                // present in LabCalcAssemblyPaths, so the lookup below finds an entry.
                string exporterName = GetExporterName();
                // This path is only printed. It is built as the full path of <root>\<binary
                // folder> with a trailing separator, then the map entry, the name and ".exe"
                // concatenated directly; StartProcess builds the same path again to launch the
                // child.
                string binaryPath = Path.GetFullPath(Path.Combine(Deployment.PathToRootFolderLabCalc, Constants.FrameworkProperties.BinaryFolderDefaultName) + Path.DirectorySeparatorChar) + Deployment.LabCalcAssemblyPaths[exporterName] + exporterName + ".exe";
                outStream.WriteLine("    Exporter        : " + binaryPath);

                const string seqName = "ReCalc";
                // Sequence time uses wall-clock ticks and is independent of the Stopwatch in
                // ExecuteCommand.
                long timeCallStart = DateTime.Now.Ticks;
                outStream.WriteLine("Step1");
                Process cacheProcess;
                // A cache already running is reused rather than started again; on failure the
                // sequence ends before any other child is launched.
                ConsoleExitCode exitCode = StartCache(arguments, out cacheProcess);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }

                outStream.WriteLine("Step2");
                Process calculatorProcess;
                // The calculator receives the unmodified arguments. A start failure leaves
                // calculatorProcess null, and ExecuteProcess then turns that into a failure code.
                exitCode = StartProcess(Constants.Uri.ApplicationCalculator, arguments, out calculatorProcess);
                long tickStart = DateTime.Now.Ticks;
                // exitCode goes by reference: when the process is null the start code is kept, or
                // set to GetProcessFailed if it claimed success; otherwise it becomes the child's
                // mapped exit code.
                ExecuteProcess(calculatorProcess, CalculationName, Constants.Uri.ApplicationCalculator, cacheProcess, ref exitCode);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }
                // Ticks divided by ticks per millisecond: 25,000,000 ticks gives 2500 ms, printed
                // as 2.5 seconds.
                int duration = (int)((DateTime.Now.Ticks - tickStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(ProcFinishedSuccessfully, CalculationName, (duration / 1000.0)));

                outStream.WriteLine("Step3");
                Process exporterProcess;
                // When MO holds a value the exporter gets a copy whose M is replaced by it;
                // otherwise the copy is null and the original arguments are used.
                IDictionary<string, string> argsExporter = GetArgsModifiedCopy(arguments, Constants.Uri.KeyMO, Constants.Uri.KeyM);
                exitCode = StartProcess(exporterName, null == argsExporter ? arguments : argsExporter, out exporterProcess);
                tickStart = DateTime.Now.Ticks;
                // ExecuteProcess also checks the cache after the exporter ends, so a cache that
                // died during the export turns a successful export into a failure.
                ExecuteProcess(exporterProcess, ExporterName, exporterName, cacheProcess, ref exitCode);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }
                duration = (int)((DateTime.Now.Ticks - tickStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(ProcFinishedSuccessfully, ExporterName, (duration / 1000.0)));

                // Step4 is only a marker line; the cache is left running.
                outStream.WriteLine("Step4");
                // Cache is not under control. It will be terminated by the application which started it, if needed.

                duration = (int)((DateTime.Now.Ticks - timeCallStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(SequenceFinishedSuccessfully, seqName, (duration / 1000.0)));
                // Reached only when every step succeeded, so this returns the success code set by
                // the last ExecuteProcess.
                return exitCode;
            }
            catch (Exception ex)
            {
                // Any exception in the sequence, such as a missing map entry, is logged and
                // reported as a generic executor error.
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        /// <summary>
        /// Execute the sequence steps of importOnlySequence.
        /// </summary>
        /// <param name="arguments">The arguments list of importOnlySequence.</param>
        /// <returns>The console exit code of the sequence.</returns>
        // -------------------------------------------------------------------------
        private ConsoleExitCode ExecuteImportOnly(IDictionary<string, string> arguments)
        {
            // Runs cache and importer in that order, stopping at the first failing step.
            try
            {
                string importerName = GetImporterName();
                string binaryPath = Path.GetFullPath(Path.Combine(Deployment.PathToRootFolderLabCalc, Constants.FrameworkProperties.BinaryFolderDefaultName) + Path.DirectorySeparatorChar) + Deployment.LabCalcAssemblyPaths[importerName] + importerName + ".exe";
                outStream.WriteLine("    Importer        : " + binaryPath);

                const string seqName = "ImportOnly";
                long timeCallStart = DateTime.Now.Ticks;
                outStream.WriteLine("Step1");
                Process cacheProcess;
                ConsoleExitCode exitCode = StartCache(arguments, out cacheProcess);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }

                outStream.WriteLine("Step2");
                Process importerProcess;
                // When MI holds a value the importer gets a copy with M replaced by it; otherwise
                // it receives the original arguments.
                IDictionary<string, string> argsImporter = GetArgsModifiedCopy(arguments, Constants.Uri.KeyMI, Constants.Uri.KeyM);
                exitCode = StartProcess(importerName, null == argsImporter ? arguments : argsImporter, out importerProcess);
                long tickStart = DateTime.Now.Ticks;
                // Waits for the importer, then checks that the cache is still alive.
                ExecuteProcess(importerProcess, ImporterName, importerName,  cacheProcess, ref exitCode);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }
                int duration = (int)((DateTime.Now.Ticks - tickStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(ProcFinishedSuccessfully, ImporterName, (duration / 1000.0)));

                // Step3 only marks the end; the cache is left running.
                outStream.WriteLine("Step3");
                // Cache is not under control. It will be terminated by the application which started it.

                duration = (int)((DateTime.Now.Ticks - timeCallStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(SequenceFinishedSuccessfully, seqName, (duration / 1000.0)));
                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }
        /// <summary>
        /// Runs cache and exporter in that order, stopping at the first failing step.
        /// </summary>
        private ConsoleExitCode ExecuteExportOnly(IDictionary<string, string> arguments)
        {
            try
            {
                string exporterName = GetExporterName();
                string binaryPath = Path.GetFullPath(Path.Combine(Deployment.PathToRootFolderLabCalc, Constants.FrameworkProperties.BinaryFolderDefaultName) + Path.DirectorySeparatorChar) + Deployment.LabCalcAssemblyPaths[exporterName] + exporterName + ".exe";
                outStream.WriteLine("    Exporter        : " + binaryPath);

                const string seqName = "ExportOnly";
                long timeCallStart = DateTime.Now.Ticks;
                outStream.WriteLine("Step1");
                Process cacheProcess;
                ConsoleExitCode exitCode = StartCache(arguments, out cacheProcess);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }

                outStream.WriteLine("Step2");
                // Read again from the settings; the earlier read only supplied the printed
                // executable path.
                exporterName = GetExporterName();
                Process exporterProcess;
                // When MO holds a value the exporter gets a copy with M replaced by it; otherwise
                // it receives the original arguments.
                IDictionary<string, string> argsExporter = GetArgsModifiedCopy(arguments, Constants.Uri.KeyMO, Constants.Uri.KeyM);
                exitCode = StartProcess(exporterName, null == argsExporter ? arguments : argsExporter, out exporterProcess);
                long tickStart = DateTime.Now.Ticks;
                ExecuteProcess(exporterProcess, ExporterName, exporterName, cacheProcess, ref exitCode);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }
                // Measures the exporter step alone, from just after its start to its exit.
                int duration = (int)((DateTime.Now.Ticks - tickStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(ProcFinishedSuccessfully, ExporterName, (duration / 1000.0)));

                // Cache is not under control. It will be terminated by the application which started it.

                duration = (int)((DateTime.Now.Ticks - timeCallStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(SequenceFinishedSuccessfully, seqName, (duration / 1000.0)));
                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        /// <summary>
        /// Execute the sequence steps of calcTestSequence.
        /// </summary>
        /// <param name="arguments">The arguments list of calcTestSequence.</param>
        /// <returns>The console exit code of the sequence.</returns>
        // -------------------------------------------------------------------------
        private ConsoleExitCode ExecuteCalcTest(IDictionary<string, string> arguments)
        {
            // Runs cache, importer, calculator and exporter in that order, stopping at the first
            // step whose exit code is not success.
            try
            {
                string importerName = GetImporterName();
                string exporterName = GetExporterName();

                // The binary folder path is computed once and shared by the printed importer and
                // exporter paths.
                string binaryPath = Path.GetFullPath(Path.Combine(Deployment.PathToRootFolderLabCalc, Constants.FrameworkProperties.BinaryFolderDefaultName) + Path.DirectorySeparatorChar);
                string importerPath = binaryPath + Deployment.LabCalcAssemblyPaths[importerName] + importerName + ".exe";
                string exporterPath = binaryPath + Deployment.LabCalcAssemblyPaths[exporterName] + exporterName + ".exe";

                outStream.WriteLine("    Importer        : " + importerPath);
                outStream.WriteLine("    Exporter        : " + exporterPath);

                string seqName = "CalcTest";
                long timeCallStart = DateTime.Now.Ticks;
                outStream.WriteLine("Step1");
                Process cacheProcess;
                ConsoleExitCode exitCode = StartCache(arguments, out cacheProcess);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }

                outStream.WriteLine("Step2");
                Process importerProcess;
                // When MI holds a value the importer gets a copy with M replaced by it; the
                // calculator later receives the original arguments.
                IDictionary<string, string> argsImporter = GetArgsModifiedCopy(arguments, Constants.Uri.KeyMI, Constants.Uri.KeyM);
                exitCode = StartProcess(importerName, null == argsImporter ? arguments : argsImporter, out importerProcess);
                long tickStart = DateTime.Now.Ticks;
                this.ExecuteProcess(importerProcess, ImporterName, importerName, cacheProcess, ref exitCode);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }
                // Reached only with a successful importer, which means the process exists and has
                // already exited, so this returns at once.
                importerProcess.WaitForExit();
                int duration = (int)((DateTime.Now.Ticks - tickStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(ProcFinishedSuccessfully, ImporterName, (duration / 1000.0)));

                outStream.WriteLine("Step3");
                Process calculatorProcess;
                // The calculator receives the original arguments with the values resolved by
                // ExecuteCommand.
                exitCode = StartProcess(Constants.Uri.ApplicationCalculator, arguments, out calculatorProcess);
                tickStart = DateTime.Now.Ticks;
                this.ExecuteProcess(calculatorProcess, CalculationName, Constants.Uri.ApplicationCalculator, cacheProcess, ref exitCode);
                // A failed start leaves the process null, so the wait is guarded; after
                // ExecuteProcess an existing process has already exited.
                if (calculatorProcess != null)
                    calculatorProcess.WaitForExit();
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }
                duration = (int)((DateTime.Now.Ticks - tickStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(ProcFinishedSuccessfully, CalculationName, (duration / 1000.0)));

                outStream.WriteLine("Step4");
                Process exporterProcess;
                // When MO holds a value the exporter gets a copy with M replaced by it.
                IDictionary<string, string> argsExporter = GetArgsModifiedCopy(arguments, Constants.Uri.KeyMO, Constants.Uri.KeyM);
                exitCode = StartProcess(exporterName, null == argsExporter ? arguments : argsExporter, out exporterProcess);
                tickStart = DateTime.Now.Ticks;
                this.ExecuteProcess(exporterProcess, ExporterName, exporterName, cacheProcess, ref exitCode);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }
                duration = (int)((DateTime.Now.Ticks - tickStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(ProcFinishedSuccessfully, ExporterName, (duration / 1000.0)));

                // Step5 only marks the end; the cache started or reused in Step1 stays running.
                outStream.WriteLine("Step5");
                // Cache is not under control. It will be terminated by the application which started it.

                duration = (int)((DateTime.Now.Ticks - timeCallStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(SequenceFinishedSuccessfully, seqName, (duration / 1000.0)));
                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        /// <summary>
        /// Executes the cache clean up to reset a cache session using its task id.
        /// </summary>
        /// <param name="arguments">values for cache session id and log level</param>
        /// <returns>The console exit code of the sequence.</returns>
        // -------------------------------------------------------------------------
        private ConsoleExitCode ExecuteCleanUp(IDictionary<string, string> arguments)
        {
            // Starts a cache instance with the clean flag and waits for it to finish; the task
            // succeeds only when that cache exits with success.
            try
            {
                ConsoleExitCode exitCode = ConsoleExitCode.AssemblyExecutedSuccessfully;
                const string seqName = "CleanUpTest";
                long timeCallStart = DateTime.Now.Ticks;

                Process cacheProcess;
                // The copy keeps the flag out of the caller's dictionary. Add throws when the
                // arguments already hold the clean key, and the catch below then returns a generic
                // error.
                IDictionary<string, string> argsCache = new Dictionary<string, string>(arguments);
                argsCache.Add(Constants.Uri.CleanDB, string.Empty);

                outStream.WriteLine("Step1");
                outStream.WriteLine("    Running Cache CleanUpTest operation ... ");
                // StartProcess always starts a new cache, even when one is already running,
                // because StartCache's reuse check is not used here.
                exitCode = StartProcess(Constants.Uri.CacheName, argsCache, out cacheProcess);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }

                if (null == cacheProcess)
                {
                    if (exitCode == ConsoleExitCode.AssemblyExecutedSuccessfully)
                        exitCode = ConsoleExitCode.GetProcessFailed;
                    return exitCode;
                }

                // Waits while polling for cancellation and console signals; a signal hands the
                // cache to TerminateOnSignal and its result becomes the exit code.
                exitCode = (ConsoleExitCode) WaitForExitOrTerminateOnSignal(cacheProcess, Constants.Uri.CacheName);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }

                // The duration covers the whole cleanup from before the cache was started.
                int duration = (int)((DateTime.Now.Ticks - timeCallStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(SequenceFinishedSuccessfully, seqName, (duration / 1000.0)));
                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        /// <summary>
        /// Starts the compiler with the resolved arguments and waits for it; no cache is involved
        /// in a build.
        /// </summary>
        private ConsoleExitCode ExecuteBuildCS(IDictionary<string, string> arguments)
        {
            try
            {
                const string seqName = "BuildCS";
                long timeCallStart = DateTime.Now.Ticks;

                Process compilerProcess;
                outStream.WriteLine("Step1");
                // The compiler receives the S, T and N values that ExecuteCommand resolved and
                // wrote back into arguments.
                ConsoleExitCode exitCode = StartProcess(Constants.Uri.AssemblyCompiler, arguments, out compilerProcess);
                outStream.WriteLine("    Running Compiler ... ");
                // A null process means the start failed; a start code that still claims success is
                // replaced by GetProcessFailed.
                if (compilerProcess == null)
                {
                    if (exitCode == ConsoleExitCode.AssemblyExecutedSuccessfully)
                        exitCode = ConsoleExitCode.GetProcessFailed;
                    outStream.WriteLine("    Compiler failed running: ");
                    outStream.WriteLine("        Reason: " + LabCalc.Environment.Utilities.ConsoleExitCodeExtensions.GetDescription(exitCode));
                    ReportErrorFromApplication(Constants.Uri.AssemblyCompiler, exitCode);
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }

                // Waits while polling for cancellation and console signals, then maps the
                // compiler's exit code.
                exitCode = (ConsoleExitCode)WaitForExitOrTerminateOnSignal(compilerProcess, Constants.Uri.AssemblyCompiler);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    ReportErrorFromApplication(Constants.Uri.AssemblyCompiler, exitCode);
                    ReportFailedSequence(seqName, exitCode);
                    return exitCode;
                }
                // The duration covers the whole build from before the compiler was started.
                int duration = (int)((DateTime.Now.Ticks - timeCallStart) / TimeSpan.TicksPerMillisecond);
                outStream.WriteLine(string.Format(SequenceFinishedSuccessfully, seqName, (duration / 1000.0)));
                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        // //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the name of the importer. It is stored in the value with the key named &quot;Import&quot; in the application.ini file.
        /// </summary>
        // ...........................................................................
        private string GetImporterName()
        {
            // Reads the Import key of the General section, with the ITest importer as the default
            // for a missing key.
            try
            {
                string foundImporter = LocalCore.ApplicationSettings.LocalIniFileAccessor.FileSettings.GetKey("General", "Import", Constants.Uri.ImporterITest);
                // A name without an entry in LabCalcAssemblyPaths falls back to the ITest
                // importer, so callers can index that map with the result without a missing key;
                // for example Import=Unknown gives the ITest importer.
                if (!Deployment.LabCalcAssemblyPaths.ContainsKey(foundImporter))
                {
                    // On bogus string redirect to ITest by default.
                    foundImporter = Constants.Uri.ImporterITest;
                }
                return foundImporter;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                // A failure reading the settings also yields the ITest importer, so the sequence
                // still has an executable to start.
                return Constants.Uri.ImporterITest;
            }
        }
        // //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the name of the exporter. It is stored in the value with the key named &quot;Export&quot; in the application.ini file.
        /// </summary>
        // ...........................................................................
        private string GetExporterName()
        {
            try
            {
                // Reads the Export key of the General section with the ITest exporter as default,
                // falling back the same way for unknown names.
                string foundExporter = LocalCore.ApplicationSettings.LocalIniFileAccessor.FileSettings.GetKey("General", "Export", Constants.Uri.ExporterITest);
                if (!Deployment.LabCalcAssemblyPaths.ContainsKey(foundExporter))
                {
                    // On bogus string redirect to ITest by default.
                    foundExporter = Constants.Uri.ExporterITest;
                }
                return foundExporter;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                // A failure reading the settings also yields the ITest exporter.
                return Constants.Uri.ExporterITest;
            }
        }

        /// <summary>
        /// Return modified copy of original dictionary. Value for targetKey will be the same as value for sourceKey from original dictionary.
        /// </summary>
        /// <param name="args">dictionary with commandline arguments</param>
        /// <param name="sourceKey">key to be copied as value for targetKey</param>
        /// <param name="targetKey">key whose value be overriden by value of sourceKey</param>
        /// <returns>modified copy if sourceKey exists with a value, null otherwise</returns>
        // -------------------------------------------------------------------------
        private IDictionary<string, string> GetArgsModifiedCopy(IDictionary<string, string> args, string sourceKey, string targetKey)
        {
            // Copies the arguments with targetKey set to the value of sourceKey, or returns null
            // when that value is missing or empty.
            try
            {
                // For example M "a.map" and MO "b.map" give a copy with M "b.map"; an empty MO
                // returns null, and the caller then uses the original with M "a.map".
                if (null != args && args.ContainsKey(sourceKey) && !String.IsNullOrEmpty(args[sourceKey]))
                {
                    string mapFile = args[sourceKey];
                    // A copy is made so the caller's dictionary keeps its own M value for the
                    // later steps of the sequence.
                    IDictionary<string, string> argsModified = new Dictionary<string, string>(args);
                    if (!argsModified.ContainsKey(targetKey))
                        argsModified.Add(targetKey, mapFile);
                    else
                        argsModified[targetKey] = mapFile;
                    return argsModified;
                }
                return null;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                // Returning null on failure makes the caller use the unmodified arguments.
                return null;
            }
        }

        /// <summary>
        /// Tests if the Cache is still running. If no, a new Cache process will be created.
        /// </summary>
        /// <param name="arguments">The arguments for the cache.</param>
        /// <param name="cacheProcess">The running cache process.</param>
        /// <returns>The console exit code.</returns>
        // -------------------------------------------------------------------------
        private ConsoleExitCode StartCache(IDictionary<string, string> arguments, out Process cacheProcess)
        {
            // cacheProcess is null on every failure path and set on every success path, which
            // ExecuteProcess relies on when it checks the cache after a step.
            cacheProcess = null;
            try
            {
                ConsoleExitCode exitCode;
                // Any process under the cache name, including one hosted by mono, counts as
                // running; the first one found is used and its session settings are not compared
                // with this call's.
                Process[] cacheProcesses = GetProcessesByName(Constants.Uri.CacheName);
                if (null != cacheProcesses && cacheProcesses.Length > 0 && null != cacheProcesses[0])
                {
                    cacheProcess = cacheProcesses[0];
                    exitCode = ConsoleExitCode.AssemblyExecutedSuccessfully;
                    return exitCode;
                }

                // Only a newly started cache reaches the checks and the startup wait below.
                outStream.WriteLine("    Starting Cache ... ");

                // A start failure leaves cacheProcess null; a failure code from StartProcess is
                // returned as is.
                exitCode = StartProcess(Constants.Uri.CacheName, arguments, out cacheProcess);

                if (cacheProcess == null)
                {
                    if (exitCode == ConsoleExitCode.AssemblyExecutedSuccessfully)
                        exitCode = ConsoleExitCode.GetProcessFailed;
                    return exitCode;
                }

                // A cache that exits right after starting reports its own mapped exit code, or
                // SharedLibExitedUnexpectedly if that code meant success.
                if (cacheProcess.HasExited)
                {
                    exitCode = (ConsoleExitCode)ReportCacheTerminatedUnexpectedly(cacheProcess);
                    return exitCode;
                }

                outStream.WriteLine("    Waiting For Cache to be started... ");

                // The cache gets a fixed five seconds to start up; the only readiness check is
                // that it is still running afterwards.
                Thread.Sleep(5000);
                // A cache that exits during the wait is reported the same way as one that exits at
                // once.
                if (cacheProcess.HasExited)
                {
                    exitCode = (ConsoleExitCode)ReportCacheTerminatedUnexpectedly(cacheProcess);
                    return exitCode;
                }
                outStream.WriteLine("    Cache successfully started ");
                return ConsoleExitCode.AssemblyExecutedSuccessfully;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        /// <summary>
        /// Start calculation tracker. Server will not be stopped after calculation is done.
        /// </summary>
        /// <param name="arguments">The arguments for the tracker server.</param>
        /// <param name="calcTrackerServerProcess">The started tracker server process.</param>
        /// <returns>The console exit code.</returns>
        // -------------------------------------------------------------------------
        private ConsoleExitCode StartCalculationTrackerServer(IDictionary<string, string> arguments, out Process calcTrackerServerProcess)
        {
            // Starts the tracker server unless one is running; the process is not kept and is left
            // running after this call.
            calcTrackerServerProcess = null;
            try
            {
                ConsoleExitCode exitCode = ConsoleExitCode.AssemblyExecutedSuccessfully;
                // A process found under the tracker's name counts as running, and the out process
                // then stays null.
                Process[] calcTrackerServerProcesses = GetProcessesByName(Constants.Uri.CalculationTrackerServer);
                if (null != calcTrackerServerProcesses && calcTrackerServerProcesses.Length > 0 && null != calcTrackerServerProcesses[0])
                {
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, Localizaton.Strings.Executor_TrackerServerIsRunning);
                    return ConsoleExitCode.AssemblyExecutedSuccessfully;
                }

                // The copy adds the silent flag without changing the caller's dictionary. Add
                // throws when the arguments already hold that key, and the catch then returns a
                // generic error.
                IDictionary<string, string> argsTrackerServer = new Dictionary<string, string>(arguments);
                argsTrackerServer.Add(Constants.Uri.CalculationTrackerSilentKey, string.Empty);

                // Only the log level, the port key if present and the silent flag reach the
                // server, as listed for it in CommandLineArgs.
                exitCode = StartProcess(Constants.Uri.CalculationTrackerServer, argsTrackerServer, out calcTrackerServerProcess);

                if (null == calcTrackerServerProcess)
                {
                    if (exitCode == ConsoleExitCode.AssemblyExecutedSuccessfully)
                        exitCode = ConsoleExitCode.GetProcessFailed;
                    return exitCode;
                }

                // There is no startup wait as there is for the cache: the exit check runs right
                // after the start, and an exited server reports its mapped exit code.
                if (calcTrackerServerProcess.HasExited)
                {
                    exitCode = (ConsoleExitCode)GetExitCode(calcTrackerServerProcess);
                    return exitCode;
                }
                // Here the process was started and has not exited, so the start message is logged.
                if (exitCode == ConsoleExitCode.AssemblyExecutedSuccessfully)
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, string.Format(Localizaton.Strings.Executor_StartTrackerServer));
                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        /// <summary>
        /// Executes a started process.
        /// </summary>
        /// <param name="proc">The started process.</param>
        /// <param name="procName">Name of the procedure.</param>
        /// <param name="assemblyName">Name of the assembly.</param>
        /// <param name="cacheProcess">The cache process.</param>
        /// <param name="exitCode">The resulting exit code.</param>
        // -------------------------------------------------------------------------
        private void ExecuteProcess(Process proc, string procName, string assemblyName, Process cacheProcess, ref ConsoleExitCode exitCode)
        {
            // Waits for a started child and then checks that the cache is still alive, leaving the
            // outcome in exitCode; a failure is printed and logged under assemblyName.
            try
            {
                outStream.WriteLine(string.Format("    Running {0} ... ", procName));
                // A null process means the start failed; a start code that still claims success
                // becomes GetProcessFailed so the caller's check stops the sequence.
                if (proc == null)
                {
                    if (exitCode == ConsoleExitCode.AssemblyExecutedSuccessfully)
                        exitCode = ConsoleExitCode.GetProcessFailed;
                    outStream.WriteLine(string.Format("    {0} failed running: ", procName));
                    outStream.WriteLine("        Reason: " + LabCalc.Environment.Utilities.ConsoleExitCodeExtensions.GetDescription(exitCode));
                    ReportErrorFromApplication(assemblyName, exitCode);
                    return;
                }

                // The child's mapped exit code replaces the start code, so a success here means
                // the child itself returned success.
                exitCode = (ConsoleExitCode)WaitForExitOrTerminateOnSignal(proc, procName);
                if (exitCode != ConsoleExitCode.AssemblyExecutedSuccessfully)
                {
                    outStream.WriteLine(string.Format("    {0} failed running: ", procName));
                    outStream.WriteLine("        Reason: " + LabCalc.Environment.Utilities.ConsoleExitCodeExtensions.GetDescription(exitCode));
                    ReportErrorFromApplication(assemblyName, exitCode);
                    return;
                }

                // After a successful step a dead cache still fails the sequence. cacheProcess is
                // non-null here in every sequence, because StartCache only succeeds with a
                // process.
                if (cacheProcess.HasExited)
                {
                    exitCode = ReportCacheTerminatedUnexpectedly(cacheProcess);
                    outStream.WriteLine("    Importer failed running: ");
                    outStream.WriteLine("        Reason: " + LabCalc.Environment.Utilities.ConsoleExitCodeExtensions.GetDescription(exitCode));
                    return;
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                // An exception while waiting becomes a generic executor error in the caller's exit
                // code.
                exitCode = ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        // -------------------------------------------------------------------------
        /// <summary>
        /// Reports a failed sequence.
        /// </summary>
        /// <param name="seqName">The sequence name.</param>
        /// <param name="exitCode">exit code</param>
        // -------------------------------------------------------------------------
        private void ReportFailedSequence(string seqName, ConsoleExitCode exitCode)
        {
            // Prints the aborted sequence and the description of its exit code; it does not log
            // and does not change the caller's result.
            try
            {
                outStream.WriteLine(string.Format("Sequence '{0}' aborted/failed", seqName));
                outStream.WriteLine("    Reason: " + LabCalc.Environment.Utilities.ConsoleExitCodeExtensions.GetDescription(exitCode));
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                exitCode = ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }
        // //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Starts a process and returns the started process.
        /// </summary>
        /// <param name="appName">Name of the application file.</param>
        /// <param name="inputArguments">The arguments for the application</param>
        /// <param name="resProcess">The start process object</param>
        /// <returns>The console exit code of the start attempt.</returns>
        // ...........................................................................
        private ConsoleExitCode StartProcess(string appName, IDictionary<string, string> inputArguments, out Process resProcess)
        {
            // The quoting runs outside the try, so an exception from it reaches the calling
            // sequence's own catch instead of the one below.
            IDictionary<string, string> arguments = FixKeys(inputArguments);

            resProcess = null;

            try
            {
                // Check the integrity of the passed value.
                if (!Deployment.LabCalcAssemblyPaths.ContainsKey(appName)
                    || !CommandLineArgs.ContainsKey(appName))
                {
                    // The name must be known both to the deployment map, which gives the folder,
                    // and to CommandLineArgs, which gives the key list; otherwise FileNotFound is
                    // returned before any process object exists.
                    string message = string.Format(Localizaton.Strings.ExecutorErrorAppNotFound, appName);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);
                    return ConsoleExitCode.FileNotFound;
                }

                //Build new execution path: /../LabCalc/Binary/assemblyFolder/assemblyName
                string appFullName = Path.GetFullPath(Path.Combine(Deployment.PathToRootFolderLabCalc, Constants.FrameworkProperties.BinaryFolderDefaultName) + Path.DirectorySeparatorChar) + Deployment.LabCalcAssemblyPaths[appName] + appName + ".exe";

                // Check whether the executables are in place.
                if (!File.Exists(appFullName))
                {
                    // A missing executable returns FileExecutablesNotFound before any process
                    // object is created.
                    string message = string.Format(Localizaton.Strings.Executor_The_file_system_is_missing_the_necessary_executables_0, appFullName);
                    LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);
                    return ConsoleExitCode.FileExecutablesNotFound;
                }
                // The process object is created before the arguments are checked; it is started
                // only after the whole command line has been built.
                resProcess = new Process();
                resProcess.StartInfo.FileName = appFullName;

                StringBuilder callStringBuilder = new StringBuilder();
                // Keys are written in the order of the executable's list. For the calculator that
                // is I, Ssid, Tdb, Udb, CS, L, N, each as "switch value " with the value already
                // quoted by FixKeys where needed.
                foreach (string key in CommandLineArgs[appName])
                {
                    // Check mapped value.
                    if (!arguments.ContainsKey(key))
                    {
                        // These four keys are optional and are left out when absent; any other
                        // missing key returns AssemblyCommandLineError before the process is
                        // started.
                        if (key == Constants.Uri.KeyAllCh || key == Constants.Uri.CleanDB || key == Constants.Uri.CalculationTrackerPortKey || key == Constants.Uri.CalculationTrackerSilentKey)
                            continue;  // Not provided assume default.

                        string message = string.Format(Localizaton.Strings.RequiredOptionMissing_, key);
                        LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, message);

                        return ConsoleExitCode.AssemblyCommandLineError;
                    }
                    // The switch text comes from Settings.Parameter; a key with an empty value,
                    // such as the clean or silent flag, is written as its switch followed by an
                    // empty value.
                    LabCalc.Environment.Settings.Parameter rule = new Settings.Parameter(key);
                    callStringBuilder.Append(string.Format("{0} {1} ", rule.Name, arguments[key]));
                }
                // The trailing space left by the last pair remains part of the argument string.
                resProcess.StartInfo.Arguments = callStringBuilder.ToString();

                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Debug, string.Format(Localizaton.Strings.ExecutorTaskStep, @"BRARANIX.LabCalc.Executor", appName, resProcess.StartInfo.Arguments));
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Info, string.Format("StartInfo.FileName = {0}", resProcess.StartInfo.FileName));

                // With the shell not used, FileName must be the executable itself, and the child
                // runs without a console window of its own.
                resProcess.StartInfo.CreateNoWindow = true;
                resProcess.StartInfo.UseShellExecute = false;

                // Start process and wait for initialisation
                Boolean success = resProcess.Start();

                var applicationSettings = LocalCore.ApplicationSettings;

                // Check whether the process holds its own.
                if (success && !resProcess.HasExited)
                    return ConsoleExitCode.AssemblyExecutedSuccessfully;

                // A child that has already exited when checked counts as a failed start even if it
                // returned success, so StartProcess reports success only for a process that is
                // still running.
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Method, Logging.LogLevel.Info, string.Format(Localizaton.Strings.Executor_process_start_error_0, appName));
                if (resProcess != null)
                {
                    resProcess.Kill();
                    resProcess = null;
                }
                return ConsoleExitCode.ProcessStartFailed;
            }
            catch (Exception ex)
            {
                // The exception is logged at both Debug and Info level, and a started child is
                // killed so that no orphan is left.
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Info, message);
                try
                {
                    if (resProcess != null)
                    {
                        resProcess.Kill();
                        resProcess = null;
                    }
                }
                catch (Exception) {}
                // A failed kill is ignored, and the caller receives a generic error with a null
                // process.
                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }

        // //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Terminates the cache and returns its exit code.
        /// </summary>
        /// <param name="cacheProcess">The cache process.</param>
        /// <returns>the exit code for over all exit</returns>
        // ...........................................................................
        private ConsoleExitCode TerminateCache(Process cacheProcess)
        {
            outStream.WriteLine("Stopping Cache...");
            return (ConsoleExitCode)this.TerminateOnSignal(cacheProcess, Constants.Uri.CacheName);
        }

        private ConsoleExitCode ReportCacheTerminatedUnexpectedly(Process cacheProcess)
        {
            // Reports a cache found exited during a sequence; an exited cache is always a failure,
            // so a mapped success code is replaced by SharedLibExitedUnexpectedly.
            try
            {
                outStream.WriteLine("    Cache terminated unexpectedly!");
                // GetExitCode maps the cache's raw status to a ConsoleExitCode before the success
                // check.
                ConsoleExitCode exitCode = (ConsoleExitCode)GetExitCode(cacheProcess);
                if (exitCode == ConsoleExitCode.AssemblyExecutedSuccessfully)
                    exitCode = ConsoleExitCode.SharedLibExitedUnexpectedly;
                ReportErrorFromApplication("BRARANIX.LabCalc.Cache", exitCode);
                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);

                return ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }
        private void ReportErrorFromApplication(string appName, ConsoleExitCode exitCode)
        {
            // Logs the failing application's exit code as a number and as a name, then the folder
            // under which its files are expected.
            try
            {
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug,
                    string.Format(Localizaton.Strings.ExecutorTerminated, appName, (int)exitCode, exitCode.ToString()));
                // The folder is the parent of the log location joined with the application's
                // deployment map entry; a name missing from the map throws, and the catch logs
                // that instead of the details line.
                string appBinaryPath = Path.GetFullPath(Path.Combine(LocalCore.Logger.LogLocation, "..") + Path.DirectorySeparatorChar) + Deployment.LabCalcAssemblyPaths[appName];
                string strAppNameMappedPath = string.Format(Localizaton.Strings.ExecutorTerminatedDetails, appName, appBinaryPath);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Error, Logging.LogLevel.Debug, strAppNameMappedPath);
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);
            }
        }

        private void SetConsoleCtrlHandler()
        {
            // Cleared on each ExecuteCommand call, so a signal from an earlier call does not abort
            // the children of this one.
            exitSignal = false;
            // Each call combines another Handler into the stored delegate, and the combined
            // delegate is then registered with the console.
            _handler += new EventHandler(Handler);
            SetConsoleCtrlHandler(_handler, true);
        }

        // //////  calback function prototype
        /// <summary>
        /// This function handles the console close event.
        /// </summary>
        /// <param name="sig">flags indicating the source of the signal</param>
        /// <returns>always true, the signal is handled</returns>
        // ...........................................................................
        private bool Handler(CtrlType sig)
        {
            // Logs the external stop and raises the flag; the wait loop sees it within about a
            // second and hands the running child to TerminateOnSignal.
            LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, Localizaton.Strings.Cache_ExitingsystemduetoexternalCTRLCorprocesskillorshutdown);

            // Returning true marks the signal as handled, so the default handling for Ctrl+C and
            // Ctrl+Break does not end the executor; the executor ends its children itself through
            // the flag.
            exitSignal = true;
            return true;
        }

        /// <summary>
        /// Terminates process on signal.
        /// </summary>
        /// <param name="proc">The processing instance.</param>
        /// <param name="appName">Name of the app.</param>
        /// <returns>The exit code of the terminated process.</returns>
        // -------------------------------------------------------------------------
        private int TerminateOnSignal(Process proc, string appName)
        {
            // Asks a helper executable to end the process and waits for both, killing them when
            // they do not finish in time. The result is the child's mapped exit code,
            // ProcessKilledAfterTimeout or UnknownException.
            int exitCode;
            try
            {
                // The helper's path is built by plain concatenation: <root>\<binary
                // folder>\<shared folder>\<helper name><exe extension>.
                string terminationProxy = Deployment.PathToRootFolderLabCalc + Path.DirectorySeparatorChar + Constants.FrameworkProperties.BinaryFolderDefaultName + Path.DirectorySeparatorChar + Constants.FrameworkProperties.SharedFolderDefaultName + Path.DirectorySeparatorChar + Constants.FrameworkProperties.FileNameTerminationProxy + Constants.FrameworkProperties.ExeFileDefaultExtension;
                int processId = proc.Id;
                // The helper receives only the target's process id as its argument.
                Process terminatorProcess = Process.Start(terminationProxy, processId.ToString());

                // The helper has 10 seconds. When it does not finish, both it and the target are
                // killed, with kill failures ignored, and ProcessKilledAfterTimeout is returned.
                if (!terminatorProcess.WaitForExit(10000))
                {
                    outStream.WriteLine("Proxy to terminate process not finished in time! Killing the proxy and the terminating process.");
                    try { terminatorProcess.Kill(); }
                    catch { ; }
                    try { proc.Kill(); }
                    catch { ; }
                    exitCode = (int)ConsoleExitCode.ProcessKilledAfterTimeout;
                    return exitCode;
                }

                outStream.WriteLine(string.Format("Waiting for {0} to shut down...", appName));
                // The target gets another 10 seconds after the helper finishes, so ending a child
                // can take about 20 seconds before a forced kill.
                if (proc.WaitForExit(10000))
                {
                    outStream.WriteLine(string.Format("{0} shut down successfully.", appName));
                    // The target's mapped exit code is returned, so a child that stops cleanly on
                    // request can still report success.
                    exitCode = GetExitCode(proc);
                }
                else
                {
                    outStream.WriteLine(string.Format("{0} didn't shut down within maximum timeout, killing process...", appName));
                    try { proc.Kill(); }
                    catch { ; }
                    // A forced kill always reports ProcessKilledAfterTimeout, whatever status the
                    // killed process leaves behind.
                    exitCode = (int)ConsoleExitCode.ProcessKilledAfterTimeout;
                }
                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Info, message);
                if (proc != null)
                {
                    try { proc.Kill(); }
                    catch { ; }
                    proc = null;
                }
                // Any exception while terminating gives UnknownException (-65566).
                exitCode = (int)ConsoleExitCode.UnknownException;
                // Any exception here, such as a missing helper executable, kills the target if it
                // exists and returns UnknownException.
                return exitCode;
            }
        }

        #endregion

        #endregion // Methods

        #region Internal use -------------------------------------------------

        // ---------------------------------------------------------------------------
        /// <summary>
        /// Waits for exit or terminates on signal.
        /// </summary>
        /// <param name="proc">The proc.</param>
        /// <param name="appName">Name of the app.</param>
        /// <returns>The exit code of the process.</returns>
        // ---------------------------------------------------------------------------
        private int WaitForExitOrTerminateOnSignal(Process proc, string appName)
        {
            // Polls the child until it exits or a stop is requested; a stop hands it to
            // TerminateOnSignal. The result is an int for the caller to cast to ConsoleExitCode.
            try
            {
                // WaitForExit(1000) returns early when the child exits, so each pass lasts at most
                // one second. A cancellation requested 0.3 seconds into a pass is seen when that
                // pass ends at the one-second mark.
                while (!proc.HasExited)
                {
                    // A cancelled token raises the shared flag, which stays set for the rest of
                    // this ExecuteCommand call.
                    if (canToken.IsCancellationRequested)
                        exitSignal = true;
                    if (exitSignal)
                        break;

                    proc.WaitForExit(1000);
                }
                // The child is terminated only when the flag is set; otherwise it has exited and
                // its mapped exit code is returned.
                int exitCode = (exitSignal) ? TerminateOnSignal(proc, appName) : GetExitCode(proc);

                // The check runs on the mapped code, so it applies only when the mapping left 99
                // as it was; such a code is reported as CanceledByUser.
                if (exitCode == 99)
                    exitCode = (int)ConsoleExitCode.CanceledByUser;

                return exitCode;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Debug, message);
                LocalCore.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.Info, message);
                if (proc != null)
                {
                    proc.Kill();
                    proc = null;
                }
                // An exception while waiting kills the child and returns a generic executor error.
                return (int)ConsoleExitCode.GenericErrorReturnedByExecutor;
            }
        }
        /// <summary>
        /// A POSIX exit status keeps only the low byte of the code a child returned: the ConsoleExitCode
        /// with that low byte is the one meant. Other codes are returned as they are.
        /// </summary>
        private static int GetExitCode(Process proc)
        {
            // Enum.GetValues lists values in ascending unsigned order, and the first value whose
            // low byte equals the status wins. For example, if a value 260 (low byte 4) were the
            // first with that low byte, a status of 4 would return 260. Reading ExitCode requires
            // the process to have exited.
            foreach (int value in Enum.GetValues(typeof(ConsoleExitCode)))
                if ((value & 0xFF) == proc.ExitCode) return value;
            // A status outside 0 to 255, such as a negative code, can never equal a low byte and
            // is returned unchanged.
            return proc.ExitCode;
        }
        /// <summary>
        /// Under Mono a program runs as "mono &lt;name&gt;.exe" and bears mono's process name: such a
        /// process is found by the program its command line starts.
        /// </summary>
        private static Process[] GetProcessesByName(string appName)
        {
            // Processes found under their own name come first, and the scan below adds those
            // hosted by mono.
            List<Process> found = new List<Process>(Process.GetProcessesByName(appName));
            foreach (Process proc in Process.GetProcesses())
            {
                try
                {
                    // The command line in /proc is NUL-separated.
                    // "/usr/bin/mono\0/opt/app/<name>.exe\0" splits to the host, the program path
                    // and an empty last entry, and it matches because the second entry's file name
                    // is <name>.exe.
                    string[] cmdLine = File.ReadAllText("/proc/" + proc.Id + "/cmdline").Split('\0');
                    // Only the first argument after the host is compared, so a host started with
                    // an option before the program path is not matched.
                    if (cmdLine.Length > 1 && Path.GetFileName(cmdLine[0]).StartsWith("mono") && Path.GetFileName(cmdLine[1]) == appName + Constants.FrameworkProperties.ExeFileDefaultExtension)
                        found.Add(proc);
                }
                catch { }
            }
            // Without /proc, or for processes whose command line cannot be read, each read throws
            // and is skipped, so the result then holds only the processes found by name.
            return found.ToArray();
        }
        private TaskName GetTaskName(string taskType)
        {
            // Parsing ignores case, so "importonly" gives ImportOnly. A string holding None or its
            // number 101 parses too, and ExecuteCommand then treats it as unknown.
            TaskName tn;
            bool tryParse = Enum.TryParse(taskType, true, out tn); // ignore case TRUE
            // TryParse also accepts numbers that name no member, such as "7"; IsDefined rejects
            // them, so only the listed tasks or None are returned.
            if (!tryParse || !Enum.IsDefined(typeof(TaskName), tn))
            {
                return TaskName.None;
            }
            return tn;
        }
        #endregion Internal use
    }
}
