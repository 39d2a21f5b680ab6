using System;
using System.Runtime.InteropServices;

namespace com.fenrotia.licgen.parser.Internal.NonWinNativeMethods32
{
    /// <summary>
    /// Non-Windows entry points of the native parser (libfenrotia_licgen.so, built for the host's pointer size).
    /// </summary>
    static class NonWinNativeMethods
    {
        [DllImport("fenrotia_licgen", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int fenrotia_licgen_parse(IntPtr licgen_context, string input, ref IntPtr ptrInfoRef);

        [DllImport("fenrotia_licgen", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void fenrotia_licgen_free(IntPtr buffer);
    }
}
