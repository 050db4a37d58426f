namespace LabCalc.Tests.LaunchPad
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.LaunchPad.Models;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>005: the launch project (a .launch ini file) as the LaunchPad creates, reads, validates and saves it.</summary>
    [TestClass]
    public class LaunchProjectTests
    {
        [ClassInitialize]
        public static void Init(TestContext context) => LaunchPadFixture.Init();

        [TestMethod]
        public void NewProject_FromTheDemoCalcSet_IsRefused_ItHasNoXmlDescription()
        {
            string dll = Path.Combine(LaunchPadFixture.CalcSet, "HDDT_DEMO.dll");
            string error = LaunchProject.CreateNewProject(dll, string.Empty, string.Empty, out LaunchProject project);
            Assert.IsNull(project);
            Assert.AreEqual(string.Format(Strings.CouldNotCreateLaunchProjectFor0Col1, dll, string.Format(Strings.CalcSetDllNotHaveXml, dll)), error);
            Assert.IsFalse(File.Exists(Path.Combine(LaunchPadFixture.CalcSet, "HDDT_DEMO.launch")));
            error = LaunchProject.CreateNewProject("HDDT_DEMO.dll", string.Empty, string.Empty, out project);
            StringAssert.Contains(error, string.Format(Strings.CalcSetAssembly0NotExist, "HDDT_DEMO.dll"));
        }

        [TestMethod]
        public void RecommendedName_IsNumberedOnceTheNameIsTaken()
        {
            string dll = Path.Combine(LaunchPadFixture.CalcSet, "HDDT_DEMO.dll");
            Assert.AreEqual(string.Empty, LaunchProject.GenerateRecommendedName(dll, "Named", "Bob", out string name));
            Assert.AreEqual("HDDT_DEMO.Named.Bob.launch", name);
            File.WriteAllText(Path.Combine(LaunchPadFixture.CalcSet, name), string.Empty);
            LaunchProject.GenerateRecommendedName(dll, "Named", "Bob", out name);
            Assert.AreEqual("HDDT_DEMO.Named.Bob.0.launch", name);
            Assert.AreEqual(string.Format(Strings.TestNameHasInvalidChars, "a/b"), LaunchProject.GenerateRecommendedName(dll, "a/b", "", out name));
        }

        [TestMethod]
        public void OpenSaveAndSaveAs_KeepTheSettings()
        {
            Assert.AreEqual(string.Empty, LaunchProject.ReadProject(LaunchPadFixture.Launch("Kept"), out LaunchProject project));
            Assert.AreEqual(LaunchPadFixture.Instance, project.InstanceName);
            Assert.AreEqual("HDDT_DEMO", project.DllName);
            Assert.IsFalse(project.IsArbitraryProject || project.IsDirty);
            Assert.IsNull(LaunchPadFixture.Set(project, "Persistance", 0));
            Assert.IsNull(LaunchPadFixture.Set(project, "LogLevel", LogLevel.Three));
            Assert.IsTrue(project.IsDirty);
            Assert.AreEqual(string.Empty, project.Save());
            Assert.IsFalse(project.IsDirty);
            string text = File.ReadAllText(project.FullProjectPath);
            StringAssert.Contains(text, "Persistance=0");
            StringAssert.Contains(text, "LogLevel=3");

            string copy = Path.Combine(LaunchPadFixture.CalcSet, "KeptCopy.launch");
            File.WriteAllText(copy, string.Empty);
            Assert.AreEqual(string.Format(Strings.FileAlreadyExist_Overwrite, copy), project.SaveAs(copy, false));
            Assert.AreEqual(string.Empty, project.SaveAs(copy, true));
            Assert.AreEqual(string.Empty, LaunchProject.ReadProject(copy, out LaunchProject saved));
            Assert.AreEqual(0, saved.Persistance);
            Assert.AreEqual(LogLevel.Three, saved.LogLevel);
        }

        [TestMethod]
        public void SavedAs_TheProjectStillSavesIntoItsOwnFile()
        {
            string path = LaunchPadFixture.Launch("Original"), copy = Path.Combine(LaunchPadFixture.CalcSet, "OriginalCopy.launch");
            LaunchProject.ReadProject(path, out LaunchProject project);
            Assert.AreEqual(string.Empty, project.SaveAs(copy, true));
            LaunchProject.ReadProject(path, out project); // opened again
            Assert.IsNull(LaunchPadFixture.Set(project, "LogLevel", LogLevel.Three));
            Assert.AreEqual(string.Empty, project.Save());
            StringAssert.Contains(File.ReadAllText(path), "LogLevel=3");
            StringAssert.Contains(File.ReadAllText(copy), "LogLevel=0");
        }

        [TestMethod]
        public void Validation_ListsTheWrongFields()
        {
            string path = LaunchPadFixture.Launch("Wrong", "SourceLocation=Missing.dat", "MapOutputFile=" + Path.Combine(LaunchPadFixture.Data, "none.map"), "Persistance=5");
            string error = LaunchProject.ValidateProject(path, out Dictionary<string, string> errors);
            Assert.AreEqual(string.Format(Strings.AtLeast0PropsInProjFileHaveIncorrectVals, 4) + "\n\r " + path, error);
            CollectionAssert.AreEquivalent(new[] { "DllName", "SourceLocation", "MapOutput", "Persistance" }, errors.Keys.ToArray());
            Assert.AreEqual(Strings.PersistanceValueShouldBe0Or1, errors["Persistance"]);
            // The Demo settings are right but for the calc set, which has no XML description.
            LaunchProject.ValidateProject(LaunchPadFixture.Launch("Right"), out errors);
            CollectionAssert.AreEquivalent(new[] { "DllName" }, errors.Keys.ToArray());
        }

        [TestMethod]
        public void Validation_RefusesAnEmptyTarget()
        {
            LaunchProject.ValidateProject(LaunchPadFixture.Launch("NoTarget", "TargetLocation="), out Dictionary<string, string> errors);
            CollectionAssert.AreEquivalent(new[] { "DllName", "TargetLocation" }, errors.Keys.ToArray());
        }

        [TestMethod]
        public void CommandLine_IsNotBuilt_WhileTheCalcSetDoesNotValidate()
        {
            LaunchProject.ReadProject(LaunchPadFixture.Launch("Line"), out LaunchProject project);
            Assert.IsNull(project.ExecutorCommandLine);
            LaunchPadFixture.Set(project, "LogLevel", LogLevel.One);
            string dll = Path.Combine(LaunchPadFixture.CalcSet, "HDDT_DEMO.dll");
            var e = Assert.ThrowsException<LabCalcException>(() => project.ExecutorCommandLine);
            Assert.AreEqual(string.Format(Strings.CouldNotBuildExecutorCommandLine0, string.Format(Strings.CalcSetDllNotHaveXml, dll)), e.Message);
        }

        [TestMethod]
        public void Setters_RefuseWhatTheValidationRefuses()
        {
            LaunchProject.ReadProject(LaunchPadFixture.Launch("Setters"), out LaunchProject project);
            Assert.AreEqual(Strings.SourcePathNotExist + "\n\r " + Path.Combine(LaunchPadFixture.Data, "Import", "iTest", "Gone.dat"), LaunchPadFixture.Set(project, "SourceLocation", "Gone.dat"));
            Assert.IsNull(LaunchPadFixture.Set(project, "SourceLocation", string.Empty)); // recalculation
            Assert.AreEqual(Strings.TestNameCanNotHaveAutoValueWhenSourceIsEmpty, LaunchPadFixture.Set(project, "TestName", "*Auto"));
            StringAssert.StartsWith(LaunchPadFixture.Set(project, "Persistance", 2), "'2' is not a valid test persistence value.");
            Assert.IsNotNull(LaunchPadFixture.Set(project, "MapInput", Path.Combine(LaunchPadFixture.Data, "none.map")));
            Assert.IsNull(LaunchPadFixture.Set(project, "TargetLocation", "*Auto"));
            Assert.AreEqual("Setters", project.TestName);
        }
    }
}
