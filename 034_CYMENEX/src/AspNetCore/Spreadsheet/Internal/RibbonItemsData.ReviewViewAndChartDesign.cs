/*
 * Builds the descriptions of ribbon buttons and drop-down menus for spreadsheet data, review, view
 * and chart design commands. Simple buttons go through GetRibbonButtonItem with a localization id
 * and a command id, always with toggle and newLine set to false. Items needing other settings are
 * built directly with object initializers instead. In those items, Name comes from GetCommandName
 * and Icon from GetIconName or GetPrefixedIconName. Menus hold a Collection of
 * RibbonMenuSubItemInfo, and a sub item may carry its own Items, which nests one menu inside
 * another. The methods keep no shared state, and the initializer-built ones return a new object on
 * each call.
 */
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static partial class RibbonItemsData {
		/// <summary>
		/// Uses the shared button helper, so this item's caption, command name and icon all come
		/// from the same SpreadsheetCommandId.
		/// </summary>
		public static RibbonButtonItemInfo GetReapplyFilterItemInfo() {
			return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_DataFilterReApply", SpreadsheetCommandId.DataFilterReApply,
				toggle: false, newLine: false);
		}
		/// <summary>
		/// BeginGroup true starts a new group of ribbon items at this menu. The parent has an Icon
		/// but no Name, so only the three sub items carry commands: apply validation, circle
		/// invalid data, then clear the circles.
		/// </summary>
		public static RibbonMenuItemInfo GetDataValidationItemInfo() {
			RibbonMenuItemInfo dataValidationInfo = new RibbonMenuItemInfo {
				LocalizationId = "ASPxSpreadsheetStringId.DataValidation",
				Icon = GetIconName(WebSpreadsheetCommandID.ApplyDataValidation),
				BeginGroup = true,
				Items = new Collection<RibbonMenuSubItemInfo> {
					new RibbonMenuSubItemInfo { 
						// This first entry reuses the parent's localization id and icon, so the
						// menu's top entry looks like the menu itself.
						LocalizationId = "ASPxSpreadsheetStringId.DataValidation", 
						Name = GetCommandName(WebSpreadsheetCommandID.ApplyDataValidation), 
						Icon = GetIconName(WebSpreadsheetCommandID.ApplyDataValidation),
					},
					new RibbonMenuSubItemInfo { 
						LocalizationId = "SyvoRiaStringId.MenuCmd_DataValidationCircleInvalidData", 
						Name = GetCommandName(SpreadsheetCommandId.DataToolsCircleInvalidData), 
						Icon = GetIconName(SpreadsheetCommandId.DataToolsCircleInvalidData)
					},
					new RibbonMenuSubItemInfo { 
						LocalizationId = "SyvoRiaStringId.MenuCmd_DataValidationClearValidationCircle", 
						Name = GetCommandName(SpreadsheetCommandId.DataToolsClearValidationCircles), 
						Icon = GetIconName(SpreadsheetCommandId.DataToolsClearValidationCircles)
					}
				}
			};
			return dataValidationInfo;
		}
		/// <summary>
		/// Insert takes a WebSpreadsheetCommandID, while edit, delete and show/hide below take
		/// SpreadsheetCommandId values, and all four are passed to the same helper.
		/// </summary>
		public static RibbonButtonItemInfo GetNewCommentItemInfo() {
			return GetRibbonButtonItem("OfficeStringId.MenuCmd_InsertComment", WebSpreadsheetCommandID.CommentInsert,
				toggle: false, newLine: false);
		}
		public static RibbonButtonItemInfo GetEditCommentItemInfo() {
			return GetRibbonButtonItem("OfficeStringId.MenuCmd_EditComment", SpreadsheetCommandId.ReviewEditComment,
				toggle: false, newLine: false);
		}
		public static RibbonButtonItemInfo GetDeleteCommentItemInfo() {
			return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_ReviewDeleteCommentContextMenuItem", SpreadsheetCommandId.ReviewDeleteComment,
				toggle: false, newLine: false);
		}
		/// <summary>
		/// The show/hide entry is still built with toggle false, so it is a plain button rather
		/// than a toggle.
		/// </summary>
		public static RibbonButtonItemInfo GetShowHideCommentItemInfo() {
			return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_ReviewShowHideComment", SpreadsheetCommandId.ReviewShowHideComment,
				toggle: false, newLine: false);
		}
		/// <summary>
		/// Built directly rather than through the helper so that IsToggleMode can be true. No Icon
		/// is set, so the button relies on its caption alone.
		/// </summary>
		public static RibbonButtonItemInfo GetGridlinesItemInfo() {
			RibbonButtonItemInfo item = new RibbonButtonItemInfo() {
				LocalizationId = "SyvoRiaStringId.MenuCmd_ViewShowGridlines",
				Name = GetCommandName(SpreadsheetCommandId.ViewShowGridlines),
				IsToggleMode = true
			};
			return item;
		}
		/// <summary>
		/// Also a toggle with no icon. The caption comes from the page setup print headings string
		/// id, while Name comes from ViewShowHeadings.
		/// </summary>
		public static RibbonButtonItemInfo GetHeadingsItemInfo() {
			RibbonButtonItemInfo item = new RibbonButtonItemInfo() {
				LocalizationId = "SyvoRiaStringId.MenuCmd_PageSetupPrintHeadings",
				Name = GetCommandName(SpreadsheetCommandId.ViewShowHeadings),
				IsToggleMode = true
			};
			return item;
		}
		/// <summary>
		/// Has no command id. Name is the literal "c1", and the icon comes from the prefixed
		/// "FullScreen" name. BeginGroup true separates it from the items before it.
		/// </summary>
		public static RibbonButtonItemInfo GetFullScreenItemInfo() {
			RibbonButtonItemInfo item = new RibbonButtonItemInfo() {
				LocalizationId = "ASPxSpreadsheetStringId.FullScreenCommand_Text",
				Icon = GetPrefixedIconName("FullScreen"),
				Name = "c1",
				BeginGroup = true
			};
			return item;
		}
		/// <summary>
		/// The parent sets BeginGroup and a group icon but no Name, so choosing a command requires
		/// opening the menu. Unfreeze uses a SpreadsheetCommandId. The three freeze entries use
		/// WebSpreadsheetCommandID values for both Name and Icon.
		/// </summary>
		public static RibbonMenuItemInfo GetFreezePanesItemInfo() {
			RibbonMenuItemInfo info = new RibbonMenuItemInfo {
				LocalizationId = "SyvoRiaStringId.MenuCmd_ViewFreezePanes",
				Icon = GetIconName(SpreadsheetCommandId.ViewFreezePanesCommandGroup),
				BeginGroup = true,
				Items = new Collection<RibbonMenuSubItemInfo> {
					new RibbonMenuSubItemInfo { 
						// Unfreeze is listed first, ahead of freeze panes, freeze top row and
						// freeze first column, and that list order is the order the entries appear
						// in.
						LocalizationId = "SyvoRiaStringId.MenuCmd_ViewUnfreezePanes",
						Name = GetCommandName(SpreadsheetCommandId.ViewUnfreezePanes),
						Icon = GetIconName(SpreadsheetCommandId.ViewUnfreezePanes)
					},
					new RibbonMenuSubItemInfo {
						LocalizationId = "SyvoRiaStringId.MenuCmd_ViewFreezePanes",
						Name = GetCommandName(WebSpreadsheetCommandID.FreezePanesWebCommand),
						Icon = GetIconName(WebSpreadsheetCommandID.FreezePanesWebCommand)
					},
					new RibbonMenuSubItemInfo {
						LocalizationId = "SyvoRiaStringId.MenuCmd_ViewFreezeTopRow",
						Name = GetCommandName(WebSpreadsheetCommandID.FreezeRowWebCommand),
						Icon = GetIconName(WebSpreadsheetCommandID.FreezeRowWebCommand)
					},
					new RibbonMenuSubItemInfo {
						LocalizationId = "SyvoRiaStringId.MenuCmd_ViewFreezeFirstColumn",
						Name = GetCommandName(WebSpreadsheetCommandID.FreezeColumnWebCommand),
						Icon = GetIconName(WebSpreadsheetCommandID.FreezeColumnWebCommand)
					}
				}
			};
			return info;
		}
		/// <summary>
		/// Change type and select data use WebSpreadsheetCommandID, while switch row/column in
		/// between uses SpreadsheetCommandId. All three go through the same helper.
		/// </summary>
		public static RibbonButtonItemInfo GetChartTypeItemInfo() {
			return GetRibbonButtonItem("ASPxSpreadsheetStringId.ChangeChartType", WebSpreadsheetCommandID.ChartChangeType,
				toggle: false, newLine: false);
		}
		public static RibbonButtonItemInfo GetChartSwitchRowColumnItemInfo() {
			return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_ChartSwitchRowColumnCommand", SpreadsheetCommandId.ChartSwitchRowColumn,
				toggle: false, newLine: false);
		}
		public static RibbonButtonItemInfo GetChartSelectDataItemInfo() {
			return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_ChartSelectData", WebSpreadsheetCommandID.ChartSelectData,
				toggle: false, newLine: false);
		}
		/// <summary>
		/// The icon comes from a prefixed name rather than from the ModifyChartLayout command id.
		/// The caption is the layouts group caption, not a command caption.
		/// </summary>
		public static RibbonButtonItemInfo GetChartLayoutItemInfo() {
			RibbonButtonItemInfo info = new RibbonButtonItemInfo {
				LocalizationId = "SyvoRiaStringId.Caption_GroupChartsDesignLayouts",
				Name = GetCommandName(WebSpreadsheetCommandID.ModifyChartLayout),
				Icon = GetPrefixedIconName("ChartChangeLayout")
			};
			return info;
		}
		/// <summary>
		/// Built the same way as the layout button, with a prefixed icon and the styles group
		/// caption.
		/// </summary>
		public static RibbonButtonItemInfo GetChartStyleItemInfo() {
			RibbonButtonItemInfo info = new RibbonButtonItemInfo {
				LocalizationId = "SyvoRiaStringId.Caption_GroupChartsDesignStyles",
				Name = GetCommandName(WebSpreadsheetCommandID.ModifyChartStyle),
				Icon = GetPrefixedIconName("ChartChangeStyle"),
			};
			return info;
		}
		/// <summary>
		/// A flat menu with three title choices. The parent carries only a caption and the group
		/// icon, so each choice is a sub item with its own command.
		/// </summary>
		public static RibbonMenuItemInfo GetChartTitleItemInfo() {
			RibbonMenuItemInfo info = new RibbonMenuItemInfo {
				LocalizationId = "SyvoRiaStringId.MenuCmd_ChartTitleCommandGroup",
				Icon = GetIconName(SpreadsheetCommandId.ChartTitleCommandGroup),
				Items = new Collection<RibbonMenuSubItemInfo> {
					new RibbonMenuSubItemInfo {
						// The "None" caption reuses the table style "none" string id rather than a
						// chart-specific one.
						LocalizationId = "SyvoRiaStringId.Caption_TableStyleNameIsNone",
						Name = GetCommandName(SpreadsheetCommandId.ChartTitleNone),
						Icon = GetIconName(SpreadsheetCommandId.ChartTitleNone),
					},
					new RibbonMenuSubItemInfo {
						LocalizationId = "SyvoRiaStringId.MenuCmd_ChartTitleCenteredOverlayCommand",
						Name = GetCommandName(SpreadsheetCommandId.ChartTitleCenteredOverlay),
						Icon = GetIconName(SpreadsheetCommandId.ChartTitleCenteredOverlay),
					},
					new RibbonMenuSubItemInfo {
						LocalizationId = "SyvoRiaStringId.MenuCmd_ChartTitleAboveCommand",
						Name = GetCommandName(SpreadsheetCommandId.ChartTitleAbove),
						Icon = GetIconName(SpreadsheetCommandId.ChartTitleAbove),
					},
				}
			};
			return info;
		}
		/// <summary>
		/// Two levels deep: the horizontal and vertical group entries have Icon and Items but no
		/// Name, so only the innermost entries run commands. The horizontal group has two leaves
		/// and the vertical group has four.
		/// </summary>
		public static RibbonMenuItemInfo GetChartAxisTitlesItemInfo() {
			RibbonMenuItemInfo info = new RibbonMenuItemInfo {
				LocalizationId = "SyvoRiaStringId.MenuCmd_ChartAxisTitlesCommandGroup",
				Icon = GetIconName(SpreadsheetCommandId.ChartAxisTitlesCommandGroup),
				Items = new Collection<RibbonMenuSubItemInfo> {
					new RibbonMenuSubItemInfo {
						LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisTitleCommandGroup",
						Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisTitleCommandGroup),
						Items = new Collection<RibbonMenuSubItemInfo> {
							new RibbonMenuSubItemInfo {
								// As in the chart title menu, "None" borrows the table style
								// caption id.
								LocalizationId = "SyvoRiaStringId.Caption_TableStyleNameIsNone",
								Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisTitleNone),
								Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisTitleNone)
							},
							new RibbonMenuSubItemInfo {
								LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisTitleBelowCommand",
								Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisTitleBelow),
								Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisTitleBelow)
							}
						}
					},
					new RibbonMenuSubItemInfo {
						LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryVerticalAxisTitleCommandGroup",
						Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleCommandGroup),
						Items = new Collection<RibbonMenuSubItemInfo> {
							new RibbonMenuSubItemInfo {
								// The same borrowed "None" caption as the horizontal group, with
								// the ChartPrimaryVerticalAxisTitleNone command.
								LocalizationId = "SyvoRiaStringId.Caption_TableStyleNameIsNone",
								Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleNone),
								Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleNone)
							},
							new RibbonMenuSubItemInfo {
								LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryVerticalAxisTitleRotatedCommand",
								Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleRotated),
								Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleRotated)
							},
							new RibbonMenuSubItemInfo {
								LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryVerticalAxisTitleVerticalCommand",
								Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleVertical),
								Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleVertical)
							},
							new RibbonMenuSubItemInfo {
								LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryVerticalAxisTitleHorizontalCommand",
								Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleHorizontal),
								Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleHorizontal)
							}
						}
					}
				}
			};
			return info;
		}
	}
}
