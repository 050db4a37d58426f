namespace LabCalc.Tests.Tracker
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using BRARANIX.LabCalc.Calculation.Tracker;
    using BRARANIX.LabCalc.Calculation.Tracker.File;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// 003: TrackerFile's constructor refuses without a licence (3200/3201); the file jobs run from
    /// just behind that check: Create's and Open's steps after their `new TrackerFile`, then the
    /// file's own CreateSection, CreateContext, Add, Close (merge of the .lctmp into the .ltf).
    /// </summary>
    [TestClass]
    public class TrackerFileTests
    {
        internal const string Instance = "TrackerTests";
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        [TestMethod]
        public void Create_WithoutLicence_IsRefused()
        {
            InitCore();
            string error = TrackerFile.Create(Instance, "T0", "S0", out TrackerFile file);
            Assert.IsNull(file);
            StringAssert.Contains(error, "3200");
            StringAssert.Contains(error, "3201");
        }

        [TestMethod]
        public void WrittenFile_MergesAndReopensWithSameContent()
        {
            string folder = NewTest("T1");
            TrackerFile tf = CreateBehindCheck(folder, "T1");
            Assert.AreEqual(string.Empty, tf.CreateSection(ApplicationType.CalculatorGeneric, 7, out TrackerSection section));
            Assert.AreEqual(string.Empty, section.CreateContext(ContextType.SectionCalculation, "/[Section]S", ContextResult.Ok, 1, out TrackerContext sec));
            Assert.AreEqual(string.Empty, sec.Add(MessageTag.SectionDescription, "Engine data", ContextResult.Ok, 2));
            Assert.AreEqual(string.Empty, section.CreateContext(ContextType.ChannelCalculation, "/[Section]S/[Channel]B", ContextResult.Warning, 3, out TrackerContext ch));
            Assert.AreEqual(string.Empty, ch.Add("Info", "user text", ContextResult.Warning, 4));
            Assert.AreEqual(string.Empty, ch.Add("B = 2 * A", ContextResult.Ok, 5, "/[Section]S"));
            Assert.AreEqual(string.Empty, ch.Add(new Channel(new[] { 1.5, 2.5, 3.5 }) { Name = "B" }, 0, 3, "dump", ContextResult.Ok, 6));
            Assert.AreEqual(1, Directory.GetFiles(folder, "*.lctmp").Length);

            Close(tf, folder);

            Assert.AreEqual(0, Directory.GetFiles(folder, "*.lctmp").Length, "the section temp file is merged and removed");
            string ltf = Directory.GetFiles(folder, "*.ltf").Single();
            StringAssert.StartsWith(Path.GetFileName(ltf), "T1_" + Instance + "_S1_");
            TrackerFile back = OpenBehindCheck(ltf);
            Assert.AreEqual("T1", back.TestName);
            TrackerSection s = back.Sections.Single();
            Assert.AreEqual(ApplicationType.CalculatorGeneric, s.SectionType);
            s.GetContextSlice(0, 9, out IList<TrackerContext> contexts);
            CollectionAssert.AreEqual(new[] { "/[Section]S", "/[Section]S/[Channel]B" }, contexts.Select(c => c.ContextUri).ToArray());
            Assert.AreEqual(ContextResult.Warning, contexts[1].TrackerContextResult);
            Assert.AreEqual(Tuple.Create(MessageTag.SectionDescription, "Engine data", ContextResult.Ok), contexts[0].StandardTaggedMessages.Single());
            Assert.AreEqual(Tuple.Create("Info", "user text", ContextResult.Warning), contexts[1].UserTaggedMessages.Single());
            var dependency = contexts[1].ChildrenContexts.Single();
            Assert.AreEqual("B = 2 * A", dependency.Item1);
            Assert.AreEqual("/[Section]S", dependency.Item2.ContextUri);
            var dump = contexts[1].DumpedChannels.Single();
            Assert.AreEqual("B", dump.Item1.Name);
            CollectionAssert.AreEqual(new[] { 1.5, 2.5, 3.5 }, (double[])dump.Item1.Vector.GetSubArrayAsObject(0, 3));
            Assert.AreEqual("dump", dump.Item4);
        }

        [TestMethod]
        public void Dependency_KeepsItsResult()
        {
            string folder = NewTest("T3");
            TrackerFile tf = CreateBehindCheck(folder, "T3");
            tf.CreateSection(ApplicationType.CalculatorGeneric, 1, out TrackerSection section);
            section.CreateContext(ContextType.ChannelCalculation, "/[Section]S/[Channel]B", ContextResult.Ok, 1, out TrackerContext ch);
            Assert.AreEqual(string.Empty, ch.Add("B = 2 * A", ContextResult.Failed, 2, "/[Section]S"));
            Close(tf, folder);

            TrackerFile back = OpenBehindCheck(Directory.GetFiles(folder, "*.ltf").Single());
            back.Sections.Single().GetContextSlice(0, 9, out IList<TrackerContext> contexts);
            Assert.AreEqual(ContextResult.Failed, contexts.Single().TrackerContextResult);
        }

        [TestMethod]
        public void SecondWriter_IsMergedIntoTheExistingFile()
        {
            string folder = NewTest("T2");
            TrackerFile first = CreateBehindCheck(folder, "T2");
            first.CreateSection(ApplicationType.ImporterDAT, 1, out TrackerSection import);
            import.CreateContext(ContextType.TestImportExport, "/[Test]T2", ContextResult.Ok, 0, out TrackerContext _);
            StringAssert.Contains(first.Close(), "3200", "Close opens the file on disk as a TrackerFile: refused here");
            Close(first, folder);

            TrackerFile second = AttachBehindCheck(folder, "T2");
            second.CreateSection(ApplicationType.CalculatorGeneric, 2, out TrackerSection calc);
            calc.CreateContext(ContextType.TestCalculation, "/[Test]T2", ContextResult.Failed, 0, out TrackerContext _);
            Close(second, folder);

            TrackerFile back = OpenBehindCheck(Directory.GetFiles(folder, "*.ltf").Single());
            CollectionAssert.AreEquivalent(new[] { ApplicationType.ImporterDAT, ApplicationType.CalculatorGeneric }, back.Sections.Select(s => s.SectionType).ToArray());
            Assert.AreEqual(0, Directory.GetFiles(folder, "*.lctmp").Length);
        }

        internal static void InitCore()
        {
            if (typeof(Core).GetField("instance", Any).GetValue(null) != null) return;
            System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc";
            Core.Initialize(new ApplicationSettings(new[] { "-i", Instance, "-l", "0" }, true));
        }

        private static string NewTest(string test)
        {
            InitCore();
            string folder = Deployment.GetPathToTrackerLogFolder(Instance, test);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            return Directory.CreateDirectory(folder).FullName;
        }

        /// <summary>Create, from `new TrackerFile` on: the _PASS file with a header of no sections.</summary>
        private static TrackerFile CreateBehindCheck(string folder, string test)
        {
            string name = (string)typeof(TrackerFile).GetMethod("GetTrackerFileName", Any).Invoke(null, new object[] { "S1", Instance, test, folder, ContextResult.Ok });
            File.Open(name, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite).Close();
            TrackerFile tf = Behind(folder, name, true);
            tf.FileNodeRoot.Data.IsChanged = false;
            byte[] header = (byte[])Call(tf, "CreateFileHeader", Instance, "S1", test);
            Call(tf, "WriteTrackerFileHeader", header);
            tf.FileNodeRoot.Data.Fileheader = (FileHeader)Call(tf, "ByteToFileHeader", header);
            tf.FileNodeRoot.Data.Fileheader.FolderLocation = folder;
            return tf;
        }

        /// <summary>
        /// Close, from its `new TrackerFile` (the file on disk, once no longer busy, with the
        /// _UNKNOWN marker that Close creates) on: MergeInto.
        /// </summary>
        private static void Close(TrackerFile tf, string folder)
        {
            string onDisk = Directory.GetFiles(folder, "*.ltf").Single(f => !f.EndsWith("_" + ContextResult.Undefined + ".ltf"));
            File.Create((string)typeof(TrackerFile).GetMethod("GetTrackerFileName", Any).Invoke(null, new object[] { "S1", Instance, tf.TestName, folder, ContextResult.Undefined })).Close();
            Assert.AreEqual(string.Empty, tf.MergeInto(Behind(folder, onDisk, true), "S1", folder, onDisk, string.Empty));
        }

        /// <summary>Open(instance, test, ssid), from `new TrackerFile` on: attached to the file on disk, merged in Close.</summary>
        private static TrackerFile AttachBehindCheck(string folder, string test)
        {
            TrackerFile tf = Behind(folder, Directory.GetFiles(folder, "*.ltf").Single(), true);
            tf.FileNodeRoot.Data.IsChanged = true;
            tf.FileNodeRoot.Data.Fileheader = (FileHeader)Call(tf, "ByteToFileHeader", Call(tf, "CreateFileHeader", Instance, "S1", test));
            tf.FileNodeRoot.Data.Fileheader.FolderLocation = folder;
            return tf;
        }

        /// <summary>Open(path), from `new TrackerFile` on.</summary>
        internal static TrackerFile OpenBehindCheck(string path)
        {
            TrackerFile tf = Behind(Path.GetDirectoryName(path), path, false);
            Assert.AreEqual(string.Empty, Call(tf, "ReadBriefRootTreeFromFile"));
            return tf;
        }

        /// <summary>A TrackerFile as its constructor leaves it once the licence check passes, with the fields set by the callers' object initializers.</summary>
        private static TrackerFile Behind(string folder, string path, bool opened)
        {
            var tf = (TrackerFile)FormatterServices.GetUninitializedObject(typeof(TrackerFile));
            typeof(TrackerFile).GetField("sectionList", Any).SetValue(tf, new List<TrackerSection>());
            typeof(TrackerFile).GetField("magicKey", Any).SetValue(tf, 123u);
            typeof(TrackerFile).GetProperty("IsOpened").SetValue(tf, opened);
            typeof(TrackerFile).GetField("folderLocation", Any).SetValue(tf, folder);
            typeof(TrackerFile).GetProperty("FullPathToFile").SetValue(tf, path);
            tf.FileNodeRoot = new TreeNode<Node>(new Node("RootNode", NodeType.File));
            return tf;
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }
    }
}
