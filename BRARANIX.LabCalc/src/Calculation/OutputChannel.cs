/*
 * Describes one calculated output channel: its identifier is split into a section and a channel
 * name and kept together with data type, unit and permutation type.
 */
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Calculation
{
    public class OutputChannel
    {
        /// <summary>
        /// Public field that no code in this class sets, so the constructors leave it null.
        /// </summary>
        public EquationChannel relationToRealChannel;

        private OutputChannel()
        {
        }

        public OutputChannel(string channelIndentifier, DataType dataType, string unit, PatternPermutationType permutationType)
        {
            ChannelIndentifier = channelIndentifier;
            // Section is the text before the first separator; Channel is everything after it,
            // later separators included. An identifier with no separator makes Remove throw, since
            // Section.Length + 1 exceeds its length.
            var splitPath = channelIndentifier.Split(Constants.EL.Separators.SectionAndChannel);
            Section = splitPath[0];
            Channel = channelIndentifier.Remove(0, Section.Length + 1);
            DataType = dataType;
            Unit = unit;
            PermutationType = permutationType;
        }

        /// <summary>
        /// Same split as above, with the permutation type fixed to None.
        /// </summary>
        public OutputChannel(string channelIndentifier, DataType dataType, string unit)
        {
            ChannelIndentifier = channelIndentifier;
            var splitPath = channelIndentifier.Split(Constants.EL.Separators.SectionAndChannel);
            Section = splitPath[0];
            Channel = channelIndentifier.Remove(0, Section.Length + 1);
            DataType = dataType;
            Unit = unit;
            PermutationType = PatternPermutationType.None;
        }
        
        public string ChannelIndentifier { get; private set; }

        public string Channel { get; private set; }

        public string Section { get; private set; }

        public DataType DataType { get; set; }

        public string Unit { get; set; }

        public PatternPermutationType PermutationType { get; set; }
        
    }
}
