/*
 * Carries the inputs for CalcSetXMLBuilder.Build: the target file path, the equation storage, the
 * channel identifiers to calculate and the output channels. Build adds patterned output channel
 * identifiers to ChannelsForCalc, so the list passed in is changed.
 */
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using System.Collections.Generic;
using System.Linq;

namespace BRARANIX.LabCalc.Equation.Library
{
    public class CalcSetXMLBuilderContext
    {
        public string FullPathToCalcSetXmlFile { get; private set; }
        public EquationStorage EquationStorage { get; private set; }
        /// <summary>
        /// The constructor replaces the initializer, so this may be null; Build then skips the
        /// patterned additions and the calc element.
        /// </summary>
        public List<string> ChannelsForCalc { get; set; } = new List<string>();        //subset of channels the user selects from a patterned section
        public List<OutputChannel> ChannelsOutput { get; private set; } = new List<OutputChannel>();


        public CalcSetXMLBuilderContext(List<string> channelsForCalc, List<OutputChannel> outputChannels, string fullPathToCalcSetXmlFile, EquationStorage equationstorage)
        {
            this.ChannelsForCalc = channelsForCalc;
            this.ChannelsOutput = outputChannels;
            this.FullPathToCalcSetXmlFile = fullPathToCalcSetXmlFile;
            this.EquationStorage = equationstorage;
        }
    }
}
