/*
 * Defines the selection modes elements can use, from none to extended.
 */
namespace CYMENEX.XtraTreeMap {
    public enum ElementSelectionMode {
        None,
        Single,
        Multiple,
        Extended,
    }
}
