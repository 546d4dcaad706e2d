namespace CYMENEX.Dialogs.Core.Base.Helpers.Old
{
    //
    // Summary:
    //     Specifies the button that is the default button on the message box.
    internal enum DefButton
    {
        //
        // Summary:
        //     The first button on the message box is the default button.
        DEFBUTTON1 = 0x00000000,
        //
        // Summary:
        //     The second button on the message box is the default button.
        DEFBUTTON2 = 0x00000100,
        //
        // Summary:
        //     The third button on the message box is the default button.
        DEFBUTTON3 = 0x00000200,
        //
        // Summary:
        //     The fourth button on the message box is the default button.
        DEFBUTTON4 = 0x00000300
    }
}
