/*
 * A single predicate that decides whether a shell object passes a filter.
 */
namespace CYMENEX.Dialogs.Core.Base.Helpers.Old
{
    internal interface IFilterInfo
    {
        bool Match(CYMENEX.Dialogs.Core.Items.Old.IShellObject item);
    }
}
