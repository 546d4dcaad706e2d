/*
 * Public option enums and event delegates for the rich edit control. No enum member has an
 * explicit value, so each enum is numbered from 0 in declaration order and its first member is the
 * default of a new field; reordering members changes the numbers stored or passed on. Types marked
 * ComVisible(true) are also exposed to COM clients, where those numbers are what callers see. Most
 * delegates follow the (sender, e) event pattern, while HyphenationOptionsCallback takes a single
 * info object.
 */
#region Usings
using System.ComponentModel;
using System.ComponentModel.Design;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office;
using CYMENEX.IxriVik.Utils;
using XtraDocumentLayout = CYMENEX.IxriVik.Layout.ViewInfo.DocumentLayout;
using CYMENEX.IxriVik.Commands.Internal;
using System.Runtime.InteropServices;
using CYMENEX.IxriVik.Forms;
#endregion
namespace CYMENEX.IxriVik {
	#region IDataSourceContainerOptions
	public interface IDataSourceContainerOptions {
		object DataSource { get; set; }
		string DataMember { get; set; }
	}
	#endregion
	#region HtmlImageSourceType
	public enum HtmlImageSourceType {
		Linked,
		Embedded
	}
	#endregion
	#region AutoSizeMode
	public enum AutoSizeMode {
		None,
		Horizontal,
		Vertical,
		Both
	}
	#endregion
	#region DocumentLayoutUnit
	/// <summary>
	/// Document = 0, Twip = 1, Pixel = 2.
	/// </summary>
	[ComVisible(true)]
	public enum DocumentLayoutUnit {
		Document,
		Twip,
		Pixel
	}
	#endregion
	#region FieldsHighlightMode
	/// <summary>
	/// Auto = 0 is the default; Never and Always follow as 1 and 2.
	/// </summary>
	[ComVisible(true)]
	public enum FieldsHighlightMode {
		Auto,
		Never,
		Always
	}
	#endregion
	#region DragDropMode
	public enum DragDropMode {
		Standard,
		Manual
	}
	#endregion
	#region CharacterSpacingControl
	/// <summary>
	/// Members keep their lowercase names; compressPunctuation = 0 is the default.
	/// </summary>
	public enum CharacterSpacingControl {
		compressPunctuation,
		compressPunctuationAndJapaneseKana,
		doNotCompress
	}
	#endregion
	#region CalculationModeType
	public enum CalculationModeType {
		Automatic,
		Manual
	}
	#endregion
	#region DocumentViewDirection
	public enum DocumentViewDirection {
		LeftToRight,
		RightToLeft
	}
	#endregion
	#region DocumentCapability
	/// <summary>
	/// Default is 0, so an unset capability field reads as Default, not Disabled.
	/// </summary>
	[ComVisible(true)]
	public enum DocumentCapability {
		Default,
		Disabled,
		Enabled,
		Hidden
	}
	#endregion
	#region Delegates
	#region BeforePagePaintEventHandler
	/// <summary>
	/// Not ComVisible, unlike most delegates in this file.
	/// </summary>
	public delegate void BeforePagePaintEventHandler(object sender, BeforePagePaintEventArgs e);
	#endregion
	#region HyperlinkClickEventHandler
	[ComVisible(true)]
	public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
	#endregion
	#region DecryptionFailedEventHandler
	[ComVisible(true)]
	public delegate void DecryptionFailedEventHandler(object sender, DecryptionFailedEventArgs e);
	#endregion
	#region EncryptedFileIntegrityCheckFailedEventHandler
	[ComVisible(true)]
	public delegate void EncryptedFileIntegrityCheckFailedEventHandler(object sender, EncryptedFileIntegrityCheckFailedEventArgs e);
	#endregion
	#region EncryptedFilePasswordCheckFailedEventHandler
	[ComVisible(true)]
	public delegate void EncryptedFilePasswordCheckFailedEventHandler(object sender, EncryptedFilePasswordCheckFailedEventArgs e);
	#endregion
	#region EncryptedFilePasswordRequestedEventHandler
	[ComVisible(true)]
	public delegate void EncryptedFilePasswordRequestedEventHandler(object sender, EncryptedFilePasswordRequestedEventArgs e);
	#endregion
	#region BeforeImportEventHandler
	[ComVisible(true)]
	public delegate void BeforeImportEventHandler(object sender, BeforeImportEventArgs e);
	#endregion
	#region BeforeExportEventHandler
	[ComVisible(true)]
	public delegate void BeforeExportEventHandler(object sender, BeforeExportEventArgs e);
	#endregion
	#region AutoCorrectEventHandler
	[ComVisible(true)]
	public delegate void AutoCorrectEventHandler(object sender, AutoCorrectEventArgs e);
	#endregion
	#region HeaderFooterEditingEventHandler
	[ComVisible(true)]
	public delegate void HeaderFooterEditingEventHandler(object sender, HeaderFooterEditingEventArgs e);
	#endregion
	#region CustomizeMergeFieldsEventHandler
	[ComVisible(true)]
	public delegate void CustomizeMergeFieldsEventHandler(object sender, CustomizeMergeFieldsEventArgs e);
	#endregion
	#region HyphenationOptionsCallback
	/// <summary>
	/// Takes only the info object and returns nothing; unlike the event handlers it has no sender
	/// argument.
	/// </summary>
	public delegate void HyphenationOptionsCallback(HyphenationInfo hyphenationInfo);
	#endregion
	#endregion
	#region CommentEditingEventHandler
	public delegate void CommentEditingEventHandler(object sender, CommentEditingEventArgs e);
	#endregion
	#region CalculateDocumentVariableEventHandler
	[ComVisible(true)]
	public delegate void CalculateDocumentVariableEventHandler(object sender, CalculateDocumentVariableEventArgs e);
	#endregion
	#region ChangedLinesMarkupPosition
	public enum ChangedLinesMarkupPosition {
		None,
		LeftBorder,
		RightBorder,
		OutsideBorder
	}
	#endregion
	#region HitTestSearchOption
	/// <summary>
	/// Exact = 0, so a fresh option field means Exact.
	/// </summary>
	public enum HitTestSearchOption {
		Exact, 
		Nearest
	}
	#endregion
	#region ConflictNameAction
	/// <summary>
	/// Keep = 0 is the default when no action is chosen.
	/// </summary>
	[ComVisible(true)]
	public enum ConflictNameAction {
		Keep,
		Rename,
		Skip
	} 
	#endregion
	#region Display Types
	#region DisplayFormatting
	/// <summary>
	/// DisplayFormatting, DisplayInsertionStyle and DisplayDeletionStyle share members None through
	/// Strikethrough as 0 to 6, but they are separate types and diverge after that.
	/// DoubleStrikethrough is 7 here and 10 in DisplayDeletionStyle, so casting 7 from this enum to
	/// DisplayDeletionStyle gives Hidden; convert by name, not by number.
	/// </summary>
	public enum DisplayFormatting {
		None,
		ColorOnly,
		Bold,
		Italic,
		Underline,
		DoubleUnderline,
		Strikethrough,
		DoubleStrikethrough
	}
	#endregion
	#region DisplayInsertionStyle
	public enum DisplayInsertionStyle {
		None,
		ColorOnly,
		Bold,
		Italic,
		Underline,
		DoubleUnderline,
		Strikethrough
	}
	#endregion
	#region DisplayDeletionStyle
	public enum DisplayDeletionStyle {
		None,
		ColorOnly,
		Bold,
		Italic,
		Underline,
		DoubleUnderline,
		Strikethrough,
		/// <summary>
		/// Hidden = 7 through NumberSign = 9 exist only in this enum; DoubleStrikethrough follows
		/// as 10.
		/// </summary>
		Hidden,
		CircumflexAccent,
		NumberSign,
		DoubleStrikethrough
	}
	#endregion
	#region DisplayForReviewMode
	public enum DisplayForReviewMode {
		SimpleMarkup,
		AllMarkup,
		NoMarkup,
		/// <summary>
		/// Browsable(false) and EditorBrowsable(Never) hide Original from property grids and code
		/// completion, but it stays a valid value, 3.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		Original
	}
	#endregion
	#endregion
}
