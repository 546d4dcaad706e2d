/*
 * Extra popup menu parameters: rcExclude is the area the menu must not cover.
 */
namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct TPMPARAMS
    {
        public uint cbSize;
        public RECT rcExclude;
    }
}
