using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.AspNetCore.RichEdit.Internal;
using System.Collections.ObjectModel;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the RichEdit ribbon settings.
    /// </summary>
    public class RichEditRibbonSettingsBuilder : Office.RibbonSettingsBuilder<RichEditRibbonContextTabCategoriesBuilder, RichEditRibbonContextTabCategoryInfoBuilder, RichEditRibbonTabCollectionBuilder, RichEditRibbonTabInfoBuilder, RichEditRibbonItemCollectionBuilder>
    {
        /// <summary>
        /// Settings comes from the base class. The factories below hand out builders bound to its
        /// Tabs and ContextTabCategories collections, so what they add lands in these settings.
        /// </summary>
        protected internal RichEditRibbonSettingsBuilder(RibbonSettings settings) : base(settings)
        {

        }
        /// <summary>
        /// Returns a builder object with which to configure the collection of RichEdit ribbon tabs.
        /// </summary>
        /// <returns>The builder object with which to configure the  collection of RichEdit ribbon tabs.</returns>
        protected override RichEditRibbonTabCollectionBuilder CreateRibbonTabsCollectionBuilder()
        {
            // The builder is bound to the live Tabs collection. FontsSettingsBuilder reads that
            // same collection when it fills font-name boxes.
            return new RichEditRibbonTabCollectionBuilder(Settings.Tabs);
        }
        /// <summary>
        /// Returns a builder object with which to configure the collection of RichEdit ribbon contextual tab categories.
        /// </summary>
        /// <returns>The builder object with which to configure the collection of RichEdit ribbon contextual tab categories.</returns>
        protected override RichEditRibbonContextTabCategoriesBuilder CreateRibbonContextTabCategoriesBuilder() 
        {
            // The builder is bound to the live ContextTabCategories collection, which
            // FontsSettingsBuilder also searches for font-name items.
            return new RichEditRibbonContextTabCategoriesBuilder(Settings.ContextTabCategories);
        }
    }
    /// <summary>
    /// Allows to configure the collection of RichEdit ribbon contextual tab categories.
    /// </summary>
    public class RichEditRibbonContextTabCategoriesBuilder: Office.RibbonContextTabCategoriesBuilder<RichEditRibbonContextTabCategoriesBuilder, RichEditRibbonContextTabCategoryInfoBuilder, RichEditRibbonTabCollectionBuilder, RichEditRibbonTabInfoBuilder, RichEditRibbonItemCollectionBuilder>
    {
        /// <summary>
        /// All additions through this builder go into the collection passed in here.
        /// </summary>
        protected internal RichEditRibbonContextTabCategoriesBuilder(Collection<RibbonContextTabCategoryInfo> collection) :base(collection)
        {

        }
        /// <summary>
        /// Creates a new RichEdit ribbon contextual tab category with a specific Text property value.
        /// </summary>
        /// <param name="info">An object that specifies the contextual tab settings.</param>
        /// <returns>The builder object with which to configure some specifies the contextual tab settings.</returns>
        protected override RichEditRibbonContextTabCategoryInfoBuilder CreateRibbonContextTabCategoryInfoBuilder(RibbonContextTabCategoryInfo info)
        {
            // The base class calls this to wrap each category it adds, so callers get the
            // RichEdit-specific builder.
            return new RichEditRibbonContextTabCategoryInfoBuilder(info);
        }
        /// <summary>
        /// Adds and configures the Header and Footer context tab category. 
        /// </summary>
        /// <returns>The builder object with which to configure the added Header and Footer context tab category.</returns>
        public RichEditRibbonContextTabCategoryInfoBuilder AddHeaderAndFooterContextTabCategory()
        {
            // The category data is created by RibbonItemsData each time. Calling this twice adds
            // two separate categories, since no duplicate check is made here.
            return AddByInfo(RibbonItemsData.GetHeaderAndFooterContextTabCategoryInfo());

        }
        /// <summary>
        /// Adds and configures the Table context tab category. 
        /// </summary>
        /// <returns>The builder object with which to configure the added Table context tab category.</returns>
        public RichEditRibbonContextTabCategoryInfoBuilder AddTableContextTabCategory()
        {
            // As with the header-and-footer category, repeated calls add repeated categories.
            return AddByInfo(RibbonItemsData.GetTableContextTabCategoryInfo());
        }
        /// <summary>
        /// Adds and configures the Shape context tab category. 
        /// </summary>
        /// <returns>The builder object with which to configure the added Shape context tab category.</returns>
        public RichEditRibbonContextTabCategoryInfoBuilder AddShapeContextTabCategory()
        {
            // The Shape category comes from the floating-objects data. The public name and the
            // data name differ, but they refer to the same category.
            return AddByInfo(RibbonItemsData.GetFloatingObjectsContextTabCategoryInfo());
        }
    }
    /// <summary>
    /// Allows to specify the RichEdit ribbon contextual tab category settings.
    /// </summary>
    public class RichEditRibbonContextTabCategoryInfoBuilder: Office.RibbonContextTabCategoryInfoBuilder<RichEditRibbonTabCollectionBuilder, RichEditRibbonTabInfoBuilder, RichEditRibbonItemCollectionBuilder>
    {
        /// <summary>
        /// Info is the category passed in here. Its tabs are reached through Info.Items.
        /// </summary>
        protected internal RichEditRibbonContextTabCategoryInfoBuilder(RibbonContextTabCategoryInfo info) :base(info)
        {

        }
        /// <summary>
        /// Tabs added through this builder go into this category's own Items, not into the main
        /// ribbon Tabs collection.
        /// </summary>
        protected override RichEditRibbonTabCollectionBuilder CreateRibbonTabsCollectionBuilder()
        {
            return new RichEditRibbonTabCollectionBuilder(Info.Items);
        }
    }
    /// <summary>
    /// Allows to configure the collection of RichEdit ribbon tabs.
    /// </summary>
    public class RichEditRibbonTabCollectionBuilder: Office.RibbonTabCollectionBuilder<RichEditRibbonTabCollectionBuilder, RichEditRibbonTabInfoBuilder, RichEditRibbonItemCollectionBuilder>
    {
        /// <summary>
        /// The collection is either the main ribbon Tabs or a contextual category's Items,
        /// depending on which builder created it.
        /// </summary>
        protected internal RichEditRibbonTabCollectionBuilder(Collection<Office.Internal.RibbonTabInfo> collection) :base(collection)
        {

        }
        /// <summary>
        /// Creates a new ribbon tab from the specified data.
        /// </summary>
        /// <param name="info">An object that specifies the ribbon tab settings.</param>
        /// <returns>The builder object with which to configure the ribbon tab settings.</returns>
        protected override RichEditRibbonTabInfoBuilder CreateRibbonTabInfoBuilder(Office.Internal.RibbonTabInfo info)
        {
            // The base class calls this to wrap each tab it adds, so callers get the
            // RichEdit-specific tab builder.
            return new RichEditRibbonTabInfoBuilder(info);
        }
        /// <summary>
        /// Adds a ready-to-use ribbon tab with file-related commands.
        /// </summary>
        /// <returns>The builder object with which to configure the added File tab.</returns>
        public RichEditRibbonTabInfoBuilder AddFileTab()
        {
            // A new tab is added at the end on every call. No check stops the same tab from being
            // added twice.
            return AddByInfo(RibbonItemsData.GetFileTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use ribbon tab with text formatting commands.
        /// </summary>
        /// <returns>The builder object with which to configure the added Home tab.</returns>
        public RichEditRibbonTabInfoBuilder AddHomeTab()
        {
            return AddByInfo(RibbonItemsData.GetHomeTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use ribbon tab with commands that allow to insert static and dynamic content into a document.
        /// </summary>
        /// <returns>The builder object with which to configure the added Insert tab.</returns>
        public RichEditRibbonTabInfoBuilder AddInsertTab()
        {
            return AddByInfo(RibbonItemsData.GetInsertTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use ribbon tab with commands that manage the appearance of document pages.
        /// </summary>
        /// <returns>The builder object with which to configure the added Page Layout tab.</returns>
        public RichEditRibbonTabInfoBuilder AddPageLayoutTab()
        {
            return AddByInfo(RibbonItemsData.GetPageLayoutTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use ribbon tab with commands that insert references and references elements (headings, tables, pictures, etc.) into a document.
        /// </summary>
        /// <returns>The builder object with which to configure the added References tab.</returns>
        public RichEditRibbonTabInfoBuilder AddReferencesTab()
        {
            return AddByInfo(RibbonItemsData.GetReferencesTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use ribbon tab with commands that are used to generate documents from a template and an external data source.
        /// </summary>
        /// <returns>The builder object with which to configure the added Mail Merge tab.</returns>
        public RichEditRibbonTabInfoBuilder AddMailMergeTab()
        {
            return AddByInfo(RibbonItemsData.GetMailMergeTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use ribbon tab with commands that show or hide document customization UI elements.
        /// </summary>
        /// <returns>The builder object with which to configure the added View tab.</returns>
        public RichEditRibbonTabInfoBuilder AddViewTab()
        {
            return AddByInfo(RibbonItemsData.GetViewTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use contextual ribbon tab with header/footer-related commands. This tab is displayed when the caret is placed in a document header or footer.
        /// </summary>
        /// <returns>The builder object with which to configure the added Header &amp; Footer contextual tab.</returns>
        public RichEditRibbonTabInfoBuilder AddHeaderAndFooterContextTab()
        {
            // These contextual tabs can also be added to the main tab collection. Nothing here
            // limits them to a context category.
            return AddByInfo(RibbonItemsData.GetHeaderAndFooterTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use contextual ribbon tab with table-specific commands, used to modify a table's design. This tab is displayed when the caret is placed inside a table.
        /// </summary>
        /// <returns>The builder object with which to configure the added Design contextual tab.</returns>
        public RichEditRibbonTabInfoBuilder AddTableDesignContextTab()
        {
            return AddByInfo(RibbonItemsData.GetTableDesignTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use contextual ribbon tab with table-specific commands, used to arrange the table layout. This tab is displayed when the caret is placed inside a table.
        /// </summary>
        /// <returns>The builder object with which to configure the added Layout contextual tab.</returns>
        public RichEditRibbonTabInfoBuilder AddTableLayoutContextTab()
        {
            return AddByInfo(RibbonItemsData.GetTableLayoutTabInfo());
        }
        /// <summary>
        /// Adds a ready-to-use contextual ribbon tab with commands that modify floating objects. This tab is displayed when a floating object is selected.
        /// </summary>
        /// <returns>The builder object with which to configure the added Shape contextual tab.</returns>
        public RichEditRibbonTabInfoBuilder AddFloatingObjectsContextTab()
        {
            // The Shape tab is built from the floating-objects data, matching the Shape category
            // above.
            return AddByInfo(RibbonItemsData.GetFloatingObjectsTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use ribbon tab with file-related commands.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the File tab should be inserted.</param>
        /// <returns>The builder object with which to configure the File tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertFileTab(int index)
        {
            // The index is handed to InsertByInfo unchecked. Out-of-range handling depends on that
            // method and the collection behind it.
            return InsertByInfo(index, RibbonItemsData.GetFileTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use ribbon tab with text formatting commands.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the Home tab should be inserted.</param>
        /// <returns>The builder object with which to configure the Home tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertHomeTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetHomeTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use ribbon tab with commands that allow to insert static and dynamic content into a document.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the Insert tab should be inserted.</param>
        /// <returns>The builder object with which to configure the Insert tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertInsertTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetInsertTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use ribbon tab with commands that manage the appearance of document pages.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the PageLayout tab should be inserted.</param> 
        /// <returns>The builder object with which to configure the Page Layout tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertPageLayoutTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetPageLayoutTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use ribbon tab with commands that insert references and references elements (headings, tables, pictures, etc.) into a document.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the References tab should be inserted.</param>
        /// <returns>The builder object with which to configure the References tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertReferencesTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetReferencesTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use ribbon tab with commands that are used to generate documents from a template and an external data source.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the MailMerge tab should be inserted.</param>
        /// <returns>The builder object with which to configure the Mail Merge tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertMailMergeTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetMailMergeTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use ribbon tab with commands that show or hide document customization UI elements.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the View tab should be inserted.</param>
        /// <returns>The builder object with which to configure the View tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertViewTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetViewTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use contextual ribbon tab with header/footer-related commands. This tab is displayed when the caret is placed in a document header or footer.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the Header &amp; Footer contextual tab should be inserted.</param>
        /// <returns>The builder object with which to configure the Header &amp; Footer contextual tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertHeaderAndFooterContextTab(int index)
        {
            // Like the other Insert methods, this puts a fresh tab at the given zero-based index;
            // later tabs move down by one.
            return InsertByInfo(index, RibbonItemsData.GetHeaderAndFooterTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use contextual ribbon tab with table-specific commands, used to modify a table's design. This tab is displayed when the caret is placed inside a table.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the Design contextual tab should be inserted.</param>
        /// <returns>The builder object with which to configure the Design contextual tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertTableDesignContextTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetTableDesignTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use contextual ribbon tab with table-specific commands, used to arrange the table layout. This tab is displayed when the caret is placed inside a table.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the Layout contextual tab should be inserted.</param>
        /// <returns>The builder object with which to configure the Layout contextual tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertTableLayoutContextTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetTableLayoutTabInfo());
        }
        /// <summary>
        /// Inserts a ready-to-use contextual ribbon tab with commands that modify floating objects. This tab is displayed when a floating object is selected.
        /// </summary>
        /// <param name="index">Zero-based index of the position where the Shape contextual tab should be inserted.</param>
        /// <returns>The builder object with which to configure the Shape contextual tab.</returns>
        public RichEditRibbonTabInfoBuilder InsertFloatingObjectsContextTab(int index)
        {
            return InsertByInfo(index, RibbonItemsData.GetFloatingObjectsTabInfo());
        }

    }
    /// <summary>
    /// Allows to configure RichEdit ribbon tab settings.
    /// </summary>
    public class RichEditRibbonTabInfoBuilder: Office.RibbonTabInfoBuilder<RichEditRibbonTabInfoBuilder, RichEditRibbonItemCollectionBuilder>
    {
        /// <summary>
        /// Info is the tab passed in here. Items configured through this builder go into
        /// Info.Items.
        /// </summary>
        protected internal RichEditRibbonTabInfoBuilder(Office.Internal.RibbonTabInfo info) :base(info)
        {

        }
        /// <summary>
        /// Specifies configuration settings of RichEdit ribbon tab items.
        /// </summary>
        /// <returns>The builder object with which to configure the ribbon tab settings.</returns>
        protected override RichEditRibbonItemCollectionBuilder CreateRibbonItemsCollectionBuilder()
        {
            // The item builder is bound to the live Items collection of this tab, so added items
            // appear in the ribbon settings at once.
            return new RichEditRibbonItemCollectionBuilder(Info.Items);
        }
    }
}
