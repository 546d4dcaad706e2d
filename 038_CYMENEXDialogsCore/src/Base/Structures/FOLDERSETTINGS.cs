/*
 * Pairs a folder view mode with folder flags to describe a view's layout.
 */
namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct FOLDERSETTINGS
    {
        public Enums.FOLDERVIEWMODE viewMode;
        public Enums.FOLDERFLAGS fFlags;
    }
}
