/*
 * Holds a named entry's name and full path, both fixed at construction, plus a check flag that
 * only this assembly can set.
 */
using BRARANIX.LabCalc.Equation.Library.DataModel;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class EquationLibraryNode
    {
        public EquationLibraryNode(string name, string fullPath)
        {
            Name = name;
            FullPath = fullPath;
        }

        public string Name { get; private set; }

        public string FullPath { get; private set; }

        public bool IsChecked { get; internal set; }
    }
}
