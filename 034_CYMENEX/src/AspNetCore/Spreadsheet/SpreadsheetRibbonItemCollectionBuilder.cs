/*
 * Exposes one typed method per predefined spreadsheet ribbon command, so callers can place these
 * commands into a ribbon item collection without building their definitions by hand. Each method
 * takes two steps: it asks the static RibbonItemsData for a ready-made RibbonItemInfo, then hands
 * that info to a base-class helper chosen by control kind (button, menu, select box or color box).
 * It returns whatever item builder that helper produces. The Add form passes only the info, while
 * the matching Insert form also forwards the caller's index unchanged. The class holds no state of
 * its own; the collection it works on is given to the constructor and held by the base.
 */
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.AspNetCore.Spreadsheet.Internal;

namespace CYMENEX.AspNetCore.Spreadsheet {
    /// <summary>
    /// The base receives this class as its type argument, so the generic base can name the concrete
    /// builder type and members typed by that parameter see the spreadsheet builder rather than a
    /// general one. Adding a new command means pairing a RibbonItemsData getter with the matching
    /// helper, once in an Add method and once in an Insert method.
    /// </summary>
    public class SpreadsheetRibbonItemCollectionBuilder : RibbonItemCollectionBuilder<SpreadsheetRibbonItemCollectionBuilder> {
        /// <summary>
        /// The collection goes straight to the base constructor and is neither stored nor checked
        /// here, so the builder edits the exact instance the caller supplies. Because the
        /// constructor is protected internal, only this assembly or a derived class can create a
        /// builder.
        /// </summary>
        protected internal SpreadsheetRibbonItemCollectionBuilder(Collection<RibbonItemInfo> collection)
            : base(collection) {
        }

        #region Home
        /// <summary>
        /// Add methods take no position argument, so AddButtonByInfo decides where the new item
        /// ends up. The returned builder is the helper's result, so settings made on it apply to
        /// the item this call produced.
        /// </summary>
        public RibbonButtonItemBuilder AddUndoItem() { return AddButtonByInfo(RibbonItemsData.GetUndoItemInfo()); }
        public RibbonButtonItemBuilder AddRedoItem() { return AddButtonByInfo(RibbonItemsData.GetRedoItemInfo()); }
        /// <summary>
        /// This class does no duplicate check. Calling the same Add method twice makes two helper
        /// calls with info from the same getter, and the base helper decides whether both end up in
        /// the collection.
        /// </summary>
        public RibbonButtonItemBuilder AddPrintItem() { return AddButtonByInfo(RibbonItemsData.GetPrintItemInfo()); }
        public RibbonButtonItemBuilder AddCutItem() { return AddButtonByInfo(RibbonItemsData.GetCutItemInfo()); }
        public RibbonButtonItemBuilder AddCopyItem() { return AddButtonByInfo(RibbonItemsData.GetCopyItemInfo()); }
        public RibbonButtonItemBuilder AddPasteItem() { return AddButtonByInfo(RibbonItemsData.GetPasteItemInfo()); }

