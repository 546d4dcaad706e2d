/*
 * Builds, in code, the default layout of the spreadsheet ribbon as plain data: regular tabs,
 * context tab categories, and the button and select-box items inside them. Control flows downward.
 * GetDefaultTabs and GetDefaultContextTabsCategories call one tab builder per tab, each tab
 * builder lists item builders in display order, and each item builder pairs a string id with a
 * command id. No field or cache is kept, so every call returns newly built collections and callers
 * may change them without affecting later calls.
 */
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal;

public static partial class RibbonItemsData {
	/// <summary>
	/// The six regular tabs appear in this collection order, Home through View, so reordering these
	/// calls reorders the ribbon.
	/// </summary>
	public static Collection<RibbonTabInfo> GetDefaultTabs() {
		return new Collection<RibbonTabInfo> {
			GetHomeTabInfo(),
			GetInsertTabInfo(),
			GetFormulasTabInfo(),
			GetDataTabInfo(),
			GetReviewTabInfo(),
			GetViewTabInfo(),
		};
	}
	/// <summary>
	/// Returns the three context categories for charts, pictures and tables, each built by its own
	/// method so it can also be fetched on its own.
	/// </summary>
	public static Collection<RibbonContextTabCategoryInfo> GetDefaultContextTabsCategories() {
		return new Collection<RibbonContextTabCategoryInfo> {
			GetChartContextTabCategoryInfo(),
			GetPictureContextTabCategoryInfo(),
			GetTableContextTabCategoryInfo(),
		};
	}
	/// <summary>
	/// The chart category is the only one with several tabs: Design, Layout and Format, in that
	/// order under the "ChartTools" name.
	/// </summary>
	public static RibbonContextTabCategoryInfo GetChartContextTabCategoryInfo() {
		return new RibbonContextTabCategoryInfo("ChartTools",
		                                        new Collection<RibbonTabInfo> {
			                                        GetChartDesignTabInfo(),
			                                        GetChartLayoutTabInfo(),
			                                        GetChartFormatTabInfo(),
		                                        });
	}
	/// <summary>
	/// Picture and table categories each wrap a single tab, still inside a Collection so all
	/// categories share one shape.
	/// </summary>
	public static RibbonContextTabCategoryInfo GetPictureContextTabCategoryInfo() {
		return new RibbonContextTabCategoryInfo("PictureTools", new Collection<RibbonTabInfo> { GetPictureFormatTabInfo() });
	}
	public static RibbonContextTabCategoryInfo GetTableContextTabCategoryInfo() {
		return new RibbonContextTabCategoryInfo("TableTools", new Collection<RibbonTabInfo> { GetTableDesignTabInfo() });
	}
	/// <summary>
	/// The Home tab lists its items one after another in ribbon order. AutoSum is also listed on
	/// the Formulas tab, so the same command has a button on both tabs.
	/// </summary>
	public static RibbonTabInfo GetHomeTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetUndoItemInfo(),
			GetRedoItemInfo(),
			GetPrintItemInfo(),
			GetCutItemInfo(),
			GetCopyItemInfo(),
			GetPasteItemInfo(),
			GetFontNameItemInfo(),
			GetFontSizeItemInfo(),
			GetIncreaseFontSizeItemInfo(),
			GetDecreaseFontSizeItemInfo(),
			GetFontBoldItemInfo(),
			GetFontItalicItemInfo(),
			GetFontUnderlineItemInfo(),
			GetFontStrikeoutItemInfo(),
			GetBordersItemInfo(),
			GetBackgroundColorItemInfo(),
			GetForeColorItemInfo(),
			GetBorderLineColorItemInfo(),
			GetAlignTopItemInfo(),
			GetAlignMiddleItemInfo(),
			GetAlignBottomItemInfo(),
			GetAlignParagraphLeftItemInfo(),
			GetAlignParagraphCenterItemInfo(),
			GetAlignParagraphRightItemInfo(),
			GetDecreaseIndentItemInfo(),
			GetIncreaseIndentItemInfo(),
			GetWrapTextItemInfo(),
			GetMergeCellsItemInfo(),
			GetNumberCurrencyItemInfo(),
			GetPercentageItemInfo(),
			GetThousandsSeparatorItemInfo(),
			GetIncreaseDecimalItemInfo(),
			GetDecreaseDecimalItemInfo(),
			GetInsertCellsItemInfo(),
			GetDeleteCellsItemInfo(),
			GetFormatItemInfo(),
			GetAutoSumItemInfo(),
			GetFillItemInfo(),
			GetClearItemInfo(),
			GetSortAndFilterItemInfo(),
			GetFindItemInfo(),
			GetFormatAsTableItemInfo(),
		};
		// The tab is built from a dotted string id, a plain caption and the item list, the same
		// argument pattern used by every tab builder here.
		return GetRibbonTabInfo("SyvoRiaStringId.Caption_PageHome", "Home", ribbonItems);
	}

	/// <summary>
	/// Insert holds table, picture, six chart-type entries and hyperlink, and uses a string id from
	/// the ASPxSpreadsheet set rather than the SyvoRia set.
	/// </summary>
	public static RibbonTabInfo GetInsertTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetInsertTableItemInfo(),
			GetInsertPictureItemInfo(),
			GetInsertColumnChartItemInfo(),
			GetInsertLineChartItemInfo(),
			GetInsertPieChartItemInfo(),
			GetInsertBarChartItemInfo(),
			GetInsertAreaChartItemInfo(),
			GetInsertScatterChartItemInfo(),
			GetInsertOtherChartsItemInfo(),
			GetInsertHyperlinkItemInfo(),
		};
		return GetRibbonTabInfo("ASPxSpreadsheetStringId.ButtonInsert", "Insert", ribbonItems);
	}

	/// <summary>
	/// AutoSum is rebuilt here through its own builder call rather than shared with the Home tab's
	/// collection.
	/// </summary>
	public static RibbonTabInfo GetFormulasTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetAutoSumItemInfo(),
			GetFinancialFunctionsItemInfo(),
			GetLogicalFunctionsItemInfo(),
			GetTextFunctionsItemInfo(),
			GetDateAndTimeFunctionsItemInfo(),
			GetLookupAndReferenceFunctionsItemInfo(),
			GetMathAndTrigFunctionsItemInfo(),
			GetMoreFunctionsItemInfo(),
			GetCalculationOptionsItemInfo(),
			GetCalculateNowItemInfo(),
			GetCalculateSheetItemInfo(),
		};
		return GetRibbonTabInfo("ASPxSpreadsheetStringId.FindAndReplace_LookIn_Formulas", "Formulas", ribbonItems);
	}

	/// <summary>
	/// Data tab items run from the sort and filter commands to data validation.
	/// </summary>
	public static RibbonTabInfo GetDataTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetSortAscendingItemInfo(),
			GetSortDescendingItemInfo(),
			GetFilterItemInfo(),
			GetClearFilterItemInfo(),
			GetReapplyFilterItemInfo(),
			GetDataValidationItemInfo(),
		};
		return GetRibbonTabInfo("ASPxSpreadsheetStringId.DataValidation_Settings_Data", "Data", ribbonItems);
	}
	public static RibbonTabInfo GetReviewTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetNewCommentItemInfo(),
			GetEditCommentItemInfo(),
			GetDeleteCommentItemInfo(),
			GetShowHideCommentItemInfo(),
		};
		return GetRibbonTabInfo("SyvoRiaStringId.Caption_PageReview", "Review", ribbonItems);
	}
	/// <summary>
	/// The View tab covers gridlines, headings, full screen and freeze panes.
	/// </summary>
	public static RibbonTabInfo GetViewTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetGridlinesItemInfo(),
			GetHeadingsItemInfo(),
			GetFullScreenItemInfo(),
			GetFreezePanesItemInfo(),
		};
		return GetRibbonTabInfo("ASPxSpreadsheetStringId.ViewGroup_Title", "View", ribbonItems);
	}
	/// <summary>
	/// The chart Design tab and the table Design tab share the caption "Design" but pass different
	/// string ids, which keeps them apart.
	/// </summary>
	public static RibbonTabInfo GetChartDesignTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetChartTypeItemInfo(),
			GetChartSwitchRowColumnItemInfo(),
			GetChartSelectDataItemInfo(),
			GetChartLayoutItemInfo(),
			GetChartStyleItemInfo(),
		};
		return GetRibbonTabInfo("SyvoRiaStringId.Caption_PageChartsDesign", "Design", ribbonItems);
	}
	public static RibbonTabInfo GetChartLayoutTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetChartTitleItemInfo(),
			GetChartAxisTitlesItemInfo(),
			GetChartLegendItemInfo(),
			GetChartDataLabelsItemInfo(),
			GetChartAxesItemInfo(),
			GetChartGridlinesItemInfo(),
		};
		return GetRibbonTabInfo("SyvoRiaStringId.Caption_PageChartsLayout", "Layout", ribbonItems);
	}
	/// <summary>
	/// The chart Format tab and the picture Format tab are built the same way from the same two
	/// ordering items and the same string id and caption. A change to one should usually be made to
	/// the other.
	/// </summary>
	public static RibbonTabInfo GetChartFormatTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetObjectBringForwardItemInfo(),
			GetObjectSendBackwardItemInfo(),
		};
		return GetRibbonTabInfo("SyvoRiaStringId.Caption_PageFormat", "Format", ribbonItems);
	}
	public static RibbonTabInfo GetPictureFormatTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetObjectBringForwardItemInfo(),
			GetObjectSendBackwardItemInfo(),
		};
		return GetRibbonTabInfo("SyvoRiaStringId.Caption_PageFormat", "Format", ribbonItems);
	}
	/// <summary>
	/// The table Design tab offers conversion to a range plus style options and style modification.
	/// </summary>
	public static RibbonTabInfo GetTableDesignTabInfo() {
		Collection<RibbonItemInfo> ribbonItems = new Collection<RibbonItemInfo> {
			GetTableConvertToRangeItemInfo(),
			GetTableStyleOptionsItemInfo(),
			GetTableModifyStyleItemInfo(),
		};
		return GetRibbonTabInfo("SyvoRiaStringId.Caption_TableToolsDesignPage", "Design", ribbonItems);
	}
	/// <summary>
	/// Undo and Redo take ids from SpreadsheetCommandId, while Print, Cut, Copy and Paste take ids
	/// from WebSpreadsheetCommandID. The two enums are mixed freely throughout this class.
	/// </summary>
	public static RibbonButtonItemInfo GetUndoItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_UndoDescription", SpreadsheetCommandId.FileUndo);
	}
	public static RibbonButtonItemInfo GetRedoItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_RedoDescription", SpreadsheetCommandId.FileRedo);
	}
	/// <summary>
	/// The Print button uses a page-setup print-group string id as its text key.
	/// </summary>
	public static RibbonButtonItemInfo GetPrintItemInfo() {
		return GetRibbonButtonItem("ASPxSpreadsheetStringId.PageSetup_SheetTab_PrintGroup", WebSpreadsheetCommandID.Print);
	}
	public static RibbonButtonItemInfo GetCutItemInfo() {
		// Cut passes true as a third argument, while Copy and Paste pass only two, so Cut is the
		// one clipboard button that differs in that flag.
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_CutSelection", WebSpreadsheetCommandID.CutWebCommand, true);
	}
	public static RibbonButtonItemInfo GetCopyItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_CopySelection", WebSpreadsheetCommandID.CopyWebCommand);
	}
	public static RibbonButtonItemInfo GetPasteItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_Paste", WebSpreadsheetCommandID.Paste);
	}
	/// <summary>
	/// Select boxes carry no string id: their Name comes from the command id through
	/// GetCommandName, and their entries come from DataSource.
	/// </summary>
	public static RibbonSelectBoxItemInfo GetFontNameItemInfo() {
		var result = new RibbonSelectBoxItemInfo();
		result.Name = GetCommandName(WebSpreadsheetCommandID.FormatFontNameWebCommand);
		result.BeginGroup = true;
		// Width is a fixed 130 for font names, against 70 for font sizes, since names are longer
		// than the numeric sizes.
		result.Width = 130;
		result.DataSource = GetFontNameSubItems();
		return result;
	}
	/// <summary>
	/// Font size also sets BeginGroup to true, so the name box and the size box are each marked to
	/// begin a group.
	/// </summary>
	public static RibbonSelectBoxItemInfo GetFontSizeItemInfo() {
		var result = new RibbonSelectBoxItemInfo();
		result.Name = GetCommandName(WebSpreadsheetCommandID.FormatFontSizeWebCommand);
		result.BeginGroup = true;
		result.Width = 70;
		result.DataSource = GetFontSizeSubItems();
		return result;
	}
	/// <summary>
	/// Increase Font Size passes true as its third argument, while Decrease Font Size passes none.
	/// </summary>
	public static RibbonButtonItemInfo GetIncreaseFontSizeItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_IncreaseFontSize", SpreadsheetCommandId.FormatIncreaseFontSize, true);
	}
	public static RibbonButtonItemInfo GetDecreaseFontSizeItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_DecreaseFontSize", SpreadsheetCommandId.FormatDecreaseFontSize);
	}
	public static RibbonButtonItemInfo GetFontBoldItemInfo() {
		// Bold, Italic, Underline and Strikeout each pass false then true as the third and fourth
		// arguments, the only calls here that use a fourth argument.
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_ToggleFontBold", SpreadsheetCommandId.FormatFontBold, false, true);
	}
	public static RibbonButtonItemInfo GetFontItalicItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_ToggleFontItalic", SpreadsheetCommandId.FormatFontItalic, false, true);
	}
	public static RibbonButtonItemInfo GetFontUnderlineItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_ToggleFontUnderline", SpreadsheetCommandId.FormatFontUnderline, false, true);
	}
	public static RibbonButtonItemInfo GetFontStrikeoutItemInfo() {
		return GetRibbonButtonItem("OfficeStringId.MenuCmd_ToggleFontStrikeout", SpreadsheetCommandId.FormatFontStrikeout, false, true);
	}
}
