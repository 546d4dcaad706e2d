/*
 * Kinds of change to the extensions collection; clearing is split into a before step and an after
 * step.
 */
namespace CYMENEX.XtraDialogs
{
    public enum FileExplorerExtensionsCollectionChangedAction
    {
        Add,
        Remove,
        BeforeClear,
        AfterClear
    }
}
