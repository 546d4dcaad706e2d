/*
 * Internal contract that supplies a non-generic IComparer for ordering items.
 */
using System.Collections;
namespace CYMENEX.XtraEditors.Repository
{
    interface IItemsComparerProvider
    {
        IComparer GetItemsComparer();
    }
}
