/*
 * Applies element-wise numeric functions to channels. Each overload with a double parameter
 * converts the input with Utilities.InputChannelToDouble and computes one output value per input
 * sample. It wraps the array in a new Channel and passes it to
 * Utilities.ReportInvalidValuesToTracker. Each overload with a Channel parameter reads a scalar
 * from its second channel, swaps in the function's default with a warning when that scalar is NaN,
 * and calls the double overload. An exception inside the per-element loop becomes NaN in that slot
 * only; one outside the loop is logged and gives null. ROOT and POW compute powers through
 * FuncPow, which settles special cases before calling Math.Pow.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    public partial class Numeric : NonBinMathBase
    {
        /// <summary>
        /// Prefix for tracker messages from the outer class; the nested Bin class declares its own,
        /// which hides this one.
        /// </summary>
        private const string msgPrefixClass = "Numeric.";

        public Numeric()
        {
        }

        public override string Description
        { get { return "Provides native numeric math functions which are independent from section information. Their result vector will have "
                    + "the same length as the input vector(s)"; } }

        /// <summary>
        /// Returns the absolute value of each sample. NaN stays NaN, and the output has as many
        /// samples as the converted input.
        /// </summary>
        public static Channel ABS(Channel v)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(ABS) + "(Channel)"} :";
            try
            {
                if(v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                // A null channel and a failed double conversion are reported with different
                // messages, so the tracker shows which step failed.
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if(vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                // The array length is vd.Size, so an empty input gives an empty output channel
                // rather than null.
                double[] result = new double[vd.Size - 1 + 1];

                for(int i = 0; i <= result.Length - 1; i++)
                {
                    // Per-element try: an exception for one sample writes NaN there and lets the
                    // loop go on with the rest.
                    try
                    {
                        result[i] = System.Math.Abs(vd[i]);
                    }
                    catch (Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                }

                var outputChannel = new Channel(result);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch(Exception ex) 
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Takes the dimension-th root of each sample, with a default of 2 (square root). A zero
        /// dimension gives NaN everywhere. For negative samples with an integer dimension, an odd
        /// dimension gives the negative real root and an even one gives NaN: ROOT(-8, 3) = -2 and
        /// ROOT(-4, 2) = NaN. All other samples go through FuncPow(x, 1/dimension).
        /// </summary>
        public static Channel ROOT(Channel v, double dimension = 2)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(ROOT) + "(Channel, Double)"} :";

            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    // This test comes first because 1/dimension would otherwise be infinite.
                    if (dimension == 0)
                        result[i] = double.NaN;
                    else if(vd[i] == 0 && double.IsNegativeInfinity(dimension))
                    {
                        // 1/-∞ is -0, and FuncPow(0, -0) would pass all of its guards (-0 < 0 is
                        // false) and return Math.Pow(0, -0) = 1. This branch gives NaN instead.
                        result[i] = double.NaN;
                    }
                    else
                    {
                        try
                        {
                            // The integer test compares dimension with its rounded int value. For
                            // negative samples, a dimension outside the int range makes the
                            // checked cast throw, and the catch below writes NaN for that sample.
                            if (double.IsNegativeInfinity(vd[i]) && dimension > 0 && (dimension == checked((int)System.Math.Round(dimension))))
                            {
                                // -∞ with a positive integer dimension gives -∞ for odd dimensions
                                // and NaN for even ones, for example dimension 3 gives -∞.
                                result[i] = (checked((int)System.Math.Round(dimension)) % 2) == 0 ? double.NaN : double.NegativeInfinity;
                            }
                            else if (vd[i] < 0 && dimension == checked((int)System.Math.Round(dimension)))
                            {
                                // C# % keeps the sign of the dividend, so a negative odd dimension
                                // such as -3 gives -1, not 0, and is treated as odd: ROOT(-8, -3)
                                // = -(8^(-1/3)) = -0.5.
                                result[i] = (checked((int)System.Math.Round(dimension)) % 2) == 0 ? double.NaN : -1 * FuncPow(System.Math.Abs(vd[i]), 1 / dimension);
                            }
                            else
                            {
                                // The remaining cases include negative samples with a non-integer
                                // dimension; these fall through FuncPow to Math.Pow, which gives
                                // NaN for them.
                                result[i] = FuncPow(vd[i], 1 / dimension);
                            }
                        }
                        catch (Exception ex)
                        {
                            result[i] = double.NaN;
                        }
                    }
                }

                var outputChannel = new Channel(result);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }

        }

        /// <summary>
        /// Reads the dimension from a channel; NaN from the conversion falls back to 2 with a
        /// warning. Any other value, including 0, goes to ROOT(v, dimension) unchanged.
        /// </summary>
        public static Channel ROOT(Channel v, Channel vdim)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(ROOT) + "(Channel, Channel)"} :";
            try
            {
                var dimension = Utilities.InputChannelToScalarDouble(vdim);
                if (double.IsNaN(dimension))
                {
                    Environment.Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'dimension' casting channel to Scalar Double failed. Dimension for ROOT is set to default: {2}");
                    dimension = 2;
                }

                return ROOT(v, dimension);
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }


        /// <summary>
        /// Raises base to each sample, base^x, with a default base of e. Example: base 10 and
        /// sample 2 give 100. This calls Math.Pow directly, not FuncPow, so special operands follow
        /// the runtime's Math.Pow rules.
        /// </summary>
        public static Channel EXP(Channel v, double @base = System.Math.E)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(EXP) + "(Channel, Double)"} :";
            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    try
                    {
                        result[i] = System.Math.Pow(@base, vd[i]);
                    }
                    catch(Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                    
                }

                var outputChannel = new Channel(result);
                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Reads the base from a channel; NaN falls back to e with a warning.
        /// </summary>
        public static Channel EXP(Channel v, Channel vBase)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(EXP) + "(Channel, Channel)"} :";
            try
            {
                double @base = Utilities.InputChannelToScalarDouble(vBase);
                if(double.IsNaN(@base))
                {
                    Environment.Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'base' casting channel to Scalar Double failed. Base for EXP is set to default: {System.Math.E}");
                    @base = System.Math.E;
                }

                return EXP(v, @base);
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Raises each sample to exponent through FuncPow. The default exponent is e, not 2, so a
        /// sample of 2 gives about 7.389.
        /// </summary>
        public static Channel POW(Channel v, double exponent = System.Math.E)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(POW) + "(Channel, Double)"} :";
            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    try
                    {
                        result[i] = FuncPow(vd[i], exponent);
                    }
                    catch(Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                }

                var outputChannel = new Channel(result);
                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Reads the exponent from a channel; NaN falls back to e with a warning.
        /// </summary>
        public static Channel POW(Channel v, Channel vexp)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(POW) + "(Channel, Channel)"} :";
            try
            {
                var exponent = Utilities.InputChannelToScalarDouble(vexp);
                if(double.IsNaN(exponent))
                {
                    Environment.Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'exponent' casting channel to Scalar Double failed. Exponent for POW is set to default: {System.Math.E}");
                    exponent = System.Math.E;
                }

                return POW(v, exponent);
            }
            catch(Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Takes the logarithm of each sample to the given base with Math.Log(x, base); the default
        /// base e gives the natural log. Example: sample 8 with base 2 gives 3. As with Math.Log,
        /// negative samples give NaN and 0 gives -∞ for a base above 1.
        /// </summary>
        public static Channel LOG(Channel v, double @base = System.Math.E)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(LOG) + "(Channel, Double)"} :";
            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    try
                    {
                        result[i] = System.Math.Log(vd[i], @base);
                    }
                    catch(Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                }

                var outputChannel = new Channel(result);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Reads the base from a channel; NaN falls back to e with a warning.
        /// </summary>
        public static Channel LOG(Channel v, Channel vbase)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(LOG) + "(Channel, Channel)"} :";
            try
            {
                double @base = Utilities.InputChannelToScalarDouble(vbase);
                if (double.IsNaN(@base))
                {
                    Environment.Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'base' casting channel to Scalar Double failed. Base for LOG is set to default: {System.Math.E}");
                    @base = System.Math.E;
                }

                return LOG(v, @base);
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Keeps samples that are &gt;= 0 and replaces the rest with replacement, 0 by default. NaN
        /// fails the comparison and is replaced too, while -0 counts as non-negative and is kept.
        /// Example: [-2, 0, 3, NaN] becomes [0, 0, 3, 0].
        /// </summary>
        public static Channel POSITIVE(Channel v, double replacement = 0)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(POSITIVE) + "(Channel, Double)"} :";
            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    try
                    {
                        result[i] = vd[i] >= 0 ? vd[i] : replacement;
                    }
                    catch(Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                }

                var outputChannel = new Channel(result);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }


        /// <summary>
        /// Reads the replacement from a channel; NaN from the conversion means 0, so a NaN
        /// replacement can only be passed through the double overload.
        /// </summary>
        public static Channel POSITIVE(Channel v, Channel vrepl)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(POSITIVE) + "(Channel, Channel)"} :";
            try
            {
                var repl = Utilities.InputChannelToScalarDouble(vrepl);
                if (double.IsNaN(repl))
                {
                    Environment.Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'replacement' casting channel to Scalar Double failed. Replacement for POSITIVE is set to default: {0}");
                    repl = 0;
                }

                return POSITIVE(v, repl);
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Keeps samples strictly below 0 and replaces every other sample. Zero, -0 and NaN all
        /// fail the test and are replaced. Example with replacement 0: [-2, 0, 3, NaN] becomes [-2,
        /// 0, 0, 0].
        /// </summary>
        public static Channel NEGATIVE(Channel v, double replacement = 0)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(NEGATIVE) + "(Channel, Double)"} :";
            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    try
                    {
                        result[i] = vd[i] < 0 ? vd[i] : replacement;
                    }
                    catch(Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                }

                var outputChannel = new Channel(result);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }


        /// <summary>
        /// Reads the replacement from a channel; NaN from the conversion falls back to 0 with a
        /// warning.
        /// </summary>
        public static Channel NEGATIVE(Channel v, Channel vrepl)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(NEGATIVE) + "(Channel, Channel)"} :";
            try
            {
                var repl = Utilities.InputChannelToScalarDouble(vrepl);
                if (double.IsNaN(repl))
                {
                    Environment.Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'replacement' casting channel to Scalar Double failed. Replacement for NEGATIVE is set to default: {0}");
                    repl = 0;
                }

                return NEGATIVE(v, repl);
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Returns the largest integer not above each sample, for example -2.5 gives -3 and 2.9
        /// gives 2.
        /// </summary>
        public static Channel FLOOR(Channel v)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(FLOOR) + "(Channel)"} :";
            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    try
                    {
                        result[i] = System.Math.Floor(vd[i]);
                    }
                    catch(Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                }

                var outputChannel = new Channel(result);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Returns the smallest integer not below each sample, for example -2.5 gives -2 and 2.1
        /// gives 3.
        /// </summary>
        public static Channel CEILING(Channel v)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(CEILING) + "(Channel)"} :";
            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    try
                    {
                        result[i] = System.Math.Ceiling(vd[i]);
                    }
                    catch(Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                }

                var outputChannel = new Channel(result);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Rounds each sample to a number of decimal digits, 0 by default.
        /// </summary>
        public static Channel ROUND(Channel v, double precision = 0)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(ROUND) + "(Channel, Double)"} :";
            try
            {
                if (v == null)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null");
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Environment.Core.Instance.Tracker.MessageError(string.Format("{0} Input Channel can't be cast to Double", msgPrefix));
                    return null;
                }

                double[] result = new double[vd.Size - 1 + 1];

                // Clamps precision to 0 to 15, the digit range that Math.Round(double, int)
                // accepts. The value is then rounded to an int, so 2.6 means 3 digits, -4 means 0
                // and 20 means 15.
                precision = System.Math.Min(15, System.Math.Max(precision, 0));

                for (int i = 0; i <= result.Length - 1; i++)
                {
                    try
                    {
                        result[i] = System.Math.Round(vd[i], checked((int)System.Math.Round((double)precision)));  // Math.Round() rounds to nearest even, so "-2.5 -> -2" and "-3.5 -> -4"
                    }
                    catch(Exception ex)
                    {
                        result[i] = double.NaN;
                    }
                }

                var outputChannel = new Channel(result);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, outputChannel);

                return outputChannel;
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Reads the precision from a channel; NaN falls back to 0 digits with a warning.
        /// </summary>
        public static Channel ROUND(Channel v, Channel vprec)
        {
            string msgPrefix = $"{msgPrefixClass}{nameof(ROUND) + "(Channel, Channel)"} :";
            try
            {
                var precision = Utilities.InputChannelToScalarDouble(vprec);
                if (double.IsNaN(precision))
                {
                    Environment.Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'precision' casting channel to Scalar Double failed. Precision for ROUND is set to default: {0}");
                    precision = 0;
                }

                return ROUND(v, precision);
            }
            catch (Exception ex)
            {
                Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                return null;
            }
        }


        /// <summary>
        /// Wraps Math.Pow with extra rules for special operands, checked in order, each returning
        /// early; whatever is left falls through to Math.Pow. Any exception, such as
        /// OverflowException when a checked int cast meets an exponent outside the int range,
        /// becomes NaN.
        /// </summary>
        static double FuncPow(double inputVal, double exponent = System.Math.E)
        {
            try
            {
                // A NaN base or exponent gives NaN, as Math.Pow does on .NET Framework; Mono's
                // Math.Pow follows C99 and returns 1 for Pow(NaN, 0) and Pow(1, NaN).
                if(double.IsNaN(inputVal) || double.IsNaN(exponent))
                {
                    return double.NaN;
                }

                // An infinite base of either sign with exponent -∞ gives 0.
                if(double.IsInfinity(inputVal) && double.IsNegativeInfinity(exponent))
                {
                    return 0;
                }

                // For a zero base with a negative exponent, only even integer exponents go on to
                // Math.Pow and give +∞; every other negative exponent gives NaN. Example: 0^(-2) =
                // +∞, 0^(-1) = NaN, 0^(-0.5) = NaN.
                if(inputVal == 0 && exponent < 0)
                {
                    if (!(exponent == checked((int)System.Math.Round(exponent)) && (checked((int)System.Math.Round(exponent)) % 2 == 0)))
                    {
                        return double.NaN;
                    }
                }

                // For -∞ raised to a positive power, non-integer exponents give NaN, and integers
                // give +∞ when even and -∞ when odd: (-∞)^3 = -∞ and (-∞)^2.5 = NaN.
                if(double.IsNegativeInfinity(inputVal) && exponent > 0)
                {
                   if(exponent != checked((int)System.Math.Round(exponent)))
                    {
                        return double.NaN;
                    }
                    else
                    {
                        return (checked((int)System.Math.Round(exponent)) % 2 == 0) ? double.PositiveInfinity : double.NegativeInfinity;
                    }
                }      
                
                // -∞ raised to a negative non-integer power gives NaN; negative integer powers go
                // on to Math.Pow.
                if(double.IsNegativeInfinity(inputVal) && exponent < 0 && exponent != checked((int)System.Math.Round(exponent)))
                {
                    return double.NaN;
                }

                // An exponent of -∞ with a base strictly between -1 and 0 gives NaN, for example
                // (-0.5)^(-∞).
                if (double.IsNegativeInfinity(exponent) && inputVal < 0 && inputVal > -1)
                {
                    return double.NaN;
                }

                // An exponent of +∞ with a base below -1 gives NaN, for example (-2)^(+∞).
                if (double.IsPositiveInfinity(exponent) && inputVal < -1)
                {
                    return double.NaN;
                }

                // Every other combination goes to Math.Pow unchanged, including positive bases, a
                // base of exactly -1 and negative finite bases with finite exponents.
                return System.Math.Pow(inputVal, exponent);

            }
            catch 
            {
                return double.NaN; 
            }
        }
    }
}
