using System;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.TestData.DataModel;
using Strings = BRARANIX.LabCalc.Environment.Localizaton.Strings;

namespace BRARANIX.LabCalc.TestData.Transformation
{
  // $<summary>
  // Class containing methods related to basic mathematical operations on vectors
  // Those methods are used for scalar to scalar / scalar to vector / vector to vector variables
  // </summary>
  public static class VectorMath
  {
    // $<summary>
    // Determines whether the specified object is equal to the value
    // handles vector 
    // </summary>
    // $<param name="v1">Vector to compare v1 with.</param>
    // $<param name="v2">Vector to compare v2 with</param>
    // $<returns></returns>
    public static bool Equals(VectorBase v1, VectorBase v2)
    {
      // This also covers two null references.
      if (ReferenceEquals(v1, v2))
        return true;

      if (v1 == null && v2 != null || v2 == null && v1 != null)
        return false;

      // Two null vectors count as equal, and a null vector never equals a non-null one.
      if (VectorBase.IsNull(v1))
        return VectorBase.IsNull(v2);

      if (VectorBase.IsNull(v2))
        return false;

      // Sizes may differ only when one side has a single element. Then only the first elements are
      // compared (see VectorValuesEqual).
      if (v1.Size != v2.Size && v1.Size != 1 && v2.Size != 1)
        return false;

      // If either side is text, both are compared as text, ignoring letter case. For example, a
      // boolean true becomes "True" and equals the string "true".
      if (v1.ElementType == DataType.String || v2.ElementType == DataType.String)
      {
        return VectorValuesEqual(v1.Cast<string>(),
                                 v2.Cast<string>(),
                                 (a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase));
      }

      // Numeric types are widened to double before comparing, so an int 3 equals a double 3.0.
      return VectorValuesEqual(v1.Cast<double>(), v2.Cast<double>(), (a, b) =>
      {
        // $<seealso cref="http://stackoverflow.com/questions/8035737/test-for-equality-of-special-values-in-c-sharp-without-unsafe-code"/>
        if (double.IsNaN(a) && double.IsNaN(b))
          return true;

        if (double.IsNegativeInfinity(a) && double.IsNegativeInfinity(b))
          return true;

        if (double.IsPositiveInfinity(a) && double.IsPositiveInfinity(b))
          return true;

        // Plain == treats NaN as unequal to itself. The checks above make NaN equal NaN, so
        // repeated or missing results still compare as equal.
        return a == b;
      });
    }

    // $<summary>
    // Report a n error message in case a*b would return NaN
    // </summary>
    // $<param name="a">First operand</param>
    // $<param name="b">Second operand</param>
    // $<param name="index">Index at which the error occured</param>
    // $<returns>Result of a*b</returns>
    private static double ReportMulOperation(double a, double b, int index)
    {
      // The result is returned even when it is NaN. The warning only tells the user, and the
      // calculation goes on.
      var result = a * b;
      if (double.IsNaN(a * b))
      {
        Core.Instance.Tracker.AddMessage(MessageTag.Warning,
                                         string.Format(Strings.ErrorMultiplication, index));
      }
      return result;
    }

    // $<summary>
    // Report a n error message in case a-b would return NaN
    // </summary>
    // $<param name="a">First operand</param>
    // $<param name="b">Second operand</param>
    // $<param name="index">Index at which the error occured</param>
    // $<returns>Result of a-b</returns>
    private static double ReportSubOperation(double a, double b, int index)
    {
      double result = a - b;
      if (double.IsNaN(a - b))
      {
        Core.Instance.Tracker.AddMessage(MessageTag.Warning, string.Format(Strings.ErrorSubstraction, index));
      }
      return result;
    }

    // $<summary>
    // Report a n error message in case a+b would return NaN
    // </summary>
    // $<param name="a">First operand</param>
    // $<param name="b">Second operand</param>
    // $<param name="index">Index at which the error occured</param>
    // $<returns>Result of a+b</returns>
    private static double ReportAddOperation(double a, double b, int index)
    {
      double result = a + b;
      if (double.IsNaN(a + b))
      {
        Core.Instance.Tracker.AddMessage(MessageTag.Warning, string.Format(Strings.ErrorAdding, index));
      }
      return result;
    }

