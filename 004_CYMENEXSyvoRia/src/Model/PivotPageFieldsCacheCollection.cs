/*
 * Keeps an ordered list of relative column/row caches, appended by Add and read by zero-based
 * position in GetCache; IsEmpty is true exactly when Count is zero.
 */
namespace CYMENEX.SyvoRia.Model {
    using System.Collections.Generic;
    public class PivotPageFieldsCacheCollection {
        readonly IList<ITableRelativeColumnRowCache> innerCollection = new List<ITableRelativeColumnRowCache>();
        public int Count { get { return innerCollection.Count; } }
        public bool IsEmpty { get { return Count == 0; } }
        public ITableRelativeColumnRowCache GetCache(int index) {
            return innerCollection[index];
        }
        public void Add(ITableRelativeColumnRowCache cache) {
            innerCollection.Add(cache);
        }
    }
}
