using System;
using com.fenrotia.licgen.parser.Internal;
using com.fenrotia.utility;

namespace com.fenrotia.licgen.parser
{
    /// <summary>
    /// Chooses a native binding by operating system and pointer size, then calls the native parser.
    /// </summary>
    public class LicgenContext
    {
        /// <summary>
        /// Value 128 is tested alongside Unix and MacOSX when choosing the non-Windows binding.
        /// </summary>
        public static bool IsNonWindows =>
            Environment.OSVersion.Platform == PlatformID.Unix ||
            Environment.OSVersion.Platform == PlatformID.MacOSX ||
            Environment.OSVersion.Platform == (PlatformID)128;
        
        /// <summary>
        /// A new binding object is created on every call; IntPtr.Size of 4 selects the 32-bit
        /// binding.
        /// </summary>
        internal static NativeLibraryInterface getInstance()
        {
            return IsNonWindows
                ? (IntPtr.Size != 4
                    ? new Internal.NonWinNativeMethods64.NativeLibraryInterface64() as NativeLibraryInterface
                    : new Internal.NonWinNativeMethods32.NativeLibraryInterface32() as NativeLibraryInterface)
                : (IntPtr.Size != 4
                    ? new Internal.NativeMethods64.NativeLibraryInterface64() as NativeLibraryInterface
                    : new Internal.NativeMethods32.NativeLibraryInterface32() as NativeLibraryInterface);
        }

        /**
         * Parses and runs license lock algorithms against the cryptic string and returns the dot-format input.
         *
         * input: The input cryptic string with "|" separator after every 4 characters with
         *        a semi-colon for seperating multiple strings
         * return The dot-formatted output string
         * exception LicgenException
         *
         */
        public string parse(string input)
        {
            IntPtr ptrInfoRef = IntPtr.Zero;
            // A null context pointer is passed. On success the native side sets ptrInfoRef to a
            // buffer that the caller must free.
            int apiStatus = getInstance().native_fenrotia_licgen_parse(IntPtr.Zero, input, ref ptrInfoRef);
            if (apiStatus != (int) LicensingConstants.StatusCodes.FENROTIA_LICGEN_SUCCESS)
            {
                // No buffer is read or freed on this path.
                throw new LicgenException(apiStatus, "fenrotia_licgen_parse failed");
            }
            string output = CustomUTF8Marshal.byteBufferToString(ptrInfoRef);
            // Freed only after the string has been copied out; if the conversion throws, the
            // buffer is never freed.
            getInstance().native_fenrotia_licgen_free(ptrInfoRef);
            return output;
        }
    }
}
