/*
 * Identifies a range track bar thumb: minimum or maximum.
 */
namespace CYMENEX.XtraEditors {
    public enum RangeTrackBarThumb { Min, Max }
}
