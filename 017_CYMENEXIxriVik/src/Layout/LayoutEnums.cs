/*
 * Layout-wide enums and event delegates, chief among them the page and row processing flag sets.
 */
using System;
using Diagnostics = System.Diagnostics;
namespace CYMENEX.IxriVik.Layout {
	#region enums
	public enum MoreButtonHorizontalAlignment { Left, Right, Center }
	#endregion
	#region LayoutEventRaiseKind
	internal enum LayoutEventRaiseKind { Primary, Secondary }
	#endregion
	#region NoteLocation
	public enum NoteLocation { BottomOfPage, BottomOfText }
	#endregion
	#region PageFormattingCompleteEventHandler
	public delegate void PageFormattingCompleteEventHandler(object sender, PageFormattingCompleteEventArgs e);
	#endregion
	#region ResetFormattingEventHandler
	public delegate void ResetFormattingEventHandler(object sender, ResetFormattingEventArgs e);
	#endregion
	#region PageProcessingFlags
	/// <summary>
	/// These bits combine: a page with both primary and secondary formatting complete holds 0x3.
	/// </summary>
	[Flags]
	public enum PageProcessingFlags {
		None = 0x0,
		PrimaryFormattingComplete = 0x0001,
		SecondaryFormattingComplete = 0x0002,
		CheckSpellingComplete = 0x0004,
		HasCommentsArea = 0x0008,
		ShouldUpadateRowProcessingFlagsOnSecondaryLayout = 0x0010
	}
	#endregion
	#region RestartFrom
	public enum RestartFrom { NoRestart, CellStart, TableStart }
	#endregion
	#region RowBoxType
	public enum RowBoxType {
		Other,
		ParagraphMark,
		Text,
		Space,
		TabSpace,
		LineBreak,
		PageBreak,
		ColumnBreak, 
		SectionBreak,
		NumberingList
	}
	#endregion
	#region RowProcessingFlags
	/// <summary>
	/// The suppression covers code-analysis rule CA2217, which the complemented mask members would
	/// otherwise raise.
	/// </summary>
	[Flags] [Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2217")] 
	public enum RowProcessingFlags {
		None = 0x0,
		ProcessCharacterLines = 0x0001,
		ProcessHiddenText = 0x0002,
		ProcessTextHighlight = 0x0004,
		ContainsBoundingBoxes = 0x0008,
		ProcessLayoutDependentText = 0x0010,
		ContainsRevisions = 0x0020,
		/// <summary>
		/// ClearRunProcessingFlags is ~0x3F; ANDing a row's flags with it drops the six run-level
		/// bits and keeps the rest.
		/// </summary>
		ClearRunProcessingFlags = ~(ProcessCharacterLines | ProcessHiddenText | ProcessTextHighlight | ContainsBoundingBoxes | ProcessLayoutDependentText | ContainsRevisions),
		/// <summary>
		/// Clear also removes the seven Contains bits from 0x400 to 0x10000, so ANDing keeps, of
		/// the defined bits, only 0x40, 0x80, 0x100, 0x200 and ContainsParagraphMark. For example,
		/// 0x4041 &amp; Clear gives 0x40. Enum members may refer to members declared after them.
		/// </summary>
		Clear = ClearRunProcessingFlags & ~(ContainsPageBreak | ContainsSectionBreak | ContainsHorizontalLine | ContainsColumnBreak | ContainsText | ContainsInlineObject | ContainsHyphenation),
		FirstParagraphRow = 0x0040,
		LastParagraphRow = 0x0080,
		LastInvisibleEmptyCellRowAfterNestedTable = 0x0100,
		ShouldIgnoreParagraphSpacingBefore = 0x0200,
		ContainsPageBreak = 0x0400,
		ContainsSectionBreak = 0x0800,
		ContainsHorizontalLine = 0x1000,
		ContainsColumnBreak = 0x2000,
		ContainsText = 0x4000,
		ContainsInlineObject = 0x8000,
		ContainsHyphenation = 0x10000,
		ContainsParagraphMark = 0x20000
	}
	#endregion
	#region TableBreakType
	public enum TableBreakType { NoBreak, NextPage, InfinityHeight } 
	#endregion
	#region UnderlineAnchorType
	public enum UnderlineAnchorType { Left, Right }
	#endregion
	#region LineBreakType
	/// <summary>
	/// This enum is not marked Flags, yet All equals Left | Right numerically, which is 3.
	/// </summary>
	public enum LineBreakType { None = 0, Left = 1, Right = 2, All = 3 }
	#endregion
}
