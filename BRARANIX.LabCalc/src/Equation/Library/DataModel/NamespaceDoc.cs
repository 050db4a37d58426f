using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Equation.Library.Parsers;


namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    //ignore this file: just here for documentation purposes.

    /// <summary>
    /// The Equation Library namespace contains classes that create, 
    /// maintain and document engineering information used to develop 
    /// Aerospace engineering related simulations.  This encapsulates
    /// aerospace variable meta data as well as mathematical algorithms, 
    /// logic statements and transfer functions. 
    /// </summary>
    class NamespaceDoc
    {

        public NamespaceDoc()
        {

        }
    }
}
