/*
 * Commands for a wait form, such as showing or enabling its cancel button.
 */
namespace CYMENEX.DataAccess.UI.Native {
    public enum WaitFormCommand {
        SetWaitFormObject,
        EnableDescription,
        ShowCancelButton,
        SetPosition,
        EnableCancelButton,
    }
}
