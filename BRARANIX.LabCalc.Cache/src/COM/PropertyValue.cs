using System;
using System.Runtime.InteropServices;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    /// <summary>
    /// A property value made by the cache; it converts units with the unit provider of its
    /// context's instance and reaches the clients as a PropertyValueCOMobject.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class PropertyValue : PropertyValueCOMobject
    {
        internal SsidContext _context;

        public PropertyValue()
        {
        }

        internal PropertyValue(SsidContext context, string name, object value)
        {
            _context = context;
            Name = name;
            SetValue(value, string.Empty, false);
        }

        protected override IUnitProvider UnitProvider
        {
            get { return _context == null ? base.UnitProvider : _context._core.UnitProvider; }
        }
    }
}
