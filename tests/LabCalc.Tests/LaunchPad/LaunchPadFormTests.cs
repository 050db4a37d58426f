namespace LabCalc.Tests.LaunchPad
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.LaunchPad;
    using BRARANIX.LabCalc.LaunchPad.Forms;
    using BRARANIX.LabCalc.LaunchPad.Models;
    using DevExpress.XtraEditors;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using static LaunchPadFixture;

    /// <summary>005: the LaunchPad window in this process, driven through its own handlers (its dialogs answered by a timer).</summary>
    [TestClass]
    public class LaunchPadFormTests
    {
        [ClassInitialize]
        public static void Init(TestContext context) => LaunchPadFixture.Init();

        /// <summary>A run leaves the Cache that it started, a child of this process, serving the instance: it ends with the test.</summary>
        [TestCleanup]
        public void EndCaches()
        {
            int self = System.Diagnostics.Process.GetCurrentProcess().Id;
            // The parent-id check limits this to Caches started by this process, so Caches of
            // other processes are left running.
            foreach (var cache in System.Diagnostics.Process.GetProcesses().Where(p => LabCalc.Tests.Executor.ExecutorTests.Stat(p.Id.ToString(), 2) == self && CommandLine(p.Id).Contains("BRARANIX.LabCalc.Cache.exe")))
                cache.Kill();
        }

        static string CommandLine(int pid)
        {
            // Arguments in cmdline are NUL-separated, and Contains still finds the executable
            // name. A process that has ended reads as empty and is skipped.
            try { return File.ReadAllText("/proc/" + pid + "/cmdline"); }
            catch (Exception) { return string.Empty; }
        }

        /// <summary>The window opens a .launch given on the process's command line: the runner must have none.</summary>
        static LaunchPadForm NewForm()
        {
            if (Environment.GetCommandLineArgs().Length > 1) Assert.Inconclusive("LaunchPadForm opens the runner's arguments as .launch files: run the tests without arguments.");
            var form = new LaunchPadForm();
            form.Show();
            return form;
        }

        static LaunchPadModel Model(LaunchPadForm form) => (LaunchPadModel)Get(form, "LaunchPadModel");

        static PageParticularProject Open(LaunchPadForm form, string launch)
        {
            Call(form, "OpenLaunchProject", launch);
            // Pages of earlier projects may still sit in the container, disposed. Exactly one live
            // page is expected.
            return form.ControlContainer.Controls.OfType<PageParticularProject>().Single(p => !p.IsDisposed);
        }

        static T Control<T>(PageParticularProject page, string name) => (T)Get(page, name);

        /// <summary>Runs the page's project as its Execute button does and waits for the run to end; returns the output panel's text.</summary>
        static string Execute(LaunchPadForm form, Func<string, bool> breakWhen = null)
        {
            LaunchPadModel model = Model(form);
            // An empty string means the run was started.
            Assert.AreEqual(string.Empty, model.Execute());
            TextBox output = (TextBox)Get(form.OutputBox, "outputBox");
            // Declared before assignment so the handler can unhook itself. It unhooks before
            // pressing again, so Break is sent only once.
            EventHandler onLine = null;
            onLine = (s, e) => { if (breakWhen(output.Text)) { output.TextChanged -= onLine; model.Execute(); } }; // the button again: Break, while the run waits for its line to show
            if (breakWhen != null) output.TextChanged += onLine;
            // Pumping lets the run's completion reach the model. On timeout, the output so far
            // becomes the failure message.
            Assert.IsTrue(Pump(() => model.CurrentExecutorProcesses.Count == 0, 300), output.Text);
            return output.Text;
        }

        [TestMethod]
        public void OpenedProject_ShowsItsFields_AndListsTheWrongOnes()
        {
            using (LaunchPadForm form = NewForm())
            {
                PageParticularProject page = Open(form, Launch("Opened"));
                Assert.AreEqual(Instance, Control<TextEdit>(page, "instanceTextEdit").Text);
                // The field name begins with U+0441, a Cyrillic letter, and is escaped so it is
                // not mistaken for a Latin c.
                Assert.AreEqual("HDDT_DEMO", Control<TextEdit>(page, "\u0441alculationSetTextEdit").Text);
                // Index 0 is calculation, since the project has a source file. Index 1 is
                // recalculation.
                Assert.AreEqual(0, Control<ComboBoxEdit>(page, "calculateRecalculateComboBoxEdit").SelectedIndex);
                Assert.AreEqual(Dat, Control<TextEdit>(page, "importFolderOrFileTextEdit").Text);
                Assert.AreEqual("*Auto", Control<TextEdit>(page, "exportFolderTextEdit").Text);
                Assert.AreEqual(Dat + ".map", Control<TextEdit>(page, "importMappingFileTextEdit").Text);
                Assert.AreEqual("Opened", Control<TextEdit>(page, "testNameTextEdit").Text);
                Assert.AreEqual("none", Control<TextEdit>(page, "unitDataBaseTextEdit").Text);
                Assert.IsTrue(Control<CheckEdit>(page, "testPersistenceCheckEdit").Checked);
                Assert.AreEqual("0 - " + Strings.LaunchPadLogLevel0, Control<ComboBoxEdit>(page, "logLevelComboBox").Text);
                // The calc set has no XML description: the page marks it, shows no command line and does not execute.
                CollectionAssert.AreEqual(new[] { "DllName" }, Control<Dictionary<string, string>>(page, "currentProjectErrors").Keys.ToArray());
                Assert.AreEqual(string.Format(Strings.CalcSetDllNotHaveXml, Path.Combine(CalcSet, "HDDT_DEMO.dll")), Control<TextEdit>(page, "\u0441alculationSetTextEdit").ErrorText);
                Assert.AreEqual(string.Empty, Control<MemoEdit>(page, "executorCommandLineMemoEdit").Text);
                Assert.IsFalse(Control<SimpleButton>(page, "executeButton").Enabled);
            }
        }

        [TestMethod]
        public void PageFields_WriteTheProject_WhichIsSaved()
        {
            using (LaunchPadForm form = NewForm())
            {
                PageParticularProject page = Open(form, Launch("Edited"));
                LaunchProject project = Model(form).CurrentProject;
                // Index 3 maps to LogLevel.Three.
                Control<ComboBoxEdit>(page, "logLevelComboBox").SelectedIndex = 3;
                Control<CheckEdit>(page, "testPersistenceCheckEdit").Checked = false;
                Control<CheckEdit>(page, "cleanTestCheckEdit").Checked = true;
                Call(page, "OnExportFolderMenuItemAuto_Click", null, EventArgs.Empty);
                Assert.AreEqual(LogLevel.Three, project.LogLevel);
                Assert.AreEqual(0, project.Persistance);
                Assert.IsTrue(project.IsCleanUpTest && project.IsDirty);
                // The trailing "*" marks the project as unsaved.
                StringAssert.EndsWith(Control<DevExpress.XtraLayout.SimpleLabelItem>(page, "calculationSettingsLabel").Text, "Edited.launch*");
                // Recalculation: the import file is emptied, and the test name may no longer be *Auto.
                Control<ComboBoxEdit>(page, "calculateRecalculateComboBoxEdit").SelectedIndex = 1;
                // The edit writes into the project on validation, so it is forced here as leaving
                // the field would do.
                Control<TextEdit>(page, "importFolderOrFileTextEdit").DoValidate();
                Assert.AreEqual(string.Empty, project.SourceLocation);
                // The refusal is shown in a modal box, so its answer has to be set up before the
                // validation that shows it.
                Func<string> refusal = Answer(DialogResult.OK);
                Control<TextEdit>(page, "testNameTextEdit").Text = "*Auto";
                Control<TextEdit>(page, "testNameTextEdit").DoValidate();
                StringAssert.Contains(refusal(), Strings.TestNameCanNotHaveAutoValueWhenSourceIsEmpty);
                Assert.AreEqual("Edited", project.TestName);

                Call(page, "OnSaveButton_Click", null, EventArgs.Empty);
                Assert.IsFalse(project.IsDirty);
                string text = File.ReadAllText(project.FullProjectPath);
                StringAssert.Contains(text, "LogLevel=3");
                // An empty source is saved as the bare key rather than dropped. ReadAllLines makes
                // the match cover the whole line.
                CollectionAssert.Contains(File.ReadAllLines(project.FullProjectPath), "SourceLocation=");
            }
        }

        [TestMethod]
        public void Execute_RunsTheProjectWithItsProgressInTheOutputPanel_AndListsItAsRecent()
        {
            string launch = Launch("Executed");
            using (LaunchPadForm form = NewForm())
            {
                PageParticularProject page = Open(form, launch);
                string output = Execute(form);
                StringAssert.Contains(output, "Sequence 'CalcTest' finished successfully");
                LaunchProject project = Model(form).CurrentProject;
                Assert.AreEqual(ConsoleExitCode.Success, project.ExitCode, output);
                string[] exported = File.ReadAllLines(Path.Combine(Data, "Export", "iTest", "Executed_HDDT_DEMO", "Executed_PhaseResults.dat"));
                // With the channel's values cycling 20..30, the min is 20 and the max is 30.
                StringAssert.EndsWith(exported[2], "\t20\t30"); // min and max of the imported channel
                Assert.IsTrue(File.Exists(project.LogFileExecutor) && File.Exists(project.LogFileCalculation)); // what the status menu opens
                StringAssert.Contains(File.ReadAllText(launch), "ExitCode=" + ConsoleExitCode.Success);
                CollectionAssert.AreEqual(new[] { project }, Model(form).RecentProjects);
                Assert.AreEqual(string.Empty, Model(form).Store());
            }
            // A new window reads the recent list written by Store().
            using (LaunchPadForm form = NewForm())
            {
                Assert.AreEqual(launch, Model(form).RecentProjects.Single().FullProjectPath);
            }
        }

        [TestMethod]
        public void Break_StopsTheRunningProject()
        {
            using (LaunchPadForm form = NewForm())
            {
                Open(form, Launch("Broken"));
                // Break is pressed once the importer starts, so the run stops before anything is
                // exported.
                string output = Execute(form, text => text.Contains("Running Importer"));
                StringAssert.Contains(output, "Importer shut down successfully.");
                StringAssert.Contains(output, "Sequence 'CalcTest' aborted/failed");
                Assert.AreNotEqual(ConsoleExitCode.Success, Model(form).CurrentProject.ExitCode);
                Assert.IsFalse(Directory.Exists(Path.Combine(Data, "Export", "iTest", "Broken_HDDT_DEMO")));
            }
        }

        [TestMethod]
        public void RunEndingWhileAnotherProjectIsShown_LeavesNoProjectRunning()
        {
            using (LaunchPadForm form = NewForm())
            {
                Open(form, Launch("RunFirst"));
                LaunchPadModel model = Model(form);
                // The run is still going when another project is opened, so it ends while
                // ShownLater is shown.
                Assert.AreEqual(string.Empty, model.Execute());
                Open(form, Launch("ShownLater"));
                // This waits on the model's own worker rather than on the process count, which is
                // what gets checked once the worker has finished.
                var executor = (System.ComponentModel.BackgroundWorker)Get(model, "executor");
                Assert.IsTrue(Pump(() => !executor.IsBusy, 300));
                Assert.AreEqual(0, model.CurrentExecutorProcesses.Count); // else the window refuses to close
            }
        }

        [TestMethod]
        public void LogMenu_OpensTheLogInNotepad()
        {
            string log = Path.Combine(Data, "Executor.log"), bin = Directory.CreateDirectory(Path.Combine(Data, "bin")).FullName, opened = Path.Combine(bin, "opened");
            File.WriteAllText(log, "log");
            string launch = Launch("Logged");
            // The log path goes into [LastRunStatus], ahead of [Settings].
            File.WriteAllText(launch, File.ReadAllText(launch).Replace("[Settings]", "LogFileExecutor=" + log + "\n[Settings]"));
            // Found first on PATH under the name the menu starts.
            File.WriteAllText(Path.Combine(bin, "notepad.exe"), "#!/bin/sh\necho \"$*\" > " + opened + "\n"); // records what it is started on
            // The script is started directly, so it needs the execute bit.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "notepad.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Put first so it wins over any other notepad.exe. It is restored in finally so later
            // tests see the usual PATH.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using (LaunchPadForm form = NewForm())
                {
                    Call(Open(form, launch), "OnLatestStatusExecutorLogMenuItem_Click", null, EventArgs.Empty);
                    // echo ends its output with a newline.
                    Assert.IsTrue(Pump(() => File.Exists(opened) && File.ReadAllText(opened) == log + "\n", 60));
                }
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
        }

        [TestMethod]
        public void TestName_IsPickedFromTheTestsInTheCache()
        {
            using (LaunchPadForm form = NewForm())
            {
                PageParticularProject page = Open(form, Launch("Stored"));
                Execute(form); // persistent: the test stays in the cache
                // An empty string means the tests were read from the cache.
                Assert.AreEqual(string.Empty, page.GetTestsInformationForInstance(out TestInfo[] tests));
                CollectionAssert.Contains(tests.Select(t => t.Name).ToArray(), "Stored");
                using (var selection = new TestSelectionForm(tests))
                    Assert.AreEqual(tests[0].Name, selection.SelectedTest);
            }
        }

        [TestMethod]
        public void DirtyProject_AsksToBeSavedOnClose()
        {
            // Not in a using block: after the cancelled close, the form must still be open.
            LaunchPadForm form = NewForm();
            PageParticularProject page = Open(form, Launch("Dirty"));
            LaunchProject project = Model(form).CurrentProject;
            Control<CheckEdit>(page, "testPersistenceCheckEdit").Checked = false;
            // Close shows a modal question, so its answer is set up before Close is called.
            Func<string> question = Answer(DialogResult.Cancel);
            form.Close();
            StringAssert.StartsWith(question(), Strings.DoYouWantSaveCurrentLaunchProj);
            Assert.IsFalse(form.IsDisposed);
            // Yes saves the project and lets the window close.
            question = Answer(DialogResult.Yes);
            form.Close();
            Assert.IsNotNull(question());
            Assert.IsTrue(form.IsDisposed);
            Assert.IsFalse(project.IsDirty);
            StringAssert.Contains(File.ReadAllText(project.FullProjectPath), "Persistance=0");
        }
    }
}
