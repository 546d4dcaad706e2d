/*
 * Names the two selection modes a calendar can use: single or multiple.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.XtraEditors.Repository
{
    public enum CalendarSelectionMode
    {
        Single,
        Multiple
    }
}
