/*
 * A generic predicate deciding whether one item of type TItem matches a filter.
 */
namespace CYMENEX.Dialogs.Core.Behaviors.Old
{
    internal interface IFilter<TItem>
    {
        bool Match(TItem item);
    }
}
