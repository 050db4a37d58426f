using System;
using System.ComponentModel;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// The category a property grid groups a property under: the Strings text under the given key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute(string resourceKey)
            : base(resourceKey)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return Strings.ResourceManager.GetString(value, Strings.Culture);
        }
    }
}
