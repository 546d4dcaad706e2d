namespace CYMENEX.Dialogs.Core.Base.Helpers.Old
{
    //
    // Summary:
    //     Specifies the modality of a message box.
    internal enum Modality
    {
        //
        // Summary:
        //     Application Modal. The user must respond to the message box before continuing
        //     work in the window identified by the hWnd parameter. However, the user can move
        //     to the windows of other applications and work in those windows.Depending on
        //     the hierarchy of windows in the application, the user may be able to move to
        //     other windows within the application. All child windows of the parent of the
        //     message box are automatically disabled, but pop-up windows are not. This is
        //     the default value.
        APPLMODAL = 0x00000000,
        //
        // Summary:
        //     System Modal. All applications are suspended until the user responds to the
        //     message box. Unless the application specifies MB_SERVICE_NOTIFICATION, the message
        //     box does not become modal until after it is created.
        SYSTEMMODAL = 0x00001000,
        //
        // Summary:
        //     Task Modal. This flag is similar to MB_APPLMODAL, but no child windows are disabled.
        //     This flag is intended to be used when the calling application or library does
        //     not have a window handle available but still needs to prevent input to other
        //     windows in the current application without suspending other applications.
        TASKMODAL = 0x00002000
    }
}
