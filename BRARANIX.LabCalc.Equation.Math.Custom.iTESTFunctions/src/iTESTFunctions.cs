/*
 * Exposes calculation functions that each take Channel inputs and return a new Channel built from
 * a double array. Element-wise functions turn each input into an array through GetArrayOfDoubles
 * and write one result per element. The windowed functions boxcar, stddev, moving_ave and
 * TimeDelay combine an array with a scalar window or shift size. Unit conversions read only a
 * scalar and return a one-element channel. The tc_* functions call v_cold and then tcx, which
 * evaluate piecewise polynomials and an interpolation table read from GlobalVariables, while array
 * read failures are reported through Core.Tracker instead of being thrown.
 */
using System;
using BRARANIX.LabCalc.TestData.DataModel;


namespace BRARANIX.LabCalc.Equation.Math.Custom
{
    /// <summary>
    /// The public static methods are the callable functions; the private static helpers at the end
    /// do the array reading, range averaging and thermocouple math they share.
    /// </summary>
    public class iTESTFunctions : NonBinMathBase
    {


        /// <summary>
        /// Fixed text returned for the base class's Description property.
        /// </summary>
        public override string Description
        {
            get { return " Provides custom math iTEST functions for LabCalc"; }
        }


        public void g()
        {

        }



        /// <summary>
        /// The size expression Length - 1 + 1 equals Length, so the output has one element per
        /// input element and an empty input gives an empty channel; Math.Atan returns radians
        /// between -π/2 and π/2.
        /// </summary>
        public static Channel atan(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Atan(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Elements are taken as radians; deg2rad converts only one scalar, so it cannot prepare a
        /// whole array for this call.
        /// </summary>
        public static Channel tan(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Tan(vector[i]);
            }
            return new Channel(results);
        }

        public static Channel cos(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Cos(vector[i]);
            }
            return new Channel(results);
        }

