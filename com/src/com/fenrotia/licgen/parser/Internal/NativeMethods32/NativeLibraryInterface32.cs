/*
 * Passes both interface calls straight to the NativeMethods bindings in this namespace.
 * LicgenContext.getInstance picks this class on Windows when IntPtr.Size is 4.
 */
using System;

namespace com.fenrotia.licgen.parser.Internal.NativeMethods32
{
    class NativeLibraryInterface32 : NativeLibraryInterface
    {
        public int native_fenrotia_licgen_parse(IntPtr licgen_context, string input, ref IntPtr ptrInfoRef) => NativeMethods.fenrotia_licgen_parse(licgen_context, input, ref ptrInfoRef);
        public void native_fenrotia_licgen_free(IntPtr buffer) => NativeMethods.fenrotia_licgen_free(buffer);
    }
}
