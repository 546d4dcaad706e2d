/*
 * Fluent editor for one ribbon tab: Title and Name write the shared tab info, and Items passes the
 * single item collection builder created in the constructor to the callback.
 */
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.Utils;
using System;

namespace CYMENEX.AspNetCore.Office {

    public abstract class RibbonTabInfoBuilder<TTabInfoBuilder, TItemCollectionBuilder>
        where TTabInfoBuilder : RibbonTabInfoBuilder<TTabInfoBuilder, TItemCollectionBuilder>
        where TItemCollectionBuilder : RibbonItemCollectionBuilder<TItemCollectionBuilder> {

        protected RibbonTabInfo Info { get; }
        protected TItemCollectionBuilder RibbonItemsCollectionBuilder { get; }

        /// <summary>
        /// Info is set before the abstract factory runs so the override can read it.
        /// </summary>
        protected internal RibbonTabInfoBuilder(RibbonTabInfo info) {
            Info = info;
            RibbonItemsCollectionBuilder = CreateRibbonItemsCollectionBuilder();
        }

        protected abstract TItemCollectionBuilder CreateRibbonItemsCollectionBuilder();

        public RibbonTabInfoBuilder<TTabInfoBuilder, TItemCollectionBuilder> Title(string value) {
            Info.Title = value;
            return this;
        }
        /// <summary>
        /// Keeps the name non-null, since the name lookups in RibbonTabCollectionBuilder call
        /// ToLower on it; titles may be null because the title lookups use ?.
        /// </summary>
        public RibbonTabInfoBuilder<TTabInfoBuilder, TItemCollectionBuilder> Name(string value) {
            Guard.ArgumentNotNull(value, nameof(value));
            Info.Name = value;
            return this;
        }
        public RibbonTabInfoBuilder<TTabInfoBuilder, TItemCollectionBuilder> Items(Action<TItemCollectionBuilder> configure) {
            configure(RibbonItemsCollectionBuilder);
            return this;
        }
    }
}
