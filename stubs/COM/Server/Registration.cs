// Stand-in for COM registration and the COM interfaces of the cache server (compiled into 016,
// BRARANIX.LabCalc.Cache). There is no COM registry, type library API (oleaut32) or
// RegistrationServices/TypeLibConverter (Mono throws NotImplementedException) here, so -r and -u
// register nothing and succeed. IClassFactory is the COM interface that 016's class factories implement.
namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000001-0000-0000-C000-000000000046")]
    public interface IClassFactory
    {
        [PreserveSig]
        int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

        [PreserveSig]
        int LockServer(bool fLock);
    }

    internal static class COMHelper
    {
        /// <summary>Would record the exe as the LocalServer32 of the class: no registry here.</summary>
        public static void RegasmRegisterLocalServer(Type t)
        {
        }

        public static void RegasmUnregisterLocalServer(Type t)
        {
        }
    }

    internal static class NativeMethod
    {
        public interface ICreateTypeLib
        {
            void SaveAllChanges();
        }

        /// <summary>S_OK: there is no type library registry.</summary>
        public static int RegisterTypeLib(ITypeLib ptlib, string szFullPath, string szHelpDir)
        {
            return 0;
        }

        public static uint UnRegisterTypeLib(ref Guid libID, ushort wVerMajor, ushort wVerMinor, int lcid, System.Runtime.InteropServices.ComTypes.SYSKIND syskind)
        {
            return 0;
        }
    }

    internal class ConversionEventHandler : ITypeLibExporterNotifySink
    {
        public ConversionEventHandler(bool verbose)
        {
        }

        public void ReportEvent(ExporterEventKind eventKind, int eventCode, string eventMsg)
        {
        }

        public object ResolveRef(Assembly assembly)
        {
            return null;
        }
    }

    internal class RegistrationServices
    {
        public bool RegisterAssembly(Assembly assembly, AssemblyRegistrationFlags flags)
        {
            return true;
        }

        public bool UnregisterAssembly(Assembly assembly)
        {
            return true;
        }
    }

    internal class TypeLibConverter
    {
        public object ConvertAssemblyToTypeLib(Assembly assembly, string strTypeLibName, TypeLibExporterFlags flags, ITypeLibExporterNotifySink notifySink)
        {
            return new TypeLib();
        }

        /// <summary>An empty type library: nothing is written and nothing is asked of it.</summary>
        private class TypeLib : NativeMethod.ICreateTypeLib, ITypeLib
        {
            public void SaveAllChanges() { }
            public int GetTypeInfoCount() => 0;
            public void GetTypeInfo(int index, out ITypeInfo ppTI) => throw new NotSupportedException();
            public void GetTypeInfoType(int index, out System.Runtime.InteropServices.ComTypes.TYPEKIND pTKind) => throw new NotSupportedException();
            public void GetTypeInfoOfGuid(ref Guid guid, out ITypeInfo ppTInfo) => throw new NotSupportedException();
            public void GetLibAttr(out IntPtr ppTLibAttr) => throw new NotSupportedException();
            public void GetTypeComp(out ITypeComp ppTComp) => throw new NotSupportedException();
            public void GetDocumentation(int index, out string strName, out string strDocString, out int dwHelpContext, out string strHelpFile) => throw new NotSupportedException();
            public bool IsName(string szNameBuf, int lHashVal) => false;
            public void FindName(string szNameBuf, int lHashVal, ITypeInfo[] ppTInfo, int[] rgMemId, ref short pcFound) => pcFound = 0;
            public void ReleaseTLibAttr(IntPtr pTLibAttr) { }
        }
    }
}
