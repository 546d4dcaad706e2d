/*
 * Carries the texts for an open-file warning dialog. Each explicit interface property (Title,
 * Header, Location, Message) returns the caller's value when set and otherwise a localized
 * default, so unset fields never reach the dialog as null.
 */
using System.ComponentModel;
using CYMENEX.Data.Utils;
using static CYMENEX.Data.Utils.SafeProcess;

namespace CYMENEX.XtraEditors.UI {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class WarningArgs : IConfirmationInfo {
        public string Title { get; set; }
        public string FileName { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Header { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Location { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Message { get; set; }
        /// <summary>
        /// Only null triggers the default; an empty string set by the caller is passed through
        /// unchanged.
        /// </summary>
        string IConfirmationInfo.Title => Title ?? ProcessStartConfirmationLocalizer.GetString(ProcessStartConfirmationStringId.WarningOpenFileTitle);
        string IConfirmationInfo.Header => Header ?? ProcessStartConfirmationLocalizer.GetString(ProcessStartConfirmationStringId.WarningMessageText);
        string IConfirmationInfo.Location => Location ?? ProcessStartConfirmationLocalizer.GetString(ProcessStartConfirmationStringId.WarningLocation);
        string IConfirmationInfo.Message => Message ?? ProcessStartConfirmationLocalizer.GetString(ProcessStartConfirmationStringId.WarningMessageWarning);
    }
}
