/*
 * Add returns the existing index of an item already in the list, found by a linear Contains
 * search, instead of adding it twice.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils {
    public abstract class SimpleUniqueItemCollection<T> : CYMENEX.Office.SimpleCollection<T> where T : class {
        public override int Add(T item) {
            Guard.ArgumentNotNull(item, "Item");

            if (InnerList.Contains(item))
                return IndexOf(item);
            else
                return base.Add(item);
        }
    }
}
