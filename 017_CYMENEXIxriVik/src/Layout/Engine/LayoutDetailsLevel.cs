/*
 * Result and state enums that the engine's box adding, row fitting, hyphenation, invalidation,
 * column and floating table steps return or move through. None of them sets explicit values, so
 * each member's value is its position counted from zero. Reordering members therefore changes both
 * the values and each type's default, which is its first member.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CanFitCurrentRowToColumnResult
	public enum CanFitCurrentRowToColumnResult { RowFitted, PlainRowNotFitted, PlainRowNotFittedToPage, FirstCellRowNotFitted, TextAreasRecreated,
		RestartDueFloatingObject
	}
	#endregion
	#region AddBoxResult
	/// <summary>
	/// Success is zero, so an uninitialized AddBoxResult reads as success.
	/// </summary>
	public enum AddBoxResult {
		Success,
		HorizontalIntersect,
		LeaveColumnPlain,
		LeavePagePlain,
		LeaveColumnFirstCellRow,
		IntersectWithFloatObject,
		RestartDueFloatingObject
	}
	#endregion
	#region AddHyphenResult
	public enum AddHyphenResult {
		Fitted,
		FittedAsDash,
		NotFitted
	}
	#endregion
	#region ClearInvalidatedContentResult
	/// <summary>
	/// Restart, not NoRestart, is the zero value, so a defaulted ClearInvalidatedContentResult asks
	/// for a restart.
	/// </summary>
	public enum ClearInvalidatedContentResult {
		Restart,
		RestartFromTheStartOfSection,
		NoRestart,
		ClearOnlyTableCellRows,
	}
	#endregion
	#region ColumnFormattingResult
	public enum ColumnFormattingResult { Success, RestartDueOrphanedObject, MoveToNextPage }
	#endregion
	#region CharacterDependentFloatingObjectsProcessResult
	public enum CharacterDependentFloatingObjectsProcessResult { Skip, Success, NeedsToRestart }
	#endregion
	#region CanFitFloatingObjectResult
	/// <summary>
	/// Always is the zero value and therefore the default.
	/// </summary>
	public enum CanFitFloatingObjectResult { Always, Never, DependsOnTable }
	#endregion
	#region DocumentFormatterStateType
	/// <summary>
	/// Final is the last member here, so its value, 7, is the highest.
	/// </summary>
	public enum DocumentFormatterStateType {
		BeginParagraphFormatting,
		BeginParagraphFormattingFromTheMiddleOfParagraphAndStartOfRow,
		ContinueParagraphFormatting,
		EndParagraphFormatting,
		EndHiddenParagraphFormatting,
		ContinueFromParagraph,
		FloatingTableFormatting,
		Final,
	} 
	#endregion
	#region FloatingTableFormattingStateType
	/// <summary>
	/// Start is the zero value; Final ends the list at 3.
	/// </summary>
	public enum FloatingTableFormattingStateType {
		Start,
		SkipFormattingForFirstParentPage,
		Forced,
		Final
	} 
	#endregion
	#region FloatingTableSite
	public enum FloatingTableSite { ParentPage, NewPage } 
	#endregion
	#region FormatResult
	/// <summary>
	/// Success is the zero value; the other members are the outcomes of a format step that did not
	/// succeed.
	/// </summary>
	public enum FormatResult {
		Success,
		RestartDueFloatingObject,
		RestartDueOrphanedObject,
		MoveToNextColumn,
		MoveToNextPage,
		ColumnBalancingAborted,
		RollbackCurrentTableRowAndAddTableBreak
	}
	#endregion
	#region FormatterState
	/// <summary>
	/// Several states come in pairs with an AfterFloatingObject twin. Final is not the last member:
	/// ParagraphMarkAfterPageBreak and SectionBreakAfterPageBreak follow it, so Final cannot serve
	/// as an upper bound or as a count.
	/// </summary>
	public enum FormatterState {
		ParagraphStart,
		ParagraphStartAfterBreak,
		ParagraphStartFromTheMiddle,
		ParagraphStartAfterFloatingObject,
		ParagraphStartFromTheMiddleAfterFloatingObject,
		RowEmpty,
		RowEmptyAfterFloatingObject,
		RowWithSpacesOnly,
		RowWithTextOnly,
		RowWithInlineObjectOnly,
		RowWithHorizontalLineOnly,
		RowWithTextOnlyAfterFloatingObject,
		RowWithDashOnly,
		RowWithDashOnlyAfterFloatingObject,
		RowWithTextOnlyAfterFirstLeadingTab,
		RowWithTextOnlyAfterFirstLeadingTabAfterFloatingObject,
		RowSpaces,
		RowText,
		RowInlineObject,
		RowHorizontalLine,
		RowTextAfterFloatingObject,
		RowDashAfterText,
		RowDash,
		RowDashAfterFloatingObject,
		RowWithDashAfterTextOnly,
		RowTextSplit,
		RowEmptyTextSplit,
		RowTextSplitAfterFloatingObject,
		RowTextSplitFloatingObject,
		RowTextSplitAfterFirstLeadingTab,
		RowTextSplitAfterFirstLeadingTabAfterFloatingObject,
		RowWithTextOnlyAfterTextSplit,
		RowDashSplit,
		RowDashSplitAfterFloatingObject,
		RowEmptyHyphenation,
		RowEmptyHyphenationAfterFloatingObject,
		RowTextHyphenationFirstSyllable,
		RowTextHyphenationFirstSyllableAfterFloatingObject,
		RowTextHyphenationFirstSyllableAfterFirstLeadingTab,
		RowTextHyphenationFirstSyllableAfterFirstLeadingTabAfterFloatingObject,
		RowTextHyphenation,
		RowTextHyphenationAfterFloatingObject,
		RowFirstLeadingTab,
		RowLeadingTab,
		RowLeadingTabAfterFloatingObject,
		RowTab,
		RowTabAfterFloatingObject,
		RowLineBreak,
		RowPageBreak,
		RowPageBreakAtParagraphStart,
		RowColumnBreak,
		RowColumnBreakAtParagraphStart,
		SectionBreakAfterParagraphMark,
		FloatingObject,
		ParagraphFrame,
		Final,
		ParagraphMarkAfterPageBreak,
		SectionBreakAfterPageBreak,
	}
	#endregion
	/// <summary>
	/// Final is not the last member here either: four members follow it, up to MathObjectRun, so it
	/// is not the highest value.
	/// </summary>
	public enum CharacterFormatterState {
		Start,
		Spaces,
		ZeroWidthSpaces,
		Tab,
		FirstDash,
		Dash,
		Separator,
		LineBreak,
		LineBreakAll,
		LineBreakLeft,
		LineBreakRight,
		PageBreak,
		ColumnBreak,
		Text,
		InlineObject,
		DrawingObject,
		InlineDrawingObject,
		LayoutDependentText,
		CheckBox,
		SoftHyphen,
		DeletedTextMark,
		ParagraphMark,
		SectionMark,
		NonBreakingHyphen,
		NoteSeparator,
		NoteContinuationSeparator,
		Final,
		FootnoteReference,
		EndnoteReference,
		ContentControl,
		MathObjectRun
	}
}
