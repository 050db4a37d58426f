/*
 * Converts channels of Unix epoch seconds into string channels, one of calendar dates and one of
 * times of day. Both public methods take the same path: reject a null channel or vector, cast the
 * vector to double through the type-cast service, then add each value as seconds to 1970-01-01 and
 * format the resulting DateTime. Null-input and cast failures are reported to the tracker as
 * Failed and return null. A NaN or infinite element is logged as a Warning and converted as zero.
 * Any exception, such as a value beyond DateTime's range, also discards the whole result and
 * returns null.
 */
using System;
using System.Linq;
using System.Text;
using CustomMath = BRARANIX.LabCalc.Equation.Math.Custom;
using TD = BRARANIX.LabCalc.TestData;
using CalcTracker = BRARANIX.LabCalc.Calculation.Tracker;


namespace BRARANIX.LabCalc.Equation.Math.Custom
{
    /// <summary>
    /// Holds only stateless static converters besides the Description override, so the methods can
    /// be called without an instance.
    /// </summary>
    public class DatFileSupport: NonBinMathBase
    {
        public DatFileSupport() : base() { }

        public override string Description
        {
            get
            {
                // Reads the description attribute of the assembly that defines this class.
                return new Microsoft.VisualBasic.ApplicationServices.AssemblyInfo(typeof(DatFileSupport).Assembly).Description;
            }
        }
 
             
        /// <summary>
        /// Example: an element of 86400.5 becomes "1970/01/02"; -1 becomes "1969/12/31", since
        /// negative seconds step back before the epoch.
        /// </summary>
        public static TD.DataModel.Channel DateStringFromEpochTime(TD.DataModel.Channel epochTimeChannel)
        {
            TD.DataModel.Channel returnChannel = null;
            String sLocation = String.Format("{0} :", "DateStringFromEpochTime(Channel)");
            try
            {
                if (epochTimeChannel == null)
                {
                    // Callers must treat a null return as failure; the reason is only in the
                    // tracker.
                    CustomMath.DatFileSupport.Core.Tracker.MessageError(String.Format("{0} Channel epochTime is null!", sLocation), CalcTracker.ContextResult.Failed);
                    
                    return returnChannel;
                }

                if (TD.DataModel.VectorBase.IsNull(epochTimeChannel.Vector))
                {
                    CustomMath.DatFileSupport.Core.Tracker.MessageError(String.Format("{0} Channel epochTime vector is null!", sLocation), CalcTracker.ContextResult.Failed);
                    return returnChannel;
                }

                // if not double
                TD.DataModel.Vector<double> epochTimeVectorCasted = null;
                // The cast service needs an object out parameter, so the typed variable is filled
                // back from this after the call.
                object castTarget = epochTimeVectorCasted;
                String castResult = TD.Transformation.TypeCastServices.Convert(epochTimeChannel.Vector, epochTimeChannel.DataType, out castTarget, TD.DataModel.DataType.Double);
                epochTimeVectorCasted = (TD.DataModel.Vector<double>)castTarget;
                // A non-empty message or a null vector both count as failure, even if the other
                // looks fine.
                if (!string.IsNullOrEmpty(castResult) || epochTimeVectorCasted == null)
                {
                    CustomMath.DatFileSupport.Core.Tracker.DumpChannelValueError(epochTimeChannel, 0, (int)TD.DataModel.DataType.String, String.Format("{0} CastError: {1}", sLocation, (String.IsNullOrEmpty(castResult) ? "resulted in null-vector" : castResult)), CalcTracker.ContextResult.Failed);
                   
                    return returnChannel;
                }

                string[] C = new string[epochTimeVectorCasted.Size];
                Int32 idx = 0;
                foreach (var item in epochTimeVectorCasted)
                {
                    var currentValue = (Double)item;
                    // Bad elements are replaced rather than skipped, so the output keeps one entry
                    // per input index; a NaN yields "1970/01/01".
                    if (Double.IsNaN(currentValue) || Double.IsInfinity(currentValue) || Double.IsNegativeInfinity(currentValue) || Double.IsPositiveInfinity(currentValue))
                    {
                        CustomMath.DatFileSupport.Core.Tracker.DumpChannelValueError(epochTimeChannel, idx, (int)TD.DataModel.DataType.String, String.Format("{0} Invalid value", sLocation), CalcTracker.ContextResult.Warning);
                        currentValue = 0.0;
                    }
                    // The DateTime has Kind Unspecified, so no local time-zone shift is applied
                    // and the output reads as UTC.
                    DateTime initialDateTime = new DateTime(621355968000000000); // ticks for 1/1/1970
                    // An element such as 1e12 seconds moves past year 9999 and throws, which the
                    // catch below turns into a null result for the whole channel.
                    initialDateTime = initialDateTime.AddSeconds(currentValue);
                    

                    // Quoting the slashes makes them literal, so the separator does not follow the
                    // current culture's date separator.
                    C[idx] = initialDateTime.ToString("yyyy'/'MM'/'dd");
                    idx++;
                }
                // The result channel carries only the string vector built here.
                returnChannel = new TD.DataModel.Channel(new TD.DataModel.Vector<string>(C.ToArray()));
            }
            catch (Exception ex)
            {
                // The full exception text, stack included, is logged.
                String compleLocation = String.Format("{0} Exception occurred: {1}", sLocation, ex.ToString());
                CustomMath.DatFileSupport.Core.Tracker.MessageError(compleLocation, CalcTracker.ContextResult.Failed);
                returnChannel = null;
            }
            return returnChannel;
        }

