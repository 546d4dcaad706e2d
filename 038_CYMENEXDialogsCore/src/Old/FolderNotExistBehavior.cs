/*
 * What to do about a missing folder: throw an exception or keep running.
 */
namespace CYMENEX.Dialogs.Core.Old
{
    internal enum FolderNotExistBehavior
    {
        ThrowException,

        ContinueRunning,
    }
}
