/*
 * Three states for a border line: known, unknown, or none.
 */
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Forms.Design {
    public enum BorderLineState { Known, Unknown, No }
}
