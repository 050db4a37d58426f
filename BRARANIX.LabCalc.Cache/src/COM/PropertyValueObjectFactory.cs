/*
 * COM class factory that creates a new, non-aggregatable PropertyValue and returns it through the
 * IPropertyValue interface.
 */
using BRARANIX.LabCalc.Environment.Logging;
using System;
using System.Runtime.InteropServices;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{


    public class PropertyValueObjectFactory : IClassFactory
    {
        /// <summary>
        /// Create the -not aggregatable- property object and return its interface
        /// </summary>
        /// <param name="pUnkOuter"></param>
        /// <param name="riid"></param>
        /// <param name="ppvObject"></param>
        /// <returns></returns>
        public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            // A non-zero outer unknown means the caller asks for aggregation, which is refused by
            // throwing; the runtime turns the exception into the failing HRESULT.
            if (pUnkOuter != IntPtr.Zero)
                Marshal.ThrowExceptionForHR(unchecked((int)0x80040110)); // CLASS_E_NOAGGREGATION

            if (riid == new Guid("4A794A32-4A2E-4FE2-A73B-80EB3FC18819") ||   // IPropertyValue
                riid == new Guid("00020400-0000-0000-C000-000000000046") ||   // IDispatch
                riid == new Guid("00000000-0000-0000-C000-000000000046"))     // IUnknown
            {
                // The same IPropertyValue pointer is returned whichever of the three accepted IIDs
                // was requested.
                ppvObject = Marshal.GetComInterfaceForObject(new PropertyValue(), typeof(IPropertyValue));
            }
            else
                Marshal.ThrowExceptionForHR(unchecked((int)0x80004002)); // E_NOINTERFACE
            return 0;
        }

        /// <summary>
        /// Does not track server locks and reports success.
        /// </summary>
        public int LockServer(bool fLock)
        {
            return 0;
        }
    }
}
