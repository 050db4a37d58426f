extern alias TrackerUI;

namespace LabCalc.Tests.TrackerUI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Calculation.Tracker;
    using BRARANIX.LabCalc.Calculation.Tracker.File;
    using TrackerUI::BRARANIX.LabCalc.Calculation.Tracker.UI;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.TestData.DataModel;

    /// <summary>
    /// A tracker file (.ltf) written by 003's TrackerFile and opened again, both from just behind
    /// TrackerFile's licence check (its constructor refuses here), as the tracker tests do
    /// (../Tracker/TrackerFileTests.cs): an instance is what the constructor leaves once the check
    /// has passed, and the steps are those of Create, Open(instance, test, ssid), Close (MergeInto)
    /// and Open(path). As with the tracker server, each program writes its own section: the
    /// calculator, the DAT importer, the DAT exporter and an ASCII exporter.
    /// </summary>
    internal static class TrackerUIFixture
    {
        internal const string Instance = "TrackerUITests";
        internal const string S = "/[Test]T1/[Section]S1";
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private static string path;

        /// <summary>The file, where the tracker server puts it: Data/&lt;i&gt;/CalculationResults/&lt;test&gt;/TrackerLog.</summary>
        internal static string TrackerFilePath
        {
            get
            {
                if (path == null)
                {
                    InitCore();
                    string folder = Deployment.GetPathToTrackerLogFolder(Instance, "T1");
                    if (Directory.Exists(folder)) Directory.Delete(folder, true);
                    Directory.CreateDirectory(folder);
                    ApplicationType[] writers = { ApplicationType.CalculatorGeneric, ApplicationType.ImporterDAT, ApplicationType.ExporterDAT, ApplicationType.ExporterASCII };
                    for (int i = 0; i < writers.Length; i++)
                    {
                        TrackerFile tf = i == 0 ? Create(folder) : Attach(folder);
                        tf.CreateSection(writers[i], i, out TrackerSection section);
                        Fill(section);
                        string onDisk = Directory.GetFiles(folder, "*.ltf").Single();
                        File.Create(FileName(folder, ContextResult.Undefined)).Close();
                        tf.MergeInto(Behind(onDisk, true), "S1", folder, onDisk, string.Empty);
                    }
                    path = Directory.GetFiles(folder, "*.ltf").Single();
                }
                return path;
            }
        }

        /// <summary>Open(path), from `new TrackerFile` on.</summary>
        internal static TrackerFile Open()
        {
            TrackerFile file = Behind(TrackerFilePath, false);
            Call(file, "ReadBriefRootTreeFromFile");
            return file;
        }

        /// <summary>What each program reports: the calculator its channels (unit, a condition with its equation, a final dump, and for B the equation dependency on A), the importers and exporters their test, section and channel with its source unit.</summary>
        private static void Fill(TrackerSection section)
        {
            if (section.SectionType != ApplicationType.CalculatorGeneric)
            {
                Context(section, ContextType.TestImportExport, "/[Test]T1", ContextResult.Ok);
                Context(section, ContextType.SectionImportExport, S, ContextResult.Ok);
                Context(section, ContextType.ChannelImportExport, S + "/[Channel]A", ContextResult.Ok).Add(ChannelPropertyType.SourceUnit.ToString(), "degC", ContextResult.Ok, 0);
                return;
            }

            Context(section, ContextType.TestCalculation, "/[Test]T1", ContextResult.Ok);
            Context(section, ContextType.SectionCalculation, S, ContextResult.Ok).Add(MessageTag.SectionDescription, "Engine data", ContextResult.Ok, 0);
            foreach (string name in new[] { "A", "B" })
            {
                string uri = S + "/[Channel]" + name;
                TrackerContext channel = Context(section, ContextType.ChannelCalculation, uri, name == "A" ? ContextResult.Ok : ContextResult.Warning);
                channel.Add(MessageTag.ChannelTargetUnit, "K", ContextResult.Ok, 0);
                if (name == "B") channel.Add("Equation", ContextResult.Ok, 0, S + "/[Channel]A");
                double[] values = name == "A" ? new[] { 1.5, 2.5, 3.5 } : new[] { 3.0, 5.0, 7.0 };
                channel.Add(new Channel(values) { Name = name }, 0, values.Length, "$FinalDump$", ContextResult.Ok, 0);
                channel.Add(MessageTag.ConditionContext, uri + "/[Condition]c1", ContextResult.Ok, 0);
                Context(section, ContextType.ConditionCalculation, uri + "/[Condition]c1", ContextResult.Ok)
                    .Add(MessageTag.ConditionEquation, name == "A" ? "A = 1.5 + INDEX" : "B = 2 * A", ContextResult.Ok, 0);
            }
        }

        private static TrackerContext Context(TrackerSection section, ContextType type, string uri, ContextResult result)
        {
            section.CreateContext(type, uri, result, 0, out TrackerContext context);
            return context;
        }

        /// <summary>Create, from `new TrackerFile` on: the _PASS file with a header of no sections.</summary>
        private static TrackerFile Create(string folder)
        {
            string name = FileName(folder, ContextResult.Ok);
            File.Open(name, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite).Close();
            TrackerFile tf = Behind(name, true);
            tf.FileNodeRoot.Data.IsChanged = false;
            byte[] header = (byte[])Call(tf, "CreateFileHeader", Instance, "S1", "T1");
            Call(tf, "WriteTrackerFileHeader", header);
            tf.FileNodeRoot.Data.Fileheader = (FileHeader)Call(tf, "ByteToFileHeader", header);
            tf.FileNodeRoot.Data.Fileheader.FolderLocation = folder;
            return tf;
        }

        /// <summary>Open(instance, test, ssid), from `new TrackerFile` on: attached to the file on disk, merged in Close.</summary>
        private static TrackerFile Attach(string folder)
        {
            TrackerFile tf = Behind(Directory.GetFiles(folder, "*.ltf").Single(), true);
            tf.FileNodeRoot.Data.IsChanged = true;
            tf.FileNodeRoot.Data.Fileheader = (FileHeader)Call(tf, "ByteToFileHeader", Call(tf, "CreateFileHeader", Instance, "S1", "T1"));
            tf.FileNodeRoot.Data.Fileheader.FolderLocation = folder;
            return tf;
        }

        private static string FileName(string folder, ContextResult result)
        {
            return (string)typeof(TrackerFile).GetMethod("GetTrackerFileName", Any).Invoke(null, new object[] { "S1", Instance, "T1", folder, result });
        }

        /// <summary>A TrackerFile as its constructor leaves it once the licence check has passed, with the fields the callers' object initializers set.</summary>
        private static TrackerFile Behind(string file, bool opened)
        {
            var tf = (TrackerFile)FormatterServices.GetUninitializedObject(typeof(TrackerFile));
            typeof(TrackerFile).GetField("sectionList", Any).SetValue(tf, new List<TrackerSection>());
            typeof(TrackerFile).GetField("magicKey", Any).SetValue(tf, 123u);
            typeof(TrackerFile).GetProperty("IsOpened").SetValue(tf, opened);
            typeof(TrackerFile).GetField("folderLocation", Any).SetValue(tf, Path.GetDirectoryName(file));
            typeof(TrackerFile).GetProperty("FullPathToFile").SetValue(tf, file);
            tf.FileNodeRoot = new TreeNode<Node>(new Node("RootNode", NodeType.File));
            return tf;
        }

        /// <summary>A Core over the deploy/ tree (the test host is not under Binary/), kept when one is already up.</summary>
        internal static void InitCore()
        {
            if (typeof(Core).GetField("instance", Any).GetValue(null) != null) return;
            System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc";
            Core.Initialize(new ApplicationSettings(new[] { "-i", Instance }, true));
        }

        /// <summary>
        /// The main window as Program shows it (skin loaded before the licence check), on its Home
        /// page. It reads the runner's command line: with one
        /// argument (a --filter=...) it tries to open that as a file and says it is missing.
        /// Program starts no Core before the window, whose Manager starts one: the Core of the
        /// other tests is put back afterwards.
        /// </summary>
        internal static MainForm NewMainForm()
        {
            InitCore();
            typeof(Program).GetMethod("LoadSkin", Any).Invoke(null, null);
            FieldInfo slot = typeof(Core).GetField("instance", Any);
            object core = slot.GetValue(null);
            slot.SetValue(null, null);
            MainForm form = null;
            Answer(DialogResult.OK, () => { form = new MainForm(); form.Show(); Application.DoEvents(); });
            slot.SetValue(null, core);
            Call(form, "StartPageSelecting", PageType.Home);
            return form;
        }

        /// <summary>Loads the file as OpenNewTrackerFileHandler goes on once TrackerFile.Open has passed the check.</summary>
        internal static void Load(MainForm form)
        {
            TrackerFile file = Open();
            Set(form, "trackerFile", file);
            Manager.Instance.CurrentlyOpenedTrackerFile = file;
            Manager.Instance.AddLastOpenedFile(file.FullPathToFile);
            Call(form, "FreeControlsResources", true);
            Call(form, "SelectTrackerFile", file.FullPathToFile);
            ((Home)Get(form, "HomePageControl")).FillLastOpenedFilesNames();
            Call(form, "PopulateNavigationPanel");
            Call(form, "StartPageSelecting", PageType.Properties);
            Application.DoEvents();
        }

        /// <summary>Runs act and answers each modal window it opens (message boxes included); returns their texts.</summary>
        internal static List<string> Answer(DialogResult result, Action act)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    texts.Add(modal.Text + ": " + Texts(modal));
                    modal.DialogResult = result;
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        private static string Texts(Control c)
        {
            string message = c.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(c) as string; // Mono's MessageBox draws its text
            return message + " " + string.Join(" ", c.Controls.Cast<Control>().Select(x => x.Text + " " + Texts(x)));
        }

        /// <summary>The controls of type T under c, depth first.</summary>
        internal static IEnumerable<T> Find<T>(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (child is T t) yield return t;
                foreach (T inner in Find<T>(child)) yield return inner;
            }
        }

        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        internal static object Get(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, Any);
            return field != null ? field.GetValue(target) : target.GetType().GetProperty(name, Any).GetValue(target);
        }

        private static void Set(object target, string name, object value)
        {
            FieldInfo field = target.GetType().GetField(name, Any);
            if (field != null) field.SetValue(target, value);
            else target.GetType().GetProperty(name, Any).SetValue(target, value);
        }
    }
}
