/*
 * Status enums, flag sets and delegates through which the layout engine's paragraph, line and note
 * formatters report how a step ended. Members without explicit values number from zero in order.
 * The first member of each such enum, such as Continue or Finish, is therefore also its default
 * value.
 */
using System;
namespace CYMENEX.IxriVik.Layout.Engine {
	public enum InnerParagraphFormatStatus {
		Continue,
		ContinueAfterRestart,
		Finish,
		FinishSection,
		ColumnBalancingAborted,
		FormattingSuspended
	}
	public enum LineFormatStatus {
		Continue,
		RollbackCurrentTableRowAndAddTableBreak,
		RestartCurrentTableDueRotatedText,
		RestartDueFloatingObject,
		MoveToNextColumn,
		MoveToNextPage,
		ColumnBalancingAborted,
		Finish,
		RestartDueOrphanedFloatingObject,
	}
	[Flags]
	public enum LineFormatterBeginParagraphFlags {
		None = 0x0,
		BeginFromParagraphStart = 0x1,
		ParagraphFrameStarted = 0x2,
		IgnoreParagraphSpacingBefore = 0x4,
	}
	[Flags]
	public enum LineFormatterEndParagraphFlags {
		None = 0x0,
		ParagraphFrameFinished = 0x1
	}
	public enum NoteContentFormatResult { Finish, Continue, NotFitted }
	public enum NoteFormatStatus { Finish, ContinueOnNextColumn, MoveToNextColumn, MoveToNextColumnAfterRestart }
	/// <summary>
	/// This enum is not marked Flags, so a combined value such as 0x3 prints as a number rather
	/// than as member names.
	/// </summary>
	public enum PageLastPositionType {
		None = 0x0,
		OrphanedFloatingObject = 0x1,
		OrphanedFloatingObjectDueFlowControl = 0x2,
	}
	public enum ParagraphFormatStatus { Continue, ContinueFromParagraph, Finish, FormattingSuspended }
	public enum ParagraphIteratorResult {
		Success,
		RunFinished,
		Finished
	}
	/// <summary>
	/// This delegate takes no parameters, unlike System.Predicate&lt;T&gt;; the two can coexist
	/// because their generic arity differs.
	/// </summary>
	public delegate bool Predicate();
	public enum QueuedNotesFormatStatus {
		Finish,
		Continue,
		OrphanedNote,
		AdjustTableBottom
	};
	public delegate void ResetSecondaryFormattingForPageHandler(object sender, ResetSecondaryFormattingForPageArgs e);
	[Flags]
	public enum RowBaselineStatsFlags {
		None = 0x0,
		NormalParagraph = 0x1,
		NormalText = 0x2,
		RaisedParagraph = 0x4,
		RaisedText = 0x8,
		LoweredParagraph = 0x10,
		LoweredText = 0x20,
	}
}
