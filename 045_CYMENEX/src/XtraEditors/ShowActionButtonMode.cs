
/*
 * When an action button shows: default, on hover or always.
 */
namespace CYMENEX.XtraEditors {
    public enum ShowActionButtonMode { Default, Hover, Always }
}
