
namespace CYMENEX.XtraEditors {
    /// <summary>
    /// Ways a popup can be closed: normal, cancel, immediate, button click or close-up key.
    /// </summary>
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }
}