    // $<summary>
    // Report a n error message in case a/b would return NaN
    // </summary>
    // $<param name="a">First operand</param>
    // $<param name="b">Second operand</param>
    // $<param name="index">Index at which the error occured</param>
    // $<returns>Result of a/b</returns>
    private static double ReportDivOperation(double a, double b, int index)
    {
      // Only NaN (for example 0/0) is reported. 1/0 gives positive infinity and does not log a
      // warning.
      double result = a / b;
      if (double.IsNaN(result))
      {
        Core.Instance
            .Tracker.AddMessage(MessageTag.Warning, string.Format(Strings.ErrorDividing, index.ToString()));
      }
      return result;
    }

    // $<summary>
    // Add contents of a vector to another vector
    // </summary>
    // $<remarks>
    //  If vector s1 has only one element it will be added to each element of Vector s2.<br/>
    //  If vector s2 has only one element  it will be added to each element of Vector s1.<br/>
    //  These special cases are not handled completely if
    //  vector s1.Size==1 and s2.Size==1. In this case it is assumed that Vector s1 has the size
    //  of Vector s2.<br/>
    //  Otherwise the result has the size of the shorter vector.
    // </remarks>
    // $<param name="v1">Source vector</param>
    // $<param name="v2">Vector to be added to s1</param>
    // $<returns>Vector s1+s2</returns>
    public static VectorBase Add(VectorBase v1, VectorBase v2)
    {
      // Any null input makes the whole result null instead of throwing.
      if (VectorBase.IsNullOrNullType(v1) || VectorBase.IsNullOrNullType(v2))
        return VectorBase.Null;

      // With a text operand, Add joins text rather than adding numbers. For example, "1" + 2 gives
      // "12".
      if (v1.ElementType == DataType.String || v2.ElementType == DataType.String)
      {
        return IterateVectors(v1.Cast<string>(), v2.Cast<string>(), (a, b, i) => a + b);
      }

      // Numbers are added as doubles and then narrowed to the wider input type. Int 2 + int 3
      // gives 5.0, which goes back to int 5.
      VectorBase added = IterateVectors(v1.Cast<double>(), v2.Cast<double>(), (a, b, i) => ReportAddOperation(a, b, i));
      if (!VectorBase.IsNull(added))
        added = ConvertToWidestDataType(added, v1.ElementType, v2.ElementType);

      return added;
    }

    // $<summary>
    // Subtract contents of a vector from another vector
    // </summary>
    // $<remarks>
    //  If vector s1 has only one element it will be subtracted from each element of Vector s2.<br/>
    //  If vector s2 has only one element  it will be subtracted from each element of Vector s1.<br/>
    //  These special cases are not handled completely if
    //  vector s1.Size==1 and s2.Size==1. In this case it is assumed that Vector s1 has the size
    //  of Vector s2.<br/>
    //  Otherwise the result has the size of the shorter vector.
    // </remarks>
    // $<param name="v1">Source vector</param>
    // $<param name="v2">Vector to be subtracted from s1</param>
    // $<returns>Vector s1-s2</returns>
    public static VectorBase Subtract(VectorBase v1, VectorBase v2)
    {
      if (VectorBase.IsNullOrNullType(v1) || VectorBase.IsNullOrNullType(v2))
        return VectorBase.Null;

      // Text operands are parsed as numbers here. A non-numeric string throws
      // ArgumentOutOfRangeException from the cast.
      var sub = IterateVectors(v1.Cast<double>(), v2.Cast<double>(), (a, b, i) => ReportSubOperation(a, b, i));
      // When both inputs are text, the result stays a double vector and is not turned back into
      // text.
      if (v1.ElementType == DataType.String && v2.ElementType == DataType.String)
        return sub;

      // $<remarks>
      // if only one of the types is string - convert the whole vector to type of the non string vector.
      // </remarks>
      if (v1.ElementType == DataType.String)
        return ConvertToWidestDataType(sub, v2.ElementType, v2.ElementType);

      if (v2.ElementType == DataType.String)
        return ConvertToWidestDataType(sub, v1.ElementType, v1.ElementType);

      return ConvertToWidestDataType(sub, v1.ElementType, v2.ElementType);
    }

