/*
 * Declares the delegate signatures for the rich edit component's events and dialog callbacks.
 * Event handlers follow the sender-plus-args pattern for mail merge, reviewing pane, exception and
 * other notifications. Form callbacks receive the values a dialog works on, and most take a
 * trailing object data argument. COM exposure is set delegate by delegate through ComVisible, and
 * a few delegates carry no attribute at all.
 */
using System.Runtime.InteropServices;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Forms;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik {
	#region MailMerge event handlers
	/// <summary>
	/// ComVisible(true) on each delegate exposes it to COM clients even where the assembly-level
	/// default differs.
	/// </summary>
	[ComVisible(true)]
	public delegate void MailMergeFinishedEventHandler(object sender, MailMergeFinishedEventArgs e);
	[ComVisible(true)]
	public delegate void MailMergeRecordFinishedEventHandler(object sender, MailMergeRecordFinishedEventArgs e);
	[ComVisible(true)]
	public delegate void MailMergeRecordStartedEventHandler(object sender, MailMergeRecordStartedEventArgs e);
	[ComVisible(true)]
	public delegate void MailMergeStartedEventHandler(object sender, MailMergeStartedEventArgs e);
	#endregion

	#region Reviewing pane event handlers
	/// <summary>
	/// Unlike its neighbours, this delegate is marked ComVisible(false), so it stays hidden from
	/// COM.
	/// </summary>
	[ComVisible(false)]
	public delegate void ObtainReviewingPaneVisibleEventHandler(object sender, ObtainReviewingPaneVisibleEventArg e);
	[ComVisible(true)]
	public delegate void ShowReviewingPaneEventHandler(object sender, ShowReviewingPaneEventArg e);
	[ComVisible(true)]
	public delegate void UpdateReviewingPaneEventHandler(object sender, UpdateReviewingPaneEventArg e);
	#endregion

	#region Exception event handlers
	[ComVisible(true)]
	public delegate void RichEditClipboardSetDataExceptionEventHandler(object sender, RichEditClipboardSetDataExceptionEventArgs e);
	[ComVisible(true)]
	public delegate void RichEditInvalidFormatExceptionEventHandler(object sender, RichEditInvalidFormatExceptionEventArgs e);
	[ComVisible(true)]
	public delegate void RichEditUnhandledExceptionEventHandler(object sender, RichEditUnhandledExceptionEventArgs e);
	#endregion

	#region Other event handlers
	/// <summary>
	/// This delegate has no ComVisible attribute, so its COM visibility follows the assembly-level
	/// setting; the same holds for every form callback below.
	/// </summary>
	public delegate void SpellingErrorLimitExceededEventHandler(object sender, SpellingErrorLimitExceededEventArgs e);
	[ComVisible(true)]
	public delegate void TrackedMovesConflictEventHandler(object sender, TrackedMovesConflictEventArgs e);
	#endregion

	#region Form callbacks
	/// <summary>
	/// Fifteen of the twenty-one callbacks end with an object data argument. PasswordFormCallback,
	/// ShowEditStyleFormCallback, ShowHyperlinkFormCallback, ShowTablePositioningFormCallback,
	/// ShowTableStyleFormCallback and TabsClickCallback take none.
	/// </summary>
	public delegate void OpenShowNotesFormCallback(ShowNotesParameters properties, object data);
	public delegate void PasswordFormCallback(ProtectionInfo passwordInfo);
	public delegate void ShowColumnsSetupFormCallback(ColumnsInfoUI properties, object data);
	/// <summary>
	/// Takes the source and target styles as separate arguments, as ShowTableStyleFormCallback does
	/// for table styles.
	/// </summary>
	public delegate void ShowEditStyleFormCallback(CYMENEX.IxriVik.Model.IStyle sourceStyle, CYMENEX.IxriVik.Model.IStyle targetStyle);
	public delegate void ShowFloatingInlineObjectLayoutOptionsFormCallback(FloatingInlineObjectParameters floatingInlineObjectParameters, object data);
	public delegate void ShowFontFormCallback(CYMENEX.IxriVik.Model.MergedCharacterProperties properties, object data);
	/// <summary>
	/// Besides the hyperlink data, the handler gets the TextToDisplaySource, a RunInfo and the
	/// display text as a string.
	/// </summary>
	public delegate void ShowHyperlinkFormCallback(CYMENEX.IxriVik.Model.HyperlinkInfo hyperlinkInfo, CYMENEX.IxriVik.Model.TextToDisplaySource source, CYMENEX.IxriVik.Model.RunInfo runInfo, string text);
	public delegate void ShowInsertDeleteTableCellsFormCallback(TableCellsParameters parameters, object data);
	public delegate void ShowInsertTableFormCallback(CreateTableParameters parameters, object data);
	public delegate void ShowLineNumberingFormCallback(CYMENEX.IxriVik.Model.LineNumberingInfo properties, object data);
	public delegate void ShowNotesFormCallback(NoteSettingsInfo properties, object data);
	public delegate void ShowNumberingListFormCallback(CYMENEX.IxriVik.Model.ParagraphList paragraphs, object data);
	public delegate void ShowPageSetupFormCallback(PageSetupInfo properties, object data);
	public delegate void ShowParagraphFormCallback(CYMENEX.IxriVik.Model.MergedParagraphProperties properties, object data);
	public delegate void ShowPasteSpecialFormCallback(PasteSpecialInfo properties, object data);
	public delegate void ShowSplitTableCellsFormCallback(SplitTableCellsParameters parameters, object data);
	public delegate void ShowSymbolFormCallback(SymbolProperties symbolProperties, object data);
	public delegate void ShowTablePositioningFormCallback(TablePositioningFormControllerParameters controllerParameters);
	public delegate void ShowTableStyleFormCallback(CYMENEX.IxriVik.Model.TableStyle sourceStyle, CYMENEX.IxriVik.Model.TableStyle targetStyle);
	/// <summary>
	/// defaultTabWidth is passed as a plain int between the tab data and the object data argument.
	/// </summary>
	public delegate void ShowTabsFormCallback(CYMENEX.IxriVik.Model.TabFormattingInfo tabInfo, int defaultTabWidth, object data);
	/// <summary>
	/// The only delegate in this file that returns a value: a handler returns a
	/// PortableDialogResult for the given IFormOwner.
	/// </summary>
	public delegate CYMENEX.Portable.PortableDialogResult TabsClickCallback(IFormOwner tabFormOwner);
	#endregion
}
