/*
 * Time units that a range control's time span grid can align to.
 */
namespace CYMENEX.XtraEditors {
    public enum RangeControlTimeSpanGridAlignment {
        Millisecond,
        Second,
        Minute,
        Hour,
        Day
    }
}
