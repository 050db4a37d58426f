/*
 * Base of every equation class: each must supply a Description, and all share the message-prefix
 * format patterns and a static Core accessor that returns the environment singleton.
 */
using System;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Equation.Math
{
    public abstract class MathBase
    {
        /// <summary>
        /// Formats a method signature as a message prefix, e.g. "InputChannelToDouble(Channel) :".
        /// </summary>
        public const string MsgPrefixPattern = "{0} :";

        public const string MsgPrefixExtendedPattern = "{0}{1} :";
        public abstract string Description { get; }

        public static BRARANIX.LabCalc.Environment.Core Core
        {
            get { return BRARANIX.LabCalc.Environment.Core.Instance; }
        }
    }
}
