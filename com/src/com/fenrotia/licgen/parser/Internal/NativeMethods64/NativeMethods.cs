/*
 * Binds the same two exports in the 64-bit library; on x64 there is one calling convention, so the
 * Cdecl setting has no effect there.
 */
using System;
using System.Runtime.InteropServices;

namespace com.fenrotia.licgen.parser.Internal.NativeMethods64
{
    /// <summary>
    /// Windows 64-bit entry points of the native parser (fenrotia_licgen64.dll).
    /// </summary>
    static class NativeMethods
    {
        [DllImport("fenrotia_licgen64", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int fenrotia_licgen_parse(IntPtr licgen_context, string input, ref IntPtr ptrInfoRef);

        [DllImport("fenrotia_licgen64", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void fenrotia_licgen_free(IntPtr buffer);
    }
}
