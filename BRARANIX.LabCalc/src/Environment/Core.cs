namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.Threading;

    using BRARANIX.LabCalc.Calculation.Tracker;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library.Parsers;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;

    /// <summary>
    /// Core is the main entry point to LabCalc framework and every client utilizing the framework must create
    /// an instance of this class before any other calls are made.
    /// </summary>
    public sealed class Core
    {
        /// <summary>
        /// Static instance member.
        /// </summary>
        private static Core instance;

        /// <summary>
        /// Synchronization object.
        /// </summary>
        private static readonly object s_lock = new object();

        /// <summary>
        /// Unit provider lazy instantiation.
        /// </summary>
        private Lazy<IUnitProvider> unitProvider;

        /// <summary>
        /// Cache lazy instantiation.
        /// </summary>
        private Lazy<ITestDataAccessor> cache;

        /// <summary>
        /// Calculation tracker lazy instantiation.
        /// </summary>
        private Lazy<CalculationTrackerBase> tracker;

        /// <summary>
        /// Expression parser factory lazy instantiation.
        /// </summary>
        private Lazy<IExpressionParserFactory> expressionParserFactory;

        /// <summary>
        /// Prevents a default instance of the <see cref="Core"/> class from being created.
        /// </summary>
        private Core()
        {
        }

        /// <summary>
        /// Gets the static singleton instance of the core class.
        /// </summary>
        /// <value>The instance of the <see cref="Core"/> class.</value>
        public static Core Instance
        {
            get
            {
                // The first read before Initialize builds a default instance with empty arguments;
                // after that an explicit Initialize throws. The check is repeated under the lock, so
                // two first reads at once build only one instance.
                if (instance == null)
                {
                    lock (s_lock)
                    {
                        if (instance == null)
                        {
                            Initialize(new ApplicationSettings(new string[0], true));
                        }
                    }
                }

                return instance;
            }

            internal set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Initializes the <see cref="Core"/> class only once! This method is thread safe.
        /// </summary>
        /// <param name="applicationSettings">The application settings.</param>
        /// <returns>The instance of the <see cref="Core"/> class.</returns>
        public static Core Initialize(ApplicationSettings applicationSettings)
        {
            // A quick check before the lock gives a fast failure; the check is repeated inside the
            // lock because another thread may have finished initializing in between.
            if (instance != null)
            {
                throw new InvalidOperationException(Strings.CoreIsAlreadyInitialized);
            }

            lock (s_lock)
            {
                if (instance != null)
                {
                    throw new InvalidOperationException(Strings.CoreIsAlreadyInitialized);
                }

                var newCore = new Core();
                // Subsystems are built before the instance is published. Code that runs during
                // this call and reads Instance would start a second initialization.
                newCore.InitializeSubsystems(applicationSettings);
                Interlocked.Exchange(ref instance, newCore);
            }

            return instance;
        }

        /// <summary>
        /// Creates equation accessor.
        /// </summary>
        /// <returns>Equation accessor</returns>
        public static IEquationAccessor CreateEquationAccessor()
        {
            return EnvironmentInitializer.InstantiateDescendant<IEquationAccessor>("BRARANIX.LabCalc.Equation.Library.StorageXML.dll", "BRARANIX.LabCalc.Equation.Library.StorageXML.EquationLibrary");
        }

        /// <summary>
        /// Gets or sets the expression parser factory.
        /// </summary>
        public static IExpressionParserFactory ExpressionParserFactory
        {
            get
            {
                return Instance.expressionParserFactory.Value;
            }

            set
            {
                // The value is wrapped in a Lazy so reads keep going through .Value. Setting it
                // replaces the factory built at startup, even if that factory was never created.
                Instance.expressionParserFactory = new Lazy<IExpressionParserFactory>(() =>
                {
                    return value;
                });
            }
        }

        /// <summary>
        /// Creates a new stand-alone instance initialized with the application settings.
        /// </summary>
        /// <param name="applicationSettings">The application settings.</param>
        /// <returns>The new instance.</returns>
        public static Core StandAloneInitialize(ApplicationSettings applicationSettings)
        {
            // The lock only keeps this from running at the same time as Initialize; the new core
            // is not stored in Instance, so several separate cores can exist.
            lock (s_lock)
            {
                var newCore = new Core();
                newCore.InitializeSubsystems(applicationSettings);
                return newCore;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to request abort the execution.
        /// </summary>
        public bool RequestAbort { get; set; }

        /// <summary>
        /// Gets the logger instance.
        /// </summary>
        /// <value>The instance of the <see cref="Logger"/> class.</value>
        public Logger Logger { get; private set; }

        /// <summary>
        /// Gets the instance of <see cref="IUnitProvider"/> which provides access to the generic unit transformation.
        /// </summary>
        /// <value>The instance of the <see cref="IUnitProvider"/> interface.</value>
        public IUnitProvider UnitProvider
        {
            get
            {
                // Reading .Value runs the factory here, so any error from loading the assembly
                // surfaces on first access, and a null provider is reported as not initialized.
                if (this.unitProvider == null || this.unitProvider.Value == null)
                {
                    throw new LabCalcException(string.Format(Strings.UnitProviderWasNotInitialized, string.Empty), ConsoleExitCode.UnknownException);
                }

                return this.unitProvider.Value;
            }

            set
            {
                this.unitProvider = new Lazy<IUnitProvider>(() =>
                {
                    return value;
                });
            }
        }

        /// <summary>
        /// Gets the static singleton instance of the cache class.
        /// </summary>
        /// <value>The instance of the <see cref="ITestDataAccessor"/> interface.</value>
        /// <exception cref="LabCalcException">Cache is not initialized.</exception>
        public ITestDataAccessor Cache
        {
            get
            {
                if (this.cache == null || this.cache.Value == null)
                {
                    throw new LabCalcException(Strings.CacheIsNotInitialized, ConsoleExitCode.UnknownException);
                }

                return this.cache.Value;
            }

            set
            {
                this.cache = new Lazy<ITestDataAccessor>(() =>
                {
                    return value;
                });
            }
        }
        
        /// <summary>
        /// Gets instance of type <see cref="CalculationTrackerBase"/> specified in the application settings.
        /// </summary>
        public CalculationTrackerBase Tracker
        {
            get
            {
                // Unlike UnitProvider and Cache, there is no null check here; a failed factory
                // rethrows the original exception to the caller.
                return this.tracker.Value;
            }

            set
            {
                this.tracker = new Lazy<CalculationTrackerBase>(() =>
                {
                    return value;
                });
            }
        }

        /// <summary>
        /// Gets the application settings.
        /// </summary>
        /// <value>
        /// The application settings.
        /// </value>
        public ApplicationSettings ApplicationSettings { get; private set; }

        /// <summary>
        /// Gets or sets the current section for computation and transformations purposes.
        /// </summary>
        /// <value>The current section.</value>
        public Section CurrentSection { get; set; }

        /// <summary>
        /// Initializes subsystems.
        /// </summary>
        /// <param name="applicationSettings">The application settings.</param>
        private void InitializeSubsystems(ApplicationSettings applicationSettings)
        {
            this.ApplicationSettings = applicationSettings;
            // The logger is built first and eagerly, so the lazy subsystems after it can log. The
            // other four only store factories and do not load anything until first use.
            this.Logger = this.ConstructLogger(applicationSettings);
            this.ConstructUnitProvider(applicationSettings);
            this.ConstructCache(applicationSettings);
            this.ConstructCalculationTracker(applicationSettings);
            this.ConstructExpressionParserFactory(applicationSettings);
        }

        /// <summary>
        /// Constructs a new logger.
        /// </summary>
        /// <param name="applicationSettings">The application settings.</param>
        /// <returns>A new <see cref="Logger"/> instance.</returns>
        public Logger ConstructLogger(ApplicationSettings applicationSettings)
        {
            LogLevel loggingLevel;
            // A missing or unknown level falls back to StandardLocalAndCalculationTracker; the
            // tracker below parses the same setting the same way.
            if (!Enum.TryParse(applicationSettings.KeyL, out loggingLevel))
            {
                loggingLevel = LogLevel.StandardLocalAndCalculationTracker;
            }

            var loggerAssemblyName = applicationSettings.SharedOptions[Constants.Uri.LogAssemblyKey];

            int maximumLogEntriesStored;
            // If the history size is missing or not a number, TryParse leaves it at 0.
            int.TryParse(applicationSettings.SharedOptions[Constants.Uri.LogHistorySizeKey], out maximumLogEntriesStored);

            string pathToTraceFolder = null;
            Logger newLogger = null;
            try
            {
                pathToTraceFolder = Deployment.GetPathToTraceFolder(applicationSettings.KeyInstanceName);
                newLogger = EnvironmentInitializer.InstantiateDescendant<Logger>(loggerAssemblyName, null, loggingLevel, applicationSettings.KeySsid, applicationSettings.KeyInstanceName, pathToTraceFolder, maximumLogEntriesStored);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
                // If the configured logger cannot be created, TraceLogger is used so startup never
                // fails for lack of a logger; pathToTraceFolder may still be null if resolving it
                // was the part that threw.
                newLogger = new TraceLogger(loggingLevel, applicationSettings.KeySsid, applicationSettings.KeyInstanceName, pathToTraceFolder);
            }

            newLogger.WriteApplicationStartUpHeader();
            return newLogger;
        }

        /// <summary>
        /// Constructs a unit provider.
        /// </summary>
        /// <param name="applicationSettings">The application settings.</param>
        /// <returns>The constructed instance of <see cref="Lazy{IUnitProvider}"/></returns>
        public Lazy<IUnitProvider> ConstructUnitProvider(ApplicationSettings applicationSettings)
        {
            this.unitProvider = new Lazy<IUnitProvider>(() =>
            {
                string unitConverterAssemblyPath = applicationSettings.SharedOptions[Constants.Uri.UnitTransformationAssemblyKey];
                string unitConverterHostType = applicationSettings.SharedOptions[Constants.Uri.UnitTransformationTypeKey];

                string unitDatabaseFile = null;

                try
                {
                    // The unit database argument "-udb" is optional; a missing key leaves it null,
                    // and the catch covers any error on the lookup itself, for example a null
                    // arguments collection.
                    applicationSettings.CommandLineArguments.TryGetValue("-udb", out unitDatabaseFile);
                }
                catch
                {
                }

                return EnvironmentInitializer.InstantiateDescendant<IUnitProvider>(unitConverterAssemblyPath, unitConverterHostType, unitDatabaseFile);
            });

            return this.unitProvider;
        }

        /// <summary>
        /// Constructs a test data accessor.
        /// </summary>
        /// <param name="applicationSettings">The application settings.</param>
        /// <returns>The constructed instance of <see cref="ITestDataAccessor"/></returns>
        public Lazy<ITestDataAccessor> ConstructCache(ApplicationSettings applicationSettings)
        {
            this.cache = new Lazy<ITestDataAccessor>(() =>
            {
                // The "as" cast gives null instead of throwing when the COM object does not
                // implement the interface; that case is reported as CacheNotRegistered.
                ITestDataAccessor cacheAccessor = new TestDataAccessorCOMobject() as ITestDataAccessor;
                if (cacheAccessor == null)
                {
                    throw new LabCalcException(Strings.Cannot_create_COM_TestDataAccessor, ConsoleExitCode.CacheNotRegistered);
                }

                return cacheAccessor;
            });

            return this.cache;
        }

        /// <summary>
        /// Constructs an expression parser factory.
        /// </summary>
        /// <param name="applicationSettings">The application settings.</param>
        /// <returns>The constructed instance of <see cref="IExpressionParserFactory"/></returns>
        public Lazy<IExpressionParserFactory> ConstructExpressionParserFactory(ApplicationSettings applicationSettings)
        {
            this.expressionParserFactory = new Lazy<IExpressionParserFactory>(() =>
            {
                return EnvironmentInitializer.InstantiateDescendant<IExpressionParserFactory>("BRARANIX.LabCalc.Equation.Library.dll", "BRARANIX.LabCalc.Equation.Library.Parsers.ExpressionParserFactory");
            });

            return this.expressionParserFactory;
        }

        /// <summary>
        /// Constructs a calculation tracker.
        /// </summary>
        /// <param name="applicationSettings">The application settings.</param>
        /// <returns>The constructed instance of <see cref="CalculationTrackerBase"/></returns>
        public Lazy<CalculationTrackerBase> ConstructCalculationTracker(ApplicationSettings applicationSettings)
        {
            this.tracker = new Lazy<CalculationTrackerBase>(() =>
            {
                ApplicationType applicationType = ApplicationType.Undefined;
                // Only these five executable names map to a specific type; any other executable
                // gets Undefined.
                switch (Deployment.ExeAssemblyName)
                {
                    case "BRARANIX.LabCalc.ImporterASCII": applicationType = ApplicationType.ImporterASCII; break;
                    case "BRARANIX.LabCalc.ImporterITest": applicationType = ApplicationType.ImporterDAT; break;
                    case "BRARANIX.LabCalc.Calculator": applicationType = ApplicationType.CalculatorGeneric; break;
                    case "BRARANIX.LabCalc.ExporterASCII": applicationType = ApplicationType.ExporterASCII; break;
                    case "BRARANIX.LabCalc.ExporterITest": applicationType = ApplicationType.ExporterDAT; break;
                }

                string trackerAssembly = string.Empty;
                // Tracker settings that are missing are passed as empty strings, not null, and the
                // tracker type itself has to handle them.
                if (applicationSettings.SharedOptions.ContainsKey(Constants.Uri.CalculationTrackerAssemblyKey))
                {
                    trackerAssembly = applicationSettings.SharedOptions[Constants.Uri.CalculationTrackerAssemblyKey];
                }

                string trackerType = string.Empty;
                if (applicationSettings.SharedOptions.ContainsKey(Constants.Uri.CalculationTrackerTypeKey))
                {
                    trackerType = applicationSettings.SharedOptions[Constants.Uri.CalculationTrackerTypeKey];
                }

                string trackerHost = string.Empty;
                if (applicationSettings.SharedOptions.ContainsKey(Constants.Uri.CalculationTrackerHostKey))
                {
                    trackerHost = applicationSettings.SharedOptions[Constants.Uri.CalculationTrackerHostKey];
                }

                string trackerPort = string.Empty;
                if (applicationSettings.SharedOptions.ContainsKey(Constants.Uri.CalculationTrackerPortKey))
                {
                    trackerPort = applicationSettings.SharedOptions[Constants.Uri.CalculationTrackerPortKey];
                }

                string trackerTimeout = string.Empty;
                if (applicationSettings.SharedOptions.ContainsKey(Constants.Uri.CalculationTrackerTimeoutKey))
                {
                    trackerTimeout = applicationSettings.SharedOptions[Constants.Uri.CalculationTrackerTimeoutKey];
                }

                string dumpLength = string.Empty;
                if (applicationSettings.SharedOptions.ContainsKey(Constants.Uri.DumpLengthToWriteKey))
                {
                    dumpLength = applicationSettings.SharedOptions[Constants.Uri.DumpLengthToWriteKey];
                }

                string customPath = string.Empty;
                // "-n" supplies an optional custom path for the tracker; empty when it is not
                // given.
                if (applicationSettings.CommandLineArguments.ContainsKey("-n"))
                {
                    customPath = applicationSettings.CommandLineArguments["-n"];
                }

                LogLevel logLevel;
                if (!Enum.TryParse(applicationSettings.KeyL, out logLevel))
                {
                    logLevel = LogLevel.StandardLocalAndCalculationTracker;
                }

                CalculationTrackerBase createdTracker = null;
                try
                {
                    createdTracker = EnvironmentInitializer.InstantiateDescendant<CalculationTrackerBase>(trackerAssembly, trackerType, applicationType, applicationSettings.KeyInstanceName, applicationSettings.KeySsid, customPath, trackerHost, trackerPort, trackerTimeout, dumpLength, logLevel);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.ToString());
                    // The error is written to Trace because the logger may not cover this case,
                    // then rethrown. A Lazy created with default settings caches the exception, so
                    // every later read of Tracker throws it again.
                    throw;
                }

                return createdTracker;
            });

            return this.tracker;
        }
    }
}
