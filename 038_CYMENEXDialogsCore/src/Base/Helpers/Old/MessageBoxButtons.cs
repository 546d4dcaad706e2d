namespace CYMENEX.Dialogs.Core.Base.Helpers.Old
{
    //
    // Summary:
    //     Specifies the buttons that are displayed on a message box.
    internal enum MessageBoxButtons
    {
        //
        // Summary:
        //     The message box displays ABORTRETRYIGNORE.
        ABORTRETRYIGNORE = 0x00000002,
        //
        // Summary:
        //     The message box displays CANCELTRYCONTINUE.
        CANCELTRYCONTINUE = 0x00000006,
        //
        // Summary:
        //     The message box displays a Help button.
        HELP = 0x00004000,
        //
        // Summary:
        //     The message box displays OK.
        OK = 0x00000000,
        //
        // Summary:
        //     The message box displays OK and Cancel.
        OKCANCEL = 0x00000001,
        //
        // Summary:
        //     The message box displays RETRYCANCEL.
        RETRYCANCEL = 0x00000005,
        //
        // Summary:
        //     The message box displays YESNO.
        YESNO = 0x00000004,
        //
        // Summary:
        //     The message box displays YESNOCANCEL.
        YESNOCANCEL = 0x00000003
    }
}
