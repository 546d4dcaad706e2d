/*
 * Builds the ribbon item descriptions for header and footer editing and for table design: number
 * boxes, buttons, select boxes, color boxes and drop-down menus. Each static getter is
 * expression-bodied, so every call builds a new object graph, and callers can change the result
 * without touching what other calls return. Each item's Name is a RichEditClientCommand value
 * converted with ToStr, and most items carry a LocalizationId string key for their caption.
 * BeginGroup is set on many items and sub-items to mark where a new group starts.
 */
using System;
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.RichEdit.Internal {
	public static partial class RibbonItemsData {

		/// <summary>
		/// Number box for the header offset, limited to 0 through 20 in steps of 0.1, which gives
		/// 201 reachable values. It is identical to the footer box below except that this one is
		/// 200 wide instead of 220.
		/// </summary>
		public static RibbonNumberBoxItemInfo GetHeaderOffsetItemInfo() => new RibbonNumberBoxItemInfo {
			LocalizationId = "ASPxRichEditStringId.MenuCmd_HeaderOffset",
			Name = RichEditClientCommand.ChangeHeaderOffset.ToStr(),
			Min = 0,
			Max = 20,
			Step = 0.1f,
			Width = 200,
			BeginGroup = true
		};
		/// <summary>
		/// Footer counterpart of the header offset box, with the same 0 to 20 range and 0.1 step
		/// but a width of 220.
		/// </summary>
		public static RibbonNumberBoxItemInfo GetFooterOffsetItemInfo() => new RibbonNumberBoxItemInfo {
			LocalizationId = "ASPxRichEditStringId.MenuCmd_FooterOffset",
			Name = RichEditClientCommand.ChangeFooterOffset.ToStr(),
			Min = 0,
			Max = 20,
			Step = 0.1f,
			Width = 220,
			BeginGroup = true
		};
		/// <summary>
		/// Plain button with no toggle or text flags; BeginGroup starts a new group at this button.
		/// </summary>
		public static RibbonButtonItemInfo GetCloseHeaderFooterItemInfo() => new RibbonButtonItemInfo {
			LocalizationId = "IxriVikStringId.MenuCmd_ClosePageHeaderFooter",
			Icon = "dxre-icon-ClearHeaderAndFooter",
			Name = RichEditClientCommand.ClosePageHeaderFooter.ToStr(),
			BeginGroup = true
		};
		/// <summary>
		/// Menu of six style option toggles, kept in insertion order by Collection. The three row
		/// toggles come first, and BeginGroup on ToggleFirstColumn starts a second group for the
		/// three column toggles.
		/// </summary>
		public static RibbonMenuItemInfo GetTableStyleOptionsItemInfo() => new RibbonMenuItemInfo {
			Name = RichEditClientCommand.TableStyleOptionsMenu.ToStr(),
			LocalizationId = "IxriVikStringId.Caption_GroupTableStyleOptions",
			Icon = "dxre-icon-SplitTableCells",
			AlwaysShowText = true,
			Items = new Collection<RibbonMenuSubItemInfo> {
				new RibbonMenuSubItemInfo {
					// Sub-items here carry only a caption key and a command, with no icon, unlike
					// the sub-items of the borders, select and delete menus.
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleFirstRow",
					Name = RichEditClientCommand.ToggleFirstRow.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleLastRow",
					Name = RichEditClientCommand.ToggleLastRow.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleBandedRows",
					Name = RichEditClientCommand.ToggleBandedRows.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleFirstColumn",
					Name = RichEditClientCommand.ToggleFirstColumn.ToStr(),
					BeginGroup = true
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleLastColumn",
					Name = RichEditClientCommand.ToggleLastColumn.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleBandedColumn",
					Name = RichEditClientCommand.ToggleBandedColumn.ToStr()
				},
			}
		};

		/// <summary>
		/// Unlike the other select boxes, its list comes from GetTableStylesSubItems, which is
		/// evaluated each time this getter runs. AcceptCustomValue allows a value outside that
		/// list, and _localizeDataSourceItems is set only here. No LocalizationId is set on this
		/// item.
		/// </summary>
		public static RibbonSelectBoxItemInfo GetApplyTableStyleItemInfo() => new RibbonSelectBoxItemInfo { 
			Width = 180,
			Name = RichEditClientCommand.ApplyTableStyle.ToStr(),
			BeginGroup = true,
			DataSource = GetTableStylesSubItems(),
			AcceptCustomValue = true,
			_localizeDataSourceItems = true
		};

		/// <summary>
		/// Each pair is a caption and a numeric value. The list is not sorted by value: "Double"
		/// has 3 but comes after "Dashed" with 5. Reordering the entries changes their sequence in
		/// the list but not the value each caption maps to.
		/// </summary>
		public static RibbonSelectBoxItemInfo GetTableBorderStyleItemInfo() => new RibbonSelectBoxItemInfo {
			Width = 100,
			Name = RichEditClientCommand.ChangeTableBorderStyleRepositoryItem.ToStr(),
			BeginGroup = true,
			DataSource = new Collection<RibbonSelectBoxSubItemInfo> {
				new RibbonSelectBoxSubItemInfo("None", 0),
				new RibbonSelectBoxSubItemInfo("Single", 1),
				new RibbonSelectBoxSubItemInfo("Dotted", 4),
				new RibbonSelectBoxSubItemInfo("Dashed", 5),
				new RibbonSelectBoxSubItemInfo("Double", 3),
			}
		};

		/// <summary>
		/// Each value is twenty times the point size in its caption. For example, "0.25 pt" maps to
		/// 5, "1.5 pt" to 30 and "2 pt" to 40. New entries should keep that ratio to stay
		/// consistent with the others.
		/// </summary>
		public static RibbonSelectBoxItemInfo GetTableBorderWidthItemInfo() => new RibbonSelectBoxItemInfo {
			Width = 110,
			Name = RichEditClientCommand.ChangeTableBorderWidthRepositoryItem.ToStr(),
			DataSource = new Collection<RibbonSelectBoxSubItemInfo> {
				new RibbonSelectBoxSubItemInfo("0.25 pt", 5),
				new RibbonSelectBoxSubItemInfo("0.5 pt", 10),
				new RibbonSelectBoxSubItemInfo("0.75 pt", 15),
				new RibbonSelectBoxSubItemInfo("1 pt", 20),
				new RibbonSelectBoxSubItemInfo("1.5 pt", 30),
				new RibbonSelectBoxSubItemInfo("2 pt", 40)
			},
			BeginGroup = true,
		};

		/// <summary>
		/// Initial value is the three-digit CSS hex shorthand "#000". The shading box further down
		/// starts at "#fff" instead.
		/// </summary>
		public static RibbonColorBoxItemInfo GetTableBorderColorItemInfo() => new RibbonColorBoxItemInfo() {
			LocalizationId = "IxriVikStringId.MenuCmd_ChangeCurrentBorderRepositoryItemColor",
			Value = "#000",
			Name = RichEditClientCommand.ChangeTableBorderColorRepositoryItem.ToStr(),
			BeginGroup = true
		};

		/// <summary>
		/// Borders menu with eleven sub-items split by BeginGroup into four groups: the four
		/// single-side toggles; no, all, outside and inside borders; inside horizontal and
		/// vertical; and the grid-lines toggle. The menu item itself also sets BeginGroup, after
		/// its Items collection.
		/// </summary>
		public static RibbonMenuItemInfo GetChangeTableBorderItemInfo() => new RibbonMenuItemInfo {
			Name = RichEditClientCommand.BordersMenu.ToStr(),
			LocalizationId = "ASPxRichEditStringId.BorderShading_Borders",
			Icon = "dxre-icon-BordersAll",
			AlwaysShowText = true,
			Items = new Collection<RibbonMenuSubItemInfo> {
				new RibbonMenuSubItemInfo {
					// Every sub-item in this menu pairs a caption key with an icon class and a
					// command name.
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsBottomBorder",
					Icon = "dxre-icon-BorderBottom",
					Name = RichEditClientCommand.ToggleTableCellsBottomBorder.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsTopBorder",
					Icon = "dxre-icon-BorderTop",
					Name = RichEditClientCommand.ToggleTableCellsTopBorder.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsLeftBorder",
					Icon = "dxre-icon-BorderLeft",
					Name = RichEditClientCommand.ToggleTableCellsLeftBorder.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsRightBorder",
					Icon = "dxre-icon-BorderRight",
					Name = RichEditClientCommand.ToggleTableCellsRightBorder.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ResetTableCellsBorders",
					Icon = "dxre-icon-BorderNone",
					Name = RichEditClientCommand.ToggleTableCellNoBorder.ToStr(),
					BeginGroup = true
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsAllBorders",
					Icon = "dxre-icon-BordersAll",
					Name = RichEditClientCommand.ToggleTableCellAllBorders.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsOutsideBorder",
					Icon = "dxre-icon-BorderOutside",
					Name = RichEditClientCommand.ToggleTableCellOutsideBorders.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsInsideBorder",
					Icon = "dxre-icon-BordersInside",
					Name = RichEditClientCommand.ToggleTableCellInsideBorders.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsInsideHorizontalBorder",
					Icon = "dxre-icon-BorderInsideHorizontal",
					Name = RichEditClientCommand.ToggleTableCellInsideHorizontalBorders.ToStr(),
					BeginGroup = true
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsInsideVerticalBorder",
					Icon = "dxre-icon-BorderInsideVertical",
					Name = RichEditClientCommand.ToggleTableCellInsideVerticalBorders.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_ToggleShowTableGridLines",
					Icon = "dxre-icon-ViewTableGridlines",
					Name = RichEditClientCommand.ToggleShowTableGridLines.ToStr(),
					BeginGroup = true
				},
			},
			BeginGroup = true
		};
		/// <summary>
		/// Color box that starts at "#fff" and opens its own group. It sets the same properties as
		/// the border color box, differing in caption key, starting color and command.
		/// </summary>
		public static RibbonColorBoxItemInfo GetTableCellShadingItemInfo() => new RibbonColorBoxItemInfo() {
			LocalizationId = "ASPxRichEditStringId.BorderShading_Shading",
			Value = "#fff",
			Name = RichEditClientCommand.ChangeTableCellShading.ToStr(),
			BeginGroup = true
		};

		/// <summary>
		/// Selection menu with four targets: cell, column, row, whole table. It does not set
		/// AlwaysShowText, unlike the style options, borders and delete menus.
		/// </summary>
		public static RibbonMenuItemInfo GetSelectTableItemInfo() => new RibbonMenuItemInfo {
			Name = RichEditClientCommand.SelectMenu.ToStr(),
			LocalizationId = "IxriVikStringId.MenuCmd_SelectTableElements",
			Icon = "dxre-icon-Select",
			Items = new Collection<RibbonMenuSubItemInfo> {
				new RibbonMenuSubItemInfo {
					// Order goes from the smallest selection, one cell, to the whole table.
					LocalizationId = "IxriVikStringId.MenuCmd_SelectTableCell",
					Icon = "dxre-icon-SelectTableCell",
					Name = RichEditClientCommand.SelectTableCell.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_SelectTableColumns",
					Icon = "dxre-icon-SelectTableColumn",
					Name = RichEditClientCommand.SelectTableColumn.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_SelectTableRow",
					Icon = "dxre-icon-SelectTableRow",
					Name = RichEditClientCommand.SelectTableRow.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_SelectTable",
					Icon = "dxre-icon-SelectTable",
					Name = RichEditClientCommand.SelectTable.ToStr()
				},
			},
			BeginGroup = true
		};

		/// <summary>
		/// Standalone toggle button for ToggleShowTableGridLines, the same command and caption key
		/// as the last entry of the borders menu, so that command is reachable from two places.
		/// IsToggleMode is set only on this item in this file.
		/// </summary>
		public static RibbonButtonItemInfo GetViewTableGridlinesItemInfo() => new RibbonButtonItemInfo() {
			LocalizationId = "IxriVikStringId.MenuCmd_ToggleShowTableGridLines",
			Icon = "dxre-icon-ViewTableGridlines",
			AlwaysShowText = true,
			Name = RichEditClientCommand.ToggleShowTableGridLines.ToStr(),
			IsToggleMode = true
		};

		/// <summary>
		/// Delete menu with four sub-items. Its own Icon is the same class as its last entry,
		/// "dxre-icon-DeleteTable".
		/// </summary>
		public static RibbonMenuItemInfo GetDeleteTableItemInfo() => new RibbonMenuItemInfo {
			Name = RichEditClientCommand.DeleteMenu.ToStr(),
			LocalizationId = "IxriVikStringId.MenuCmd_DeleteTableElements",
			Icon = "dxre-icon-DeleteTable",
			AlwaysShowText = true,
			BeginGroup = true,
			Items = new Collection<RibbonMenuSubItemInfo> {
				new RibbonMenuSubItemInfo {
					// This entry's command is ShowDeleteTableCellsForm, while the column, row and
					// table entries name DeleteTableColumns, DeleteTableRows and DeleteTable
					// directly.
					LocalizationId = "IxriVikStringId.MenuCmd_DeleteTableCells",
					Icon = "dxre-icon-DeleteTableCells",
					Name = RichEditClientCommand.ShowDeleteTableCellsForm.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_DeleteTableColumns",
					Icon = "dxre-icon-DeleteTableColumns",
					Name = RichEditClientCommand.DeleteTableColumns.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_DeleteTableRows",
					Icon = "dxre-icon-DeleteTableRows",
					Name = RichEditClientCommand.DeleteTableRows.ToStr()
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "IxriVikStringId.MenuCmd_DeleteTable",
					Icon = "dxre-icon-DeleteTable",
					Name = RichEditClientCommand.DeleteTable.ToStr()
				},
			}
		};
	}
}
