/*
 * Builds descriptor objects for ribbon items covering character formatting, lists, paragraph
 * layout, styles, find and replace, and insertion commands. Every method is a static factory that
 * allocates a new descriptor on each call, and menu entry collections are also built anew per
 * call, so the methods keep no shared state. Each descriptor pairs a localization key with an
 * optional icon class and a command name that ToStr produces from a RichEditClientCommand value.
 * Menus nest further descriptors inside that collection. No call order is required, because no
 * method reads anything another one writes.
 */
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.RichEdit.Internal
{
    public static partial class RibbonItemsData
    {
        /// <summary>
        /// Value seeds the colour box with a short CSS hex string. Both this item and the font
        /// settings button that follows set BeginGroup, unlike the toggle items after them.
        /// </summary>
        public static RibbonColorBoxItemInfo GetFontForeColorItemInfo() { return new RibbonColorBoxItemInfo { LocalizationId = "OfficeStringId.MenuCmd_ChangeFontColor", Value = "#f00", Name = ToStr(RichEditClientCommand.ChangeFontForeColor), BeginGroup = true }; }
        public static RibbonButtonItemInfo GetFontStyleItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "ASPxRichEditStringId.MenuCmd_Font_settings", Icon = "dxre-icon-ChangeFontStyle", Name = ToStr(RichEditClientCommand.ShowFontForm), BeginGroup = true }; }
        /// <summary>
        /// Bold, Italic and Underline all set IsToggleMode. Among the three, only Bold sets
        /// BeginGroup, so Italic and Underline follow it without starting anything of their own.
        /// </summary>
        public static RibbonButtonItemInfo GetBoldItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "OfficeStringId.MenuCmd_ToggleFontBold", Icon = "dxre-icon-Bold", Name = ToStr(RichEditClientCommand.ToggleFontBold), IsToggleMode = true, BeginGroup = true }; }
        public static RibbonButtonItemInfo GetItalicItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "OfficeStringId.MenuCmd_ToggleFontItalic", Icon = "dxre-icon-Italic", Name = ToStr(RichEditClientCommand.ToggleFontItalic), IsToggleMode = true }; }
        public static RibbonButtonItemInfo GetUnderlineItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "OfficeStringId.MenuCmd_ToggleFontUnderline", Icon = "dxre-icon-Underline", Name = ToStr(RichEditClientCommand.ToggleFontUnderline), IsToggleMode = true }; }
        /// <summary>
        /// The caption key comes from the "IxriVikStringId" set instead of "OfficeStringId".
        /// Each key must match an entry in the set its prefix names, or the caption cannot be
        /// resolved.
        /// </summary>
        public static RibbonButtonItemInfo GetStrikeoutItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.FontStyle_Strikeout", Icon = "dxre-icon-Strikeout", Name = ToStr(RichEditClientCommand.ToggleFontStrikeout), IsToggleMode = true }; }
        /// <summary>
        /// Subscript and superscript take their caption keys from the ASPxRichEditStringId set.
        /// Like strikeout, they set IsToggleMode but not BeginGroup.
        /// </summary>
        public static RibbonButtonItemInfo GetSubscriptItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "ASPxRichEditStringId.CharacterFormattingScript_Subscript", Icon = "dxre-icon-Subscript", Name = ToStr(RichEditClientCommand.ToggleFontSubscript), IsToggleMode = true }; }
        public static RibbonButtonItemInfo GetSuperscriptItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "ASPxRichEditStringId.CharacterFormattingScript_Superscript", Icon = "dxre-icon-Superscript", Name = ToStr(RichEditClientCommand.ToggleFontSuperscript), IsToggleMode = true }; }
        /// <summary>
        /// The case menu carries its own command name, key and icon. Its five entries carry only a
        /// key and a command name, with no icon, and they are stored in the order the collection
        /// initializer lists them. The first entry's key comes from the ASPxRichEditStringId set,
        /// while the other four use the IxriVikStringId set.
        /// </summary>
        public static RibbonMenuItemInfo GetTextCaseItemInfo() {
            return new RibbonMenuItemInfo {
                Name = ToStr(RichEditClientCommand.ChangeCaseMenu), LocalizationId = "IxriVikStringId.MenuCmd_ChangeTextCaseDescription", Icon = "dxre-icon-ChangeTextCase",
                Items = new System.Collections.ObjectModel.Collection<RibbonMenuSubItemInfo> {
                    new RibbonMenuSubItemInfo { LocalizationId = "ASPxRichEditStringId.MenuCmd_MakeTextSentenceCase", Name = ToStr(RichEditClientCommand.SentenceCase) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_MakeTextUpperCase", Name = ToStr(RichEditClientCommand.MakeTextUpperCase) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_MakeTextLowerCase", Name = ToStr(RichEditClientCommand.MakeTextLowerCase) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_CapitalizeEachWordTextCase", Name = ToStr(RichEditClientCommand.CapitalizeEachWordTextCase) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTextCase", Name = ToStr(RichEditClientCommand.ToggleTextCase) }
                }
            };
        }
        /// <summary>
        /// Clear formatting sets neither IsToggleMode nor BeginGroup. It is a plain button placed
        /// between the case menu and the list toggles.
        /// </summary>
        public static RibbonButtonItemInfo GetClearFormattingItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.ClearFormatting", Icon = "dxre-icon-ClearFormatting", Name = ToStr(RichEditClientCommand.ClearFormatting) }; }
        /// <summary>
        /// All three list commands set IsToggleMode. Only the bulleted list sets BeginGroup, so it
        /// is the first of the three.
        /// </summary>
        public static RibbonButtonItemInfo GetBulletedListItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_InsertBulletListDescription", Icon = "dxre-icon-ListBullets", Name = ToStr(RichEditClientCommand.ToggleBulletedListItem), IsToggleMode = true, BeginGroup = true }; }
        public static RibbonButtonItemInfo GetNumberingListItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_InsertSimpleListDescription", Icon = "dxre-icon-ListNumbers", Name = ToStr(RichEditClientCommand.ToggleNumberingListItem), IsToggleMode = true }; }
        public static RibbonButtonItemInfo GetMultilevelListItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_InsertMultilevelListDescription", Icon = "dxre-icon-ListMultilevel", Name = ToStr(RichEditClientCommand.ToggleMultilevelListItem), IsToggleMode = true }; }
        /// <summary>
        /// The menu reuses the left alignment icon class of its first entry. Unlike the case and
        /// line spacing menus, every entry here carries an icon of its own, and the menu itself
        /// sets BeginGroup.
        /// </summary>
        public static RibbonMenuItemInfo GetParagraphAlignmentItemInfo() {
            return new RibbonMenuItemInfo {
                Name = ToStr(RichEditClientCommand.AlignParagraphMenu), LocalizationId = "ASPxRichEditStringId.MenuCmd_Align_Paragraph", Icon = "dxre-icon-AlignLeft", BeginGroup = true,
                Items = new System.Collections.ObjectModel.Collection<RibbonMenuSubItemInfo> {
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.Caption_ParagraphAlignment_Left", Icon = "dxre-icon-AlignLeft", Name = ToStr(RichEditClientCommand.ToggleParagraphAlignmentLeft) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.Caption_ParagraphAlignment_Center", Icon = "dxre-icon-AlignCenter", Name = ToStr(RichEditClientCommand.ToggleParagraphAlignmentCenter) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.Caption_ParagraphAlignment_Right", Icon = "dxre-icon-AlignRight", Name = ToStr(RichEditClientCommand.ToggleParagraphAlignmentRight) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.Caption_ParagraphAlignment_Justify", Icon = "dxre-icon-AlignJustify", Name = ToStr(RichEditClientCommand.ToggleParagraphAlignmentJustify) }
                }
            };
        }
        /// <summary>
        /// Neither this toggle nor the line spacing menu below sets BeginGroup, so both continue
        /// after the alignment menu, which does.
        /// </summary>
        public static RibbonButtonItemInfo GetShowHiddenSymbolsItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_ToggleWhitespaceDescription", Icon = "dxre-icon-ShowHidden", Name = ToStr(RichEditClientCommand.ToggleShowWhitespace), IsToggleMode = true }; }
        /// <summary>
        /// Seven entries, none with an icon, are stored in this order: three set the line spacing,
        /// two add space before or after a paragraph, and two remove it. Each entry's Name comes
        /// from its own RichEditClientCommand value through ToStr.
        /// </summary>
        public static RibbonMenuItemInfo GetLineSpacingItemInfo() {
            return new RibbonMenuItemInfo {
                Name = ToStr(RichEditClientCommand.LineSpacingMenu), LocalizationId = "IxriVikStringId.MenuCmd_ChangeParagraphLineSpacing", Icon = "dxre-icon-LineSpacing",
                Items = new System.Collections.ObjectModel.Collection<RibbonMenuSubItemInfo> {
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_SetSingleParagraphSpacing", Name = ToStr(RichEditClientCommand.SetSingleParagraphSpacing) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_SetSesquialteralParagraphSpacing", Name = ToStr(RichEditClientCommand.SetSesquialteralParagraphSpacing) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_SetDoubleParagraphSpacing", Name = ToStr(RichEditClientCommand.SetDoubleParagraphSpacing) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_AddSpacingBeforeParagraph", Name = ToStr(RichEditClientCommand.AddSpacingBeforeParagraph) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_AddSpacingAfterParagraph", Name = ToStr(RichEditClientCommand.AddSpacingAfterParagraph) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_RemoveSpacingBeforeParagraph", Name = ToStr(RichEditClientCommand.RemoveSpacingBeforeParagraph) },
                    new RibbonMenuSubItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_RemoveSpacingAfterParagraph", Name = ToStr(RichEditClientCommand.RemoveSpacingAfterParagraph) }
                }
            };
        }
        /// <summary>
        /// Value seeds this colour box with a short CSS hex string, in the same form the font
        /// colour box uses. BeginGroup is set here as well.
        /// </summary>
        public static RibbonColorBoxItemInfo GetParagraphBackColorItemInfo() { return new RibbonColorBoxItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_ChangeParagraphBackColorDescription", Value = "#fff", Name = ToStr(RichEditClientCommand.ChangeParagraphBackColor), BeginGroup = true }; }
        /// <summary>
        /// This select box is the only item here with no LocalizationId of its own. Its entries
        /// come from GetStylesSubItems, which runs again on every call. The fixed Width is 130,
        /// AcceptCustomValue is set, and _localizeDataSourceItems is set true for those entries.
        /// </summary>
        public static RibbonSelectBoxItemInfo GetChangeStyleItemInfo() { return new RibbonSelectBoxItemInfo { Name = ToStr(RichEditClientCommand.ChangeStyle), Width = 130, DataSource = GetStylesSubItems(), AcceptCustomValue = true, _localizeDataSourceItems = true, BeginGroup = true }; }
        /// <summary>
        /// Find and Replace take their keys from the ASPxRichEditStringId set. Find sets BeginGroup
        /// and Replace does not, so Replace follows Find.
        /// </summary>
        public static RibbonButtonItemInfo GetFindItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "ASPxRichEditStringId.FindReplace_Find", Icon = "dxre-icon-Find", Name = ToStr(RichEditClientCommand.Find), BeginGroup = true }; }
        public static RibbonButtonItemInfo GetReplaceItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "ASPxRichEditStringId.FindReplace_Replace", Icon = "dxre-icon-Replace", Name = ToStr(RichEditClientCommand.Replace) }; }
        /// <summary>
        /// From this item to the end of the class, every item sets AlwaysShowText, which none of
        /// the factories above sets.
        /// </summary>
        public static RibbonButtonItemInfo GetInsertTableItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_InsertTable", Icon = "dxre-icon-InsertTable", AlwaysShowText = true, Name = ToStr(RichEditClientCommand.ShowInsertTableForm) }; }
        public static RibbonButtonItemInfo GetInsertPictureItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "OfficeStringId.MenuCmd_InsertFloatingObjectPicture", Icon = "dxre-icon-InsertImage", AlwaysShowText = true, Name = ToStr(RichEditClientCommand.InsertPictureLocally) }; }
        /// <summary>
        /// Bookmark sets BeginGroup, while table, picture and hyperlink do not. The table and
        /// picture buttons therefore run on together after the Replace button.
        /// </summary>
        public static RibbonButtonItemInfo GetBookmarkItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_ShowBookmarkForm", Icon = "dxre-icon-Bookmark", AlwaysShowText = true, Name = ToStr(RichEditClientCommand.ShowBookmarkForm), BeginGroup = true }; }
        public static RibbonButtonItemInfo GetHyperLinkItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "OfficeStringId.MenuCmd_Hyperlink", Icon = "dxre-icon-Hyperlink", AlwaysShowText = true, Name = ToStr(RichEditClientCommand.ShowHyperlinkForm) }; }
        /// <summary>
        /// Header also sets BeginGroup, so it follows the bookmark and hyperlink pair rather than
        /// continuing it. Its key and command name come from different sets, as in the other
        /// factories.
        /// </summary>
        public static RibbonButtonItemInfo GetHeaderItemInfo() { return new RibbonButtonItemInfo { LocalizationId = "IxriVikStringId.MenuCmd_EditPageHeader", Icon = "dxre-icon-Header", AlwaysShowText = true, Name = ToStr(RichEditClientCommand.InsertHeader), BeginGroup = true }; }
    }
}
