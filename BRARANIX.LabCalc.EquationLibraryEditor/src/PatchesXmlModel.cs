/*
 * Read-only name and path pair with localized captions; Path holds the value passed as the
 * constructor's connection argument.
 */
using System.ComponentModel.DataAnnotations;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class PatchesXmlModel
    {
        public PatchesXmlModel(string  name, string connection)
        {
            Name = name;
            Path = connection;
        }

        [Display(Name = "CaptionName", ResourceType = typeof(Strings))]
        public string Name { get; }

        [Display(Name = "CaptionPath", ResourceType = typeof(Strings))]
        public string Path { get; }
    }
}
