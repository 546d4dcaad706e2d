/*
 * Chooses what a data source supplies: Items, Folders or All.
 */
namespace CYMENEX.Dialogs.Core.ViewModel
{
    public enum DataSourceItemsType
    {
        Items, Folders, All
    }
}
