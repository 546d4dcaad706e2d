/*
 * Builds the ribbon descriptors for a spreadsheet's clear, sort, find, table, picture and
 * column-chart commands as plain data objects. The menu methods create a new object on every call,
 * and no fields or shared state are involved. A drop-down is a RibbonMenuItemInfo whose Items
 * collection holds RibbonMenuSubItemInfo children, while single buttons come from
 * GetRibbonButtonItem. Captions are given as localization ids, and command names and icons are
 * taken from command ids through GetCommandName and GetIconName. Caption and command are therefore
 * set independently of each other.
 */
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static partial class RibbonItemsData {
        /// <summary>
        /// Returns a menu with six entries in a fixed order: clear all, clear formats, clear
        /// contents, clear comments, clear hyperlinks and remove hyperlinks. The parent gets a
        /// caption id and an icon but no Name; only the sub-items carry a Name.
        /// </summary>
        public static RibbonMenuItemInfo GetClearItemInfo() {
            // The parent's icon is the one for FormatClearAll, the same icon as the first
            // sub-item, rather than one derived from a command-group id as the sort and chart
            // menus use.
            var clearItem = new RibbonMenuItemInfo {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FormatClearCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.FormatClearAll)
            };
            // Items is assigned after the parent's initializer has run, replacing any collection
            // it held, and the entries keep the insertion order written below.
            clearItem.Items = new Collection<RibbonMenuSubItemInfo> {
                new RibbonMenuSubItemInfo {
                    // Of the six entries, only clear all, clear formats and remove hyperlinks set
                    // an Icon; clear contents, clear comments and clear hyperlinks leave Icon at
                    // whatever RibbonMenuSubItemInfo defaults it to.
                    LocalizationId = "SyvoRiaStringId.MenuCmd_FormatClearAll",
                    Name = GetCommandName(SpreadsheetCommandId.FormatClearAll),
                    Icon = GetIconName(SpreadsheetCommandId.FormatClearAll)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_FormatClearFormats",
                    Name = GetCommandName(SpreadsheetCommandId.FormatClearFormats),
                    Icon = GetIconName(SpreadsheetCommandId.FormatClearFormats)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_FormatClearContents",
                    Name = GetCommandName(SpreadsheetCommandId.FormatClearContents)
                },
                new RibbonMenuSubItemInfo
                {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_FormatClearComments",
                    Name = GetCommandName(SpreadsheetCommandId.FormatClearComments)
                },
                new RibbonMenuSubItemInfo
                {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_FormatClearHyperlinks",
                    Name = GetCommandName(SpreadsheetCommandId.FormatClearHyperlinks)
                },
                new RibbonMenuSubItemInfo
                {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_FormatRemoveHyperlinks",
                    Name = GetCommandName(SpreadsheetCommandId.FormatRemoveHyperlinks),
                    Icon = GetIconName(SpreadsheetCommandId.FormatRemoveHyperlinks)
                },
            };
            return clearItem;
        }

        /// <summary>
        /// Returns a two-entry menu, ascending sort then descending sort. The parent's icon comes
        /// from the EditingSortAndFilterCommandGroup id, while its entries run DataSortAscending
        /// and DataSortDescending.
        /// </summary>
        public static RibbonMenuItemInfo GetSortAndFilterItemInfo() {
            var sortAndFilterItem = new RibbonMenuItemInfo {
                LocalizationId = "SyvoRiaStringId.Caption_GroupSortAndFilter",
                Icon = GetIconName(SpreadsheetCommandId.EditingSortAndFilterCommandGroup)
            };
            sortAndFilterItem.Items = new Collection<RibbonMenuSubItemInfo> {
                new RibbonMenuSubItemInfo {
                    // The caption ids here are Pivot ones, while Name and Icon come from the Data
                    // sort command ids. Because caption and command are set separately, changing
                    // one leaves the other as it is.
                    LocalizationId = "SyvoRiaStringId.MenuCmd_PivotSortAscending",
                    Name = GetCommandName(SpreadsheetCommandId.DataSortAscending),
                    Icon = GetIconName(SpreadsheetCommandId.DataSortAscending)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_PivotSortDescending",
                    Name = GetCommandName(SpreadsheetCommandId.DataSortDescending),
                    Icon = GetIconName(SpreadsheetCommandId.DataSortDescending)
                }
            };
            return sortAndFilterItem;
        }

        /// <summary>
        /// Unlike the menu methods, the button methods pass a WebSpreadsheetCommandID value instead
        /// of a SpreadsheetCommandId and leave name and icon lookup to GetRibbonButtonItem. This
        /// one pairs the FindAndReplace caption with the FindAll command and passes no beginGroup,
        /// so the helper's default for that argument applies.
        /// </summary>
        public static RibbonButtonItemInfo GetFindItemInfo() {
            return GetRibbonButtonItem(
                localizationId: "ASPxSpreadsheetStringId.FindAndReplace",
                spreadsheetCommand: Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FindAll);
        }

        /// <summary>
        /// The caption id has the ASPxSpreadsheetStringId prefix, as the find button does, not
        /// SyvoRiaStringId.
        /// </summary>
        public static RibbonButtonItemInfo GetFormatAsTableItemInfo() {
            // No beginGroup is passed here either, so this button's grouping is whatever
            // GetRibbonButtonItem uses by default, the same as for the find button.
            return GetRibbonButtonItem(
                localizationId: "ASPxSpreadsheetStringId.FormatAsTable",
                spreadsheetCommand: Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatAsTableWebCommand);
        }

        /// <summary>
        /// Sets the helper's beginGroup flag, as the picture button does and as the column-chart
        /// menu does through its own BeginGroup property.
        /// </summary>
        public static RibbonButtonItemInfo GetInsertTableItemInfo() {
            return GetRibbonButtonItem(
                localizationId: "SyvoRiaStringId.MenuCmd_InsertTable",
                spreadsheetCommand: Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.InsertTable,
                beginGroup: true);
        }

        /// <summary>
        /// The caption id uses the OfficeStringId prefix, unlike every other caption id here, which
        /// uses SyvoRiaStringId or ASPxSpreadsheetStringId.
        /// </summary>
        public static RibbonButtonItemInfo GetInsertPictureItemInfo() {
            return GetRibbonButtonItem(
                localizationId: "OfficeStringId.MenuCmd_InsertFloatingObjectPicture",
                spreadsheetCommand: Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.InsertPicture,
                beginGroup: true);
        }

        /// <summary>
        /// Returns a menu of 19 chart entries: three 2D column variants, four 3D column variants,
        /// then four each of cylinder, cone and pyramid (clustered, stacked, percent stacked,
        /// plain). The parent sets BeginGroup directly on the object, since it is built here rather
        /// than through GetRibbonButtonItem.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertColumnChartItemInfo() {
            var columnChartItem = new RibbonMenuItemInfo {
                LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartColumnCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.InsertChartColumnCommandGroup),
                BeginGroup = true
            };
            // Only two sub-items set BeginGroup: the 3D clustered column and the clustered
            // cylinder. The menu therefore splits into three sections of 3, 4 and 12 entries, with
            // cone and pyramid running on inside the cylinder section.
            columnChartItem.Items = new Collection<RibbonMenuSubItemInfo> {
                new RibbonMenuSubItemInfo {
                    // Each entry takes its Name and Icon from the same command id, and its caption
                    // id is that id's name after the MenuCmd_ prefix. Adding a chart type
                    // therefore means adding a matching command id and localization id together.
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartColumnClustered2D",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartColumnClustered2D),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartColumnClustered2D)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartColumnStacked2D",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartColumnStacked2D),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartColumnStacked2D)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartColumnPercentStacked2D",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartColumnPercentStacked2D),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartColumnPercentStacked2D)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartColumnClustered3D",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartColumnClustered3D),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartColumnClustered3D),
                    BeginGroup = true
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartColumnStacked3D",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartColumnStacked3D),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartColumnStacked3D)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartColumnPercentStacked3D",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartColumnPercentStacked3D),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartColumnPercentStacked3D)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartColumn3D",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartColumn3D),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartColumn3D)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartCylinderClustered",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartCylinderClustered),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartCylinderClustered),
                    BeginGroup = true
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartCylinderStacked",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartCylinderStacked),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartCylinderStacked)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartCylinderPercentStacked",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartCylinderPercentStacked),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartCylinderPercentStacked)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartCylinder",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartCylinder),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartCylinder)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartConeClustered",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartConeClustered),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartConeClustered)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartConeStacked",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartConeStacked),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartConeStacked)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartConePercentStacked",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartConePercentStacked),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartConePercentStacked)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartCone",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartCone),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartCone)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPyramidClustered",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartPyramidClustered),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartPyramidClustered)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPyramidStacked",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartPyramidStacked),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartPyramidStacked)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPyramidPercentStacked",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartPyramidPercentStacked),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartPyramidPercentStacked)
                },
                new RibbonMenuSubItemInfo {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPyramid",
                    Name = GetCommandName(SpreadsheetCommandId.InsertChartPyramid),
                    Icon = GetIconName(SpreadsheetCommandId.InsertChartPyramid)
                }
            };
            return columnChartItem;
        }
    }
}
