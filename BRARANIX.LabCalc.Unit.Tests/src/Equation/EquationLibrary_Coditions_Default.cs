/*
 * Unit tests for where a condition whose LogicalExpression is "Default" may be placed in an
 * EquationChannel's condition tree. Each test builds a channel on a stub core for the "_Instance_"
 * settings, creates each condition on the core of its intended parent, and then adds it through
 * Conditions.Add. A default condition placed directly on the channel must be accepted. A default
 * nested under an "ELSE" condition, or under another default, must raise a LabCalcException whose
 * message equals the localized nested-default text.
 */
namespace BRARANIX.LabCalc.Equation
{
    using System;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.StorageXML;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>Test fixture for Condition class of Equation Library for default condition.</summary>
    [TestClass]
    public class EquationLibrary_Coditions_Default
    {
        /// <summary>A test for Add.
        /// Checks if default condition can be added to channel in branch without any other conditions in memory.</summary>
        [TestMethod]
        public void Add_CreateDefaultInRAM_ErrorDefaultCannotBeNested()
        {
            // Any LabCalcException from building the channel, creating the condition or adding it
            // fails the test; other exception types are not caught and surface as test errors.
            try
            {
                // arrange
                EquationChannel ch = new EquationChannel("A", StubCoreInitializer.SetApplicationSettingsInstance("_Instance_"))
                {
                    DataType = DataType.Double,
                    Unit = "bar",
                    Description = "channel A"
                };

                // act
                EquationCondition defCond = new EquationCondition("DefaultCondition", ch.Core)
                {
                    Description = "default condition",
                    Equation = "0",
                    LogicalExpression = "Default"
                };
                // The channel holds no other conditions, so the default sits at the top level of
                // the branch and Add must keep it in the collection.
                ch.Conditions.Add(defCond);

                // assert
                Assert.IsTrue(ch.Conditions.Contains(defCond));
            }
            catch (LabCalcException)
            {
                Assert.Fail();
            }
        }

        /// <summary>A test for Add.
        /// Checks if an error is occured if first condition is "Else" and second condition is "Default" in one branch.</summary>
        [TestMethod]
        public void Add_CreateElseDefaultInRAM_ErrorDefaultCannotBeNested()
        {
            // Passing depends only on the filtered catch; if nothing is thrown, control falls
            // through to Assert.Fail after the try.
            try
            {
                // arrange
                EquationChannel ch = new EquationChannel("A", StubCoreInitializer.SetApplicationSettingsInstance("_Instance_"))
                {
                    DataType = DataType.Double,
                    Unit = "bar",
                    Description = "channel A"
                };

                // act
                EquationCondition elseCond = new EquationCondition("ElseCondition", ch.Core)
                {
                    Description = "condition for Else",
                    Equation = "5.06",
                    LogicalExpression = "ELSE"
                };

                // The default is created on the core of the ELSE condition, the same condition it
                // is later added under.
                EquationCondition defCond = new EquationCondition("DefaultCondition", elseCond.Core)
                {
                    Description = "default condition",
                    Equation = "0",
                    LogicalExpression = "Default"
                };
                // The parent goes onto the channel first, so the nested default is added to a
                // condition that already belongs to the channel.
                ch.Conditions.Add(elseCond);
                elseCond.Conditions.Add(defCond);
            }
            catch (LabCalcException exc) when (exc.Message.Equals(Strings.EquationLibrary_DefaultCondition_Nested, StringComparison.OrdinalIgnoreCase))
            {
                // Returning here is the pass path; the filter compares messages ignoring case, so
                // a LabCalcException with any other message is not caught and the test errors out.
                return;
            }

            // assert
            Assert.Fail(Strings.EquationLibrary_DefaultCondition_Nested);
        }

        /// <summary>A test for Add.
        /// Checks if an error is occured if the first condition is "Default" and the second condition is "Default" in one branch.</summary>
        [TestMethod]
        public void Add_CreateDefaultDefaultInRAM_ErrorDefaultCannotBeNested()
        {
            try
            {
                // arrange
                EquationChannel ch = new EquationChannel("A", StubCoreInitializer.SetApplicationSettingsInstance("_Instance_"))
                {
                    DataType = DataType.Double,
                    Unit = "bar",
                    Description = "channel A"
                };

                // act
                EquationCondition elseCond = new EquationCondition("ElseCondition", ch.Core)
                {
                    Description = "condition for Else",
                    Equation = "5.06",
                    LogicalExpression = "Default"
                };

                // Despite its variable name, the outer condition above also uses "Default", so
                // this case nests one default inside another.
                EquationCondition defCond = new EquationCondition("DefaultCondition", elseCond.Core)
                {
                    Description = "default condition",
                    Equation = "0",
                    LogicalExpression = "Default"
                };
                ch.Conditions.Add(elseCond);
                // This Add is expected to throw the same nested-default exception as the ELSE
                // case.
                elseCond.Conditions.Add(defCond);
            }
            catch (LabCalcException exc) when (exc.Message.Equals(Strings.EquationLibrary_DefaultCondition_Nested, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // assert
            Assert.Fail(Strings.EquationLibrary_DefaultCondition_Nested);
        }
    }
}
