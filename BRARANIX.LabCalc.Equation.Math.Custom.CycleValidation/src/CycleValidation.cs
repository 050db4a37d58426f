/*
 * Fits time-shifted feedback against setpoint with a straight line over a tagged cycle window,
 * trying 41 sample shifts, and returns either data from the best passing shift or per-shift
 * statistics picked by a result code. CalculateRLAShift reads its channels through
 * GetScalorOfDouble and GetArrayOfDoubles, trims the window by cycle tag and may swap idle
 * setpoints for an enhanced idle speed. For each shift it keeps every tenth sample that passes the
 * option's filter, built from IsPointDiscarded and IsPointRetention, then computes the fit and
 * tests it with RegressionValidityCheck. The static dblPowerCoeff is reset from the unit type on
 * each call before IsPointRetention reads it.
 */
namespace BRARANIX.LabCalc.Equation.Math.Custom
{
    using System;
    using System.Linq;
    using BRARANIX.LabCalc.TestData.DataModel;
    using ContextResult = BRARANIX.LabCalc.Calculation.Tracker.ContextResult;

    /// <summary>
    /// Analyzes RLA cycle according to requested settings 
    /// </summary>
    public class CycleValidation : NonBinMathBase
    {
        /// <summary>
        /// Active modes for RLA cycle
        /// </summary>
        public enum ActiveModeString
        {
            /// <summary>
            /// The ActiveMode input double is cast straight to this enum, so declaration order
            /// fixes the codes: US1065 is 0, US86 is 1, JE05 is 2, EU is 3 and UN is 4.
            /// </summary>
            US1065,

            US86,

            JE05,

            EU,

            /// <summary>
            /// UN (code 4) is the only mode that also drops the first seven sampled points of the
            /// window before IsPointDiscarded is consulted.
            /// </summary>
            UN,
        }

        /// <summary>
        /// RLA option for point omission
        /// </summary>
        public enum RLA_OPTION
        {
            /// <summary>
            /// all points
            /// </summary>
            AllPoints = 0,

            /// <summary>
            /// no idle points
            /// </summary>
            NoIdlePoints,

            /// <summary>
            /// standard point deletion
            /// </summary>
            StdPointDeletion,

            /// <summary>
            /// point retention
            /// </summary>
            PointRetention
        };

        /// <summary>
        /// Units for torque and power
        /// </summary>
        public enum UnitTypeString
        {
            /// <summary>
            /// Metric 
            /// </summary>
            Metric = 0,

            /// <summary>
            /// English 
            /// </summary>
            English,
        }

        /// <summary>
        /// Throttle feedback above which the engine is at full load
        /// </summary>
        public static double dblFullLoadThrott = 99;

        /// <summary>
        /// Throttle feedback below which the engine is at no load
        /// </summary>
        public static double dblNoLoadThrott = 0.1;

        /// <summary>
        /// Coefficient converting speed times torque into power
        /// </summary>
        public static double dblPowerCoeff = 9549.3;

        /// <summary>
        /// Gets Function description to be displayed in gui
        /// </summary>
        public override string Description => "Function provides CycleValidation";

        /// <summary>
        /// Initializes a new instance of the <see cref="CycleValidation"/> class.
        /// </summary>
        public CycleValidation()
        {
        }

