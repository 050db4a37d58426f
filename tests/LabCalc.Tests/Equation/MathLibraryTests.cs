namespace LabCalc.Tests.Equation
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using BRARANIX.LabCalc.Equation.Library.Parsers;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// 022 and the custom math libraries as MathAssemblyManager finds them in deploy/Binary/Shared,
    /// called on channels and scalars.
    /// </summary>
    [TestClass]
    public class MathLibraryTests
    {
        /// <summary>
        /// Expression-bodied: every read calls Create again, so no manager is kept between calls.
        /// </summary>
        static MathAssemblyManager manager => MathAssemblyManager.Create(string.Empty, EquationFixture.Core);

        [ClassInitialize]
        public static void Init(TestContext c)
        {
            // The math functions report their failures to the tracker; Native_String reads them
            // back from it.
            EquationFixture.Core.Tracker = EquationFixture.Tracker;
            // The control vector 1,1,2,2,2 puts the first two values in bin 1 and the other three
            // in bin 2; the per-bin functions rely on it.
            var scv = new[] { 1, 1, 2, 2, 2 };
            EquationFixture.Core.CurrentSection = new Section(string.Empty) { SectionControlVector = new Channel(new Vector<int>(scv)) };
        }

        /// <summary>Calls the public static method of the deployed assembly that defines the function.</summary>
        internal static Channel Call(string type, string name, params object[] args)
        {
            // Name and namespace together pick the function, since the same name may exist in
            // several namespaces.
            var function = manager.NativeMathFunctions.Concat(manager.CustomMathFunctions).First(f => f.Name == name && f.Namespace == type);
            // A namespace ending in .Bin names the nested class Bin, which reflection spells with
            // "+". The overload is picked by the runtime argument types, so numbers must be passed
            // as double (3.0, not 3) and no argument may be null.
            var method = Assembly.LoadFile(function.AssemblyPath).GetType(type.Replace(".Bin", "+Bin"), true).GetMethod(name, args.Select(a => a.GetType()).ToArray());
            return (Channel)method.Invoke(null, args);
        }

        internal static Channel Ch(params double[] v) => new Channel(new Vector<double>(v));

        internal static double[] D(Channel c) => Enumerable.Range(0, c.Size).Select(i => (double)c[i]).ToArray();

        internal static string[] S(Channel c) => Enumerable.Range(0, c.Size).Select(i => (string)c[i]).ToArray();

        const string Numeric = "BRARANIX.LabCalc.Equation.Math.Native.Numeric";
        const string Text = "BRARANIX.LabCalc.Equation.Math.Native.String";
        const string Transformation = "BRARANIX.LabCalc.Equation.Math.Native.Transformation";
        const string Custom = "BRARANIX.LabCalc.Equation.Math.Custom.";

        [TestMethod]
        public void AssemblyManager_FindsTheDeployedLibraries()
        {
            string shared = Path.Combine(EquationFixture.Deploy, "Binary", "Shared");
            var abs = manager.NativeMathFunctions.First(f => f.Name == "ABS");
            Assert.AreEqual(Path.Combine(shared, "NativeMath", "BRARANIX.LabCalc.Equation.Math.Native.dll"), abs.AssemblyPath);
            Assert.AreEqual(FunctionType.Native, abs.FunctionType);
            CollectionAssert.AreEqual(new[] { "BRARANIX.LabCalc.Equation.Math.Native.dll" }, manager.LookUp("ABS").ToList());
            // Custom ends with a dot, so cutting its length off the file name leaves the library's
            // own name.
            CollectionAssert.AreEquivalent(
                new[] { "CycleValidation", "DatFileSupport", "iTESTFunctions", "Reg1065", "Reg1065PassFail" },
                manager.CustomMathFunctions.Select(f => Path.GetFileNameWithoutExtension(f.AssemblyPath).Substring(Custom.Length)).Distinct().ToList());
            Assert.IsTrue(manager.CustomMathFunctions.All(f => f.AssemblyPath.StartsWith(Path.Combine(shared, "CustomMath"))));
            Assert.IsTrue(manager.NativeMathFunctions.Single(f => f.Name == "MAX").IsBin);
            // An unknown name gives null, not an empty list.
            Assert.IsNull(manager.LookUp("NoSuchFunction"));
        }

        [TestMethod]
        public void Native_Numeric()
        {
            CollectionAssert.AreEqual(new[] { 2.0, 0, 3 }, D(Call(Numeric, "ABS", Ch(-2, 0, 3))));
            // Root and logarithm are rounded to 9 decimals, as the floating result may differ from
            // 2 and 3 in the last bits.
            CollectionAssert.AreEqual(new[] { 2.0, 3 }, D(Call(Numeric, "ROOT", Ch(8, 27), 3.0)).Select(x => Math.Round(x, 9)).ToArray());
            CollectionAssert.AreEqual(new[] { 4.0, 9 }, D(Call(Numeric, "POW", Ch(2, 3), 2.0)));
            CollectionAssert.AreEqual(new[] { 2.0, 3 }, D(Call(Numeric, "LOG", Ch(100, 1000), 10.0)).Select(x => Math.Round(x, 9)).ToArray());
            // The second argument is the base: 2^0 = 1, 2^3 = 8.
            CollectionAssert.AreEqual(new[] { 1.0, 8 }, D(Call(Numeric, "EXP", Ch(0, 3), 2.0)));
            // POSITIVE keeps values not below zero and puts 0.0 in place of -1; NEGATIVE keeps -1
            // and puts 9 in place of 5.
            CollectionAssert.AreEqual(new[] { 0.0, 5 }, D(Call(Numeric, "POSITIVE", Ch(-1, 5), 0.0)));
            CollectionAssert.AreEqual(new[] { -1.0, 9 }, D(Call(Numeric, "NEGATIVE", Ch(-1, 5), 9.0)));
            CollectionAssert.AreEqual(new[] { 1.0, -2 }, D(Call(Numeric, "FLOOR", Ch(1.5, -1.5))));
            CollectionAssert.AreEqual(new[] { 2.0, -1 }, D(Call(Numeric, "CEILING", Ch(1.5, -1.5))));
            CollectionAssert.AreEqual(new[] { 1.24, 2.0 }, D(Call(Numeric, "ROUND", Ch(1.236, 2.004), 2.0)));
            // A one-value channel as exponent is applied to every value: 1^2 = 1, 2^2 = 4.
            CollectionAssert.AreEqual(new[] { 1.0, 4.0 }, D(Call(Numeric, "POW", Ch(1, 2), Ch(2))));
        }

        [TestMethod]
        public void Native_PerBin()
        {
            var v = Ch(1, 3, 2, 8, 5);
            // The bins are [1, 3] and [2, 8, 5]: maximum 3 and 8; minimum 1 and 2; DELTA last
            // minus first, 3−1 and 5−2; average 4/2 and 15/3; INTEG sums to 4 and 15 with 1.0.
            CollectionAssert.AreEqual(new[] { 3.0, 8 }, D(Call(Numeric + ".Bin", "MAX", v)));
            CollectionAssert.AreEqual(new[] { 1.0, 2 }, D(Call(Numeric + ".Bin", "MIN", v)));
            CollectionAssert.AreEqual(new[] { 2.0, 3 }, D(Call(Numeric + ".Bin", "DELTA", v)));
            CollectionAssert.AreEqual(new[] { 2.0, 5 }, D(Call(Numeric + ".Bin", "AVG", v)));
            CollectionAssert.AreEqual(new[] { 4.0, 15 }, D(Call(Numeric + ".Bin", "INTEG", v, 1.0)));
        }

        [TestMethod]
        public void Slice_IntervalSpanningSeveralOthers_TakesEachValueOnce()
        {
            var v = new Vector<double>(new[] { 0.0, 1, 2, 3, 4, 5, 6, 7 });
            // The interval 0..7 covers the other three, yet each index is taken once and in order,
            // not 0, 2 and 4 twice.
            var slice = v.Slice(new[] { new Interval(0, 0), new Interval(2, 2), new Interval(4, 4), new Interval(0, 7) });
            CollectionAssert.AreEqual(new[] { 0.0, 1, 2, 3, 4, 5, 6, 7 }, slice.ToArray());
        }

        [TestMethod]
        public void Native_String()
        {
            var s = new Channel(new Vector<string>(new[] { " Alpha ", "beta" }));
            CollectionAssert.AreEqual(new[] { " A", "be" }, S(Call(Text, "LEFT", s, 2.0)));
            CollectionAssert.AreEqual(new[] { "a ", "ta" }, S(Call(Text, "RIGHT", s, 2.0)));
            // MID counts from 1: position 2 of " Alpha " is "A", so two characters give "Al". LEN
            // counts the spaces: 7.
            CollectionAssert.AreEqual(new[] { "Al", "et" }, S(Call(Text, "MID", s, 2.0, 2.0)));
            CollectionAssert.AreEqual(new[] { 7.0, 4 }, D(Call(Text, "LEN", s)));
            CollectionAssert.AreEqual(new[] { "Alpha", "beta" }, S(Call(Text, "TRIM", s)));
            CollectionAssert.AreEqual(new[] { " ALPHA ", "BETA" }, S(Call(Text, "UCASE", s)));
            CollectionAssert.AreEqual(new[] { " alpha ", "beta" }, S(Call(Text, "LCASE", s)));
            // The second argument replaces a text that is no number: "x" gives -1.
            CollectionAssert.AreEqual(new[] { 1.5, -1 }, D(Call(Text, "TONUM", new Channel(new Vector<string>(new[] { "1.5", "x" })), -1.0)));
            CollectionAssert.AreEqual(new[] { " Alpha x", "beta" }, S(Call(Text, "JOIN", s, new Channel(new Vector<string>(new[] { "x" })))), "the shorter side is padded with \"\"");
            CollectionAssert.AreEqual(new[] { "a", "b", "c" }, S(Call(Text, "SPLIT", "a;b;c", ";")));
            // Call cannot pass null, so LEFT is looked up with explicit parameter types.
            var left = Assembly.LoadFile(manager.NativeMathFunctions.First(f => f.Name == "LEFT").AssemblyPath).GetType(Text).GetMethod("LEFT", new[] { typeof(Channel), typeof(double) });
            // On a null channel LEFT returns null instead of throwing and reports an "Error"
            // message naming itself.
            Assert.IsNull(left.Invoke(null, new object[] { null, 2.0 }));
            Assert.IsTrue(EquationFixture.Tracker.Messages.Any(m => m.StartsWith("Error: ") && m.Contains("LEFT")), "a failure is reported to the tracker");
            // ISMATCH compares whole strings, case and spaces included: "Beta" against "beta"
            // gives 0, and "c" has no counterpart, so it gives 0 as well.
            CollectionAssert.AreEqual(new[] { 1.0, 0, 0 }, D(Call(Text, "ISMATCH", s, new Channel(new Vector<string>(new[] { " Alpha ", "Beta", "c" })))));
        }

        [TestMethod]
        public void Native_Transformation()
        {
            CollectionAssert.AreEqual(new[] { 1.5, 1.5, 1.5 }, D(Call(Transformation, "DEFINE", 3.0, 1.5)));
            // RESIZE pads with the fill value up to the size and cuts a longer channel down.
            CollectionAssert.AreEqual(new[] { 1.0, 2, 0, 0 }, D(Call(Transformation, "RESIZE", Ch(1, 2), 4.0, 0.0)));
            CollectionAssert.AreEqual(new[] { 1.0 }, D(Call(Transformation, "RESIZE", Ch(1, 2), 1.0)));
            // SIZEOF returns an int, not a Channel, so it is invoked directly; a null channel
            // counts as size 0.
            var sizeOf = Assembly.LoadFile(manager.NativeMathFunctions.First(f => f.Name == "SIZEOF").AssemblyPath).GetType(Transformation).GetMethod("SIZEOF");
            Assert.AreEqual(2, sizeOf.Invoke(null, new object[] { Ch(1, 2) }));
            Assert.AreEqual(0, sizeOf.Invoke(null, new object[] { null }));
        }
    }
}