    // $<summary>
    // Multiply each entry of vector s1 with each entry of vector s2
    // </summary>
    // $<remarks>
    //  If vector s1 has only one element it will be multiplied to each element of Vector s2.<br/>
    //  If vector s2 has only one element  s1 will be multiplied to each element of Vector s2.<br/>
    //  These special cases are not handled completely if
    //  vector s1.Size==1 and s2.Size==1. In this case it is assumed that Vector s1 has the size
    //  of Vector s2.<br/>
    //  Otherwise the result has the size of the shorter vector.
    // </remarks>
    // $<param name="v1">Source vector</param>
    // $<param name="v2">Vector to be multiplied s1</param>
    // $<returns>Vector s1*s2</returns>
    public static VectorBase Multiply(VectorBase v1, VectorBase v2)
    {
      if (VectorBase.IsNullOrNullType(v1) || VectorBase.IsNullOrNullType(v2))
        return VectorBase.Null;

      // Same typing rules as Subtract. Int 2 * double 1.5 gives double 3.0, and int 2 * int 3
      // gives int 6.
      var mul = IterateVectors(v1.Cast<double>(), v2.Cast<double>(), (a, b, i) => ReportMulOperation(a, b, i));
      if (v1.ElementType == DataType.String && v2.ElementType == DataType.String)
        return mul;

      // $<remarks>
      // if only one of the types is string - convert the whole vector to type of the non string vector.
      // </remarks>
      if (v1.ElementType == DataType.String)
        return ConvertToWidestDataType(mul, v2.ElementType, v2.ElementType);

      if (v2.ElementType == DataType.String)
        return ConvertToWidestDataType(mul, v1.ElementType, v1.ElementType);

      return ConvertToWidestDataType(mul, v1.ElementType, v2.ElementType);
    }

    // $<summary>
    // Divide each entry of vector s1 by each entry of vector s2
    // </summary>
    // $<remarks>
    //  If vector s1 has only one element it will be divided by each element of Vector s2.<br/>
    //  if vector s2 has only one element  each element in s1 will be devine by that element.<br/>
    //  These special cases are not handled completely if
    //  vector s1.Size==1 and s2.Size==1.In this case it is assumed that Vector s1 has the size
    //  of Vector s2.<br/>
    //  Otherwise the result has the size of the shorter vector.
    // </remarks>
    // $<param name="v1">Source vector</param>
    // $<param name="v2">Vector to be used for division</param>
    // $<returns>Vector s1/s2</returns>
    public static VectorBase Divide(VectorBase v1, VectorBase v2)
    {
      if (VectorBase.IsNullOrNullType(v1) || VectorBase.IsNullOrNullType(v2))
        return VectorBase.Null;

      // An int / int result stays int only when every quotient is whole. 6/3 gives int 2, but 7/2
      // stays double 3.5.
      var div = IterateVectors(v1.Cast<double>(), v2.Cast<double>(), (a, b, i) => ReportDivOperation(a, b, i));
      if (v1.ElementType == DataType.String && v2.ElementType == DataType.String)
        return div;

      // $<remarks>
      // if only one of the types is string -convert the whole vector to type of the non string vector.
      // </remarks>
      if (v1.ElementType == DataType.String)
        return ConvertToWidestDataType(div, v2.ElementType, v2.ElementType);

      if (v2.ElementType == DataType.String)
        return ConvertToWidestDataType(div, v1.ElementType, v1.ElementType);

      return ConvertToWidestDataType(div, v1.ElementType, v2.ElementType);
    }

    // $<summary>
    // Sum a vector 
    // </summary>
    // $<param name="source">Source vector</param>
    // $<returns>Sum of all elements in the vector or 0 if the vector cannot be converted to double vector</returns>
    public static double Sum(VectorBase source)
    {
      // A null input, an empty vector and a type that cannot be cast all give 0.
      if (VectorBase.IsNullOrNullType(source))
        return 0.0;

      TypedVectorBase<double> typedVector;
      try
      {
        // Only InvalidCastException is caught. Text that cannot be parsed throws
        // ArgumentOutOfRangeException to the caller.
        typedVector = source.Cast<double>();
      }
      catch (InvalidCastException)
      {
        return 0.0;
      }

      double summedUp = 0;
      for (int i = 0; i < typedVector.Size; i++)
      {
        // A single NaN element makes the whole sum NaN. Sum logs no warning for it.
        summedUp += typedVector[i];
      }
      return summedUp;
    }

