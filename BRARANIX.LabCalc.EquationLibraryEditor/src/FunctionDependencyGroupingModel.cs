/*
 * Immutable row that describes a function dependency by name, function type, assembly and type of
 * expression, all set once in the constructor. Each property's Display attribute takes its caption
 * from the localized Strings resources by the given key, so any view that reads DataAnnotations
 * metadata shows translated headers.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Equation.Library.Parsers;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class FunctionDependencyGroupingModel
    {
        public FunctionDependencyGroupingModel(string name, FunctionType type, string assembly, TypesOfExpression typeOfExpression)
        {
            Name = name;
            Type = type;
            Assembly = assembly;
            TypeOfExpression = typeOfExpression;
        }

        [Display(Name = "CaptionName", ResourceType = typeof(Strings))]
        public string Name { get; }

        [Display(Name = "CaptionFunctionType", ResourceType = typeof(Strings))]
        public FunctionType Type { get; }

        [Display(Name = "CaptionAssembly", ResourceType = typeof(Strings))]
        public string Assembly { get; }

        [Display(Name = "CaptionTypeOfExpression", ResourceType = typeof(Strings))]
        public TypesOfExpression TypeOfExpression { get; }
    }
}
