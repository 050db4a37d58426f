using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// Colelction of extensions methods for the <see cref="Channel"/> class
    /// </summary>
    public static class ChannelExtensions
    {
        /// <summary>
        /// A null channel counts as zero elements instead of throwing.
        /// </summary>
        public static int Count(this Channel ch)
        {
            if (ch == null)
                return 0;
            return ch.Size;
        }

        /// <summary>
        /// Builds a VB-style literal: a null channel becomes Nothing, and values a and b become
        /// {"a","b"}.
        /// </summary>
        public static string ToVBString(this Channel ch)
        {
            if (ch == null)
                return "Nothing";

            // The separator is a quote, a comma and a quote, so wrapping the result in one outer
            // quote pair on each side closes every element.
            string strResult = string.Join(@""",""", ch.Vector.GetAsStrings());

            // An empty vector would otherwise produce {""}, a single empty string, instead of an
            // empty array.
            if(strResult.Length > 0)
            {
                return $@"{{""{strResult}""}}";
            }
            else
            {
                return @"{}";
            }
        }

        /// <summary>
        /// A channel with no children is a leaf; a channel with children is a leaf only when it has
        /// exactly as many pattern channels as children.
        /// </summary>
        public static bool IsLeaf(this EquationChannel ch)
        {
            if (ch == null)
                return false;

            IList<EquationChannel> childChannels = ch.ChildrenChannels;
            IList<EquationChannel> patternChannels = ch.PatternChannels;

            if (childChannels != null && childChannels.Count > 0)
            {
                if (patternChannels != null && patternChannels.Count == childChannels.Count)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Determines wether a given EquationChannel has any conditions containing vector
        /// </summary>
        /// <param name="ch">The <see cref="EquationChannel"/> that must be verified for vector conditions</param>
        /// <returns><i>true</i> in case the given collection of <see cref="EquationCondition"/> contains instance with <see cref="EquationConditionType.LogicalExpressionVector"/> type; otherwise, <i>false</i></returns>
        public static bool IsVectorCondition(this EquationChannel ch)
        {
            // Only the top-level Conditions collection is passed; the recursion handles nested
            // ones, and a null collection yields false.
            return HasVectorCondition(ch.Conditions);
        }

        /// <summary>
        /// A recursive function that seeks vector conditions in a collection of <see cref="EquationCondition"/>-s
        /// </summary>
        /// <param name="conds">The collection of conditions to seek in</param>
        /// <returns><i>true</i> in case the given collection of <see cref="EquationCondition"/> contains instance with <see cref="EquationConditionType.LogicalExpressionVector"/> type; otherwise, <i>false</i></returns>
        private static bool HasVectorCondition(EquationCollection<EquationCondition> conds)
        {
            if (conds != null)
            {
                foreach (EquationCondition cond in conds)
                {
                    if(cond.ConditionType == EquationConditionType.LogicalExpressionVector)
                    {
                        return true;
                    }
                    // The search descends depth-first into nested conditions, so a vector
                    // condition at any depth makes the result true.
                    if(cond.Conditions != null && cond.Conditions.Count > 0)
                    {
                        if(HasVectorCondition(cond.Conditions))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// For the given resulting <paramref name="channel"/> generates its name based on left and right values taking in mind the match functions
        /// </summary>
        /// <param name="channel">The resulting <see cref="Channel"/> instance that was acquired by calculation with <see cref="BinaryOperator"/></param>
        /// <param name="argumentA">Argument A for evaluation with <see cref="BinaryOperator"/></param>
        /// <param name="mathOperator">The string representation of the mathematical representation of the binary operator </param>
        /// <param name="argumentB">Argument B for evalutation with <see cref="BinaryOperator"/></param>
        /// <remarks>
        /// Naming template: [Argument A Full Name] [[MathOperator] [Argument B Full Name]
        /// Concatenation notation: Argument Full Name = [Defining Test Name].[Argument Name]
        /// Defining Test: The <see cref="Test"/> instance that contains the information about this channel, it may coinside with <see cref="TestData.DataModel.ITest"/>
        /// Examples: 
        ///     [[Test A]].[[Torque Test Channel]] + [[Test B]].[[Some Indication Channel]]
        ///     [[Calibration 1]].[[Calibration Correction]] * [[Torque Test 1]].[[Torque Channel]]
        ///     [[Torque Test 1]].[[Torque Channel]] - 25900
        /// </remarks>
        public static void ComposeNameForTheResultingChannelOfTheBinaryOperator(this Channel channel, Channel argumentA, string mathOperator, Channel argumentB)
        {
            string strResultingChannelName = null;
            try
            {
                // Any exception while building the full names is swallowed, which leaves the name
                // null.
                strResultingChannelName = $"{argumentA.GetFullName()} {mathOperator} {argumentB.GetFullName()}";
            }
            catch
            {
                
            }
            // The channel keeps its existing name when composition failed or produced only
            // whitespace.
            if (!string.IsNullOrWhiteSpace(strResultingChannelName))
            {
                channel.Name = strResultingChannelName;
            }
        }
    }
}
