/*
 * Shows the dialog services' message boxes through XtraMessageBox, owned by the control found from
 * the presenter's owner window handle. Buttons, icon and result pass between the service enums and
 * the Windows Forms enums by plain numeric casts.
 */
using System.Windows.Forms;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.XtraEditors.Base.Services
{
    class MessageBoxService : IMessageBoxService
    {
        /// <summary>
        /// Control.FromHandle returns null when the handle belongs to no control in this process.
        /// </summary>
        public MessageBoxResult ShowMessageBox(IWindowPresenterProvider windowPresenterProvider, string text, string caption, CYMENEX.Dialogs.Core.Services.MessageBoxButtons buttons, CYMENEX.Dialogs.Core.Services.MessageBoxIcon icon) =>
            ConvertFormMessageBoxResultToServiceResult(XtraMessageBox.Show(Control.FromHandle(windowPresenterProvider.GetOwnerHwnd(false)), text, caption, ConvertServiceButtonsToFormsButtons(buttons), ConvertServiceIconToFormsIcon(icon)));

        /// <summary>
        /// These casts keep the numeric value, so each service member maps to the Forms member with
        /// the same number.
        /// </summary>
        static System.Windows.Forms.MessageBoxButtons ConvertServiceButtonsToFormsButtons(CYMENEX.Dialogs.Core.Services.MessageBoxButtons buttons) =>
            (System.Windows.Forms.MessageBoxButtons)buttons;
        static System.Windows.Forms.MessageBoxIcon ConvertServiceIconToFormsIcon(CYMENEX.Dialogs.Core.Services.MessageBoxIcon icon) =>
            (System.Windows.Forms.MessageBoxIcon)icon;
        static MessageBoxResult ConvertFormMessageBoxResultToServiceResult(DialogResult result) =>
            (MessageBoxResult)result;
    }
}
