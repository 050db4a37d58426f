namespace LabCalc.Tests.ResourceSatelliteGenerator
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Resources;
    using BRARANIX.LabCalc.Utilities.ResourceSatelliteAssemblyGenerator;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>028: Strings table of a source assembly → .resx → resgen → al → satellite assembly.</summary>
    [TestClass]
    public class ResourceSatelliteGeneratorTests
    {
        /// <summary>
        /// resgen and al are looked up in this folder, so the Main test needs the Mono tools
        /// installed there.
        /// </summary>
        const string MonoTools = "/usr/lib/mono/4.5";
        string dir;
        string source;

        [TestInitialize]
        public void MakeSourceAssembly()
        {
            dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // A fresh name on each run keeps the source and satellite assemblies from one test
            // apart from those of another test in the same process.
            string name = "Src" + Guid.NewGuid().ToString("N");
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, dir);
            // GetDefaultResource is expected to pick this resource, because its name ends in
            // .Strings.resources.
            IResourceWriter strings = ab.DefineDynamicModule(name, name + ".dll").DefineResource(name + ".Strings.resources", "", ResourceAttributes.Public);
            strings.AddResource("Hello", "Hello world");
            strings.AddResource("Bye", "Goodbye");
            ab.Save(name + ".dll");
            source = Path.Combine(dir, name + ".dll");
        }

        [TestCleanup]
        public void Clean() { try { Directory.Delete(dir, true); } catch (Exception) { } }

        [TestMethod]
        public void GenerateTextResource_WritesModifiedValuesToResx()
        {
            string resource = ResourceAssemblyGenerator.GetDefaultResource(source, out string error);
            StringAssert.EndsWith(resource, ".Strings.resources");
            // The out folder is never created here, so GenerateTextResource has to write into a
            // folder that does not exist yet.
            string resx = Path.Combine(dir, "out", "Strings.de.resx");
            // The modifier is put in front of every value: "Hello world" becomes "[de]Hello
            // world".
            Assert.IsTrue(ResourceAssemblyGenerator.GenerateTextResource(source, resource, "[de]", resx, out error), error);
            using (var reader = new ResXResourceReader(resx))
            {
                Hashtable values = new Hashtable();
                foreach (DictionaryEntry entry in reader) values[entry.Key] = entry.Value;
                Assert.AreEqual("[de]Hello world", values["Hello"]);
                Assert.AreEqual("[de]Goodbye", values["Bye"]);
            }
        }

        [TestMethod]
        public void Main_WritesSatelliteAssemblyThatGivesTheTexts()
        {
            string output = Path.Combine(dir, "Output");
            int rc = Program.Main(new[] { "-s", source, "-c", "de", "-m", "[de]", "-out", output, "-tools", MonoTools });
            Assert.AreEqual(0, rc);
            // The satellite is written as <output>/<culture>/<source name>.resources.dll.
            string satellite = Path.Combine(output, "de", Path.GetFileNameWithoutExtension(source) + ".resources.dll");
            Assert.IsTrue(File.Exists(satellite));
            Assembly asm = Assembly.LoadFile(satellite);
            Assert.AreEqual("de", asm.GetName().CultureInfo.Name);
            string name = Path.GetFileNameWithoutExtension(source) + ".Strings.de.resources";
            using (var reader = new ResourceReader(asm.GetManifestResourceStream(name)))
            {
                Hashtable values = new Hashtable();
                foreach (DictionaryEntry entry in reader) values[entry.Key] = entry.Value;
                Assert.AreEqual("[de]Hello world", values["Hello"]);
            }
        }

        [TestMethod]
        public void MissingCultureOrTools_EndWithTheirCodes()
        {
            // Without -c, and on the next line without -tools, the parameters are rejected. With a
            // tools folder that holds no resgen or al, generation fails instead.
            Assert.AreEqual((int)Constants.ErrorCode.InputParametersIssue, Program.Main(new[] { "-s", source, "-tools", MonoTools }));
            Assert.AreEqual((int)Constants.ErrorCode.InputParametersIssue, Program.Main(new[] { "-s", source, "-c", "de" }));
            Assert.AreEqual((int)Constants.ErrorCode.CannotGenerateResourceAssembly, Program.Main(new[] { "-s", source, "-c", "de", "-out", Path.Combine(dir, "o"), "-tools", dir }));
        }
    }
}
