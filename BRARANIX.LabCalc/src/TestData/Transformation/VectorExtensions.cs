using System;
using System.Collections.Generic;
using System.Globalization;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.TestData.Transformation
{
  // $<summary>
  // Class containing helper methods used to transform variables
  // </summary>
  public static class VectorExtensions
  {
    // $<summary>
    // Cast dictionary holding methods to cast between given datatypes
    // </summary>
    private static readonly IDictionary<CastDirection, Func<VectorBase, VectorBase>> s_casters =
      new Dictionary<CastDirection, Func<VectorBase, VectorBase>>
      {
        { new CastDirection(DataType.Boolean, DataType.Int32), CastBooleanIntoInt32 },
        { new CastDirection(DataType.Boolean, DataType.Double), CastBooleanIntoDouble },
        { new CastDirection(DataType.Boolean, DataType.String), CastBooleanIntoString },

        { new CastDirection(DataType.Int32, DataType.Boolean), CastInt32IntoBoolean },
        { new CastDirection(DataType.Int32, DataType.Double), CastInt32IntoDouble },
        { new CastDirection(DataType.Int32, DataType.String), CastInt32IntoString },

        { new CastDirection(DataType.Double, DataType.Boolean), CastDoubleIntoBoolean },
        { new CastDirection(DataType.Double, DataType.Int32), CastDoubleIntoInt32 },
        { new CastDirection(DataType.Double, DataType.String), CastDoubleIntoString },

        { new CastDirection(DataType.String, DataType.Boolean), CastStringIntoBoolean },
        { new CastDirection(DataType.String, DataType.Int32), CastStringIntoInt32 },
        { new CastDirection(DataType.String, DataType.Double), CastStringIntoDouble }
      };

    // $<summary>
    // Cast a typeless vector to a typed vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<exception cref="ArgumentNullException">Source vector is null vector</exception>
    // $<exception cref="InvalidCastException">Cast of given vector to required type is not supported</exception>
    // $<exception cref="ArgumentOutOfRangeException">Source vector contains invalid values</exception>
    // $<returns>Typed vector</returns>
    public static TypedVectorBase<TResult> Cast<TResult>(this VectorBase source)
    {
      // A vector already of the requested type is returned as the same instance, not a copy, so
      // writes to the result also change the source.
      var typedVector = source as TypedVectorBase<TResult>;
      if (typedVector != null)
        return typedVector;

      // This check runs after the type test, so a null source fails here only when it is not
      // already the requested typed vector.
      if (VectorBase.IsNull(source))
        throw new ArgumentNullException(nameof(source), Strings.InputVectorToCastIsNull);

      var targetDataType = typeof(TResult).ToDataType();
      // Only the twelve pairs in s_casters are supported. Same-type casts never get here because
      // the type test above returns first.
      if (!s_casters.ContainsKey(new CastDirection(source.ElementType, targetDataType)))
      {
        throw new InvalidCastException(string.Format(Strings.CannotCastValueFromTo,
                                                     source.ElementType.ToString(),
                                                     targetDataType.ToString()));
      }

      // Every caster returns a fresh vector of the source size, so the result always has as many
      // elements as the source.
      return (TypedVectorBase<TResult>)s_casters[new CastDirection(source.ElementType, targetDataType)].Invoke(source);
    }

    // $<summary>
    // Cast boolean vector into integer vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastBooleanIntoInt32(VectorBase source)
    {
      var booleanVector = (TypedVectorBase<bool>)source;
      var result = new Vector<int>(new int[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        bool current = booleanVector[i];
        result[i] = current ? 1 : 0;
      }

      return result;
    }

    // $<summary>
    // Cast boolean vector into double vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastBooleanIntoDouble(VectorBase source)
    {
      var booleanVector = (TypedVectorBase<bool>)source;
      var result = new Vector<double>(new double[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        bool current = booleanVector[i];
        result[i] = current ? 1.0 : 0.0;
      }

      return result;
    }

    // $<summary>
    // Cast boolean vector into string vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastBooleanIntoString(VectorBase source)
    {
      var booleanVector = (TypedVectorBase<bool>)source;
      var result = new Vector<string>(new string[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        bool current = booleanVector[i];
        // This uses bool.ToString, so the text is "True" or "False", which bool.TryParse reads
        // back.
        result[i] = current.ToString();
      }

      return result;
    }

    // $<summary>
    // Cast integer vector into boolean vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastInt32IntoBoolean(VectorBase source)
    {
      var intVector = (TypedVectorBase<int>)source;
      var result = new Vector<bool>(new bool[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        int current = intVector[i];
        // Any non-zero value, negative ones included, becomes true. For example, -3 maps to true
        // and 0 maps to false.
        result[i] = current != 0;
      }

      return result;
    }

    // $<summary>
    // Cast int vector into double vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastInt32IntoDouble(VectorBase source)
    {
      var intVector = (TypedVectorBase<int>)source;
      var result = new Vector<double>(new double[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        int current = intVector[i];
        result[i] = current;
      }

      return result;
    }

    // $<summary>
    // Cast int vector into string vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastInt32IntoString(VectorBase source)
    {
      var intVector = (TypedVectorBase<int>)source;
      var result = new Vector<string>(new string[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        int current = intVector[i];
        result[i] = current.ToString();
      }

      return result;
    }

    // $<summary>
    // Cast double vector into boolean vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastDoubleIntoBoolean(VectorBase source)
    {
      var doubleVector = (TypedVectorBase<double>)source;
      var result = new Vector<bool>(new bool[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        double current = doubleVector[i];
        // Only exactly 0.0 maps to false. NaN compares unequal to zero, so it becomes true, and so
        // does a tiny value such as 1e-300.
        result[i] = current != 0.0;
      }

      return result;
    }

    // $<summary>
    // Cast double vector into integer vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastDoubleIntoInt32(VectorBase source)
    {
      var doubleVector = (TypedVectorBase<double>)source;
      var result = new Vector<int>(new int[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        double current = 0;
        try
        {
          current = doubleVector[i];
          // Convert.ToInt32 rounds to the nearest integer and sends halves to the even neighbour:
          // 2.5 gives 2, 3.5 gives 4, and -1.5 gives -2.
          result[i] = Convert.ToInt32(current);
        }
        catch (OverflowException)
        {
          // NaN and values outside the Int32 range make Convert throw OverflowException. Such an
          // element aborts the whole cast. No partial result is returned.
          throw new ArgumentOutOfRangeException("Cannot convert '" + current + "' to Int32.");
        }
      }

      return result;
    }

    // $<summary>
    // Cast double vector into string vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastDoubleIntoString(VectorBase source)
    {
      var doubleVector = (TypedVectorBase<double>)source;
      var result = new Vector<string>(new string[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        double current = doubleVector[i];
        // This uses the invariant culture, so the decimal separator matches the
        // culture-invariant parsing in CastStringIntoDouble.
        result[i] = current.ToString(CultureInfo.InvariantCulture);
      }

      return result;
    }

    // $<summary>
    // Cast string vector into boolean vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastStringIntoBoolean(VectorBase source)
    {
      var stringVector = (TypedVectorBase<string>)source;
      var result = new Vector<bool>(new bool[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        bool tempValue;
        // The first element that is not "true" or "false" (any letter case, surrounding white
        // space allowed) aborts the whole cast. No partial result is returned.
        if (bool.TryParse(stringVector[i], out tempValue))
          result[i] = tempValue;
        else
          throw new ArgumentOutOfRangeException("Cannot convert '" + stringVector[i] + "' to bool");
      }

      return result;
    }

    // $<summary>
    // Cast string vector into integer vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastStringIntoInt32(VectorBase source)
    {
      var stringVector = (TypedVectorBase<string>)source;
      var result = new Vector<int>(new int[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        int tempValue;
        // int.TryParse accepts only whole numbers in Int32 range, so "2.0" or "3000000000" make
        // the whole cast fail.
        if (int.TryParse(stringVector[i], out tempValue))
          result[i] = tempValue;
        else
          throw new ArgumentOutOfRangeException("Cannot convert '" + stringVector[i] + "' to Int32.");
      }

      return result;
    }

    // $<summary>
    // Cast string vector into double vector
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Cast vector</returns>
    private static VectorBase CastStringIntoDouble(VectorBase source)
    {
      var stringVector = (TypedVectorBase<string>)source;
      var result = new Vector<double>(new double[source.Size]);
      for (int i = 0; i < result.Size; i++)
      {
        double tempValue;
        // Parsing ignores the current culture, so "1.5" reads as 1.5 whatever the machine settings
        // are.
        if (TypeCastServices.TryStringToDoubleCultureInvariant(stringVector[i], out tempValue))
          result[i] = tempValue;
        else
          throw new ArgumentOutOfRangeException("Cannot convert '" + stringVector[i] + "' to Double.");
      }

      return result;
    }

    /// <summary>
    /// This is the dictionary key for s_casters. Equality needs both From and To to match, so each
    /// direction is its own entry.
    /// </summary>
    private struct CastDirection : IEquatable<CastDirection>
    {
      public DataType From { get; }

      public DataType To { get; }

      public CastDirection(DataType from, DataType to)
      {
        From = from;
        To = to;
      }

      public override bool Equals(object obj)
      {
        return Equals((CastDirection)obj);
      }

      public override int GetHashCode()
      {
        // XOR gives A->B and B->A the same hash, and From == To always hashes to 0. Lookups stay
        // correct because Equals compares both fields.
        return (int)From ^ (int)To;
      }

      public bool Equals(CastDirection other)
      {
        return From == other.From && To == other.To;
      }
    }
  }
}