        /// <summary>
        /// Font name and font size go through the select-box helper, so they return a
        /// RibbonSelectBoxItemBuilder rather than a button builder. Swapping the helper would
        /// change both the return type and the control kind the info is handed to.
        /// </summary>
        public RibbonSelectBoxItemBuilder AddFontNameItem() { return AddSelectBoxByInfo(RibbonItemsData.GetFontNameItemInfo()); }
        public RibbonSelectBoxItemBuilder AddFontSizeItem() { return AddSelectBoxByInfo(RibbonItemsData.GetFontSizeItemInfo()); }
        /// <summary>
        /// Increase and decrease font size are buttons, unlike the font size select box just above.
        /// Nothing in this class stops a caller from adding the select box and the step buttons
        /// together.
        /// </summary>
        public RibbonButtonItemBuilder AddIncreaseFontSizeItem() { return AddButtonByInfo(RibbonItemsData.GetIncreaseFontSizeItemInfo()); }
        public RibbonButtonItemBuilder AddDecreaseFontSizeItem() { return AddButtonByInfo(RibbonItemsData.GetDecreaseFontSizeItemInfo()); }
        /// <summary>
        /// The helper choice only fixes the control kind of bold, italic, underline and strikeout.
        /// Everything else about each command comes from the info its getter returns.
        /// </summary>
        public RibbonButtonItemBuilder AddFontBoldItem() { return AddButtonByInfo(RibbonItemsData.GetFontBoldItemInfo()); }
        public RibbonButtonItemBuilder AddFontItalicItem() { return AddButtonByInfo(RibbonItemsData.GetFontItalicItemInfo()); }
        public RibbonButtonItemBuilder AddFontUnderlineItem() { return AddButtonByInfo(RibbonItemsData.GetFontUnderlineItemInfo()); }
        public RibbonButtonItemBuilder AddFontStrikeoutItem() { return AddButtonByInfo(RibbonItemsData.GetFontStrikeoutItemInfo()); }
        /// <summary>
        /// Borders goes through the menu helper, so callers get a RibbonMenuItemBuilder. The border
        /// line color item is a separate color box, and either one can be added without the other.
        /// </summary>
        public RibbonMenuItemBuilder AddBordersItem() { return AddMenuByInfo(RibbonItemsData.GetBordersItemInfo()); }
        /// <summary>
        /// The three color items use the color-box helper and return RibbonColorBoxItemBuilder.
        /// Which color each one targets is carried by its info from RibbonItemsData, not by code
        /// here.
        /// </summary>
        public RibbonColorBoxItemBuilder AddBackgroundColorItem() { return AddColorBoxByInfo(RibbonItemsData.GetBackgroundColorItemInfo()); }
        public RibbonColorBoxItemBuilder AddForeColorItem() { return AddColorBoxByInfo(RibbonItemsData.GetForeColorItemInfo()); }
        public RibbonColorBoxItemBuilder AddBorderLineColorItem() { return AddColorBoxByInfo(RibbonItemsData.GetBorderLineColorItemInfo()); }
        /// <summary>
        /// The vertical alignment commands (top, middle, bottom) and the horizontal ones (left,
        /// center, right) are six separate buttons with their own getters, so a ribbon can carry
        /// any subset of them.
        /// </summary>
        public RibbonButtonItemBuilder AddAlignTopItem() { return AddButtonByInfo(RibbonItemsData.GetAlignTopItemInfo()); }
        public RibbonButtonItemBuilder AddAlignMiddleItem() { return AddButtonByInfo(RibbonItemsData.GetAlignMiddleItemInfo()); }
        public RibbonButtonItemBuilder AddAlignBottomItem() { return AddButtonByInfo(RibbonItemsData.GetAlignBottomItemInfo()); }
        public RibbonButtonItemBuilder AddAlignParagraphLeftItem() { return AddButtonByInfo(RibbonItemsData.GetAlignParagraphLeftItemInfo()); }
        public RibbonButtonItemBuilder AddAlignParagraphCenterItem() { return AddButtonByInfo(RibbonItemsData.GetAlignParagraphCenterItemInfo()); }
        public RibbonButtonItemBuilder AddAlignParagraphRightItem() { return AddButtonByInfo(RibbonItemsData.GetAlignParagraphRightItemInfo()); }
        /// <summary>
        /// Decrease indent is declared before increase indent here and in the Insert group.
        /// Declaration order has no effect on the ribbon; only the order in which a caller makes
        /// the calls matters.
        /// </summary>
        public RibbonButtonItemBuilder AddDecreaseIndentItem() { return AddButtonByInfo(RibbonItemsData.GetDecreaseIndentItemInfo()); }
        public RibbonButtonItemBuilder AddIncreaseIndentItem() { return AddButtonByInfo(RibbonItemsData.GetIncreaseIndentItemInfo()); }
        public RibbonButtonItemBuilder AddWrapTextItem() { return AddButtonByInfo(RibbonItemsData.GetWrapTextItemInfo()); }
        /// <summary>
        /// Merge cells is a menu rather than a button, as are the number currency, insert cells,
        /// delete cells, format, auto sum, fill, clear and sort and filter items that follow. The
        /// helper used for each one fixes which builder type the caller must work with.
        /// </summary>
        public RibbonMenuItemBuilder AddMergeCellsItem() { return AddMenuByInfo(RibbonItemsData.GetMergeCellsItemInfo()); }
        public RibbonMenuItemBuilder AddNumberCurrencyItem() { return AddMenuByInfo(RibbonItemsData.GetNumberCurrencyItemInfo()); }
        /// <summary>
        /// Percentage, thousands separator and the two decimal commands are buttons, while number
        /// currency just above is a menu. Code that keeps these builders in one variable must allow
        /// for both types.
        /// </summary>
        public RibbonButtonItemBuilder AddPercentageItem() { return AddButtonByInfo(RibbonItemsData.GetPercentageItemInfo()); }
        public RibbonButtonItemBuilder AddThousandsSeparatorItem() { return AddButtonByInfo(RibbonItemsData.GetThousandsSeparatorItemInfo()); }
        public RibbonButtonItemBuilder AddIncreaseDecimalItem() { return AddButtonByInfo(RibbonItemsData.GetIncreaseDecimalItemInfo()); }
        public RibbonButtonItemBuilder AddDecreaseDecimalItem() { return AddButtonByInfo(RibbonItemsData.GetDecreaseDecimalItemInfo()); }
        /// <summary>
        /// Insert cells and delete cells are menus whose entries come entirely from their getters.
        /// This class adds nothing to them beyond choosing the menu helper.
        /// </summary>
        public RibbonMenuItemBuilder AddInsertCellsItem() { return AddMenuByInfo(RibbonItemsData.GetInsertCellsItemInfo()); }
        public RibbonMenuItemBuilder AddDeleteCellsItem() { return AddMenuByInfo(RibbonItemsData.GetDeleteCellsItemInfo()); }
        public RibbonMenuItemBuilder AddFormatItem() { return AddMenuByInfo(RibbonItemsData.GetFormatItemInfo()); }
        public RibbonMenuItemBuilder AddAutoSumItem() { return AddMenuByInfo(RibbonItemsData.GetAutoSumItemInfo()); }
        public RibbonMenuItemBuilder AddFillItem() { return AddMenuByInfo(RibbonItemsData.GetFillItemInfo()); }
        public RibbonMenuItemBuilder AddClearItem() { return AddMenuByInfo(RibbonItemsData.GetClearItemInfo()); }
        /// <summary>
        /// The Home sort and filter item is a single menu, distinct from the separate ascending,
        /// descending and filter buttons in the Data region. The two sets read different getters
        /// and can appear in the same ribbon.
        /// </summary>
        public RibbonMenuItemBuilder AddSortAndFilterItem() { return AddMenuByInfo(RibbonItemsData.GetSortAndFilterItemInfo()); }
        /// <summary>
        /// Find and format as table close the Home Add list as buttons. They follow the same
        /// AddButtonByInfo path as undo and differ only in the info passed.
        /// </summary>
        public RibbonButtonItemBuilder AddFindItem() { return AddButtonByInfo(RibbonItemsData.GetFindItemInfo()); }
        public RibbonButtonItemBuilder AddFormatAsTableItem() { return AddButtonByInfo(RibbonItemsData.GetFormatAsTableItemInfo()); }

