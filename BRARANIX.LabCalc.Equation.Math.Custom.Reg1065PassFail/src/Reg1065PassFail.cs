using BRARANIX.LabCalc.Equation.Math.Custom;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Calculation.Tracker;
using System;
using System.Globalization;
using System.Linq;
using Microsoft.VisualBasic;

namespace BRARANIX.LabCalc.Equation.Math.Custom
{
    public class Reg1065PassFail : NonBinMathBase
    {
        public Reg1065PassFail() { }

        public override string Description
        {
            get
            {
                return "Provides custom math functions for Regulation 1065 — Pass or Fail";
            }
        }

        public void Reserved() { }
        public static Channel PassFailCorrectPct(Channel ModalComponent, Channel MinVal, Channel MaxVal)
        {
            double [] Src = GetArrayOfDoubles(ModalComponent);
            double Max = (double) MaxVal[0];
            double Min = (double) MinVal[0];

            int[] retVal = new int[Src.Length - 1 + 1];

            for(int i = 0; i <= Src.Length - 1; i+= 1)
            {
                // Absolute value is compared against Max, so a negative reading passes by
                // magnitude. MinVal is read but never used. The final else branch can only be
                // reached for NaN, which falls to -1.
                if (System.Math.Abs(Src[i]) <= Max)
                {
                    retVal[i] = 1;
                }
                else if (System.Math.Abs(Src[i]) > Max)
                {
                    retVal[i] = 0;
                }
                else
                {
                    retVal[i] = -1;
                }

            }

            return new Channel(retVal);
        }

