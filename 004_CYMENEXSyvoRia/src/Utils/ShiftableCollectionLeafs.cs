/*
 * A plain List of leaves, used as ShiftableCollection's leaf list.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils
{
    public class ShiftableCollectionLeafs<T> : List<ShiftableCollectionLeaf<T>> where T : IIndexedObject
    {
    }
}
