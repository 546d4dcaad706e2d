namespace CYMENEX.Dialogs.Core.Base.Helpers.Old
{
    //
    // Summary:
    //     Specifies the icons that are displayed on a message box.
    internal enum MessageBoxIcon
    {
        //
        // Summary:
        //     The message box contains an exclamation-point icon.
        ICONEXCLAMATION = 0x00000030,
        //
        // Summary:
        //     The message box contains an exclamation-point icon.
        ICONWARNING = 0x00000030,
        //
        // Summary:
        //     The message box contains an information icon.
        ICONINFORMATION = 0x00000040,
        //
        // Summary:
        //     The message box contains an information icon.
        ICONASTERISK = 0x00000040,
        //
        // Summary:
        //     The message box contains a question-mark icon.
        ICONQUESTION = 0x00000020,
        //
        // Summary:
        //     The message box contains an error icon.
        ICONSTOP = 0x00000010,
        //
        // Summary:
        //     The message box contains an error icon.
        ICONERROR = 0x00000010,
        //
        // Summary:
        //     The message box contains an error icon.
        ICONHAND = 0x00000010
    }
}
