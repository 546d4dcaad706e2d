/*
 * Defines the Pivot Table Analyze ribbon content for the spreadsheet control in two layers. The
 * item builders fill a supplied list with command-bound buttons, check items and drop-down sub
 * items, each tied to a SpreadsheetCommandId. The order of the items.Add calls is the order of the
 * entries in the list. The bar creators report which ribbon page, page group, page category and
 * toolbar types they serve, and where the toolbar docks. They also create fresh instances of those
 * types along with the matching item builder. A creator reaches its builder only through
 * CreateBarItemBuilder, so adding a group to this tab means pairing a builder with a creator that
 * returns it.
 */
using CYMENEX.XtraBars.Commands;
using System.Collections.Generic;
using CYMENEX.XtraBars;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.XtraBars.Commands.Ribbon;
using System;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.SyvoRia.UI {
    /// <summary>
    /// Fills the Pivot Table group with a single default-style button for the pivot table options
    /// command. The creationContext argument is not read here or in any other builder in this file.
    /// </summary>
    public class SpreadsheetPivotTableAnalyzePivotTableItemBuilder : CommandBasedBarItemBuilder {
        #region Overrides of BarItemBuilder
        public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.OptionsPivotTable));
        }
        #endregion
    }
    /// <summary>
    /// Fills the Active Field group. The field type button keeps the default style, while the
    /// expand and collapse buttons pass RibbonItemStyles.SmallWithText, so only those two get the
    /// small-with-caption style.
    /// </summary>
    public class SpreadsheetPivotTableAnalyzeActiveFieldItemBuilder : CommandBasedBarItemBuilder {
        #region Overrides of BarItemBuilder
        public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.SelectFieldTypePivotTable));
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableExpandField, RibbonItemStyles.SmallWithText));
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableCollapseField, RibbonItemStyles.SmallWithText));
        }
        #endregion
    }
    /// <summary>
    /// Fills the Group group with three SmallWithText buttons: group the selection, ungroup, and
    /// group a field, in that order.
    /// </summary>
    public class SpreadsheetPivotTableAnalyzeGroupItemBuilder : CommandBasedBarItemBuilder {
        #region Overrides of BarItemBuilder
        public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableGroupSelection, RibbonItemStyles.SmallWithText));
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableUngroup, RibbonItemStyles.SmallWithText));
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableGroupField, RibbonItemStyles.SmallWithText));
        }
        #endregion
    }
    public class SpreadsheetPivotTableAnalyzeDataItemBuilder : CommandBasedBarItemBuilder {
        #region Overrides of BarItemBuilder
        public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
            // The refresh drop-down is a sub item whose two buttons, refresh this pivot table and
            // refresh all, are attached before the sub item goes into items.
            SpreadsheetCommandBarSubItem subItem = SpreadsheetCommandBarSubItem.Create(SpreadsheetCommandId.PivotTableDataRefreshGroup);
            subItem.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.RefreshPivotTable));
            subItem.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.RefreshAllPivotTable));
            items.Add(subItem);
            // Change data source sits beside the drop-down as a separate top-level button rather
            // than inside it.
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.ChangeDataSourcePivotTable));
        }
        #endregion
    }
    public class SpreadsheetPivotTableAnalyzeActionsItemBuilder : CommandBasedBarItemBuilder {
        #region Overrides of BarItemBuilder
        public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
            // Both drop-downs are fully built before either is added. Their position is therefore
            // fixed by the order of the items.Add calls, clear before select, not by the order
            // they are constructed.
            SpreadsheetCommandBarSubItem subItem1 = SpreadsheetCommandBarSubItem.Create(SpreadsheetCommandId.PivotTableActionsClearGroup);
            subItem1.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.ClearAllPivotTable));
            subItem1.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.ClearFiltersPivotTable));

            // The select drop-down lists values, labels and the entire table, in that menu order.
            SpreadsheetCommandBarSubItem subItem2 = SpreadsheetCommandBarSubItem.Create(SpreadsheetCommandId.PivotTableActionsSelectGroup);
            subItem2.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.SelectValuesPivotTable));
            subItem2.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.SelectLabelsPivotTable));
            subItem2.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.SelectEntirePivotTable));

            items.Add(subItem1);
            items.Add(subItem2);

            // Added last, so the move button ends up after both drop-downs.
            items.Add(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.MovePivotTable));
        }
        #endregion
    }
    public class SpreadsheetPivotTableAnalyzeCalculationsItemBuilder : CommandBasedBarItemBuilder {
        #region Overrides of BarItemBuilder
        public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
            // All four calculation commands live inside one drop-down, so this builder adds
            // exactly one entry to the list.
            SpreadsheetCommandBarSubItem subItem = SpreadsheetCommandBarSubItem.Create(SpreadsheetCommandId.PivotTableCalculationFieldsItemsSetsGroup);
            subItem.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableCalculatedField));
            subItem.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableCalculatedItem));
            subItem.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableCalculatedItemSolveOrder));
            subItem.AddBarItem(SpreadsheetCommandBarButtonItem.Create(SpreadsheetCommandId.PivotTableListFormulas));

            items.Add(subItem);
        }
        #endregion
    }
    public class SpreadsheetPivotTableAnalyzeShowItemBuilder : CommandBasedBarItemBuilder {
        #region Overrides of BarItemBuilder
        public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {

            // These are check items rather than plain buttons, for the field list panel,
            // expand/collapse buttons and field headers commands.
            items.Add(SpreadsheetCommandBarCheckItem.Create(SpreadsheetCommandId.FieldListPanelPivotTable));
            items.Add(SpreadsheetCommandBarCheckItem.Create(SpreadsheetCommandId.ShowPivotTableExpandCollapseButtons));
            items.Add(SpreadsheetCommandBarCheckItem.Create(SpreadsheetCommandId.ShowPivotTableFieldHeaders));
        }
        #endregion
    }
    /// <summary>
    /// Binds the Pivot Table page group and toolbar to the Analyze page and the Pivot Table Tools
    /// category. Each Supported*Type property names exactly the class its matching Create* method
    /// instantiates, and every creator below keeps the same pairing.
    /// </summary>
    public class SpreadsheetPivotTableAnalyzePivotTableBarCreator : ControlCommandBarCreator {
        #region Overrides of ControlCommandBarCreator
        public override Type SupportedRibbonPageType {
            get { return typeof(PivotTableAnalyzeRibbonPage); }
        }
        public override Type SupportedRibbonPageGroupType {
            get { return typeof(PivotTableAnalyzePivotTableRibbonPageGroup); }
        }
        public override Type SupportedRibbonPageCategoryType {
            get { return typeof(PivotTableToolsRibbonPageCategory); }
        }
        public override Type SupportedBarType {
            get { return typeof(PivotTableAnalyzePivotTableBar); }
        }
        /// <summary>
        /// Dock position for the toolbar from CreateBar: row 3, column 0. The other three creators
        /// here return the same values.
        /// </summary>
        public override int DockRow {
            get { return 3
                    ; }
        }
        public override int DockColumn {
            get { return 0; }
        }
        /// <summary>
        /// Every Create* method returns a new object on each call, so no instance is shared between
        /// calls or between creators.
        /// </summary>
        public override Bar CreateBar() {
            return new PivotTableAnalyzePivotTableBar();
        }
        /// <summary>
        /// This is the only link from the creator to the items its group shows.
        /// </summary>
        public override CommandBasedBarItemBuilder CreateBarItemBuilder() {
            return new SpreadsheetPivotTableAnalyzePivotTableItemBuilder();
        }
        public override CommandBasedRibbonPage CreateRibbonPageInstance() {
            return new PivotTableAnalyzeRibbonPage();
        }
        public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() {
            return new PivotTableAnalyzePivotTableRibbonPageGroup();
        }
        public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() {
            return new PivotTableToolsRibbonPageCategory();
        }
        #endregion
    }
    /// <summary>
    /// Same shape as the Pivot Table creator, but for the Active Field page group and toolbar, and
    /// it hands out the Active Field item builder. The page and category types are unchanged.
    /// </summary>
    public class SpreadsheetPivotTableAnalyzeActiveFieldBarCreator : ControlCommandBarCreator {
        #region Overrides of ControlCommandBarCreator
        public override Type SupportedRibbonPageType {
            get { return typeof(PivotTableAnalyzeRibbonPage); }
        }
        public override Type SupportedRibbonPageGroupType {
            get { return typeof(PivotTableAnalyzeActiveFieldRibbonPageGroup); }
        }
        public override Type SupportedRibbonPageCategoryType {
            get { return typeof(PivotTableToolsRibbonPageCategory); }
        }
        public override Type SupportedBarType {
            get { return typeof(PivotTableAnalyzeActiveFieldBar); }
        }
        public override int DockRow {
            get { return 3
                    ; }
        }
        public override int DockColumn {
            get { return 0; }
        }
        public override Bar CreateBar() {
            return new PivotTableAnalyzeActiveFieldBar();
        }
        public override CommandBasedBarItemBuilder CreateBarItemBuilder() {
            return new SpreadsheetPivotTableAnalyzeActiveFieldItemBuilder();
        }
        /// <summary>
        /// A new Analyze page and Pivot Table Tools category are created here too, even though all
        /// four creators name the same page and category types.
        /// </summary>
        public override CommandBasedRibbonPage CreateRibbonPageInstance() {
            return new PivotTableAnalyzeRibbonPage();
        }
        public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() {
            return new PivotTableAnalyzeActiveFieldRibbonPageGroup();
        }
        public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() {
            return new PivotTableToolsRibbonPageCategory();
        }
        #endregion
    }
    /// <summary>
    /// Serves the Group page group and toolbar and returns the Group item builder. All other
    /// placement values match the creators above.
    /// </summary>
    public class SpreadsheetPivotTableAnalyzeGroupBarCreator : ControlCommandBarCreator {
        #region Overrides of ControlCommandBarCreator
        public override Type SupportedRibbonPageType {
            get { return typeof(PivotTableAnalyzeRibbonPage); }
        }
        public override Type SupportedRibbonPageGroupType {
            get { return typeof(PivotTableAnalyzeGroupRibbonPageGroup); }
        }
        public override Type SupportedRibbonPageCategoryType {
            get { return typeof(PivotTableToolsRibbonPageCategory); }
        }
        public override Type SupportedBarType {
            get { return typeof(PivotTableAnalyzeGroupBar); }
        }
        public override int DockRow {
            get { return 3
                    ; }
        }
        public override int DockColumn {
            get { return 0; }
        }
        public override Bar CreateBar() {
            return new PivotTableAnalyzeGroupBar();
        }
        public override CommandBasedBarItemBuilder CreateBarItemBuilder() {
            // The builder returned here adds the three SmallWithText grouping buttons.
            return new SpreadsheetPivotTableAnalyzeGroupItemBuilder();
        }
        public override CommandBasedRibbonPage CreateRibbonPageInstance() {
            return new PivotTableAnalyzeRibbonPage();
        }
        public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() {
            return new PivotTableAnalyzeGroupRibbonPageGroup();
        }
        public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() {
            return new PivotTableToolsRibbonPageCategory();
        }
        #endregion
    }
    /// <summary>
    /// Serves the Data page group and toolbar and returns the Data item builder, whose refresh
    /// drop-down and change source button fill the group.
    /// </summary>
    public class SpreadsheetPivotTableAnalyzeDataBarCreator : ControlCommandBarCreator {
        #region Overrides of ControlCommandBarCreator
        public override Type SupportedRibbonPageType {
            get { return typeof(PivotTableAnalyzeRibbonPage); }
        }
        public override Type SupportedRibbonPageGroupType {
            get { return typeof(PivotTableAnalyzeDataRibbonPageGroup); }
        }
        public override Type SupportedRibbonPageCategoryType {
            get { return typeof(PivotTableToolsRibbonPageCategory); }
        }
        public override Type SupportedBarType {
            get { return typeof(PivotTableAnalyzeDataBar); }
        }
        public override int DockRow {
            get { return 3
                    ; }
        }
        public override int DockColumn {
            get { return 0; }
        }
        public override Bar CreateBar() {
            return new PivotTableAnalyzeDataBar();
        }
        public override CommandBasedBarItemBuilder CreateBarItemBuilder() {
            // This builder adds two entries, a sub item and a button, rather than three separate
            // buttons.
            return new SpreadsheetPivotTableAnalyzeDataItemBuilder();
        }
        public override CommandBasedRibbonPage CreateRibbonPageInstance() {
            return new PivotTableAnalyzeRibbonPage();
        }
        public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() {
            return new PivotTableAnalyzeDataRibbonPageGroup();
        }
        public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() {
            return new PivotTableToolsRibbonPageCategory();
        }
        #endregion
    }
}
