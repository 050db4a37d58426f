/*
 * Extends EquationChannel with a settable Index string; the name and core go to the base
 * constructor.
 */
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Environment;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    public class ParserChannel : EquationChannel
    {
        public ParserChannel(string name, string index, Core core)
            : base(name, core)
        {
            Index = index;
        }

        #region Property

        public string Index { get; set; }
        #endregion Property
    }
}
