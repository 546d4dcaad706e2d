/*
 * Result of checking typed text: valid folder path, missing folder, bad path or name characters,
 * or some other item.
 */
namespace CYMENEX.Dialogs.Core.View
{
    public enum InfoType
    {
        #pragma warning disable SA1300 // Element must begin with upper-case letter
        ValidFolderPath,
        FolderPathNotExists,

        InvalidFolderPathChars,

        InvalidItemNameChars,

        SomeItem,
    }
}