        /// <summary>
        /// Same steps as DateStringFromEpochTime but keeps only the time of day; 86400.5 gives
        /// "00:00:00.500" and -1 gives "23:59:59.000".
        /// </summary>
        public static TD.DataModel.Channel ToDFromEpochTime(TD.DataModel.Channel epochTimeChannel)
        {
            TD.DataModel.Channel returnChannel = null;
            String sLocation = String.Format("{0} :", "ToDFromEpochTime(Channel)");
            try
            {
                if (epochTimeChannel == null)
                {
                    CustomMath.DatFileSupport.Core.Tracker.MessageError(String.Format("{0} Channel epochTime is null!", sLocation), CalcTracker.ContextResult.Failed);

                    return returnChannel;
                }

                if (TD.DataModel.VectorBase.IsNull(epochTimeChannel.Vector))
                {
                    CustomMath.DatFileSupport.Core.Tracker.MessageError(String.Format("{0} Channel epochTime vector is null!", sLocation), CalcTracker.ContextResult.Failed);
                    return returnChannel;
                }

                // if not double
                TD.DataModel.Vector<double> epochTimeVectorCasted = null;
                object castTarget = epochTimeVectorCasted;
                String castResult = TD.Transformation.TypeCastServices.Convert(epochTimeChannel.Vector, epochTimeChannel.DataType, out castTarget, TD.DataModel.DataType.Double);
                epochTimeVectorCasted = (TD.DataModel.Vector<double>)castTarget;
                if (!string.IsNullOrEmpty(castResult) || epochTimeVectorCasted == null)
                {
                    CustomMath.DatFileSupport.Core.Tracker.DumpChannelValueError(epochTimeChannel, 0, (int)TD.DataModel.DataType.String, String.Format("{0} CastError: {1}", sLocation, (String.IsNullOrEmpty(castResult) ? "resulted in null-vector" : castResult)), CalcTracker.ContextResult.Failed);

                    return returnChannel;
                }

                string[] C = new string[epochTimeVectorCasted.Size];
                Int32 idx = 0;
                foreach (var item in epochTimeVectorCasted)
                {
                    var currentValue = (Double)item;
                    // A NaN or infinite element is logged and becomes "00:00:00.000".
                    if (Double.IsNaN(currentValue) || Double.IsInfinity(currentValue) || Double.IsNegativeInfinity(currentValue) || Double.IsPositiveInfinity(currentValue))
                    {
                        CustomMath.DatFileSupport.Core.Tracker.DumpChannelValueError(epochTimeChannel, idx, (int)TD.DataModel.DataType.String, String.Format("{0} Invalid value", sLocation), CalcTracker.ContextResult.Warning);
                        currentValue = 0.0;
                    }
                    DateTime initialDateTime = new DateTime(621355968000000000); // ticks for 1/1/1970
                    initialDateTime = initialDateTime.AddSeconds(currentValue);


                    // Uses a 24-hour clock with milliseconds; whole days are dropped, so 0 and
                    // 86400 give the same text.
                    C[idx] = initialDateTime.ToString("HH:mm:ss.fff");
                    idx++;
                }
                returnChannel = new TD.DataModel.Channel(new TD.DataModel.Vector<string>(C.ToArray()));
            }
            catch (Exception ex)
            {
                String compleLocation = String.Format("{0} Exception occurred: {1}", sLocation, ex.ToString());
                CustomMath.DatFileSupport.Core.Tracker.MessageError(compleLocation, CalcTracker.ContextResult.Failed);
                returnChannel = null;
            }
            return returnChannel;
        }

    }
}
