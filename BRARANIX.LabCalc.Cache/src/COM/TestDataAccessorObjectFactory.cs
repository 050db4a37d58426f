/*
 * A COM class factory that creates a new TestDataAccessor per request, refusing aggregation and
 * any interface but ITestDataAccessor, IDispatch or IUnknown.
 */
namespace BRARANIX.LabCalc.TestData.Cache.COM
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  public class TestDataAccessorObjectFactory : IClassFactory
  {
    #region IClassFactory Members

    public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
    {
      ppvObject = IntPtr.Zero;
      // Aggregation is unsupported, so a non-null outer object is rejected with
      // CLASS_E_NOAGGREGATION, raised as an exception rather than returned.
      if (pUnkOuter != IntPtr.Zero)
      {
        Marshal.ThrowExceptionForHR(unchecked((Int32)0x80040110)/*CLASS_E_NOAGGREGATION*/);
      }

      if (riid == new Guid("7661AAE4-A394-4131-8A2A-C2A33C827F21")/*ITestDataAccessor*/
          || riid == new Guid("00020400-0000-0000-C000-000000000046")/*IDispatch*/
          || riid == new Guid("00000000-0000-0000-C000-000000000046")/*IUnknown*/)
      {
        // All three accepted IIDs receive the ITestDataAccessor pointer.
        ppvObject = Marshal.GetComInterfaceForObject(new BRARANIX.LabCalc.TestData.Cache.COM.TestDataAccessor(), typeof(ITestDataAccessor));
      }
      else
      {
        Marshal.ThrowExceptionForHR(unchecked((Int32)0x80004002)/*E_NOINTERFACE*/);
      }
      return 0;
    }

    public int LockServer(bool fLock)
    {
      // Lock requests are ignored and reported as success.
      return 0;
    }

    #endregion
  }

}
