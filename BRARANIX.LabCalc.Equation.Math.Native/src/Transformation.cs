/*
 * Builds fixed-length vectors filled with one value, resizes existing vectors with padding, and
 * reports vector length, all as static formula functions that return Channel objects. The DEFINE
 * overloads that take Channel arguments reduce them to scalars through Utilities and then hand off
 * to the plain double or string overloads, so sizing and filling happen in only two places. RESIZE
 * without a fill value picks a string or numeric filler from the input's vector type and then
 * calls one of the two three-argument overloads. Sizes are rounded to the nearest integer under a
 * checked conversion, so out-of-range sizes land in the catch block instead of wrapping. No state
 * is shared beyond the message prefix constant.
 */
using System;
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.TestData;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    /// <summary>
    /// Formula functions that build, resize and measure vectors. Every public method logs failures
    /// to the tracker with ContextResult.Failed and returns null, or -1 from SIZEOF, instead of
    /// throwing.
    /// </summary>
    public class Transformation : NonBinMathBase
    {
        /// <summary>
        /// Class part of each message prefix; each method appends its own signature and " :", so a
        /// logged message reads like "Transformation.DEFINE(Double, Double) : Invalid size for new
        /// vector: 0".
        /// </summary>
        private const string msgPrefixClass = "Transformation.";

        /// <summary>
        /// Text returned to describe this function group; it overrides the base member.
        /// </summary>
        public override string Description
        {
            get
            {
                return "Provides native math functions which are designed to transform vectors";
            }
        }

        /// <summary>
        /// All functions below are static, so an instance carries no state beyond what the base
        /// class holds.
        /// </summary>
        public Transformation()
            : base()
        { }

        /// <summary>
        /// Returns a numeric vector of the rounded size with every element set to value. Math.Round
        /// uses round-half-to-even, so size 2.5 gives 2 elements and 3.5 gives 4. The checked cast
        /// turns NaN, infinities or values beyond int range into an OverflowException, which the
        /// catch logs.
        /// </summary>
        public static Channel DEFINE(double size, double value)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "DEFINE(Double, Double)");
            try
            {
                int isize = checked((int) System.Math.Round(size));
                // A size that rounds to zero or below, such as 0.4 or -3, is rejected, because a
                // defined vector must have at least one element. RESIZE, by contrast, accepts
                // zero.
                if (isize < 1)
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} Invalid size for new vector: {1}", msgPrefixMethod, isize), ContextResult.Failed);
                    return null;
                }

                double[] data = new double[isize];
                for (int ii = 0; ii <= isize - 1; ii++)
                    data[ii] = value;

                return new Channel(new Vector<double>(data));
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }

            return null;
        }

        /// <summary>
        /// Zero-filled numeric vector. The literal 0 converts to double, so this call binds to
        /// DEFINE(double, double) and inherits its size rules and error logging.
        /// </summary>
        public static Channel DEFINE(double size)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "DEFINE(Double)");
            try
            {
                return DEFINE(size, 0);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// String counterpart of DEFINE(double, double), with the same rounding and the same
        /// minimum size of one. Every slot gets the same value, including null if value is null.
        /// </summary>
        public static Channel DEFINE(double size, string value)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "DEFINE(Double, String)");
            try
            {
                int isize = checked((int) System.Math.Round(size));
                if (isize < 1)
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} Invalid size for new vector: {1}", msgPrefixMethod, isize), ContextResult.Failed);
                    return null;
                }

                string[] data = new string[isize];
                for (int ii = 0; ii <= isize - 1; ii++)
                    data[ii] = value;

                return new Channel(new Vector<string>(data));
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }

            return null;
        }

        /// <summary>
        /// The size channel is reduced to one double, with NaN taken as the sign that conversion
        /// failed. The result goes to DEFINE(double), which does the rounding and range check.
        /// </summary>
        public static Channel DEFINE(Channel vsize)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "DEFINE(Channel)");
            try
            {
                double size = Utilities.InputChannelToScalarDouble(vsize);
                if (double.IsNaN(size))
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} For param 'size' casting channel to Scalar Double failed.", msgPrefixMethod), ContextResult.Failed);
                    return null;
                }

                return DEFINE(size);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// Same size-from-channel reduction as DEFINE(Channel). The converted size and the numeric
        /// fill value then go to DEFINE(double, double).
        /// </summary>
        public static Channel DEFINE(Channel vsize, double value)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "DEFINE(Channel, Double)");
            try
            {
                double size = Utilities.InputChannelToScalarDouble(vsize);
                if (double.IsNaN(size))
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} For param 'size' casting channel to Scalar Double failed.", msgPrefixMethod), ContextResult.Failed);
                    return null;
                }

                return DEFINE(size, value);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// Same size-from-channel reduction, then DEFINE(double, string) builds a string vector
        /// filled with value.
        /// </summary>
        public static Channel DEFINE(Channel vsize, string value)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "DEFINE(Channel, String)");
            try
            {
                double size = Utilities.InputChannelToScalarDouble(vsize);
                if (double.IsNaN(size))
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} For param 'size' casting channel to Scalar Double failed.", msgPrefixMethod), ContextResult.Failed);
                    return null;
                }

                return DEFINE(size, value);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// The value type is decided at run time. The channel is first tried as a double, and only
        /// if that yields NaN is it tried as a string, so a channel usable as a number always
        /// produces a numeric vector. A value that converts to NaN therefore takes the string
        /// attempt like any non-number.
        /// </summary>
        public static Channel DEFINE(double size, Channel vval)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "DEFINE(Double, Channel)");
            try
            {
                double val = Utilities.InputChannelToScalarDouble(vval);
                if (double.IsNaN(val))
                { 
                    string sval = Utilities.InputChannelToScalarString(vval);
                    if (sval == null)
                    {
                        Core.Instance.Tracker.MessageError(System.String.Format("{0} For param 'value' casting channel to Scalar Double or Scalar Striing failed.", msgPrefixMethod), ContextResult.Failed);
                        return null;
                    }

                    return DEFINE(size, sval); 
                }

                return DEFINE(size, val);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// Converts the value first and then passes the size channel to a Channel-size overload. A
        /// bad value is therefore reported before the size is ever examined.
        /// </summary>
        public static Channel DEFINE(Channel vsize, Channel vval)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "DEFINE(Channel, Channel)");
            try
            {
                double val = Utilities.InputChannelToScalarDouble(vval);
                if (double.IsNaN(val))
                { 
                    string sval = Utilities.InputChannelToScalarString(vval);
                    if (sval == null)
                    {
                        Core.Instance.Tracker.MessageError(System.String.Format("{0} For param 'value' casting channel to Scalar Double or Scalar Striing failed.", msgPrefixMethod), ContextResult.Failed);
                        return null;
                    }

                    return DEFINE(vsize, sval); 
                }

                return DEFINE(vsize, val);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// Pads with an empty string when the input holds a string vector and with 0 otherwise. Any
        /// other element type goes down the numeric path and depends on InputChannelToDouble to
        /// convert it.
        /// </summary>
        public static Channel RESIZE(Channel v, double size)
        {
            string msgPrefixMethod = string.Format("{0}{1} :", Transformation.msgPrefixClass, "RESIZE(Channel, Double)");
            try
            {
                // Checked here because the type test below reads v.Vector.
                if (v == null)
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} Input Channel is null", msgPrefixMethod), ContextResult.Failed);
                    return null;
                }

                if (v.Vector is Vector<string>)
                    return RESIZE(v, size, string.Empty);

                return RESIZE(v, size, 0);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// Returns a new channel holding the input converted to doubles and cut or extended to the
        /// rounded size. Example: [1, 2, 3] with size 5 and value 9 gives [1, 2, 3, 9, 9]; with
        /// size 2 it gives [1, 2] and the fill loop does not run.
        /// </summary>
        public static Channel RESIZE(Channel v, double size, double value)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "RESIZE(Channel, Double, Double)");
            try
            {
                if (v == null)
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} Input Channel is null", msgPrefixMethod), ContextResult.Failed);
                    return null;
                }

                int isize = checked((int) System.Math.Round(size));
                // Unlike DEFINE, zero is allowed here and yields an empty vector; only negative
                // results are refused.
                if (isize < 0)
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} Invalid size for resized vector: {1}", msgPrefixMethod, isize), ContextResult.Failed);
                    return null;
                }

                Vector<double> tmp;
                tmp = Utilities.InputChannelToDouble(v, true);
                // A failed conversion returns null right away, and this method adds no message of
                // its own.
                if (tmp == null)
                    return null;
                double[] data = tmp.GetVectorAsArray;
                int size_v = data.Length;
                // Array.Resize copies into an array of the target length, dropping the tail when
                // shrinking and leaving default zeros when growing. The loop, starting at the old
                // length, then overwrites only the newly added slots.
                Array.Resize(ref data, isize);
                for (int ii = size_v; ii <= isize - 1; ii++)
                    data[ii] = value;

                return new Channel(data);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// Same resize rules as the numeric overload, applied to the input converted to strings.
        /// New slots receive value, since Array.Resize would otherwise leave them null.
        /// </summary>
        public static Channel RESIZE(Channel v, double size, string value)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "RESIZE(Channel, Double, String)");
            try
            {
                if (v == null)
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} Input Channel is null", msgPrefixMethod), ContextResult.Failed);
                    return null;
                }
                int isize = checked((int) System.Math.Round(size));
                if (isize < 0)
                {
                    Core.Instance.Tracker.MessageError(System.String.Format("{0} Invalid size for resized vector: {1}", msgPrefixMethod, isize), ContextResult.Failed);
                    return null;
                }

                Vector<string> tmp;
                // Unlike the numeric overload, this conversion takes no second argument.
                tmp = Utilities.InputChannelToString(v);
                if (tmp == null)
                    return null;
                string[] data = tmp.GetVectorAsArray;
                int size_v = data.Length;
                Array.Resize(ref data, isize);
                for (int ii = size_v; ii <= isize - 1; ii++)
                    data[ii] = value;

                return new Channel(data);
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }
                
            return null;
        }

        /// <summary>
        /// A null channel counts as size 0 rather than an error. The value -1 is returned only when
        /// reading v.Vector.Size throws, and that exception is logged.
        /// </summary>
        public static int SIZEOF(Channel v)
        {
            string msgPrefixMethod = System.String.Format("{0}{1} :", Transformation.msgPrefixClass, "SIZEOF(Channel)");
            try
            {
                return (v == null) ? 0 : v.Vector.Size;
            }
            catch (Exception ex)
            {
                Core.Instance.Tracker.MessageError(System.String.Format("{0} Unknown exception: {1}", msgPrefixMethod, ex.ToString()), ContextResult.Failed);
            }

            return -1;
        }
    }
}
