/*
 * Defines error flags as distinct single bits, from 1 up to 1024, so several combine with OR and
 * are tested with AND; for example, HeadersError together with CrcError is 2 | 1024 = 1026.
 */
namespace P7ZipSharp
{
    public class PropIDErrorFlags
    {
        public const uint kpv_ErrorFlags_IsNotArc = 1 << 0;
        public const uint kpv_ErrorFlags_HeadersError = 1 << 1;
        public const uint kpv_ErrorFlags_EncryptedHeadersError = 1 << 2;
        public const uint kpv_ErrorFlags_UnavailableStart = 1 << 3;
        public const uint kpv_ErrorFlags_UnconfirmedStart = 1 << 4;
        public const uint kpv_ErrorFlags_UnexpectedEnd = 1 << 5;
        public const uint kpv_ErrorFlags_DataAfterEnd = 1 << 6;
        public const uint kpv_ErrorFlags_UnsupportedMethod = 1 << 7;
        public const uint kpv_ErrorFlags_UnsupportedFeature = 1 << 8;
        public const uint kpv_ErrorFlags_DataError = 1 << 9;
        public const uint kpv_ErrorFlags_CrcError = 1 << 10;
    }
}
