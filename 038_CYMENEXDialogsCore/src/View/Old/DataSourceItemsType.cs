/*
 * Chooses what a data source supplies: only folders, or all items.
 */
namespace CYMENEX.Dialogs.Core.View.Old
{
    internal enum DataSourceItemsType
    {
        Folders, All,
    }
}
