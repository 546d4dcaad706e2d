/*
 * Tab header button kinds: Next, Prev, Close and User.
 */
namespace CYMENEX.XtraTab.Buttons {
    public enum TabButtonType {
        Next,
        Prev,
        Close,
        User
    }
}
