/*
 * Message-box options and results as numeric enums, plus a service that shows a box for a window
 * and returns a result.
 */
namespace CYMENEX.Dialogs.Core.Services
{
    internal enum MessageBoxResult
    {
        /// <summary>
        /// Values run from 1 to 7, then jump to 10 and 11; 8 and 9 are not members.
        /// </summary>
        Ok = 1,

        Cancel,

        Abort,

        Retry,

        Ignore,

        Yes,

        No,

        #pragma warning disable SA1300 // Element must begin with upper-case letter
        TryAgain = 10,

        Continue = 11,
    }

    internal enum MessageBoxIcon
    {
        /// <summary>
        /// Icons form a value field, not separate bits: Hand, Stop and Error share 0x10, and
        /// Exclamation (0x30) equals Hand | Question, so OR-ing two icons can give a third.
        /// </summary>
        Hand = 0x00000010,
        Stop = 0x00000010,
        Error = 0x00000010,
        Question = 0x00000020,
        Exclamation = 0x00000030,
        Warning = 0x00000030,
        Asterisk = 0x00000040,
        Information = 0x00000040,
    }

    internal enum MessageBoxOptions
    {
        /// <summary>
        /// Option flags lie at 0x10000 and above, clear of the icon, button and modality values.
        /// </summary>
        NONE = 0,
        DEFAULT_DESKTOP_ONLY = 0x00020000,
        RIGHT = 0x00080000,
        RTLREADING = 0x00100000,
        SETFOREGROUND = 0x00010000,
        TOPMOST = 0x00040000,
        SERVICE_NOTIFICATION = 0x00200000,
        #pragma warning restore SA1300 // Element must begin with upper-case letter
    }

    internal enum MessageBoxButtons
    {
        /// <summary>
        /// Button sets use 0x0 to 0x6, with Help at 0x4000; YesNo | Question | DEFBUTTON2 is 0x124
        /// with no overlap.
        /// </summary>
        Ok = 0x00000000,

        OkCancel = 0x00000001,

        AbortRetryIgnore = 0x00000002,

        YesNoCancel = 0x00000003,

        YesNo = 0x00000004,

        RetryCancel = 0x00000005,

        CancelTryContinue = 0x00000006,

        Help = 0x00004000,
    }

    internal enum Modality
    {
        /// <summary>
        /// Modality values are 0x0, 0x1000 and 0x2000.
        /// </summary>
        APPLMODAL = 0x00000000,
        SYSTEMMODAL = 0x00001000,
        TASKMODAL = 0x00002000,
    }

    internal interface IMessageBoxService
    {
        MessageBoxResult ShowMessageBox(IWindowPresenterProvider windowPresenterProvider, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
