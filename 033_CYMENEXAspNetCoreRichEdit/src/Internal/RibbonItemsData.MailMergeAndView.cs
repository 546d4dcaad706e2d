/*
 * Builds ribbon item descriptors for caption and table-of-captions menus, field insertion, mail
 * merge (record navigation, merged-data preview, finish and merge), document view and ruler
 * switches, and header/footer navigation. Each method constructs and returns a new
 * RibbonMenuItemInfo or RibbonButtonItemInfo through an object initializer, so callers get an
 * independent object on every call. The methods share no state and need no call order. Every item
 * pairs a Name produced by ToStr from a RichEditClientCommand value with a localization key and a
 * dxre-icon CSS class; menu items also carry an ordered Collection of sub-items.
 */
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.RichEdit.Internal {
    public static partial class RibbonItemsData {
        /// <summary>
        /// Caption insertion menu. BeginGroup is true, so it opens a new group. The sub-item order
        /// figure, table, equation is the order the menu lists them in. Sub-items set no
        /// AlwaysShowText and no BeginGroup, so they take those properties' default values.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertCaptionItemInfo() {
            return new RibbonMenuItemInfo {
                Name = ToStr(RichEditClientCommand.InsertCaptionMenu),
                LocalizationId = "IxriVikStringId.MenuCmd_InsertCaptionPlaceholder",
                Icon = "dxre-icon-InsertCaption",
                AlwaysShowText = true,
                BeginGroup = true,
                Items = new Collection<RibbonMenuSubItemInfo> {
                    new RibbonMenuSubItemInfo {
                        // The equation entry below reuses the InsertTableOfEquations icon rather
                        // than a caption-specific one, so it looks the same as the equation entry
                        // in the table-of-captions menu.
                        LocalizationId = "IxriVikStringId.MenuCmd_InsertFiguresCaption",
                        Icon = "dxre-icon-InsertFigureCaption",
                        Name = ToStr(RichEditClientCommand.CreateFigureCaptionField)
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "IxriVikStringId.MenuCmd_InsertTablesCaption",
                        Icon = "dxre-icon-InsertTableCaption",
                        Name = ToStr(RichEditClientCommand.CreateTableCaptionField)
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "IxriVikStringId.MenuCmd_InsertEquationsCaption",
                        Icon = "dxre-icon-InsertTableOfEquations",
                        Name = ToStr(RichEditClientCommand.CreateEquationCaptionField)
                    }
                }
            };
        }
        /// <summary>
        /// Table-of-captions menu. BeginGroup is not set, so it stays in the group the caption menu
        /// opened whenever it is laid out directly after it. Its three sub-items reuse the caption
        /// menu's icons in the same figure, table, equation order, which pairs each caption type
        /// with its table.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertTableOfCaptionsItemInfo() {
            return new RibbonMenuItemInfo {
                Name = ToStr(RichEditClientCommand.InsertTableOfFiguresMenu),
                LocalizationId = "IxriVikStringId.MenuCmd_InsertTableOfFiguresPlaceholder",
                Icon = "dxre-icon-InsertTableOfCaptions",
                AlwaysShowText = true,
                Items = new Collection<RibbonMenuSubItemInfo> {
                    new RibbonMenuSubItemInfo {
                        // Unlike its siblings, this entry takes its label from a DefaultStyleName
                        // key rather than a MenuCmd key. Its text therefore comes from a
                        // style-name string.
                        LocalizationId = "IxriVikStringId.DefaultStyleName_tableoffigures",
                        Icon = "dxre-icon-InsertFigureCaption",
                        Name = ToStr(RichEditClientCommand.CreateTableOfFiguresField),
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "IxriVikStringId.MenuCmd_InsertTableOfTables",
                        Icon = "dxre-icon-InsertTableCaption",
                        Name = ToStr(RichEditClientCommand.CreateTableOfTablesField),
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "IxriVikStringId.MenuCmd_InsertTableOfEquations",
                        Icon = "dxre-icon-InsertTableOfEquations",
                        Name = ToStr(RichEditClientCommand.CreateTableOfEquationsField)
                    }
                }
            };
        }
        /// <summary>
        /// A plain, non-toggle button that starts a new group. It fires the UpdateTableOfContents
        /// command with its label always shown.
        /// </summary>
        public static RibbonButtonItemInfo GetUpdateTableOfContentsItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_UpdateTableOfContents",
                Icon = "dxre-icon-UpdateTableOfContents",
                AlwaysShowText = true,
                BeginGroup = true,
                Name = ToStr(RichEditClientCommand.UpdateTableOfContents)
            };
        }
        /// <summary>
        /// Field insertion menu. Its keys use the ASPxRichEditStringId prefix, so they resolve
        /// against a different localization table than the IxriVikStringId keys used
        /// elsewhere.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertFieldItemInfo() {
            // None of the seven sub-items sets an Icon, so they carry only a label and a command.
            // Keep the label keys on the ASPxRichEditStringId prefix when adding entries, or they
            // resolve against the other table.
            return new RibbonMenuItemInfo {
                Name = ToStr(RichEditClientCommand.CreateFieldMenu),
                LocalizationId = "ASPxRichEditStringId.MenuCmd_CreateField",
                Icon = "dxre-icon-InsertDataField",
                AlwaysShowText = true,
                Items = new Collection<RibbonMenuSubItemInfo> {
                    new RibbonMenuSubItemInfo {
                        // The label key and the command name do not always match. This entry pairs
                        // an Empty label with CreateField, and the page-count entry pairs a
                        // CreatePageCountField key with the InsertPageCountField command. The Name
                        // decides which command runs.
                        LocalizationId = "ASPxRichEditStringId.MenuCmd_Empty",
                        Name = ToStr(RichEditClientCommand.CreateField)
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "ASPxRichEditStringId.CreateDateField",
                        Name = ToStr(RichEditClientCommand.CreateDateField)
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "ASPxRichEditStringId.CreateTimeField",
                        Name = ToStr(RichEditClientCommand.CreateTimeField)
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "ASPxRichEditStringId.CreatePageField",
                        Name = ToStr(RichEditClientCommand.CreatePageField)
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "ASPxRichEditStringId.CreatePageCountField",
                        Name = ToStr(RichEditClientCommand.InsertPageCountField)
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "ASPxRichEditStringId.CreateEmptyMergeField",
                        Name = ToStr(RichEditClientCommand.CreateEmptyMergeField)
                    },
                    new RibbonMenuSubItemInfo {
                        LocalizationId = "ASPxRichEditStringId.CreateEmptyDocVariableField",
                        Name = ToStr(RichEditClientCommand.CreateEmptyDocVariableField)
                    }
                }
            };
        }
        /// <summary>
        /// Opens the insert-merge-field form through ShowInsertMergeFieldForm instead of inserting
        /// a field directly. It shares the InsertDataField icon with the field insertion menu.
        /// </summary>
        public static RibbonButtonItemInfo GetInsertMergeFieldItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "ASPxRichEditStringId.InsertMergeFieldTitle",
                Icon = "dxre-icon-InsertDataField",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.ShowInsertMergeFieldForm)
            };
        }
        /// <summary>
        /// A toggle button (IsToggleMode) that switches the merged-data preview and starts a new
        /// group. It is the only toggle among the field and mail merge buttons.
        /// </summary>
        public static RibbonButtonItemInfo GetViewMergedDataItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_ToggleViewMergedData",
                Icon = "dxre-icon-ViewMergedData",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.ToggleViewMergedData),
                IsToggleMode = true,
                BeginGroup = true
            };
        }
        /// <summary>
        /// Field codes and field results get two separate non-toggle buttons, each firing its own
        /// command, rather than a single toggle that flips between them.
        /// </summary>
        public static RibbonButtonItemInfo GetShowAllFieldCodesItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_ShowAllFieldCodes",
                Icon = "dxre-icon-ShowAllFieldCodes",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.ShowAllFieldCodes)
            };
        }
        /// <summary>
        /// The counterpart to the field codes button, firing ShowAllFieldResults.
        /// </summary>
        public static RibbonButtonItemInfo GetShowAllFieldResultsItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_ShowAllFieldResults",
                Icon = "dxre-icon-ShowAllFieldResults",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.ShowAllFieldResults)
            };
        }
        /// <summary>
        /// Refreshes all fields. Its label key uses the ASPxRichEditStringId prefix like the field
        /// insertion menu, while its neighbours here use IxriVikStringId.
        /// </summary>
        public static RibbonButtonItemInfo GetUpdateAllFieldsItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "ASPxRichEditStringId.MenuCmd_UpdateAllFields",
                Icon = "dxre-icon-UpdateField",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.UpdateAllFields)
            };
        }
        /// <summary>
        /// First of four record navigation buttons (first, previous, next, last). BeginGroup here
        /// opens the group and the other three leave it unset, so all four stay together. None sets
        /// AlwaysShowText, unlike the surrounding buttons.
        /// </summary>
        public static RibbonButtonItemInfo GetFirstRecordItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_FirstDataRecord",
                Icon = "dxre-icon-First",
                Name = ToStr(RichEditClientCommand.GoToFirstDataRecord),
                BeginGroup = true
            };
        }
        /// <summary>
        /// Moves to the previous data record. It sets only label, icon and command.
        /// </summary>
        public static RibbonButtonItemInfo GetPreviousRecordItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_PreviousDataRecord",
                Icon = "dxre-icon-Prev",
                Name = ToStr(RichEditClientCommand.GoToPreviousDataRecord)
            };
        }
        /// <summary>
        /// Moves to the next data record. Same shape as the previous-record button.
        /// </summary>
        public static RibbonButtonItemInfo GetNextRecordItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_NextDataRecord",
                Icon = "dxre-icon-Next",
                Name = ToStr(RichEditClientCommand.GoToNextDataRecord)
            };
        }
        /// <summary>
        /// Closes the record navigation set. Adding BeginGroup here would split it from the other
        /// three.
        /// </summary>
        public static RibbonButtonItemInfo GetLastRecordItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_LastDataRecord",
                Icon = "dxre-icon-Last",
                Name = ToStr(RichEditClientCommand.GoToLastDataRecord)
            };
        }
        /// <summary>
        /// Labelled with the PageMailings key but opens the finish-and-merge form through
        /// ShowFinishAndMergeForm. It starts its own group.
        /// </summary>
        public static RibbonButtonItemInfo GetMailMergeItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "ASPxRichEditStringId.PageMailings",
                Icon = "dxre-icon-MailMerge",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.ShowFinishAndMergeForm),
                BeginGroup = true
            };
        }
        /// <summary>
        /// A view-mode toggle. Neither this nor the print layout button sets BeginGroup, so the two
        /// share a group when laid out together.
        /// </summary>
        public static RibbonButtonItemInfo GetSimpleViewItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_SimpleView",
                Icon = "dxre-icon-SimpleView",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.SwitchToSimpleView),
                IsToggleMode = true,
            };
        }
        /// <summary>
        /// The print layout counterpart to the simple view toggle. It is also in toggle mode, with
        /// its label always shown.
        /// </summary>
        public static RibbonButtonItemInfo GetPrintLayoutViewItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_SwitchToPrintLayoutView",
                Icon = "dxre-icon-PrintLayoutView",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.SwitchToPrintLayoutView),
                IsToggleMode = true,
            };
        }
        /// <summary>
        /// The ruler toggle starts a new group, separating it from the view-mode pair.
        /// </summary>
        public static RibbonButtonItemInfo GetHorizontalRulerItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_ToggleShowHorizontalRuler",
                Icon = "dxre-icon-RulerHorizontal",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.ToggleShowHorizontalRuler),
                IsToggleMode = true,
                BeginGroup = true
            };
        }
        /// <summary>
        /// Full screen is a toggle that also starts its own group, so it sits apart from the ruler
        /// button.
        /// </summary>
        public static RibbonButtonItemInfo GetFullScreenItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "ASPxRichEditStringId.MenuCmd_ToggleFullScreen",
                Icon = "dxre-icon-FullScreen",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.FullScreen),
                IsToggleMode = true,
                BeginGroup = true
            };
        }
        /// <summary>
        /// First of the header/footer navigation buttons. Like the rest of that set, it sets
        /// neither AlwaysShowText nor IsToggleMode, so those take their default values.
        /// </summary>
        public static RibbonButtonItemInfo GetGoToHeaderItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_GoToPageHeader",
                Icon = "dxre-icon-GoToHeader",
                Name = ToStr(RichEditClientCommand.GoToPageHeader),
            };
        }
        /// <summary>
        /// Moves to the page footer. Same shape as the header button.
        /// </summary>
        public static RibbonButtonItemInfo GetGoToFooterItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_GoToPageFooter",
                Icon = "dxre-icon-GoToFooter",
                Name = ToStr(RichEditClientCommand.GoToPageFooter),
            };
        }
        /// <summary>
        /// Moves to the previous page header or footer, with the ShowPrevious icon.
        /// </summary>
        public static RibbonButtonItemInfo GetPreviousHeaderFooterItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_GoToPreviousHeaderFooter",
                Icon = "dxre-icon-ShowPrevious",
                Name = ToStr(RichEditClientCommand.GoToPreviousPageHeaderFooter),
            };
        }
        /// <summary>
        /// Moves to the next page header or footer, mirroring the previous-header/footer button.
        /// </summary>
        public static RibbonButtonItemInfo GetNextHeaderFooterItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_GoToNextHeaderFooter",
                Icon = "dxre-icon-ShowNext",
                Name = ToStr(RichEditClientCommand.GoToNextPageHeaderFooter),
            };
        }
        /// <summary>
        /// Fires LinkHeaderFooterToPrevious. Its localization key names a toggle, but IsToggleMode
        /// is not set, so the item is configured as a plain button.
        /// </summary>
        public static RibbonButtonItemInfo GetLinkToPreviousSectionItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_ToggleHeaderFooterLinkToPrevious",
                Icon = "dxre-icon-LinkToPrevious",
                Name = ToStr(RichEditClientCommand.LinkHeaderFooterToPrevious),
            };
        }
        /// <summary>
        /// Starts a new group for the first-page and odd/even page options. Both fire Toggle
        /// commands but leave IsToggleMode unset.
        /// </summary>
        public static RibbonButtonItemInfo GetDifferentFirstPageItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_ToggleDifferentFirstPage",
                Icon = "dxre-icon-DifferentFirstPage",
                Name = ToStr(RichEditClientCommand.ToggleDifferentFirstPage),
                BeginGroup = true
            };
        }
        /// <summary>
        /// Leaves BeginGroup unset so it stays in the group opened by the different-first-page
        /// button.
        /// </summary>
        public static RibbonButtonItemInfo GetDifferentOddAndEvenPagesItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "IxriVikStringId.MenuCmd_ToggleDifferentOddAndEvenPages",
                Icon = "dxre-icon-DifferentOddAndEvenPages",
                Name = ToStr(RichEditClientCommand.ToggleDifferentOddAndEvenPages)
            };
        }
    }
}
