/*
 * Target of a shortcut file: its path and whether it is a folder.
 */
namespace CYMENEX.Dialogs.Core.SystemLayer
{
    public interface ILnkInfo
    {
        string TargetPath { get; }

        bool TargetIsFolder { get; }
    }
}
