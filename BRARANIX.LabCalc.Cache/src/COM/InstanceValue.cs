/*
 * Holds the cached state of one named instance: a dictionary of open TestValue objects keyed by
 * test URI, a reference count, and a last-use time that together decide when the instance may be
 * unloaded. Callers get instances through Manager, which calls AddRef. NowInUse and Lock refresh
 * the idle timer, and CanUnload reports true once no reference is held and the idle span has
 * passed. Tests enter the dictionary through GetOrCreateTestValue or ReadTest, which look in the
 * cache first and then create or load, and they leave it through DeleteTest. InitializeInstance
 * must run before ReadAllTests, because ReadAllTests reads from the folder it sets.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using BRARANIX.LabCalc.Environment.Logging;

using System.Security.Permissions;
using System.Collections.Generic;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using System.IO;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    [Serializable]
    [ComVisible(false)]
    public class InstanceValue
    {
        /// <summary>
        /// C:\Data\{Instance}
        /// </summary>
        public static readonly string LocationInstanceFolder = Path.Combine("{0}", "Data", "{1}");

        /// <summary>
        /// C:\Data\{TopName}\CalculationResults\{FileName}\TestData\{TestUri}
        /// </summary>
        public const string LocationTestFolder = @"{0}\Data\{1}\CalculationResults\{2}\TestData\{3}\";
        /// <summary>
        /// Keyed by the test's CurrentUri string (see ComputeKeyForTest); FindTest,
        /// FindTestByFolder, AddTest and RemoveTest recreate it when it is null.
        /// </summary>
        public Dictionary<string, TestValue> _tests = new Dictionary<string, TestValue>();
        internal int DebugLevelOnSave = 0;

        /// <summary>
        /// Handed out by Lock so callers can synchronize their work on this instance; no method of
        /// this class locks it itself.
        /// </summary>
        private object lock_workWithInstance = new object();
        internal string _instanceFolder;
        internal BRARANIX.LabCalc.Environment.Core _core;

        // Activity
        int _accessCount = 0;
        /// <summary>
        /// Starts at construction time, so a new instance with no references still waits a full
        /// unload span before CanUnload returns true.
        /// </summary>
        internal DateTime _lastInstanceDataUsage = DateTime.Now;

        /// <summary>
        /// Refreshes the idle timer before returning the lock object, so taking the lock counts as
        /// use of the instance.
        /// </summary>
        internal object Lock()
        {
            NowInUse();
            return lock_workWithInstance;
        } // ~Lock

        /// <summary>
        /// Manager.GetOrCreateInstance calls this under its own lock each time it hands the
        /// instance out; Manager.Disconnect calls ReleaseRef under the same lock.
        /// </summary>
        public void AddRef()
        {
            _accessCount++;
        }

        public void ReleaseRef()
        {
            _accessCount--;
        }

        internal void NowInUse()
        {
            _lastInstanceDataUsage = DateTime.Now;
        }

        /// <summary>
        /// Null or blank names become "NoInstance". Manager passes the caller's original casing
        /// here, though it keys the instance by the upper-case form.
        /// </summary>
        internal InstanceValue(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                name = "NoInstance";

            Name = name;
        }


        public string Name { get; private set; }

        public int Count
        {
            get
            {
                return _accessCount;
            }
        }
        /// <summary>
        /// Returns the seconds left before the idle span runs out, with two decimals. For a span of
        /// 300 s and a last use 210 s ago it returns "90.00", and the value turns negative once the
        /// span has passed.
        /// </summary>
        internal string TimeToUnload()
        {
            return ((_lastInstanceDataUsage + Constants.Cache.TimeForInstanceDataUnload) - DateTime.Now).TotalSeconds.ToString("F2");
        }

        /// <summary>
        /// True only when no reference is held (Count below 1) and the last use is older than the
        /// unload span; any exception is logged and the instance is treated as not unloadable.
        /// </summary>
        internal bool CanUnload(Logger log)
        {
            try
            {
                if (Count < 1 && _lastInstanceDataUsage + Constants.Cache.TimeForInstanceDataUnload < DateTime.Now)
                {
                    return true;
                }
            }
            catch (Exception exc)
            {
                log.WriteStdException(exc.ToString());
            }
            return false;
        }

        /// <summary>
        /// The context is not part of the key, so tests from different contexts with the same URI
        /// share one dictionary slot.
        /// </summary>
        private string ComputeKeyForTest(SsidContext context, UriHandler testUri)
        {
            return testUri.CurrentUri;
        }

        /// <summary>
        /// Exact, case-sensitive dictionary lookup on the URI string; returns null when absent.
        /// </summary>
        internal TestValue FindTest(SsidContext context, UriHandler testUri)
        {
            // Check if the test list exists first
            if (this._tests == null)
                this._tests = new Dictionary<string, TestValue>();

            TestValue foundTest = null;
            if (this._tests.TryGetValue(ComputeKeyForTest(context, testUri), out foundTest))
                return foundTest;
            return null;
        }

        /// <summary>
        /// Linear scan that returns the first test that both matches the context and has exactly
        /// this folder string; returns null if none does.
        /// </summary>
        public TestValue FindTestByFolder(SsidContext context, string testFolder)
        {
            // Check if the test list exists first
            if (this._tests == null)
                this._tests = new Dictionary<string, TestValue>();

            foreach (KeyValuePair<string, TestValue> kvp in this._tests)
            {
                if (kvp.Value.SsidMatch(context) && kvp.Value._testFolder.Equals(testFolder))
                    return kvp.Value;
            }
            return null;
        }

        /// <summary>
        /// Null tests are ignored; an existing entry with the same key is overwritten, so the last
        /// TestValue added wins.
        /// </summary>
        void AddTest(SsidContext context, TestValue theTest)
        {
            if (theTest == null) return;
            SsidHelper.TraceInfo(context, "        InstanceValue.AddTest (" + theTest.Name + ")");
            // Check if the test list exists first
            if (this._tests == null)
                this._tests = new Dictionary<string, TestValue>();

            this._tests[ComputeKeyForTest(context, UriHandler.Create(theTest.Uri))] = theTest;
        }

        /// <summary>
        /// Returns without change for a null or empty URI; the trace is written before that check,
        /// so those calls are logged too.
        /// </summary>
        void RemoveTest(SsidContext context, UriHandler testUri)
        {
            SsidHelper.TraceInfo(context, string.Format("        InstanceValue.RemoveTest ({0})", testUri));

            if (testUri == null || testUri.IsEmpty)
            {
                return;
            }

            // Check if the test list exists first
            if (this._tests == null)
                this._tests = new Dictionary<string, TestValue>();


            this._tests.Remove(ComputeKeyForTest(context, testUri));
        }

        /// <summary>
        /// Returns the cached test, or creates one and adds it to the cache; an empty URI throws
        /// ApplicationException with the context's error text.
        /// </summary>
        internal TestValue GetOrCreateTestValue(SsidContext context, UriHandler testUri)
        {
            // Check for empty name
            if (testUri.IsEmpty)
            {
                throw new ApplicationException(context.Error(Strings.Cannot_create_Test_with_Empty_name));
            }

            TestValue foundTest = FindTest(context, testUri);
            if (foundTest != null)
            {
                return foundTest;
            }

            // Create a new test and link it to the Instance
            foundTest = new TestValue(context, testUri, true);
            AddTest(context, foundTest);
            return foundTest;
        }

        /// <summary>
        /// Does nothing unless the Manager's persistent-save mode is on; otherwise it calls
        /// LeaveTest on each cached test matching the context and logs the total time in seconds.
        /// </summary>
        internal void LeaveInstance(SsidContext context)
        {
            if (!Manager.Instance.IsPersistantModeOnSave) return;
            // interval for debug only
            DateTime start = DateTime.Now;
            TimeSpan totalSave;

            totalSave = new TimeSpan();
            _core.Logger.WriteStdInfo("        InstanceValue.LeaveInstance (" + Name + ")");
            _core.Logger.WriteStdInfo("        InstanceValue.LeaveInstance (" + Name + ")");
            foreach (KeyValuePair<string, TestValue> kvp in this._tests)
            {
                if (kvp.Value.SsidMatch(context))
                    kvp.Value.LeaveTest(context);
            }

            totalSave += DateTime.Now - start;
            _core.Logger.WriteStdInfo("total_Save        = " + totalSave.TotalSeconds.ToString("F4"));
            return;

        } // ~LeaveInstance


        /// <summary>
        /// Runs only once: when _instanceFolder is already set it returns at once. A failure to
        /// create the folder is rethrown with a message built from the Manager's unique context,
        /// not the passed one.
        /// </summary>
        internal void InitializeInstance(SsidContext context, ApplicationSettings _applicationSettings)
        {
            if (!string.IsNullOrWhiteSpace(_instanceFolder)) return;

            _instanceFolder = string.Format(LocationInstanceFolder, Deployment.PathToRootFolderLabCalc, Name);

            if (!Directory.Exists(_instanceFolder))
            {
                try
                {
                    Directory.CreateDirectory(_instanceFolder);
                }
                catch (Exception exc)
                {
                    var msg = string.Format(Strings.Cannot_create_Instance_folder_because, Name, _instanceFolder, exc.Message);
                    throw new Exception(Manager.Instance.GetUniqueContext().Error(msg));
                }
            }

        }

        /// <summary>
        /// Takes a URI string, looks in the cache first, then loads from storage through
        /// TestValue.Load. A loaded test is cached under the key of its own Uri, and null is
        /// returned when loading yields nothing.
        /// </summary>
        internal TestValue ReadTest(SsidContext context, string testUri)
        {
            SsidHelper.TraceInfo(context, "        InstanceValue.ReadTest (" + testUri + ")");

            // Check for empty name
            if (string.IsNullOrWhiteSpace(testUri))
            {
                throw new ApplicationException(context.Error(Strings.Cache_URI_of_the_TestValue_cannot_be_Empty));
            }

            var uri = new UriHandler(testUri);
            var foundTest = this.FindTest(context, uri);
            if (foundTest != null)
            {
                return foundTest;
            }


            foundTest = TestValue.Load(context, uri);

            if (foundTest != null)
            {
                AddTest(context, foundTest);
                return foundTest;

            }
            return null;
        }

        /// <summary>
        /// Builds the list from two sources, both filtered by name pattern: tests on disk under
        /// CalculationResults that are not open in this context, and the open tests of this
        /// context. testRootUri is used only in the trace.
        /// </summary>
        internal List<TestValue> ReadAllTests(SsidContext context, string testRootUri, string filter)
        {
            SsidHelper.TraceInfo(context, "        InstanceValue.ReadAllTests (" + testRootUri + ")");

            // calculationResults folder
            var calcResFolder = Path.Combine(_instanceFolder, "CalculationResults");
            // read all Files from the Calc Res 
            var diTest = new DirectoryInfo(calcResFolder);
            // Get test folder names
            List<string> tests = new List<string>();
            // GetDirectories throws if the CalculationResults folder does not exist, so that
            // folder must already be present under the instance folder.
            var folders = diTest.GetDirectories();
            if (folders != null)
            {
                foreach (var folder in folders)
                {
                    tests.Add(folder.Name);
                }
            }

            // remove opened tests
            foreach (var kvp in this._tests)
            {
                if (kvp.Value.SsidMatch(context))
                {
                    // Open tests are dropped from the folder list by the folder name derived from
                    // their Uri, so each test appears once and the cached object is returned
                    // instead of a disk copy.
                    var dirName = UriHandler.GetCompatibleFolderName(kvp.Value.Uri, true, false);
                    tests.Remove(dirName);
                }
            }

            // Make the pattern match (its recreated on every call)
            var pattern = new AsterixPattern(filter);
            var res = new List<TestValue>();

            foreach (var folder in tests)
            {
                string structureFile = Path.Combine(calcResFolder, folder, "Structure.dat");
                // Each folder is expected to hold Structure.dat; folders where loading returns
                // null are skipped.
                var testValue = TestValue.LoadFromFile(context, structureFile);
                if (testValue != null)
                {
                    var uri = testValue.Uri;
                    if (pattern.Match(testValue.Name) && !string.IsNullOrWhiteSpace(uri))
                    {
                        // A new TestValue is built from the stored URI instead of returning the
                        // loaded one, and it is not added to _tests.
                        res.Add(new TestValue(context, UriHandler.Create(uri), true));
                    }
                }
            }

            // Add opened tests
            foreach (var kvp in this._tests)
            {
                if (kvp.Value.SsidMatch(context) && pattern.Match(kvp.Value.Name))
                    res.Add(kvp.Value);
            }

            return res;
        }

        /// <summary>
        /// An empty URI returns an empty string. GetOrCreateTestValue ensures a TestValue exists
        /// even for a test that was never opened, so deletion can run on it. The test is removed
        /// from the cache before its own DeleteTest runs, and that method's result is returned.
        /// </summary>
        public string DeleteTest(SsidContext context, UriHandler uri)
        {
            SsidHelper.TraceInfo(context, string.Format("        InstanceValue.DeleteTest  ({0})", uri));

            var testUri = uri;
            if (testUri.IsEmpty) return string.Empty;

            var result = GetOrCreateTestValue(context, testUri);
            // Remove from instances lists and context
            RemoveTest(context, testUri);
            return result.DeleteTest(context);
        }

    }
}
