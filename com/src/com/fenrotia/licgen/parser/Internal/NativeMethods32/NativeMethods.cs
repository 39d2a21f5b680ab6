/*
 * Binds the 32-bit native parser library's cdecl exports: parse returns an int and can write a
 * native buffer pointer back through ptrInfoRef, and free takes such a pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace com.fenrotia.licgen.parser.Internal.NativeMethods32
{
    /// <summary>
    /// Windows 32-bit entry points of the native parser (fenrotia_licgen32.dll).
    /// </summary>
    static class NativeMethods
    {
        /// <summary>
        /// With no CharSet given, input is marshalled as an ANSI string on Windows.
        /// </summary>
        [DllImport("fenrotia_licgen32", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int fenrotia_licgen_parse(IntPtr licgen_context, string input, ref IntPtr ptrInfoRef);

        [DllImport("fenrotia_licgen32", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void fenrotia_licgen_free(IntPtr buffer);
    }
}
