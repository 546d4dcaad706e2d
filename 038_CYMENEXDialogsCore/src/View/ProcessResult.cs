/*
 * Three outcomes of processing: navigation, success, or a bad file name.
 */
namespace CYMENEX.Dialogs.Core.View
{
    public enum ProcessResult
    {
        Navigation,
        Success,
        BadFileName
    }
}
