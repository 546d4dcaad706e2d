/*
 * Declares the public delegate types and enumerations used by the rich edit control's events and
 * options: handlers for the dialog form showing events, popup menu and custom draw handlers, the
 * IME close status, and the menu, scrollbar and toolbar option types. Nothing here has behavior;
 * the types only fix signatures and values. The two Flags enumerations give each member its own
 * bit, so members can be combined with bitwise OR.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Data.Helpers;
using CYMENEX.Native.Private;
using CYMENEX.Printing.Preview;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Localization;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.DocumentModel;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Openxml;
using CYMENEX.IxriVik.RtfDocumentModel;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Forms.Native;
using CYMENEX.XtraBars;
using CYMENEX.IxriVik.UI;
using CYMENEX.IxriVik.Utils;
using CYMENEX.XtraEditors.DragDrop;
using CYMENEX.Utils.Serializing;
using CYMENEX.IxriVik.DocumentModel.Native;
using CYMENEX.IxriVik.Commands;
using CYMENEX.Office.Native;
using CYMENEX.Office.Localization;
using CYMENEX.Utils.Commands;
#endregion
namespace CYMENEX.IxriVik {
#pragma warning disable 1591
	#region Form showing event handlers
	/// <summary>
	/// Each form showing handler takes the sender and its own form-specific event args type, so a
	/// handler written for one dialog does not fit another dialog's event.
	/// </summary>
	public delegate void BookmarkFormShowingEventHandler(object sender, BookmarkFormShowingEventArgs e);
	public delegate void BorderShadingFormShowingEventHandler(object sender, BorderShadingFormShowingEventArgs e);
	public delegate void ColumnsSetupFormShowingEventHandler(object sender, ColumnsSetupFormShowingEventArgs e);
	public delegate void ConvertNotesFormShowingEventHandler(object sender, ConvertNotesFormShowingEventArgs e);
	public delegate void DeleteTableCellsFormShowingEventHandler(object sender, DeleteTableCellsFormShowingEventArgs e);
	public delegate void DocumentPropertiesFormShowingEventHandler(object sender, DocumentPropertiesFormShowingEventArgs e);
	public delegate void DocumentProtectionQueryNewPasswordFormShowingEventHandler(object sender, DocumentProtectionQueryNewPasswordFormShowingEventArgs e);
	public delegate void DocumentProtectionQueryPasswordFormShowingEventHandler(object sender, DocumentProtectionQueryPasswordFormShowingEventArgs e);
	public delegate void EditStyleFormShowingEventHandler(object sender, EditStyleFormShowingEventArgs e);
	public delegate void EncryptDocumentFormShowingEventHandler(object sender, EncryptDocumentFormShowingEventArgs e);
	public delegate void FloatingInlineObjectLayoutOptionsFormShowingEventHandler(object sender, FloatingInlineObjectLayoutOptionsFormShowingEventArgs e);
	public delegate void FontFormShowingEventHandler(object sender, FontFormShowingEventArgs e);
	public delegate void HyperlinkFormShowingEventHandler(object sender, HyperlinkFormShowingEventArgs e);
	public delegate void HyphenationFormShowingEventHandler(object sender, HyphenationFormShowingEventArgs e);
	public delegate void InsertMergeFieldFormShowingEventHandler(object sender, InsertMergeFieldFormShowingEventArgs e);
	public delegate void InsertTableCellsFormShowingEventHandler(object sender, InsertTableCellsFormShowingEventArgs e);
	public delegate void InsertTableFormShowingEventHandler(object sender, InsertTableFormShowingEventArgs e);
	public delegate void LineNumberingFormShowingEventHandler(object sender, LineNumberingFormShowingEventArgs e);
	public delegate void NotesFormShowingEventHandler(object sender, NotesFormShowingEventArgs e);
	public delegate void NumberingListFormShowingEventHandler(object sender, NumberingListFormShowingEventArgs e);
	public delegate void PageSetupFormShowingEventHandler(object sender, PageSetupFormShowingEventArgs e);
	public delegate void ParagraphFormShowingEventHandler(object sender, ParagraphFormShowingEventArgs e);
	public delegate void PasteSpecialFormShowingEventHandler(object sender, PasteSpecialFormShowingEventArgs e);
	public delegate void RangeEditingPermissionsFormShowingEventHandler(object sender, RangeEditingPermissionsFormShowingEventArgs e);
	public delegate void SearchFormShowingEventHandler(object sender, SearchFormShowingEventArgs e);
	public delegate void ShowInsertObjectFormShowingEventHandler(object sender, ShowInsertObjectFormShowingEventArgs e);
	public delegate void ShowNotesFormShowingEventHandler(object sender, ShowNotesFormShowingEventArgs e);
	public delegate void SplitTableCellsFormShowingEventHandler(object sender, SplitTableCellsFormShowingEventArgs e);
	public delegate void SymbolFormShowingEventHandler(object sender, SymbolFormShowingEventArgs e);
	public delegate void TableOptionsFormShowingEventHandler(object sender, TableOptionsFormShowingEventArgs e);
	public delegate void TablePositioningFormShowingEventHandler(object sender, TablePositioningFormShowingEventArgs e);
	public delegate void TablePropertiesFormShowingEventHandler(object sender, TablePropertiesFormShowingEventArgs e);
	public delegate void TableStyleFormShowingEventHandler(object sender, TableStyleFormShowingEventArgs e);
	public delegate void TabsFormShowingEventHandler(object sender, TabsFormShowingEventArgs e);
	public delegate void WatermarkFormShowingEventHandler(object sender, WatermarkFormShowingEventArgs e);
	#endregion
	#region Popup menu and drawing event handlers
	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
	/// <summary>
	/// Obsolete with error set to true, so any code still using this delegate fails to compile, and
	/// the editor browser hides it; PopupMenuShowingEventHandler takes its place.
	/// </summary>
	[Obsolete("You should use the 'PopupMenuShowingEventHandler' instead", true)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public delegate void PreparePopupMenuEventHandler(object sender, PreparePopupMenuEventArgs e);
	public delegate void RichEditCustomMarkDrawEventHandler(object sender, RichEditCustomMarkDrawEventArgs e);
	public delegate void RichEditViewCustomDrawEventHandler(object sender, RichEditViewCustomDrawEventArgs e);
	#endregion
	#region ImeCloseStatus
	/// <summary>
	/// Tells whether an IME composition was cancelled or completed when it closed.
	/// </summary>
	public enum ImeCloseStatus { ImeCompositionCancel, ImeCompositionComplete }
	#endregion
	#region RichEditMenuType
	/// <summary>
	/// Each member is a distinct power of two, so 3 combines Text and Hyperlink, and masking with
	/// &amp; tests for a single member.
	/// </summary>
	[Flags]
	public enum RichEditMenuType {
		/// <summary>
		/// Values start at 1, so 0 stands for no member; there is no named zero value.
		/// </summary>
		Text = 1,
		Hyperlink = 2,
		Field = 4,
		TableCell = 8,
		InlinePicture = 16,
		FloatingObject = 32,
		TextBox = 64,
		Comment = 128,
		Header = 256,
		Footer = 512,
		Footnote = 1024,
		Endnote = 2048
	}
	#endregion
	#region RichEditScrollbarVisibility
	/// <summary>
	/// Three-way choice for scrollbar display: automatic, always shown, or hidden.
	/// </summary>
	public enum RichEditScrollbarVisibility { Auto, Visible, Hidden }
	#endregion
	#region RichEditToolbarType
	/// <summary>
	/// Bits 1 through 1024 name single toolbar groups; as with the menu type, 0 has no name.
	/// </summary>
	[Flags]
	public enum RichEditToolbarType {
		File = 1,
		Home = 2,
		Insert = 4,
		PageLayout = 8,
		References = 16,
		MailMerge = 32,
		Review = 64,
		View = 128,
		HeaderFooter = 256,
		Table = 512,
		FloatingObject = 1024,
		/// <summary>
		/// 65535 sets the low 16 bits, covering every named group plus unused bits, so value == All
		/// holds only for exactly 65535 and not for the OR of the eleven groups, which is 2047.
		/// </summary>
		All = 65535
	}
	#endregion
#pragma warning restore 1591
}
