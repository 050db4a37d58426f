namespace LabCalc.Tests.Equation
{
    using System;
    using System.Linq;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using static MathLibraryTests;

    /// <summary>Each custom math library (020, 021, 023, 031, 037) from deploy/Binary/Shared/CustomMath.</summary>
    [TestClass]
    public class CustomMathTests
    {
        const string Ns = "BRARANIX.LabCalc.Equation.Math.Custom.";

        [ClassInitialize]
        public static void Init(TestContext c) { EquationFixture.Core.Tracker = EquationFixture.Tracker; }

        [TestMethod]
        public void Reg1065_ChemicalBalance_IsConsistent()
        {
            // Dilute exhaust: CO, THC, NO, NO2 in umol/mol, CO2 and water in mmol/mol, all dry readings.
            var args = new object[] { Ch(0), Ch(30, 60), Ch(0, 0), Ch(10, 14), Ch(0, 0), Ch(12, 20), Ch(0, 0), Ch(8, 9), Ch(0, 0), Ch(2, 3), Ch(0, 0),
                Ch(0.000375), Ch(10, 12), Ch(0.375), Ch(10, 12), Ch(1.8), Ch(0.05), Ch(0), Ch(0) };
            double[] Result(int index) { args[0] = Ch(index); return D(Call(Ns + "Reg1065", "ChemicalBalance", args)); }
            double[] dil = Result(0), h2oExh = Result(1), rawDry = Result(3), h2oDry = Result(5);
            for (int i = 0; i < 2; i++)
            {
                Assert.IsTrue(dil[i] > 0 && dil[i] < 1, "dilution fraction " + dil[i]);
                Assert.AreEqual(1 - rawDry[i] / (1 + h2oDry[i]), dil[i], 1e-12);
                Assert.AreEqual(h2oDry[i] * 1000 / (1 + h2oDry[i]), h2oExh[i], 1e-9);
            }
            Assert.IsTrue(dil[1] < dil[0], "more CO2 means less dilution air");
            Assert.IsFalse(EquationFixture.Tracker.Messages.Any(m => m.Contains("Chemical")), "the balance converged without a report");
        }

        [TestMethod]
        public void Reg1065_ChemicalBalanceWithItsSettings_IsTakenFromTheCacheForTheSameInputs()
        {
            var args = new object[] { Ch(0), Ch(30, 60), Ch(0, 0), Ch(10, 14), Ch(0, 0), Ch(12, 20), Ch(0, 0), Ch(8, 9), Ch(0, 0), Ch(2, 3), Ch(0, 0),
                Ch(0.000375), Ch(10, 12), Ch(0.375), Ch(10, 12), Ch(1.8), Ch(0.05), Ch(0), Ch(0), Ch(3.5), Ch(0.8), Ch(0.02), Ch(0.001), 0.01, 10 };
            Channel first = Call(Ns + "Reg1065", "ChemicalBalance", args);
            Assert.IsNotNull(first);
            Assert.AreSame(first, Call(Ns + "Reg1065", "ChemicalBalance", args), "the second call found the first one's result");
        }

        [TestMethod]
        public void Reg1065PassFail_LimitsAndPassFail()
        {
            CollectionAssert.AreEqual(new[] { 1.0, 1, 0 }, D(Call(Ns + "Reg1065PassFail", "PassFailCorrectPct", Ch(-2, 2, 2.5), Ch(0), Ch(2))));
            CollectionAssert.AreEqual(new[] { 1.0, -1, -1 }, D(Call(Ns + "Reg1065PassFail", "ChannelHighLimit", Ch(1, 5, 6), Ch(5), Ch(-1))));
            // A 102 tag opens the phase, 101 tags move its end, the next 102 stops it.
            CollectionAssert.AreEqual(new[] { 20.0 }, D(Call(Ns + "Reg1065PassFail", "PhaseTimes", Ch(10, 20, 30, 40), Ch(102, 101, 101, 102), Ch(1))));
        }

        [TestMethod]
        public void DatFileSupport_EpochToDateAndTime()
        {
            var epoch = Ch(0, 86400 * 365 + 3661.5);
            CollectionAssert.AreEqual(new[] { "1970/01/01", "1971/01/01" }, S(Call(Ns + "DatFileSupport", "DateStringFromEpochTime", epoch)));
            CollectionAssert.AreEqual(new[] { "00:00:00.000", "01:01:01.500" }, S(Call(Ns + "DatFileSupport", "ToDFromEpochTime", epoch)));
        }

        [TestMethod]
        public void CycleValidation_PerfectFeedback_BestAtZeroLag()
        {
            const int n = 600;
            double[] speed = Enumerable.Range(0, n).Select(i => 1500 + 600 * Math.Sin(i / 25.0)).ToArray();
            double[] torque = Enumerable.Range(0, n).Select(i => 400 + 200 * Math.Cos(i / 30.0)).ToArray();
            object[] Args(int result) => new object[] { Ch(result), Ch(2500), Ch(800), Ch(700), Ch(800), Ch(0),
                Ch(torque), Ch(torque), Ch(Enumerable.Repeat(50.0, n).ToArray()), Ch(speed), Ch(speed), Ch(speed), Ch(speed),
                Ch(0), Ch(0), Ch(Enumerable.Repeat(1.0, n).ToArray()), Ch(2100), Ch(600), Ch(120),
                Ch(0), Ch(0), Ch(100), Ch(0.9), Ch(1.05), Ch(0.95), Ch(50), Ch(-50), Ch(1), Ch(1), Ch(Enumerable.Repeat(0.0, n).ToArray()), Ch(0) };
            double[] r2 = D(Call(Ns + "CycleValidation", "CalculateRLAShift", Args(12)));
            double[] slope = D(Call(Ns + "CycleValidation", "CalculateRLAShift", Args(9)));
            Assert.AreEqual(41, r2.Length);
            Assert.AreEqual(1.0, r2[20], 1e-9, "lag 0 is the middle of -20..20");
            Assert.AreEqual(1.0, slope[20], 1e-9);
            Assert.IsTrue(r2.Take(20).Concat(r2.Skip(21)).All(x => x < 1.0));
            Assert.AreEqual(1.0, D(Call(Ns + "CycleValidation", "CalculateRLAShift", Args(2)))[0], 1e-9);
            Assert.AreEqual(0.0, D(Call(Ns + "CycleValidation", "CalculateRLAShift", Args(3)))[0], 1e-9);
            object[] textSetpoint = Args(2);
            textSetpoint[11] = new Channel(new Vector<string>("x"));
            Assert.AreEqual(-1.0, D(Call(Ns + "CycleValidation", "CalculateRLAShift", textSetpoint))[0], "a setpoint that is not numeric gives the error result");
        }

        [TestMethod]
        public void iTESTFunctions_Compute()
        {
            CollectionAssert.AreEqual(new[] { 0.0, 1, 1, 0 }, D(Call(Ns + "iTESTFunctions", "inrange", Ch(1, 1, 1, 1), Ch(0, 1, 2, 3), Ch(2, 2, 2, 2))));
            CollectionAssert.AreEqual(new[] { 1.0, -1, 0.5 }, D(Call(Ns + "iTESTFunctions", "mod", Ch(7, -7, 2.5), Ch(3, 3, 1))));
            CollectionAssert.AreEqual(new[] { 2.0, 5 }, D(Call(Ns + "iTESTFunctions", "max", Ch(1, 5), Ch(2, 4))));
            Assert.AreEqual(Math.PI / 4, D(Call(Ns + "iTESTFunctions", "atan", Ch(1)))[0], 1e-12);
            // A 0.05 s window (5 samples) is longer than the 4-sample series: the mean of the data.
            CollectionAssert.AreEqual(new[] { 2.5 }, D(Call(Ns + "iTESTFunctions", "boxcar", Ch(1, 2, 3, 4), Ch(0.05))));
        }
    }
}
