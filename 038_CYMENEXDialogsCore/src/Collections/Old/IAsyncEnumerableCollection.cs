/*
 * Lets callers test whether a collection has finished calculating.
 */
namespace CYMENEX.Dialogs.Core.Collections.Old

{
    internal interface IAsyncEnumerableCollection
    {
        bool Calculated { get; }
    }
}
