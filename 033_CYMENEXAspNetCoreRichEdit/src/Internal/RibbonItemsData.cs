/*
 * Builds the default ribbon layout for the rich text editor as data. GetDefaultTabs lists the main
 * tabs, and GetDefaultContextTabsCategories lists context categories that wrap further tabs. Each
 * tab method collects item descriptors from the item methods into a Collection. It hands that
 * collection, with a tab type, a literal caption and a key string, to GetRibbonTabInfo. Item
 * methods return buttons, a drop-down menu or select boxes whose Name is the ToStr result for a
 * RichEditClientCommand value. The methods shown read no fields, so they share no state and can be
 * called in any order.
 */
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.RichEdit.Internal {
    public static partial class RibbonItemsData {
        #region Tabs
        /// <summary>
        /// Seven tabs, in the order File, Home, Insert, Page Layout, References, Mail Merge, View.
        /// The collection itself is new on every call, so adding, removing or reordering its
        /// entries does not change what later calls return.
        /// </summary>
        public static Collection<RibbonTabInfo> GetDefaultTabs() {
            return new Collection<RibbonTabInfo> {
                GetFileTabInfo(),
                GetHomeTabInfo(),
                GetInsertTabInfo(),
                GetPageLayoutTabInfo(),
                GetReferencesTabInfo(),
                GetMailMergeTabInfo(),
                GetViewTabInfo()
            };
        }
        /// <summary>
        /// Three categories, for header and footer, tables and floating objects. None of the tabs
        /// they wrap appear in GetDefaultTabs, so those tabs are reachable here only through these
        /// categories.
        /// </summary>
        public static Collection<RibbonContextTabCategoryInfo> GetDefaultContextTabsCategories() {
            return new Collection<RibbonContextTabCategoryInfo> {
                GetHeaderAndFooterContextTabCategoryInfo(),
                GetTableContextTabCategoryInfo(),
                GetFloatingObjectsContextTabCategoryInfo()
            };
        }

        /// <summary>
        /// The category name is the ToStr result for ContextItem_HeadersFooters, and the Header
        /// &amp; Footer tab is its only tab.
        /// </summary>
        public static RibbonContextTabCategoryInfo GetHeaderAndFooterContextTabCategoryInfo() {
            return new RibbonContextTabCategoryInfo(ToStr(RichEditClientCommand.ContextItem_HeadersFooters), new Collection<RibbonTabInfo> {
                GetHeaderAndFooterTabInfo()
            });
        }
        /// <summary>
        /// This is the only category with two tabs, Design then Layout, in that collection order.
        /// </summary>
        public static RibbonContextTabCategoryInfo GetTableContextTabCategoryInfo() {
            return new RibbonContextTabCategoryInfo(ToStr(RichEditClientCommand.ContextItem_Tables), new Collection<RibbonTabInfo> {
                GetTableDesignTabInfo(),
                GetTableLayoutTabInfo()
            });
        }
        /// <summary>
        /// Wraps the single Format tab. The category name comes from ContextItem_FloatingObjects,
        /// not from the tab caption.
        /// </summary>
        public static RibbonContextTabCategoryInfo GetFloatingObjectsContextTabCategoryInfo() {
            return new RibbonContextTabCategoryInfo(ToStr(RichEditClientCommand.ContextItem_FloatingObjects), new Collection<RibbonTabInfo> {
                GetFloatingObjectsTabInfo()
            });
        }
        
        /// <summary>
        /// Every File item shown sets AlwaysShowText. The Home items in this file leave it at the
        /// RibbonButtonItemInfo default.
        /// </summary>
        public static RibbonTabInfo GetFileTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetNewDocumentItemInfo(),
                GetOpenDocumentItemInfo(),
                GetSaveDocumentItemInfo(),
                GetDownloadDocumentItemInfo(),
                GetPrintDocumentItemInfo()
            };
            // The literal caption "File" and the key string are separate arguments, so editing one
            // leaves the other unchanged.
            return GetRibbonTabInfo(RibbonTabType.File, "File", "ASPxRichEditStringId.PageFile", items);
        }
        /// <summary>
        /// 29 items in collection order. Grouping is not set at tab level. Individual items such as
        /// Cut, the two font select boxes and Increase Font Size carry BeginGroup themselves.
        /// </summary>
        public static RibbonTabInfo GetHomeTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetUndoItemInfo(),
                GetRedoItemInfo(),
                GetCutItemInfo(),
                GetCopyItemInfo(),
                GetPasteItemInfo(),
                GetFontNameItemInfo(),
                GetFontSizeItemInfo(),
                GetIncreaseFontSizeItemInfo(),
                GetDecreaseFontSizeItemInfo(),
                GetFontForeColorItemInfo(),
                GetFontStyleItemInfo(),
                GetBoldItemInfo(),
                GetItalicItemInfo(),
                GetUnderlineItemInfo(),
                GetStrikeoutItemInfo(),
                GetSubscriptItemInfo(),
                GetSuperscriptItemInfo(),
                GetTextCaseItemInfo(),
                GetClearFormattingItemInfo(),
                GetBulletedListItemInfo(),
                GetNumberingListItemInfo(),
                GetMultilevelListItemInfo(),
                GetParagraphAlignmentItemInfo(),
                GetShowHiddenSymbolsItemInfo(),
                GetLineSpacingItemInfo(),
                GetParagraphBackColorItemInfo(),
                GetChangeStyleItemInfo(),
                GetFindItemInfo(),
                GetReplaceItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.Home, "Home", "ASPxRichEditStringId.PageHome", items);
        }
        /// <summary>
        /// Nine items covering tables, pictures, bookmarks, hyperlinks, headers, footers, page
        /// number and page count fields, and text boxes.
        /// </summary>
        public static RibbonTabInfo GetInsertTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetInsertTableItemInfo(),
                GetInsertPictureItemInfo(),
                GetBookmarkItemInfo(),
                GetHyperLinkItemInfo(),
                GetHeaderItemInfo(),
                GetFooterItemInfo(),
                GetInsertPageNumberItemInfo(),
                GetInsertPageCountItemInfo(),
                GetInsertTextBoxItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.Insert, "Insert", "ASPxRichEditStringId.InsertButton", items);
        }
        public static RibbonTabInfo GetPageLayoutTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetPageMarginsItemInfo(),
                GetPageOrientationItemInfo(),
                GetPaperSizeItemInfo(),
                GetColumnsItemInfo(),
                GetPageBreakItemInfo(),
                GetPageColorItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.PageLayout, "Page Layout", "ASPxRichEditStringId.PagePageLayout", items);
        }
        public static RibbonTabInfo GetReferencesTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetInsertTableOfContentsItemInfo(),
                GetAddParagraphToTableOfContentsItemInfo(),
                GetInsertCaptionItemInfo(),
                GetInsertTableOfCaptionsItemInfo(),
                GetUpdateTableOfContentsItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.References, "References", "ASPxRichEditStringId.PageReferences", items);
        }
        /// <summary>
        /// Eleven items: field insertion, field display toggles, four record-navigation items from
        /// first to last record, then the merge item itself.
        /// </summary>
        public static RibbonTabInfo GetMailMergeTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetInsertFieldItemInfo(),
                GetInsertMergeFieldItemInfo(),
                GetViewMergedDataItemInfo(),
                GetShowAllFieldCodesItemInfo(),
                GetShowAllFieldResultsItemInfo(),
                GetUpdateAllFieldsItemInfo(),
                GetFirstRecordItemInfo(),
                GetPreviousRecordItemInfo(),
                GetNextRecordItemInfo(),
                GetLastRecordItemInfo(),
                GetMailMergeItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.MailMerge, "Mail Merge", "ASPxRichEditStringId.PageMailings", items);
        }
        public static RibbonTabInfo GetViewTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetSimpleViewItemInfo(),
                GetPrintLayoutViewItemInfo(),
                GetHorizontalRulerItemInfo(),
                GetFullScreenItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.View, "View", "ASPxRichEditStringId.PageView", items);
        }
        /// <summary>
        /// Ten items. Among the methods here, this tab is reached only via
        /// GetHeaderAndFooterContextTabCategoryInfo.
        /// </summary>
        public static RibbonTabInfo GetHeaderAndFooterTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetGoToHeaderItemInfo(),
                GetGoToFooterItemInfo(),
                GetPreviousHeaderFooterItemInfo(),
                GetNextHeaderFooterItemInfo(),
                GetLinkToPreviousSectionItemInfo(),
                GetDifferentFirstPageItemInfo(),
                GetDifferentOddAndEvenPagesItemInfo(),
                GetHeaderOffsetItemInfo(),
                GetFooterOffsetItemInfo(),
                GetCloseHeaderFooterItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.HeadersFooters, "Header & Footer", "ASPxRichEditStringId.PageHeaderAndFooter", items);
        }
        /// <summary>
        /// The caption is just "Design". The grouping under tables comes from the category built in
        /// GetTableContextTabCategoryInfo, whose name is separate.
        /// </summary>
        public static RibbonTabInfo GetTableDesignTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetTableStyleOptionsItemInfo(),
                GetApplyTableStyleItemInfo(),
                GetTableBorderStyleItemInfo(),
                GetTableBorderWidthItemInfo(),
                GetTableBorderColorItemInfo(),
                GetChangeTableBorderItemInfo(),
                GetTableCellShadingItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.TableDesign, "Design", "ASPxRichEditStringId.PageTableDesign", items);
        }
        /// <summary>
        /// Eight items, captioned "Layout" and placed second in the table category after the Design
        /// tab.
        /// </summary>
        public static RibbonTabInfo GetTableLayoutTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetSelectTableItemInfo(),
                GetViewTableGridlinesItemInfo(),
                GetDeleteTableItemInfo(),
                GetInsertTableRowsColumnsItemInfo(),
                GetMergeTableCellsItemInfo(),
                GetSplitTableCellsItemInfo(),
                GetTableAutoFitItemInfo(),
                GetTableCellAlignItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.TableLayout, "Layout", "ASPxRichEditStringId.PageTableLayout", items);
        }
        /// <summary>
        /// Seven shape items. The tab type passed is FloatingObjectsFormat, while the caption is
        /// the shorter "Format".
        /// </summary>
        public static RibbonTabInfo GetFloatingObjectsTabInfo() {
            Collection<RibbonItemInfo> items = new Collection<RibbonItemInfo> {
                GetShapeFillColorItemInfo(),
                GetShapeOutlineColorItemInfo(),
                GetShapeOutlineWidthItemInfo(),
                GetShapeTextWrapItemInfo(),
                GetShapeAlignmentItemInfo(),
                GetShapeBringForwardItemInfo(),
                GetShapeSendBackwardItemInfo()
            };
            return GetRibbonTabInfo(RibbonTabType.FloatingObjectsFormat, "Format", "ASPxRichEditStringId.PageFloatingObjects", items);
        }
        #endregion
        /// <summary>
        /// Each button combines a LocalizationId key for its label, an Icon string and a Name
        /// produced by ToStr from a command value. The Name ties the button to a command, not the
        /// label.
        /// </summary>
        public static RibbonButtonItemInfo GetNewDocumentItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_NewEmptyDocument",
                Icon = "dxre-icon-New",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.CreateNewDocumentLocally)
            };
        }
        public static RibbonButtonItemInfo GetOpenDocumentItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_LoadDocument",
                Icon = "dxre-icon-Open",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.OpenDocumentLocally)
            };
        }
        /// <summary>
        /// The Save button's Name comes from the ExportDocument command, so changing what Save does
        /// means changing this command value, not the label key.
        /// </summary>
        public static RibbonButtonItemInfo GetSaveDocumentItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_SaveDocument",
                Icon = "dxre-icon-Save",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.ExportDocument)
            };
        }
        /// <summary>
        /// Unlike the other File items, Download is a menu. Its own Name comes from
        /// DownloadDocumentLocally, and each of its four sub-items maps to a separate download
        /// command, one per format.
        /// </summary>
        public static RibbonMenuItemInfo GetDownloadDocumentItemInfo() {
            RibbonMenuItemInfo menuItem = new RibbonMenuItemInfo {
                Name = ToStr(RichEditClientCommand.DownloadDocumentLocally),
                LocalizationId = "ASPxRichEditStringId.DownloadButton",
                Icon = "dxre-icon-Download",
                AlwaysShowText = true,
                
                Items = new Collection<RibbonMenuSubItemInfo> {
                    new RibbonMenuSubItemInfo {
                        // Sub-items set Text directly instead of a LocalizationId key as the
                        // parent does. These labels, extension patterns included, are shown
                        // exactly as written here.
                        Text = "Word Document (*.docx)",
                        Name = ToStr(RichEditClientCommand.DownloadDocx)
                    },
                    new RibbonMenuSubItemInfo {
                        Text = "Rich Text Format (*.rtf)",
                        Name = ToStr(RichEditClientCommand.DownloadRtf)
                    },
                    new RibbonMenuSubItemInfo {
                        Text = "Plain Text (*.txt)",
                        Name = ToStr(RichEditClientCommand.DownloadTxt)
                    },
                    new RibbonMenuSubItemInfo {
                        Text = "Html Document (*.html, *.htm)",
                        Name = ToStr(RichEditClientCommand.DownloadHtml)
                    }
                }
            };
            // Returning through the local has the same result as returning the initializer
            // directly.
            return menuItem;
        }
        /// <summary>
        /// Print maps to the PrintDocumentOnClient command, while its label key is the shared
        /// MenuCmd_Print key.
        /// </summary>
        public static RibbonButtonItemInfo GetPrintDocumentItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_Print",
                Icon = "dxre-icon-Print",
                AlwaysShowText = true,
                Name = ToStr(RichEditClientCommand.PrintDocumentOnClient)
            };
        }
        /// <summary>
        /// Undo sets neither AlwaysShowText nor BeginGroup, so both keep the RibbonButtonItemInfo
        /// defaults. Redo below matches that.
        /// </summary>
        public static RibbonButtonItemInfo GetUndoItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_Undo",
                Icon = "dxre-icon-Undo",
                Name = ToStr(RichEditClientCommand.Undo)
            };
        }
        public static RibbonButtonItemInfo GetRedoItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_Redo",
                Icon = "dxre-icon-Redo",
                Name = ToStr(RichEditClientCommand.Redo)
            };
        }
        /// <summary>
        /// Cut is the first Home item to set BeginGroup, marking Cut, Copy and Paste as a run
        /// separate from Undo and Redo.
        /// </summary>
        public static RibbonButtonItemInfo GetCutItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_CutSelection",
                Icon = "dxre-icon-Cut",
                Name = ToStr(RichEditClientCommand.CutSelection),
                BeginGroup = true
            };
        }
        public static RibbonButtonItemInfo GetCopyItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_CopySelection",
                Icon = "dxre-icon-Copy",
                Name = ToStr(RichEditClientCommand.CopySelection)
            };
        }
        public static RibbonButtonItemInfo GetPasteItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_Paste",
                Icon = "dxre-icon-Paste",
                Name = ToStr(RichEditClientCommand.PasteSelection)
            };
        }
        /// <summary>
        /// The font name box is 150 wide and draws its entries from GetFontNameSubItems. It does
        /// not set AcceptCustomValue, so that property keeps its default, unlike the font size box.
        /// </summary>
        public static RibbonSelectBoxItemInfo GetFontNameItemInfo() {
            RibbonSelectBoxItemInfo selectBoxInfo = new RibbonSelectBoxItemInfo() {
                Width = 150,
                Name = ToStr(RichEditClientCommand.ChangeFontName),
                BeginGroup = true,
                
                DataSource = GetFontNameSubItems()
            };
            return selectBoxInfo;
        }
        /// <summary>
        /// The font size box is 70 wide and sets AcceptCustomValue to true, so a value missing from
        /// GetFontSizeSubItems can be entered. ValueType "number" marks the values as numeric. The
        /// trailing comma is legal in a C# object initializer.
        /// </summary>
        public static RibbonSelectBoxItemInfo GetFontSizeItemInfo() {
            RibbonSelectBoxItemInfo selectBoxInfo = new RibbonSelectBoxItemInfo() {
                Width = 70,
                Name = ToStr(RichEditClientCommand.ChangeFontSize),
                BeginGroup = true,
                
                DataSource = GetFontSizeSubItems(),
                AcceptCustomValue = true,
                ValueType = "number",
            };
            return selectBoxInfo;
        }
        /// <summary>
        /// Only the increase button sets BeginGroup, so it and the decrease button below form one
        /// run after the font size box.
        /// </summary>
        public static RibbonButtonItemInfo GetIncreaseFontSizeItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_IncreaseFontSize",
                Icon = "dxre-icon-FontSizeIncrease",
                Name = ToStr(RichEditClientCommand.IncreaseFontSize),
                BeginGroup = true
            };
        }
        /// <summary>
        /// Mirrors the increase button with its own key, icon and command, and leaves BeginGroup
        /// unset so it stays in the same run.
        /// </summary>
        public static RibbonButtonItemInfo GetDecreaseFontSizeItemInfo() {
            return new RibbonButtonItemInfo {
                LocalizationId = "OfficeStringId.MenuCmd_DecreaseFontSize",
                Icon = "dxre-icon-FontSizeDecrease",
                Name = ToStr(RichEditClientCommand.DecreaseFontSize)
            };
        }
    }
}
