/*
 * Fluent editor for one context tab category; Name writes the shared info, and Tabs hands the one
 * tab collection builder created at construction to the callback.
 */
using CYMENEX.AspNetCore.Office.Internal;
using System;

namespace CYMENEX.AspNetCore.Office {
    public abstract class RibbonContextTabCategoryInfoBuilder<TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> where TTabCollectionBuilder : RibbonTabCollectionBuilder<TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> {

        protected RibbonContextTabCategoryInfo Info { get; }
        protected TTabCollectionBuilder RibbonTabsCollectionBuilder { get; }

        /// <summary>
        /// Info is set before the abstract factory call so an override can read it; derived
        /// constructor bodies have not run yet at that point.
        /// </summary>
        protected internal RibbonContextTabCategoryInfoBuilder(RibbonContextTabCategoryInfo info) {
            Info = info;
            RibbonTabsCollectionBuilder = CreateRibbonTabsCollectionBuilder();
        }

        protected abstract TTabCollectionBuilder CreateRibbonTabsCollectionBuilder();

        public RibbonContextTabCategoryInfoBuilder<TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> Name(string value) {
            Info.Name = value;
            return this;
        }
        /// <summary>
        /// Repeated calls reuse the same builder.
        /// </summary>
        public RibbonContextTabCategoryInfoBuilder<TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> Tabs(Action<TTabCollectionBuilder> configure) {
            configure(RibbonTabsCollectionBuilder);
            return this;
        }
    }
}
