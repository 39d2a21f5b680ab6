using System;
using System.Runtime.InteropServices;
using System.Text;

namespace com.fenrotia.utility
{
    /// <summary>
    /// Converts the NUL-terminated UTF-8 buffers handed out by the native parser.
    /// </summary>
    public static class CustomUTF8Marshal
    {
        public static string byteBufferToString(IntPtr buffer)
        {
            int length = 0;
            while (Marshal.ReadByte(buffer, length) != 0)
            {
                length++;
            }
            byte[] bytes = new byte[length];
            Marshal.Copy(buffer, bytes, 0, length);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
