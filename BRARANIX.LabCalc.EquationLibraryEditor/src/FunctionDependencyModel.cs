/*
 * Immutable description of a function dependency by name, function type and assembly, set once in
 * the constructor. The Display attributes give each property a caption taken from the localized
 * Strings resources by key.
 */
using System.ComponentModel.DataAnnotations;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Equation.Library.Parsers;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class FunctionDependencyModel
    {
        public FunctionDependencyModel(string name, FunctionType type, string assembly)
        {
            Name = name;
            Type = type;
            Assembly = assembly;
        }

        [Display(Name = "CaptionName", ResourceType = typeof(Strings))]
        public string Name { get; }

        [Display(Name = "CaptionFunctionType", ResourceType = typeof(Strings))]
        public FunctionType Type { get; }

        [Display(Name = "CaptionAssembly", ResourceType = typeof(Strings))]
        public string Assembly { get; }
    }
}