        public static Channel sin(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Sin(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Math.Exp returns positive infinity for elements above about 709 instead of raising an
        /// error.
        /// </summary>
        public static Channel exp(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Exp(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Natural log per element; a zero element gives negative infinity and a negative element
        /// gives NaN, and both pass into the result unchanged.
        /// </summary>
        public static Channel log(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Log(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Base-10 version with the same handling of zero and negative elements; 1000 gives 3.
        /// </summary>
        public static Channel log10(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Log10(vector[i]);
            }
            return new Channel(results);
        }

        public static Channel abs(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Abs(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Returns a one-element channel with the mean of the last Seconds*100 elements. Example:
        /// 200 elements and Seconds 0.5 give numElements 50 and startElement 150, so indices 150 to
        /// 199 are summed and divided by 50. A one-element input returns that element, and a window
        /// longer than the data averages the whole array, dividing by its real length.
        /// </summary>
        public static Channel boxcar(Channel ModalComponent, Channel Seconds)
        {
            var values = GetArrayOfDoubles(ModalComponent);
            var secs = Utilities.InputChannelToScalarDouble(Seconds);
            double numElements = secs * 100;
            var startElement = values.Length - secs * 100;
            double Sum = 0;
            var result = new double[1];

            if (values.Length == 1)
            {
                Sum = values[0];
                numElements = 1;
            }
            else if (startElement >= 0 & startElement < values.Length)
            {
                var se = (int)(System.Math.Round(startElement));
                for (int i = se; i <= values.Length - 1; i++)
                {
                    Sum = Sum + values[i];
                }
            }
            else if (startElement < 0)
            {
                numElements = values.Length;
                for (int i = 0; i <= values.Length - 1; i++)
                {
                    Sum = Sum + values[i];
                }
            }
            result[0] = Sum / numElements;
            return new Channel(result);
        }

        /// <summary>
        /// Writes 1 where low ≤ x ≤ high, with both bounds inclusive, and 0 otherwise, so a NaN
        /// element gives 0. Low and high are read at the same index as the value, so each needs at
        /// least as many elements as ModalComponent or an IndexOutOfRangeException is thrown.
        /// </summary>
        public static Channel inrange(Channel LowValue, Channel ModalComponent, Channel HighValue)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var low = GetArrayOfDoubles(LowValue);
            var high = GetArrayOfDoubles(HighValue);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                if ((low[i] <= vector[i]) & (vector[i] <= high[i]))
                {
                    results[i] = 1;
                }
                else
                {
                    results[i] = 0;
                }
            }
            return new Channel(results);
        }

        /// <summary>
        /// Negates each element; zero becomes negative zero, which still compares equal to zero.
        /// </summary>
        public static Channel inv(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = vector[i] * -1;
            }
            return new Channel(results);
        }

        /// <summary>
        /// The loop length comes from the first input, so the second must have at least as many
        /// elements; Math.Max yields NaN when either element is NaN.
        /// </summary>
        public static Channel max(Channel ModalComponent_1, Channel ModalComponent_2)
        {
            var vector1 = GetArrayOfDoubles(ModalComponent_1);
            var vector2 = GetArrayOfDoubles(ModalComponent_2);
            var results = new double[vector1.Length - 1 + 1];

            for (int i = 0; i <= vector1.Length - 1; i++)
            {
                results[i] = System.Math.Max(vector1[i], vector2[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Same pairing rules as max, taking the smaller element at each index.
        /// </summary>
        public static Channel min(Channel ModalComponent_1, Channel ModalComponent_2)
        {
            var vector1 = GetArrayOfDoubles(ModalComponent_1);
            var vector2 = GetArrayOfDoubles(ModalComponent_2);
            var results = new double[vector1.Length - 1 + 1];

            for (int i = 0; i <= vector1.Length - 1; i++)
            {
                results[i] = System.Math.Min(vector1[i], vector2[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// The C# % operator on doubles keeps the sign of the dividend, so -7.5 mod 2 gives -1.5,
        /// not 0.5, and a zero divisor gives NaN rather than an exception. The divisor array is
        /// read per index and needs at least as many elements as the dividend.
        /// </summary>
        public static Channel mod(Channel ModalComponent, Channel Divisor)
        {
            var dividend = GetArrayOfDoubles(ModalComponent);
            var divisor = GetArrayOfDoubles(Divisor);
            var results = new double[dividend.Length - 1 + 1];

            for (int i = 0; i <= dividend.Length - 1; i++)
            {
                //result = dividend - (divisor) * ((INT (dividend/divisor)))
                results[i] = (dividend[i] % divisor[i]);

            }

            return new Channel(results);
        }

        /// <summary>
        /// Applies a percentage element by element: percentage 25 with value 80 gives 25 / 100 * 80
        /// = 20.
        /// </summary>
        public static Channel pct2value(Channel ModalComponent, Channel Percentage)
        {
            var value = GetArrayOfDoubles(ModalComponent);
            var pct = GetArrayOfDoubles(Percentage);
            var results = new double[value.Length - 1 + 1];

            for (int i = 0; i <= value.Length - 1; i++)
            {
                //result = percentage / 100 * value
                results[i] = pct[i] / 100 * value[i];
            }
            return new Channel(results);
        }
        /// <summary>
        /// Math.Round without a mode rounds midpoints to the even neighbour: 2.5 gives 2, 3.5 gives
        /// 4, and -2.5 gives -2.
        /// </summary>
        public static Channel round(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Round(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// The fraction keeps the sign of the input: 2.75 gives 0.75 and -2.75 gives -0.75.
        /// </summary>
        public static Channel sepdec(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                //result = value - TRUNC(value)
                results[i] = vector[i] - System.Math.Truncate(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Truncate rounds toward zero, so -2.75 gives -2, and sepint plus sepdec of the same
        /// element adds back to that element.
        /// </summary>
        public static Channel sepint(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Truncate(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Uses Math.Floor, which rounds toward negative infinity: -2.75 gives -3 here but -2 from
        /// sepint, while positive elements give the same result from both.
        /// </summary>
        public static Channel trunc(Channel ModalComponent)
        {
            var vector = GetArrayOfDoubles(ModalComponent);
            var results = new double[vector.Length - 1 + 1];

            for (int i = 0; i <= vector.Length - 1; i++)
            {
                results[i] = System.Math.Floor(vector[i]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Divides element by element and scales by 100, the inverse of pct2value: 20 and 80 give
        /// 25. A zero divisor gives infinity or NaN.
        /// </summary>
        public static Channel value2pct(Channel ModalComponent_1, Channel ModalComponent_2)
        {
            var value = GetArrayOfDoubles(ModalComponent_1);
            var divisor = GetArrayOfDoubles(ModalComponent_2);
            var results = new double[value.Length - 1 + 1];

            for (int i = 0; i <= value.Length - 1; i++)
            {
                results[i] = ((value[i] / divisor[i]) * 100);
            }
            return new Channel(results);
        }


        /// <summary>
        /// Population standard deviation, dividing by the count rather than count minus one, of a
        /// window that starts at index 0, unlike boxcar, which ends at the last element. It runs in
        /// two passes: a sum for the mean, then squared deviations from that mean. Example: Seconds
        /// 0.02 on {1, 3, 5} gives numSamples 2, so indices 0 and 1 are used, the mean is 2, the
        /// squared deviations add to 2, and the result is sqrt(2 / 2) = 1.
        /// </summary>
        public static Channel stddev(Channel ModalComponent, Channel Seconds)
        {
            var values = GetArrayOfDoubles(ModalComponent);
            var secs = Utilities.InputChannelToScalarDouble(Seconds);
            double numSamples = secs * 100;
            double sum = 0;
            double mean = 0;
            var result = new double[1];
            double diff = 0;

            if ((numSamples > 0) & (numSamples < values.Length))
            {
                //calculate mean first
                for (int i = 0; i <= System.Math.Round(numSamples - 1); i++)
                {
                    sum = sum + values[i];
                }
            }
            else if (numSamples >= values.Length)
            {
                for (int i = 0; i <= values.Length - 1; i++)
                {
                    sum = sum + values[i];
                }
            }
            mean = sum / numSamples;
            // The second pass repeats the first pass's index range, so deviations are taken over
            // exactly the elements that produced the mean, and it must follow the mean
            // calculation.
            if ((numSamples > 0) & (numSamples < values.Length))
            {
                for (int i = 0; i <= System.Math.Round(numSamples - 1); i++)
                {
                    diff = (diff + (System.Math.Pow((values[i] - mean), 2)));
                }
            }
            else if (numSamples >= values.Length)
            {
                for (int i = 0; i <= values.Length - 1; i++)
                {
                    diff = (diff + (System.Math.Pow((values[i] - mean), 2)));
                }
            }
            result[0] = (System.Math.Sqrt(diff / numSamples));
            return new Channel(result);
        }

        /// <summary>
        /// Adds the cold-junction value v_cold computes from CJC to the measured input, then tcx
        /// converts that sum; the same type code goes to both so they read matching coefficient
        /// rows. Codes are not in letter order: k is 0, j 1, t 2 and s 3.
        /// </summary>
        public static Channel tc_j(Channel Ai1, Channel CJC)
        {
            var results = new double[1];
            results[0] = (tcx(Ai1 + v_cold(CJC, 1), 1));
            return new Channel(results);
        }

        /// <summary>
        /// Same chain as tc_j with type code 0.
        /// </summary>
        public static Channel tc_k(Channel Ai1, Channel CJC)
        {
            var results = new double[1];
            results[0] = (tcx(Ai1 + v_cold(CJC, 0), 0));
            return new Channel(results);
        }

        /// <summary>
        /// Same chain with type code 3, which v_cold and tcx compare against GlobalVariables.S_TC
        /// to pick their table-based branch.
        /// </summary>
        public static Channel tc_s(Channel Ai1, Channel CJC)
        {
            var results = new double[1];
            results[0] = (tcx(Ai1 + v_cold(CJC, 3), 3));
            return new Channel(results);
        }

        /// <summary>
        /// Same chain with type code 2.
        /// </summary>
        public static Channel tc_t(Channel Ai1, Channel CJC)
        {
            var results = new double[1];
            results[0] = (tcx(Ai1 + v_cold(CJC, 2), 2));
            return new Channel(results);
        }

        /// <summary>
        /// Reads one scalar and returns a one-element channel, as do all the conversions below it;
        /// 180 gives π.
        /// </summary>
        public static Channel deg2rad(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * System.Math.PI / 180;
            return new Channel( results);
        }

        /// <summary>
        /// Multiplies by 3.785 and liters2gals divides by the same constant, so a round trip gives
        /// back the input up to floating-point rounding.
        /// </summary>
        public static Channel gals2liters(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0]= value * 3.785;
            return new Channel(results);
        }

        /// <summary>
        /// One gallon gives 8 pints here and 4 quarts in gals2qts; pints2gals and qts2gals divide
        /// by the same factors.
        /// </summary>
        public static Channel gals2pints(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0]= value * 8;
            return new Channel(results);
        }

        public static Channel gals2qts(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * 4;
            return new Channel(results);
        }

        /// <summary>
        /// Divides by 2.036, the factor psi2inhg multiplies by.
        /// </summary>
        public static Channel inhg2psi(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value / 2.036;
            return new Channel(results);
        }

        public static Channel liters2gals(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value / 3.785;
            return new Channel(results);
        }

        /// <summary>
        /// The pint factor 2.113 is not exactly twice the quart factor 1.057, so 1 liter through
        /// pints and then pints2qts gives 1.0565 quarts, while liters2qts gives 1.057.
        /// </summary>
        public static Channel liters2pints(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * 2.113;
            return new Channel(results);
        }

        public static Channel liters2qts(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * 1.057;
            return new Channel(results);
        }

        public static Channel pints2gals(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value / 8;
            return new Channel(results);
        }

        public static Channel pints2liters(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value / 2.113;
            return new Channel(results);
        }

        /// <summary>
        /// Halves, the inverse of qts2pints, which doubles.
        /// </summary>
        public static Channel pints2qts(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value / 2;
            return new Channel(results);
        }

        public static Channel psi2inhg(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * 2.036;
            return new Channel(results);
        }

        /// <summary>
        /// Multiplies by 68.9475 and has no inverse here; 14.7 gives about 1013.5.
        /// </summary>
        public static Channel psi2mbar(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * 68.9475;
            return new Channel(results);
        }

        public static Channel qts2gals(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value / 4;
            return new Channel(results);
        }

        public static Channel qts2liters(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value / 1.057;
            return new Channel(results);
        }

        public static Channel qts2pints(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * 2;
            return new Channel(results);
        }

        public static Channel rad2deg(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * 180 / System.Math.PI;
            return new Channel( results );
        }

        /// <summary>
        /// 100 gives 100 * 9 / 5 + 32 = 212; value is a double, so 9 / 5 never becomes integer
        /// division.
        /// </summary>
        public static Channel temp_c2f(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value * 9 / 5 + 32;
            return new Channel(results);
        }

        /// <summary>
        /// Adds 273.15, which temp_k2c subtracts.
        /// </summary>
        public static Channel temp_c2k(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value + 273.15;
            return new Channel(results);
        }

        /// <summary>
        /// Inverse of temp_c2f: 212 gives (212 - 32) * 5 / 9 = 100.
        /// </summary>
        public static Channel temp_f2c(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = (value - 32) * 5 / 9;
            return new Channel(results);
        }

        /// <summary>
        /// Adds 459.67, which temp_r2f subtracts.
        /// </summary>
        public static Channel temp_f2r(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value + 459.67;
            return new Channel(results);
        }

        public static Channel temp_k2c(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value - 273.15;
            return new Channel(results);
        }

        public static Channel temp_r2f(Channel _Value)
        {
            var results = new double[1];
            var value = Utilities.InputChannelToScalarDouble(_Value);
            results[0] = value - 459.67;
            return new Channel(results);
        }

        /// <summary>
        /// Centered moving average with half-width n2, with windows that shrink at both ends so
        /// they stay inside the array. Example: samples 4 on 10 elements gives n2 = 2 and ix = 9,
        /// so results[0] averages indices 0 to 2, results[1] 0 to 3, results[2] 0 to 4, results[3]
        /// to results[7] each average i-2 to i+2, results[8] 6 to 9 and results[9] 7 to 9. The
        /// leading loop reads up to index 2*n2, so the array needs at least 2*n2+1 elements.
        /// </summary>
        public static Channel moving_ave(Channel _Value, Channel _Samples)
        {
            var values = GetArrayOfDoubles(_Value);
            var samples = Utilities.InputChannelToScalarDouble(_Samples);
            double ix = values.Length - 1;
            var results = new double[Convert.ToInt32(System.Math.Round(ix) + 1)];
            // Math.Round rounds the midpoint to even, so samples 5 gives 2.5 and then n2 2, and
            // samples 3 gives 1.5 and then n2 2, both a five-element window.
            var n2 = Convert.ToInt32(System.Math.Round(samples / 2));
            int i;

            results[0] = (AveSamples(values, 0, n2));


            for (i = 1; i <= n2; i++)
            {
                results[i] = (AveSamples(values, 0, n2 + i));
            }
            var i1 = n2 + 1;
            var i6 = Convert.ToInt32(System.Math.Round(ix - n2));
            for (i = i1; i <= i6; i++)
            {
                results[i] = (AveSamples(values, i - n2, i + n2));
            }

            var i2 = Convert.ToInt32(System.Math.Round(ix - n2 + 1));
            var i7 = Convert.ToInt32(System.Math.Round(ix));
            for (i = i2; i <= i7; i++)
            {
                results[i] = (AveSamples(values, i - n2, Convert.ToInt32(System.Math.Round(ix))));
            }
            return new Channel(results);
        }

        /// <summary>
        /// Shifts the data earlier by t = round(delay / scan) positions, keeping the output length
        /// and leaving the last t slots at 0. Example: 10 elements, delay 0.5 and scan 0.25 give t
        /// = 2, so results[0] to results[7] hold values[2] to values[9], and results[8] and
        /// results[9] stay 0.
        /// </summary>
        public static Channel TimeDelay(Channel _Channel,Channel _Delay, Channel _ScanInterval)
        {
            var values = GetArrayOfDoubles(_Channel);
            var delay = Utilities.InputChannelToScalarDouble(_Delay);
            var scan = Utilities.InputChannelToScalarDouble(_ScanInterval);
            double ix = values.Length - 1;
            var results = new double[Convert.ToInt32(System.Math.Round(ix) + 1)];
            var t = 0;
            // Only logs a warning for these lengths; the shift is computed the same way afterward.
            if (values.Length >= 1199 && values.Length <= 1200)
            {
                Core.Tracker.MessageWarning("TimeDelay(): Warning: The length of data vector for TimeDelay may not be 1200 or 1199", Calculation.Tracker.ContextResult.Warning);
            }
           
            t = Convert.ToInt32(System.Math.Round(delay / scan));
            var t2 = Convert.ToInt32(System.Math.Round(ix - t));
            for (int i = 0; i <= t2; i++)
            {
                results[i] = (values[i + t]);
            }
            return new Channel(results);
        }

        /// <summary>
        /// Mean over the inclusive range StartIndex to EndIndex, so the count is EndIndex -
        /// StartIndex + 1; a start past the end gives 0 / 0, which is NaN. The channel is converted
        /// to an array again on each call, so moving_ave re-reads the whole input for every output
        /// element.
        /// </summary>
        static double AveSamples(Channel _Channel, int StartIndex, int EndIndex)
        {
            var values = GetArrayOfDoubles(_Channel);
            double sum = 0;
            double mean = 0;
            int n = 0;
            var loopTo = EndIndex;
            var i2 = StartIndex;
            for (int i = i2; i <= loopTo; i++)
            {
                sum = sum + values[i];
                n = n + 1;
            }
            mean = sum / n;
            return mean;
        }


        /// <summary>
        /// Returns null when the channel is null, when the conversion returns null, or when it
        /// throws; the exception is logged with the method label as a prefix. The public callers
        /// read Length straight away, so a null here makes them throw at that point.
        /// </summary>
        static double[] GetArrayOfDoubles(Channel channel)
        {
            string test = string.Format("{0} :", "GetVectorArray()");
            Vector<double> vector = null;
            try
            {
                // Convert channel to vector
                if (channel != null)
                {
                    vector = Utilities.InputChannelToDouble(channel, true);
                    if (vector != null)
                        return vector.GetVectorAsArray;
                }
            }
            catch (Exception ex)
            {
                // message error
                Core.Tracker.MessageError(string.Format("{0} Exception occurred: {1}", test, ex.ToString()), Calculation.Tracker.ContextResult.Failed);
            }
            return null;
        }


        /// <summary>
        /// Computes the cold-junction term for a reference temperature from the row chosen by the
        /// type code; codes above S_TC return 0.
        /// </summary>
        static double v_cold(Channel _t_ref, Channel _type)
        {
            int tcType = Convert.ToInt32(Utilities.InputChannelToScalarDouble(_type));
            double t_ref = Utilities.InputChannelToScalarDouble(_t_ref);
            // Cubic in t_ref written in Horner form: coef[type,0] + t(coef[type,1] +
            // t(coef[type,2] + t * coef[type,3])).
            if (tcType < GlobalVariables.S_TC)
            {
                return GlobalVariables.coef[tcType, 0] + t_ref* (GlobalVariables.coef[tcType, 1] + t_ref * (GlobalVariables.coef[tcType, 2] + t_ref * GlobalVariables.coef[tcType, 3]));
            }
            else if (tcType  == GlobalVariables.S_TC)
            {
                // Values outside -50 to 90 are clamped to the ends of the table, and index 14
                // matches -50 + 14 * 10 = 90.
                if (t_ref >= 90)
                {
                    return GlobalVariables.tcS_ref[14];
                }
                else if (t_ref <= -50)
                {
                    return GlobalVariables.tcS_ref[0];
                }
                else
                {
                    // Between the clamps the table is read at 10-degree steps from -50, with
                    // linear interpolation. Example: t_ref 23 gives 0.1*73 = 7.3, so index 7 and
                    // 30% of the way to index 8. The index is rounded down.
                    int n = (int)System.Math.Floor(0.1 * (t_ref + 50));
                    return GlobalVariables.tcS_ref[n] + (GlobalVariables.tcS_ref[n + 1] - GlobalVariables.tcS_ref[n]) * ( 0.1 * (t_ref + 50) - n);
                }
            }
            return 0;
        }




        /// <summary>
        /// Converts a summed voltage to a temperature with the row set by the type code; codes
        /// above S_TC return 0.
        /// </summary>
        static double tcx(Channel _jv, Channel _type)
        {
            int i7, tcType;
            double dv;
            tcType = Convert.ToInt32(Utilities.InputChannelToScalarDouble(_type));
            var jv  = Utilities.InputChannelToScalarDouble(_jv);
        
            if (tcType < GlobalVariables.S_TC)
            {
                // Column 3 of each segment is its starting breakpoint and column 4 is the result
                // at that breakpoint, since dv = 0 returns it; inputs below the first breakpoint
                // return segment 0's column 4.
                if (jv < GlobalVariables.tc_coef[tcType, 0, 3])
                {
                    return GlobalVariables.tc_coef[tcType, 0, 4];
                }
                else
                {
                    // Search over segments 0 to 7 in three comparisons. When breakpoints ascend,
                    // it ends at the segment whose breakpoint is at or below jv and whose next one
                    // is above it. Example: jv between breakpoints 5 and 6 keeps 7 at the first
                    // test, drops to 5 at the second, and stays 5 at the third.
                    i7 = 7;
                    if (jv < GlobalVariables.tc_coef[tcType, 4, 3])
                    {
                        i7 = 3;
                    }
                    if (jv < GlobalVariables.tc_coef[tcType, i7 - 1, 3])
                    {
                        i7 = i7 - 2;
                    }
                    if (jv < GlobalVariables.tc_coef[tcType, i7, 3])
                    {
                        i7 = i7 - 1;
                    }
                    dv = jv - GlobalVariables.tc_coef[tcType, i7, 3];
                    // Cubic in dv, the offset from the segment breakpoint, using columns 0 to 2 as
                    // the coefficients of dv, dv² and dv³.
                    return GlobalVariables.tc_coef[tcType, i7, 4] + dv * (GlobalVariables.tc_coef[tcType, i7, 0] + dv * (GlobalVariables.tc_coef[tcType, i7, 1] + dv * GlobalVariables.tc_coef[tcType, i7, 2]));
                }
            }
            else if (tcType == GlobalVariables.S_TC)
            {
                // Voltages at or beyond the ends of tcS_Vrange are clamped to the matching ends of
                // tcS_Trange.
                if (jv <= GlobalVariables.tcS_Vrange[0])
                {
                    return GlobalVariables.tcS_Trange[0];
                }
                else if (jv >= GlobalVariables.tcS_Vrange[4])
                {
                    return GlobalVariables.tcS_Trange[4];
                }
                else
                {
                    // Finds the first band i7 with jv below tcS_Vrange[i7 + 1]; since jv is
                    // already below tcS_Vrange[4], the loop stops by i7 = 3.
                    i7 = 0;
                    do
                    {
                        if (jv < GlobalVariables.tcS_Vrange[i7 + 1])
                        {
                            break;
                        }
                        i7 = i7 + 1;
                    }
                    while (i7 <= 3);
                    // Only a NaN input fails every comparison, reaches i7 = 4 and returns 0.
                    if (i7 < 4)
                    {
                        // Unlike the cubic branch, the degree-9 polynomial is evaluated in jv
                        // itself, not an offset, with column i7 of tcS_Rcoef holding the
                        // coefficients from constant to ninth power.
                        dv = jv;
                        return GlobalVariables.tcS_Rcoef[0, i7] + dv * (GlobalVariables.tcS_Rcoef[1, i7] + dv*
                        (GlobalVariables.tcS_Rcoef[2, i7] + dv * (GlobalVariables.tcS_Rcoef[3, i7] + dv*
                        (GlobalVariables.tcS_Rcoef[4, i7] + dv * (GlobalVariables.tcS_Rcoef[5, i7] + dv*
                        (GlobalVariables.tcS_Rcoef[6, i7] + dv * (GlobalVariables.tcS_Rcoef[7, i7] + dv*
                        (GlobalVariables.tcS_Rcoef[8, i7] + dv * GlobalVariables.tcS_Rcoef[9, i7]
                    ))))))));
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            return 0;
        }

    }
}
