namespace CYMENEX.Dialogs.Core.Base.Helpers.Old
{
    //
    // Summary:
    //     Specifies the display and association options for a message box.
    internal enum MessageBoxOptions
    {
        //
        // Summary:
        //     No options are set.
        NONE = 0x00000000,
        //
        // Summary:
        //     The message will be displayed on the active desktop.
        DEFAULT_DESKTOP_ONLY = 0x00020000,
        //
        // Summary:
        //     Text is right-aligned.
        RIGHT = 0x00080000,
        //
        // Summary:
        //     Displays message and caption text using right-to-left reading order on Hebrew
        //     and Arabic systems.
        RTLREADING = 0x00100000,
        //
        // Summary:
        //     The message box becomes the foreground window.
        SETFOREGROUND = 0x00010000,
        //
        // Summary:
        //     The message box is created with the WS_EX_TOPMOST window style.
        TOPMOST = 0x00040000,
        //
        // Summary:
        //     The caller is a service notifying the user of an event. The function displays
        //     a message box on the current active desktop, even if there is no user logged
        //     on to the computer.
        SERVICE_NOTIFICATION = 0x00200000
    }
}
