/*
 * A shell string result; uType says which overlapping member of ut is valid.
 */
namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct STRRET
    {
        public Enums.STRRET_TYPE uType;
        public DUMMYUNIONNAME ut;
    }
}
