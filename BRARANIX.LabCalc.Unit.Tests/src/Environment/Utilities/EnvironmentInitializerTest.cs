/*
 * Tests for EnvironmentInitializer.InstantiateDescendant. It is given an assembly, either as a
 * path or as a loaded Assembly, an optional type name and constructor arguments, and it creates an
 * instance of a type assignable to the generic parameter. Success cases check the created object's
 * type; failure cases use ExpectedException, so the lines after the throwing call never run.
 */
using System;
using System.IO;
using System.Reflection;
using BRARANIX.LabCalc.Environment.Logging;

using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace BRARANIX.LabCalc.Environment.Utilities
{
  [TestClass]
  public class EnvironmentInitializerTest
  {
    [TestMethod]
    public void InstantiateDescendantOfTypeStringExecutesSuccessfully()
    {
      var expectedType = typeof(string);
      // string is sealed, so with a null type name string itself is the only candidate. The
      // arguments 'c' and 10 select the string(char, int) constructor, which gives ten c
      // characters.
      var actual = EnvironmentInitializer.InstantiateDescendant<string>(expectedType.Assembly.Location, null, 'c', 10);
      Assert.IsInstanceOfType(actual, expectedType);
      Assert.AreEqual(actual, new string('c', 10));
    }

    [TestMethod]
    [ExpectedException(typeof(TypeInstantiationException))]
    public void InstanciateDescendantOfTypeAttributeUsageAttributeThrowsTypeInstantiationException()
    {
      // AttributeUsageAttribute has no parameterless constructor, so a call without arguments is
      // expected to fail; the next test passes AttributeTargets.All and succeeds.
      EnvironmentInitializer.InstantiateDescendant<AttributeUsageAttribute>(typeof(AttributeUsageAttribute).Assembly, null);
    }

    [TestMethod]
    public void InstanciateDescendantOfTypeAttributeUsageAttributeExecutesSucessfully()
    {
      var expectedType = typeof(AttributeUsageAttribute);
      var actual = EnvironmentInitializer.InstantiateDescendant<AttributeUsageAttribute>(expectedType.Assembly, null, AttributeTargets.All);
      Assert.IsInstanceOfType(actual, expectedType);
    }

    [TestMethod]
    [ExpectedException(typeof(AmbiguousMatchException))]
    public void InstanciateDescendantOfTypeExceptionThrowsAmbiguousMatchException()
    {
      var expectedType = typeof(System.Exception);
      // The core library holds many Exception descendants, so a null type name leaves the choice
      // ambiguous.
      var actual = EnvironmentInitializer.InstantiateDescendant<System.Exception>(expectedType.Assembly, null);
      Assert.IsInstanceOfType(actual, expectedType);
    }

    [TestMethod]
    public void InstanciateDescendantOfTypeExceptionExecutesSuccessfully()
    {
      var expectedType = typeof(Exception);
      // Naming ArgumentNullException by its full name settles the choice, and that type has a
      // parameterless constructor.
      var actual = EnvironmentInitializer.InstantiateDescendant<Exception>(expectedType.Assembly, typeof(ArgumentNullException).FullName);
      Assert.IsInstanceOfType(actual, expectedType);
    }

    [TestMethod]
    [ExpectedException(typeof(AssemblyLoadException))]
    public void InstanciateDescendantOfTypeStringThrowsAssemblyLoadException()
    {
      // A path that cannot be loaded is expected to surface as AssemblyLoadException.
      EnvironmentInitializer.InstantiateDescendant<string>("foo bar", null);
    }

    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void InstanciateDescendantOfTypeLoggerBaseInMsCorLibThrowsInvalidOperationException()
    {
      var expectedType = typeof(string);
      // Logger comes from another assembly, so the core library has no descendant of it, and the
      // call is expected to throw InvalidOperationException.
      var actual = EnvironmentInitializer.InstantiateDescendant<Logger>(expectedType.Assembly, null);
      Assert.IsInstanceOfType(actual, expectedType);
    }

    [TestMethod]
    public void InstanciateDescendantOfTypeLoggerBaseExecutesSucessfullly()
    {
      var expectedType = typeof(Logger);
      var executingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      // The arguments follow the shape of the TextLogger constructor calls in LoggerTest, with the
      // default LogLevel and a history size of 0. The Logging assembly is expected to sit beside
      // the test assembly.
      var actual = EnvironmentInitializer.InstantiateDescendant<Logger>(Path.Combine(executingDir, "BRARANIX.LabCalc.Environment.Logging.dll"), 
        null, default(LogLevel), "1", "Demo", executingDir, 0);
      Assert.IsInstanceOfType(actual, expectedType);
    }
  }
}
