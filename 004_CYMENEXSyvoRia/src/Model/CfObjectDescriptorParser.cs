/*
 * Extracts a UTF-16 string from a byte buffer. A 32-bit total length is read at offset 0, and a
 * 32-bit start offset for the text is read at byte 48.
 */
namespace CYMENEX.SyvoRia.Model
{
    using System;
    using System.Text;

    public static class CfObjectDescriptorParser {
        const int srcOfCopyStart = 48;
        public static string ParseSrcOfCopy(byte[] bytes)
        {
            if (bytes.Length == 0)
                return string.Empty;

            // A non-empty buffer too short to hold the value at byte 48 gives null, while an empty
            // buffer gives an empty string.
            if (bytes.Length < srcOfCopyStart + 4)
                return null;

            int length = BitConverter.ToInt32(bytes, 0);
            int nameLength = BitConverter.ToInt32(bytes, srcOfCopyStart);
            if (length == int.MinValue || nameLength == int.MinValue)
                return null;

            if (nameLength < 0 || nameLength > bytes.Length)
                return null;

            // The count is computed as a long so the subtraction cannot overflow, and it is
            // clamped at zero. For example, a length of 100 and a start of 60 give 38 bytes, which
            // is 19 characters.
            long count = Math.Max(0L, (long)length - nameLength - 2);
            if (count > bytes.Length - nameLength)
                return null;

            int byteCountToString = (int)count;
            byte[] arr = new byte[byteCountToString];
            Array.Copy(bytes, nameLength, arr, 0, byteCountToString);
            var strBuilder = Encoding.Unicode;
            string result = strBuilder.GetString(arr, 0, arr.Length);

            return result;
        }
    }
}
