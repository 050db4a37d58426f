/*
 * Holds one row of a layer list with a type, file name and path, all settable, whose column
 * captions are read by key from the localised Strings resources.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;

    using BRARANIX.LabCalc.Environment.Localizaton;

    public class LayerModel
    {
        [System.ComponentModel.DataAnnotations.Display(Name = @"Type", ResourceType = typeof(BRARANIX.LabCalc.Environment.Localizaton.Strings))]
        public string Type { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = @"FileName", ResourceType = typeof(BRARANIX.LabCalc.Environment.Localizaton.Strings))]
        public string FileName { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = @"Path", ResourceType = typeof(BRARANIX.LabCalc.Environment.Localizaton.Strings))]
        public string Path { get; set; }
    }
}
