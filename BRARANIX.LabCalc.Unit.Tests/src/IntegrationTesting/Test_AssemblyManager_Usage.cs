/*
 * Integration tests for MathAssemblyManager that need a deployed instance and built native and
 * custom math folders on disk. InitializeTest runs before every test and recomputes the connection
 * file path and the two folder paths. The first two tests build the manager with
 * MathAssemblyManager.Create from the connection file and read its native or custom function list.
 * The LookUp tests build it from the two folder paths instead and search by function name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Collections.ObjectModel;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Environment;

namespace IntegrationTesting
{
    #region MathAssemblyManager Design and Functional UnitTest
    /// <summary>
    /// usage related tests
    /// </summary>
    [TestClass]
    public class Test_AssemblyManager_Usage
    {
        /// <summary>
        /// Native math folder path. It is rebuilt in InitializeTest and passed to the
        /// MathAssemblyManager constructor.
        /// </summary>
        private string relPathToNative;
        private string relPathToCustom;
        /// <summary>
        /// Full path to the ChassisDynoEU_EL.xml calculation library, passed to
        /// MathAssemblyManager.Create.
        /// </summary>
        private string connection;

        [TestInitialize]
        public void InitializeTest()
        {
            // The entry assembly name is set before the instance list is read below, so the lookup
            // runs after it is set.
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Compiler";
            // Joins the folder returned for the "_Instance_" key with
            // CalculationLibrary\Standard\ChassisDynoEU_EL.xml.
            connection = Path.Combine(Deployment.GetLabCalcInstanceList(false)["_Instance_"],
            "CalculationLibrary", "Standard", "ChassisDynoEU_EL.xml");
            string startupPath = Environment.CurrentDirectory;
            // GetFullPath resolves the two ".." steps. A current directory of root\bin\Debug gives
            // root\Binary\Shared\NativeMath.
            relPathToNative =System.IO.Path.GetFullPath( System.IO.Path.Combine(startupPath,
"..", "..", "Binary", "Shared", "NativeMath") );
            // The same two steps up give root\Data\_Instance_\CalculationLibrary\CustomMath.
            relPathToCustom =System.IO.Path.GetFullPath( System.IO.Path.Combine(startupPath,
                "..", "..", "Data", "_Instance_", "CalculationLibrary", "CustomMath"));
                
        }

        /// <summary>
        /// An integration test
        ///</summary>
        [TestMethod]
        public void NativeMathFunctions_GiveLabCalcInstanceNameToCTOR_ReturnNativeFunctionsThatAreNotNull()
        {
      
            var am = MathAssemblyManager.Create(connection,Core.Instance);
            IList<Function> result=null;
            // Any exception from the getter is swallowed, leaving result null. The assert then
            // throws NullReferenceException, so the test still fails.
            try
            {
                result= am.NativeMathFunctions;
            }
            catch (Exception) { } 
            Assert.IsTrue(result.Count>0);
        }

        /// <summary>
        /// An integration test
        ///</summary>
        [TestMethod]
        public void CustomMathFunctions_GivePathsToCTOR_ReturnCustomFunctionsThatAreNotNull()
        {
            var am = MathAssemblyManager.Create(connection,Core.Instance);
            IList<Function> result=null;
            try
            {
                result = am.CustomMathFunctions;
            }
            catch (Exception) { }
            Assert.IsTrue(result.Count > 0);
        }
        /// <summary>
        /// An integration test
        ///</summary>
        [TestMethod]
        public void LookUp_GiveFunctionName_ReturnCollcetionOfAssemblyNamesThatContainsFunctionWithThatName()
        {
            // This manager is built from the two folder paths rather than from the connection file
            // used by Create.
            MathAssemblyManager am = new MathAssemblyManager(new List<string> { relPathToNative, relPathToCustom },
                Core.Instance);
            string functionToLookUp ="MAX";
            string expected = "BRARANIX.LabCalc.Equation.Math.Native.dll";
            IList<string> actual = null;
            try
            {
                // If LookUp throws, actual stays null, and the Collection constructor below throws
                // ArgumentNullException.
                actual = am.LookUp(functionToLookUp);
            }
            catch { }
            var actualToCollection = new Collection<string>(actual);
            CollectionAssert.Contains(actualToCollection, expected);
        }
        /// <summary>
        /// An integration test
        ///</summary>
        [TestMethod]
        public void LookUp_GiveFunctionName_ReturnCollcetionOfAssemblyNamesThatDoesNotContainFunctionWithThatName()
        {
            MathAssemblyManager am = new MathAssemblyManager(new List<string> { relPathToNative, relPathToCustom },
                Core.Instance);
            string functionToLookUp = "MAXIM";

            // An unknown name must give null, not an empty list. "MAXIM" starts with "MAX", which
            // the previous test finds, so a prefix match would make this non-null.
            IList<string> result = am.LookUp(functionToLookUp);
            Assert.IsNull(result);
        }
    }
    #endregion
}
