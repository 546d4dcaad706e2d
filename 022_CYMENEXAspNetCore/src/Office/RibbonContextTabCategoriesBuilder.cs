/*
 * Fluent, subclass-typed editor over a live list of context tab categories. Add and AddByInfo
 * append to the list and return an info builder from the subclass factory. Clear and RemoveByName
 * return the builder itself, cast to the subclass type.
 */
using CYMENEX.AspNetCore.Office.Internal;
using System;
using System.Collections.ObjectModel;
using System.Linq;


namespace CYMENEX.AspNetCore.Office {

    public abstract class RibbonContextTabCategoriesBuilder<TContextTabCategoriesBuilder, TContextTabCategoryInfoBuilder, TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder>
        where TContextTabCategoriesBuilder : RibbonContextTabCategoriesBuilder<TContextTabCategoriesBuilder, TContextTabCategoryInfoBuilder, TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> {

        protected Collection<RibbonContextTabCategoryInfo> Collection { get; }

        protected internal RibbonContextTabCategoriesBuilder(Collection<RibbonContextTabCategoryInfo> collection) {
            Collection = collection;
        }

        protected abstract TContextTabCategoryInfoBuilder CreateRibbonContextTabCategoryInfoBuilder(RibbonContextTabCategoryInfo info);

        public TContextTabCategoryInfoBuilder Add(string name) {
            RibbonContextTabCategoryInfo info = new RibbonContextTabCategoryInfo(name, new Collection<RibbonTabInfo>());
            Collection.Add(info);
            return CreateRibbonContextTabCategoryInfoBuilder(info);
        }
        /// <summary>
        /// The cast succeeds only when the concrete subclass passes itself as
        /// TContextTabCategoriesBuilder.
        /// </summary>
        public TContextTabCategoriesBuilder Clear() {
            Collection.Clear();
            return (TContextTabCategoriesBuilder)this;
        }
        protected TContextTabCategoryInfoBuilder AddByInfo(RibbonContextTabCategoryInfo info) {
            Collection.Add(info);
            return CreateRibbonContextTabCategoryInfoBuilder(info);
        }

        /// <summary>
        /// Matching ignores case; only the first match is removed, and a missing name leaves the
        /// list unchanged. The name argument and each category name scanned must be non-null, since
        /// ToLower is called on both.
        /// </summary>
        public TContextTabCategoriesBuilder RemoveByName(string name) {
            RibbonContextTabCategoryInfo info = Collection.FirstOrDefault(c => c.Name.ToLower() == name.ToLower());
            if(info != null)
                Collection.Remove(info);
            return (TContextTabCategoriesBuilder)this;
        }

        RibbonContextTabCategoryInfo GetTabInfoByName(string name) {
            return GetItem(t => t.Name.ToLower() == name.ToLower());
        }
        /// <summary>
        /// Returns the category that owns the first tab matching the predicate, scanning categories
        /// in list order, or null when no tab matches.
        /// </summary>
        RibbonContextTabCategoryInfo GetItem(Func<RibbonTabInfo, bool> predicate) {
            foreach(var categoryInfo in Collection) {
                foreach(var info in categoryInfo.Items) 
                    if(predicate(info))
                        return categoryInfo;
            }
            return null;
        }
    }
}
