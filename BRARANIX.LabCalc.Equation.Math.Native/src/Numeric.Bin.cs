/*
 * Computes bin-wise reductions over channels. Each public function defines a per-bin lambda and
 * passes it to GenericBinFunction (one channel) or GenericBinFunction2 (a value channel plus a
 * weighing channel). These helpers convert the input to doubles and get the channel's bins through
 * Utilities.GetBins. They pad the data to the length of the current section's control vector,
 * slice out each bin and apply the lambda, giving one result value per bin. Empty bins are handled
 * according to the shared BinMathBase.ReactionOnMissingBin setting and reported once after the
 * loop. The public functions wrap the double array in a new Channel, or log the error or caught
 * exception and return null.
 */
using System;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.TestData.DataModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    public partial class Numeric : NonBinMathBase
    {
        /// <summary>
        /// Each public function here returns one value per bin of the input channel rather than one
        /// value per sample, which sets it apart from the element-wise functions of the outer
        /// class.
        /// </summary>
        public class Bin : BinMathBase
        {
            public Bin()
            {
            }

            public override string Description
            {            
                get { return "Provides native numerical math functions which are dependent from section information. Their result vector will have " +
                            "the same length as the number of sections in the Section Control Vector"; }
            }

            /// <summary>
            /// The format arguments are the message prefix, the channel name, the channel length
            /// after double conversion and the SCV length. The message is only a warning: the
            /// calculation still goes on after it.
            /// </summary>
            private const string msgSCVvsChannelMismatch = "{0}: Length of channel {1} is {2} and does not match length of SCV which is {3}";
            /// <summary>
            /// This constant hides the outer Numeric.msgPrefixClass inside this nested class, so
            /// every prefix built here reads like "Numeric.Bin.MAX(Channel) :".
            /// </summary>
            private const string msgPrefixClass = "Numeric.Bin.";

            /// <summary>
            /// Applies f to each bin of v and returns one double per bin. It returns null for a
            /// null channel, a failed double conversion, or an undefined bin under
            /// AbortEquationOnUndefinedBin. Empty slices never reach f, so reducers may read
            /// element 0 and divide by the count without a zero check. Problems are written to
            /// Core.Tracker instead of being thrown; exceptions raised by GetBins, Slice or f reach
            /// the caller's catch.
            /// </summary>
            static double[] GenericBinFunction(Channel v, string msgPrefix, Func<TypedVectorBase<double>, double> f)
            {
                if(v == null)
                {
                    Core.Tracker.MessageError(string.Format("{0} Input Channel is null", msgPrefix));
                    return null;
                }
                // The converted vector is what gets padded and sliced below. The channel v itself
                // is used only for its bins and for its name in messages.
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                if (vd == null)
                {
                    Core.Tracker.MessageError(string.Format("{0} Input Channel cannot be cast to Double", msgPrefix));
                    return null;
                }          
                // get the bins for the given data channel. Respect reaction when a bin is missing according to the selected
                // bin postprocessing mode. If AbortEquationOnUndefinedBin is chosen this must be respected!
                TestData.DataModel.Bin[] index = Utilities.GetBins(v, MathBase.Core);

                // get the section control vector meta infos which are retrieved from the current section
                int nSCV = (int)(Core.CurrentSection?.SectionControlVector?.Size ?? 0);

                // A length mismatch with the SCV only warns. An nSCV of 0 (no current section or
                // no SCV) turns off both this check and the padding below.
                if (nSCV > 0 && nSCV != vd.Size)
                    Core.Tracker.MessageWarning(string.Format(msgSCVvsChannelMismatch, msgPrefix, v.Name, vd.Size, nSCV));
         
                // Only a shorter channel is padded, and only with NaN, so the vector covers the
                // whole SCV length; a longer channel is left as it is. Example: SCV size 10 and
                // channel size 8 append two NaN values, so bins that reach those positions read
                // NaN instead of running past the data.
                if (nSCV > vd.Size)
                {
                    double[] fill = new double[nSCV - vd.Size];
                    for (int i = 0; i <= fill.Length - 1; i++)
                    {
                        fill[i] = double.NaN;
                    }
                    vd.Append(fill);
                }

                // The result length equals the number of bins, not the number of samples, so an
                // empty bin array gives an empty result.
                double[] subResult = new double[index.Length - 1 + 1];

                int countUndefinedBins = 0;
                // Collects the ordinal numbers of empty bins for the summary message after the
                // loop. It starts as "{", so its length stays 1 while no bin is undefined.
                var sbundefinedbinids = new StringBuilder("{");  // string structure for tracker message in string format    

                for (int i = 0, loopTo = subResult.Length - 1; i <= loopTo; i++)
                {                
                    // get cross section for given bin
                    var vBinVect = vd.Slice(index[i]);

                    // check if the Bin is "empty", e.g. contains no data, means
                    // although bin was definined in SCV, no data values 
                    // were measured during the experiment
                    if (vBinVect.Size == 0)
                    {
                        // Placeholder for an empty bin. The NaN and Zero modes below overwrite it.
                        // Abort and any unlisted mode keep it, and Abort then discards the whole
                        // result after the loop.
                        subResult[i] = -0d;

                        // count undefined bins
                        countUndefinedBins = countUndefinedBins + 1;

                        // store indices of undefined bins to show a nice message in the tracker window
                        sbundefinedbinids.Append($"{index[i].OrdinalNumber}, ");

                        // Every branch skips f. Abort does not stop the loop here; the loop goes
                        // on so that every undefined bin is listed in the final error.
                        switch (BinMathBase.ReactionOnMissingBin)
                        {                           
                            case UndefinedBin.AbortEquationOnUndefinedBin:
                                {
                                    continue;
                                }

                            case UndefinedBin.ReturnNaNInUndefinedBin:
                                {
                                    subResult[i] = double.NaN;
                                    continue;
                                }

                            case UndefinedBin.ReturnZeroInUndefinedBin:
                                {
                                    subResult[i] = 0.0d;
                                    continue;
                                }

                            default:
                                continue;
                        }
                    }
                    subResult[i] = f(vBinVect);            
                }
                // Replaces the trailing comma with " }". For "{3, 5, " (length 7), position 5
                // holds the last comma, which gives "{3, 5 } ". With no undefined bins the length
                // is 1, so the test fails; the text is then never printed, because
                // countUndefinedBins is 0.
                if (sbundefinedbinids.Length - 2 >= 0)
                {
                    sbundefinedbinids.Replace(",", " }", sbundefinedbinids.Length - 2, 1);
                }

                // The summary is written once per call, after all bins have been examined. A mode
                // other than the three listed gives no message and returns the -0 placeholders.
                if (countUndefinedBins > 0)
                {
                    switch (BinMathBase.ReactionOnMissingBin)
                    {
                        case UndefinedBin.ReturnNaNInUndefinedBin:
                            {
                                Core.Tracker.ReportMessage(
                                    string.Format("{0} Result vector replaces the following undefined bins of SCV with NaN: {1}",
                                        msgPrefix, sbundefinedbinids), MessageTag.Info);
                                break;
                            }
                        case UndefinedBin.ReturnZeroInUndefinedBin:
                            {
                                Core.Tracker.ReportMessage(
                                    string.Format("{0} Result vector replaces the following undefined bins of SCV with 0: {1}",
                                        msgPrefix, sbundefinedbinids), MessageTag.Info);
                                break;
                            }
                        case UndefinedBin.AbortEquationOnUndefinedBin:
                            {
                                // realize this by irresolvable input errors, so that the calculation will be aborted! In this way
                                // (reference error to measured data does not make sense and leads to evaluation abort):
                                Core.Tracker.MessageError(string.Format("{0} Result vector is not calculated because of the following undefined bins of SCV: {1}",
                                    msgPrefix, sbundefinedbinids),
                                    ContextResult.Failed);
                                // The partly filled subResult is dropped, so no bin values at all
                                // are returned when any bin is undefined.
                                return null;
                            }
                    }
                }
                return subResult;
            }

            /// <summary>
            /// Runs the same bin-wise pass as GenericBinFunction, but f gets the value slice and
            /// the weighing slice of the same bin. First it aligns the two vectors according to
            /// NonBinMathBase.DifferentVectorSizeBehavior, then pads both to the SCV length. The
            /// bins come from v alone, and a bin counts as undefined only when its value slice is
            /// empty. It returns null on null or unconvertible inputs, on AbortCalculation with
            /// differing sizes, and on an undefined bin under AbortEquationOnUndefinedBin.
            /// </summary>
            static double[] GenericBinFunction2(Channel v, Channel w, string msgPrefix, Func<TypedVectorBase<double>, TypedVectorBase<double>, double> f)
            {
                if (Information.IsNothing(v) || Information.IsNothing(w))
                {
                    Core.Tracker.MessageError(string.Format("{0} Input or weighing channel is null", msgPrefix));
                    return null;
                }
                Vector<double> vd = Utilities.InputChannelToDouble(v, true);
                Vector<double> wd = Utilities.InputChannelToDouble(w, true);
                if (Information.IsNothing(vd) || Information.IsNothing(wd))
                {
                    Core.Tracker.MessageError(string.Format("{0} Input or weighing channel cannot be cast to Double", msgPrefix));
                    return null;
                }

                // bring input and weighing channel to the same length according to the selected behavior
                if (vd.Size != wd.Size)
                {
                    // The original sizes are kept because vd and wd are replaced or extended
                    // below, while the messages report the sizes from before alignment.
                    int sizeV = vd.Size;
                    int sizeW = wd.Size;
                    int diff = sizeV - sizeW;

                    switch (NonBinMathBase.DifferentVectorSizeBehavior)
                    {
                        // Different lengths fail the whole call here; no partial result is
                        // produced.
                        case UndefinedDifferentSize.AbortCalculation:
                            {
                                Core.Tracker.MessageError(string.Format("{0} {1}", msgPrefix,
                                    string.Format(Environment.Localizaton.Strings.VectAreOfDiffSize0And1, sizeV, sizeW)));
                                return null;
                            }
                        case UndefinedDifferentSize.ExtendShorterVector:
                            {
                                // fillValue ends up as the last filled element and is used only in
                                // the message. The fill loop always runs at least once in this
                                // branch because the sizes differ.
                                double fillValue = 0;
                                string vectorName;
                                int startIndex;
                                if (vd.Size > wd.Size)
                                {
                                    // extend the weighing channel with its last value (or 1 if it is empty)
                                    double[] fill = new double[vd.Size - wd.Size];
                                    for (int i = 0; i <= fill.Length - 1; i++)
                                    {
                                        // Example: weighing [2, 4, 6] against five input values
                                        // becomes [2, 4, 6, 6, 6]. An empty weighing channel is
                                        // filled with ones, so the padded samples get weight 1.
                                        fill[i] = wd.Size == 0 ? 1 : wd[wd.Size - 1];
                                        fillValue = fill[i];
                                    }
                                    wd.Append(fill);
                                    vectorName = Environment.Localizaton.Strings.Weighing;
                                    // This is the 1-based position of the first added value, for
                                    // the message; in the example above, sizeW 3 gives index 4.
                                    startIndex = sizeW + 1;
                                }
                                else
                                {
                                    // extend the input channel with NaN values
                                    double[] fill = new double[wd.Size - vd.Size];
                                    for (int i = 0; i <= fill.Length - 1; i++)
                                    {
                                        // Padded input samples are NaN, so a sum-based reducer
                                        // gives NaN for any bin that covers them.
                                        fill[i] = double.NaN;
                                        fillValue = fill[i];
                                    }
                                    vd.Append(fill);
                                    vectorName = Environment.Localizaton.Strings.Input;
                                    startIndex = sizeV + 1;
                                }
                                string message = string.Format("{0} {1}. ", msgPrefix,
                                                     string.Format(Environment.Localizaton.Strings.VectAreOfDiffSize0And1, sizeV, sizeW))
                                                 + string.Format(Environment.Localizaton.Strings.Vect0ExtendedWith12ValuesFromIndx2,
                                                     vectorName, System.Math.Abs(diff), fillValue.ToString(), startIndex);
                                Core.Tracker.AddMessage(MessageTag.Info, message, null);
                                break;
                            }
                        case UndefinedDifferentSize.TrimLongerVector:
                            {
                                string vectorName;
                                int startIndex;
                                // A positive diff means the input is longer, so it is cut to the
                                // weighing length; otherwise the weighing channel is cut. Example:
                                // sizes 7 and 5 keep input indices 0 to 4 and report trimming from
                                // index 6.
                                if (diff > 0)
                                {
                                    vd = (Vector<double>)vd.GetSubVector(0, sizeW);
                                    vectorName = Environment.Localizaton.Strings.Input;
                                    startIndex = sizeW + 1;
                                }
                                else
                                {
                                    wd = (Vector<double>)wd.GetSubVector(0, sizeV);
                                    vectorName = Environment.Localizaton.Strings.Weighing;
                                    startIndex = sizeV + 1;
                                }
                                string message = string.Format("{0} {1}. ", msgPrefix,
                                                     string.Format(Environment.Localizaton.Strings.VectAreOfDiffSize0And1, sizeV, sizeW))
                                                 + string.Format(Environment.Localizaton.Strings.Chan0ValuesStartFromInx1AreTrimmed,
                                                     vectorName, startIndex);
                                Core.Tracker.ReportMessage(message, MessageTag.Info);
                                break;
                            }
                    }
                }

                // get the bins for the given data channel
                TestData.DataModel.Bin[] index = Utilities.GetBins(v, MathBase.Core);

                // get the section control vector meta infos which are retrieved from the current section
                int nSCV = (int)(Core.CurrentSection?.SectionControlVector?.Size ?? 0);

                // Each channel is checked against the SCV on its own, so one call can give up to
                // two warnings.
                if (nSCV > 0 && nSCV != vd.Size)
                    Core.Tracker.MessageWarning(string.Format(msgSCVvsChannelMismatch, msgPrefix, v.Name, vd.Size, nSCV));

                if (nSCV > 0 && nSCV != wd.Size)
                    Core.Tracker.MessageWarning(string.Format(msgSCVvsChannelMismatch, msgPrefix, w.Name, wd.Size, nSCV));

                // The value vector is padded with NaN up to the SCV length, as in
                // GenericBinFunction.
                if (nSCV > vd.Size)
                {
                    double[] fill = new double[nSCV - vd.Size];
                    for (int i = 0; i <= fill.Length - 1; i++)
                    {
                        fill[i] = double.NaN;
                    }
                    vd.Append(fill);
                }

                // Weights are padded with their last value (1 if the vector is empty), the same
                // rule used for size alignment above, so padded positions stay weighted.
                if (nSCV > wd.Size)
                {
                    double[] fill = new double[nSCV - wd.Size];
                    for (int i = 0; i <= fill.Length - 1; i++)
                    {
                        fill[i] = wd.Size == 0 ? 1 : wd[wd.Size - 1];
                    }
                    wd.Append(fill);
                }

                // Holds one slot per bin of the value channel.
                double[] subResult = new double[index.Length - 1 + 1];

                int countUndefinedBins = 0;
                var sbundefinedbinids = new StringBuilder("{");  // string structure for tracker message in string format

                for (int i = 0, loopTo = subResult.Length - 1; i <= loopTo; i++)
                {
                    // get cross sections for given bin
                    var vBinVect = vd.Slice(index[i]);
                    // The weighing vector is sliced with the value channel's bin, so both slices
                    // refer to the same bin definition.
                    var wBinVect = wd.Slice(index[i]);

                    // Only the value slice decides whether the bin is undefined; the weighing
                    // slice is not checked.
                    if (vBinVect.Size == 0)
                    {
                        subResult[i] = -0d;

                        // count undefined bins
                        countUndefinedBins = countUndefinedBins + 1;

                        // store indices of undefined bins to show a nice message in the tracker window
                        sbundefinedbinids.Append($"{index[i].OrdinalNumber}, ");

                        switch (BinMathBase.ReactionOnMissingBin)
                        {
                            case UndefinedBin.AbortEquationOnUndefinedBin:
                                {
                                    continue;
                                }

                            case UndefinedBin.ReturnNaNInUndefinedBin:
                                {
                                    subResult[i] = double.NaN;
                                    continue;
                                }

                            case UndefinedBin.ReturnZeroInUndefinedBin:
                                {
                                    subResult[i] = 0.0d;
                                    continue;
                                }

                            default:
                                continue;
                        }
                    }
                    subResult[i] = f(vBinVect, wBinVect);
                }
                // Closes the list of undefined bin ids in the same way as in GenericBinFunction.
                if (sbundefinedbinids.Length - 2 >= 0)
                {
                    sbundefinedbinids.Replace(",", " }", sbundefinedbinids.Length - 2, 1);
                }

                if (countUndefinedBins > 0)
                {
                    switch (BinMathBase.ReactionOnMissingBin)
                    {
                        case UndefinedBin.ReturnNaNInUndefinedBin:
                            {
                                Core.Tracker.ReportMessage(
                                    string.Format("{0} Result vector replaces the following undefined bins of SCV with NaN: {1}",
                                        msgPrefix, sbundefinedbinids), MessageTag.Info);
                                break;
                            }
                        case UndefinedBin.ReturnZeroInUndefinedBin:
                            {
                                Core.Tracker.ReportMessage(
                                    string.Format("{0} Result vector replaces the following undefined bins of SCV with 0: {1}",
                                        msgPrefix, sbundefinedbinids), MessageTag.Info);
                                break;
                            }
                        case UndefinedBin.AbortEquationOnUndefinedBin:
                            {
                                Core.Tracker.MessageError(string.Format("{0} Result vector is not calculated because of the following undefined bins of SCV: {1}",
                                    msgPrefix, sbundefinedbinids),
                                    ContextResult.Failed);
                                // As in the single-channel helper, the whole result is discarded.
                                return null;
                            }
                    }
                }
                return subResult;
            }

            /// <summary>
            /// Returns the largest value of each bin, for example bin [3, -1, 2] gives 3. The seed
            /// of -∞ never comes back for an empty bin, because empty bins never reach f. Math.Max
            /// returns NaN when either argument is NaN, so one NaN sample, such as SCV padding,
            /// makes the whole bin NaN.
            /// </summary>
            public static Channel MAX(Channel v)
            {
                string msgPrefix = $"{msgPrefixClass}{nameof(MAX) + "(Channel)"} :";

                Func<TypedVectorBase<double>, double> f = (TypedVectorBase<double> vBinVect) =>
                {
                    
                    double result = double.NegativeInfinity;
                    for (int i = 0; i <= vBinVect.Size - 1; i++)
                    {
                        result = System.Math.Max(result, vBinVect[i]);
                    }

                    return result;
                };
                
                // Any exception from conversion, binning, slicing or the reducer is logged with
                // its full text and turns into a null result.
                try
                {
                    // The next line also invoke the spreaded double array and resizes the vector.
                    var res = GenericBinFunction(v, msgPrefix, f);

                    if (Information.IsNothing(res))
                        return null;

                    var ch = new Channel(res);

                    Utilities.ReportInvalidValuesToTracker(msgPrefix, ch);

                    return ch;
                }
                catch (Exception ex)
                {
                    Core.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                    return null;
                }
            }

            /// <summary>
            /// Returns the smallest value of each bin, seeded with +∞, for example bin [3, -1, 2]
            /// gives -1. NaN samples propagate in the same way as in MAX.
            /// </summary>
            public static Channel MIN(Channel v)
            {
                string msgPrefix = $"{msgPrefixClass}{nameof(MIN) + "(Channel)"} :";

                Func<TypedVectorBase<double>, double> f = (TypedVectorBase<double> vBinVect) =>
                {
                    double result = double.PositiveInfinity;

                    for (int i = 0; i <= vBinVect.Size - 1; i++)
                    {
                        result = System.Math.Min(result, vBinVect[i]);
                    }

                    return result;
                };

                try
                {
                    // The next line also invoke the spreaded double array and resizes the vector.
                    var res = GenericBinFunction(v, msgPrefix, f);

                    if (Information.IsNothing(res))
                        return null;

                    var ch = new Channel(res);

                    Utilities.ReportInvalidValuesToTracker(msgPrefix, ch);

                    return ch;
                }
                catch (Exception ex)
                {
                    Core.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                    return null;
                }
            }

            //DELTA(y, bin)   The bins required by the DELTA function is assumed to be a monotonically increasing sequence. 
            public static Channel DELTA(Channel v)
            {
                string msgPrefix = $"{msgPrefixClass}{nameof(DELTA) + "(Channel)"} :";

                Func<TypedVectorBase<double>, double> f = (TypedVectorBase<double> vBinVect) =>
                {                 
                    // Returns the last sample minus the first, for example [10, 12, 15] gives 5;
                    // the samples in between do not matter. Index 0 always exists because f never
                    // gets an empty slice.
                    return vBinVect[vBinVect.Size - 1] - vBinVect[0];
                };

                try
                {
                    // The next line also invoke the spreaded double array and resizes the vector.
                    var res = GenericBinFunction(v, msgPrefix, f);

                    if (Information.IsNothing(res))
                        return null;

                    var ch = new Channel(res);

                    Utilities.ReportInvalidValuesToTracker(msgPrefix, ch);

                    return ch;
                }
                catch (Exception ex)
                {
                    Core.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                    return null;
                }
            }

            //AVG(y, bin)
            public static Channel AVG(Channel v)
            {
                // Returns the unweighted mean of each bin: the sum divided by the sample count,
                // for example [1, 2, 6] gives 3. A division by zero cannot happen because empty
                // bins never reach f, and any NaN sample makes the mean NaN.
                string msgPrefix = $"{msgPrefixClass}{nameof(AVG) + "(Channel)"} :";

                Func<TypedVectorBase<double>, double> f = (TypedVectorBase<double> vBinVect) =>
                {
                    double result = 0;
                    double len = 0;
                    for (int i = 0; i <= vBinVect.Size - 1; i++)
                    {
                        result += vBinVect[i];
                        len++;
                    }

                    result /= len;

                    return result;
                };

                try
                {
                    // The next line also invoke the spreaded double array and resizes the vector.
                    var res = GenericBinFunction(v, msgPrefix, f);

                    if (Information.IsNothing(res))
                        return null;

                    var ch = new Channel(res);

                    Utilities.ReportInvalidValuesToTracker(msgPrefix, ch);

                    return ch;
                }
                catch (Exception ex)
                {
                    Core.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                    return null;
                }
            }

            /// <summary>
            /// Returns the weighted mean of each bin, sum(v·w) / sum(w), with alignment and padding
            /// done by GenericBinFunction2. Example: values [2, 4] with weights [1, 3] give (2 +
            /// 12) / 4 = 3.5. When a bin's weights add up to exactly 0, for example [1, -1], the
            /// result is 0 instead of a division by zero.
            /// </summary>
            public static Channel AVG(Channel v, Channel w)
            {
                string msgPrefix = $"{msgPrefixClass}{nameof(AVG) + "(Channel, Channel)"} :";

                Func<TypedVectorBase<double>, TypedVectorBase<double>, double> f = (TypedVectorBase<double> vBinVect, TypedVectorBase<double> wBinVect) =>
                {
                    double result = 0;
                    double sumW = 0;
                    // Loops over the value slice's length and reads the weight slice at the same
                    // positions, so it relies on both slices having the length given by the shared
                    // bin.
                    for (int i = 0; i <= vBinVect.Size - 1; i++)
                    {
                        result += vBinVect[i] * wBinVect[i];
                        sumW += wBinVect[i];
                    }

                    result = sumW == 0 ? 0 : result / sumW;

                    return result;
                };

                try
                {
                    // The next line also invoke the spreaded double array and resizes the vector.
                    var res = GenericBinFunction2(v, w, msgPrefix, f);

                    if (Information.IsNothing(res))
                        return null;

                    var ch = new Channel(res);

                    Utilities.ReportInvalidValuesToTracker(msgPrefix, ch);

                    return ch;
                }
                catch (Exception ex)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                    return null;
                }
            }

            /// <summary>
            /// Returns the sum of each bin divided by b, for example bin [1, 2, 3] with b = 2 gives
            /// 3. With the default b = 1 this is the plain bin sum; samples are not multiplied by
            /// any spacing.
            /// </summary>
            public static Channel INTEG(Channel v, double b = 1)
            {
                string msgPrefix = $"{msgPrefixClass}{nameof(INTEG) + "(Channel, Double)"} :";

                Func<TypedVectorBase<double>, double> f = (TypedVectorBase<double> vBinVect) =>
                {
                    double result = 0; 

                    for (int i = 0; i <= vBinVect.Size - 1; i++)
                    {
                        result += vBinVect[i];
                    }
                    result /= b;

                    return result;
                };

                // The lambda above only captures b, so this check runs before b is ever used. NaN
                // and 0 are rejected; an infinite b passes and makes every finite bin sum 0.
                if ((double.IsNaN(b) || b == 0))
                {
                    Core.Tracker.MessageError($"{msgPrefix} The weighting Base is invalid! b: {b}");
                    return null;
                }

                try
                {
                    var res = GenericBinFunction(v, msgPrefix, f);

                    if (Information.IsNothing(res))
                        return null;

                    var ch = new Channel(res);

                    Utilities.ReportInvalidValuesToTracker(msgPrefix, ch);

                    return ch;
                }
                catch (Exception ex)
                {
                    Core.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                    return null;
                }
            }

            /// <summary>
            /// Returns the weighted bin sum, sum(v·w) / b. Example: values [1, 2], weights [3, 4]
            /// and b = 1 give 11. A null or empty weighing channel falls back to the unweighted
            /// INTEG(v, b).
            /// </summary>
            public static Channel INTEG(Channel v, Channel w, double b)
            {
                string msgPrefix = $"{msgPrefixClass}{nameof(INTEG) + "(Channel, Channel, Double)"} :";

                Func<TypedVectorBase<double>, TypedVectorBase<double>, double> f = (TypedVectorBase<double> vBinVect, TypedVectorBase<double> wBinVect) =>
                {
                    double result = 0;

                    for (int i = 0; i <= vBinVect.Size - 1; i++)
                    {
                        result += vBinVect[i] * wBinVect[i];
                    }

                    result /= b;
                    return result;
                };

                try
                {
                    // The fallback comes before the b check, so a bad b on this path is reported
                    // by the other overload, under its own message prefix.
                    if (Information.IsNothing(w) || w.Size == 0)
                    {
                        return INTEG(v, b);
                    }

                    if ((double.IsNaN(b) || b == 0))
                    {
                        Core.Tracker.MessageError($"{msgPrefix} The weighting Base is invalid! b: {b}");
                        return null;
                    }

                    // The next line also invoke the spreaded double array and resizes the vector.
                    var res = GenericBinFunction2(v, w, msgPrefix, f);

                    if (Information.IsNothing(res))
                        return null;

                    var ch = new Channel(res);

                    Utilities.ReportInvalidValuesToTracker(msgPrefix, ch);

                    return ch;
                }
                catch (Exception ex)
                {
                    Environment.Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                    return null;
                }
            }

            /// <summary>
            /// Weighted bin sum with a divisor of 1.
            /// </summary>
            public static Channel INTEG(Channel v, Channel w)
            {
                return INTEG(v, w, 1);
            }

            /// <summary>
            /// Reads the divisor from a channel with InputChannelToScalarDouble; a NaN result is
            /// replaced by 1 with a warning. A value of 0 is not caught here; INTEG(v, w, b) or its
            /// unweighted fallback rejects it.
            /// </summary>
            public static Channel INTEG(Channel v, Channel w, Channel vb)
            {
                string msgPrefix = $"{msgPrefixClass}{nameof(INTEG) + "(Channel, Channel, Channel)"} :";

                try
                {
                    double b = Utilities.InputChannelToScalarDouble(vb);
                    if(double.IsNaN(b))
                    {
                        b = 1;
                        Core.Tracker.MessageWarning($"{msgPrefix} Cannot cast the ternary, denominator channel to scalar double. The denominator of INTEG() is set to default: {b}");
                        
                    }
                    return INTEG(v, w, b);
                }
                catch (Exception ex)
                {
                    Core.Tracker.MessageError($"{msgPrefix} Unknown exception: {ex.ToString()}");
                    return null;
                }
            }
        }
    }
}
