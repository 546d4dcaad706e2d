/*
 * Three update kinds for a tree node: none, replace, remove.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public enum TreeNodeUpdateType {
        None,
        Replace,
        Remove
    }
}
