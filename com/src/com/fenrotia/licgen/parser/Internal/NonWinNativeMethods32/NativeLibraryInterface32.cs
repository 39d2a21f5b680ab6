/*
 * Passes both interface calls straight to the NonWinNativeMethods bindings in this namespace.
 * LicgenContext.getInstance picks this class when IsNonWindows is true and IntPtr.Size is 4.
 */
using System;

namespace com.fenrotia.licgen.parser.Internal.NonWinNativeMethods32
{
    class NativeLibraryInterface32 : NativeLibraryInterface
    {
        public int native_fenrotia_licgen_parse(IntPtr licgen_context, string input, ref IntPtr ptrInfoRef) => NonWinNativeMethods.fenrotia_licgen_parse(licgen_context, input, ref ptrInfoRef);
        public void native_fenrotia_licgen_free(IntPtr buffer) => NonWinNativeMethods.fenrotia_licgen_free(buffer);
    }
}
