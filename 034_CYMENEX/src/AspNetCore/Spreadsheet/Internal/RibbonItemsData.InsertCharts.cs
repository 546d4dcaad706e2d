/*
 * Builds the ribbon dropdown descriptions for inserting line, pie and bar charts, as part of a
 * static partial class whose other parts supply GetIconName and GetCommandName. Each method
 * creates a fresh RibbonMenuItemInfo whose Items collection holds one RibbonMenuSubItemInfo per
 * chart command. Every entry is tied to a SpreadsheetCommandId from the SyvoRia command set: that
 * id is passed to GetCommandName for the entry's Name and to GetIconName for its Icon. Sub-items
 * are added in source order, and BeginGroup is set on the first entry of each run after the first.
 * The methods share no state and can be called in any order.
 */
using CYMENEX.AspNetCore.Office.Internal;
using System.Collections.ObjectModel;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
	public static partial class RibbonItemsData {
		/// <summary>
		/// Returns the line chart menu with seven entries. The first six form one run, ordered
		/// plain, stacked and percent-stacked, first without markers and then with markers. Line3D
		/// comes last and alone, with BeginGroup set. Each call allocates a new object graph, so a
		/// caller that changes the returned collection does not affect later calls.
		/// </summary>
		public static RibbonMenuItemInfo GetInsertLineChartItemInfo() {
			// The parent takes its label from the plain line chart string, the same one the first
			// sub-item uses, but its icon comes from InsertChartLineCommandGroup rather than from
			// a single chart command.
			return new RibbonMenuItemInfo() {
				LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartLine",
				Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartLineCommandGroup),
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() {
						// Each entry repeats one command id three times: once in the
						// LocalizationId literal and once each in the GetCommandName and
						// GetIconName calls. The LocalizationId is a hand-written string, not
						// derived from the enum, so renaming or adding a command id means editing
						// the literal as well, or the label and the command will no longer match.
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartLine",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartLine),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartLine)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartStackedLine",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartStackedLine),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartStackedLine)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPercentStackedLine",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPercentStackedLine),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPercentStackedLine)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartLineWithMarkers",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartLineWithMarkers),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartLineWithMarkers)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartStackedLineWithMarkers",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartStackedLineWithMarkers),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartStackedLineWithMarkers)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPercentStackedLineWithMarkers",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPercentStackedLineWithMarkers),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPercentStackedLineWithMarkers)
					},
					 new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartLine3D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartLine3D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartLine3D),
						BeginGroup = true
					}
				}
			};
		}
		/// <summary>
		/// Returns the pie chart menu with six entries in three runs of two, with a plain variant
		/// followed by an exploded one. The runs are 2D pie, 3D pie (BeginGroup on Pie3D) and 2D
		/// doughnut (BeginGroup on Doughnut2D). The trailing comma after the last entry is legal in
		/// a C# collection initializer and adds nothing.
		/// </summary>
		public static RibbonMenuItemInfo GetInsertPieChartItemInfo() {
			// As with the line menu, the parent label reuses the first sub-item's Pie2D string,
			// while the icon comes from the InsertChartPieCommandGroup id.
			return new RibbonMenuItemInfo() {
				LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPie2D",
				Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPieCommandGroup),
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() {
						// Pie2D heads the first run and has no BeginGroup flag, since no earlier
						// run exists in this menu. Pie3D and Doughnut2D each carry the flag as the
						// start of a later run.
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPie2D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPie2D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPie2D)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPieExploded2D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPieExploded2D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPieExploded2D)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPie3D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPie3D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPie3D),
						BeginGroup = true
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPieExploded3D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPieExploded3D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartPieExploded3D)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartDoughnut2D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartDoughnut2D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartDoughnut2D),
						BeginGroup = true
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartDoughnutExploded2D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartDoughnutExploded2D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartDoughnutExploded2D)
					},
				}
			};
		}
		/// <summary>
		/// Returns the bar chart menu with fifteen entries in five runs of three: 2D bars, 3D bars,
		/// horizontal cylinders, horizontal cones and horizontal pyramids. BeginGroup is set on
		/// BarClustered3D and on the clustered cylinder, cone and pyramid entries. Adding a shape
		/// to this menu means adding all three of its variants and setting BeginGroup on the
		/// clustered one, so the runs stay even.
		/// </summary>
		public static RibbonMenuItemInfo GetInsertBarChartItemInfo() {
			// Unlike the line and pie menus, the parent label here comes from the command group's
			// own string, MenuCmd_InsertChartBarCommandGroup, and not from the first sub-item's
			// string.
			return new RibbonMenuItemInfo() {
				LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBarCommandGroup",
				Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarCommandGroup),
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() {
						// Within each run, entries follow the same order: clustered, then stacked,
						// then percent-stacked. Keep that order when adding a shape so it matches
						// the other four runs.
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBarClustered2D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarClustered2D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarClustered2D)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBarStacked2D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarStacked2D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarStacked2D)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBarPercentStacked2D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarPercentStacked2D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarPercentStacked2D)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBarClustered3D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarClustered3D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarClustered3D),
						BeginGroup = true
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBarStacked3D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarStacked3D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarStacked3D)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBarPercentStacked3D",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarPercentStacked3D),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartBarPercentStacked3D)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalCylinderClustered",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalCylinderClustered),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalCylinderClustered),
						BeginGroup = true
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalCylinderStacked",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalCylinderStacked),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalCylinderStacked)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalCylinderPercentStacked",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalCylinderPercentStacked),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalCylinderPercentStacked)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalConeClustered",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalConeClustered),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalConeClustered),
						BeginGroup = true
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalConeStacked",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalConeStacked),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalConeStacked)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalConePercentStacked",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalConePercentStacked),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalConePercentStacked)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalPyramidClustered",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalPyramidClustered),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalPyramidClustered),
						BeginGroup = true
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalPyramidStacked",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalPyramidStacked),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalPyramidStacked)
					},
					new RibbonMenuSubItemInfo() {
						LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartHorizontalPyramidPercentStacked",
						Name = GetCommandName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalPyramidPercentStacked),
						Icon = GetIconName(SyvoRia.Commands.SpreadsheetCommandId.InsertChartHorizontalPyramidPercentStacked)
					},
				}
			};
		}
	}
}
