/*
 * Horizontal alignment of radio items: near, justify, center or far.
 */
namespace CYMENEX.XtraEditors {
    public enum RadioItemHorzAlignment {
        Near,
        Justify,
        Center,
        Far
    }
}
