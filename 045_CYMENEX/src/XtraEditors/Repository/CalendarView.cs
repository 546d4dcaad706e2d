/*
 * Names the calendar drawing styles; the explicit values 0 through 5 keep each member's stored
 * number fixed even if the members are reordered.
 */
using System.Drawing.Drawing2D;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Calendar;
namespace CYMENEX.XtraEditors.Repository
{
    public enum CalendarView
    {
        Default = 0,
        Vista = 1,
        Classic = 2,
        TouchUI = 3,
        ClassicNew = 4,
        Fluent = 5
    }
}
