/*
 * Default-button choice; values step by 0x100, above the MessageBoxButtons bits.
 */
namespace CYMENEX.Dialogs.Core.Services
{
    internal enum DefButton
    {
        DEFBUTTON1 = 0x000,

        DEFBUTTON2 = 0x100,

        DEFBUTTON3 = 0x200,

        DEFBUTTON4 = 0x300,
    }
}