    private static bool VectorValuesEqual<T>(TypedVectorBase<T> v1,
                                             TypedVectorBase<T> v2,
                                             Func<T, T, bool> equalityOperattion)
    {
      // A one-element side compares only the first elements. For example, [2] against [2, 5]
      // counts as equal.
      if (v1.Size == 1 || v2.Size == 1)
        return equalityOperattion.Invoke(v1[0], v2[0]);

      if (v1.Size != v2.Size)
        return equalityOperattion.Invoke(v1[0], v2[0]);

      for (int i = 0; i < v1.Size; i++)
      {
        if (!equalityOperattion.Invoke(v1[i], v2[i]))
          return false;
      }

      return true;
    }

    // $<summary>
    // Iterate two vectors
    // </summary>
    // $<remarks>
    //  If vector s1 has only one element operation is performed for each element of Vector s2.<br/>
    //  If vector s2 has only one element operation is performed for each element of Vector s1.<br/>
    //  These special cases are not handled completely if
    //  vector s1.Size==1 and s2.Size==1. In this case it is assumed that Vector s1 has the size
    //  of Vector s2.<br/>
    //  Otherwise the result has the size of the shorter vector.
    // </remarks>
    // $<param name="operation">Operation that has to be performed</param>
    // $<param name="v1">First vector</param>
    // $<param name="v2">Second vector</param>
    // $<returns>Result vector</returns>
    private static TypedVectorBase<TResult> IterateVectors<TArgument, TResult>(TypedVectorBase<TArgument> v1,
                                                                               TypedVectorBase<TArgument> v2,
                                                                               Func<TArgument, TArgument, int, TResult>
                                                                                 operation)
    {
      TypedVectorBase<TResult> result;
      // A one-element v1 is applied to every element of v2. When both have size 1, this branch
      // wins and the result has size 1.
      if (v1.Size == 1)
      {
        var value = v1[0];
        result = new Vector<TResult>(new TResult[v2.Size]);
        for (int i = 0; i < v2.Size; i++)
        {
          // The index passed to the operation is the result index and is used in warning messages.
          result[i] = operation.Invoke(value, v2[i], i);
        }
      }
      else if (v2.Size == 1)
      {
        var value = v2[0];
        result = new Vector<TResult>(new TResult[v1.Size]);
        for (int i = 0; i < v1.Size; i++)
        {
          result[i] = operation.Invoke(v1[i], value, i);
        }
      }
      else
      {
        // in this case,  we assume that either both vectors  have 
        // the same lenght or both have the lenght of one.

        var smallestVectorSize = Math.Min(v1.Size, v2.Size);

        result = new Vector<TResult>(new TResult[smallestVectorSize]);
        for (int i = 0; i < smallestVectorSize; i++)
        {
          result[i] = operation.Invoke(v1[i], v2[i], i);
        }
      }
      return result;
    }

    private static VectorBase ConvertToWidestDataType(VectorBase source, DataType one, DataType second)
    {
      // The widest type is picked by enum value, so this relies on the order Boolean < Int32 <
      // Double < String in DataType.
      var maxType = (DataType)Math.Max((int)one, (int)second);
      switch (maxType)
      {
        case DataType.Boolean:
          return source.Cast<bool>();
        case DataType.Int32:
          // Int32 is kept only if no value loses precision. Otherwise the result stays double, so
          // [2.0, 3.0] becomes int but [2.5] stays double.
          return CanCastToIntVectorWithoutLoss(source) ? source.Cast<int>() : (VectorBase)source.Cast<double>();
        case DataType.Double:
          return source.Cast<double>();
        case DataType.String:
          return source.Cast<string>();
      }

      throw new ArgumentOutOfRangeException(string.Format(Strings.TypeCannotBeConvertedIntoEnumeration,
                                                          maxType,
                                                          typeof(DataType).FullName));
    }

    private static bool CanCastToIntVectorWithoutLoss(VectorBase source)
    {
      if (VectorBase.IsNull(source))
        throw new ArgumentNullException(nameof(source), Strings.InputVectorToCastIsNull);

      TypedVectorBase<int> intVector;
      try
      {
        intVector = source.Cast<int>();
      }
      catch (ArgumentOutOfRangeException)
      {
        // NaN or out-of-range values cannot be cast, so they fail the check and keep the vector
        // double.
        return false;
      }
      // A value survives the round trip only if it was already whole.
      return Equals(source.Cast<double>(), intVector.Cast<double>());
    }
  }
}
