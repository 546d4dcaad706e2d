/*
 * Fluent editor for a RibbonSettings object. The constructor creates one tab collection builder
 * and one context category builder through abstract factories. Tabs and ContextTabCategories pass
 * those same builders to the caller's callback, which runs at once. Visible and ActiveTabIndex
 * write straight into the settings.
 */
using CYMENEX.AspNetCore.Office.Internal;
using System;

namespace CYMENEX.AspNetCore.Office {
    public abstract class RibbonSettingsBuilder<TContextTabCategoriesBuilder, TContextTabCategoryInfoBuilder, TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> 
        where TContextTabCategoriesBuilder : RibbonContextTabCategoriesBuilder<TContextTabCategoriesBuilder, TContextTabCategoryInfoBuilder, TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> {

        protected RibbonSettings Settings { get; }
        protected TTabCollectionBuilder RibbonTabsCollectionBuilder { get; }
        protected TContextTabCategoriesBuilder RibbonContextTabCategoriesBuilder { get; }

        /// <summary>
        /// Settings is assigned first so both factory overrides can use it; they run before the
        /// derived constructor body, so derived fields are still unset.
        /// </summary>
        protected internal RibbonSettingsBuilder(RibbonSettings settings) {
            Settings = settings;
            RibbonTabsCollectionBuilder = CreateRibbonTabsCollectionBuilder();
            RibbonContextTabCategoriesBuilder = CreateRibbonContextTabCategoriesBuilder();
        }

        protected abstract TTabCollectionBuilder CreateRibbonTabsCollectionBuilder();
        protected abstract TContextTabCategoriesBuilder CreateRibbonContextTabCategoriesBuilder();

        public RibbonSettingsBuilder<TContextTabCategoriesBuilder, TContextTabCategoryInfoBuilder, TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> Visible(bool value) {
            Settings.Visible = value;
            return this;
        }

        /// <summary>
        /// Stored as given; no range check against the tab count happens here.
        /// </summary>
        public RibbonSettingsBuilder<TContextTabCategoriesBuilder, TContextTabCategoryInfoBuilder, TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> ActiveTabIndex(int value) {
            Settings.ActiveTabIndex = value;
            return this;
        }

        /// <summary>
        /// Each call reuses the builder made in the constructor, so edits accumulate.
        /// </summary>
        public RibbonSettingsBuilder<TContextTabCategoriesBuilder, TContextTabCategoryInfoBuilder, TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> Tabs(Action<TTabCollectionBuilder> configure) {
            configure(RibbonTabsCollectionBuilder);
            return this;
        }

        /// <summary>
        /// The callback runs immediately; a null callback throws NullReferenceException.
        /// </summary>
        public RibbonSettingsBuilder<TContextTabCategoriesBuilder, TContextTabCategoryInfoBuilder, TTabCollectionBuilder, TTabInfoBuilder, TItemCollectionBuilder> ContextTabCategories(Action<TContextTabCategoriesBuilder> configure) {
            configure(RibbonContextTabCategoriesBuilder);
            return this;
        }
    }
}
