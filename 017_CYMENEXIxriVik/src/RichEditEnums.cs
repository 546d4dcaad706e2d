/*
 * Declares the public option enums of the rich edit component, each with explicit numbers, so
 * members keep their values even if they are reordered. Enums marked ComVisible expose these same
 * numbers to COM clients. Because default(T) of any enum is 0, an option left unset takes the
 * member numbered 0, such as None, Auto or Disabled.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik {
	#region LineBreakSubstitute
	public enum LineBreakSubstitute {
		None = 0,
		Paragraph = 1,
		Space = 2
	}
	#endregion

	#region PageBreakInsertMode
	public enum PageBreakInsertMode {
		NewLine = 0,
		CurrentLine = 1
	}
	#endregion

	#region PasteMode
	public enum PasteMode {
		KeepSourceFormatting = 0,
		UseDestinationStyles = 1
	}
	#endregion

	#region PdfBookmarkDisplayMode
	public enum PdfBookmarkDisplayMode {
		None = 0,
		All = 1,
		TocBookmarks = 2
	}
	#endregion

	#region PrintPreviewFormKind
	public enum PrintPreviewFormKind {
		Bars = 0,
		Ribbon = 1
	}
	#endregion

	#region RichEditBaseValueSource
	[ComVisible(true)]
	public enum RichEditBaseValueSource {
		Auto = 0,
		Document = 1,
		Control = 2
	}
	#endregion

	#region RichEditBookmarkVisibility
	/// <summary>
	/// The Auto/Visible/Hidden layout repeats across the visibility enums below with the same
	/// numbers, 0 to 2. They are still distinct types, and converting between them needs explicit
	/// casts.
	/// </summary>
	[ComVisible(true)]
	public enum RichEditBookmarkVisibility {
		Auto = 0,
		Visible = 1,
		Hidden = 2
	}
	#endregion

	#region RichEditClipboardMode
	/// <summary>
	/// No Flags attribute, so CopyOnly and PasteOnly do not combine into Enabled: 2 | 3 gives 3,
	/// which is PasteOnly.
	/// </summary>
	public enum RichEditClipboardMode {
		Disabled = 0,
		Enabled = 1,
		CopyOnly = 2,
		PasteOnly = 3
	}
	#endregion

	#region RichEditCommentVisibility
	[ComVisible(true)]
	public enum RichEditCommentVisibility {
		Auto = 0,
		Visible = 1,
		Hidden = 2
	}
	#endregion

	#region RichEditDashStyle
	public enum RichEditDashStyle {
		Solid = 0,
		Dash = 1,
		Dot = 2,
		DashDot = 3,
		DashDotDot = 4
	}
	#endregion

	#region RichEditDecryptionError
	/// <summary>
	/// PasswordRequired is 0, so a default RichEditDecryptionError value reads as PasswordRequired;
	/// no member stands for success.
	/// </summary>
	public enum RichEditDecryptionError {
		PasswordRequired = 0,
		WrongPassword = 1,
		EncryptionTypeNotSupported = 2,
		IntegrityCheckFailed = 3
	}
	#endregion

	#region RichEditFormattingMarkVisibility
	[ComVisible(true)]
	public enum RichEditFormattingMarkVisibility {
		Auto = 0,
		Visible = 1,
		Hidden = 2
	}
	#endregion

	#region RichEditPageHorizontalAlignment
	[ComVisible(true)]
	public enum RichEditPageHorizontalAlignment {
		Left = 0,
		Right = 1,
		Center = 2
	}
	#endregion

	#region RichEditRangePermissionVisibility
	[ComVisible(true)]
	public enum RichEditRangePermissionVisibility {
		Auto = 0,
		Visible = 1,
		Hidden = 2
	}
	#endregion

	#region RichEditRulerVisibility
	[ComVisible(true)]
	public enum RichEditRulerVisibility {
		Auto = 0,
		Visible = 1,
		Hidden = 2
	}
	#endregion

	#region RichEditTableGridLinesVisibility
	/// <summary>
	/// Adds a fourth value, VisibleWhileDragging = 3, beyond the shared Auto/Visible/Hidden
	/// pattern.
	/// </summary>
	[ComVisible(true)]
	public enum RichEditTableGridLinesVisibility {
		Auto = 0,
		Visible = 1,
		Hidden = 2,
		VisibleWhileDragging = 3
	}
	#endregion

	#region RichEditViewType
	[ComVisible(true)]
	public enum RichEditViewType {
		Simple = 0,
		Draft = 1,
		PrintLayout = 2
	}
	#endregion

	#region TableCellRevisionColor
	/// <summary>
	/// None = 0 and ByAuthor = 1 come first, so the fixed colours run from Pink = 2 to Gray = 8.
	/// </summary>
	public enum TableCellRevisionColor {
		None = 0,
		ByAuthor = 1,
		Pink = 2,
		LightBlue = 3,
		LightYellow = 4,
		LightPurple = 5,
		LightOrange = 6,
		LightGreen = 7,
		Gray = 8
	}
	#endregion

	#region TrackedMovesConflictResolveMode
	public enum TrackedMovesConflictResolveMode {
		KeepOriginalLocationText = 0,
		KeepNewLocationText = 1
	}
	#endregion

	#region UpdateDocVariablesBeforePrint
	public enum UpdateDocVariablesBeforePrint {
		Auto = 0,
		Always = 1,
		Never = 2
	}
	#endregion

	#region UpdateLockedFields
	/// <summary>
	/// This is the only enum here whose 0 member is Always, so an unset UpdateLockedFields value
	/// means Always.
	/// </summary>
	public enum UpdateLockedFields {
		Always = 0,
		Never = 1,
		DocVariableOnly = 2
	}
	#endregion
}
