
namespace CYMENEX.XtraEditors {
    /// <summary>
    /// Popup filter matching: default, contains or starts-with.
    /// </summary>
    public enum PopupFilterMode { Default, Contains, StartsWith }
}