        public static Channel PassFailOverSpanPct(Channel ModalComponent, Channel MinVal, Channel MaxVal)
        {
            double [] Src = GetArrayOfDoubles(ModalComponent);
            double Max = (double) MaxVal[0];
            double Min = (double) MinVal[0];

            int[] retVal = new int[Src.Length - 1 + 1];

            for(int i = 0; i <= Src.Length - 1; i+= 1)
            {
                // Unlike PassFailCorrectPct, the signed value is compared here, so any negative
                // reading passes. NaN gives -1.
                if (Src[i] <= Max)
                {
                    retVal[i] = 1;
                }
                else if (Src[i] > Max)
                {
                    retVal[i] = 0;
                }
                else
                {
                    retVal[i] = -1;
                }

            }

            return new Channel(retVal);
        }
        public static Channel DateTimeCheck(Channel CheckDate, Channel CheckTime, Channel TestDate, Channel TestTime, Channel Hours)
        {
            // input are pretty self explanatory
            // this is more of another check for completeness
            // in real test time and date will serve as endpoints for certain modes
            // as driving records concurrent (possibly -_-) with channels test info is available in format
            //
            //             ENGINE PARAMETERS  =     0     50     10     10     78
            // ENGINE SET POINTS                         7 12/01/16 09:46:12     49
            // ENGINE SET POINTS                         7 12/01/16 09:46:12     73
            // ENGINE SET POINTS                         8 12/01/16 09:46:12    490
            // ENGINE SET POINTS                         8 12/01/16 09:46:12    489

            DateTime dtCheckValue = new DateTime(621355968000000000L);
            string[] CheckDateArr = GetArrayOfStrings(CheckDate);
            string[] CheckTimeArr = GetArrayOfStrings(CheckTime);

            DateTime dtTestValue = new DateTime(621355968000000000L);
            string[] TestDateArr = GetArrayOfStrings(TestDate);
            string[] TestTimeArr = GetArrayOfStrings(TestTime);

            double Hr = (double) Hours[0];
            string separator = " ";

            double timeDiff = 0; //time difference between check and test(in seconds)

            //0 - false, 1 - true
            int[] doesPass = new int[1];

            //calculating whether time check falls within limit timeframe - value in seconds
            double hourToCheck = Hr * 60 * 60;

            // These null checks run after GetArrayOfStrings has already been called. Only the date
            // channels are checked; the time channels are not.
            if (CheckDate == null)
            {
                MathBase.Core.Tracker.MessageError("Channel CheckDate is null!");
                return null;
            }

            if (VectorBase.IsNull(CheckDate.Vector))
            {
                MathBase.Core.Tracker.MessageError("Channel CheckDate vector is null!");
                return null;
            }

            if (TestDate == null)
            {
                MathBase.Core.Tracker.MessageError("Channel TestDate is null!");
                return null;
            }

            if (VectorBase.IsNull(TestDate.Vector))
            {
                MathBase.Core.Tracker.MessageError("Channel TestDate vector is null!");
                return null;
            }

            //conversion from string into datetime and double
            try
            {
                //concatening date and time from string into proper format
                string outputCheckTimeDate = CheckDateArr[0] + separator + CheckTimeArr[0];
                // The date part must be two-digit month/day/year and the time must be 24-hour,
                // joined by one space, matching the sample record above (e.g. "12/01/16
                // 09:46:12").
                dtCheckValue = DateTime.ParseExact(outputCheckTimeDate, "MM/dd/yy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                MathBase.Core.Tracker.MessageError("Error With Checked Time/Date value. Likely that format of time or date in data file is not correct");
            }

            try
            {
                string outputTestTimeDate = TestDateArr[0] + separator + TestTimeArr[0];
                dtTestValue = DateTime.ParseExact(outputTestTimeDate, "MM/dd/yy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {

                MathBase.Core.Tracker.MessageError("Error With Test Time/Date value. Likely that format of time or date in data file is not correct");
            }

            //calculating time stamp value in seconds (actuall value for test end time is way too big to work with therefore calc is done in 2 steps)
            timeDiff = System.Math.Abs(((dtCheckValue - new DateTime(621355968000000000L)).TotalSeconds) - ((dtTestValue - new DateTime(621355968000000000L)).TotalSeconds));


            //validation - check does time caclulation of value fall withing proper frame
            if (timeDiff <= hourToCheck)
            {
                doesPass[0] = 1;
            }
            else if (timeDiff > hourToCheck)
            {
                doesPass[0] = 0;
            }
            else
            {
                doesPass[0] = -1;
            }

            return new Channel(doesPass);
        }

        public static Channel ProportionalityCheckValue(Channel TransData, Channel SampleData, Channel TransDataAvg, Channel SampleDataAvg)
        {
            double [] TransDataArr = GetArrayOfDoubles(TransData);
            double[] SampleDataArr = GetArrayOfDoubles(SampleData);
            double TransDataAverage = (double)TransDataAvg[0];
            double SampleDataAverage = (double)SampleDataAvg[0];

            double[] cnvArr = new double[1];

            double sumIndptSqr = 0;
            double sumDepndtSqr = 0;
            double sumCrossPrdt = 0;
            double ssXY = 0;
            double slope = 0;
            double intercept = 0;
            double xMinMean = 0;
            double yMinMean = 0;
            double pearsonValue = 0;
            double standardError = 0;
            double currSigma = 0;

            // Both data arrays are walked by the length of TransDataArr, so SampleData must hold
            // at least as many points. The supplied averages are used as given and are not
            // recomputed from the arrays.
            for (int i = 0; i <= TransDataArr.Length - 1; i++)
            {
                xMinMean = TransDataArr[i] - TransDataAverage;
                yMinMean = SampleDataArr[i] - SampleDataAverage;
                //Accumulate intermediate values.
                sumCrossPrdt = sumCrossPrdt + (xMinMean * yMinMean);
                sumIndptSqr = sumIndptSqr + (xMinMean * xMinMean);
                sumDepndtSqr = sumDepndtSqr + (yMinMean * yMinMean);
            }

            slope = sumCrossPrdt / sumIndptSqr; //Slope (m).
            intercept = SampleDataAverage - (slope * TransDataAverage); //Y - Intercept (b).
            // Dividing by sumIndptSqr twice gives r squared: Sxy^2/(Sxx*Syy). With x=1,2,3 and
            // y=2,4,6 the result is 16/2/8 = 1. A constant x or y channel makes a denominator zero
            // and the result NaN.
            pearsonValue = ((sumCrossPrdt * sumCrossPrdt) / sumIndptSqr / sumDepndtSqr); //R Square - AKA "coefficient of determination", closer it is to 1 better.

            if (TransDataArr.Length > 2)
            {
                // Residual sum of squares is Syy - Sxy^2/Sxx, divided by n-2 degrees of freedom.
                // The guard keeps n-2 positive; at two or fewer points 9999 is used instead.
                standardError = System.Math.Sqrt((sumDepndtSqr - ((sumCrossPrdt * sumCrossPrdt) / sumIndptSqr)) / (TransDataArr.Length - 2)); //Standard error (SE)
            }
            else
            {
                standardError = 9999;
            }

            ssXY = 0;

            for (int i = 0; i <= TransDataArr.Length - 1; i++)
            {
                // Here yMinMean is reused to hold the residual of each sample from the fitted
                // line, not the deviation from the mean.
                yMinMean = SampleDataArr[i] - (intercept + (slope * TransDataArr[i]));
                ssXY = ssXY + (yMinMean * yMinMean);
            }

            if (TransDataArr.Length > 2)
            {
                currSigma = System.Math.Sqrt(ssXY / (TransDataArr.Length - 2));
            }
            else
            {
                currSigma = 9999;
            }

            //% Difference (HC and CO).
            cnvArr[0] = (currSigma / SampleDataAverage) * 100;
            return new Channel(cnvArr);
        }

        public static Channel FilterFaceVel(Channel FilterVel, Channel Limit)
        {
            //input are there own and limit will serve in this case as threshold
            //output is percentage of time (seconds) above limit

            double [] FilterVelArr = GetArrayOfDoubles(FilterVel);
            double Lim = (double) Limit[0];

            int TotalExceedance = 0;
            double[] values = new double[1];

            // Each sample strictly above the limit counts as one exceedance. The result is their
            // share of all samples as a percent: 30 of 600 gives 5.
            for (int i = 0; i <= FilterVelArr.Length - 1; i+= 1) if (FilterVelArr[i] > Lim) TotalExceedance = Convert.ToInt32(TotalExceedance + 1);
            if (TotalExceedance < 1)
            {
                values[0] = 0;
            }
            else
            {
                values[0] = (TotalExceedance / (double) FilterVelArr.Length) * 100;
            }

            return new Channel(values);
        }

        public static Channel ExhaustDewpointCalc(Channel Kw, Channel BaroPressure, Channel CVSExhPressure)
        {
            double[] KwArr = GetArrayOfDoubles(Kw);
            double[] BaroPressureArr = GetArrayOfDoubles(BaroPressure);
            double[] CVSExhPressureArr = GetArrayOfDoubles(CVSExhPressure);

            double[] cnvPw = new double[KwArr.Length - 1 + 1];
            double[] cnvPws = new double[KwArr.Length - 1 + 1];
            double[] cnvWT = new double[KwArr.Length - 1 + 1];
            double[] cnvCol = new double[KwArr.Length - 1 + 1];

            //initialising array
            cnvCol[0] = 10;

            //all calculations are executed from bottom checks
            for (int i = 0; i <= KwArr.Length - 1; i+= 1)
            {
                //this part is used to limit the input values - if input value is out of bounds it will be set to max or min allowed
                if (KwArr[i] >= 0.99999)
                {
                    cnvPw[i] = 0.9999;
                }
                else if (KwArr[i] <= 0)
                {
                    cnvPw[i] = 0.1;
                }
                else
                {
                    cnvPw[i] = KwArr[i];
                }

                // engin manifold pressure [kPa]
                cnvPws[i] = (1 - cnvPw[i]) * (BaroPressureArr[i] + CVSExhPressureArr[i]);

                //Actual raw em dewpoint temerature based on linear approximation lookup table in K
                cnvWT[i] = 229.1 / ((7.3313 / System.Math.Log10((cnvPws[i] * 10) / 5.9987)) - 1);

                if (cnvWT[i] <= 10)
                {
                    cnvCol[i] = 10;
                }
                else if (double.IsNaN(cnvWT[i]))
                {
                    cnvCol[i] = 10;
                }
                else
                {
                    cnvCol[i] = cnvWT[i];
                }
            }

            return new Channel(cnvCol);
        }

        public static Channel PhaseTimes(Channel TimeStr, Channel DataTag, Channel NeededResult)
        {
            double [] TimeStrArr = GetArrayOfDoubles(TimeStr);
            double[] DataTagArr = GetArrayOfDoubles(DataTag);

            double NR = (double) NeededResult[0];

            int status = 0;

            double PhaseStart = 0;
            double PhaseEnd = 0;

            double[] duration = new double[1];
            double[] cnvDuration = new double[1];

            //Finds the index IDs for when the engine started and stopped on the first cold start (includes Soak)
            if (NeededResult == (Channel) 1)
            {
                for (int i = 0; i <= TimeStrArr.Length - 1; i+= 1)
                {
                // This is a small state machine. The first 102 or 101 tag sets the start, later
                // 101 tags move the end, and the next 102 stops the scan. The row that opens the
                // phase is not tested for the stop.
                if (status == 0 & (DataTagArr[i] == 102 | DataTagArr[i] == 101))
                    {
                        PhaseStart = TimeStrArr[i];
                        status = 1;
                    }
                    else if (status == 1 & DataTagArr[i] == 101)
                    {
                        PhaseEnd = TimeStrArr[i];
                    }
                    else if (status == 1 & DataTagArr[i] == 102)
                    {
                        status = 0;
                        break;
                    }
                }
            }

            //Finds the index IDs for when the engine started and stopped on the first hot start (skips Soak)
            if (NeededResult == (Channel) 2)
            {
                for (int i = 0; i <= TimeStrArr.Length - 1; i+= 1)
                {
                // Hot start mode: the first 102 opens the phase, each later 102 moves the end, and
                // a 105 tag stops the scan.
                if (status == 0 & DataTagArr[i] == 102)
                    {
                        PhaseStart = TimeStrArr[i];
                        status = 1;
                    }
                    else if (status == 1 & DataTagArr[i] == 102)
                    {
                        PhaseEnd = TimeStrArr[i];
                    }
                    if (status == 1 & DataTagArr[i] == 105)
                    {
                        status = 0;
                        break;
                    }
                }
            }

            if (double.IsNaN(PhaseStart) || double.IsInfinity(PhaseStart) || double.IsNegativeInfinity(PhaseStart) || double.IsPositiveInfinity(PhaseStart))
            {
                MathBase.Core.Tracker.DumpChannelValueError(TimeStr, 0, 5, "Invalid value for Engine Time Start", ContextResult.Warning);
                duration[0] = -1;
            }

            if (double.IsNaN(PhaseEnd) || double.IsInfinity(PhaseEnd) || double.IsNegativeInfinity(PhaseEnd) || double.IsPositiveInfinity(PhaseEnd))
            {
                MathBase.Core.Tracker.DumpChannelValueError(TimeStr, 0, 5, "Invalid value for Engine Time End", ContextResult.Warning);
                duration[0] = -1;
            }

            // In mode 1 a missing end (still 0) gives a duration of 0, not a negative value. This
            // also overwrites the -1 set by the NaN checks above.
            if (PhaseEnd > 0 & NeededResult == (Channel) 1)
            {
                duration[0] = PhaseEnd - PhaseStart;
            }
            else if (PhaseEnd <= 0 & NeededResult == (Channel) 1)
            {
                duration[0] = 0;
            }

            if (NeededResult == (Channel) 2)
            {
                // Mode 2 always adds 0.1 to the span, e.g. start 100 and end 250 give 250.1. It
                // also replaces any -1 set by the NaN checks above.
                duration[0] = (PhaseEnd - PhaseStart) + 0.1;
            }

            cnvDuration[0] = duration[0];
            return new Channel(cnvDuration);
        }

        public static Channel EngineStartStopTime(Channel TimeStr, Channel DataTag, Channel NeededResult)
        {
            //there are 3 inputs:
            // time in seconds
            // data tag in int (102 START, 101 STOP)
            // needed result which result is needed with int value (1 - start, 2 - stop)

            double [] TimeStrArr = GetArrayOfDoubles(TimeStr);
            double[] DataTagArr = GetArrayOfDoubles(DataTag);

            double NR = (double) NeededResult[0];

            string[] cnvResult = new string[1];

            int status = 0;

            double PhaseStart = 0;
            double PhaseEnd = 0;

            for (int i = 0; i <= TimeStrArr.Length - 1; i+= 1)
            {
            // This uses the same start/stop scan as PhaseTimes mode 1. The row that opens the
            // phase is not tested for the stop.
            if (status == 0 & (DataTagArr[i] == 102 | DataTagArr[i] == 101))
                {
                    PhaseStart = TimeStrArr[i];
                    status = 1;
                }
                else if (status == 1 & DataTagArr[i] == 101)
                {
                    PhaseEnd = TimeStrArr[i];
                }
                else if (status == 1 & DataTagArr[i] == 102)
                {
                    status = 0;
                    break;
                }
            }

            //conversion from deimal to time value
            if (NR == 1)
            {
                // The seconds are added to a base DateTime and only the time of day is formatted,
                // so values of 86400 s or more wrap to the next day. For example, 3725 s becomes
                // "01:02:05".
                DateTime dt = new DateTime(621355968000000000L);
                    dt = dt.AddSeconds(PhaseStart);
                    cnvResult[0] = dt.ToString("HH:mm:ss", CultureInfo.CurrentCulture);
            }

            if (NR == 2)
            {
                DateTime dt = new DateTime(621355968000000000L);
                    dt = dt.AddSeconds(PhaseEnd);
                    cnvResult[0] = dt.ToString("HH:mm:ss", CultureInfo.CurrentCulture);
            }

            return new Channel(cnvResult);
        }

        public static Channel TimeAxis(Channel Timer, Channel ScanInterval)
        {
            //just as it says there is timer and scan interval and output is time axis
            double[] TimerArr = GetArrayOfDoubles(Timer);
            double ScanInt = (double) ScanInterval[0];

            double[] cnvArr = new double[TimerArr.Length - 1 + 1];

            for (int i = 0; i <= TimerArr.Length - 1; i+= 1)
                cnvArr[i] = i / (1 / ScanInt);

            return new Channel(cnvArr);
        }
        public static Channel ChannelLowLimit(Channel ModalComponent, Channel MinVal, Channel ThresholdVal)
        {
            //not sure about output all things specified so far are that array output should be same as input
            //and if  boundery condition is not satisified array is filled with threshold value
            double [] Src = GetArrayOfDoubles(ModalComponent);
            double Min = (double) MinVal[0];
            double Thr = (double) ThresholdVal[0];

            double[] cnvArr = new double[Src.Length - 1 + 1];

            for (int i = 0; i <= Src.Length - 1; i+= 1)
            {
                // Values strictly below Min are replaced with the threshold value, and all other
                // values pass through unchanged.
                if (Src[i] < Min)
                {
                    cnvArr[i] = Thr;
                }
                else
                {
                    cnvArr[i] = Src[i];
                }
            }
            return new Channel(cnvArr);
        }
        public static Channel ChannelHighLimit(Channel ModalComponent, Channel MaxVal, Channel ThresholdVal)
        {
            double [] Src = GetArrayOfDoubles(ModalComponent);
            double Max = (double) MaxVal[0];
            double Thr = (double) ThresholdVal[0];

            double[] cnvArr = new double[Src.Length - 1 + 1];

            for (int i = 0; i <= Src.Length - 1; i+= 1)
            {
                // Unlike the low limit, a value equal to Max is replaced here too.
                if (Src[i] >= Max)
                {
                    cnvArr[i] = Thr;
                }
                else
                {
                    cnvArr[i] = Src[i];
                }
            }
            return new Channel(cnvArr);
        }

        #region "Functions to convert from channel type"
        /// <summary>
        /// This returns null on a null channel or on a conversion error, after logging the error.
        /// Callers index the result without checking it, so a null return ends in an exception.
        /// </summary>
        private static double[] GetArrayOfDoubles(Channel channel)
        {
            string msg = string.Format("{0} :", "GetVectorArray()");

            Vector<double> vector = null;
            try
            {
                if (channel != null)
                {
                    // The second argument of InputChannelToDouble is passed through as given.
                    vector = Utilities.InputChannelToDouble(channel, true);
                    if (vector != null) { return vector.GetVectorAsArray; }
                }
            }
            catch (Exception ex)
            {
                Exception ex0 = ex;

                MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", msg, ex0.ToString()));
            }
            return null;
        }

        /// <summary>
        /// This works the same way as GetArrayOfDoubles, but uses a string vector.
        /// </summary>
        private static string[] GetArrayOfStrings(Channel channel)
        {
            string msg = string.Format("{0} :", "GetVectorArray()");

            Vector<string> vector = null;
            try
            {
                if (channel != null)
                {
                    vector = Utilities.InputChannelToString(channel);
                    if (vector != null) { return vector.GetVectorAsArray; }
                }
            }
            catch (Exception ex)
            {
                Exception ex0 = ex;

                MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", msg, ex0.ToString()));
            }
            return null;
        }
        #endregion
    }
}
