/*
 * Declares the two native entry points, one that parses input and one that frees the returned
 * buffer, which every platform-specific binding implements.
 */
using System;

namespace com.fenrotia.licgen.parser.Internal
{
    interface NativeLibraryInterface
    {
        int native_fenrotia_licgen_parse(IntPtr licgen_context, string input, ref IntPtr ptrInfoRef);
        void native_fenrotia_licgen_free(IntPtr buffer);
    }
}
