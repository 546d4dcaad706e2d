/*
 * Builds the ribbon menu descriptions for chart layout: legend, data labels and axes. Each builder
 * creates a new RibbonMenuItemInfo with a localization key and a group icon, then fills Items with
 * sub-items. Each sub-item takes its Name and Icon from GetCommandName and GetIconName for one
 * SpreadsheetCommandId. The builders share no state and can be called in any order. The axes menu
 * nests a second level of sub-items.
 */
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
	public static partial class RibbonItemsData {
		/// <summary>
		/// Returns the legend menu with seven entries in insertion order: None, four placements
		/// (right, top, left, bottom), then two overlay placements (right, left).
		/// </summary>
		public static RibbonMenuItemInfo GetChartLegendItemInfo() {
			// Only the caption key is set in the initializer; Icon and Items are assigned
			// afterwards on the same instance.
			var result = new RibbonMenuItemInfo {
				LocalizationId = "SyvoRiaStringId.MenuCmd_ChartLegendCommandGroup"
			};
			// The group's icon comes from the group command id, and no Name is set on the group,
			// so no command name is attached at this level.
			result.Icon = GetIconName(SpreadsheetCommandId.ChartLegendCommandGroup);
			// Collection keeps insertion order, so the order of these initializers is the order of
			// the entries in Items.
			result.Items = new Collection<RibbonMenuSubItemInfo> {
				new RibbonMenuSubItemInfo {
					// The None entry uses a generic caption key rather than a legend-specific one;
					// the data labels menu and both axis submenus use the same key.
					LocalizationId = "SyvoRiaStringId.Caption_TableStyleNameIsNone",
					Name = GetCommandName(SpreadsheetCommandId.ChartLegendNone),
					Icon = GetIconName(SpreadsheetCommandId.ChartLegendNone)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartLegendAtRightCommand",
					Name = GetCommandName(SpreadsheetCommandId.ChartLegendAtRight),
					Icon = GetIconName(SpreadsheetCommandId.ChartLegendAtRight)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartLegendAtTopCommand",
					Name = GetCommandName(SpreadsheetCommandId.ChartLegendAtTop),
					Icon = GetIconName(SpreadsheetCommandId.ChartLegendAtTop)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartLegendAtLeftCommand",
					Name = GetCommandName(SpreadsheetCommandId.ChartLegendAtLeft),
					Icon = GetIconName(SpreadsheetCommandId.ChartLegendAtLeft)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartLegendAtBottomCommand",
					Name = GetCommandName(SpreadsheetCommandId.ChartLegendAtBottom),
					Icon = GetIconName(SpreadsheetCommandId.ChartLegendAtBottom)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartLegendOverlayAtRightCommand",
					Name = GetCommandName(SpreadsheetCommandId.ChartLegendOverlayAtRight),
					Icon = GetIconName(SpreadsheetCommandId.ChartLegendOverlayAtRight)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "ASPxSpreadsheetStringId.MenuCmd_Overtlay_Legend_at_Left",
					Name = GetCommandName(SpreadsheetCommandId.ChartLegendOverlayAtLeft),
					Icon = GetIconName(SpreadsheetCommandId.ChartLegendOverlayAtLeft)
				}
			};
			// Every call builds new objects, so changes a caller makes to the result do not carry
			// over to later calls.
			return result;
		}
		/// <summary>
		/// Returns the data labels menu with five entries: None, then center, inside end, inside
		/// base and outside end positions.
		/// </summary>
		public static RibbonMenuItemInfo GetChartDataLabelsItemInfo() {
			var result = new RibbonMenuItemInfo {
				LocalizationId = "SyvoRiaStringId.MenuCmd_ChartDataLabelsCommandGroup"
			};
			// As in the legend menu, the group takes its icon from its group command id and has no
			// Name of its own.
			result.Icon = GetIconName(SpreadsheetCommandId.ChartDataLabelsCommandGroup);
			result.Items = new Collection<RibbonMenuSubItemInfo> {
				new RibbonMenuSubItemInfo {
					// Same shared None caption key; the command behind it is ChartDataLabelsNone.
					LocalizationId = "SyvoRiaStringId.Caption_TableStyleNameIsNone",
					Name = GetCommandName(SpreadsheetCommandId.ChartDataLabelsNone),
					Icon = GetIconName(SpreadsheetCommandId.ChartDataLabelsNone)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "OfficeStringId.MenuCmd_AlignmentCenter",
					Name = GetCommandName(SpreadsheetCommandId.ChartDataLabelsCenter),
					Icon = GetIconName(SpreadsheetCommandId.ChartDataLabelsCenter)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartDataLabelsInsideEndCommand",
					Name = GetCommandName(SpreadsheetCommandId.ChartDataLabelsInsideEnd),
					Icon = GetIconName(SpreadsheetCommandId.ChartDataLabelsInsideEnd)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartDataLabelsInsideBaseCommand",
					Name = GetCommandName(SpreadsheetCommandId.ChartDataLabelsInsideBase),
					Icon = GetIconName(SpreadsheetCommandId.ChartDataLabelsInsideBase)
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartDataLabelsOutsideEndCommand",
					Name = GetCommandName(SpreadsheetCommandId.ChartDataLabelsOutsideEnd),
					Icon = GetIconName(SpreadsheetCommandId.ChartDataLabelsOutsideEnd)
				}
			};
			// A new instance per call, like the other builders.
			return result;
		}
		/// <summary>
		/// Returns the axes menu, which is two levels deep. The top level holds two submenus,
		/// primary horizontal and primary vertical, and the commands sit only on their children.
		/// </summary>
		public static RibbonMenuItemInfo GetChartAxesItemInfo() {
			var result = new RibbonMenuItemInfo {
				LocalizationId = "SyvoRiaStringId.Caption_GroupChartsLayoutAxes"
			};
			// The icon comes from ChartAxesCommandGroup, which is separate from the icons of the
			// two nested groups.
			result.Icon = GetIconName(SpreadsheetCommandId.ChartAxesCommandGroup);
			// Of the three builders, only this one sets BeginGroup. The legend and data labels
			// menus leave it at its default.
			result.BeginGroup = true;
			result.Items = new Collection<RibbonMenuSubItemInfo> {
				new RibbonMenuSubItemInfo {
					// The intermediate sub-item has a caption, an icon and nested Items but no
					// Name, so it acts as a container rather than a command.
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisCommandGroup",
					Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisCommandGroup),
					Items = new Collection<RibbonMenuSubItemInfo> {
						new RibbonMenuSubItemInfo {
							// This entry's command is ChartHidePrimaryHorizontalAxis, shown under
							// the shared None caption.
							LocalizationId = "SyvoRiaStringId.Caption_TableStyleNameIsNone",
							Name = GetCommandName(SpreadsheetCommandId.ChartHidePrimaryHorizontalAxis),
							Icon = GetIconName(SpreadsheetCommandId.ChartHidePrimaryHorizontalAxis)
						},
						new RibbonMenuSubItemInfo {
							LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisLeftToRightCommand",
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisLeftToRight),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisLeftToRight)
						},
						new RibbonMenuSubItemInfo {
							LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisHideLabelsCommand",
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisHideLabels),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisHideLabels)
						},
						new RibbonMenuSubItemInfo {
							LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisRightToLeftCommand",
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisRightToLeft),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryHorizontalAxisRightToLeft)
						}
					}
				},
				new RibbonMenuSubItemInfo {
					LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryVerticalAxisCommandGroup",
					Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisCommandGroup),
					Items = new Collection<RibbonMenuSubItemInfo> {
						new RibbonMenuSubItemInfo {
							// This entry's command is ChartHidePrimaryVerticalAxis, shown under
							// the shared None caption. It is followed by default, thousands,
							// millions, billions and logarithmic scale entries, six in all.
							LocalizationId = "SyvoRiaStringId.Caption_TableStyleNameIsNone",
							Name = GetCommandName(SpreadsheetCommandId.ChartHidePrimaryVerticalAxis),
							Icon = GetIconName(SpreadsheetCommandId.ChartHidePrimaryVerticalAxis)
						},
						new RibbonMenuSubItemInfo {
							LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisDefaultCommand",
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisDefault),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisDefault)
						},
						new RibbonMenuSubItemInfo {
							LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisScaleThousandsCommand",
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleThousands),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleThousands)
						},
						new RibbonMenuSubItemInfo {
							LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisScaleMillionsCommand",
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleMillions),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleMillions)
						},
						new RibbonMenuSubItemInfo {
							LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisScaleBillionsCommand",
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleBillions),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleBillions)
						},
						new RibbonMenuSubItemInfo {
							LocalizationId = "SyvoRiaStringId.MenuCmd_ChartPrimaryHorizontalAxisScaleLogarithmCommand",
							Name = GetCommandName(SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleLogarithm),
							Icon = GetIconName(SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleLogarithm)
						}
					}
				}
			};
			// Returns the fully nested structure. Both submenus are built inline, so each call
			// produces a new tree.
			return result;
		}
	}
}
