/*
 * Builds the ribbon descriptors for chart gridlines, object arrange order and table design, along
 * with the shared helpers that turn command ids into item names and icon class names. Every public
 * method is expression-bodied and builds a new RibbonMenuItemInfo or RibbonButtonItemInfo on each
 * call, so each caller gets its own object graph. Menu items nest RibbonMenuSubItemInfo
 * collections: group entries carry a caption and an icon, while leaf entries also carry a Name
 * from GetCommandName that identifies the command to run. Icons all pass through GetIconName,
 * which looks up the command's image name and adds a fixed CSS prefix.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.AspNetCore.Spreadsheet.Internal.Categories;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.Web.Internal;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {

	public static partial class RibbonItemsData {
		/// <summary>
		/// Three levels: the gridlines menu, one group per axis (primary horizontal, then primary
		/// vertical), and four choices in each group: none, major, minor, and major and minor. Only
		/// the leaves set Name, so only they map to a command; the groups just open submenus.
		/// </summary>
		public static RibbonMenuItemInfo GetChartGridlinesItemInfo() => new RibbonMenuItemInfo() {
			LocalizationId = SyvoRiaStringId.MenuCmd_ViewShowGridlines,
			Icon = GetIconName(SpreadsheetCommandId.ChartGridlinesCommandGroup),
			Items = new Collection<RibbonMenuSubItemInfo>() {
				new RibbonMenuSubItemInfo() {
					LocalizationId = SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalGridlinesCommandGroup,
					Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesCommandGroup),
					Items = new Collection<RibbonMenuSubItemInfo>() {
						new RibbonMenuSubItemInfo() {
							// The None caption comes from the table-style string id, and the
							// vertical group below uses the same one.
							LocalizationId = SyvoRiaStringId.Caption_TableStyleNameIsNone,
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesNone),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesNone),
						},
						new RibbonMenuSubItemInfo() {
							LocalizationId = SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalGridlinesMajorCommand,
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMajor),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMajor),
						},
						new RibbonMenuSubItemInfo() {
							LocalizationId = SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalGridlinesMinorCommand,
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMinor),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMinor),
						},
						new RibbonMenuSubItemInfo() {
							LocalizationId = SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalGridlinesMajorAndMinorCommand,
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMajorAndMinor),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMajorAndMinor),
						},
					}
				},
				new RibbonMenuSubItemInfo() {
					LocalizationId = SyvoRiaStringId.MenuCmd_ChartPrimaryVerticalGridlinesCommandGroup,
					Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesCommandGroup),
					Items = new Collection<RibbonMenuSubItemInfo>() {
						new RibbonMenuSubItemInfo() {
							LocalizationId = SyvoRiaStringId.Caption_TableStyleNameIsNone,
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesNone),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesNone),
						},
						new RibbonMenuSubItemInfo() {
							LocalizationId = SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalGridlinesMajorCommand,
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMajor),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMajor),
						},
						new RibbonMenuSubItemInfo() {
							LocalizationId = SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalGridlinesMinorCommand,
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMinor),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMinor),
						},
						new RibbonMenuSubItemInfo() {
							LocalizationId = SyvoRiaStringId.MenuCmd_ChartPrimaryVerticalGridlinesMajorAndMinorCommand,
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMajorAndMinor),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMajorAndMinor),
						}
					}
				}
			}
		};
		/// <summary>
		/// The top item and its first sub-item share one caption, but the top item takes its icon
		/// from the command group id while the sub-item names ArrangeBringForward itself.
		/// </summary>
		public static RibbonMenuItemInfo GetObjectBringForwardItemInfo() => new RibbonMenuItemInfo() {
			LocalizationId = OfficeStringId.MenuCmd_FloatingObjectBringForward,
			Icon = GetIconName(SpreadsheetCommandId.ArrangeBringForwardCommandGroup),
			Items = new Collection<RibbonMenuSubItemInfo>() {
				new RibbonMenuSubItemInfo() {
					LocalizationId = OfficeStringId.MenuCmd_FloatingObjectBringForward,
					Name = GetCommandName(SpreadsheetCommandId.ArrangeBringForward),
					Icon = GetIconName(SpreadsheetCommandId.ArrangeBringForward),
				},
				new RibbonMenuSubItemInfo() {
					LocalizationId = OfficeStringId.MenuCmd_FloatingObjectBringToFront,
					Name = GetCommandName(SpreadsheetCommandId.ArrangeBringToFront),
					Icon = GetIconName(SpreadsheetCommandId.ArrangeBringToFront),
				}
			}
		};
		/// <summary>
		/// Same shape as GetObjectBringForwardItemInfo: the one-step send backward comes first,
		/// then send to back.
		/// </summary>
		public static RibbonMenuItemInfo GetObjectSendBackwardItemInfo() => new RibbonMenuItemInfo() {
			LocalizationId = OfficeStringId.MenuCmd_FloatingObjectSendBackward,
			Icon = GetIconName(SpreadsheetCommandId.ArrangeSendBackwardCommandGroup),
			Items = new Collection<RibbonMenuSubItemInfo>() {
				new RibbonMenuSubItemInfo() {
					LocalizationId = OfficeStringId.MenuCmd_FloatingObjectSendBackward,
					Name = GetCommandName(SpreadsheetCommandId.ArrangeSendBackward),
					Icon = GetIconName(SpreadsheetCommandId.ArrangeSendBackward),
				},
				new RibbonMenuSubItemInfo() {
					LocalizationId = OfficeStringId.MenuCmd_FloatingObjectSendToBack,
					Name = GetCommandName(SpreadsheetCommandId.ArrangeSendToBack),
					Icon = GetIconName(SpreadsheetCommandId.ArrangeSendToBack),
				}
			}
		};
		/// <summary>
		/// A plain button that neither starts a group nor uses toggle mode, since the optional
		/// flags keep their false defaults.
		/// </summary>
		public static RibbonButtonItemInfo GetTableConvertToRangeItemInfo() => GetRibbonButtonItem(SyvoRiaStringId.MenuCmd_TableToolsConvertToRange, SpreadsheetCommandId.TableToolsConvertToRange);
		/// <summary>
		/// No item in this menu sets an Icon, unlike the other menus in this file; each entry has
		/// only a caption and a command name. Banded columns and banded rows take their captions
		/// from pivot-table string ids.
		/// </summary>
		public static RibbonMenuItemInfo GetTableStyleOptionsItemInfo() => new RibbonMenuItemInfo() {
			LocalizationId = SyvoRiaStringId.Caption_GroupTableStyleOptions,
			Items = new Collection<RibbonMenuSubItemInfo>() {
				new RibbonMenuSubItemInfo() {
					LocalizationId = SyvoRiaStringId.MenuCmd_TableToolsToggleHeaderRowCommand,
					Name = GetCommandName(SpreadsheetCommandId.TableToolsToggleHeaderRow),
				},
				new RibbonMenuSubItemInfo() {
					LocalizationId = SyvoRiaStringId.MenuCmd_TableToolsToggleTotalRowCommand,
					Name = GetCommandName(SpreadsheetCommandId.TableToolsToggleTotalRow),
				},
				new RibbonMenuSubItemInfo() {
					LocalizationId = SyvoRiaStringId.MenuCmd_PivotTableToggleBandedColumns,
					Name = GetCommandName(SpreadsheetCommandId.TableToolsToggleBandedColumns),
				},
				new RibbonMenuSubItemInfo() {
					LocalizationId = SyvoRiaStringId.MenuCmd_TableToolsToggleFirstColumnCommand,
					Name = GetCommandName(SpreadsheetCommandId.TableToolsToggleFirstColumn),
				},
				new RibbonMenuSubItemInfo() {
					LocalizationId = SyvoRiaStringId.MenuCmd_TableToolsToggleLastColumnCommand,
					Name = GetCommandName(SpreadsheetCommandId.TableToolsToggleLastColumn),
				},
				new RibbonMenuSubItemInfo() {
					LocalizationId = SyvoRiaStringId.MenuCmd_PivotTableToggleBandedRows,
					Name = GetCommandName(SpreadsheetCommandId.TableToolsToggleBandedRows),
				},
			}
		};
		/// <summary>
		/// Takes a WebSpreadsheetCommandID, so overload resolution picks the helpers whose name
		/// comes from WebSpreadsheetCommands.GetWebCommandName instead of the enum's ToString.
		/// </summary>
		public static RibbonButtonItemInfo GetTableModifyStyleItemInfo() => GetRibbonButtonItem(ASPxSpreadsheetStringId.ModifyTableStyle_Command_Caption, WebSpreadsheetCommandID.FormatAsTableWebCommand);

		/// <summary>
		/// Each font name serves as both the shown text and the value. The list is fixed in code
		/// and is not read from the fonts installed anywhere.
		/// </summary>
		static Collection<RibbonSelectBoxSubItemInfo> GetFontNameSubItems()
			=> new Collection<RibbonSelectBoxSubItemInfo>(new[]
			{
				"Angsana New", "Arial", "Arial Black", "Batang", "Book Antiqua", "Bookman Old Style",
				"Calibri", "Calibri Light", "Cambria", "Candara", "Century", "Century Gothic", "Century Schoolbook", "Comic Sans MS", "Consolas", "Constantia", "Corbel", "Cordia New", "Courier New",
				"DaunPenh", "Dotum", "FangSong",
				"Franklin Gothic Book", "Franklin Gothic Medium",
				"Garamond", "Gautami", "Georgia", "Gill Sans MT", "Gulim", "GungSuh",
				"Impact", "Iskoola Pota",
				"KaiTi", "Kalinga", "Kartika",
				"Latha", "Lucida Console", "Lucida Sans", "Lucida Sans Unicode",
				"Malgun Gothic", "Mangal", "Meiryo", "Microsoft JhengHei", "Microsoft YaHei", "MingLiU", "MingLiU_HKSCS", "MS Gothic", "MS Mincho", "MS PGothic", "MS PMincho",
				"Nyala",
				"Palatino Linotype", "PMingLiU", "PMingLiU-ExtB",
				"Raavi", "Rockwell",
				"Segoe UI", "Segoe UI Light", "Shruti", "SimHei", "SimSun", "SimSun-ExtB",
				"Sylfaen",
				"Tahoma", "Times", "Times New Roman", "Trebuchet MS", "Tunga", "TW Cen MT",
				"Verdana", "Vrinda",
			}
				.Select(font => new RibbonSelectBoxSubItemInfo(font, font))
				.ToList());
		/// <summary>
		/// Each size becomes both text and value; for example, 14 gives the text "14" and the int
		/// value 14. The array order is the order in which the sizes appear in the box.
		/// </summary>
		static Collection<RibbonSelectBoxSubItemInfo> GetFontSizeSubItems()
			=> new Collection<RibbonSelectBoxSubItemInfo>(new[]
			{
				8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72
			}
				.Select(value => new RibbonSelectBoxSubItemInfo(value.ToString(), value))
				.ToList());
		/// <summary>
		/// Packs the function into the command name: with functionName "SUM" the Name is
		/// "FunctionsInsertSpecificFunction;#SUM", that is, the command id text, the ";#"
		/// separator, then the function.
		/// </summary>
		static RibbonMenuSubItemInfo GetFormulaItem(string functionName, string localizationId)
			=> new RibbonMenuSubItemInfo() {
				LocalizationId = localizationId,
				Name = GetCommandName(SpreadsheetCommandId.FunctionsInsertSpecificFunction) + ";#" + functionName,
			};
		/// <summary>
		/// Both GetIconName overloads ask SpreadsheetCommandPropertiesHelper for the command's
		/// image name and pass it to GetPrefixedIconName.
		/// </summary>
		static string GetIconName(WebSpreadsheetCommandID command) => GetPrefixedIconName(SpreadsheetCommandPropertiesHelper.GetCommandImageName(command));
		static string GetIconName(SpreadsheetCommandId command) => GetPrefixedIconName(SpreadsheetCommandPropertiesHelper.GetCommandImageName(command));
		/// <summary>
		/// Web command ids get their name from WebSpreadsheetCommands, while plain
		/// SpreadsheetCommandId values use their enum member name, so ArrangeBringForward becomes
		/// "ArrangeBringForward".
		/// </summary>
		static string GetCommandName(WebSpreadsheetCommandID command) => WebSpreadsheetCommands.GetWebCommandName(command);
		static string GetCommandName(SpreadsheetCommandId command) => command.ToString();
		/// <summary>
		/// An image name X becomes "dxss-icon-X"; the prefix is the same for every command.
		/// </summary>
		static string GetPrefixedIconName(string iconName) => string.Format("dxss-icon-{0}", iconName);
		/// <summary>
		/// Sets Name from command.ToString(), the same text GetCommandName gives for this id type.
		/// beginGroup and isToggleMode default to false and are copied into BeginGroup and
		/// IsToggleMode.
		/// </summary>
		static RibbonButtonItemInfo GetRibbonButtonItem(string localizationId, SpreadsheetCommandId command, bool beginGroup = false, bool isToggleMode = false) => new RibbonButtonItemInfo() {
			LocalizationId = localizationId,
			Icon = GetIconName(command),
			Name = command.ToString(),
			BeginGroup = beginGroup,
			IsToggleMode = isToggleMode
		};
		/// <summary>
		/// Same shape as the overload above, but both the icon and the name go through the
		/// WebSpreadsheetCommandID overloads.
		/// </summary>
		static RibbonButtonItemInfo GetRibbonButtonItem(string localizationId, WebSpreadsheetCommandID command, bool beginGroup = false, bool isToggleMode = false) => new RibbonButtonItemInfo() {
			LocalizationId = localizationId,
			Icon = GetIconName(command),
			Name = GetCommandName(command),
			BeginGroup = beginGroup,
			IsToggleMode = isToggleMode
		};
		/// <summary>
		/// Passes null as the first constructor argument, along with the tab name and items, and
		/// sets LocalizationId through the initializer.
		/// </summary>
		static RibbonTabInfo GetRibbonTabInfo(string localizationId, string name, Collection<RibbonItemInfo> items) => new RibbonTabInfo(null, name, items) {
			LocalizationId = localizationId,
		};
	}
}
