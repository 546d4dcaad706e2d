/*
 * Lets a caller fill a collection of RibbonItemInfo with the rich editor's ribbon items, either
 * appended at the end or placed at a given index. Each public method is one line: it gets an item
 * description from a RibbonItemsData getter and passes it to a base-class helper for that item
 * kind (button, menu, select box, color box or number box). It then returns the builder that
 * helper gives back. The Add and Insert forms for an item use the same getter and the same helper
 * and differ only by the index argument. The regions group methods by ribbon tab, but nothing here
 * assigns an item to a tab; where an item ends up depends on the collection this builder was
 * created over.
 */
using System.Collections.ObjectModel;

using CYMENEX.AspNetCore.Office;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.AspNetCore.RichEdit.Internal;

namespace CYMENEX.AspNetCore.RichEdit {
	/// <summary>
	/// The base type is generic over this class itself, so members declared in terms of the type
	/// parameter refer to RichEditRibbonItemCollectionBuilder. This class only chooses a
	/// description getter and a helper for each item; the work of adding or inserting is done by
	/// the base helpers it calls.
	/// </summary>
	public class RichEditRibbonItemCollectionBuilder : RibbonItemCollectionBuilder<RichEditRibbonItemCollectionBuilder> {
		/// <summary>
		/// Passes the collection straight to the base constructor with no checks of its own.
		/// Because the constructor is protected internal, code outside this assembly can only reach
		/// it through a subclass.
		/// </summary>
		protected internal RichEditRibbonItemCollectionBuilder(Collection<RibbonItemInfo> collection) : base(collection) { }
		#region FileTab
		/// <summary>
		/// Appends the item described by GetNewDocumentItemInfo through AddButtonByInfo and returns
		/// the button builder from that call. Nothing here checks for an existing new-document
		/// item, so calling this twice calls the helper twice.
		/// </summary>
		public RibbonButtonItemBuilder AddNewDocumentItem() {
			return AddButtonByInfo(RibbonItemsData.GetNewDocumentItemInfo());
		}
		/// <summary>
		/// Uses the same pattern as AddNewDocumentItem, with the open-document description. The
		/// return type is fixed by the helper chosen, so switching helpers changes this public
		/// signature.
		/// </summary>
		public RibbonButtonItemBuilder AddOpenDocumentItem() {
			return AddButtonByInfo(RibbonItemsData.GetOpenDocumentItemInfo());
		}
		/// <summary>
		/// Appends the save-document button. The method keeps no state, so every call fetches the
		/// description again from RibbonItemsData.
		/// </summary>
		public RibbonButtonItemBuilder AddSaveDocumentItem() {
			return AddButtonByInfo(RibbonItemsData.GetSaveDocumentItemInfo());
		}
		/// <summary>
		/// Unlike its neighbours, this goes through AddMenuByInfo, so callers get a
		/// RibbonMenuItemBuilder. The helper and the return type must change together, and callers
		/// that use menu-builder members would break if this became a button.
		/// </summary>
		public RibbonMenuItemBuilder AddDownloadDocumentItem() {
			return AddMenuByInfo(RibbonItemsData.GetDownloadDocumentItemInfo());
		}
		/// <summary>
		/// Appends the print button using the same getter as InsertPrintDocumentItem, so both paths
		/// produce the same item.
		/// </summary>
		public RibbonButtonItemBuilder AddPrintDocumentItem() {
			return AddButtonByInfo(RibbonItemsData.GetPrintDocumentItemInfo());
		}
		/// <summary>
		/// Positional form of AddNewDocumentItem. The index is passed on unchanged to
		/// InsertButtonByInfo, and this method does no range check of its own; how out-of-range
		/// values are handled is decided by that helper.
		/// </summary>
		public RibbonButtonItemBuilder InsertNewDocumentItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetNewDocumentItemInfo());
		}
		/// <summary>
		/// Inserts the open-document button at index, using the description getter and helper kind
		/// that AddOpenDocumentItem uses.
		/// </summary>
		public RibbonButtonItemBuilder InsertOpenDocumentItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetOpenDocumentItemInfo());
		}
		/// <summary>
		/// Inserts the save-document button at index. Keep the getter in step with
		/// AddSaveDocumentItem so both forms stay interchangeable.
		/// </summary>
		public RibbonButtonItemBuilder InsertSaveDocumentItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetSaveDocumentItemInfo());
		}
		/// <summary>
		/// Menu counterpart of AddDownloadDocumentItem. It uses InsertMenuByInfo rather than a
		/// button helper, matching the Add form's return type.
		/// </summary>
		public RibbonMenuItemBuilder InsertDownloadDocumentItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetDownloadDocumentItemInfo());
		}
		/// <summary>
		/// Inserts the print button at the caller's index; no adjustment is made to the index here.
		/// </summary>
		public RibbonButtonItemBuilder InsertPrintDocumentItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetPrintDocumentItemInfo());
		}
		#endregion
		#region HomeTab
		/// <summary>
		/// Appends the undo button. Each item in this region follows the same one-getter,
		/// one-helper pattern, so a new item type needs a getter in RibbonItemsData plus one Add
		/// and one Insert method here.
		/// </summary>
		public RibbonButtonItemBuilder AddUndoItem() {
			return AddButtonByInfo(RibbonItemsData.GetUndoItemInfo());
		}
		/// <summary>
		/// Appends the redo button. Ordering against undo depends only on the order the caller
		/// invokes these methods.
		/// </summary>
		public RibbonButtonItemBuilder AddRedoItem() {
			return AddButtonByInfo(RibbonItemsData.GetRedoItemInfo());
		}
		/// <summary>
		/// Appends the cut button through AddButtonByInfo with the cut description.
		/// </summary>
		public RibbonButtonItemBuilder AddCutItem() {
			return AddButtonByInfo(RibbonItemsData.GetCutItemInfo());
		}
		public RibbonButtonItemBuilder AddCopyItem() {
			return AddButtonByInfo(RibbonItemsData.GetCopyItemInfo());
		}
		/// <summary>
		/// Appends the paste button; the same getter feeds InsertPasteItem.
		/// </summary>
		public RibbonButtonItemBuilder AddPasteItem() {
			return AddButtonByInfo(RibbonItemsData.GetPasteItemInfo());
		}
		/// <summary>
		/// Uses the select-box helper, so the caller gets a RibbonSelectBoxItemBuilder rather than
		/// a button builder. The font size item below follows the same pattern.
		/// </summary>
		public RibbonSelectBoxItemBuilder AddFontNameItem() {
			return AddSelectBoxByInfo(RibbonItemsData.GetFontNameItemInfo());
		}
		public RibbonSelectBoxItemBuilder AddFontSizeItem() {
			return AddSelectBoxByInfo(RibbonItemsData.GetFontSizeItemInfo());
		}
		/// <summary>
		/// Plain button helper, although it sits next to the font-size select box; its kind is
		/// chosen independently of the items around it.
		/// </summary>
		public RibbonButtonItemBuilder AddIncreaseFontSizeItem() {
			return AddButtonByInfo(RibbonItemsData.GetIncreaseFontSizeItemInfo());
		}
		public RibbonButtonItemBuilder AddDecreaseFontSizeItem() {
			return AddButtonByInfo(RibbonItemsData.GetDecreaseFontSizeItemInfo());
		}
		/// <summary>
		/// Goes through AddColorBoxByInfo and returns a RibbonColorBoxItemBuilder. The same helper
		/// kind is used for the paragraph, page, table and shape color items.
		/// </summary>
		public RibbonColorBoxItemBuilder AddFontForeColorItem() {
			return AddColorBoxByInfo(RibbonItemsData.GetFontForeColorItemInfo());
		}
		/// <summary>
		/// Appends the font-style button with the description from GetFontStyleItemInfo.
		/// </summary>
		public RibbonButtonItemBuilder AddFontStyleItem() {
			return AddButtonByInfo(RibbonItemsData.GetFontStyleItemInfo());
		}
		/// <summary>
		/// The bold, italic, underline, strikeout, subscript and superscript methods below are all
		/// plain buttons, each with its own getter.
		/// </summary>
		public RibbonButtonItemBuilder AddBoldItem() {
			return AddButtonByInfo(RibbonItemsData.GetBoldItemInfo());
		}
		public RibbonButtonItemBuilder AddItalicItem() {
			return AddButtonByInfo(RibbonItemsData.GetItalicItemInfo());
		}
		public RibbonButtonItemBuilder AddUnderlineItem() {
			return AddButtonByInfo(RibbonItemsData.GetUnderlineItemInfo());
		}
		public RibbonButtonItemBuilder AddStrikeoutItem() {
			return AddButtonByInfo(RibbonItemsData.GetStrikeoutItemInfo());
		}
		public RibbonButtonItemBuilder AddSubscriptItem() {
			return AddButtonByInfo(RibbonItemsData.GetSubscriptItemInfo());
		}
		public RibbonButtonItemBuilder AddSuperscriptItem() {
			return AddButtonByInfo(RibbonItemsData.GetSuperscriptItemInfo());
		}
		/// <summary>
		/// Text case is a menu item, so its builder type differs from the surrounding formatting
		/// buttons.
		/// </summary>
		public RibbonMenuItemBuilder AddTextCaseItem() {
			return AddMenuByInfo(RibbonItemsData.GetTextCaseItemInfo());
		}
		/// <summary>
		/// Appends the clear-formatting button.
		/// </summary>
		public RibbonButtonItemBuilder AddClearFormattingItem() {
			return AddButtonByInfo(RibbonItemsData.GetClearFormattingItemInfo());
		}
		/// <summary>
		/// The three list items are buttons, each with its own getter, not a shared menu.
		/// </summary>
		public RibbonButtonItemBuilder AddBulletedListItem() {
			return AddButtonByInfo(RibbonItemsData.GetBulletedListItemInfo());
		}
		public RibbonButtonItemBuilder AddNumberingListItem() {
			return AddButtonByInfo(RibbonItemsData.GetNumberingListItemInfo());
		}
		public RibbonButtonItemBuilder AddMultilevelListItem() {
			return AddButtonByInfo(RibbonItemsData.GetMultilevelListItemInfo());
		}
		/// <summary>
		/// Paragraph alignment is added as one menu item through AddMenuByInfo, not as separate
		/// alignment buttons.
		/// </summary>
		public RibbonMenuItemBuilder AddParagraphAlignmentItem() {
			return AddMenuByInfo(RibbonItemsData.GetParagraphAlignmentItemInfo());
		}
		public RibbonButtonItemBuilder AddShowHiddenSymbolsItem() {
			return AddButtonByInfo(RibbonItemsData.GetShowHiddenSymbolsItemInfo());
		}
		/// <summary>
		/// Line spacing also goes through the menu helper and returns a RibbonMenuItemBuilder.
		/// </summary>
		public RibbonMenuItemBuilder AddLineSpacingItem() {
			return AddMenuByInfo(RibbonItemsData.GetLineSpacingItemInfo());
		}
		/// <summary>
		/// Paragraph back color uses the color-box helper, like the font fore color item.
		/// </summary>
		public RibbonColorBoxItemBuilder AddParagraphBackColorItem() {
			return AddColorBoxByInfo(RibbonItemsData.GetParagraphBackColorItemInfo());
		}
		/// <summary>
		/// Change style uses the select-box helper, one of several select-box items alongside font
		/// name, font size, table style, border style and widths.
		/// </summary>
		public RibbonSelectBoxItemBuilder AddChangeStyleItem() {
			return AddSelectBoxByInfo(RibbonItemsData.GetChangeStyleItemInfo());
		}
		/// <summary>
		/// Find and replace are separate buttons with separate getters.
		/// </summary>
		public RibbonButtonItemBuilder AddFindItem() {
			return AddButtonByInfo(RibbonItemsData.GetFindItemInfo());
		}
		public RibbonButtonItemBuilder AddReplaceItem() {
			return AddButtonByInfo(RibbonItemsData.GetReplaceItemInfo());
		}
		/// <summary>
		/// Start of the positional forms for this region. Each one mirrors an Add method above,
		/// with the same getter and the Insert variant of the same helper kind.
		/// </summary>
		public RibbonButtonItemBuilder InsertUndoItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetUndoItemInfo());
		}
		public RibbonButtonItemBuilder InsertRedoItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetRedoItemInfo());
		}
		public RibbonButtonItemBuilder InsertCutItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetCutItemInfo());
		}
		public RibbonButtonItemBuilder InsertCopyItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetCopyItemInfo());
		}
		public RibbonButtonItemBuilder InsertPasteItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetPasteItemInfo());
		}
		/// <summary>
		/// Inserts the font name select box at index via InsertSelectBoxByInfo.
		/// </summary>
		public RibbonSelectBoxItemBuilder InsertFontNameItem(int index) {
			return InsertSelectBoxByInfo(index, RibbonItemsData.GetFontNameItemInfo());
		}
		public RibbonSelectBoxItemBuilder InsertFontSizeItem(int index) {
			return InsertSelectBoxByInfo(index, RibbonItemsData.GetFontSizeItemInfo());
		}
		public RibbonButtonItemBuilder InsertIncreaseFontSizeItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetIncreaseFontSizeItemInfo());
		}
		public RibbonButtonItemBuilder InsertDecreaseFontSizeItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetDecreaseFontSizeItemInfo());
		}
		/// <summary>
		/// Color-box positional form; it returns a RibbonColorBoxItemBuilder just as
		/// AddFontForeColorItem does.
		/// </summary>
		public RibbonColorBoxItemBuilder InsertFontForeColorItem(int index) {
			return InsertColorBoxByInfo(index, RibbonItemsData.GetFontForeColorItemInfo());
		}
		public RibbonButtonItemBuilder InsertFontStyleItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetFontStyleItemInfo());
		}
		public RibbonButtonItemBuilder InsertBoldItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetBoldItemInfo());
		}
		public RibbonButtonItemBuilder InsertItalicItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetItalicItemInfo());
		}
		public RibbonButtonItemBuilder InsertUnderlineItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetUnderlineItemInfo());
		}
		public RibbonButtonItemBuilder InsertStrikeoutItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetStrikeoutItemInfo());
		}
		public RibbonButtonItemBuilder InsertSubscriptItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetSubscriptItemInfo());
		}
		public RibbonButtonItemBuilder InsertSuperscriptItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetSuperscriptItemInfo());
		}
		/// <summary>
		/// Menu positional form for text case, in step with AddTextCaseItem.
		/// </summary>
		public RibbonMenuItemBuilder InsertTextCaseItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetTextCaseItemInfo());
		}
		public RibbonButtonItemBuilder InsertClearFormattingItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetClearFormattingItemInfo());
		}
		public RibbonButtonItemBuilder InsertBulletedListItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetBulletedListItemInfo());
		}
		public RibbonButtonItemBuilder InsertNumberingListItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetNumberingListItemInfo());
		}
		public RibbonButtonItemBuilder InsertMultilevelListItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetMultilevelListItemInfo());
		}
		/// <summary>
		/// Inserts the paragraph alignment menu at index.
		/// </summary>
		public RibbonMenuItemBuilder InsertParagraphAlignmentItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetParagraphAlignmentItemInfo());
		}
		public RibbonButtonItemBuilder InsertShowHiddenSymbolsItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetShowHiddenSymbolsItemInfo());
		}
		public RibbonMenuItemBuilder InsertLineSpacingItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetLineSpacingItemInfo());
		}
		/// <summary>
		/// Inserts the paragraph back color color box at index.
		/// </summary>
		public RibbonColorBoxItemBuilder InsertParagraphBackColorItem(int index) {
			return InsertColorBoxByInfo(index, RibbonItemsData.GetParagraphBackColorItemInfo());
		}
		/// <summary>
		/// Inserts the change-style select box at index; the index is forwarded untouched.
		/// </summary>
		public RibbonSelectBoxItemBuilder InsertChangeStyleItem(int index) {
			return InsertSelectBoxByInfo(index, RibbonItemsData.GetChangeStyleItemInfo());
		}
		public RibbonButtonItemBuilder InsertFindItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetFindItemInfo());
		}
		/// <summary>
		/// Last positional form in this region; it must stay paired with AddReplaceItem.
		/// </summary>
		public RibbonButtonItemBuilder InsertReplaceItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetReplaceItemInfo());
		}
		#endregion
		#region InsertTab
		/// <summary>
		/// Items in this region whose names begin with Insert produce doubled names such as
		/// InsertInsertTableItem. The first Insert marks the positional form and the second is part
		/// of the item's name.
		/// </summary>
		public RibbonButtonItemBuilder AddInsertTableItem() {
			return AddButtonByInfo(RibbonItemsData.GetInsertTableItemInfo());
		}
		/// <summary>
		/// Appends the insert-picture button described by GetInsertPictureItemInfo.
		/// </summary>
		public RibbonButtonItemBuilder AddInsertPictureItem() {
			return AddButtonByInfo(RibbonItemsData.GetInsertPictureItemInfo());
		}
		public RibbonButtonItemBuilder AddBookmarkItem() {
			return AddButtonByInfo(RibbonItemsData.GetBookmarkItemInfo());
		}
		public RibbonButtonItemBuilder AddHyperLinkItem() {
			return AddButtonByInfo(RibbonItemsData.GetHyperLinkItemInfo());
		}
		/// <summary>
		/// Header and footer here are buttons, separate from the header/footer navigation items
		/// further down.
		/// </summary>
		public RibbonButtonItemBuilder AddHeaderItem() {
			return AddButtonByInfo(RibbonItemsData.GetHeaderItemInfo());
		}
		public RibbonButtonItemBuilder AddFooterItem() {
			return AddButtonByInfo(RibbonItemsData.GetFooterItemInfo());
		}
		/// <summary>
		/// Page number and page count each have their own getter and are both buttons.
		/// </summary>
		public RibbonButtonItemBuilder AddInsertPageNumberItem() {
			return AddButtonByInfo(RibbonItemsData.GetInsertPageNumberItemInfo());
		}
		public RibbonButtonItemBuilder AddInsertPageCountItem() {
			return AddButtonByInfo(RibbonItemsData.GetInsertPageCountItemInfo());
		}
		/// <summary>
		/// Appends the text-box button, the last Add method of this region.
		/// </summary>
		public RibbonButtonItemBuilder AddInsertTextBoxItem() {
			return AddButtonByInfo(RibbonItemsData.GetInsertTextBoxItemInfo());
		}
		/// <summary>
		/// Positional form of AddInsertTableItem; the doubled Insert in the name is deliberate, per
		/// the naming rule above.
		/// </summary>
		public RibbonButtonItemBuilder InsertInsertTableItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetInsertTableItemInfo());
		}
		public RibbonButtonItemBuilder InsertInsertPictureItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetInsertPictureItemInfo());
		}
		public RibbonButtonItemBuilder InsertBookmarkItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetBookmarkItemInfo());
		}
		public RibbonButtonItemBuilder InsertHyperLinkItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetHyperLinkItemInfo());
		}
		/// <summary>
		/// Inserts the header button at index.
		/// </summary>
		public RibbonButtonItemBuilder InsertHeaderItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetHeaderItemInfo());
		}
		public RibbonButtonItemBuilder InsertFooterItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetFooterItemInfo());
		}
		public RibbonButtonItemBuilder InsertInsertPageNumberItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetInsertPageNumberItemInfo());
		}
		public RibbonButtonItemBuilder InsertInsertPageCountItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetInsertPageCountItemInfo());
		}
		/// <summary>
		/// Inserts the text-box button at index with the same description getter as the Add form.
		/// </summary>
		public RibbonButtonItemBuilder InsertInsertTextBoxItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetInsertTextBoxItemInfo());
		}

		#endregion
		#region PageLayoutTab
		/// <summary>
		/// Page layout items are mostly menus. Margins, orientation, paper size, columns and page
		/// break all use the menu helper.
		/// </summary>
		public RibbonMenuItemBuilder AddPageMarginsItem() {
			return AddMenuByInfo(RibbonItemsData.GetPageMarginsItemInfo());
		}
		public RibbonMenuItemBuilder AddPageOrientationItem() {
			return AddMenuByInfo(RibbonItemsData.GetPageOrientationItemInfo());
		}
		public RibbonMenuItemBuilder AddPaperSizeItem() {
			return AddMenuByInfo(RibbonItemsData.GetPaperSizeItemInfo());
		}
		public RibbonMenuItemBuilder AddColumnsItem() {
			return AddMenuByInfo(RibbonItemsData.GetColumnsItemInfo());
		}
		public RibbonMenuItemBuilder AddPageBreakItem() {
			return AddMenuByInfo(RibbonItemsData.GetPageBreakItemInfo());
		}
		/// <summary>
		/// Page color is the only non-menu item in this region; it uses the color-box helper.
		/// </summary>
		public RibbonColorBoxItemBuilder AddPageColorItem() {
			return AddColorBoxByInfo(RibbonItemsData.GetPageColorItemInfo());
		}
		/// <summary>
		/// Positional form of the margins menu; the index goes straight to InsertMenuByInfo.
		/// </summary>
		public RibbonMenuItemBuilder InsertPageMarginsItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetPageMarginsItemInfo());
		}
		public RibbonMenuItemBuilder InsertPageOrientationItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetPageOrientationItemInfo());
		}
		public RibbonMenuItemBuilder InsertPaperSizeItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetPaperSizeItemInfo());
		}
		public RibbonMenuItemBuilder InsertColumnsItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetColumnsItemInfo());
		}
		public RibbonMenuItemBuilder InsertPageBreakItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetPageBreakItemInfo());
		}
		/// <summary>
		/// Inserts the page color color box at index.
		/// </summary>
		public RibbonColorBoxItemBuilder InsertPageColorItem(int index) {
			return InsertColorBoxByInfo(index, RibbonItemsData.GetPageColorItemInfo());
		}
		#endregion
		#region ReferencesTab
		/// <summary>
		/// Inserts-table-of-contents is a button, while most other reference items here are menus.
		/// </summary>
		public RibbonButtonItemBuilder AddInsertTableOfContentsItem() {
			return AddButtonByInfo(RibbonItemsData.GetInsertTableOfContentsItemInfo());
		}
		/// <summary>
		/// The doubled Add in the name follows the same rule as the doubled Insert names: the first
		/// word is the operation and the rest is the item name.
		/// </summary>
		public RibbonMenuItemBuilder AddAddParagraphToTableOfContentsItem() {
			return AddMenuByInfo(RibbonItemsData.GetAddParagraphToTableOfContentsItemInfo());
		}
		/// <summary>
		/// Caption insertion and table of captions are both menus.
		/// </summary>
		public RibbonMenuItemBuilder AddInsertCaptionItem() {
			return AddMenuByInfo(RibbonItemsData.GetInsertCaptionItemInfo());
		}
		public RibbonMenuItemBuilder AddInsertTableOfCaptionsItem() {
			return AddMenuByInfo(RibbonItemsData.GetInsertTableOfCaptionsItemInfo());
		}
		/// <summary>
		/// Updating the table of contents is a plain button.
		/// </summary>
		public RibbonButtonItemBuilder AddUpdateTableOfContentsItem() {
			return AddButtonByInfo(RibbonItemsData.GetUpdateTableOfContentsItemInfo());
		}
		public RibbonButtonItemBuilder InsertInsertTableOfContentsItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetInsertTableOfContentsItemInfo());
		}
		/// <summary>
		/// Positional form of the add-paragraph-to-contents menu.
		/// </summary>
		public RibbonMenuItemBuilder InsertAddParagraphToTableOfContentsItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetAddParagraphToTableOfContentsItemInfo());
		}
		public RibbonMenuItemBuilder InsertInsertCaptionItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetInsertCaptionItemInfo());
		}
		public RibbonMenuItemBuilder InsertInsertTableOfCaptionsItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetInsertTableOfCaptionsItemInfo());
		}
		/// <summary>
		/// Inserts the update-contents button at index.
		/// </summary>
		public RibbonButtonItemBuilder InsertUpdateTableOfContentsItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetUpdateTableOfContentsItemInfo());
		}
		#endregion
		#region MailingsTab
		/// <summary>
		/// Insert field is the only menu among the mail-merge items; the rest in this region are
		/// buttons.
		/// </summary>
		public RibbonMenuItemBuilder AddInsertFieldItem() {
			return AddMenuByInfo(RibbonItemsData.GetInsertFieldItemInfo());
		}
		/// <summary>
		/// Appends the merge-field button.
		/// </summary>
		public RibbonButtonItemBuilder AddInsertMergeFieldItem() {
			return AddButtonByInfo(RibbonItemsData.GetInsertMergeFieldItemInfo());
		}
		public RibbonButtonItemBuilder AddViewMergedDataItem() {
			return AddButtonByInfo(RibbonItemsData.GetViewMergedDataItemInfo());
		}
		/// <summary>
		/// Field codes and field results are separate buttons with separate getters.
		/// </summary>
		public RibbonButtonItemBuilder AddShowAllFieldCodesItem() {
			return AddButtonByInfo(RibbonItemsData.GetShowAllFieldCodesItemInfo());
		}
		public RibbonButtonItemBuilder AddShowAllFieldResultsItem() {
			return AddButtonByInfo(RibbonItemsData.GetShowAllFieldResultsItemInfo());
		}
		public RibbonButtonItemBuilder AddUpdateAllFieldsItem() {
			return AddButtonByInfo(RibbonItemsData.GetUpdateAllFieldsItemInfo());
		}
		/// <summary>
		/// First, previous, next and last record are four separate buttons. Their order on the
		/// ribbon follows the order in which the caller adds them.
		/// </summary>
		public RibbonButtonItemBuilder AddFirstRecordItem() {
			return AddButtonByInfo(RibbonItemsData.GetFirstRecordItemInfo());
		}
		public RibbonButtonItemBuilder AddPreviousRecordItem() {
			return AddButtonByInfo(RibbonItemsData.GetPreviousRecordItemInfo());
		}
		public RibbonButtonItemBuilder AddNextRecordItem() {
			return AddButtonByInfo(RibbonItemsData.GetNextRecordItemInfo());
		}
		public RibbonButtonItemBuilder AddLastRecordItem() {
			return AddButtonByInfo(RibbonItemsData.GetLastRecordItemInfo());
		}
		/// <summary>
		/// Appends the mail-merge button, the last Add method in this region.
		/// </summary>
		public RibbonButtonItemBuilder AddMailMergeItem() {
			return AddButtonByInfo(RibbonItemsData.GetMailMergeItemInfo());
		}
		/// <summary>
		/// Positional form of the insert-field menu.
		/// </summary>
		public RibbonMenuItemBuilder InsertInsertFieldItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetInsertFieldItemInfo());
		}
		public RibbonButtonItemBuilder InsertInsertMergeFieldItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetInsertMergeFieldItemInfo());
		}
		public RibbonButtonItemBuilder InsertViewMergedDataItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetViewMergedDataItemInfo());
		}
		public RibbonButtonItemBuilder InsertShowAllFieldCodesItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetShowAllFieldCodesItemInfo());
		}
		public RibbonButtonItemBuilder InsertShowAllFieldResultsItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetShowAllFieldResultsItemInfo());
		}
		public RibbonButtonItemBuilder InsertUpdateAllFieldsItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetUpdateAllFieldsItemInfo());
		}
		/// <summary>
		/// Record navigation positional forms start here, one for each Add method above.
		/// </summary>
		public RibbonButtonItemBuilder InsertFirstRecordItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetFirstRecordItemInfo());
		}
		public RibbonButtonItemBuilder InsertPreviousRecordItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetPreviousRecordItemInfo());
		}
		public RibbonButtonItemBuilder InsertNextRecordItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetNextRecordItemInfo());
		}
		public RibbonButtonItemBuilder InsertLastRecordItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetLastRecordItemInfo());
		}
		/// <summary>
		/// Inserts the mail-merge button at index.
		/// </summary>
		public RibbonButtonItemBuilder InsertMailMergeItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetMailMergeItemInfo());
		}
		#endregion
		#region ViewTab
		/// <summary>
		/// View items in this region are all buttons, except the two offset items further down.
		/// </summary>
		public RibbonButtonItemBuilder AddSimpleViewItem() {
			return AddButtonByInfo(RibbonItemsData.GetSimpleViewItemInfo());
		}
		public RibbonButtonItemBuilder AddPrintLayoutViewItem() {
			return AddButtonByInfo(RibbonItemsData.GetPrintLayoutViewItemInfo());
		}
		public RibbonButtonItemBuilder AddHorizontalRulerItem() {
			return AddButtonByInfo(RibbonItemsData.GetHorizontalRulerItemInfo());
		}
		/// <summary>
		/// Appends the full-screen button.
		/// </summary>
		public RibbonButtonItemBuilder AddFullScreenItem() {
			return AddButtonByInfo(RibbonItemsData.GetFullScreenItemInfo());
		}
		/// <summary>
		/// The positional forms for the view items come before the header/footer Add methods.
		/// Declaration order has no effect on the ribbon.
		/// </summary>
		public RibbonButtonItemBuilder InsertSimpleViewItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetSimpleViewItemInfo());
		}
		public RibbonButtonItemBuilder InsertPrintLayoutViewItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetPrintLayoutViewItemInfo());
		}
		public RibbonButtonItemBuilder InsertHorizontalRulerItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetHorizontalRulerItemInfo());
		}
		public RibbonButtonItemBuilder InsertFullScreenItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetFullScreenItemInfo());
		}
		/// <summary>
		/// Header/footer editing items are declared in this region too; only the collection this
		/// builder wraps decides where they show.
		/// </summary>
		public RibbonButtonItemBuilder AddGoToHeaderItem() {
			return AddButtonByInfo(RibbonItemsData.GetGoToHeaderItemInfo());
		}
		public RibbonButtonItemBuilder AddGoToFooterItem() {
			return AddButtonByInfo(RibbonItemsData.GetGoToFooterItemInfo());
		}
		public RibbonButtonItemBuilder AddPreviousHeaderFooterItem() {
			return AddButtonByInfo(RibbonItemsData.GetPreviousHeaderFooterItemInfo());
		}
		public RibbonButtonItemBuilder AddNextHeaderFooterItem() {
			return AddButtonByInfo(RibbonItemsData.GetNextHeaderFooterItemInfo());
		}
		/// <summary>
		/// Appends the link-to-previous-section button.
		/// </summary>
		public RibbonButtonItemBuilder AddLinkToPreviousSectionItem() {
			return AddButtonByInfo(RibbonItemsData.GetLinkToPreviousSectionItemInfo());
		}
		public RibbonButtonItemBuilder AddDifferentFirstPageItem() {
			return AddButtonByInfo(RibbonItemsData.GetDifferentFirstPageItemInfo());
		}
		public RibbonButtonItemBuilder AddDifferentOddAndEvenPagesItem() {
			return AddButtonByInfo(RibbonItemsData.GetDifferentOddAndEvenPagesItemInfo());
		}
		/// <summary>
		/// Header and footer offsets are the only items in this class built with the number-box
		/// helper, so they alone return RibbonNumberBoxItemBuilder.
		/// </summary>
		public RibbonNumberBoxItemBuilder AddHeaderOffsetItem() {
			return AddNumberBoxByInfo(RibbonItemsData.GetHeaderOffsetItemInfo());
		}
		/// <summary>
		/// Footer offset mirrors header offset, with its own getter and the same number-box helper.
		/// </summary>
		public RibbonNumberBoxItemBuilder AddFooterOffsetItem() {
			return AddNumberBoxByInfo(RibbonItemsData.GetFooterOffsetItemInfo());
		}
		/// <summary>
		/// Appends the close-header/footer button.
		/// </summary>
		public RibbonButtonItemBuilder AddCloseHeaderFooterItem() {
			return AddButtonByInfo(RibbonItemsData.GetCloseHeaderFooterItemInfo());
		}
		/// <summary>
		/// Positional forms for the header/footer items follow, one for each Add method above.
		/// </summary>
		public RibbonButtonItemBuilder InsertGoToHeaderItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetGoToHeaderItemInfo());
		}
		public RibbonButtonItemBuilder InsertGoToFooterItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetGoToFooterItemInfo());
		}
		public RibbonButtonItemBuilder InsertPreviousHeaderFooterItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetPreviousHeaderFooterItemInfo());
		}
		public RibbonButtonItemBuilder InsertNextHeaderFooterItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetNextHeaderFooterItemInfo());
		}
		public RibbonButtonItemBuilder InsertLinkToPreviousSectionItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetLinkToPreviousSectionItemInfo());
		}
		public RibbonButtonItemBuilder InsertDifferentFirstPageItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetDifferentFirstPageItemInfo());
		}
		public RibbonButtonItemBuilder InsertDifferentOddAndEvenPagesItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetDifferentOddAndEvenPagesItemInfo());
		}
		/// <summary>
		/// Inserts the header offset number box at index via InsertNumberBoxByInfo.
		/// </summary>
		public RibbonNumberBoxItemBuilder InsertHeaderOffsetItem(int index) {
			return InsertNumberBoxByInfo(index, RibbonItemsData.GetHeaderOffsetItemInfo());
		}
		/// <summary>
		/// Inserts the footer offset number box at index.
		/// </summary>
		public RibbonNumberBoxItemBuilder InsertFooterOffsetItem(int index) {
			return InsertNumberBoxByInfo(index, RibbonItemsData.GetFooterOffsetItemInfo());
		}
		/// <summary>
		/// Last positional form in this region, paired with AddCloseHeaderFooterItem.
		/// </summary>
		public RibbonButtonItemBuilder InsertCloseHeaderFooterItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetCloseHeaderFooterItemInfo());
		}

		#endregion
		#region TableTab
		/// <summary>
		/// Table style options is a menu, while applying a table style uses a select box.
		/// </summary>
		public RibbonMenuItemBuilder AddTableStyleOptionsItem() {
			return AddMenuByInfo(RibbonItemsData.GetTableStyleOptionsItemInfo());
		}
		public RibbonSelectBoxItemBuilder AddApplyTableStyleItem() {
			return AddSelectBoxByInfo(RibbonItemsData.GetApplyTableStyleItemInfo());
		}
		/// <summary>
		/// Border style and border width are both select boxes; border color is a color box.
		/// </summary>
		public RibbonSelectBoxItemBuilder AddTableBorderStyleItem() {
			return AddSelectBoxByInfo(RibbonItemsData.GetTableBorderStyleItemInfo());
		}
		public RibbonSelectBoxItemBuilder AddTableBorderWidthItem() {
			return AddSelectBoxByInfo(RibbonItemsData.GetTableBorderWidthItemInfo());
		}
		public RibbonColorBoxItemBuilder AddTableBorderColorItem() {
			return AddColorBoxByInfo(RibbonItemsData.GetTableBorderColorItemInfo());
		}
		/// <summary>
		/// Change table border is a menu item.
		/// </summary>
		public RibbonMenuItemBuilder AddChangeTableBorderItem() {
			return AddMenuByInfo(RibbonItemsData.GetChangeTableBorderItemInfo());
		}
		/// <summary>
		/// Cell shading uses the color-box helper.
		/// </summary>
		public RibbonColorBoxItemBuilder AddTableCellShadingItem() {
			return AddColorBoxByInfo(RibbonItemsData.GetTableCellShadingItemInfo());
		}
		/// <summary>
		/// Positional forms for the first group of table items come before the second group's Add
		/// methods.
		/// </summary>
		public RibbonMenuItemBuilder InsertTableStyleOptionsItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetTableStyleOptionsItemInfo());
		}
		public RibbonSelectBoxItemBuilder InsertApplyTableStyleItem(int index) {
			return InsertSelectBoxByInfo(index, RibbonItemsData.GetApplyTableStyleItemInfo());
		}
		public RibbonSelectBoxItemBuilder InsertTableBorderStyleItem(int index) {
			return InsertSelectBoxByInfo(index, RibbonItemsData.GetTableBorderStyleItemInfo());
		}
		public RibbonSelectBoxItemBuilder InsertTableBorderWidthItem(int index) {
			return InsertSelectBoxByInfo(index, RibbonItemsData.GetTableBorderWidthItemInfo());
		}
		/// <summary>
		/// Inserts the table border color box at index.
		/// </summary>
		public RibbonColorBoxItemBuilder InsertTableBorderColorItem(int index) {
			return InsertColorBoxByInfo(index, RibbonItemsData.GetTableBorderColorItemInfo());
		}
		public RibbonMenuItemBuilder InsertChangeTableBorderItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetChangeTableBorderItemInfo());
		}
		public RibbonColorBoxItemBuilder InsertTableCellShadingItem(int index) {
			return InsertColorBoxByInfo(index, RibbonItemsData.GetTableCellShadingItemInfo());
		}
		/// <summary>
		/// Second group of table items. Select, delete, insert rows/columns, auto-fit and cell
		/// alignment are menus, while gridlines, merge and split are buttons.
		/// </summary>
		public RibbonMenuItemBuilder AddSelectTableItem() {
			return AddMenuByInfo(RibbonItemsData.GetSelectTableItemInfo());
		}
		/// <summary>
		/// Appends the gridlines button.
		/// </summary>
		public RibbonButtonItemBuilder AddViewTableGridlinesItem() {
			return AddButtonByInfo(RibbonItemsData.GetViewTableGridlinesItemInfo());
		}
		public RibbonMenuItemBuilder AddDeleteTableItem() {
			return AddMenuByInfo(RibbonItemsData.GetDeleteTableItemInfo());
		}
		public RibbonMenuItemBuilder AddInsertTableRowsColumnsItem() {
			return AddMenuByInfo(RibbonItemsData.GetInsertTableRowsColumnsItemInfo());
		}
		/// <summary>
		/// Merge and split cells are plain buttons with separate getters.
		/// </summary>
		public RibbonButtonItemBuilder AddMergeTableCellsItem() {
			return AddButtonByInfo(RibbonItemsData.GetMergeTableCellsItemInfo());
		}
		public RibbonButtonItemBuilder AddSplitTableCellsItem() {
			return AddButtonByInfo(RibbonItemsData.GetSplitTableCellsItemInfo());
		}
		public RibbonMenuItemBuilder AddTableAutoFitItem() {
			return AddMenuByInfo(RibbonItemsData.GetTableAutoFitItemInfo());
		}
		/// <summary>
		/// Appends the cell alignment menu.
		/// </summary>
		public RibbonMenuItemBuilder AddTableCellAlignItem() {
			return AddMenuByInfo(RibbonItemsData.GetTableCellAlignItemInfo());
		}
		/// <summary>
		/// Positional form of the select-table menu; the index is passed on unchanged.
		/// </summary>
		public RibbonMenuItemBuilder InsertSelectTableItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetSelectTableItemInfo());
		}
		public RibbonButtonItemBuilder InsertViewTableGridlinesItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetViewTableGridlinesItemInfo());
		}
		public RibbonMenuItemBuilder InsertDeleteTableItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetDeleteTableItemInfo());
		}
		public RibbonMenuItemBuilder InsertInsertTableRowsColumnsItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetInsertTableRowsColumnsItemInfo());
		}
		public RibbonButtonItemBuilder InsertMergeTableCellsItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetMergeTableCellsItemInfo());
		}
		public RibbonButtonItemBuilder InsertSplitTableCellsItem(int index) {
			return InsertButtonByInfo(index, RibbonItemsData.GetSplitTableCellsItemInfo());
		}
		public RibbonMenuItemBuilder InsertTableAutoFitItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetTableAutoFitItemInfo());
		}
		/// <summary>
		/// Inserts the cell alignment menu at index.
		/// </summary>
		public RibbonMenuItemBuilder InsertTableCellAlignItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetTableCellAlignItemInfo());
		}
		#endregion
		#region ShapeTab
		/// <summary>
		/// Shape fill and outline colors use the color-box helper; outline width is a select box.
		/// </summary>
		public RibbonColorBoxItemBuilder AddShapeFillColorItem() {
			return AddColorBoxByInfo(RibbonItemsData.GetShapeFillColorItemInfo());
		}
		public RibbonColorBoxItemBuilder AddShapeOutlineColorItem() {
			return AddColorBoxByInfo(RibbonItemsData.GetShapeOutlineColorItemInfo());
		}
		public RibbonSelectBoxItemBuilder AddShapeOutlineWidthItem() {
			return AddSelectBoxByInfo(RibbonItemsData.GetShapeOutlineWidthItemInfo());
		}
		/// <summary>
		/// Text wrap, alignment, bring forward and send backward are all menus.
		/// </summary>
		public RibbonMenuItemBuilder AddShapeTextWrapItem() {
			return AddMenuByInfo(RibbonItemsData.GetShapeTextWrapItemInfo());
		}
		public RibbonMenuItemBuilder AddShapeAlignmentItem() {
			return AddMenuByInfo(RibbonItemsData.GetShapeAlignmentItemInfo());
		}
		/// <summary>
		/// Bring forward and send backward are separate menus, each with its own getter.
		/// </summary>
		public RibbonMenuItemBuilder AddShapeBringForwardItem() {
			return AddMenuByInfo(RibbonItemsData.GetShapeBringForwardItemInfo());
		}
		public RibbonMenuItemBuilder AddShapeSendBackwardItem() {
			return AddMenuByInfo(RibbonItemsData.GetShapeSendBackwardItemInfo());
		}
		/// <summary>
		/// Positional forms for the shape items follow, in the same order as the Add methods.
		/// </summary>
		public RibbonColorBoxItemBuilder InsertShapeFillColorItem(int index) {
			return InsertColorBoxByInfo(index, RibbonItemsData.GetShapeFillColorItemInfo());
		}
		public RibbonColorBoxItemBuilder InsertShapeOutlineColorItem(int index) {
			return InsertColorBoxByInfo(index, RibbonItemsData.GetShapeOutlineColorItemInfo());
		}
		/// <summary>
		/// Inserts the outline-width select box at index.
		/// </summary>
		public RibbonSelectBoxItemBuilder InsertShapeOutlineWidthItem(int index) {
			return InsertSelectBoxByInfo(index, RibbonItemsData.GetShapeOutlineWidthItemInfo());
		}
		public RibbonMenuItemBuilder InsertShapeTextWrapItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetShapeTextWrapItemInfo());
		}
		public RibbonMenuItemBuilder InsertShapeAlignmentItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetShapeAlignmentItemInfo());
		}
		public RibbonMenuItemBuilder InsertShapeBringForwardItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetShapeBringForwardItemInfo());
		}
		/// <summary>
		/// Inserts the send-backward menu at index, paired with AddShapeSendBackwardItem.
		/// </summary>
		public RibbonMenuItemBuilder InsertShapeSendBackwardItem(int index) {
			return InsertMenuByInfo(index, RibbonItemsData.GetShapeSendBackwardItemInfo());
		}

		#endregion
	}
}
