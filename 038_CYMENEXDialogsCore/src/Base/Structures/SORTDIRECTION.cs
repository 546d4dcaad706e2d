/*
 * Sort order values, signed so that descending is the negative of ascending.
 */
namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal enum SORTDIRECTION
    {
        SORT_DESCENDING = -1,
        SORT_ASCENDING = 1
    }
}
