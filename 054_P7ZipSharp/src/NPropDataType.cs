/*
 * Defines data-type codes as masks combined by OR: kUtf8z is 64 | 16 = 80 and kUtf16z is 65 | 16 =
 * 81; kMask_Utf and kMask_Utf8 share 64.
 */
namespace P7ZipSharp
{
    public class NPropDataType
    {
        public const uint kMask_ZeroEnd = 16;
        public const uint kMask_Utf = 64;
        public const uint kMask_Utf8 = 64;
        public const uint kMask_Utf16 = 65;

        public const uint kNotDefined = (0);
        public const uint kRaw = (1);

        public const uint kUtf8z = (kMask_Utf8 | kMask_ZeroEnd);
        public const uint kUtf16z = (kMask_Utf16 | kMask_ZeroEnd);
    }
}
