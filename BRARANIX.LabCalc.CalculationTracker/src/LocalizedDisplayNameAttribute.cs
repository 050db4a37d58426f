using System;
using System.ComponentModel;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// The name a property grid shows for a property: the Strings text under the given key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute(string resourceKey)
            : base(resourceKey)
        {
        }

        public override string DisplayName
        {
            get { return Strings.ResourceManager.GetString(DisplayNameValue, Strings.Culture); }
        }
    }
}
