// Stand-in declaration of Windows' COM interface ICatRegister (comcat.h), which PTouchPrint's COM registration calls.
// Its methods keep their vtable order: RegisterClassImplCategories and UnRegisterClassImplCategories are the third and fourth.
using System;
using System.Runtime.InteropServices;

namespace Invelos.DVDProfilerPlugin.CategoryRegistrar
{
    [ComImport]
    [Guid("0002E012-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICatRegister
    {
        void RegisterCategories(uint cCategories, IntPtr rgCategoryInfo);

        void UnRegisterCategories(uint cCategories, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgcatid);

        void RegisterClassImplCategories(ref Guid rclsid, uint cCategories, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgcatid);

        void UnRegisterClassImplCategories(ref Guid rclsid, uint cCategories, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgcatid);
    }
}
