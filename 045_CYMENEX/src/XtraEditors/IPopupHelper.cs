/*
 * A popup helper that hides popup forms or closes, plus a controller that holds that helper.
 */
using CYMENEX.XtraEditors.Popup;

namespace CYMENEX.XtraEditors
{
    public interface IPopupHelper {
        void HidePopupForm(PopupBaseForm popupForm);
        bool Close();
    }
    public interface IPopupHelperController {
        IPopupHelper PopupHelper { get; set; }
    }
}
