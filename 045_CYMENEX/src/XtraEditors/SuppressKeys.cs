
/*
 * Modifier keys to suppress: default, none, Control or Alt.
 */
namespace CYMENEX.XtraEditors {
    public enum SuppressKeys { Default, None, Control, Alt }
}
