/*
 * Vertical alignment of radio items: top or justify.
 */
namespace CYMENEX.XtraEditors {
    public enum RadioItemVertAlignment {
        Top,
        Justify
    }
}
