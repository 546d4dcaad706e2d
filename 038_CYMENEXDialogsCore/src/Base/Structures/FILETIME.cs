/*
 * Splits one 64-bit file time into two 32-bit halves, combined as ((ulong)high << 32) | low.
 */
namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct FILETIME
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }
}