        /// <summary>
        /// Equation for CycleValidation 
        /// </summary>
        /// <param name="_Result">Result</param>
        /// <param name="_MaxTestSpeed">MaxTestSpeed</param>
        /// <param name="_MaxMapTorque">MaxMapTorque</param>
        /// <param name="_MaxPowerTorque">MaxPowerTorque</param>
        /// <param name="_IdleSpeed">IdleSpeed</param>
        /// <param name="_IdleTorque">IdleTorque</param>
        /// <param name="_TorqueRef">TorqueRef</param>
        /// <param name="_TorqueFbk">TorqueFbk</param>
        /// <param name="_ThrotFbk">ThrotFbk</param>
        /// <param name="_SpeedRef">SpeedRef</param>
        /// <param name="_SpeedFbk">SpeedFbk</param>
        /// <param name="_SetpointAnalyze">SetpointAnalyze</param>
        /// <param name="_FeedbackAnalyze">FeedbackAnalyze</param>
        /// <param name="_option">option</param>
        /// <param name="_nMode">nMode</param>
        /// <param name="_CycleTag">CycleTag</param>
        /// <param name="_PeakFbkSpeed">PeakFbkSpeed</param>
        /// <param name="_PeakFbkTorque">PeakFbkTorque</param>
        /// <param name="_PeakFbkPower">PeakFbkPower</param>
        /// <param name="_ActiveMode">ActiveMode</param>
        /// <param name="_UnitType">UnitType</param>
        /// <param name="_StdError_Lim">StdError_Lim</param>
        /// <param name="_R2_Lim">R2_Lim</param>
        /// <param name="_Slope_Lim_Max">Slope_Lim_Max</param>
        /// <param name="_Slope_Lim_Min">Slope_Lim_Min</param>
        /// <param name="_Y_intercept_Lim_Max">Y_intercept_Lim_Max</param>
        /// <param name="_Y_intercept_Lim_Min">Y_intercept_Lim_Min</param>
        /// <param name="_CycleTag_Start_Value">CycleTag_Start_Value</param>
        /// <param name="_CycleTag_End_Value">CycleTag_End_Value</param>
        /// <param name="_Enhanced_Idle_Speed">Enhanced_Idle_Speed</param>
        /// <param name="_Use_Enhanced_Idle">Use_Enhanced_Idle</param>
        /// <returns>Analyzed cycle results</returns>
        public static Channel CalculateRLAShift(Channel _Result,
            Channel _MaxTestSpeed, Channel _MaxMapTorque, Channel _MaxPowerTorque, Channel _IdleSpeed,
            Channel _IdleTorque, Channel _TorqueRef, Channel _TorqueFbk, Channel _ThrotFbk,
            Channel _SpeedRef, Channel _SpeedFbk, Channel _SetpointAnalyze, Channel _FeedbackAnalyze,
            Channel _option, Channel _nMode, Channel _CycleTag, Channel _PeakFbkSpeed,
            Channel _PeakFbkTorque, Channel _PeakFbkPower,
            Channel _ActiveMode, Channel _UnitType,
            Channel _StdError_Lim, Channel _R2_Lim, Channel _Slope_Lim_Max,
            Channel _Slope_Lim_Min, Channel _Y_intercept_Lim_Max, Channel _Y_intercept_Lim_Min,
            Channel _CycleTag_Start_Value, Channel _CycleTag_End_Value, Channel _Enhanced_Idle_Speed, Channel _Use_Enhanced_Idle
            )
        {
            // Input Validation

            // Check data availability for Result
            if ((_Result == null) || (_Result.Size == 0) || (!(_Result >= 0) || !(_Result <= 15)))
            {
                // Each failed check only logs a warning and lets the method carry on. A missing
                // scalar later reads as 0 through GetScalorOfDouble. Missing arrays are caught by
                // the required-array check further down, which stops the run. The 0-15 range
                // matches the result codes handled at the end of this method.
                Core.Tracker.MessageWarning(string.Format("Input 'Result' to CycleValidation() is null or missing or must be value between 0-15"), ContextResult.Warning);
            }

            // Check data availability for MaxTestSpeed
            if ((_MaxTestSpeed == null) || (_MaxTestSpeed.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'MaxTestSpeed' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for MaxMapTorque
            if ((_MaxMapTorque == null) || (_MaxMapTorque.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'MaxMapTorque' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for MaxPowerTorque
            if ((_MaxPowerTorque == null) || (_MaxPowerTorque.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'MaxPowerTorque' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for IdleSpeed
            if ((_IdleSpeed == null) || (_IdleSpeed.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'IdleSpeed' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for IdleTorque
            if ((_IdleTorque == null) || (_IdleTorque.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'IdleTorque' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for TorqueRef
            if ((_TorqueRef == null) || (_TorqueRef.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'TorqueRef' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for TorqueFbk
            if ((_TorqueFbk == null) || (_TorqueFbk.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'TorqueFbk' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for ThrotFbk
            if ((_ThrotFbk == null) || (_ThrotFbk.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'ThrotFbk' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for SpeedRef
            if ((_SpeedRef == null) || (_SpeedRef.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'SpeedRef' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for SpeedFbk
            if ((_SpeedFbk == null) || (_SpeedFbk.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'SpeedFbk' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for SetpointAnalyze
            if ((_SetpointAnalyze == null) || (_SetpointAnalyze.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'SetpointAnalyze' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for FeedbackAnalyze
            if ((_FeedbackAnalyze == null) || (_FeedbackAnalyze.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'FeedbackAnalyze' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for option
            if ((_option == null) || (_option.Size == 0) || (!(_option >= 0) || !(_option <= 3)))
            {
                // Values 0-3 match the four RLA_OPTION members: 0 keeps all points, 1 drops idle
                // points, 2 applies standard deletion and 3 applies deletion with retention.
                Core.Tracker.MessageWarning(string.Format("Input 'option' to CycleValidation() is null or missing or is not value between 0-3"), ContextResult.Warning);
            }

            // Check data availability for nMode
            if ((_nMode == null) || (_nMode.Size == 0) || (!(_nMode >= 0) || !(_nMode <= 2)))
            {
                // nMode 0, 1 and 2 are labelled Speed, Torque and Power in error messages. They
                // select which checks IsPointDiscarded and IsPointRetention apply.
                Core.Tracker.MessageWarning(string.Format("Input 'nMode' to CycleValidation() is null or missing or is not value between 0-2"), ContextResult.Warning);
            }

            // Check data availability for CycleTag
            if ((_CycleTag == null) || (_CycleTag.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'CycleTag' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for PeakFbkSpeed
            if ((_PeakFbkSpeed == null) || (_PeakFbkSpeed.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'PeakFbkSpeed' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for PeakFbkTorque
            if ((_PeakFbkTorque == null) || (_PeakFbkTorque.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'PeakFbkTorque' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for PeakFbkPower
            if ((_PeakFbkPower == null) || (_PeakFbkPower.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'PeakFbkPower' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for ActiveMode
            if ((_ActiveMode == null) || (_ActiveMode.Size == 0) || (!(_ActiveMode >= 0) || !(_ActiveMode <= 4)))
            {
                // The 0-4 range covers the five ActiveModeString members. Any value from 0 to 4
                // that is not UN, US1065 or EU falls into the generic branches of
                // IsPointDiscarded.
                Core.Tracker.MessageWarning(string.Format("Input 'ActiveMode' to CycleValidation() is null or missing or is not value between 0-4"), ContextResult.Warning);
            }

            // Check data availability for UnitType
            if ((_UnitType == null) || (_UnitType.Size == 0) || (!(_UnitType >= 0) || !(_UnitType <= 1)))
            {
                // 0 selects the metric power coefficient and 1 selects the English one. Any other
                // value also falls back to the metric coefficient.
                Core.Tracker.MessageWarning(string.Format("Input 'UnitType' to CycleValidation() is null or missing or is not value between 0-1"), ContextResult.Warning);
            }

            // Check data availability for StdError_Lim
            if ((_StdError_Lim == null) || (_StdError_Lim.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'StdError_Lim' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for R2_Lim
            if ((_R2_Lim == null) || (_R2_Lim.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'R2_Lim' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for Slope_Lim_Max
            if ((_Slope_Lim_Max == null) || (_Slope_Lim_Max.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'Slope_Lim_Max' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for Slope_Lim_Min
            if ((_Slope_Lim_Min == null) || (_Slope_Lim_Min.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'Slope_Lim_Min' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for Y_intercept_Lim_Max
            if ((_Y_intercept_Lim_Max == null) || (_Y_intercept_Lim_Max.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'Y_intercept_Lim_Max' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for Y_intercept_Lim_Min
            if ((_Y_intercept_Lim_Min == null) || (_Y_intercept_Lim_Min.Size == 0))
            {
                Core.Tracker.MessageWarning(string.Format("Input 'Y_intercept_Lim_Min' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for CycleTag_Start_Value
            if ((_CycleTag_Start_Value == null) || (_CycleTag_Start_Value.Size == 0))
            {
                // The start value is matched with a greater-or-equal test against the tag array,
                // so it does not have to appear exactly.
                Core.Tracker.MessageWarning(string.Format("Input 'CycleTag_Start_Value' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for CycleTag_End_Value
            if ((_CycleTag_End_Value == null) || (_CycleTag_End_Value.Size == 0))
            {
                // The end value is matched by exact equality, searching backwards, so only a tag
                // sample equal to it moves the window end.
                Core.Tracker.MessageWarning(string.Format("Input 'CycleTag_End_Value' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for Enhanced_Idle_Speed
            if ((_Enhanced_Idle_Speed == null) || (_Enhanced_Idle_Speed.Size == 0))
            {
                // Only read when Use_Enhanced_Idle is 1, where it is indexed per sample alongside
                // the speed reference.
                Core.Tracker.MessageWarning(string.Format("Input 'Enhanced_Idle_Speed' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Check data availability for Use_Enhanced_Idle
            if ((_Use_Enhanced_Idle == null) || (_Use_Enhanced_Idle.Size == 0))
            {
                // Only the exact value 1 enables the enhanced idle substitution. Any other value,
                // including a missing one read as 0, leaves the setpoints unchanged.
                Core.Tracker.MessageWarning(string.Format("Input 'Use_Enhanced_Idle' to CycleValidation() is null or missing"), ContextResult.Warning);
            }

            // Output Calculation begins

            // Get Scalar Values 
            double dblResult = GetScalorOfDouble(_Result);
            // A null channel reads as 0 through GetScalorOfDouble, so a missing limit or idle
            // value becomes 0 rather than stopping the run.
            double dblMaxTestSpeed = GetScalorOfDouble(_MaxTestSpeed);
            double dblMaxMapTorque = GetScalorOfDouble(_MaxMapTorque);
            double dblMaxPowerTorque = GetScalorOfDouble(_MaxPowerTorque);
            double dblIdleSpeed = GetScalorOfDouble(_IdleSpeed);
            double dblIdleTorque = GetScalorOfDouble(_IdleTorque);
            // A null or unconvertible channel yields null here. The required-array check below
            // decides which of these nulls stop the run.
            double[] adblTorqueRef = GetArrayOfDoubles(_TorqueRef);
            double[] adblTorqueFbk = GetArrayOfDoubles(_TorqueFbk);
            double[] adblThrotFbk = GetArrayOfDoubles(_ThrotFbk);
            double[] adblSpeedRef = GetArrayOfDoubles(_SpeedRef);
            double[] adblSpeedFbk = GetArrayOfDoubles(_SpeedFbk);
            double[] adblSetpointAnalyze = GetArrayOfDoubles(_SetpointAnalyze);
            double[] adblFeedbackAnalyze = GetArrayOfDoubles(_FeedbackAnalyze);
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.6 gives 3 and
            // 2.5 gives 2 before the option is compared with RLA_OPTION.
            int iOption = Convert.ToInt32(GetScalorOfDouble(_option));
            int inMode = Convert.ToInt32(GetScalorOfDouble(_nMode));
            double[] adblCycleTag = GetArrayOfDoubles(_CycleTag);
            double dblPeakFbkSpeed = GetScalorOfDouble(_PeakFbkSpeed);
            double dblPeakFbkTorque = GetScalorOfDouble(_PeakFbkTorque);
            double dblPeakFbkPower = GetScalorOfDouble(_PeakFbkPower);
            // Kept as a double and cast to ActiveModeString at each comparison. The cast
            // truncates, so 4.0 is read as UN.
            double dblActiveMode = GetScalorOfDouble(_ActiveMode);
            int iUnitType = Convert.ToInt32(GetScalorOfDouble(_UnitType));
            double dblStdError_Lim = GetScalorOfDouble(_StdError_Lim);
            double dblR2_Lim = GetScalorOfDouble(_R2_Lim);
            double dblSlope_Lim_Min = GetScalorOfDouble(_Slope_Lim_Min);
            double dblSlope_Lim_Max = GetScalorOfDouble(_Slope_Lim_Max);
            double dblY_intercept_Lim_Max = GetScalorOfDouble(_Y_intercept_Lim_Max);
            double dblY_intercept_Lim_Min = GetScalorOfDouble(_Y_intercept_Lim_Min);
            double dblCycleTag_Start_Value = GetScalorOfDouble(_CycleTag_Start_Value);
            double dblCycleTag_End_Value = GetScalorOfDouble(_CycleTag_End_Value);
            // Every array is indexed by the same sample index as the setpoint array, so all arrays
            // read in the loops are expected to be at least as long as the window they cover.
            double[] adblEnhanced_Idle_Speed = GetArrayOfDoubles(_Enhanced_Idle_Speed);
            double dblUse_Enhanced_Idle = GetScalorOfDouble(_Use_Enhanced_Idle);
            // This prefix and the mode label below appear only in error messages.
            string strName = string.Format("{0} :", "CycleValidation()");

            // The speed, torque and throttle arrays are required only by the options and the enhanced
            // idle step that read them.
            bool bPointDeletion = iOption == (int)RLA_OPTION.StdPointDeletion || iOption == (int)RLA_OPTION.PointRetention;
            // Enhanced idle is on only for an exact 1.0. For example, 0.999 leaves it off.
            bool bEnhancedIdle = dblUse_Enhanced_Idle == 1;
            // The setpoint, feedback and cycle tag arrays are always required. Speed and torque
            // references are also needed for point deletion, enhanced idle or NoIdlePoints. Speed
            // and throttle feedback are needed for point deletion or enhanced idle. Torque
            // feedback is needed only for point deletion, and the enhanced idle speed only when
            // enhanced idle is on.
            if (adblSetpointAnalyze == null || adblFeedbackAnalyze == null || adblCycleTag == null ||
                ((bPointDeletion || bEnhancedIdle || iOption == (int)RLA_OPTION.NoIdlePoints) && (adblSpeedRef == null || adblTorqueRef == null)) ||
                ((bPointDeletion || bEnhancedIdle) && (adblSpeedFbk == null || adblThrotFbk == null)) ||
                (bPointDeletion && adblTorqueFbk == null) || (bEnhancedIdle && adblEnhanced_Idle_Speed == null))
            {
                Core.Tracker.MessageError(string.Format("{0} Required array input is null or missing", strName), ContextResult.Failed);
                // -1 signals failure to the caller, together with the Failed tracker context.
                return (Channel)(-1);
            }

            // Stays a single space when nMode is outside 0-2. It only labels the no-pass error
            // message.
            string strActiveMode = " ";
            // Set up NMode string
            if (inMode == 0)
            {
                strActiveMode = string.Format("{0} :", "Speed");
            }
            else if (inMode == 1)
            {
                strActiveMode = string.Format("{0} :", "Torque");
            }
            else if (inMode == 2)
            {
                strActiveMode = string.Format("{0} :", "Power");
            }

            // Loop counters and index
            int iInvalidPointCount = 0;
            // These accumulators are declared once but cleared at the top of every lag iteration,
            // so no sums carry over from one shift to the next.
            int iTotalPointCount = 0;
            double dblTestSumSpeedRef = 0;
            double dblTestSumSpeedFbk = 0;
            double dblTestSumSpeedProd = 0;
            double dblTestSumSpeedSq = 0;
            double dblTestSumSpeedFbkSq = 0;
            double dblTestSumMeanError = 0;
            double dblTestMeanSpeedRefCycleVal = 0;
            double dblTestMeanSpeedFbkCycleVal = 0;
            double dblTestStdErrCycleVal = 0;
            double dblTestSpeedR2CycleVal = 0;
            double dblTestSlopeCycleVal = 0;
            double dblTestMeanProductCycleVal = 0;
            double dblCycleSpeedRef = 0;
            double dblCycleSpeedFbk = 0;
            double dblCycleSpeedSlope = 0;
            double dblCycleSpeedIntercept = 0;
            double dblCycleStdErr = 0;
            double dblDummySpeedQuadratic = 0;
            double dblDummySpeedDeviationSq = 0;
            double dblDummyWorkingVar1 = 0;
            double dblDummyWorkingVar2 = 0;
            double dblDummyWorkingVar3 = 0;
            double dblDummyWorkingVar4 = 0;
            double dblSetpointTrans = 0;
            double dblSetpointMax = 0;
            double dblRLARevSpeedSlope = 0;
            double dblRLARevSpeedIntercept = 0;
            // The number of samples comes from the setpoint array. The shifted feedback buffer is
            // reused for every lag, and only the entries inside the tag window are rewritten each
            // time.
            int inuPoints = adblSetpointAnalyze.Length;
            double[] adblShiftedFbkVals = new double[inuPoints];
            // These two outputs start at full length with zeros. They are replaced by exact-length
            // arrays only when a lag passes and beats the best R² so far.
            double[] adblSpeedRefValsout = new double[inuPoints];
            double[] adblSpeedFbkValsout = new double[inuPoints];
            double dblRLAOutRLumpedShift = 0;
            double dblRLAOutRLumpedSlope = 0;
            double dblRLAOutRLumpedIntercept = 0;
            double dblRLAOutRLumpedStdErr = 0;
            // The best R² starts at 0, so a passing lag is recorded only if its rounded R² is
            // strictly positive.
            double dblMaxR2 = 0;
            double dblRLAOutFinalShift = 0;
            double dblRLAOutFinalSlope = 0;
            double dblRLAOutFinalIntercept = 0;
            double dblRLAOutFinalStdErr = 0;
            double dblRLAOutFinalR2 = 0;
            bool bCyclesuccess = false;
            // Becomes true once any lag both passes RegressionValidityCheck and has been taken as
            // the best. Result codes 0-8 depend on it.
            bool bCycleValid = false;
            int iPointsWoDiscardPreShift = 0;
            // Holds the kept-point count of the winning lag, while the PreShift counter holds its
            // discarded count. Result codes 8 and 7 return them.
            int iPointsWoDiscard = 0;

            // Determine unit coefficient
            if (iUnitType == 0)
            {
                // Assigning the public static field changes it for every user of the class.
                // IsPointRetention reads it in power mode, so it must be set before the lag loop.
                dblPowerCoeff = 9549.3;
            }
            else if (iUnitType == 1)
            {
                // English units use 5252, so the same speed-times-torque product gives a power
                // about 1.8 times larger than with 9549.3.
                dblPowerCoeff = 5252;
            }
            else
            {
                dblPowerCoeff = 9549.3;
            }

            // Lag range and results per lag
            int iLagStart = -20;
            int iLagEnd = 21;
            int iLagCount = Math.Abs(iLagStart) + Math.Abs(iLagEnd);
            int iR2index = 0;
            // Each per-lag array is filled at iR2index, so entry 0 belongs to lag -20 and entry 40
            // to lag +20.
            double[] adblSpeedR2out = new double[iLagCount];
            double[] adblSpeedSlopeout = new double[iLagCount];
            double[] adblSpeedInterceptout = new double[iLagCount];
            double[] adblSpeedStdErrout = new double[iLagCount];
            double[] adblcycleValid = new double[iLagCount];
            double[] adblAnalysisRunOut = new double[iLagCount];
            double[] adblAnalysisPointCount = new double[iLagCount];

            // Exclude region outside the start and end tag. 
            int indStart = 0;
            // If no end tag is found, the window runs to the last sample.
            int indEnd = adblCycleTag.Length - 1;

            // indStart becomes the first sample whose tag reaches the start value. For tags
            // [0,0,1,1,2,2,0] with start 1 it is 2. If no tag reaches the value, it stays 0.
            for (int i = 0; i < adblCycleTag.Length; i++)
            {
                if (adblCycleTag[i] >= dblCycleTag_Start_Value)
                {
                    indStart = i;
                    break;
                }
            }

            // The backward search stops above indStart, so the window always ends after it when a
            // match exists. With the tags above and end value 2, indEnd is 5, the last matching
            // sample.
            for (int i = adblCycleTag.Length - 1; i > indStart; i--)
            {
                if (adblCycleTag[i] == dblCycleTag_End_Value)
                {
                    indEnd = i;
                    break;
                }
            }

            // Use enhanced Idle speed settings. 
            if (dblUse_Enhanced_Idle == 1)
            {
                // This runs before any lag is analysed and rewrites the input arrays in place. The
                // point filters and the regression below therefore see the substituted values.
                for (int i = 0; i < inuPoints; i++)
                {
                    // A sample qualifies only when throttle is at or below no load, the references
                    // equal idle speed and idle torque exactly, and both measured speed and
                    // enhanced idle speed are at least 10 above idle. With idle 700, both must be
                    // 710 or more.
                    if (adblThrotFbk[i] <= dblNoLoadThrott)
                        if (adblSpeedRef[i] == dblIdleSpeed)
                            if (adblTorqueRef[i] == dblIdleTorque)
                                if (adblSpeedFbk[i] >= dblIdleSpeed + 10)
                                    if (adblEnhanced_Idle_Speed[i] >= dblIdleSpeed + 10)
                                        if (inMode == 0)
                                        {
                                            // In speed mode the analysed setpoint is also
                                            // replaced, so the regression compares feedback
                                            // against the enhanced idle speed instead of the idle
                                            // speed.
                                            adblSpeedRef[i] = adblEnhanced_Idle_Speed[i];
                                            adblSetpointAnalyze[i] = adblEnhanced_Idle_Speed[i];
                                        }
                                        else if (inMode > 0)
                                        {
                                            // In torque and power modes only the speed reference
                                            // changes. Because it no longer equals idle speed, the
                                            // idle-based discard tests skip this sample.
                                            adblSpeedRef[i] = adblEnhanced_Idle_Speed[i];
                                        }
                }
            }

            // Cycle validation for different lag
            for (int lag = iLagStart; lag < iLagEnd; lag++)
            {
                // duLag scales the lag index to tenths, and dumCycleLag multiplies it back to a
                // whole sample offset. For example, lag -20 gives duLag -2.0 and an offset of -20
                // samples.
                double duLag = lag * 0.1;
                int dumCycleLag = (int)(duLag * 10);

                // Sized to all samples because the number of kept points is not known until the
                // first pass ends. Only the first iTotalPointCount entries are filled.
                double[] adblDummySpeedRefVals = new double[inuPoints];
                double[] adblDummySpeedFbkVals = new double[inuPoints];
                // Every sum and count is cleared here so each lag's fit uses only its own points.
                iInvalidPointCount = 0;
                iTotalPointCount = 0;
                dblTestSumSpeedRef = 0;
                dblTestSumSpeedFbk = 0;
                dblTestSumSpeedProd = 0;
                dblTestSumSpeedSq = 0;
                dblTestSumSpeedFbkSq = 0;
                dblTestSumMeanError = 0;
                dblTestMeanSpeedRefCycleVal = 0;
                dblTestMeanSpeedFbkCycleVal = 0;
                dblTestStdErrCycleVal = 0;
                dblTestSpeedR2CycleVal = 0;
                dblTestSlopeCycleVal = 0;
                dblTestMeanProductCycleVal = 0;
                dblCycleSpeedRef = 0;
                dblCycleSpeedFbk = 0;
                dblCycleSpeedSlope = 0;
                dblCycleSpeedIntercept = 0;
                dblCycleStdErr = 0;
                dblDummySpeedQuadratic = 0;
                dblDummySpeedDeviationSq = 0;
                dblDummyWorkingVar1 = 0;
                dblDummyWorkingVar2 = 0;
                dblDummyWorkingVar3 = 0;
                dblDummyWorkingVar4 = 0;
                dblSetpointTrans = 0;
                dblSetpointMax = 0;
                dblRLARevSpeedSlope = 0;
                dblRLARevSpeedIntercept = 0;

                // Offsetting the data based on the multiplied factor
                int inuLag = Math.Abs(dumCycleLag);

                // A non-positive offset pairs each setpoint with feedback inuLag samples later. At
                // lag 0, inuLag is 0, so the copy is direct and the padding loop below runs zero
                // times.
                if (dumCycleLag <= 0)
                {
                    // Used to lag the RLA output by looking at data further into the feedback array
                    for (int i = indStart; i <= indEnd - inuLag; i++)
                    {
                        // Trucate Feedback Array
                        adblShiftedFbkVals[i] = adblFeedbackAnalyze[i + inuLag];
                    }

                    // The last inuLag samples of the window have no later feedback to pull in, so
                    // they are filled. With indEnd 500 and inuLag 20, samples 481-500 receive idle
                    // speed in speed mode or 0 otherwise.
                    for (int i = indEnd - inuLag + 1; i <= indEnd; i++)
                    {
                        // Pad with idle speed in speed mode, otherwise with zero
                        if (inMode == 0)
                            adblShiftedFbkVals[i] = dblIdleSpeed;
                        else
                            adblShiftedFbkVals[i] = 0;
                    }
                }
                else if (dumCycleLag > 0)
                {
                    // Used to offset the RLA output by looking at data capture before the feedback input array location
                    for (int i = indEnd; i >= indStart + inuLag; i--)
                    {
                        // Trucate Feedback Array
                        adblShiftedFbkVals[i] = adblFeedbackAnalyze[i - inuLag];
                    }

                    // For a positive offset the first inuLag samples of the window have no earlier
                    // feedback, so they get the same padding. With indStart 0 and offset 5,
                    // samples 0-4 are filled.
                    for (int i = indStart; i < indStart + inuLag; i++)
                    {
                        // Pad with idle speed in speed mode, otherwise with zero
                        if (inMode == 0)
                            adblShiftedFbkVals[i] = dblIdleSpeed;
                        else
                            adblShiftedFbkVals[i] = 0;
                    }
                }

                // Collect valid points and their sums
                for (int i = indStart; i <= indEnd; i = i + 10)
                {
                    // Only every tenth sample from indStart is analysed. A window of 0-95
                    // therefore gives samples 0, 10, ..., 90, ten in all.
                    bool isPointDiscard = false;

                    // Speed Point Deletion, Standard Point deletion, Point Deletion
                    if ((iOption == (int)CycleValidation.RLA_OPTION.StdPointDeletion) || (iOption == (int)CycleValidation.RLA_OPTION.PointRetention))
                    {
                        // In UN mode the sampled points at indStart through indStart+60, seven of
                        // them, are always dropped when a deletion option is active.
                        if ((ActiveModeString)dblActiveMode == CycleValidation.ActiveModeString.UN && i <= indStart + 60)
                        {
                            isPointDiscard = true;
                        }
                        else
                        {
                            // The discard decision uses the raw reference and feedback channels,
                            // not the shifted feedback. The kept set is therefore the same for
                            // every lag.
                            isPointDiscard = IsPointDiscarded(adblSpeedFbk[i], adblSpeedRef[i], adblTorqueFbk[i], adblTorqueRef[i],
                                adblThrotFbk[i], inMode, dblIdleSpeed, dblIdleTorque, dblMaxTestSpeed, dblMaxMapTorque,
                                dblMaxPowerTorque, dblActiveMode);
                        }

                        if (iOption == (int)CycleValidation.RLA_OPTION.PointRetention)
                        {
                            if (isPointDiscard)
                            {
                                // A point flagged for deletion is kept again if its feedback lies
                                // within 1% of the matching peak value. Inverting the retention
                                // result turns "retained" into "not discarded".
                                isPointDiscard = IsPointRetention(adblSpeedFbk[i], adblSpeedRef[i], adblTorqueFbk[i],
                                    adblTorqueRef[i],
                                    inMode, dblPeakFbkSpeed, dblPeakFbkTorque, dblPeakFbkPower);

                                isPointDiscard = !isPointDiscard;
                            }
                        }
                    }

                    // No Idle Points 
                    else if (iOption == (int)CycleValidation.RLA_OPTION.NoIdlePoints)
                    {
                        // NoIdlePoints drops a sample only when both references equal the idle
                        // values exactly. A sample rewritten by enhanced idle no longer matches.
                        if (adblSpeedRef[i] == dblIdleSpeed)
                        {
                            if (adblTorqueRef[i] == dblIdleTorque)
                            {
                                isPointDiscard = true;
                            }
                        }
                    }

                    if (!isPointDiscard)
                    {
                        // Kept samples are packed from index 0 in window order. iTotalPointCount
                        // is both the count and the next free slot.
                        adblDummySpeedRefVals[iTotalPointCount] = adblSetpointAnalyze[i];
                        adblDummySpeedFbkVals[iTotalPointCount] = adblShiftedFbkVals[i];
                        dblTestSumSpeedRef = dblTestSumSpeedRef + adblSetpointAnalyze[i];
                        dblTestSumSpeedFbk = dblTestSumSpeedFbk + adblShiftedFbkVals[i];
                        dblTestSumSpeedSq = dblTestSumSpeedSq + (adblSetpointAnalyze[i] * adblSetpointAnalyze[i]);
                        dblTestSumSpeedFbkSq = dblTestSumSpeedFbkSq + (adblShiftedFbkVals[i] * adblShiftedFbkVals[i]);
                        dblTestSumSpeedProd = dblTestSumSpeedProd + (adblSetpointAnalyze[i] * adblShiftedFbkVals[i]);
                        dblTestSumMeanError = dblTestSumMeanError + (Math.Abs(adblSetpointAnalyze[i] - adblShiftedFbkVals[i]));
                        // The sums of x, y, x², y² and xy over kept points feed the means here and
                        // the variance formulas after the second pass.
                        iTotalPointCount = iTotalPointCount + 1;
                    }
                    else
                    {
                        // Counts discarded sampled points for this lag. It is stored per lag and,
                        // for the winning lag, returned as result 7.
                        iInvalidPointCount = iInvalidPointCount + 1;
                    }
                }

                // Mean Calculation 
                dblTestMeanSpeedRefCycleVal = dblTestSumSpeedRef / iTotalPointCount;
                // Means are the sums divided by the number of kept points, for example setpoints
                // 0, 10, 20 give a mean of 10.
                dblTestMeanSpeedFbkCycleVal = dblTestSumSpeedFbk / iTotalPointCount;

                // Sums for the regression line
                for (int i = indStart; i <= indEnd; i = i + 10)
                {
                    // This pass repeats the same filter so that exactly the same points contribute
                    // to the deviation sums as to the means.
                    bool isPointDiscard = false;

                    // Speed Point Deletion, Standard Point deletion, Point Deletion
                    if ((iOption == (int)CycleValidation.RLA_OPTION.StdPointDeletion) ||
                        (iOption == (int)CycleValidation.RLA_OPTION.PointRetention))
                    {
                        if ((ActiveModeString)dblActiveMode == CycleValidation.ActiveModeString.UN && i <= indStart + 60)
                        {
                            isPointDiscard = true;
                        }
                        else
                        {
                            isPointDiscard = IsPointDiscarded(adblSpeedFbk[i], adblSpeedRef[i], adblTorqueFbk[i], adblTorqueRef[i],
                                adblThrotFbk[i], inMode,
                                dblIdleSpeed, dblIdleTorque, dblMaxTestSpeed, dblMaxMapTorque, dblMaxPowerTorque, dblActiveMode);
                        }

                        if (iOption == (int)CycleValidation.RLA_OPTION.PointRetention)
                        {
                            if (isPointDiscard)
                            {
                                isPointDiscard = IsPointRetention(adblSpeedFbk[i], adblSpeedRef[i], adblTorqueFbk[i],
                                    adblTorqueRef[i], inMode, dblPeakFbkSpeed,
                                    dblPeakFbkTorque, dblPeakFbkPower);
                                isPointDiscard = !isPointDiscard;
                            }
                        }
                    }

                    // No Idle Points 
                    else if (iOption == (int)CycleValidation.RLA_OPTION.NoIdlePoints)
                    {
                        if (adblSpeedRef[i] == dblIdleSpeed)
                        {
                            if (adblTorqueRef[i] == dblIdleTorque)
                            {
                                isPointDiscard = true;
                            }
                        }
                    }

                    if (!isPointDiscard)
                    {
                        // Deviations are taken as mean minus value for both setpoint and feedback.
                        // The signs cancel in the products and squares built from them.
                        dblSetpointTrans = dblTestMeanSpeedRefCycleVal - adblSetpointAnalyze[i];
                        dblSetpointMax = dblTestMeanSpeedFbkCycleVal - adblShiftedFbkVals[i];
                        dblTestMeanProductCycleVal = dblTestMeanProductCycleVal + (dblSetpointTrans * dblSetpointMax);
                        dblDummySpeedQuadratic = dblDummySpeedQuadratic + (dblSetpointTrans * dblSetpointTrans);
                        dblDummySpeedDeviationSq = dblDummySpeedDeviationSq + (dblSetpointMax * dblSetpointMax);
                        // Builds Σ(y−ȳ)(x−x̄) with x the setpoint and y the shifted feedback, and
                        // Σ(x−x̄)². Their ratio gives the least-squares slope. For x = 0, 10, 20
                        // and y = 1, 11, 21, both sums are 200, so the slope is 1 and the
                        // intercept is 11 − 10 × 1 = 1.
                        dblTestSlopeCycleVal = dblTestSlopeCycleVal + ((adblShiftedFbkVals[i] - dblTestMeanSpeedFbkCycleVal) *
                                               (adblSetpointAnalyze[i] - dblTestMeanSpeedRefCycleVal));
                        dblTestSpeedR2CycleVal = dblTestSpeedR2CycleVal + Math.Pow((adblSetpointAnalyze[i] - dblTestMeanSpeedRefCycleVal), 2);
                    }
                }

                // Calculate Slope
                dblCycleSpeedSlope = dblTestSlopeCycleVal / dblTestSpeedR2CycleVal;

                // Calculate Intercept
                dblCycleSpeedIntercept = dblTestMeanSpeedFbkCycleVal - (dblTestMeanSpeedRefCycleVal * dblCycleSpeedSlope);

                // Variance of the setpoint
                dblCycleSpeedRef = ((iTotalPointCount * dblTestSumSpeedSq) - (dblTestSumSpeedRef * dblTestSumSpeedRef)) /
                                   (iTotalPointCount * iTotalPointCount);

                // Covariance of setpoint and feedback
                dblDummyWorkingVar1 = dblTestMeanProductCycleVal / iTotalPointCount;

                // Variance of the feedback
                dblCycleSpeedFbk = ((iTotalPointCount * dblTestSumSpeedFbkSq) - (dblTestSumSpeedFbk * dblTestSumSpeedFbk)) /
                                   (iTotalPointCount * iTotalPointCount);

                // These hold the square roots of the setpoint and feedback variances computed just
                // above, that is, their standard deviations, despite the slope and intercept
                // names.
                dblRLARevSpeedSlope = Math.Pow(dblCycleSpeedRef, 0.5);
                dblRLARevSpeedIntercept = Math.Pow(dblCycleSpeedFbk, 0.5);

                // Calculation of Standard Error for Linear Regresion
                for (int i = indStart; i <= indEnd; i = i + 10)
                {
                    // The third pass needs the final slope and intercept, so it cannot be merged
                    // with the earlier passes. It uses the same filter again.
                    bool isPointDiscard = false;

                    // Speed Point Deletion, Standard Point deletion, Point Deletion
                    if ((iOption == (int)CycleValidation.RLA_OPTION.StdPointDeletion) ||
                        (iOption == (int)CycleValidation.RLA_OPTION.PointRetention))
                    {
                        if ((ActiveModeString)dblActiveMode == CycleValidation.ActiveModeString.UN && i <= indStart + 60)
                        {
                            isPointDiscard = true;
                        }
                        else
                        {
                            isPointDiscard = IsPointDiscarded(adblSpeedFbk[i], adblSpeedRef[i], adblTorqueFbk[i], adblTorqueRef[i],
                                adblThrotFbk[i], inMode,
                                dblIdleSpeed, dblIdleTorque, dblMaxTestSpeed, dblMaxMapTorque, dblMaxPowerTorque, dblActiveMode);
                        }

                        if (iOption == (int)CycleValidation.RLA_OPTION.PointRetention)
                        {
                            if (isPointDiscard)
                            {
                                isPointDiscard = IsPointRetention(adblSpeedFbk[i], adblSpeedRef[i], adblTorqueFbk[i],
                                    adblTorqueRef[i], inMode, dblPeakFbkSpeed,
                                    dblPeakFbkTorque, dblPeakFbkPower);
                                isPointDiscard = !isPointDiscard;
                            }
                        }
                    }

                    // No Idle Points 
                    else if (iOption == (int)CycleValidation.RLA_OPTION.NoIdlePoints)
                    {
                        if (adblSpeedRef[i] == dblIdleSpeed)
                        {
                            if (adblTorqueRef[i] == dblIdleTorque)
                            {
                                isPointDiscard = true;
                            }
                        }
                    }

                    // Residuals of the regression line
                    if (!isPointDiscard)
                    {
                        // Adds the squared residual of each kept point from the fitted line. The
                        // same sum goes into dblDummyWorkingVar2 for R², and dblDummyWorkingVar4
                        // collects the squared spread of feedback about its mean.
                        dblTestStdErrCycleVal = dblTestStdErrCycleVal + Math.Pow(adblShiftedFbkVals[i] - dblCycleSpeedIntercept -
                                                (dblCycleSpeedSlope * adblSetpointAnalyze[i]), 2.0);
                        dblDummyWorkingVar2 = dblDummyWorkingVar2 + Math.Pow(adblShiftedFbkVals[i] - dblCycleSpeedIntercept -
                                              (dblCycleSpeedSlope * adblSetpointAnalyze[i]), 2.0);
                        dblDummyWorkingVar4 = dblDummyWorkingVar4 + Math.Pow(adblShiftedFbkVals[i] - dblTestMeanSpeedFbkCycleVal, 2);
                    }
                }

                // Calculation of Linear Regression Standard Error
                dblCycleStdErr = Math.Pow((dblTestStdErrCycleVal / (iTotalPointCount - 2.0)), 0.5);

                // Calculation of R2 for linear regression
                dblDummyWorkingVar3 = 1 - (dblDummyWorkingVar2 / dblDummyWorkingVar4);

                // Shifted Calculation

                dblRLAOutFinalR2 = Math.Round(dblDummyWorkingVar3, 4);
                // The reported shift is the sample offset divided by ten and rounded to three
                // decimals. For example, offset -20 gives -2.0 and offset 7 gives 0.7. R² above is
                // 1 − residual sum / total sum, rounded to four decimals.
                dblRLAOutFinalShift = Math.Round(Convert.ToDouble(dumCycleLag) / 10, 3);
                dblRLAOutFinalSlope = dblCycleSpeedSlope;
                dblRLAOutFinalIntercept = dblCycleSpeedIntercept;
                dblRLAOutFinalStdErr = dblCycleStdErr;
                // Checks this lag's slope, intercept, standard error and rounded R² against the
                // input limits. The per-lag validity array stores the outcome whether or not the
                // lag becomes the best.
                bCyclesuccess = RegressionValidityCheck(dblRLAOutFinalSlope, dblRLAOutFinalIntercept, dblRLAOutFinalStdErr,
                    dblRLAOutFinalR2, dblSlope_Lim_Max, dblSlope_Lim_Min, dblY_intercept_Lim_Max,
                    dblY_intercept_Lim_Min, dblStdError_Lim, dblR2_Lim);

                // The packed kept samples are copied into arrays of exactly iTotalPointCount
                // length, dropping the unused zero tail of the full-length buffers.
                double[] adblDummyWorkingVar3 = new double[iTotalPointCount];
                Array.Copy(adblDummySpeedRefVals, adblDummyWorkingVar3, adblDummyWorkingVar3.Length);
                adblDummySpeedRefVals = new double[adblDummyWorkingVar3.Length];
                Array.Copy(adblDummyWorkingVar3, adblDummySpeedRefVals, adblDummySpeedRefVals.Length);
                adblDummyWorkingVar3 = new double[iTotalPointCount];
                Array.Copy(adblDummySpeedFbkVals, adblDummyWorkingVar3, adblDummyWorkingVar3.Length);
                adblDummySpeedFbkVals = new double[adblDummyWorkingVar3.Length];
                Array.Copy(adblDummyWorkingVar3, adblDummySpeedFbkVals, adblDummySpeedFbkVals.Length);

                // The comparison is strict, and lags run from -20 upward, so when two passing lags
                // tie on rounded R² the earlier (more negative) lag is kept.
                if (bCyclesuccess && (dblRLAOutFinalR2 > dblMaxR2))
                {
                    // Every value reported by result codes 0-8 is captured together here, so they
                    // always describe the same winning lag.
                    dblMaxR2 = dblRLAOutFinalR2;
                    bCycleValid = true;
                    // return values that correspond to highest r square
                    adblDummyWorkingVar3 = new double[iTotalPointCount];
                    Array.Copy(adblDummySpeedRefVals, adblDummyWorkingVar3, adblDummyWorkingVar3.Length);
                    adblSpeedRefValsout = new double[adblDummyWorkingVar3.Length];
                    Array.Copy(adblDummyWorkingVar3, adblSpeedRefValsout, adblDummySpeedRefVals.Length);
                    adblDummyWorkingVar3 = new double[iTotalPointCount];
                    Array.Copy(adblDummySpeedFbkVals, adblDummyWorkingVar3, adblDummyWorkingVar3.Length);
                    adblSpeedFbkValsout = new double[adblDummyWorkingVar3.Length];
                    Array.Copy(adblDummyWorkingVar3, adblSpeedFbkValsout, adblDummySpeedFbkVals.Length);
                    dblRLAOutRLumpedShift = dblRLAOutFinalShift;
                    dblRLAOutRLumpedSlope = dblRLAOutFinalSlope;
                    dblRLAOutRLumpedIntercept = dblRLAOutFinalIntercept;
                    dblRLAOutRLumpedStdErr = dblRLAOutFinalStdErr;

                    iPointsWoDiscard = iTotalPointCount;
                    // Stores the winning lag's discarded count, which result 7 returns.
                    iPointsWoDiscardPreShift = iInvalidPointCount;
                }

                //Cyclevalid 
                adblSpeedR2out[iR2index] = dblRLAOutFinalR2;
                // Per-lag results are written for every lag, pass or fail, so result codes 9-15
                // always return 41 entries.
                adblSpeedSlopeout[iR2index] = dblRLAOutFinalSlope;
                adblSpeedInterceptout[iR2index] = dblRLAOutFinalIntercept;
                adblSpeedStdErrout[iR2index] = dblRLAOutFinalStdErr;
                adblcycleValid[iR2index] = Convert.ToDouble(bCyclesuccess);
                // Stores lag × 0.1, the same scale as the reported shift, for example -2.0 for the
                // first entry.
                adblAnalysisRunOut[iR2index] = duLag;
                // Records the number of discarded sampled points for this lag.
                adblAnalysisPointCount[iR2index] = Convert.ToDouble(iInvalidPointCount);
                iR2index = iR2index + 1;
            }

            // Global results output
            if ((int)dblResult == 0 && bCycleValid == true)
            {
                // Codes 0-8 need a passing lag. The (int) cast truncates, so 0.9 selects code 0.
                // Code 0 returns the kept setpoint samples of the winning lag.
                return (Channel)adblSpeedRefValsout;
            }
            else if ((int)dblResult == 1 && bCycleValid == true)
            {
                // Returns the shifted feedback samples paired with those setpoints for the winning
                // lag.
                return (Channel)adblSpeedFbkValsout;
            }
            else if ((int)dblResult == 2 && bCycleValid == true)
            {
                // Returns the winning lag's R², rounded to four decimals.
                return (Channel)dblMaxR2;
            }
            else if ((int)dblResult == 3 && bCycleValid == true)
            {
                // Returns the winning shift in tenths of the sample offset, as computed from
                // dumCycleLag.
                return (Channel)dblRLAOutRLumpedShift;
            }
            else if ((int)dblResult == 4 && bCycleValid == true)
            {
                return (Channel)dblRLAOutRLumpedSlope;
            }
            else if ((int)dblResult == 5 && bCycleValid == true)
            {
                return (Channel)dblRLAOutRLumpedIntercept;
            }
            else if ((int)dblResult == 6 && bCycleValid == true)
            {
                return (Channel)dblRLAOutRLumpedStdErr;
            }
            else if ((int)dblResult == 7 && bCycleValid == true)
            {
                // Despite the PreShift name, this is the number of discarded points of the winning
                // lag.
                return (Channel)iPointsWoDiscardPreShift;
            }
            else if ((int)dblResult == 8 && bCycleValid == true)
            {
                // The number of kept points the winning regression used.
                return (Channel)iPointsWoDiscard;
            }
            // Timestep lag output
            else if ((int)dblResult == 9)
            {
                // Codes 9-15 return per-lag arrays even when no lag passed. Entry 0 is lag -20 and
                // entry 40 is lag +20.
                return (Channel)adblSpeedSlopeout;
            }
            else if ((int)dblResult == 10)
            {
                return (Channel)adblSpeedInterceptout;
            }
            else if ((int)dblResult == 11)
            {
                return (Channel)adblSpeedStdErrout;
            }
            else if ((int)dblResult == 12)
            {
                return (Channel)adblSpeedR2out;
            }
            else if ((int)dblResult == 13)
            {
                return (Channel)adblcycleValid;
            }
            else if ((int)dblResult == 14)
            {
                // Returns the lag × 0.1 values, so callers can line up the other per-lag arrays
                // with their shifts.
                return (Channel)adblAnalysisRunOut;
            }
            else if ((int)dblResult == 15)
            {
                // Returns the discarded-point count for each lag.
                return (Channel)adblAnalysisPointCount;
            }
            else if (bCycleValid == false && (dblResult >= 0 && dblResult <= 8))
            {
                // Reached when code 0-8 was asked for but no lag passed. The message carries the
                // Speed, Torque or Power label built earlier.
                Core.Tracker.MessageError(string.Format("{0} No pass result for regression for {1}", strName, strActiveMode), ContextResult.Failed);
                return (Channel)(-1);
            }
            else
            {
                // Any other code, such as a negative value or one above 15, is reported as invalid
                // and returns -1.
                Core.Tracker.MessageError(string.Format("{0} Requested Result not valid. Check requested result", strName), ContextResult.Failed);
                return (Channel)(-1);
            }
        }

        // Private Methods

        /// <summary>
        /// Check if point is to be deleted 
        /// </summary>
        /// <param name="SpeedFbk">Speed Fbk</param>
        /// <param name="SpeedRef">Speed Ref</param>
        /// <param name="TorqueFbk">Torque Fbk</param>
        /// <param name="TorqueRef">Torque Ref</param>
        /// <param name="ThrotFbk">Throt Fbk</param>
        /// <param name="nMode">nMode</param>
        /// <param name="IdleSpeed">Idle Speed</param>
        /// <param name="IdleTorque">IdleTorque</param>
        /// <param name="MaxTestSpeed">Max Test Speed</param>
        /// <param name="MaxMapTorque">Max Map Torque</param>
        /// <param name="MaxPowerTorque">Max Power Torque</param>
        /// <param name="ActiveMode">Active Mode</param>
        /// <returns>boolean value if valid or not</returns>
        private static bool IsPointDiscarded(double SpeedFbk, double SpeedRef, double TorqueFbk, double TorqueRef, double ThrotFbk,
            int nMode, double IdleSpeed,
            double IdleTorque, double MaxTestSpeed, double MaxMapTorque, double MaxPowerTorque, double ActiveMode)
        {
            // Compare feedback signals to command signals to determine if they are discarded from the regression analysis
            if (nMode > 0)
            {
                //Torque Refernce and Power Mode 
                if ((ActiveModeString)ActiveMode == CycleValidation.ActiveModeString.UN)
                {
                    // Under-torque
                    if (ThrotFbk > dblFullLoadThrott)
                    {
                        // Full-load under-torque, for example with throttle at 99.5 and reference
                        // 100: feedback 94 is below 95 and the point is dropped.
                        if (TorqueFbk < (0.95 * TorqueRef))
                        {
                            return true;
                        }
                    }
                    // Over-torque at Hot / Cold Idle
                    if (ThrotFbk < dblNoLoadThrott)
                    {
                        // At closed throttle a negative torque reference is always dropped in UN
                        // mode.
                        if (TorqueRef < 0)
                        {
                            return true;
                        }

                        // At closed throttle, speed more than 50 above idle together with torque
                        // above 105% of reference is dropped. With idle 700 the speed must exceed
                        // 750.
                        if ((SpeedFbk > (IdleSpeed + 50)) && (TorqueFbk > (1.05 * TorqueRef)))
                        {
                            return true;
                        }
                    }
                }
                else if ((ActiveModeString)ActiveMode == CycleValidation.ActiveModeString.US1065)
                {
                    // Throttle Close - Torque Discard
                    if (ThrotFbk < dblNoLoadThrott)
                    {
                        // For US1065 a closed-throttle point with negative torque reference is
                        // dropped before any tolerance test.
                        if (TorqueRef < 0)
                        {
                            return true;
                        }
                        else
                        {
                            // Speed Greater than setpoint , torque greater than torque setpoint
                            if (SpeedFbk > SpeedRef || TorqueFbk > TorqueRef)
                            {
                                // Only when speed or torque is above reference: drop if speed is
                                // within 2% above reference, or torque lies outside ±2% of
                                // MaxPowerTorque around the reference. With reference 1000 and
                                // feedback 1015 (≤ 1020), the point is dropped.
                                if ((SpeedFbk <= (SpeedRef * 1.02)) || (TorqueFbk >= (TorqueRef + (0.02 * MaxPowerTorque)))
                                    || (TorqueFbk <= (TorqueRef - (0.02 * MaxPowerTorque))))
                                {
                                    return true;
                                }
                            }
                        }
                    }

                    // Throttle Open -  Speed Discard
                    if (ThrotFbk > dblFullLoadThrott)
                    {
                        // At full throttle, feedback below reference on speed or torque is checked
                        // further.
                        if (SpeedFbk < SpeedRef || TorqueFbk < TorqueRef)
                        {
                            // Drop if speed is no more than 2% under reference or torque is no
                            // more than 2% of MaxPowerTorque under it. With reference 200,
                            // MaxPowerTorque 500 and feedback 195 (≥ 190), the point is dropped.
                            if ((SpeedFbk >= (SpeedRef * 0.98)) || (TorqueFbk >= (TorqueRef - (0.02 * MaxPowerTorque))))
                            {
                                return true;
                            }
                        }
                    }
                }
                else if ((ActiveModeString)ActiveMode == CycleValidation.ActiveModeString.EU)
                {
                    // Reference Torque/Power Mode
                    // Define discard condition when reference torque is negative
                    if (TorqueRef < 0)
                    {
                        // In EU mode any negative torque reference drops the point, whatever the
                        // throttle.
                        return true;
                    }

                    // Define discard condition when throttle is over 99
                    if (ThrotFbk > dblFullLoadThrott)
                    {
                        // Full-load under-torque below 95% of reference is dropped, as in UN mode.
                        if (TorqueFbk < (TorqueRef * 0.95))
                        {
                            return true;
                        }
                    }

                    // Define discard condition at Idle when Mixed Mode
                    if ((SpeedRef != IdleSpeed) || (TorqueRef != IdleTorque && TorqueRef != 0))
                    {
                        // Applies to non-idle setpoints: speed reference differs from idle, or
                        // torque reference is neither idle torque nor zero. There, any torque
                        // above reference at closed throttle is dropped.
                        if (ThrotFbk < dblNoLoadThrott)
                        {
                            if (TorqueFbk > TorqueRef)
                            {
                                return true;
                            }
                        }
                    }

                    // Define discard condition below the reference mode when Mixed
                    if (ThrotFbk < dblNoLoadThrott)
                    {
                        // Same closed-throttle over-torque test as UN: speed above idle + 50 and
                        // torque above 105% of reference.
                        if ((SpeedFbk > (IdleSpeed + 50)) && (TorqueFbk > (1.05 * TorqueRef)))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Undefined Active Mode
                    if (TorqueRef < TorqueFbk)
                    {
                        // For the other active modes, torque above reference is dropped only at
                        // closed throttle.
                        if (ThrotFbk < dblNoLoadThrott)
                        {
                            return true;
                        }
                    }
                    else if (TorqueRef > TorqueFbk)
                    {
                        // Torque below reference is dropped only at full throttle.
                        if (ThrotFbk > dblFullLoadThrott)
                        {
                            return true;
                        }
                    }
                }
            }

            // Power mode (2) runs both the torque checks above and these speed checks. A point is
            // dropped if either set flags it.
            if (nMode == 0 || nMode == 2)
            {
                // Speed Reference and Power Mode
                if ((ActiveModeString)ActiveMode == CycleValidation.ActiveModeString.UN)
                {
                    // Define discard condition for under-speed at full load
                    if (ThrotFbk > dblFullLoadThrott)
                    {
                        // Full-load under-speed below 95% of reference is dropped. For example,
                        // reference 2000 with feedback 1890 is below 1900.
                        if (SpeedFbk < (0.95 * SpeedRef))
                        {
                            return true;
                        }
                    }

                    // Define discard condition for over-speed at Idle
                    if (ThrotFbk < dblNoLoadThrott)
                    {
                        // At closed throttle, speed more than 5% over reference is dropped.
                        if (SpeedFbk > (1.05 * SpeedRef))
                        {
                            return true;
                        }

                        // A closed-throttle idle point with speed at most idle + 50 is dropped
                        // when torque exceeds 102% of reference in magnitude. With reference 0,
                        // any nonzero torque drops it.
                        if (SpeedRef == IdleSpeed)
                        {
                            if ((TorqueRef == IdleTorque || TorqueRef == 0))
                            {
                                if (SpeedFbk <= (IdleSpeed + 50))
                                {
                                    if (Math.Abs(TorqueFbk) > Math.Abs(1.02 * TorqueRef))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                else if ((ActiveModeString)ActiveMode == CycleValidation.ActiveModeString.US1065)
                {
                    // Define discard condition at Idle
                    if (ThrotFbk < dblNoLoadThrott)
                    {
                        // US1065 speed checks only look at closed-throttle idle points, with
                        // reference equal to idle speed and torque reference idle or zero.
                        if (SpeedRef == IdleSpeed)
                        {
                            if ((TorqueRef == IdleTorque) || (TorqueRef == 0))
                            {
                                // Such a point is dropped when its torque lies strictly within ±2%
                                // of MaxPowerTorque around the reference. With MaxPowerTorque 500
                                // and reference 0, torque between -10 and 10 drops it.
                                if (TorqueFbk < (TorqueRef + (0.02 * MaxPowerTorque)))
                                {
                                    if (TorqueFbk > (TorqueRef - (0.02 * MaxPowerTorque)))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                else if ((ActiveModeString)ActiveMode == CycleValidation.ActiveModeString.EU)
                {
                    // Define discard condition for under-speed at full load
                    if (ThrotFbk > dblFullLoadThrott)
                    {
                        // Full-load under-speed below 95% of reference is dropped.
                        if (SpeedFbk < (SpeedRef * 0.95))
                        {
                            return true;
                        }
                    }

                    // Define discard condition at Idle
                    if (ThrotFbk < dblNoLoadThrott)
                    {
                        // Near idle speed (at most idle + 50), torque within ±2% of MaxMapTorque
                        // around idle torque, bounds included, is dropped. With MaxMapTorque 1000
                        // and idle torque 0, the band is -20 to 20.
                        if (SpeedFbk <= (IdleSpeed + 50))
                        {
                            if ((TorqueFbk >= (IdleTorque - (0.02 * MaxMapTorque))) && (TorqueFbk <= (IdleTorque + (0.02 * MaxMapTorque))))
                            {
                                return true;
                            }
                        }
                    }

                    // Define discard condition for over-speed at Idle
                    if (ThrotFbk < dblNoLoadThrott)
                    {
                        // At closed throttle, speed more than 5% over reference is dropped.
                        if (SpeedFbk > (1.05 * SpeedRef))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Undefined Active Mode
                    if ((SpeedRef == IdleSpeed) && (TorqueRef == IdleTorque || TorqueRef == 0))
                    {
                        // For any other active mode, only idle-commanded points at closed throttle
                        // reach these inner checks.
                        if (ThrotFbk < dblNoLoadThrott)
                        {
                            if ((ActiveModeString)ActiveMode == CycleValidation.ActiveModeString.US1065)
                            {
                                // Elapsed Undefined Active Mode U.S.
                                if (Math.Abs(TorqueFbk - IdleTorque) < 1)
                                {
                                    return true;
                                }
                            }
                            else if ((ActiveModeString)ActiveMode == CycleValidation.ActiveModeString.EU)
                            {
                                // Elapsed Undefined Active Mode E.E.C
                                if (SpeedFbk > SpeedRef)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            // A point that none of the applicable checks flags stays in the regression.
            return false;
        }

        /// <summary>
        /// Check if point is retained 
        /// </summary>
        /// <param name="SpeedFbk">Speed Fbk</param>
        /// <param name="SpeedRef">Speed Ref</param>
        /// <param name="TorqueFbk">Torque Fbk</param>
        /// <param name="TorqueRef">Torque Ref</param>
        /// <param name="nMode">nMode</param>
        /// <param name="MaxFbkSpeed">Peak FBk Max Speed</param>
        /// <param name="MaxFbkTorque">Peak FBk Max Torque</param>
        /// <param name="MaxFbkPower">Peak FBk Max Power</param>
        /// <returns>boolean value of true / false</returns>
        private static bool IsPointRetention(double SpeedFbk, double SpeedRef, double TorqueFbk, double TorqueRef, int nMode,
            double MaxFbkSpeed,
            double MaxFbkTorque, double MaxFbkPower)
        {
            // Speed Mode
            if (nMode == 0)
            {
                // Speed mode retains the point when speed error is under 1% of peak feedback
                // speed. With peak 2000, tolerance is 20, so feedback 1510 against reference 1500
                // is retained.
                if (Math.Abs(SpeedFbk - SpeedRef) < (MaxFbkSpeed * 0.01))
                {
                    return true;
                }
            }

            // Torque Mode
            else if (nMode == 1)
            {
                // Torque mode uses 1% of peak feedback torque as the tolerance on torque error.
                if (Math.Abs(TorqueFbk - TorqueRef) < (MaxFbkTorque * 0.01))
                {
                    return true;
                }
            }

            // Power Mode
            else if (nMode == 2)
            {
                // Power mode converts both speed-torque products with the shared dblPowerCoeff.
                // With coefficient 9549.3, a product difference of 95493 is a power difference of
                // 10, retained when peak power is 2000 (tolerance 20).
                if (Math.Abs(((SpeedFbk * TorqueFbk) - (SpeedRef * TorqueRef)) / dblPowerCoeff) < (MaxFbkPower * 0.01))
                {
                    return true;
                }
            }

            // An nMode outside 0-2, or an error at or above tolerance, is not retained, so the
            // caller keeps the point discarded.
            return false;
        }

        /// <summary>
        /// Helper function to convert input channel into array of doubles
        /// </summary>
        /// <param name="channel">Input channel</param>
        /// <returns>Array of doubles</returns>
        private static double[] GetArrayOfDoubles(Channel channel)
        {
            // The prefix only labels the error message below.
            string strName = string.Format("{0} :", "GetArrayOfDoubles()");

            try
            {
                if (channel != null)
                {
                    // Conversion errors are caught below, so a bad channel produces a logged error
                    // and null instead of an exception.
                    Vector<double> vectorToDouble = Utilities.InputChannelToDouble(channel, true);

                    if (vectorToDouble != null)
                    {
                        double[] arrayofdoubles = vectorToDouble.ToArray();
                        return arrayofdoubles;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the Failed context, but the caller still receives null
                // and decides whether to stop.
                Core.Tracker.MessageError(string.Format("{0} Exception occurred:in Custom function Cycle Validation {1}", strName, ex.Message), ContextResult.Failed);
            }

            // Null is returned for a null channel, a null conversion result or an exception.
            // CalculateRLAShift turns a null required array into a -1 result.
            return null;
        }

        /// <summary>
        /// Helper function to convert input channel into scalor double
        /// </summary>
        /// <param name="channel">Input channel</param>
        /// <returns>Scalor double</returns>
        private static double GetScalorOfDouble(Channel channel)
        {
            string strName = string.Format("{0} :", "GetScalorOfDouble()");
            try
            {
                // A null channel skips conversion and falls through to the 0 return.
                if (channel != null)
                {
                    // The whole channel is read as a single value by InputChannelToScalarDouble.
                    double scalorDouble = Utilities.InputChannelToScalarDouble(channel);
                    return scalorDouble;
                }
            }
            catch (Exception ex)
            {
                // After logging, the 0 below is returned, so the calculation continues with 0 in
                // place of the value.
                Core.Tracker.MessageError(string.Format("{0} Exception occurred:in Custom function Cycle Validation {1}", strName, ex.Message), ContextResult.Failed);
            }

            // 0 is the fallback for null input or a failed conversion. For example, a missing
            // R2_Lim becomes 0, so any positive R² passes that test.
            return 0;
        }

        /// <summary>
        /// Checks Regression Validity
        /// </summary>
        /// <param name="AnalyzedSlope">Analyzed Slope</param>
        /// <param name="AnalyzedIntercept">Analyzed Intercept</param>
        /// <param name="AnalyzedError">Analyzed Error</param>
        /// <param name="AnalyzedR2">Analyzed R2</param>
        /// <param name="Slope_Lim_Max">Slope Limit Maximum</param>
        /// <param name="Slope_Lim_Min">Slope Limit Minimum</param>
        /// <param name="Y_intercept_Lim_Max">Y Intercept Maximum</param>
        /// <param name="Y_intercept_Lim_Min">Y Intercept minimum</param>
        /// <param name="StdError_Lim">Std Error Limit</param>
        /// <param name="R2_Lim">R2 Limit</param>
        /// <returns>boolean value of true/false</returns>
        private static bool RegressionValidityCheck(double AnalyzedSlope, double AnalyzedIntercept, double AnalyzedError, double AnalyzedR2,
            double Slope_Lim_Max,
            double Slope_Lim_Min, double Y_intercept_Lim_Max, double Y_intercept_Lim_Min, double StdError_Lim, double R2_Lim)
        {
            bool bAnalyzedSlope;

            // Slope passes when it lies within the limits, both ends included. With limits 0.95 to
            // 1.03, a slope of 1.03 passes and 1.031 fails.
            if (AnalyzedSlope < Slope_Lim_Min || AnalyzedSlope > Slope_Lim_Max)
            {
                bAnalyzedSlope = false;
            }
            else
            {
                bAnalyzedSlope = true;
            }

            bool bAnalyzedIntercept;
            // Only the intercept's magnitude is compared with the maximum, and equality fails.
            // With a maximum of 50, an intercept of -49 passes and 50 fails.
            if (Math.Abs(AnalyzedIntercept) >= Y_intercept_Lim_Max)
            {
                bAnalyzedIntercept = false;
            }
            else
            {
                bAnalyzedIntercept = true;
            }

            bool bAnalyzedError;
            // Standard error must be strictly below its limit. A value equal to the limit fails.
            if (AnalyzedError >= StdError_Lim)
            {
                bAnalyzedError = false;
            }
            else
            {
                bAnalyzedError = true;
            }

            bool bAnalyzedR2;
            // R² must be strictly above its limit. With limit 0.97, a rounded R² of 0.97 fails and
            // 0.9701 passes.
            if (AnalyzedR2 <= R2_Lim)
            {
                bAnalyzedR2 = false;
            }
            else
            {
                bAnalyzedR2 = true;
            }

            // The non-short-circuit & evaluates every flag, and the lag passes only when all four
            // checks pass.
            if (bAnalyzedSlope & bAnalyzedIntercept & bAnalyzedError & bAnalyzedR2)
                return true;
            else
                return false;
        }
    }
}
