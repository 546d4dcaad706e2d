/*
 * Bit flags that describe a thumbnail cache result, where a zero value means no flag is set.
 */
namespace CYMENEX.Dialogs.Core.Base.Enums
{
    internal enum WTS_CACHEFLAGS
    {
        WTS_DEFAULT = 0x00000000,
        WTS_LOWQUALITY = 0x00000001,
        WTS_CACHED = 0x00000002
    }
}
