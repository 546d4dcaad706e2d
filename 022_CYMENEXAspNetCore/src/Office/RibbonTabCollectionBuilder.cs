/*
 * Fluent, subclass-typed editor over a live list of ribbon tabs. Add and Insert create tab info,
 * put it in the list and wrap it in a new info builder from the subclass factory. Lookups ignore
 * case. Each Get call returns a fresh builder over the same tab info, so edits through any of them
 * land on that tab.
 */
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.Utils;
using System.Collections.ObjectModel;
using System.Linq;

namespace CYMENEX.AspNetCore.Office {

    public abstract class RibbonTabCollectionBuilder<TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder>
        where TTabCollectionBuilder : RibbonTabCollectionBuilder<TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> {

        protected Collection<RibbonTabInfo> Collection { get; }

        protected internal RibbonTabCollectionBuilder(Collection<RibbonTabInfo> collection) {
            Collection = collection;
        }

        protected abstract TTabInfoBuilder CreateRibbonTabInfoBuilder(RibbonTabInfo info);

        /// <summary>
        /// Add() becomes Add("tab"), which becomes Add("tab", "tab"), so both title and name are
        /// "tab".
        /// </summary>
        public TTabInfoBuilder Add() {
            return Add("tab");
        }
        /// <summary>
        /// Index must be from 0 to Count; Collection.Insert throws ArgumentOutOfRangeException
        /// otherwise.
        /// </summary>
        public TTabInfoBuilder Insert(int index) {
            RibbonTabInfo info = new RibbonTabInfo("tab", new Collection<RibbonItemInfo>());
            Collection.Insert(index, info);
            return CreateRibbonTabInfoBuilder(info);
        }
        public TTabInfoBuilder Add(string title) {
            return Add(title, title);
        }
        public TTabInfoBuilder Add(string title, string name) {
            RibbonTabInfo info = new RibbonTabInfo(title, name, new Collection<RibbonItemInfo>());
            Collection.Add(info);
            return CreateRibbonTabInfoBuilder(info);
        }
        /// <summary>
        /// Unlike Insert and GetAt, an out-of-range index is ignored here.
        /// </summary>
        public TTabCollectionBuilder RemoveAt(int index) {
            if(index >= 0 && index < Collection.Count)
                Collection.RemoveAt(index);
            return (TTabCollectionBuilder)this;
        }
        public TTabCollectionBuilder RemoveByTitle(string title) {
            RibbonTabInfo info = GetTabInfoByTitle(title);
            if(info != null)
                Collection.Remove(info);
            return (TTabCollectionBuilder)this;
        }
        public TTabCollectionBuilder RemoveByName(string name) {
            RibbonTabInfo info = GetTabInfoByName(name);
            if(info != null)
                Collection.Remove(info);
            return (TTabCollectionBuilder)this;
        }

        /// <summary>
        /// The Collection indexer throws ArgumentOutOfRangeException for a bad index.
        /// </summary>
        public TTabInfoBuilder GetAt(int index) {
            return CreateRibbonTabInfoBuilder(Collection[index]);
        }
        /// <summary>
        /// Returns default, which is null for a reference builder type, when nothing matches; title
        /// must be non-null.
        /// </summary>
        public TTabInfoBuilder GetByTitle(string title) {
            RibbonTabInfo info = GetTabInfoByTitle(title);
            return info == null ? default(TTabInfoBuilder) : CreateRibbonTabInfoBuilder(info);
        }
        public TTabInfoBuilder GetByName(string name) {
            Guard.ArgumentNotNull(name, nameof(name));
            RibbonTabInfo info = GetTabInfoByName(name);
            return info == null ? default(TTabInfoBuilder) : CreateRibbonTabInfoBuilder(info);
        }
        /// <summary>
        /// Title is tried first, then name. With tabs (Title "File", Name "file") and (Title null,
        /// Name "Home"), "home" matches no title, the null title compares safely through ?., and
        /// the name pass returns the second tab.
        /// </summary>
        RibbonTabInfo GetTabInfoByTitle(string title) {
            var result = Collection.FirstOrDefault(t => t.Title?.ToLower() == title.ToLower());
            return result ?? GetTabInfoByName(title);
        }
        /// <summary>
        /// Each tab name scanned before a match must be non-null, since ToLower is called on it.
        /// </summary>
        RibbonTabInfo GetTabInfoByName(string name) {
            return Collection.FirstOrDefault(t => t.Name.ToLower() == name.ToLower());
        }
        public TTabCollectionBuilder Clear() {
            Collection.Clear();
            return (TTabCollectionBuilder)this;
        }
        protected TTabInfoBuilder AddByInfo(RibbonTabInfo info) {
            Collection.Add(info);
            return CreateRibbonTabInfoBuilder(info);
        }
        protected TTabInfoBuilder InsertByInfo(int index, RibbonTabInfo info) {
            Collection.Insert(index, info);
            return CreateRibbonTabInfoBuilder(info);
        }
    }
}
