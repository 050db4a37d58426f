/*
 * Computes a chemical balance of exhaust, intake and dilution gas row by row from measured
 * channels, and returns one of seven result channels chosen by an index. Both public
 * ChemicalBalance overloads check the index and build a list of their input channels. They look
 * that list up in a static cache through GetOutputSet; on a miss they call the private
 * ChemicalBalance solver, store the seven outputs when it succeeds and return the one at the
 * requested position. The solver checks lengths, spreads single values over all rows and fills in
 * defaults, then repeats each row until three estimates settle or a pass limit is reached. The
 * cache is shared by every caller and lasts until ClearCalculationResults replaces it.
 */
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.TestData.DataModel;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.Equation.Math.Custom
{
	/// <summary>
	/// Math function provider whose working members are all static; its only instance members are
	/// the constructor, Description and ClearCalculationResults, and ClearCalculationResults still
	/// acts on the static cache.
	/// </summary>
	public class Reg1065 : NonBinMathBase
	{
		/// <summary>
		/// Static cache from an input-channel list to the seven output channels, in selector order.
		/// Every call builds a fresh List&lt;Channel&gt;, and the dictionary compares lists by
		/// reference, so a new list can never be found by hashing; GetOutputSet scans the keys
		/// instead. Entries are added only after a successful solve and are never removed one by
		/// one.
		/// </summary>
		private static Dictionary<List<Channel>, List<Channel>> caclulationResultsSetByInputSet = new Dictionary<List<Channel>, List<Channel>>();
		public Reg1065() : base()
		{
		}
		/// <summary>
		/// Replaces the shared cache, so every later call recomputes. Keys hold channel objects
		/// rather than their values, so this is the way to discard results for a channel whose data
		/// was changed in place.
		/// </summary>
		public void ClearCalculationResults()
		{
			caclulationResultsSetByInputSet = new Dictionary<List<Channel>, List<Channel>>();
		}
		public override string Description {
			get {
				return "Provides custom math functions for Regulation 1065 — engine-testing procedures.";
			}
		}
		/// <summary>
		/// Short form: it runs the solver with no water-gas coefficient and no initial estimates, a
		/// convergence ratio of 0.01 and at most 10 passes. Its 18-entry key never matches a
		/// 24-entry key from the long form, so the two forms keep separate cache entries even for
		/// the same channels.
		/// </summary>
		public static Channel ChemicalBalance(Channel Result, Channel xCOMeas, Channel xH2OCOMeas, Channel xCO2Meas, Channel xH2OCO2Meas, Channel xTHCMeas, Channel xH2OTHCMeas, Channel xNOMeas, Channel xH2ONOMeas, Channel xNO2Meas, Channel xH2ONO2Meas, Channel xCO2IntDry, Channel xH2OInt, Channel xCO2DilDry, Channel xH2ODil, Channel alpha, Channel beta, Channel gamma, Channel delta)
		{
			Channel result = default(Channel);
			string str = string.Format("{0} :", "ChemicalBalance()");
			try {
				// Result carries the output selector in its first element; a missing or empty
				// selector stops the call with null before any computation.
				if (Result == null || Result.Size == 0) {
					MathBase.Core.Tracker.MessageWarning("The Chemical Balance calculation routine was not initiated. Missing input parameter: index of the calculation result . To specify desired calculation result please pass one of the next values: <0> to get xDilExh, <1> to get xH2Oexh, <2> to get xCcombdry, <3> to get xRawExhDry , <4> to get xIntExhDry, <5> to get xH2OExhDry, <6> to get xH2Dry.", ContextResult.Failed);
					return default(Channel);
				}
				int idx = (int)Result[0];
				// Only 0 to 6 are accepted, matching the seven-output list built below; for
				// example 3 picks xRawExhDry.
				if (idx < 0 || idx > 6) {
					MathBase.Core.Tracker.MessageWarning("The Chemical Balance calculation routine was not initiated. The specified index of the calculation result is incorrect. To specify desired calculation result please pass one of the next values: <0> to get xDilExh, <1> to get xH2Oexh, <2> to get xCcombdry, <3> to get xRawExhDry , <4> to get xIntExhDry, <5> to get xH2OExhDry, <6> to get xH2Dry.", ContextResult.Failed);
					return default(Channel);
				}
				// Key order must stay fixed: GetOutputSet compares position by position, so
				// reordering here would make existing entries miss. Null channels may be stored,
				// and a null matches a null in the same position.
				List<Channel> inputSet = new List<Channel>(new Channel[]{
					xCOMeas,
					xH2OCOMeas,
					xCO2Meas,
					xH2OCO2Meas,
					xTHCMeas,
					xH2OTHCMeas,
					xNOMeas,
					xH2ONOMeas,
					xNO2Meas,
					xH2ONO2Meas,
					xCO2IntDry,
					xH2OInt,
					xCO2DilDry,
					xH2ODil,
					alpha,
					beta,
					gamma,
					delta
				});
				// A hit skips the solver entirely and success starts as true; a miss returns null,
				// success starts as false and the computation below runs.
				List<Channel> outputSet = GetOutputSet(inputSet);
				Channel xDilExh = null;
				Channel xH2OExh = null;
				Channel xCCombDry = null;
				Channel xRawExhDry = null;
				Channel xIntExhDry = null;
				Channel xH2OExhDry = null;
				Channel xH2Dry = null;
				bool success = outputSet != null;
				try {
					if (outputSet == null) {
						outputSet = new List<Channel>();
						// The solver fills the seven ref variables. If it fails, the list is still
						// built from whatever they hold but is not cached, and the failure branch
						// below returns null.
						success = ChemicalBalance(xCOMeas, xH2OCOMeas, xCO2Meas, xH2OCO2Meas, xTHCMeas, xH2OTHCMeas, xNOMeas, xH2ONOMeas, xNO2Meas, xH2ONO2Meas, xCO2IntDry, xH2OInt, xCO2DilDry, xH2ODil, alpha, beta, gamma, delta, null, null, null, null, ref xDilExh, ref xH2OExh, ref xCCombDry, ref xRawExhDry, ref xIntExhDry, ref xH2OExhDry, ref xH2Dry, 0.01, 10);
						// This order is what idx indexes into, and it must match the order given
						// in the selector warning messages above.
						outputSet.AddRange(new Channel[]{
							xDilExh,
							xH2OExh,
							xCCombDry,
							xRawExhDry,
							xIntExhDry,
							xH2OExhDry,
							xH2Dry
						});
						if (success) {
							// Each call builds a new key list, so Add cannot meet a duplicate key;
							// a repeated input set is caught earlier by GetOutputSet instead.
							caclulationResultsSetByInputSet.Add(inputSet, outputSet);
						}
					}
				} catch (Exception ex1) {
					// On a miss, success stays false until the solver returns, so a throw before
					// that point ends in the failure branch below.
					ProjectData.SetProjectError(ex1);
					Exception ex = ex1;
					MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
					ProjectData.ClearProjectError();
				}
				if (!success) {
					MathBase.Core.Tracker.MessageError("The Chemical Balance calculation was not successfull.", ContextResult.Failed);
					return default(Channel);
				}
				try {
					// The returned channel is the same object held in the cache, so later callers
					// with the same inputs receive that same instance.
					result = outputSet[idx];
					return result;
				} catch (Exception ex2) {
					ProjectData.SetProjectError(ex2);
					Exception ex = ex2;
					MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
					ProjectData.ClearProjectError();
					return default(Channel);
				}
			} catch (Exception ex1) {
				ProjectData.SetProjectError(ex1);
				Exception ex = ex1;
				MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
				ProjectData.ClearProjectError();
			}
			return default(Channel);
		}
		/// <summary>
		/// Long form: the caller supplies the water-gas coefficient kH2OGas, initial estimates for
		/// the three iterated quantities, the convergence ratio and the pass limit. The ratio and
		/// the limit are clamped inside the solver; the rest of the flow matches the short form.
		/// </summary>
		public static Channel ChemicalBalance(Channel Result, Channel xCOMeas, Channel xH2OCOMeas, Channel xCO2Meas, Channel xH2OCO2Meas, Channel xTHCMeas, Channel xH2OTHCMeas, Channel xNOMeas, Channel xH2ONOMeas, Channel xNO2Meas, Channel xH2ONO2Meas, Channel xCO2IntDry, Channel xH2OInt, Channel xCO2DilDry, Channel xH2ODil, Channel alpha, Channel beta, Channel gamma, Channel delta, Channel kH2OGas, Channel xDilExhInitial, Channel xH2OExhInitial, Channel xCCombDryInitial, double convergenceRatio = 0.01, int maxIterationNumber = 10)
		{
			Channel result = default(Channel);
			string str = string.Format("{0} :", "ChemicalBalance()");
			try {
				if (Result == null || Result.Size == 0) {
					MathBase.Core.Tracker.MessageWarning("The Chemical Balance calculation routine was not initiated. Missing input parameter: index of the calculation result . To specify desired calculation result please pass one of the next values: <0> to get xDilExh, <1> to get xH2Oexh, <2> to get xCcombdry, <3> to get xRawExhDry , <4> to get xIntExhDry, <5> to get xH2OExhDry, <6> to get xH2Dry.", ContextResult.Failed);
					return default(Channel);
				}
				int idx = (int)Result[0];
				if (idx < 0 || idx > 6) {
					MathBase.Core.Tracker.MessageWarning("The Chemical Balance calculation routine was not initiated. The specified index of the calculation result is incorrect. To specify desired calculation result please pass one of the next values: <0> to get xDilExh, <1> to get xH2Oexh, <2> to get xCcombdry, <3> to get xRawExhDry , <4> to get xIntExhDry, <5> to get xH2OExhDry, <6> to get xH2Dry.", ContextResult.Failed);
					return default(Channel);
				}
				// Each of these four checks only logs a warning with a Failed context and lets the
				// call continue; the solver then substitutes the stated defaults.
				if (kH2OGas == null || kH2OGas.Size == 0) {
					MathBase.Core.Tracker.MessageWarning(string.Format("The water-gas reaction equilibrium coefficient was not specified. The default value '{0}' will be used according (c)(3) '1065.655 Chemical balances of fuel, intake air, and exhaust' (e-CFR update: April 1, 2019).", 3.5), ContextResult.Failed);
				}
				if (xDilExhInitial == null || xDilExhInitial.Size == 0) {
					MathBase.Core.Tracker.MessageWarning(string.Format("The initial value for the amount of dilution gas or excess air per mole of exhaust was not specified. The default value '{0}' will be used according (c)(2) '1065.655 Chemical balances of fuel, intake air, and exhaust' (e-CFR update: April 1, 2019).", 0.8), ContextResult.Failed);
				}
				if (xH2OExhInitial == null || xH2OExhInitial.Size == 0) {
					MathBase.Core.Tracker.MessageWarning(string.Format("The initial value for the amount of H2O in exhaust per mole of exhaust was not specified. The initial value will be defined as 'twice the amount of water in intake ' according (c)(2) '1065.655 Chemical balances of fuel, intake air, and exhaust' (e-CFR update: April 1, 2019).", new object[0]), ContextResult.Failed);
				}
				if (xCCombDryInitial == null || xCCombDryInitial.Size == 0) {
					MathBase.Core.Tracker.MessageWarning(string.Format("The initial value for the amount of carbon from fuel in the exhaust per mole of dry exhaust was not specified. The initial value will be calculated as 'sum of measured CO2, CO, and THC values' according (c)(2) '1065.655 Chemical balances of fuel, intake air, and exhaust' (e-CFR update: April 1, 2019).", new object[0]), ContextResult.Failed);
				}
				// Cache key with 24 entries. The convergence ratio and iteration limit are wrapped
				// in new Channel objects on every call, so GetOutputSet compares these last two
				// entries by value.
				List<Channel> inputSet = new List<Channel>(new Channel[]{
					xCOMeas,
					xH2OCOMeas,
					xCO2Meas,
					xH2OCO2Meas,
					xTHCMeas,
					xH2OTHCMeas,
					xNOMeas,
					xH2ONOMeas,
					xNO2Meas,
					xH2ONO2Meas,
					xCO2IntDry,
					xH2OInt,
					xCO2DilDry,
					xH2ODil,
					alpha,
					beta,
					gamma,
					delta,
					kH2OGas,
					xDilExhInitial,
					xH2OExhInitial,
					xCCombDryInitial,
					new Channel(new double[]{convergenceRatio}),
					new Channel(new int[]{maxIterationNumber})
				});
				// Optional channels that are left out are stored as null in the key. Two nulls in
				// the same position match, so repeated calls that leave them out still hit the
				// cache.
				List<Channel> outputSet = GetOutputSet(inputSet);
				Channel xDilExh = null;
				Channel xH2OExh = null;
				Channel xCCombDry = null;
				Channel xRawExhDry = null;
				Channel xIntExhDry = null;
				Channel xH2OExhDry = null;
				Channel xH2Dry = null;
				bool success = outputSet != null;
				try {
					if (outputSet == null) {
						outputSet = new List<Channel>();
						// Passes the caller's raw ratio and limit, and clamping happens only
						// inside the solver. A key built with ratio 0 and one built with 0.01 are
						// therefore separate entries, even though both run with 0.01.
						success = ChemicalBalance(xCOMeas, xH2OCOMeas, xCO2Meas, xH2OCO2Meas, xTHCMeas, xH2OTHCMeas, xNOMeas, xH2ONOMeas, xNO2Meas, xH2ONO2Meas, xCO2IntDry, xH2OInt, xCO2DilDry, xH2ODil, alpha, beta, gamma, delta, kH2OGas, xDilExhInitial, xH2OExhInitial, xCCombDryInitial, ref xDilExh, ref xH2OExh, ref xCCombDry, ref xRawExhDry, ref xIntExhDry, ref xH2OExhDry, ref xH2Dry, convergenceRatio, maxIterationNumber);
						outputSet.AddRange(new Channel[]{
							xDilExh,
							xH2OExh,
							xCCombDry,
							xRawExhDry,
							xIntExhDry,
							xH2OExhDry,
							xH2Dry
						});
						if (success) {
							caclulationResultsSetByInputSet.Add(inputSet, outputSet);
						}
					}
				} catch (Exception ex1) {
					ProjectData.SetProjectError(ex1);
					Exception ex = ex1;
					MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
					ProjectData.ClearProjectError();
				}
				if (!success) {
					MathBase.Core.Tracker.MessageError("The Chemical Balance calculation was not successfull.", ContextResult.Failed);
					return default(Channel);
				}
				try {
					result = outputSet[idx];
					return result;
				} catch (Exception ex2) {
					ProjectData.SetProjectError(ex2);
					Exception ex = ex2;
					MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
					ProjectData.ClearProjectError();
					return default(Channel);
				}
			} catch (Exception ex1) {
				ProjectData.SetProjectError(ex1);
				Exception ex = ex1;
				MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
				ProjectData.ClearProjectError();
			}
			return default(Channel);
		}
		/// <summary>
		/// Solver behind both public forms. It returns true once every row has been processed,
		/// whether or not each row converged, and false on a failed length or type check or on any
		/// exception. The seven ref outputs receive new channels with one value per row.
		/// </summary>
		private static bool ChemicalBalance(Channel xCOMeas, Channel xH2OCOMeas, Channel xCO2Meas, Channel xH2OCO2Meas, Channel xTHCMeas, Channel xH2OTHCMeas, Channel xNOMeas, Channel xH2ONOMeas, Channel xNO2Meas, Channel xH2ONO2Meas, Channel xCO2IntDry, Channel xH2OInt, Channel xCO2DilDry, Channel xH2ODil, Channel alpha, Channel beta, Channel gamma, Channel delta, Channel kH2OGas, Channel xDilExhInitial, Channel xH2OExhInitial, Channel xCCombDryInitial, ref Channel xDilExh, ref Channel xH2OExh, ref Channel xCCombDry, ref Channel xRawExhDry, ref Channel xIntExhDry, ref Channel xH2OExhDry, ref Channel xH2Dry, double convergenceRatio = 0.01, int maxIterationNumber = 10)
		{
			string str = string.Format("{0} :", "ChemicalBalance()");
			try {
				int maxIterationLimit = 0;
				// Pass-limit clamp: values at or below 0 become 10, 1 to 99 pass through
				// unchanged, and 100 and above become 100; for example 250 gives 100.
				if (maxIterationNumber <= 0) {
					maxIterationLimit = 10;
					MathBase.Core.Tracker.MessageInfo(string.Format("The iterations limit for the Chemical Balcance calculation was set to {0} (default value).", 10), ContextResult.Ok);
				} else if (maxIterationNumber > 0 & maxIterationNumber < 100) {
					maxIterationLimit = maxIterationNumber;
				} else {
					maxIterationLimit = 100;
					MathBase.Core.Tracker.MessageInfo(string.Format("The iterations limit for the Chemical Balcance calculation was set to {0} (maximum value).", 100), ContextResult.Ok);
				}
				double convergentRatio = 0;
				// Convergence-ratio clamp: values at or below 0 become 0.01, values strictly
				// between 0 and 1 pass through, and 1 or more becomes 1, which accepts any change
				// up to the size of the new value.
				if (convergenceRatio <= 0) {
					convergentRatio = 0.01;
					MathBase.Core.Tracker.MessageInfo(string.Format("The convergence ratio for the Chemical Balcance calculation was set to {0} (default value).", 0.01), ContextResult.Ok);
				} else if (convergenceRatio > 0 & convergenceRatio < 1) {
					convergentRatio = convergenceRatio;
				} else {
					convergentRatio = 1;
					MathBase.Core.Tracker.MessageInfo(string.Format("The convergence ratio for the Chemical Balcance calculation was set to {0} (maximum value).", 1d), ContextResult.Ok);
				}
				int nRows = 0;
				List<Channel> inputs = new List<Channel>();
				// These twelve channels are required and must have exactly as many rows as
				// xH2OInt, which sets the row count. For example, xH2OInt with 5 rows and xCOMeas
				// with 4 rows stops the solver here with false. xH2OInt comes first, so a null
				// xH2OInt is rejected before its Size is read for the others.
				inputs.AddRange(new Channel[]{
					xH2OInt,
					xH2ODil,
					xCOMeas,
					xCO2Meas,
					xTHCMeas,
					xNOMeas,
					xNO2Meas,
					xH2OCOMeas,
					xH2OCO2Meas,
					xH2OTHCMeas,
					xH2ONO2Meas,
					xH2ONOMeas
				});
				foreach (Channel channel2 in inputs) {
					if (channel2 == null || Equals(channel2.Size, 0) || !Equals(channel2.Size, xH2OInt.Size)) {
						MathBase.Core.Tracker.MessageError(string.Format("{0} Calculation stopped. Input parameter have invalid vector length.", str), ContextResult.Failed);
						return default(bool);
					}
					if (channel2.Vector.ElementType != DataType.Double && channel2.Vector.ElementType != DataType.Double) {
						MathBase.Core.Tracker.MessageError(string.Format("{0} Calculation stopped. Input parameters have invalid data type.", str), ContextResult.Failed);
						return default(bool);
					}
				}
				inputs.Clear();
				// alpha, beta, gamma and delta may hold either one value for all rows or one value
				// per row; any other length is rejected, and a single value is spread over every
				// row further down.
				inputs.AddRange(new Channel[]{
					alpha,
					beta,
					gamma,
					delta
				});
				foreach (Channel channel3 in inputs) {
					Channel channel2 = channel3;
					if (channel2 == null || Equals(channel2.Size, 0) || channel2.Size > xH2OInt.Size || (channel2.Size < xH2OInt.Size & channel2.Size != 1)) {
						MathBase.Core.Tracker.MessageError(string.Format("{0} Calculation stopped. Input parameter have invalid vector length.", str), ContextResult.Failed);
						return default(bool);
					}
					if (channel2.Vector.ElementType != DataType.Double && channel2.Vector.ElementType != DataType.Double) {
						MathBase.Core.Tracker.MessageError(string.Format("{0} Calculation stopped. Input parameters have invalid data type.", str), ContextResult.Failed);
						return default(bool);
					}
				}
				inputs.Clear();
				// nRows is the last row index, not the count, which is why every array below is
				// sized nRows + 1.
				nRows = checked(xH2OInt.Size - 1);
				// Channels that were not supplied, such as xCO2IntDry, xCO2DilDry, kH2OGas and the
				// three initial estimates, come back as null here and are handled below.
				double[] data_xCOMeasAsArray = GetArrayOfDoubles(xCOMeas);
				double[] data_xH2OCOMeasAsArray = GetArrayOfDoubles(xH2OCOMeas);
				double[] data_xCO2MeasAsArray = GetArrayOfDoubles(xCO2Meas);
				double[] data_xH2OCO2MeasAsArray = GetArrayOfDoubles(xH2OCO2Meas);
				double[] data_xTHCMeasAsArray = GetArrayOfDoubles(xTHCMeas);
				double[] data_xH2OTHCMeasAsArray = GetArrayOfDoubles(xH2OTHCMeas);
				double[] data_xNOMeasAsArray = GetArrayOfDoubles(xNOMeas);
				double[] data_xH2ONOMeasAsArray = GetArrayOfDoubles(xH2ONOMeas);
				double[] data_xNO2MeasAsArray = GetArrayOfDoubles(xNO2Meas);
				double[] data_xH2ONO2MeasAsArray = GetArrayOfDoubles(xH2ONO2Meas);
				double[] data_xCO2IntDryAsArray = GetArrayOfDoubles(xCO2IntDry);
				double[] data_xH2OIntAsArray = GetArrayOfDoubles(xH2OInt);
				double[] data_xCO2DilDryAsArray = GetArrayOfDoubles(xCO2DilDry);
				double[] data_xH2ODilAsArray = GetArrayOfDoubles(xH2ODil);
				double[] data_alphaAsArray = GetArrayOfDoubles(alpha);
				double[] data_betaAsArray = GetArrayOfDoubles(beta);
				double[] data_gammaAsArray = GetArrayOfDoubles(gamma);
				double[] data_deltaAsArray = GetArrayOfDoubles(delta);
				double[] data_kH2OGasAsArray = GetArrayOfDoubles(kH2OGas);
				double[] data_xDilExhInitialAsArray = GetArrayOfDoubles(xDilExhInitial);
				double[] data_xH2OExhInitialAsArray = GetArrayOfDoubles(xH2OExhInitial);
				double[] data_xCCombDryInitialAsArray = GetArrayOfDoubles(xCCombDryInitial);
				// xCO2IntDry and xCO2DilDry are not length-checked above. A missing one is
				// replaced by a constant default in every row, and a single value is copied to
				// every row.
				if (data_xCO2IntDryAsArray == null || data_xCO2IntDryAsArray.Length == 0) {
					data_xCO2IntDryAsArray = new double[checked(nRows + 1)];
					data_xCO2IntDryAsArray = GetVectorWithPropagatedValue(0.000375, nRows);
				} else if (data_xCO2IntDryAsArray.Length == 1 & !(data_xCO2IntDryAsArray.Length == nRows + 1)) {
					data_xCO2IntDryAsArray = GetVectorWithPropagatedValue(data_xCO2IntDryAsArray[0], nRows);
				}
				if (data_xCO2DilDryAsArray == null || data_xCO2DilDryAsArray.Length == 0) {
					data_xCO2DilDryAsArray = new double[checked(nRows + 1)];
					data_xCO2DilDryAsArray = GetVectorWithPropagatedValue(0.375, nRows);
				} else if (data_xCO2DilDryAsArray.Length == 1 & !(data_xCO2DilDryAsArray.Length == nRows + 1)) {
					data_xCO2DilDryAsArray = GetVectorWithPropagatedValue(data_xCO2DilDryAsArray[0], nRows);
				}
				// A single alpha to delta value is copied to every row; with one-row input the
				// condition is false because the length already matches.
				if (data_alphaAsArray.Length == 1 & !(data_alphaAsArray.Length == nRows + 1)) {
					data_alphaAsArray = GetVectorWithPropagatedValue(data_alphaAsArray[0], nRows);
				}
				if (data_betaAsArray.Length == 1 & !(data_betaAsArray.Length == nRows + 1)) {
					data_betaAsArray = GetVectorWithPropagatedValue(data_betaAsArray[0], nRows);
				}
				if (data_gammaAsArray.Length == 1 & !(data_gammaAsArray.Length == nRows + 1)) {
					data_gammaAsArray = GetVectorWithPropagatedValue(data_gammaAsArray[0], nRows);
				}
				if (data_deltaAsArray.Length == 1 & !(data_deltaAsArray.Length == nRows + 1)) {
					data_deltaAsArray = GetVectorWithPropagatedValue(data_deltaAsArray[0], nRows);
				}
				// A missing water-gas coefficient becomes 3.5 in every row, the value named in the
				// long form's warning.
				if (data_kH2OGasAsArray == null || data_kH2OGasAsArray.Length == 0) {
					data_kH2OGasAsArray = new double[checked(nRows + 1)];
					data_kH2OGasAsArray = GetVectorWithPropagatedValue(3.5, nRows);
				} else if (data_kH2OGasAsArray.Length == 1 & !(data_kH2OGasAsArray.Length == nRows + 1)) {
					data_kH2OGasAsArray = GetVectorWithPropagatedValue(data_kH2OGasAsArray[0], nRows);
				}
				// Initial estimates are kept only when they have exactly one value per row.
				// Anything else, including a single value, is discarded and replaced by per-row
				// defaults inside the loop, and each flag records which case applies.
				bool be_initial_value_2_reuse = true;
				if (data_xH2OExhInitialAsArray == null || data_xH2OExhInitialAsArray.Length != checked(nRows + 1)) {
					data_xH2OExhInitialAsArray = new double[checked(nRows + 1)];
					be_initial_value_2_reuse = false;
				}
				bool be_initial_value_1_reuse = true;
				if (data_xDilExhInitialAsArray == null || data_xDilExhInitialAsArray.Length != checked(nRows + 1)) {
					data_xDilExhInitialAsArray = new double[checked(nRows + 1)];
					be_initial_value_1_reuse = false;
				}
				bool be_initial_value_3_reuse = true;
				if (data_xCCombDryInitialAsArray == null || data_xCCombDryInitialAsArray.Length != checked(nRows + 1)) {
					data_xCCombDryInitialAsArray = new double[checked(nRows + 1)];
					be_initial_value_3_reuse = false;
				}
				double[] epsilon = new double[checked(nRows + 1)];
				double[] kH2OWetHC = new double[checked(nRows + 1)];
				double[] xcHCexh = new double[checked(nRows + 1)];
				double[] xH2Oexh = new double[checked(nRows + 1)];
				double[] F_THC = new double[checked(nRows + 1)];
				double[] F_CO = new double[checked(nRows + 1)];
				double[] F_CO2 = new double[checked(nRows + 1)];
				double[] F_NO = new double[checked(nRows + 1)];
				double[] F_NO2 = new double[checked(nRows + 1)];
				double[] xeDilExh = new double[checked(nRows + 1)];
				double[] xH2ODilDry = new double[checked(nRows + 1)];
				double[] xCO2Dil = new double[checked(nRows + 1)];
				// Marks rows where an analyzer's measured water is zero or negative. On each pass
				// those rows take the current exhaust-water estimate as their water value, while
				// positive measured values stay fixed.
				bool[] xH2OCOMeasIsDryReference = new bool[checked(nRows + 1)];
				xH2OCOMeasIsDryReference = GetVectorMappingWetConcentrations(data_xH2OCOMeasAsArray);
				bool[] xH2OCO2MeasIsDryReference = new bool[checked(nRows + 1)];
				xH2OCO2MeasIsDryReference = GetVectorMappingWetConcentrations(data_xH2OCO2MeasAsArray);
				bool[] xH2OTHCMeasIsDryReference = new bool[checked(nRows + 1)];
				xH2OTHCMeasIsDryReference = GetVectorMappingWetConcentrations(data_xH2OTHCMeasAsArray);
				bool[] xH2ONOMeasIsDryReference = new bool[checked(nRows + 1)];
				xH2ONOMeasIsDryReference = GetVectorMappingWetConcentrations(data_xH2ONOMeasAsArray);
				bool[] xH2ONO2MeasIsDryReference = new bool[checked(nRows + 1)];
				xH2ONO2MeasIsDryReference = GetVectorMappingWetConcentrations(data_xH2ONO2MeasAsArray);
				// Output channels are created here but receive their data only after the loop; the
				// plain arrays below hold the values while they are being computed.
				xDilExh = new Channel(new double[checked(nRows + 1)]);
				xH2OExh = new Channel(new double[checked(nRows + 1)]);
				xCCombDry = new Channel(new double[checked(nRows + 1)]);
				xRawExhDry = new Channel(new double[checked(nRows + 1)]);
				xIntExhDry = new Channel(new double[checked(nRows + 1)]);
				xH2OExhDry = new Channel(new double[checked(nRows + 1)]);
				xH2Dry = new Channel(new double[checked(nRows + 1)]);
				double[] xH2OExhVector = new double[checked(nRows + 1)];
				double[] xDilExhVector = new double[checked(nRows + 1)];
				double[] xCCombDryVector = new double[checked(nRows + 1)];
				double[] xRawExhDryVector = new double[checked(nRows + 1)];
				double[] xIntExhDryVector = new double[checked(nRows + 1)];
				double[] xH2OExhDryVector = new double[checked(nRows + 1)];
				double[] xH2DryVector = new double[checked(nRows + 1)];
				int i = nRows;
				checked {
					// Rows are solved independently: each row's estimates feed only that row's
					// passes.
					for (int ii = 0; ii <= i; ii++) {
						bool converged = false;
						// Per-row defaults for the three iterated estimates are twice the intake
						// water, 0.8, and the sum of measured CO2, CO and THC divided by 1000; for
						// example 50 + 200 + 100 gives 0.35.
						if (!be_initial_value_2_reuse) {
							data_xH2OExhInitialAsArray[ii] = 2 * data_xH2OIntAsArray[ii];
						}
						if (!be_initial_value_1_reuse) {
							data_xDilExhInitialAsArray[ii] = 0.8;
						}
						if (!be_initial_value_3_reuse) {
							data_xCCombDryInitialAsArray[ii] = (data_xCO2MeasAsArray[ii] + data_xCOMeasAsArray[ii] + data_xTHCMeasAsArray[ii]) / 1000;
						}
						// These five quantities depend only on inputs, not on the estimates, so
						// they are computed once per row before the loop. For example, intake
						// water 10 gives xcHCexh = 10 / 0.99 = 10.101, and with the default intake
						// CO2 of 0.000375, epsilon = 0.209445 / 1.010101 ≈ 0.20735.
						xcHCexh[ii] = data_xH2OIntAsArray[ii] / (1 - data_xH2OIntAsArray[ii] / 1000);
						epsilon[ii] = (0.20982 - data_xCO2IntDryAsArray[ii]) / (1 + xcHCexh[ii] / 1000);
						kH2OWetHC[ii] = data_xCO2IntDryAsArray[ii] * 1000 / (1 + xcHCexh[ii] / 1000);
						xH2ODilDry[ii] = data_xH2ODilAsArray[ii] / (1 - data_xH2ODilAsArray[ii] / 1000);
						xCO2Dil[ii] = data_xCO2DilDryAsArray[ii] / (1 + xH2ODilDry[ii] / 1000);
						int pass = 1;
						// Each pass rebuilds every dependent value from the row's current three
						// estimates.
						do {
							if (xH2OCOMeasIsDryReference[ii]) {
								data_xH2OCOMeasAsArray[ii] = data_xH2OExhInitialAsArray[ii];
							}
							// Each F_ value rescales a measured concentration by dividing it by
							// one minus its water value over 1000; for example CO 100 with water
							// 50 gives 100 / 0.95 = 105.26.
							F_CO[ii] = data_xCOMeasAsArray[ii] / (1 - data_xH2OCOMeasAsArray[ii] / 1000);
							if (xH2OCO2MeasIsDryReference[ii]) {
								data_xH2OCO2MeasAsArray[ii] = data_xH2OExhInitialAsArray[ii];
							}
							F_CO2[ii] = data_xCO2MeasAsArray[ii] / (1 - data_xH2OCO2MeasAsArray[ii] / 1000);
							if (xH2ONOMeasIsDryReference[ii]) {
								data_xH2ONOMeasAsArray[ii] = data_xH2OExhInitialAsArray[ii];
							}
							F_NO[ii] = data_xNOMeasAsArray[ii] / (1 - data_xH2ONOMeasAsArray[ii] / 1000);
							if (xH2ONO2MeasIsDryReference[ii]) {
								data_xH2ONO2MeasAsArray[ii] = data_xH2OExhInitialAsArray[ii];
							}
							F_NO2[ii] = data_xNO2MeasAsArray[ii] / (1 - data_xH2ONO2MeasAsArray[ii] / 1000);
							if (xH2OTHCMeasIsDryReference[ii]) {
								data_xH2OTHCMeasAsArray[ii] = data_xH2OExhInitialAsArray[ii];
							}
							F_THC[ii] = data_xTHCMeasAsArray[ii] / (1 - data_xH2OTHCMeasAsArray[ii] / 1000);
							// An exhaust-water estimate of 1000 makes these denominators zero, and
							// double division then yields infinity or NaN rather than an
							// exception.
							xeDilExh[ii] = data_xDilExhInitialAsArray[ii] / (1 - data_xH2OExhInitialAsArray[ii] / 1000);
							xH2Oexh[ii] = data_xH2OExhInitialAsArray[ii] / 1000 / (1 - data_xH2OExhInitialAsArray[ii] / 1000);
							// The /1000 and /1000000 factors bring the water and CO2 terms and the
							// CO, NO, NO2, THC and H2 terms onto the one scale used in the sums
							// below, so one factor cannot change without the others.
							xH2DryVector[ii] = F_CO[ii] * (xH2Oexh[ii] - data_xH2ODilAsArray[ii] / 1000 * xeDilExh[ii]) / (data_kH2OGasAsArray[ii] * (F_CO2[ii] / 1000 - xCO2Dil[ii] / 1000 * xeDilExh[ii]));
							// xH2Dry must be computed before the three lines that use it, and
							// xIntExhDry before xH2OExhDry, xRawExhDry and xCCombDry, because each
							// later line reads earlier results of this same pass.
							xIntExhDryVector[ii] = 1 / (2 * epsilon[ii]) * ((data_alphaAsArray[ii] / 2 - data_betaAsArray[ii] + 2 + 2 * data_gammaAsArray[ii]) * (data_xCCombDryInitialAsArray[ii] - F_THC[ii] / 1000000) - (F_CO[ii] / 1000000 - F_NO[ii] / 1000000 - 2 * F_NO2[ii] / 1000000 + xH2DryVector[ii] / 1000000));
							xH2OExhDryVector[ii] = data_alphaAsArray[ii] / 2 * (data_xCCombDryInitialAsArray[ii] - F_THC[ii] / 1000000) + data_xH2ODilAsArray[ii] / 1000 * xeDilExh[ii] + data_xH2OIntAsArray[ii] / 1000 * xIntExhDryVector[ii] - xH2DryVector[ii] / 1000000;
							xRawExhDryVector[ii] = 0.5 * ((data_alphaAsArray[ii] / 2 + data_betaAsArray[ii] + data_deltaAsArray[ii]) * (data_xCCombDryInitialAsArray[ii] - F_THC[ii] / 1000000) + (2 * F_THC[ii] / 1000000 + F_CO[ii] / 1000000 - F_NO2[ii] / 1000000 + xH2DryVector[ii] / 1000000)) + xIntExhDryVector[ii];
							// These three new values are compared with the estimates below.
							// Dilution fraction = 1 - raw / (1 + water); for example raw 0.2 with
							// water 0.05 gives 1 - 0.2 / 1.05 ≈ 0.8095.
							xDilExhVector[ii] = 1 - xRawExhDryVector[ii] / (1 + xH2OExhDryVector[ii]);
							xH2OExhVector[ii] = xH2OExhDryVector[ii] * 1000 / (1 + xH2OExhDryVector[ii]);
							xCCombDryVector[ii] = F_CO2[ii] / 1000 + F_CO[ii] / 1000000 + F_THC[ii] / 1000000 - xCO2Dil[ii] / 1000 * xeDilExh[ii] - kH2OWetHC[ii] / 1000 * xIntExhDryVector[ii];
							// The non-short-circuit & evaluates all three checks, and the row
							// counts as converged only if every relative change is within the
							// ratio. For example, with ratio 0.01, a new value of 20 against an
							// old value of 19.9 gives 0.005 and passes.
							if (CheckConvergence(xH2OExhVector[ii], data_xH2OExhInitialAsArray[ii], convergentRatio) & CheckConvergence(xDilExhVector[ii], data_xDilExhInitialAsArray[ii], convergentRatio) & CheckConvergence(xCCombDryVector[ii], data_xCCombDryInitialAsArray[ii], convergentRatio)) {
								converged = true;
								break;
							}
							// When a row has not converged, its new values become the estimates
							// for the next pass. With a limit of 10, at most ten passes are
							// computed; after the last one the loop warns and keeps that pass's
							// values, and the row still counts toward a true result.
							data_xH2OExhInitialAsArray[ii] = xH2OExhVector[ii];
							data_xDilExhInitialAsArray[ii] = xDilExhVector[ii];
							data_xCCombDryInitialAsArray[ii] = xCCombDryVector[ii];
							pass++;
							if (pass > maxIterationLimit) {
								MathBase.Core.Tracker.MessageWarning(string.Format("Calculation reached the maximum number of '{0}' iterations. Solution results are not converged.", pass), ContextResult.Failed);
								break;
							}
						} while (!converged);
					}
				}
				// Arrays go into the output channels only after every row is done, so a throw in
				// the middle of the loop leaves zero-filled outputs and the solver returns false.
				xH2OExh.Vector = new Vector<double>(xH2OExhVector);
				xDilExh.Vector = new Vector<double>(xDilExhVector);
				xCCombDry.Vector = new Vector<double>(xCCombDryVector);
				xRawExhDry.Vector = new Vector<double>(xRawExhDryVector);
				xIntExhDry.Vector = new Vector<double>(xIntExhDryVector);
				xH2OExhDry.Vector = new Vector<double>(xH2OExhDryVector);
				xH2Dry.Vector = new Vector<double>(xH2DryVector);
				// NaN or infinite values are only reported by index. They stay in the outputs, the
				// solver still returns true, and the public forms cache them.
				TryReportDumpChannelValueErrors(ref xH2OExh);
				TryReportDumpChannelValueErrors(ref xDilExh);
				TryReportDumpChannelValueErrors(ref xCCombDry);
				TryReportDumpChannelValueErrors(ref xRawExhDry);
				TryReportDumpChannelValueErrors(ref xIntExhDry);
				TryReportDumpChannelValueErrors(ref xH2OExhDry);
				TryReportDumpChannelValueErrors(ref xH2Dry);
				return true;
			} catch (Exception ex1) {
				ProjectData.SetProjectError(ex1);
				Exception ex = ex1;
				MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
				ProjectData.ClearProjectError();
			}
			return default(bool);
		}
		/// <summary>
		/// A null channel gives null, which the solver treats as not supplied; otherwise the
		/// channel is converted to doubles through Utilities.InputChannelToDouble and its array is
		/// returned. A conversion failure is logged and also gives null.
		/// </summary>
		private static double[] GetArrayOfDoubles(Channel channel)
		{
			string str = string.Format("{0} :", "GetVectorArray()");
			Vector<double> resultVector = null;
			try {
				if (channel != null) {
					resultVector = Utilities.InputChannelToDouble(channel, true);
					if (resultVector != null) {
						return resultVector.GetVectorAsArray;
					}
				}
				return null;
			} catch (Exception ex1) {
				ProjectData.SetProjectError(ex1);
				Exception ex = ex1;
				MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
				ProjectData.ClearProjectError();
			}
			return default(double[]);
		}
		/// <summary>
		/// Linear scan over the cached keys. A key matches only if it has the same count and the
		/// same channel object in every position, but for the convergence ratio and iteration
		/// limit of the long overload (positions 22 and 23), which match by value.
		/// </summary>
		private static List<Channel> GetOutputSet(List<Channel> inputSet)
		{
			string str = string.Format("{0} :", "GetOutputSet()");
			List<Channel> result = null;
			bool match = false;
			try {
				foreach (List<Channel> inputs in caclulationResultsSetByInputSet.Keys) {
					match = true;
					if (Equals(inputSet.Count, inputs.Count)) {
						int i = unchecked(inputSet.Count - 1);
						for (int ii = 0; ii <= i; ii++) {
							// Keys are matched by channel object, so a channel whose values
							// changed while the object stayed the same still matches and returns
							// the old results.
							if (!ReferenceEquals(inputSet[ii], inputs[ii]) && !(ii >= 22 && inputSet[ii].Equals(inputs[ii]))) {
								match = false;
							}
							if (!match) {
								break;
							}
						}
					} else {
						match = false;
					}
					if (match) {
						// Looks up by the stored key object itself, so the dictionary's reference
						// comparison finds the entry.
						caclulationResultsSetByInputSet.TryGetValue(inputs, out result);
						break;
					}
				}
			} catch (Exception ex1) {
				// A lookup exception is logged and null is returned, which the caller treats as a
				// miss and answers by recomputing.
				ProjectData.SetProjectError(ex1);
				Exception ex = ex1;
				MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
				ProjectData.ClearProjectError();
			}
			return result;
		}
		/// <summary>
		/// Relative change is measured against the new value. A new value of 0 makes the quotient
		/// NaN or infinite, which never passes, so such a row runs to the pass limit. Any exception
		/// is logged and rethrown, and it ends the solver through the solver's own catch.
		/// </summary>
		private static bool CheckConvergence(double newValue, double oldValue, double convergenceRatio)
		{
			string str = string.Format("{0} :", "CheckConvergence()");
			checked {
				bool result;
				try {
					if (System.Math.Abs((newValue - oldValue) / newValue) <= convergenceRatio) {
						result = true;
					} else {
						result = false;
					}
				} catch (Exception ex1) {
					ProjectData.SetProjectError(ex1);
					Exception ex = ex1;
					MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
					throw new Exception(string.Format("{0} Exception occurred: {1}", str, ex.ToString()));
				}
				return result;
			}
		}
		/// <summary>
		/// Walks the channel's double values and reports each NaN or infinite entry with its index
		/// through the tracker, leaving the values unchanged. A null or empty channel is skipped,
		/// and a failed cast or other error is logged and swallowed.
		/// </summary>
		private static void TryReportDumpChannelValueErrors(ref Channel channel)
		{
			if (channel != null && channel.Size != 0) {
				string str = string.Format("{0} :", "TryReportDumpchannelValueError()");
				try {
					Vector<double> vector = (Vector<double>)channel.Vector;
					int index = 0;
					foreach (double item in vector) {
						double num = item;
						if (double.IsNaN(num) || double.IsInfinity(num) || double.IsNegativeInfinity(num) || double.IsPositiveInfinity(num)) {
							MathBase.Core.Tracker.DumpChannelValueError(channel, index, 5, string.Format("{0} Invalid value", str), ContextResult.Failed);
						}
						index = checked(index + 1);
					}
				} catch (Exception ex1) {
					ProjectData.SetProjectError(ex1);
					Exception ex = ex1;
					MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
					ProjectData.ClearProjectError();
				}
			}
		}
		/// <summary>
		/// Marks each position whose value is zero or negative; for example [0, 12.5, -1] gives
		/// [true, false, true]. A null array throws, and the error is logged and rethrown to the
		/// solver.
		/// </summary>
		private static bool[] GetVectorMappingWetConcentrations(double[] vector)
		{
			string str = string.Format("{0} :", "GetVectorMappingWetConcentrations()");
			checked {
				bool[] result;
				try {
					bool[] vectorMap = new bool[vector.Length - 1 + 1];
					int i = vector.Length - 1;
					for (int ii = 0; ii <= i; ii++) {
						if (vector[ii] <= 0) {
							vectorMap[ii] = true;
						}
					}
					result = vectorMap;
				} catch (Exception ex1) {
					ProjectData.SetProjectError(ex1);
					Exception ex = ex1;
					MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
					throw new Exception(string.Format("{0} Exception occurred: {1}", str, ex.ToString()));
				}
				return result;
			}
		}
		/// <summary>
		/// vectorLength is the last index, matching nRows in the solver, so the result holds
		/// vectorLength + 1 copies of value; for example 4 gives five entries.
		/// </summary>
		private static double[] GetVectorWithPropagatedValue(double value, int vectorLength)
		{
			string str = string.Format("{0} :", "GetVectorWithPropagatedValue()");
			checked {
				double[] result;
				try {
					double[] vectorWithPropagatedValue = new double[vectorLength + 1];
					int i = vectorLength;
					for (int ii = 0; ii <= i; ii++) {
						vectorWithPropagatedValue[ii] = value;
					}
					result = vectorWithPropagatedValue;
				} catch (Exception ex1) {
					ProjectData.SetProjectError(ex1);
					Exception ex = ex1;
					MathBase.Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", str, ex.ToString()), ContextResult.Failed);
					throw new Exception(string.Format("{0} Exception occurred: {1}", str, ex.ToString()));
				}
				return result;
			}
		}
	}
}
