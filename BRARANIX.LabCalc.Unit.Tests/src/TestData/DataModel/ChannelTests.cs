/*
 * Unit tests that pin down how Channel compares, adds and subtracts its vector data. The
 * TestInitialize method installs a stub logger, unit provider and calculation tracker through
 * StubCoreInitializer's static setters before every test, so every Channel operation runs against
 * that same stub set. The equality tests separate operator ==, which treats null references, null
 * vectors and empty inputs alike, from Equals, which is stricter about empty inputs. The
 * arithmetic tests cover numeric type promotion, booleans counting as numbers, strings being
 * parsed or concatenated, null or empty operands producing a Null-vector channel, and the error
 * message for vectors of different sizes.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using BRARANIX.LabCalc.Equation.Math;
using M = BRARANIX.LabCalc.TestData.Transformation.VectorMath;

namespace BRARANIX.LabCalc.TestData.DataModel
{
	/// <summary>
	/// Summary description for ChannelTests
	/// </summary>
	[TestClass]
	public partial class ChannelTests
	{
		[TestInitialize]
		public void PopulateCoreWithStubs()
		{
			// Runs before every test, so each test starts from the same stubbed core no matter
			// what an earlier test left behind.
			StubCoreInitializer.SetLogger(null);
			StubUnitProvider unitProvider = new StubUnitProvider("");
			StubCoreInitializer.SetUnitProvider(unitProvider);
			// The tracker client is built with the CalculatorGeneric application type and logging
			// turned off, then registered as the calculation tracker provider.
			var trackerClient = new BRARANIX.LabCalc.ProxyCalculationTrackerClient(BRARANIX.LabCalc.Calculation.Tracker.ApplicationType.CalculatorGeneric, "", "", "", "", "", Environment.Logging.LogLevel.Off);
			StubCoreInitializer.SetCalculationTrackerProvider(trackerClient);
		}

		#region Construction test

		[TestMethod]
		public void CreateNullInVB()
		{
			// A channel built with DataType.Null must behave as null under both operators, and
			// each is checked with null on either side so that both operand orders of the
			// overloads are exercised.
			Channel ch = new Channel("channelName", "channelUnit", DataType.Null, "channelDescription");
			Assert.IsTrue(ch == null);
			Assert.IsTrue(null == ch);
			Assert.IsFalse(ch != null);
			Assert.IsFalse(null != ch);
		}

		#endregion

		#region Equals tests

		[TestMethod]
		public void EqualsChannelNullToNullReturnsTrue()
		{
			Channel ch = null;
			Assert.IsTrue(null == ch);
		}

		[TestMethod]
		public void EqualsChannelNullToVectorNullReturnsTrue()
		{
			Channel chLeftNullVect = null;
			// Casting null to Array selects the Array constructor overload, and the initializer
			// then also sets Vector to null; the asserts expect a null reference and such channels
			// to be == in every pairing.
			Channel chNull = new Channel((Array)null) { Vector = null };
			Assert.IsTrue(chLeftNullVect == chNull);
			Assert.IsTrue(chNull == chLeftNullVect);
			Assert.IsTrue(chNull == null);
			Assert.IsTrue(null == chNull);
			Channel chRightNullVect = new Channel((Array)null) { Vector = null };
			Assert.IsTrue(chNull == chRightNullVect);
		}

		[TestMethod]
		public void EqualsChannelNullToVectorEmptyReturnsTrue()
		{
			Channel chLeftNullVect = null;
			Channel chNull = new Channel((Array)null) { Vector = null };
			// This channel keeps whatever vector the null-array constructor produced, and under ==
			// it still counts as equal to null, to a null-vector channel and to a channel built
			// from a zero-length string array.
			Channel chRightEmptyVect = new Channel((Array)null);
			Assert.IsTrue(chLeftNullVect == chRightEmptyVect);
			Assert.IsTrue(chRightEmptyVect == chLeftNullVect);
			Assert.IsTrue(chRightEmptyVect == null);
			Assert.IsTrue(chNull == chRightEmptyVect);
			Assert.IsTrue(chRightEmptyVect == chNull);
			Channel chSize0 = new Channel(new String[] { });
			Assert.IsTrue(chRightEmptyVect == chSize0);
		}

		[TestMethod]
		public void EqualsChannelObjectNullVectorToNullChannelFalse()
		{
			Channel chRightNull = null;
			Channel chLeftNullVect = new Channel((Array)null) { Vector = null };
			// Equals with a null reference is false even though == with null is true for the same
			// kind of channel, so the operator and Equals must not be assumed to agree.
			Assert.IsFalse(chLeftNullVect.Equals(chRightNull));
		}

		[TestMethod]
		public void EqualsChannelObjectNullVectorToNullVectorTrue()
		{
			Channel chLeftNullVector = new Channel((Array)null) { Vector = null };
			Channel chRightNullVector = new Channel((Array)null) { Vector = null };
			Assert.IsTrue(chLeftNullVector.Equals(chRightNullVector));
		}

		[TestMethod]
		public void EqualsChannelObjectEmptyVectorToNullVectorFalse()    
		{
			Channel chEmptyRightNullVect = new Channel((Array)null) { Vector = null };
			Channel chEmptyVect = new Channel((Array)null);
			// Equals treats a null-array channel and a null-vector channel as equal in both
			// directions.
			Assert.IsTrue(chEmptyRightNullVect.Equals(chEmptyVect));
			Assert.IsTrue(chEmptyVect.Equals(chEmptyRightNullVect));

			chEmptyVect = new Channel(new String[] { });
			// A zero-length string array is not Equals-equal to the null-vector channel, although
			// == treated the equivalent pair as equal in the test above.
			Assert.IsFalse(chEmptyRightNullVect.Equals(chEmptyVect));
			Assert.IsFalse(chEmptyVect.Equals(chEmptyRightNullVect));
		}

		[TestMethod]
		public void EqualsChannelObjectEmptyVectorToEmptyVector()
		{
			Channel chEmptyVect = new Channel((Array)null);
			Assert.IsFalse(chEmptyVect.Equals((Channel)null));

			Channel eVect = new Channel((Array)null);
			Assert.IsTrue(chEmptyVect.Equals(eVect));
			Assert.IsTrue(eVect.Equals(chEmptyVect));

			Channel chSize0 = new Channel(new String[] { });
			Assert.IsFalse(chSize0.Equals((Channel)null));
			// Equals separates a channel built from a null array from one built from a zero-length
			// typed array, in both directions.
			Assert.IsFalse(chEmptyVect.Equals(chSize0));
			Assert.IsFalse(chSize0.Equals(chEmptyVect));

			Channel dSize0 = new Channel(new Double[] { });
			Assert.IsFalse(chEmptyVect.Equals(dSize0));
			Assert.IsFalse(dSize0.Equals(chEmptyVect));
			// Two zero-length vectors of different element types (String and Double) are
			// Equals-equal, so element type alone does not break equality for empty data.
			Assert.IsTrue(chSize0.Equals(dSize0));
			Assert.IsTrue(dSize0.Equals(chSize0));
		}

		[TestMethod]
		public void EqualsChannelToItselfReturnsTrue()
		{
			Channel ch = new Channel((Array)null);
			Assert.IsTrue(Object.Equals(ch, ch));
			Assert.IsTrue(ch == ch);
			Assert.IsTrue(ch.Equals(ch));
			Assert.IsTrue(ch.Equals((Object)ch));
		}

		[TestMethod]
		public void EqualsChannelToNullReturnsFalse()
		{
			Channel ch = new Channel((Array)null);
			// Static Object.Equals returns false whenever exactly one argument is null and never
			// calls the override, so these results differ from the overloaded == on the next
			// lines.
			Assert.IsFalse(Object.Equals(ch, null));
			Assert.IsFalse(Object.Equals(null, ch));
			Assert.IsTrue(ch == null);
			Assert.IsFalse(ch.Equals(null));
			Assert.IsFalse(ch.Equals((Object)null));
		}

		[TestMethod]
		public void EqualsTwoChannelsWithSamePropertiesReturnsTrue()
		{
			Vector<Int32> vect = new Vector<Int32>(new Int32[] { });
			Channel ch1 = new Channel(vect);
			Channel ch2 = new Channel(vect);
			// Assert.AreEqual compares through Equals, not the == operator, and both channels here
			// share one vector instance.
			Assert.AreEqual(ch1, ch2);
		}

		[TestMethod]
		public void EqualsTwoChannelsWithEqualVectorsReturnsTrue()
		{
			// Declaring the first vector as VectorBase changes which constructor overload is
			// chosen; the test expects both paths to give equal channels.
			VectorBase vect1 = new Vector<Int32>(new Int32[] { });
			Vector<Int32> vect2 = new Vector<Int32>(new Int32[] { });
			Channel ch1 = new Channel(vect1);
			Channel ch2 = new Channel(vect2);
			Assert.AreEqual(ch1, ch2);
		}

		[TestMethod]
		public void EqualsTwoChannelsWithDifferentUnitsAndSameValuesReturnsTrue()
		{
			// Both channels carry the same ten values; only the declared static type of the first
			// vector differs.
			VectorBase vect1 = new Vector<Int32>(new Int32[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 });
			Vector<Int32> vect2 = new Vector<Int32>(new Int32[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 });
			Channel ch1 = new Channel(vect1);
			Channel ch2 = new Channel(vect2);
			Assert.AreEqual(ch1, ch2);
		}

		[TestMethod]
		public void EqualsTwoChannelsWithoutDataReturnsTrue()
		{
			Channel ch1 = new Channel((Array)null);
			Channel ch2 = new Channel((Array)null);
			Assert.IsTrue(ch1 == ch2);
			Assert.IsTrue(Object.Equals(ch1, ch2));
			Assert.IsTrue(ch1.Equals(ch2));
			Assert.AreEqual(ch1, ch2);
		}

		[TestMethod]
		public void EqualsTwoChannelsWithVectorsOfCompatibleTypesReturnsTrue()
		{
			Channel ch1 = new Channel(new Int32[] { 1, 2, 3, 4, 5 });
			Channel ch2 = new Channel(new Double[] { 1, 2, 3, 4, 5 });
			// Int32 and Double vectors holding the same values compare equal, so element type does
			// not decide == for matching values.
			Assert.IsTrue(ch1 == ch2);
		}

		[TestMethod]
		public void EqualsTwoChannelsWithDifferentVectorSizeReturnsFalse()
		{
			Channel ch1 = new Channel(new Int32[] { 1, 2, 3, 4 });
			Channel ch2 = new Channel(new Int32[] { 1, 2, 3, 4, 5 });
			// Vectors of sizes 4 and 5 are unequal even though the shared prefix matches.
			Assert.IsFalse(ch1 == ch2);
		}

		[TestMethod]
		public void EqualsChannelAndScalarOfSameTypesReturnsTrue()
		{
			Channel ch = new Channel(new Double[] { 2.47, 2.47, 2.47, 2.47, 2.47, 2.47 });
			double d = 2.47;
			// The channel-to-scalar comparison is exercised only with every element equal to the
			// scalar; a vector of mixed values is not tested here.
			Assert.IsTrue(ch == d);
		}

		[TestMethod]
		public void EqualsScalarAndChannelOfSameTypesReturnsTrue()
		{
			Channel ch = new Channel(new Double[] { 2.47, 2.47, 2.47, 2.47, 2.47, 2.47 });
			Assert.IsTrue(2.47 == ch);
		}

		[TestMethod]
		public void EqualsChannelAndScalarOfDifferentTypesReturnsTrue()
		{
			Channel ch = new Channel(new Double[] { 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6 });
			String s = "6";
			// The string "6" compares equal to a Double channel whose every element is 6, both
			// through a variable and as a literal.
			Assert.IsTrue(ch == s);
			Assert.IsTrue(ch == "6");
		}

		[TestMethod]
		public void EqualsScalarAndChannelOfDifferentTypesReturnsTrue()
		{
			Channel ch = new Channel(new Double[] { 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6 });
			Assert.IsTrue("6" == ch);
		}
		#endregion

		#region Addition Operator Tests

		[TestMethod]
		public void op_AdditionChannelAndNullReturnsChannelWithNullVector()
		{
			Channel ch1 = new Channel(new String[] { "a", "b", "c" });
			Channel ch2 = null;
			Channel chSum = ch1 + ch2;
			// Adding a null reference yields a channel wrapping VectorBase.Null, and adding a
			// zero-length channel gives the same result.
			Assert.AreEqual(new Channel(VectorBase.Null), chSum);
			ch2 = new Channel(new String[] { });
			chSum = ch1 + ch2;
			Assert.AreEqual(new Channel(VectorBase.Null), chSum);
		}

		[TestMethod]
		public void op_AdditionTwoChannelsWithVectorsOfCompatibleTypesReturnsProperChannel()
		{
			Channel ch1 = new Channel(new Int32[] { 1, 2, 3, 4, 5, 6 });
			Channel ch2 = new Channel(new Double[] { 6, 5, 4, 3, 2, 1 });
			Channel chRes = new Channel(new Double[] { 7, 7, 7, 7, 7, 7 });
			Channel chSum = ch1 + ch2;
			// Int32 plus Double promotes the result to a Double-typed vector: 1+6, 2+5 and so on,
			// each giving 7.0.
			Assert.IsInstanceOfType(chSum.Vector, typeof(TypedVectorBase<Double>));
			Assert.AreEqual(chSum.Vector.Size, 6);
			Assert.AreEqual(chRes, chSum);
		}

		[TestMethod]
		public void op_AdditionChannelWithVectorAndScalarOfCompatibleTypesReturnsProperChannel()
		{
			Channel ch = new Channel(new Int32[] { 1, 2, 3, 4, 5, 6 });
			Channel chRight = new Channel(new Double[] { 2, 3, 4, 5, 6, 7 });
			// The explicit cast turns 1.0 into a channel that is added to every element: 1+1=2 up
			// to 6+1=7, as Doubles.
			Channel chSum = ch + (Channel)1.0;
			Assert.IsInstanceOfType(chSum.Vector, typeof(TypedVectorBase<Double>));
			Assert.AreEqual(chSum.Vector.Size, 6);
			Assert.AreEqual(chRight, chSum);
		}

		[TestMethod]
		public void op_AdditionScalarAndChannelWithVectorOfCompatibleTypesReturnsProperChannel()
		{
			Channel ch = new Channel(new Int32[] { 1, 2, 3, 4, 5, 6 });
			Channel chRight = new Channel(new Double[] { 2, 3, 4, 5, 6, 7 });
			Channel chSum = (Channel)1.0 + ch;
			Assert.IsInstanceOfType(chSum.Vector, typeof(TypedVectorBase<Double>));
			Assert.AreEqual(chSum.Vector.Size, 6);
			Assert.AreEqual(chRight, chSum);
		}

		[TestMethod]
		public void op_AdditionChannelsOfDifferentSizeThrowException()
		{
			Channel ch1 = new Channel(new Int32[] { 1, 2, 3, 4 });
			Channel ch2 = new Channel(new Double[] { 1, 2, 3, 4, 5, 6 });
			// Sets a private static field through reflection so mismatched sizes raise an error;
			// the ?. means nothing is set if the field is missing, and the value stays set for
			// later tests because the field is static and is never restored.
			typeof(NonBinMathBase).GetField("differentVectSizeBehavior", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.SetValue(null, UndefinedDifferentSize.DoNotCalculate);
			try
			{
				Channel chSum = ch1 + ch2;
			}
			catch (Exception e)
			{
				String sPrefix = String.Format("{0} :", "Operation Channel + Channel");
				// For sizes 4 and 6 the expected message is "Operation Channel + Channel : Input
				// vectors are of different size - 4 and 6".
				Assert.AreEqual(e.Message, String.Format("{0} Input vectors are of different size - {1} and {2}", sPrefix, ch1.Vector.Size, ch2.Vector.Size));
				return;
			}
			// Reached only when no exception is thrown; it sits outside the try so its own failure
			// is not swallowed by the catch.
			Assert.Fail();
		}

		[TestMethod]
		public void op_AdditionChannelsOfNonParsedStringsReturnsConcatenationOfStrings()
		{
			Channel ch1 = new Channel(new String[] { "a1", "a2", "a3", "a4" });
			Channel ch2 = new Channel(new String[] { "b1", "b2", "b3", "" });
			// Non-numeric strings are concatenated element by element, and appending an empty
			// string leaves "a4" unchanged.
			Channel chResult = new Channel(new String[] { "a1b1", "a2b2", "a3b3", "a4" });
			Channel chSum = ch1 + ch2;
			Assert.AreEqual(chResult, chSum);

			// "true" and "false" are not parsed as booleans here; the pairs are concatenated into
			// "true2", "false4" and so on.
			ch1 = new Channel(new String[] { "true", "false", "true", "false" });
			ch2 = new Channel(new String[] { "2", "4", "6", "8" });
			chSum = ch1 + ch2;
			chResult = new Channel(new String[] { "true2", "false4", "true6", "false8" });
			Assert.AreEqual(chSum, chResult);

			// A single unparsable element ("t") makes the whole vector concatenate, so "2"+"4"
			// gives "24" rather than 6.
			ch1 = new Channel(new String[] { "t", "2", "4", "8" });
			ch2 = new Channel(new String[] { "2", "4", "6", "8" });
			chSum = ch1 + ch2;
			chResult = new Channel(new String[] { "t2", "24", "46", "88" });
			Assert.AreEqual(chSum, chResult);
		}

		[TestMethod]
		public void op_AdditionChannelsOfParsedStringsReturnsNumericAddition()
		{
			Channel ch1 = new Channel(new String[] { "2", "4", "6", "8" });
			Channel ch2 = new Channel(new String[] { "10", "20", "30", "40" });
			// When every element on both sides parses as an integer, the sum is numeric:
			// "2"+"10"=12 up to "8"+"40"=48.
			Channel chResult = new Channel(new Int32[] { 12, 24, 36, 48 });
			Channel chSum = ch1 + ch2;
			Assert.AreEqual(chResult, chSum);
			// Swapping the operands must give the same numeric result.
			chSum = ch2 + ch1;
			Assert.AreEqual(chSum, chResult);
		}

		[TestMethod]
		public void op_AdditionChannelsOfStringsAndScalarReturnsChannelOfStrings()
		{
			Channel ch1 = new Channel(new String[] { "a1", "a2", "a3", "a4" });
			Channel chRes = new Channel(new String[] { "a1b1", "a2b1", "a3b1", "a4b1" });
			// A string scalar is appended to every element, and with the scalar on the left it is
			// prepended, so operand order is kept.
			Channel chSum = ch1 + "b1";
			Assert.AreEqual(chRes, chSum);

			chSum = "b1" + ch1;
			Assert.AreEqual(new Channel(new String[] { "b1a1", "b1a2", "b1a3", "b1a4" }), chSum);
		}

		[TestMethod]
		public void op_AdditionChannelsOfStringsToDoubleReturnsChannelOfDoubles()
		{
			Channel channelOfStrings1 = new Channel(new String[] { "1.0", "2", "2.1", "2.11" });
			Channel channelOfStrings2 = new Channel(new String[] { "2.0", "2.1", "2.2", "2.22" });
			// Decimal strings parse to Doubles; the cast assumes the result vector is
			// Vector<double>, and the 1e-07 tolerance covers binary rounding, since 2.1+2.2 and
			// 2.11+2.22 are not exactly 4.3 and 4.33.
			Channel result = channelOfStrings1 + channelOfStrings2;
			Channel res = new Channel(new Double[] { 3.0, 4.1, 4.3, 4.33 });
			Vector<double> valuesOfChannelRes = (Vector<double>)result.Vector;
			Assert.AreEqual<bool>(Utilities.CompareDoubleVectors((Vector<double>)res.Vector, valuesOfChannelRes, 1e-07), true);

			// An integer scalar added to decimal strings also yields Doubles: "2.11"+5 gives 7.11.
			result = channelOfStrings1 + 5;
			res = new Channel(new Double[] { 6.0, 7.0, 7.1, 7.11 });
			valuesOfChannelRes = (Vector<double>)result.Vector;
			Assert.AreEqual<bool>(Utilities.CompareDoubleVectors((Vector<double>)res.Vector, valuesOfChannelRes, 1e-07), true);

			channelOfStrings1 = new Channel(new String[] { "1", "2", "4", "8" });
			channelOfStrings2 = new Channel(new String[] { "2", "4", "6", "8" });
			result = channelOfStrings1 + channelOfStrings2;
			// The expected values are given as Doubles here, whereas the parsed-integer test above
			// expects Int32 for similar input; both are checked through Assert.AreEqual.
			res = new Channel(new Double[] { 3, 6, 10, 16 });
			Assert.AreEqual(result, res);
		}

		[TestMethod]
		public void op_AdditionOfChannelsBooleanAndInt()
		{
			Channel ch_i1 = new Channel(new Int32[] { 1, 2, 3, 4 });
			Channel ch_i2 = new Channel(new Int32[] { 10, 20, 30, 40 });
			Channel ch_i3 = ch_i1 + ch_i2;
			Channel ch_res = new Channel(new Int32[] { 11, 22, 33, 44 });
			Assert.AreEqual(ch_i3, ch_res);

			Channel ch_b1 = new Channel(new Boolean[] { true, false, true, false });
			ch_i2 = new Channel(new Int32[] { 10, 20, 30, 40 });
			ch_i3 = ch_b1 + ch_i2;
			// Booleans count as 1 and 0 when added to integers: true+10=11, false+20=20.
			ch_res = new Channel(new Int32[] { 11, 20, 31, 40 });
			Assert.AreEqual(ch_i3, ch_res);
			
			ch_b1 = new Channel(new Boolean[] { true, false, true, false });
			Channel ch_b2 = new Channel(new Boolean[] { true, true, false, false });
			ch_i3 = ch_b1 + ch_b2;
			// Two boolean channels add to Int32 counts: true+true=2, false+true=1, false+false=0.
			ch_res = new Channel(new Int32[] { 2, 1, 1, 0 });
			Assert.AreEqual(ch_i3, ch_res);
		}

		[TestMethod]
		public void op_AdditionOfInfinity()
		{
			Channel a = new Channel((Double[]) 
				new Double[] { 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN, 
							   0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN, 
							   0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN } );

			// The cases follow IEEE 754 arithmetic: a finite value plus an infinity gives that
			// infinity, opposite infinities give NaN, and NaN propagates.
			Channel b = new Channel((Double[]) 
				new Double[] { Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NaN, 
							   Double.PositiveInfinity, Double.PositiveInfinity, Double.NaN, Double.PositiveInfinity, Double.NaN, 
							   Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN } );

			Channel res = new Channel((Double[])
				new Double[]{  Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NaN, Double.NaN, 
							   Double.PositiveInfinity, Double.PositiveInfinity, Double.NaN, Double.PositiveInfinity, Double.NaN, 
							   Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN } );

			// Index 3 traces PositiveInfinity plus NegativeInfinity to NaN, and index 5 traces 0
			// plus PositiveInfinity to PositiveInfinity; the comparison uses zero tolerance.
			Vector<double> valuesOfChannelRes = (Vector<double>)(a + b).Vector;
			Assert.AreEqual<bool>(Utilities.CompareDoubleVectors((Vector<double>)res.Vector, valuesOfChannelRes, 0.0), true);
		}

		#endregion

		#region Subtraction Operator Tests

		[TestMethod]
		public void op_SubtractionChannelAndNullReturnsChannelWithNullVector()
		{
			Channel ch1 = new Channel(new String[] { "2", "3", "4" });
			Channel ch2 = null;
			Channel chDiff = ch1 - ch2;
			// Subtraction follows addition: a null or zero-length right operand yields a
			// Null-vector channel.
			Assert.AreEqual(new Channel(VectorBase.Null), chDiff);
			ch2 = new Channel(new String[] { });
			chDiff = ch1 - ch2;
			Assert.AreEqual(new Channel(VectorBase.Null), chDiff);
		}

		[TestMethod]
		public void op_SubtractionTwoChannelsWithVectorsOfIncompatibleTypesReturnsChannelWithInt32Vector()
		{
			Channel ch1 = new Channel(new Int32[] { 1, 2, 3, 4, 5 });
			Channel ch2 = new Channel(new Boolean[] { true, true, false, false, true });
			// Booleans subtract as 1 and 0 from Int32 values: 1-1=0, 2-1=1, 3-0=3, 4-0=4, 5-1=4.
			Channel chResult = new Channel(new Int32[] { 0, 1, 3, 4, 4 });
			Channel chDifference = ch1 - ch2;

			Assert.AreEqual(chResult, chDifference);
			Assert.IsTrue(chResult == chDifference);
			// The result is checked three ways: Equals, the == operator, and VectorMath.Equals
			// applied directly to the two vectors.
			Assert.IsTrue(M.Equals(chResult.Vector, chDifference.Vector));
		}

		[TestMethod]
		public void op_SubtractionChannelWithVectorAndScalarOfCompatibleTypesReturnsProperChannel()
		{
			Channel ch = new Channel(new Int32[] { 2, 3, 4, 5, 6, 7 });
			Channel chRight = new Channel(new Double[] { 1, 2, 3, 4, 5, 6 });

			Channel chDiff = ch - (Channel)1.0;
			Assert.IsInstanceOfType(chDiff.Vector, typeof(TypedVectorBase<Double>));
			Assert.AreEqual(chDiff.Vector.Size, 6);
			Assert.AreEqual(chRight, chDiff);
		}

		[TestMethod]
		public void op_SubtractionScalarAndChannelWithVectorOfCompatibleTypesReturnsProperChannel()
		{
			Channel ch = new Channel(new Int32[] { 7, 6, 5, 4, 3, 2 });
			Channel chRight = new Channel(new Double[] { 1, 2, 3, 4, 5, 6 });
			
			// With the scalar on the left, each element is subtracted from 8: 8-7=1 up to 8-2=6,
			// giving Doubles.
			Channel chDiff = (Channel)8.0 - ch;
			Assert.IsInstanceOfType(chDiff.Vector, typeof(TypedVectorBase<Double>));
			Assert.AreEqual(chDiff.Vector.Size, 6);
			Assert.AreEqual(chRight, chDiff);
		}

		[TestMethod]
		public void op_SubtractionTwoChannelsWithProperVectorsReturnsProperChannel()
		{
			Channel ch1 = new Channel(new Int32[] { 1, 2, 3, 4, 5, 6 });
			Channel ch2 = new Channel(new Double[] { 6, 5, 4, 3, 2, 1 });
			// Element by element, Int32 minus Double gives Doubles: 1-6=-5, 2-5=-3 and so on up to
			// 6-1=5.
			Channel chExpectedRes = new Channel(new Double[] { -5, -3, -1, 1, 3, 5 });
			Channel chRes = ch1 - ch2;
			Assert.AreEqual(chExpectedRes, chRes);
		}

		[TestMethod]
		public void op_SubtractionChannelsOfDifferentSizeThrowException()
		{
			Channel ch1 = new Channel(new Int32[] { 1, 2, 3, 4, 5, 6 });
			Channel ch2 = new Channel(new Double[] { 1, 2, 3, 4 });
			// Sets the same private static size-mismatch setting as the addition test, so this
			// test does not depend on test order.
			typeof(NonBinMathBase).GetField("differentVectSizeBehavior", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.SetValue(null, UndefinedDifferentSize.DoNotCalculate);
			try
			{
				Channel chDiff = ch1 - ch2;
			}
			catch (Exception e)
			{
				String sPrefix = String.Format("{0} :", "Operation Channel - Channel");
				// For sizes 6 and 4 the expected message is "Operation Channel - Channel : Input
				// vectors are of different size - 6 and 4".
				Assert.AreEqual(e.Message, String.Format("{0} Input vectors are of different size - {1} and {2}", sPrefix, ch1.Vector.Size, ch2.Vector.Size));
				return;
			}
			Assert.Fail();
		}

		[TestMethod]
		public void op_SubtractionChannelsOfNonParsedStringsReturnsChannelWithNullVector()
		{
			Channel ch1 = new Channel(new String[] { "1.x", "2.7", "3.8", "4" });
			Channel ch2 = new Channel(new String[] { "2.0", "3.1", "3.2", "3.33" });
			// Unlike addition, subtracting with an unparsable element ("1.x") concatenates nothing
			// and returns a Null-vector channel.
			Channel chResultEmptyVector = new Channel(VectorBase.Null);
			Channel chDiff = ch1 - ch2;
			Assert.AreEqual(chResultEmptyVector, chDiff);
		}

		[TestMethod]
		public void op_SubtractionChannelsOfParsedStringsReturnsChannelOfDoubles()
		{
			Channel channelOfStrings1 = new Channel(new String[] { "1.1", "2.7", "3.8", "4" });
			Channel channelOfStrings2 = new Channel(new String[] { "2.0", "3.1", "3.2", "3.33" });
			// Traced element by element: 1.1-2.0=-0.9, 2.7-3.1=-0.4, 3.8-3.2=0.6, 4-3.33=0.67, all
			// inexact in binary, hence the 1e-07 tolerance.
			Channel res = new Channel(new Double[] { -0.9, -0.4, 0.6, 0.67 });
			Channel result = channelOfStrings1 - channelOfStrings2;
			Vector<double> valuesOfChannelRes = (Vector<double>)result.Vector;
			Assert.AreEqual<bool>(Utilities.CompareDoubleVectors((Vector<double>)res.Vector, valuesOfChannelRes, 1e-07), true);
		}

		#endregion

	}
}