        /// <summary>
        /// Each Insert method mirrors the Add method of the same command: it uses the same getter
        /// and the matching Insert helper, so the two forms differ only in the position argument.
        /// For example, InsertUndoItem(0) hands 0 and the undo info to InsertButtonByInfo. No range
        /// check is made here, so a negative index or one past the end reaches the base helper
        /// unchanged, and the helper decides what happens.
        /// </summary>
        public RibbonButtonItemBuilder InsertUndoItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetUndoItemInfo()); }
        public RibbonButtonItemBuilder InsertRedoItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetRedoItemInfo()); }
        public RibbonButtonItemBuilder InsertPrintItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetPrintItemInfo()); }
        public RibbonButtonItemBuilder InsertCutItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetCutItemInfo()); }
        public RibbonButtonItemBuilder InsertCopyItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetCopyItemInfo()); }
        public RibbonButtonItemBuilder InsertPasteItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetPasteItemInfo()); }

        /// <summary>
        /// The select-box Insert forms keep the same return type as their Add forms, so code that
        /// configures the builder works the same whichever method created the item.
        /// </summary>
        public RibbonSelectBoxItemBuilder InsertFontNameItem(int index) { return InsertSelectBoxByInfo(index, RibbonItemsData.GetFontNameItemInfo()); }
        public RibbonSelectBoxItemBuilder InsertFontSizeItem(int index) { return InsertSelectBoxByInfo(index, RibbonItemsData.GetFontSizeItemInfo()); }
        public RibbonButtonItemBuilder InsertIncreaseFontSizeItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetIncreaseFontSizeItemInfo()); }
        public RibbonButtonItemBuilder InsertDecreaseFontSizeItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetDecreaseFontSizeItemInfo()); }

        /// <summary>
        /// When changing which getter or helper a command uses, edit both its Add form and its
        /// Insert form. Nothing ties the pair together, so updating only one would make the two
        /// entry points create different items.
        /// </summary>
        public RibbonButtonItemBuilder InsertFontBoldItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetFontBoldItemInfo()); }
        public RibbonButtonItemBuilder InsertFontItalicItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetFontItalicItemInfo()); }
        public RibbonButtonItemBuilder InsertFontUnderlineItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetFontUnderlineItemInfo()); }
        public RibbonButtonItemBuilder InsertFontStrikeoutItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetFontStrikeoutItemInfo()); }

        /// <summary>
        /// Borders stays a menu in its Insert form; every Add/Insert pair in this class returns the
        /// same builder type.
        /// </summary>
        public RibbonMenuItemBuilder InsertBordersItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetBordersItemInfo()); }
        /// <summary>
        /// Color boxes placed by index go through InsertColorBoxByInfo with the same info their Add
        /// forms use.
        /// </summary>
        public RibbonColorBoxItemBuilder InsertBackgroundColorItem(int index) { return InsertColorBoxByInfo(index, RibbonItemsData.GetBackgroundColorItemInfo()); }
        public RibbonColorBoxItemBuilder InsertForeColorItem(int index) { return InsertColorBoxByInfo(index, RibbonItemsData.GetForeColorItemInfo()); }
        public RibbonColorBoxItemBuilder InsertBorderLineColorItem(int index) { return InsertColorBoxByInfo(index, RibbonItemsData.GetBorderLineColorItemInfo()); }

        /// <summary>
        /// Each call is independent. Inserting align top at 2 and then align middle at 2 passes 2
        /// both times, so the final order depends on how the base helper places an item at an
        /// occupied position.
        /// </summary>
        public RibbonButtonItemBuilder InsertAlignTopItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetAlignTopItemInfo()); }
        public RibbonButtonItemBuilder InsertAlignMiddleItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetAlignMiddleItemInfo()); }
        public RibbonButtonItemBuilder InsertAlignBottomItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetAlignBottomItemInfo()); }
        public RibbonButtonItemBuilder InsertAlignParagraphLeftItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetAlignParagraphLeftItemInfo()); }
        public RibbonButtonItemBuilder InsertAlignParagraphCenterItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetAlignParagraphCenterItemInfo()); }
        public RibbonButtonItemBuilder InsertAlignParagraphRightItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetAlignParagraphRightItemInfo()); }
        public RibbonButtonItemBuilder InsertDecreaseIndentItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetDecreaseIndentItemInfo()); }
        public RibbonButtonItemBuilder InsertIncreaseIndentItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetIncreaseIndentItemInfo()); }
        public RibbonButtonItemBuilder InsertWrapTextItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetWrapTextItemInfo()); }
        /// <summary>
        /// Merge cells keeps the menu kind in its Insert form, matching its Add form.
        /// </summary>
        public RibbonMenuItemBuilder InsertMergeCellsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetMergeCellsItemInfo()); }

        /// <summary>
        /// The number format Insert methods match their Add counterparts in both control kind and
        /// getter.
        /// </summary>
        public RibbonMenuItemBuilder InsertNumberCurrencyItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetNumberCurrencyItemInfo()); }
        public RibbonButtonItemBuilder InsertPercentageItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetPercentageItemInfo()); }
        public RibbonButtonItemBuilder InsertThousandsSeparatorItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetThousandsSeparatorItemInfo()); }
        public RibbonButtonItemBuilder InsertIncreaseDecimalItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetIncreaseDecimalItemInfo()); }
        public RibbonButtonItemBuilder InsertDecreaseDecimalItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetDecreaseDecimalItemInfo()); }

        /// <summary>
        /// Names such as InsertInsertCellsItem join the Insert operation with the command's own
        /// name, here insert cells; InsertDeleteCellsItem works the same way with delete cells.
        /// </summary>
        public RibbonMenuItemBuilder InsertInsertCellsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetInsertCellsItemInfo()); }
        public RibbonMenuItemBuilder InsertDeleteCellsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetDeleteCellsItemInfo()); }
        public RibbonMenuItemBuilder InsertFormatItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetFormatItemInfo()); }
        public RibbonMenuItemBuilder InsertAutoSumItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetAutoSumItemInfo()); }
        public RibbonMenuItemBuilder InsertFillItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetFillItemInfo()); }
        public RibbonMenuItemBuilder InsertClearItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetClearItemInfo()); }
        /// <summary>
        /// These menu Inserts end the Home group's menus; find and format as table after them stay
        /// buttons.
        /// </summary>
        public RibbonMenuItemBuilder InsertSortAndFilterItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetSortAndFilterItemInfo()); }
        public RibbonButtonItemBuilder InsertFindItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetFindItemInfo()); }
        public RibbonButtonItemBuilder InsertFormatAsTableItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetFormatAsTableItemInfo()); }
        #endregion

        #region Insert
        /// <summary>
        /// Table, picture and hyperlink are added as buttons, while each chart family is a menu
        /// with its own getter.
        /// </summary>
        public RibbonButtonItemBuilder AddInsertTableItem() { return AddButtonByInfo(RibbonItemsData.GetInsertTableItemInfo()); }
        public RibbonButtonItemBuilder AddInsertPictureItem() { return AddButtonByInfo(RibbonItemsData.GetInsertPictureItemInfo()); }
        /// <summary>
        /// Each chart kind (column, line, pie, bar, area, scatter, other) has its own getter, so a
        /// ribbon can offer a subset by adding only some of them.
        /// </summary>
        public RibbonMenuItemBuilder AddInsertColumnChartItem() { return AddMenuByInfo(RibbonItemsData.GetInsertColumnChartItemInfo()); }
        public RibbonMenuItemBuilder AddInsertLineChartItem() { return AddMenuByInfo(RibbonItemsData.GetInsertLineChartItemInfo()); }
        public RibbonMenuItemBuilder AddInsertPieChartItem() { return AddMenuByInfo(RibbonItemsData.GetInsertPieChartItemInfo()); }
        public RibbonMenuItemBuilder AddInsertBarChartItem() { return AddMenuByInfo(RibbonItemsData.GetInsertBarChartItemInfo()); }
        public RibbonMenuItemBuilder AddInsertAreaChartItem() { return AddMenuByInfo(RibbonItemsData.GetInsertAreaChartItemInfo()); }
        public RibbonMenuItemBuilder AddInsertScatterChartItem() { return AddMenuByInfo(RibbonItemsData.GetInsertScatterChartItemInfo()); }
        public RibbonMenuItemBuilder AddInsertOtherChartsItem() { return AddMenuByInfo(RibbonItemsData.GetInsertOtherChartsItemInfo()); }
        public RibbonButtonItemBuilder AddInsertHyperlinkItem() { return AddButtonByInfo(RibbonItemsData.GetInsertHyperlinkItemInfo()); }

        /// <summary>
        /// The doubled prefix again separates operation from command: InsertInsertTableItem(index)
        /// places the insert table button at index.
        /// </summary>
        public RibbonButtonItemBuilder InsertInsertTableItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetInsertTableItemInfo()); }
        public RibbonButtonItemBuilder InsertInsertPictureItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetInsertPictureItemInfo()); }
        /// <summary>
        /// Chart menus placed by index use InsertMenuByInfo with the same getters as the chart Add
        /// methods above.
        /// </summary>
        public RibbonMenuItemBuilder InsertInsertColumnChartItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetInsertColumnChartItemInfo()); }
        public RibbonMenuItemBuilder InsertInsertLineChartItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetInsertLineChartItemInfo()); }
        public RibbonMenuItemBuilder InsertInsertPieChartItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetInsertPieChartItemInfo()); }
        public RibbonMenuItemBuilder InsertInsertBarChartItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetInsertBarChartItemInfo()); }
        public RibbonMenuItemBuilder InsertInsertAreaChartItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetInsertAreaChartItemInfo()); }
        public RibbonMenuItemBuilder InsertInsertScatterChartItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetInsertScatterChartItemInfo()); }
        public RibbonMenuItemBuilder InsertInsertOtherChartsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetInsertOtherChartsItemInfo()); }
        /// <summary>
        /// Hyperlink is a button in both its Add and Insert forms.
        /// </summary>
        public RibbonButtonItemBuilder InsertInsertHyperlinkItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetInsertHyperlinkItemInfo()); }
        #endregion

        #region Formulas
        /// <summary>
        /// The function categories are all menus with separate getters. The calculation options
        /// item is also a menu, while calculate now and calculate sheet are buttons.
        /// </summary>
        public RibbonMenuItemBuilder AddFinancialFunctionsItem() { return AddMenuByInfo(RibbonItemsData.GetFinancialFunctionsItemInfo()); }
        public RibbonMenuItemBuilder AddLogicalFunctionsItem() { return AddMenuByInfo(RibbonItemsData.GetLogicalFunctionsItemInfo()); }
        public RibbonMenuItemBuilder AddTextFunctionsItem() { return AddMenuByInfo(RibbonItemsData.GetTextFunctionsItemInfo()); }
        public RibbonMenuItemBuilder AddDateAndTimeFunctionsItem() { return AddMenuByInfo(RibbonItemsData.GetDateAndTimeFunctionsItemInfo()); }
        public RibbonMenuItemBuilder AddLookupAndReferenceFunctionsItem() { return AddMenuByInfo(RibbonItemsData.GetLookupAndReferenceFunctionsItemInfo()); }
        public RibbonMenuItemBuilder AddMathAndTrigFunctionsItem() { return AddMenuByInfo(RibbonItemsData.GetMathAndTrigFunctionsItemInfo()); }
        public RibbonMenuItemBuilder AddMoreFunctionsItem() { return AddMenuByInfo(RibbonItemsData.GetMoreFunctionsItemInfo()); }
        public RibbonMenuItemBuilder AddCalculationOptionsItem() { return AddMenuByInfo(RibbonItemsData.GetCalculationOptionsItemInfo()); }
        /// <summary>
        /// Calculate now and calculate sheet read different getters and can be placed independently
        /// of the calculation options menu.
        /// </summary>
        public RibbonButtonItemBuilder AddCalculateNowItem() { return AddButtonByInfo(RibbonItemsData.GetCalculateNowItemInfo()); }
        public RibbonButtonItemBuilder AddCalculateSheetItem() { return AddButtonByInfo(RibbonItemsData.GetCalculateSheetItemInfo()); }

        /// <summary>
        /// These Insert forms match the formula Add methods one for one, keeping each command's
        /// kind and getter.
        /// </summary>
        public RibbonMenuItemBuilder InsertFinancialFunctionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetFinancialFunctionsItemInfo()); }
        public RibbonMenuItemBuilder InsertLogicalFunctionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetLogicalFunctionsItemInfo()); }
        public RibbonMenuItemBuilder InsertTextFunctionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetTextFunctionsItemInfo()); }
        public RibbonMenuItemBuilder InsertDateAndTimeFunctionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetDateAndTimeFunctionsItemInfo()); }
        public RibbonMenuItemBuilder InsertLookupAndReferenceFunctionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetLookupAndReferenceFunctionsItemInfo()); }
        public RibbonMenuItemBuilder InsertMathAndTrigFunctionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetMathAndTrigFunctionsItemInfo()); }
        public RibbonMenuItemBuilder InsertMoreFunctionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetMoreFunctionsItemInfo()); }
        public RibbonMenuItemBuilder InsertCalculationOptionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetCalculationOptionsItemInfo()); }
        public RibbonButtonItemBuilder InsertCalculateNowItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetCalculateNowItemInfo()); }
        public RibbonButtonItemBuilder InsertCalculateSheetItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetCalculateSheetItemInfo()); }
        #endregion

        #region Data
        /// <summary>
        /// The Data group offers sort and filter as separate buttons and data validation as a menu,
        /// unlike the single sort and filter menu from the Home group.
        /// </summary>
        public RibbonButtonItemBuilder AddSortAscendingItem() { return AddButtonByInfo(RibbonItemsData.GetSortAscendingItemInfo()); }
        public RibbonButtonItemBuilder AddSortDescendingItem() { return AddButtonByInfo(RibbonItemsData.GetSortDescendingItemInfo()); }
        public RibbonButtonItemBuilder AddFilterItem() { return AddButtonByInfo(RibbonItemsData.GetFilterItemInfo()); }
        public RibbonButtonItemBuilder AddClearFilterItem() { return AddButtonByInfo(RibbonItemsData.GetClearFilterItemInfo()); }
        public RibbonButtonItemBuilder AddReapplyFilterItem() { return AddButtonByInfo(RibbonItemsData.GetReapplyFilterItemInfo()); }
        public RibbonMenuItemBuilder AddDataValidationItem() { return AddMenuByInfo(RibbonItemsData.GetDataValidationItemInfo()); }

        /// <summary>
        /// As elsewhere, the index is forwarded as given: InsertFilterItem(3) passes 3 and the
        /// filter info to InsertButtonByInfo.
        /// </summary>
        public RibbonButtonItemBuilder InsertSortAscendingItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetSortAscendingItemInfo()); }
        public RibbonButtonItemBuilder InsertSortDescendingItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetSortDescendingItemInfo()); }
        public RibbonButtonItemBuilder InsertFilterItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetFilterItemInfo()); }
        public RibbonButtonItemBuilder InsertClearFilterItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetClearFilterItemInfo()); }
        public RibbonButtonItemBuilder InsertReapplyFilterItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetReapplyFilterItemInfo()); }
        public RibbonMenuItemBuilder InsertDataValidationItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetDataValidationItemInfo()); }
        #endregion

        #region Review
        /// <summary>
        /// The four comment commands are buttons with separate getters for new, edit, delete and
        /// show or hide.
        /// </summary>
        public RibbonButtonItemBuilder AddNewCommentItem() { return AddButtonByInfo(RibbonItemsData.GetNewCommentItemInfo()); }
        public RibbonButtonItemBuilder AddEditCommentItem() { return AddButtonByInfo(RibbonItemsData.GetEditCommentItemInfo()); }
        public RibbonButtonItemBuilder AddDeleteCommentItem() { return AddButtonByInfo(RibbonItemsData.GetDeleteCommentItemInfo()); }
        public RibbonButtonItemBuilder AddShowHideCommentItem() { return AddButtonByInfo(RibbonItemsData.GetShowHideCommentItemInfo()); }

        /// <summary>
        /// These Insert forms use the same getters as the comment Add methods just above.
        /// </summary>
        public RibbonButtonItemBuilder InsertNewCommentItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetNewCommentItemInfo()); }
        public RibbonButtonItemBuilder InsertEditCommentItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetEditCommentItemInfo()); }
        public RibbonButtonItemBuilder InsertDeleteCommentItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetDeleteCommentItemInfo()); }
        public RibbonButtonItemBuilder InsertShowHideCommentItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetShowHideCommentItemInfo()); }
        #endregion

        #region View
        /// <summary>
        /// Gridlines, headings and full screen are buttons; freeze panes is the only menu in this
        /// group.
        /// </summary>
        public RibbonButtonItemBuilder AddGridlinesItem() { return AddButtonByInfo(RibbonItemsData.GetGridlinesItemInfo()); }
        public RibbonButtonItemBuilder AddHeadingsItem() { return AddButtonByInfo(RibbonItemsData.GetHeadingsItemInfo()); }
        public RibbonButtonItemBuilder AddFullScreenItem() { return AddButtonByInfo(RibbonItemsData.GetFullScreenItemInfo()); }
        public RibbonMenuItemBuilder AddFreezePanesItem() { return AddMenuByInfo(RibbonItemsData.GetFreezePanesItemInfo()); }

        /// <summary>
        /// These Insert forms mirror the View Add methods, with freeze panes again a menu.
        /// </summary>
        public RibbonButtonItemBuilder InsertGridlinesItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetGridlinesItemInfo()); }
        public RibbonButtonItemBuilder InsertHeadingsItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetHeadingsItemInfo()); }
        public RibbonButtonItemBuilder InsertFullScreenItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetFullScreenItemInfo()); }
        public RibbonMenuItemBuilder InsertFreezePanesItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetFreezePanesItemInfo()); }
        #endregion

        #region Chart
        /// <summary>
        /// Chart type, switch row and column, select data, layout and style are buttons. The title,
        /// axis, legend, data label and gridline items below are menus.
        /// </summary>
        public RibbonButtonItemBuilder AddChartTypeItem() { return AddButtonByInfo(RibbonItemsData.GetChartTypeItemInfo()); }
        public RibbonButtonItemBuilder AddChartSwitchRowColumnItem() { return AddButtonByInfo(RibbonItemsData.GetChartSwitchRowColumnItemInfo()); }
        public RibbonButtonItemBuilder AddChartSelectDataItem() { return AddButtonByInfo(RibbonItemsData.GetChartSelectDataItemInfo()); }
        public RibbonButtonItemBuilder AddChartLayoutItem() { return AddButtonByInfo(RibbonItemsData.GetChartLayoutItemInfo()); }
        public RibbonButtonItemBuilder AddChartStyleItem() { return AddButtonByInfo(RibbonItemsData.GetChartStyleItemInfo()); }

        /// <summary>
        /// These Insert forms use the same getters as the chart button Add methods above.
        /// </summary>
        public RibbonButtonItemBuilder InsertChartTypeItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetChartTypeItemInfo()); }
        public RibbonButtonItemBuilder InsertChartSwitchRowColumnItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetChartSwitchRowColumnItemInfo()); }
        public RibbonButtonItemBuilder InsertChartSelectDataItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetChartSelectDataItemInfo()); }
        public RibbonButtonItemBuilder InsertChartLayoutItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetChartLayoutItemInfo()); }
        public RibbonButtonItemBuilder InsertChartStyleItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetChartStyleItemInfo()); }

        /// <summary>
        /// Unlike the other groups, the chart element menus declare their Add and Insert forms back
        /// to back, not in separate blocks.
        /// </summary>
        public RibbonMenuItemBuilder AddChartTitleItem() { return AddMenuByInfo(RibbonItemsData.GetChartTitleItemInfo()); }
        public RibbonMenuItemBuilder AddChartAxisTitlesItem() { return AddMenuByInfo(RibbonItemsData.GetChartAxisTitlesItemInfo()); }
        public RibbonMenuItemBuilder AddChartLegendItem() { return AddMenuByInfo(RibbonItemsData.GetChartLegendItemInfo()); }
        public RibbonMenuItemBuilder AddChartDataLabelsItem() { return AddMenuByInfo(RibbonItemsData.GetChartDataLabelsItemInfo()); }
        public RibbonMenuItemBuilder AddChartAxesItem() { return AddMenuByInfo(RibbonItemsData.GetChartAxesItemInfo()); }
        public RibbonMenuItemBuilder AddChartGridlinesItem() { return AddMenuByInfo(RibbonItemsData.GetChartGridlinesItemInfo()); }
        public RibbonMenuItemBuilder InsertChartTitleItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetChartTitleItemInfo()); }
        public RibbonMenuItemBuilder InsertChartAxisTitlesItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetChartAxisTitlesItemInfo()); }
        public RibbonMenuItemBuilder InsertChartLegendItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetChartLegendItemInfo()); }
        public RibbonMenuItemBuilder InsertChartDataLabelsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetChartDataLabelsItemInfo()); }
        public RibbonMenuItemBuilder InsertChartAxesItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetChartAxesItemInfo()); }
        public RibbonMenuItemBuilder InsertChartGridlinesItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetChartGridlinesItemInfo()); }

        /// <summary>
        /// The chart bring forward and send backward items read GetObjectBringForwardItemInfo and
        /// GetObjectSendBackwardItemInfo, the same getters the Picture group uses. For a chart and
        /// a picture these calls therefore hand identical info to the menu helper, and changing
        /// either getter affects both groups.
        /// </summary>
        public RibbonMenuItemBuilder AddChartBringForwardItem() { return AddMenuByInfo(RibbonItemsData.GetObjectBringForwardItemInfo()); }
        public RibbonMenuItemBuilder AddChartSendBackwardItem() { return AddMenuByInfo(RibbonItemsData.GetObjectSendBackwardItemInfo()); }

        public RibbonMenuItemBuilder InsertChartBringForwardItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetObjectBringForwardItemInfo()); }
        public RibbonMenuItemBuilder InsertChartSendBackwardItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetObjectSendBackwardItemInfo()); }
        #endregion

        #region Picture
        /// <summary>
        /// AddPictureBringForwardItem and AddChartBringForwardItem make the same helper call with
        /// info from the same getter and differ only in name. The send backward pair behaves the
        /// same way.
        /// </summary>
        public RibbonMenuItemBuilder AddPictureBringForwardItem() { return AddMenuByInfo(RibbonItemsData.GetObjectBringForwardItemInfo()); }
        public RibbonMenuItemBuilder AddPictureSendBackwardItem() { return AddMenuByInfo(RibbonItemsData.GetObjectSendBackwardItemInfo()); }

        /// <summary>
        /// The Insert forms also share the object getters, so InsertPictureSendBackwardItem(1) and
        /// InsertChartSendBackwardItem(1) make identical helper calls.
        /// </summary>
        public RibbonMenuItemBuilder InsertPictureBringForwardItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetObjectBringForwardItemInfo()); }
        public RibbonMenuItemBuilder InsertPictureSendBackwardItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetObjectSendBackwardItemInfo()); }
        #endregion

        #region Table
        /// <summary>
        /// Convert to range and modify style are buttons, while style options is a menu, so their
        /// return types differ.
        /// </summary>
        public RibbonButtonItemBuilder AddTableConvertToRangeItem() { return AddButtonByInfo(RibbonItemsData.GetTableConvertToRangeItemInfo()); }
        public RibbonMenuItemBuilder AddTableStyleOptionsItem() { return AddMenuByInfo(RibbonItemsData.GetTableStyleOptionsItemInfo()); }
        public RibbonButtonItemBuilder AddTableModifyStyleItem() { return AddButtonByInfo(RibbonItemsData.GetTableModifyStyleItemInfo()); }

        /// <summary>
        /// The table Insert forms keep the same mix of button, menu and button, each forwarding its
        /// index as given.
        /// </summary>
        public RibbonButtonItemBuilder InsertTableConvertToRangeItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetTableConvertToRangeItemInfo()); }
        public RibbonMenuItemBuilder InsertTableStyleOptionsItem(int index) { return InsertMenuByInfo(index, RibbonItemsData.GetTableStyleOptionsItemInfo()); }
        public RibbonButtonItemBuilder InsertTableModifyStyleItem(int index) { return InsertButtonByInfo(index, RibbonItemsData.GetTableModifyStyleItemInfo()); }
        #endregion
    }
}
