/*
 * Builds the descriptor objects for the spreadsheet ribbon's cell-formatting controls: border
 * menus, three color boxes, alignment, indent and wrap buttons, a merge menu, an accounting-number
 * menu and a percentage button. Every method creates and returns new objects on each call, so
 * callers never share an instance and the order of calls does not matter. Menu descriptors pair a
 * LocalizationId string key with a command name and an icon looked up by command ID through
 * GetCommandName and GetIconName. Button descriptors are built entirely by GetRibbonButtonItem.
 * Nesting is expressed through Items collections, which go two levels deep for the border
 * line-style submenu.
 */
namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static partial class RibbonItemsData {
        #region Border
        /// <summary>
        /// Returns the border drop-down: a parent with no Name of its own, whose children carry the
        /// runnable commands.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo GetBordersItemInfo() {
            // The parent gets only a label and an icon, taken from the FormatAllBorders command,
            // so the group button shows that command's icon. Items is filled in after
            // construction.
            CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo groupItem = new CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FormatBordersCommandGroup",
                Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAllBorders),
            };
            // Each of the first eleven entries passes one SpreadsheetCommandId to both
            // GetCommandName and GetIconName, which keeps the command and its icon matched; a new
            // border entry must repeat its ID in both places. The twelfth entry sets no Name and
            // holds its own Items, so it opens a nested submenu rather than running a command.
            groupItem.Items = new System.Collections.ObjectModel.Collection<CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo>() {
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatBottomBorder", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatBottomBorder), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatBottomBorder) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatTopBorder", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatTopBorder), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatTopBorder) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatLeftBorder", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatLeftBorder), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatLeftBorder) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatRightBorder", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatRightBorder), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatRightBorder) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatNoBorders", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNoBorders), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNoBorders) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatAllBorders", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAllBorders), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAllBorders) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatOutsideBorders", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatOutsideBorders), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatOutsideBorders) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatThickBorder", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatThickBorder), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatThickBorder) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatBottomThickBorder", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatBottomThickBorder), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatBottomThickBorder) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatTopAndBottomBorder", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatTopAndBottomBorder), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatTopAndBottomBorder) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatTopAndThickBottomBorder", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatTopAndThickBottomBorder), Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatTopAndThickBottomBorder) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo()
                {
                    LocalizationId = "SyvoRiaStringId.MenuCmd_FormatBorderLineStyle",
                    Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatBorderLineStyle),
                    Items = new System.Collections.ObjectModel.Collection<CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo>() {
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatNoBorders", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#0" },
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "ASPxSpreadsheetStringId.BorderLineStyle_Thin", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#1" },
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "ASPxSpreadsheetStringId.BorderLineStyle_Dashed", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#3" },
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "ASPxSpreadsheetStringId.BorderLineStyle_Dotted", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#4" },
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "ASPxSpreadsheetStringId.BorderLineStyle_Double", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#6" },
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "ASPxSpreadsheetStringId.BorderLineStyle_Medium", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#2" },
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "ASPxSpreadsheetStringId.BorderLineStyle_MediumDashed", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#8" },
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "ASPxSpreadsheetStringId.BorderLineStyle_MediumDotted", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#12" },
                        new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "ASPxSpreadsheetStringId.BorderLineStyle_Thick", Name = $"{GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineStyle)};#5" },
                    }
                },
            };
            // The nested line-style entries all share the FormatBorderLineStyle name from
            // WebSpreadsheetCommandID and differ only in the number after ";#". For example, the
            // Thin entry becomes "<name>;#1" and the Dashed entry "<name>;#3". The suffixes run 0,
            // 1, 3, 4, 6, 2, 8, 12, 5 in display order, so moving an entry must keep its suffix
            // with its label. The "#0" entry reuses the FormatNoBorders label, and none of the
            // nine sets an Icon.
            return groupItem;
        }

        /// <summary>
        /// Fill-color picker. Value holds the initial color as a hex string, and Name comes from
        /// WebSpreadsheetCommandID rather than SpreadsheetCommandId.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonColorBoxItemInfo GetBackgroundColorItemInfo() {
            // No Icon is set on any of the three color boxes; they carry a label, a starting Value
            // and a command name only.
            return new CYMENEX.AspNetCore.Office.Internal.RibbonColorBoxItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FormatFillColor",
                Value = "#ffff00",
                Name = GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatFillColor),
                BeginGroup = true
            };
        }

        /// <summary>
        /// Font-color picker, built the same way as the fill-color box but starting at "#ff0000".
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonColorBoxItemInfo GetForeColorItemInfo() {
            // The label key uses the OfficeStringId prefix, not SyvoRiaStringId, so it is looked
            // up in a different resource set from the fill and border color labels.
            return new CYMENEX.AspNetCore.Office.Internal.RibbonColorBoxItemInfo() {
                LocalizationId = "OfficeStringId.MenuCmd_ChangeFontColor",
                Value = "#ff0000",
                Name = GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatFontColor),
                BeginGroup = true
            };
        }

        /// <summary>
        /// Border line-color picker with "#000000" as its starting Value.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonColorBoxItemInfo GetBorderLineColorItemInfo() {
            // All three color boxes set BeginGroup to true, so each opens a new group of ribbon
            // items.
            return new CYMENEX.AspNetCore.Office.Internal.RibbonColorBoxItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FormatBorderColor",
                Value = "#000000",
                Name = GetCommandName(CYMENEX.Web.ASPxSpreadsheet.Internal.Commands.WebSpreadsheetCommandID.FormatBorderLineColor),
                BeginGroup = true
            };
        }
        #endregion Border

        #region Alignment
        /// <summary>
        /// Each alignment method hands a label key, a command ID and two flags to
        /// GetRibbonButtonItem. Top passes (true, true), and Middle and Bottom pass (false, true).
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetAlignTopItemInfo() {
            // The label key and the command ID are passed separately, so changing one does not
            // change the other.
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatAlignmentTop", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAlignmentTop, true, true);
        }
        /// <summary>
        /// Same flags as Bottom; only the label key and command differ.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetAlignMiddleItemInfo() {
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatAlignmentMiddle", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAlignmentMiddle, false, true);
        }
        /// <summary>
        /// Last of the vertical trio. It keeps the second flag true like the other two.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetAlignBottomItemInfo() {
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatAlignmentBottom", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAlignmentBottom, false, true);
        }
        /// <summary>
        /// The horizontal trio repeats the vertical pattern: Left passes true as its first flag,
        /// and Center and Right pass false.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetAlignParagraphLeftItemInfo() {
            // The label keys here come from OfficeStringId, while the commands are
            // SpreadsheetCommandId values.
            return GetRibbonButtonItem("OfficeStringId.MenuCmd_AlignmentLeft", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAlignmentLeft, true, true);
        }
        /// <summary>
        /// Center uses (false, true), the same flags as Middle in the vertical trio.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetAlignParagraphCenterItemInfo() {
            return GetRibbonButtonItem("OfficeStringId.MenuCmd_AlignmentCenter", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAlignmentCenter, false, true);
        }
        /// <summary>
        /// Right uses (false, true) and closes the horizontal trio.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetAlignParagraphRightItemInfo() {
            return GetRibbonButtonItem("OfficeStringId.MenuCmd_AlignmentRight", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatAlignmentRight, false, true);
        }
        /// <summary>
        /// Decrease indent starts a new pair with a true first flag. Unlike the alignment buttons,
        /// it passes false as the second flag.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetDecreaseIndentItemInfo() {
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatDecreaseIndent", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatDecreaseIndent, true, false);
        }
        /// <summary>
        /// Increase indent passes (false, false), the same flags as the percentage button further
        /// down.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetIncreaseIndentItemInfo() {
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatIncreaseIndent", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatIncreaseIndent, false, false);
        }
        /// <summary>
        /// Wrap text passes (true, true), the same flags as the Top and Left buttons.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetWrapTextItemInfo() {
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatWrapText", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatWrapText, true, true);
        }
        /// <summary>
        /// Returns the merge drop-down. Like the border group, its parent has no Name; its icon
        /// comes from the EditingMergeCellsCommandGroup ID.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo GetMergeCellsItemInfo() {
            // The parent's label key is also used by the third child, EditingMergeCells, so the
            // two show the same text.
            CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo groupItemInfo = new CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_EditingMergeCells",
                Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingMergeCellsCommandGroup)
            };
            // Each of the four children takes both Name and Icon from the same
            // SpreadsheetCommandId, as the first eleven border entries do.
            groupItemInfo.Items = new System.Collections.ObjectModel.Collection<CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo>() {
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_EditingMergeAndCenterCells",
                                                                   Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingMergeAndCenterCells),
                                                                   Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingMergeAndCenterCells) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_EditingMergeCellsAcross",
                                                                   Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingMergeCellsAcross),
                                                                   Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingMergeCellsAcross) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_EditingMergeCells",
                                                                   Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingMergeCells),
                                                                   Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingMergeCells) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_EditingUnmergeCells",
                                                                   Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingUnmergeCells),
                                                                   Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.EditingUnmergeCells) }
            };
            // A new parent and a new collection are returned, so a caller may add or remove
            // children without affecting later calls.
            return groupItemInfo;
        }

        /// <summary>
        /// Returns the accounting-number drop-down. Unlike the border and merge parents, this
        /// parent sets BeginGroup to true.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo GetNumberCurrencyItemInfo() {
            // The icon comes from FormatNumberAccountingCommandGroup, an ID that none of the
            // children uses.
            CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo groupItemInfo = new CYMENEX.AspNetCore.Office.Internal.RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FormatNumberAccountingCommandGroup",
                Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNumberAccountingCommandGroup),
                BeginGroup = true
            };
            // The five children set LocalizationId and Name but no Icon, unlike the border and
            // merge children. Adding a currency means adding one matching SpreadsheetCommandId for
            // both fields.
            groupItemInfo.Items = new System.Collections.ObjectModel.Collection<CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo>() {
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatNumberAccountingUS", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNumberAccountingUS) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatNumberAccountingUK", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNumberAccountingUK) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatNumberAccountingEuro", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNumberAccountingEuro) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatNumberAccountingPRC", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNumberAccountingPRC) },
                new CYMENEX.AspNetCore.Office.Internal.RibbonMenuSubItemInfo() { LocalizationId = "SyvoRiaStringId.MenuCmd_FormatNumberAccountingSwiss", Name = GetCommandName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNumberAccountingSwiss) },
            };
            // Like the other menu builders, this returns a freshly built graph each time.
            return groupItemInfo;
        }

        /// <summary>
        /// Percentage button built through GetRibbonButtonItem with both flags false.
        /// </summary>
        public static CYMENEX.AspNetCore.Office.Internal.RibbonButtonItemInfo GetPercentageItemInfo() {
            // Its label key and command ID share the FormatNumberPercentage name but are passed
            // separately.
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatNumberPercentage", CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatNumberPercentage, false, false);
        }
        #endregion Alignment
    }
}
