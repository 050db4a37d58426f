/*
 * Unit tests define how the Shrink extension on Interval collections behaves. A null source
 * throws, an empty array gives an empty result, and a single interval comes back unchanged.
 * Overlapping, nested or neighboring intervals merge into one, in any input order. Separate
 * intervals stay apart but come back sorted by their start.
 */
namespace BRARANIX.LabCalc.Environment.Utilities
{
  using System;
  using System.Linq;
  using Microsoft.VisualStudio.TestTools.UnitTesting;
  using BRARANIX.LabCalc.TestData.DataModel;

  /// <summary>
  /// Summary description for IntervalsExtensionsTest
  /// </summary>
  [TestClass]
  public class IntervalsExtensionsTest
  {
    /// <summary>
    /// Coverage test for null input parameter for extension method.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException))]
    public void ShrinkNullThrowsArgumentNullException()
    {
      // Called as a static method instead of with extension syntax so that null can be passed as
      // the source.
      IntervalsExtensions.Shrink(null);
    }

    [TestMethod]
    [Description("Checks if different combinations of two neighbor intervals are combined into one.")]
    public void ShrinkTwoIntervalsReturnsOne()
    {
      // The bounds 0 and 1 share no point, yet one interval from -5 to 5 is expected, so intervals
      // whose ends differ by one count as neighbors and are joined.
      var shink = new Interval[]
            {
              new Interval(-5, 0),
              new Interval(1, 5)
            }.Shrink();

      Assert.AreEqual(1, shink.Count);
      Assert.AreEqual(new Interval(-5, 5), shink[0]);

      shink = new Interval[]
            {
              new Interval(1, 5),
              new Interval(-5, 0)
            }.Shrink();

      Assert.AreEqual(1, shink.Count);
      Assert.AreEqual(new Interval(-5, 5), shink[0]);

      shink = new Interval[]
            {
              new Interval(0, 5),
              new Interval(4, 99)
            }.Shrink();

      Assert.AreEqual(1, shink.Count);
      Assert.AreEqual(new Interval(0, 99), shink[0]);

      shink = new Interval[]
            {
              new Interval(4, 99),
              new Interval(0, 5)
            }.Shrink();

      Assert.AreEqual(1, shink.Count);
      Assert.AreEqual(new Interval(0, 99), shink[0]);

      // The second interval lies wholly inside the first, so only the outer interval from 0 to 99
      // remains.
      shink = new Interval[]
            {
              new Interval(0, 99),
              new Interval(1, 55)
            }.Shrink();

      Assert.AreEqual(1, shink.Count);
      Assert.AreEqual(new Interval(0, 99), shink[0]);

      shink = new Interval[]
            {
              new Interval(1, 55),
              new Interval(0, 99)
            }.Shrink();

      Assert.AreEqual(1, shink.Count);
      Assert.AreEqual(new Interval(0, 99), shink[0]);
    }

    [TestMethod]
    public void ShrinkThreeIntervalsReturnsOne()
    {
      // The bridging interval from -1 to 1 is listed last but touches -2 and 2, so the single
      // expected result from -4 to 4 needs joining of items that are not next to each other in the
      // input.
      var shink = new Interval[] 
            {
              new Interval(-4, -2),
              new Interval(2, 4),
              new Interval(-1, 1)
            }.Shrink();

      Assert.AreEqual(1, shink.Count);
      Assert.AreEqual(new Interval(-4, 4), shink[0]);
    }

    [TestMethod]
    public void ShrinkOneIntervalReturnsOne()
    {
      var shink = new Interval[] 
            {
              new Interval(-4, -2)
            }.Shrink();

      Assert.AreEqual(1, shink.Count);
      Assert.AreEqual(new Interval(-4, -2), shink[0]);
    }

    [TestMethod]
    public void ShrinkEmptyColletionsReturnEmptyCollection()
    {
      var shink = new Interval[0].Shrink();

      Assert.AreEqual(0, shink.Count);
    }

    [TestMethod]
    public void ShrinkTwoIntervalsReturnsTwoOrderedIntervals()
    {
      var toShrink = new Interval[]
            {
              new Interval(2, 4),
              new Interval(-4, -2)
            };
      var expected = new Interval[]
            {
              new Interval(-4, -2),
              new Interval(2, 4)
            };

      var shink = toShrink.Shrink();

      Assert.AreEqual(2, shink.Count);
      // SequenceEqual compares order as well as content, so the interval from -4 to -2 must come
      // first even though the input lists it second.
      Assert.IsTrue(expected.SequenceEqual(shink));
    }
  }
}
