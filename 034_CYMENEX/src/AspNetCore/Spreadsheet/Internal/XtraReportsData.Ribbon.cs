/*
 * Builds the descriptor objects for number-format buttons and for the insert, delete, format,
 * AutoSum and fill drop-down menus of a spreadsheet ribbon. The three button methods pass a
 * localization key and a command ID to GetRibbonButtonItem. Each menu method builds a fresh
 * RibbonMenuItemInfo tree on every call, so a caller can change the result without touching what
 * later calls return. Sub-items get their Name from GetCommandName and often an icon from
 * GetIconName, pairing each entry with a SpreadsheetCommandId or WebSpreadsheetCommandID value.
 * The methods take no input, share no state and need no call order.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static partial class RibbonItemsData {
        #region Region Num_Tab
        /// <summary>
        /// Hands a comma-style localization key and the FormatNumberAccounting command ID to
        /// GetRibbonButtonItem, which turns that pair into the button descriptor.
        /// </summary>
        public static RibbonButtonItemInfo GetThousandsSeparatorItemInfo() {
            // The key is passed as a plain string; no text is looked up here, so the key must
            // match an entry wherever the localized strings are resolved.
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatNumberCommaStyle",
                SpreadsheetCommandId.FormatNumberAccounting);
        }
        /// <summary>
        /// Uses the same pattern as the other number-format buttons: one localization key and one
        /// command ID, both named after increasing the decimal places.
        /// </summary>
        public static RibbonButtonItemInfo GetIncreaseDecimalItemInfo() {
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatNumberIncreaseDecimal",
                SpreadsheetCommandId.FormatNumberIncreaseDecimal);
        }
        /// <summary>
        /// The mirror of GetIncreaseDecimalItemInfo, passing the FormatNumberDecreaseDecimal
        /// command ID and its matching key.
        /// </summary>
        public static RibbonButtonItemInfo GetDecreaseDecimalItemInfo() {
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_FormatNumberDecreaseDecimal",
                SpreadsheetCommandId.FormatNumberDecreaseDecimal);
        }
        #endregion
        #region InsertGroup
        /// <summary>
        /// Returns an insert drop-down with three entries, for rows, columns and a sheet, in that
        /// order.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertCellsItemInfo() {
            // The top-level item sets no Name, only a key, an icon taken from the
            // InsertCellsCommandGroup ID and BeginGroup; any command comes from the sub-items.
            return new RibbonMenuItemInfo() {
                LocalizationId = "ASPxSpreadsheetStringId.ButtonInsert",
                Icon = GetIconName(SpreadsheetCommandId.InsertCellsCommandGroup),
                BeginGroup = true,
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // Each sub-item passes the same SpreadsheetCommandId value to both
                        // GetCommandName and GetIconName, so its name and icon come from one
                        // command.
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertSheetRows",
                        Name = GetCommandName(SpreadsheetCommandId.InsertSheetRows),
                        Icon = GetIconName(SpreadsheetCommandId.InsertSheetRows)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertSheetColumns",
                        Name = GetCommandName(SpreadsheetCommandId.InsertSheetColumns),
                        Icon = GetIconName(SpreadsheetCommandId.InsertSheetColumns)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertSheet",
                        Name = GetCommandName(SpreadsheetCommandId.InsertSheet),
                        Icon = GetIconName(SpreadsheetCommandId.InsertSheet)
                    }
                }
            };
        }
        #endregion
        #region DeleteGroup
        /// <summary>
        /// Returns a delete drop-down that parallels the insert menu, with rows, columns and sheet
        /// entries in the same order.
        /// </summary>
        public static RibbonMenuItemInfo GetDeleteCellsItemInfo() {
            // The icon is taken from the RemoveCellsCommandGroup ID, and BeginGroup is set just as
            // on the other top-level menus in this file.
            return new RibbonMenuItemInfo() {
                LocalizationId = "OfficeStringId.MenuCmd_DeleteComment",
                Icon = GetIconName(SpreadsheetCommandId.RemoveCellsCommandGroup),
                BeginGroup = true,
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // The rows and columns entries take both name and icon from
                        // SpreadsheetCommandId. The sheet entry below takes its name from
                        // WebSpreadsheetCommandID.RemoveSheet but its icon from
                        // SpreadsheetCommandId.RemoveSheet.
                        LocalizationId = "SyvoRiaStringId.MenuCmd_RemoveSheetRows",
                        Name = GetCommandName(SpreadsheetCommandId.RemoveSheetRows),
                        Icon = GetIconName(SpreadsheetCommandId.RemoveSheetRows)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_RemoveSheetColumns",
                        Name = GetCommandName(SpreadsheetCommandId.RemoveSheetColumns),
                        Icon = GetIconName(SpreadsheetCommandId.RemoveSheetColumns)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_RemoveSheet",
                        Name = GetCommandName(WebSpreadsheetCommandID.RemoveSheet),
                        Icon = GetIconName(SpreadsheetCommandId.RemoveSheet)
                    }
                }
            };
        }
        #endregion
        #region FormatGroup
        /// <summary>
        /// Returns the format drop-down, the only menu here with a nested level: eight direct
        /// entries, one of which holds a six-entry hide and unhide submenu.
        /// </summary>
        public static RibbonMenuItemInfo GetFormatItemInfo() {
            // None of the format sub-items set an Icon, unlike the insert, delete and fill menus,
            // so only the top-level item gets an icon, from FormatCommandGroup.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.Caption_PageFormat",
                Icon = GetIconName(SpreadsheetCommandId.FormatCommandGroup),
                BeginGroup = true,
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // BeginGroup is set on the column width entry, the hide and unhide entry
                        // and the rename entry, splitting the list into row sizing, column sizing,
                        // visibility and sheet actions. The row height entry opens the list with
                        // no flag.
                        LocalizationId = "SyvoRiaStringId.MenuCmd_FormatRowHeight",
                        Name = GetCommandName(WebSpreadsheetCommandID.FormatRowHeight)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_FormatAutoFitRowHeight",
                        Name = GetCommandName(SpreadsheetCommandId.FormatAutoFitRowHeight)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_FormatColumnWidth",
                        Name = GetCommandName(WebSpreadsheetCommandID.FormatColumnWidth),
                        BeginGroup =true
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_FormatAutoFitColumnWidth",
                        Name = GetCommandName(SpreadsheetCommandId.FormatAutoFitColumnWidth)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_FormatDefaultColumnWidth",
                        Name = GetCommandName(WebSpreadsheetCommandID.FormatDefaultColumnWidth)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_HideAndUnhideCommandGroup",
                        BeginGroup =true,
                        Items = new Collection<RibbonMenuSubItemInfo>() {
                            new RibbonMenuSubItemInfo() {
                                // This inner collection is the second menu level; its parent entry
                                // has no Name and only groups these six commands.
                                LocalizationId = "SyvoRiaStringId.MenuCmd_HideRows",
                                Name = GetCommandName(SpreadsheetCommandId.HideRows)
                            },
                            new RibbonMenuSubItemInfo() {
                                LocalizationId = "SyvoRiaStringId.MenuCmd_HideColumns",
                                Name = GetCommandName(SpreadsheetCommandId.HideColumns)
                            },
                            new RibbonMenuSubItemInfo() {
                                LocalizationId = "SyvoRiaStringId.MenuCmd_HideSheet",
                                Name = GetCommandName(SpreadsheetCommandId.HideSheet)
                            },
                            new RibbonMenuSubItemInfo() {
                                LocalizationId = "SyvoRiaStringId.MenuCmd_UnhideRows",
                                Name = GetCommandName(WebSpreadsheetCommandID.UnhideRows),
                                BeginGroup =true
                            },
                            new RibbonMenuSubItemInfo() {
                                LocalizationId = "SyvoRiaStringId.MenuCmd_UnhideColumns",
                                Name = GetCommandName(WebSpreadsheetCommandID.UnhideColumns)
                            },
                            new RibbonMenuSubItemInfo() {
                                LocalizationId = "SyvoRiaStringId.MenuCmd_UnhideSheet",
                                Name = GetCommandName(WebSpreadsheetCommandID.UnhideSheet)
                            }
                        }
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_RenameSheet",
                        Name = GetCommandName(WebSpreadsheetCommandID.RenameSheet),
                        BeginGroup =true
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_MoveOrCopySheet",
                        Name = GetCommandName(WebSpreadsheetCommandID.MoveOrCopySheetWebCommand)
                    }
                }
            };
        }
        #endregion
        #region Sum
        /// <summary>
        /// Returns the AutoSum drop-down with five entries: sum, average, count numbers, max and
        /// min.
        /// </summary>
        public static RibbonMenuItemInfo GetAutoSumItemInfo() {
            // The top-level icon is taken from FunctionsInsertSum, the same ID as the first
            // sub-item, not from a group ID as in the insert, delete and format menus.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FunctionsAutoSumCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.FunctionsInsertSum),
                BeginGroup = true,
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // The localization keys here reuse field-setting strings for each function
                        // name, while the commands are the FunctionsInsert IDs. Only the sum entry
                        // sets an Icon; the other four have none.
                        LocalizationId = "SyvoRiaStringId.FieldAndDataFieldSettingsPivotTableForm_FunctionSum",
                        Name = GetCommandName(SpreadsheetCommandId.FunctionsInsertSum),
                        Icon = GetIconName(SpreadsheetCommandId.FunctionsInsertSum)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.FieldAndDataFieldSettingsPivotTableForm_FunctionAverage",
                        Name = GetCommandName(SpreadsheetCommandId.FunctionsInsertAverage)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.FieldAndDataFieldSettingsPivotTableForm_FunctionCountNumbers",
                        Name = GetCommandName(SpreadsheetCommandId.FunctionsInsertCountNumbers)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.FieldAndDataFieldSettingsPivotTableForm_FunctionMax",
                        Name = GetCommandName(SpreadsheetCommandId.FunctionsInsertMax)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.FieldAndDataFieldSettingsPivotTableForm_FunctionMin",
                        Name = GetCommandName(SpreadsheetCommandId.FunctionsInsertMin)
                    }
                }
            };
        }
        #endregion
        #region Fill
        /// <summary>
        /// Returns the fill drop-down with four direction entries in the order down, right, up,
        /// left.
        /// </summary>
        public static RibbonMenuItemInfo GetFillItemInfo() {
            // As with AutoSum, the top-level icon reuses the first sub-item's ID, EditingFillDown,
            // so the menu shows the same icon as its default entry.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_EditingFillCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.EditingFillDown),
                BeginGroup = true,
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // Every fill entry passes one SpreadsheetCommandId value to both
                        // GetCommandName and GetIconName. A new direction needs a key, name and
                        // icon in the same shape.
                        LocalizationId = "SyvoRiaStringId.MenuCmd_EditingFillDown",
                        Name = GetCommandName(SpreadsheetCommandId.EditingFillDown),
                        Icon = GetIconName(SpreadsheetCommandId.EditingFillDown)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_EditingFillRight",
                        Name = GetCommandName(SpreadsheetCommandId.EditingFillRight),
                        Icon = GetIconName(SpreadsheetCommandId.EditingFillRight)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_EditingFillUp",
                        Name = GetCommandName(SpreadsheetCommandId.EditingFillUp),
                        Icon = GetIconName(SpreadsheetCommandId.EditingFillUp)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_EditingFillLeft",
                        Name = GetCommandName(SpreadsheetCommandId.EditingFillLeft),
                        Icon = GetIconName(SpreadsheetCommandId.EditingFillLeft)
                    }
                }
            };
        }
        #endregion
    }
}
