/*
 * Spreadsheet-specific closings of the generic ribbon builder hierarchy: each class fixes the base
 * type arguments to the Spreadsheet builder types and overrides a factory method, so the base
 * classes create Spreadsheet child builders. The settings builder produces a tab-collection
 * builder over Settings.Tabs and a categories builder over Settings.ContextTabCategories. The
 * categories builder wraps each RibbonContextTabCategoryInfo in a category builder, which in turn
 * produces a tab-collection builder over that category's Items.
 */
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.Spreadsheet {
    using System.Collections.ObjectModel;
    using CYMENEX.AspNetCore.Office;

    public class SpreadsheetRibbonSettingsBuilder : RibbonSettingsBuilder<SpreadsheetRibbonContextTabCategoriesBuilder, SpreadsheetRibbonContextTabCategoryInfoBuilder, SpreadsheetRibbonTabCollectionBuilder, SpreadsheetRibbonTabInfoBuilder, SpreadsheetRibbonItemCollectionBuilder> {
        /// <summary>
        /// Protected internal, so these builders can only be constructed inside this assembly or
        /// from derived types.
        /// </summary>
        protected internal SpreadsheetRibbonSettingsBuilder(Office.Internal.RibbonSettings settings)
            : base(settings) {
        }
        protected override SpreadsheetRibbonTabCollectionBuilder CreateRibbonTabsCollectionBuilder() {
            return new SpreadsheetRibbonTabCollectionBuilder(Settings.Tabs);
        }
        protected override SpreadsheetRibbonContextTabCategoriesBuilder CreateRibbonContextTabCategoriesBuilder()
        {
            return new SpreadsheetRibbonContextTabCategoriesBuilder(Settings.ContextTabCategories);
        }
    }

    public class SpreadsheetRibbonContextTabCategoriesBuilder : RibbonContextTabCategoriesBuilder<SpreadsheetRibbonContextTabCategoriesBuilder, SpreadsheetRibbonContextTabCategoryInfoBuilder, SpreadsheetRibbonTabCollectionBuilder, SpreadsheetRibbonTabInfoBuilder, SpreadsheetRibbonItemCollectionBuilder> {
        protected internal SpreadsheetRibbonContextTabCategoriesBuilder(Collection<RibbonContextTabCategoryInfo> collection)
            : base(collection) {
        }

        protected override SpreadsheetRibbonContextTabCategoryInfoBuilder CreateRibbonContextTabCategoryInfoBuilder(RibbonContextTabCategoryInfo info) {
            return new SpreadsheetRibbonContextTabCategoryInfoBuilder(info);
        }
    }

    public class SpreadsheetRibbonContextTabCategoryInfoBuilder : RibbonContextTabCategoryInfoBuilder<SpreadsheetRibbonTabCollectionBuilder, SpreadsheetRibbonTabInfoBuilder, SpreadsheetRibbonItemCollectionBuilder> {
        protected internal SpreadsheetRibbonContextTabCategoryInfoBuilder(RibbonContextTabCategoryInfo info)
            : base(info) {
        }
        protected override SpreadsheetRibbonTabCollectionBuilder CreateRibbonTabsCollectionBuilder() {
            // Tabs inside a context category use the same SpreadsheetRibbonTabCollectionBuilder as
            // the main ribbon, so they are configured with the same API.
            return new SpreadsheetRibbonTabCollectionBuilder(Info.Items);
        }
    }
}
