/*
 * Builds the descriptors for the rich editor's page-layout and reference ribbon controls: single
 * buttons, drop-down menus with sub-items, and one color box. Each static factory builds and
 * returns a new object on every call, so callers can change the result or its Items collection
 * without touching what other calls return. Nothing is shared between the methods and they can be
 * called in any order. Each entry's Name is the ToStr form of a RichEditClientCommand value, next
 * to a LocalizationId key string or, in a few cases, a fixed Text.
 */
namespace CYMENEX.AspNetCore.RichEdit.Internal {
	using System.Collections.ObjectModel;
	using System.Data.Common;
	using CYMENEX.AspNetCore.Editors.Internal;
	using CYMENEX.AspNetCore.Office.Internal;
    public static partial class RibbonItemsData {
		/// <summary>
		/// Returns a footer button whose Name comes from RichEditClientCommand.InsertFooter.
		/// AlwaysShowText is set, so the label is requested next to the icon, like the other
		/// buttons in this class.
		/// </summary>
		public static RibbonButtonItemInfo GetFooterItemInfo() {
			return new RibbonButtonItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_EditPageFooter", Icon = "dxre-icon-Footer", AlwaysShowText = true, Name = RichEditClientCommand.InsertFooter.ToStr() };
		}
		/// <summary>
		/// Returns the button that inserts a page-number field, with its command name taken from
		/// RichEditClientCommand.InsertPageNumberField.
		/// </summary>
		public static RibbonButtonItemInfo GetInsertPageNumberItemInfo() {
			return new RibbonButtonItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_InsertPageNumberField", Icon = "dxre-icon-InsertPageNumber", AlwaysShowText = true, Name = RichEditClientCommand.InsertPageNumberField.ToStr() };
		}
		/// <summary>
		/// Returns the button that inserts the total-page-count field, built the same way as the
		/// page-number button but with its own key, icon and command.
		/// </summary>
		public static RibbonButtonItemInfo GetInsertPageCountItemInfo() {
			return new RibbonButtonItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_InsertPageCountField", Icon = "dxre-icon-InsertPageCount", AlwaysShowText = true, Name = RichEditClientCommand.InsertPageCountField.ToStr() };
		}
		/// <summary>
		/// Returns the text box button bound to InsertAnchoredTextBox. Among the buttons built
		/// here, it is the only one that sets BeginGroup.
		/// </summary>
		public static RibbonButtonItemInfo GetInsertTextBoxItemInfo() {
			return new RibbonButtonItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_InsertTextBox", Icon = "dxre-icon-InsertTextBox", AlwaysShowText = true, Name = RichEditClientCommand.InsertAnchoredTextBox.ToStr(), BeginGroup = true };
		}
		/// <summary>
		/// Returns the margins menu with five sub-items in display order: four presets (normal,
		/// narrow, moderate, wide), then an entry that opens the margins setup form. That last
		/// entry has no Icon and is flagged with BeginGroup, which sets it apart from the presets.
		/// </summary>
		public static RibbonMenuItemInfo GetPageMarginsItemInfo() {
			return new RibbonMenuItemInfo() {
				Name = RichEditClientCommand.MarginsMenu.ToStr(), LocalizationId = "ASPxRichEditStringId.Margins", Icon = "dxre-icon-PageMargins", AlwaysShowText = true,
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() { LocalizationId = "ASPxRichEditStringId.Normal", Icon = "dxre-icon-PageMarginsNormal", Name = RichEditClientCommand.SetNormalSectionPageMargins.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "ASPxRichEditStringId.MarginsNarrow", Icon = "dxre-icon-PageMarginsNarrow", Name = RichEditClientCommand.SetNarrowSectionPageMargins.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "ASPxRichEditStringId.MarginsModerate", Icon = "dxre-icon-PageMarginsModerate", Name = RichEditClientCommand.SetModerateSectionPageMargins.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "ASPxRichEditStringId.MarginsWide", Icon = "dxre-icon-PageMarginsWide", Name = RichEditClientCommand.SetWideSectionPageMargins.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_ShowPageMarginsSetupForm", Name = RichEditClientCommand.ShowPageMarginsSetupForm.ToStr(), BeginGroup = true }
				}
			};
		}
		/// <summary>
		/// Returns the orientation menu with exactly two entries, portrait then landscape. Its keys
		/// use the OfficeStringId prefix, unlike most keys in this class, and no entry sets
		/// BeginGroup.
		/// </summary>
		public static RibbonMenuItemInfo GetPageOrientationItemInfo() {
			return new RibbonMenuItemInfo() {
				Name = RichEditClientCommand.OrientationMenu.ToStr(), LocalizationId = "OfficeStringId.MenuCmd_PageOrientationCommandGroup", Icon = "dxre-icon-PageOrientation", AlwaysShowText = true,
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() { LocalizationId = "OfficeStringId.MenuCmd_PageOrientationPortrait", Icon = "dxre-icon-PageOrientationPortrait", Name = RichEditClientCommand.SetPortraitPageOrientation.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "OfficeStringId.MenuCmd_PageOrientationLandscape", Icon = "dxre-icon-PageOrientationLandscape", Name = RichEditClientCommand.SetLandscapePageOrientation.ToStr() },
				}
			};
		}
		/// <summary>
		/// Returns the paper-size menu with nine sub-items. The first eight carry a fixed Text
		/// label (Letter through A6) with no LocalizationId and no Icon, so their captions do not
		/// change with the localization key. The ninth entry uses a key, opens the paper setup
		/// form, and is flagged with BeginGroup.
		/// </summary>
		public static RibbonMenuItemInfo GetPaperSizeItemInfo() {
			return new RibbonMenuItemInfo() {
				Name = RichEditClientCommand.SizeMenu.ToStr(), LocalizationId = "ASPxRichEditStringId.TableProperties_Size", Icon = "dxre-icon-PaperSize", AlwaysShowText = true,
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() { Text = "Letter",Name = RichEditClientCommand.SetSectionLetterPaperKind.ToStr() },
					new RibbonMenuSubItemInfo() { Text = "Legal",Name = RichEditClientCommand.SetSectionLegalPaperKind.ToStr() },
					new RibbonMenuSubItemInfo() { Text = "Folio", Name = RichEditClientCommand.SetSectionFolioPaperKind.ToStr() },
					new RibbonMenuSubItemInfo() { Text = "A4", Name = RichEditClientCommand.SetSectionA4PaperKind.ToStr() },
					new RibbonMenuSubItemInfo() { Text = "B5", Name = RichEditClientCommand.SetSectionB5PaperKind.ToStr() },
					new RibbonMenuSubItemInfo() { Text = "Executive", Name = RichEditClientCommand.SetSectionExecutivePaperKind.ToStr() },
					new RibbonMenuSubItemInfo() { Text = "A5", Name = RichEditClientCommand.SetSectionA5PaperKind.ToStr() },
					new RibbonMenuSubItemInfo() { Text = "A6", Name = RichEditClientCommand.SetSectionA6PaperKind.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_ShowPagePaperSetupForm", Name = RichEditClientCommand.ShowPagePaperSetupForm.ToStr(), BeginGroup = true }
				}
			};
		}
		/// <summary>
		/// Returns the columns menu with three entries, for one, two and three section columns, in
		/// that order. Each entry has its own icon and key.
		/// </summary>
		public static RibbonMenuItemInfo GetColumnsItemInfo() {
			return new RibbonMenuItemInfo() {
				Name = RichEditClientCommand.ColumnsMenu.ToStr(), LocalizationId = "ASPxRichEditStringId.ColumnsTitle", Icon = "dxre-icon-Columns", AlwaysShowText = true,
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetSectionOneColumn", Icon = "dxre-icon-ColumnsOne", Name = RichEditClientCommand.SetSectionOneColumn.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetSectionTwoColumns", Icon = "dxre-icon-ColumnsTwo", Name = RichEditClientCommand.SetSectionTwoColumns.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetSectionThreeColumns", Icon = "dxre-icon-ColumnsThree", Name = RichEditClientCommand.SetSectionThreeColumns.ToStr() }
				}
			};
		}
		/// <summary>
		/// Returns the breaks menu with five entries: a page break, a column break, then section
		/// breaks that start on the next, even or odd page. The top-level icon string is the same
		/// one used by the next-page section-break entry.
		/// </summary>
		public static RibbonMenuItemInfo GetPageBreakItemInfo() {
			return new RibbonMenuItemInfo() {
				Name = RichEditClientCommand.BreaksMenu.ToStr(), LocalizationId = "IxriVikStringId.MenuCmd_InsertBreak", Icon = "dxre-icon-InsertSectionBreakNextPage", AlwaysShowText = true,
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.FloatingObjectLayoutOptionsForm_HorizontalPositionTypePage" , Icon = "dxre-icon-InsertPageBreak", Name = RichEditClientCommand.InsertPageBreak.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "ASPxRichEditStringId.TableProperties_Column", Icon = "dxre-icon-InsertColumnBreak", Name = RichEditClientCommand.InsertColumnBreak.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_InsertSectionBreakNextPage", Icon = "dxre-icon-InsertSectionBreakNextPage", Name = RichEditClientCommand.InsertSectionBreakNextPage.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_InsertSectionBreakEvenPage", Icon = "dxre-icon-InsertSectionBreakEvenPage", Name = RichEditClientCommand.InsertSectionBreakEvenPage.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_InsertSectionBreakOddPage", Icon = "dxre-icon-InsertSectionBreakOddPage", Name = RichEditClientCommand.InsertSectionBreakOddPage.ToStr() }
				}
			};
		}
		/// <summary>
		/// Returns a color-box item rather than a button. Value starts at the hex color "#fff". It
		/// sets BeginGroup but has no Icon and does not set AlwaysShowText, unlike the buttons
		/// above.
		/// </summary>
		public static RibbonColorBoxItemInfo GetPageColorItemInfo() {
			return new RibbonColorBoxItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_ChangePageColor", Value = "#fff", Name = RichEditClientCommand.ChangePageColor.ToStr(), BeginGroup = true };
		}
		/// <summary>
		/// Returns the button that creates a table-of-contents field, mapped to
		/// RichEditClientCommand.CreateTocField.
		/// </summary>
		public static RibbonButtonItemInfo GetInsertTableOfContentsItemInfo() {
			return new RibbonButtonItemInfo() { LocalizationId = "ASPxRichEditStringId.GroupTableOfContents", Icon = "dxre-icon-InsertTableOfContents", AlwaysShowText = true, Name = RichEditClientCommand.CreateTocField.ToStr() };
		}
		/// <summary>
		/// Returns a menu with ten entries, none with an Icon. The first sets the paragraph to the
		/// body-text level, and the next nine set heading levels 1 through 9 in ascending order,
		/// each paired with the matching outline-level caption key. To add or reorder levels,
		/// change both the command and the caption key on the same line.
		/// </summary>
		public static RibbonMenuItemInfo GetAddParagraphToTableOfContentsItemInfo() {
			return new RibbonMenuItemInfo() {
				Name = RichEditClientCommand.AddTextMenu.ToStr(), LocalizationId = "IxriVikStringId.MenuCmd_AddParagraphsToTableOfContents", Icon = "dxre-icon-AddParagraphToTableOfContents", AlwaysShowText = true,
				Items = new Collection<RibbonMenuSubItemInfo>() {
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetParagraphBodyTextLevel", Name = RichEditClientCommand.SetParagraphBodyTextLevel.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel1", Name = RichEditClientCommand.SetParagraphHeading1Level.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel2", Name = RichEditClientCommand.SetParagraphHeading2Level.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel3", Name = RichEditClientCommand.SetParagraphHeading3Level.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel4", Name = RichEditClientCommand.SetParagraphHeading4Level.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel5", Name = RichEditClientCommand.SetParagraphHeading5Level.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel6", Name = RichEditClientCommand.SetParagraphHeading6Level.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel7", Name = RichEditClientCommand.SetParagraphHeading7Level.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel8", Name = RichEditClientCommand.SetParagraphHeading8Level.ToStr() },
					new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.Caption_OutlineLevel9", Name = RichEditClientCommand.SetParagraphHeading9Level.ToStr() },
				}
			};
		}
	}
}
