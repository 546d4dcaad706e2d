/*
 * Defines the row states that a LineFormatter switches between while it breaks a paragraph into
 * rows: hyphenation, splitting an over-wide word, dashes, inline objects and horizontal lines, and
 * rows holding only spaces or only text. Each state reports its FormatterState through Type, picks
 * a successor in CalcNextState from the current character, and reacts to a box that overflows the
 * row in HorizontalOverfull. Overflow is handled by rolling back the formatter, splitting the box,
 * or ending the row with EndRow. All states share the formatter's Iterator, RowsController and
 * CurrentRow, so rollbacks must happen before a row is ended or its column fit is checked.
 * Defining DEBUG here keeps every Debug.Assert below compiled into this file in any build
 * configuration.
 */
#define DEBUG
using System.Diagnostics;
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region StateRowTextHyphenation
	/// <summary>
	/// Hyphenation state for the syllables after the first one. When a box does not fit, the row is
	/// ended with a hyphen, and formatting goes on in RowEmptyHyphenation.
	/// </summary>
	public class StateRowTextHyphenation : StateRowEmptyHyphenation {
		public StateRowTextHyphenation(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowTextHyphenation; } }
		protected override FormatterState NextState { get { return FormatterState.RowEmptyHyphenation; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowTextHyphenationAfterFloatingObject; } }
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			AddTextBox(boxInfo);
			if (Iterator.CurrentChar == '\u001F') {
				Iterator.Next();
				Formatter.StartNewWord();
			}
		}
		/// <summary>
		/// Returning false keeps this state from switching on the current character; transitions
		/// come from AddSuccess and HorizontalOverfull instead.
		/// </summary>
		protected override bool ShouldChangeStateManually(ParagraphIteratorResult iteratorResult, char currentCharacter) {
			return false;
		}
		/// <summary>
		/// The rollback must come before InsertHyphenBox, because CreateHyphenBoxInfo places the
		/// hyphen at the iterator's previous position. That position is only right once the
		/// iterator is back at the start of the word that did not fit.
		/// </summary>
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			Formatter.RollbackToStartOfWord();
			InsertHyphenBox();
			return EndRow(NextState);
		}
		/// <summary>
		/// Space checks in this state go through the hyphen-aware core, which leaves room for a
		/// hyphen; CanAddBoxWithoutHyphen gives callers the plain check.
		/// </summary>
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			return CanAddBoxWithHyphenCore(boxInfo);
		}
		protected override AddBoxResult CanAddBoxWithoutHyphen(BoxInfo boxInfo) {
			return CanAddBoxCore(boxInfo);
		}
		void InsertHyphenBox() {
			BoxInfo hyphenBoxInfo = CreateHyphenBoxInfo();
			RowsController.AddHyphenBox(hyphenBoxInfo);
		}
		/// <summary>
		/// Builds a zero-length box: StartPos and EndPos are both the iterator's previous position,
		/// and only Size is filled, using the measurer's hyphen measurement at that position.
		/// </summary>
		protected BoxInfo CreateHyphenBoxInfo() {
			BoxInfo boxInfo = new BoxInfo();
			boxInfo.StartPos = Iterator.GetPreviousPosition();
			boxInfo.EndPos = boxInfo.StartPos;
			boxInfo.Size = Formatter.Measurer.MeasureHyphen(boxInfo.StartPos, boxInfo);
			return boxInfo;
		}
	}
	#endregion
	#region StateRowTextHyphenationFirstSyllable
	/// <summary>
	/// Hyphenation state for the first syllable of a word. Once that syllable is placed, NextState
	/// moves on to RowTextHyphenation.
	/// </summary>
	public class StateRowTextHyphenationFirstSyllable : StateRowEmptyHyphenation {
		public StateRowTextHyphenationFirstSyllable(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowTextHyphenationFirstSyllable; } }
		protected override FormatterState NextState { get { return FormatterState.RowTextHyphenation; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowTextHyphenationFirstSyllableAfterFloatingObject; } }
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			// Both rollbacks are needed, one passing Formatter.Iterator and one without an
			// argument, so that both positions are back at the word start before a soft-hyphen
			// split or a tab rollback is tried.
			Formatter.RollbackToStartOfWord(Formatter.Iterator);
			Formatter.RollbackToStartOfWord();
			// A soft-hyphen split ends the row with a hyphen and skips the tab and height handling
			// below.
			if (Formatter.TrySplitBySoftHyphen())
				return EndRowWithHyphen(FormatterState.RowEmpty);
			// If the row ended in a tab box and it could be removed, both iterators go back to
			// that tab, so the tab is formatted again on the next row.
			if (RowsController.TryToRemoveLastTabBox()) {
				Formatter.RollbackToLastTab(Formatter.Iterator);
				Formatter.RollbackToLastTab();
			}
			// A row with no height yet has fitted nothing but the syllable, so it takes the last
			// box's height and must fit the column before the row can end.
			if (CurrentRow.Height <= 0) {
				SetCurrentRowHeightToLastBoxHeight();
				CanFitCurrentRowToColumnResult canFit = RowsController.CanFitCurrentRowToColumn();
				// If the row does not fit the column, the syllable iterator is cleared before the
				// row is rolled back, and the fit result is passed on so the rollback can react to
				// why it failed.
				if (canFit != CanFitCurrentRowToColumnResult.RowFitted) {
					Formatter.ClearSyllableIterator();
					return Formatter.RollbackToStartOfRow(canFit);
				}
			}
			return EndRow(FormatterState.RowEmpty);
		}
	}
	#endregion
	#region StateRowTextHyphenationFirstSyllableAfterFirstLeadingTab
	/// <summary>
	/// First-syllable state used after the first leading tab. Instead of the base rollback, it
	/// tries to split the overflowing box.
	/// </summary>
	public class StateRowTextHyphenationFirstSyllableAfterFirstLeadingTab : StateRowTextHyphenationFirstSyllable {
		public StateRowTextHyphenationFirstSyllableAfterFirstLeadingTab(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowTextHyphenationFirstSyllableAfterFirstLeadingTab; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowTextHyphenationFirstSyllableAfterFirstLeadingTabAfterFloatingObject; } }
		/// <summary>
		/// Checks that the row fits the column. On failure it rolls back to the row start with the
		/// fit result; otherwise it ends the row and continues in RowEmpty.
		/// </summary>
		FormatResult CompleteRowProcessing() {
			CanFitCurrentRowToColumnResult canFit = RowsController.CanFitCurrentRowToColumn();
			if (canFit != CanFitCurrentRowToColumnResult.RowFitted)
				return Formatter.RollbackToStartOfRow(canFit);
			return EndRow(FormatterState.RowEmpty);
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			// Any split result other than FailedHorizontalOverfull means part of the box fits.
			// That part is added, and the row ends into RowEmptyHyphenation for the rest of the
			// word.
			SplitBoxResult result = SplitBox(boxInfo);
			if (result != SplitBoxResult.FailedHorizontalOverfull) {
				AddTextBox(boxInfo);
				return EndRow(FormatterState.RowEmptyHyphenation);
			}
			else {
				// When splitting fails, the syllable state is dropped and the word is rolled back.
				// The row takes the last box's height before the column check, so that check sees
				// a row with a real height.
				Formatter.ClearSyllableIterator();
				Formatter.RollbackToStartOfWord();
				SetCurrentRowHeightToLastBoxHeight();
				return CompleteRowProcessing();
			}
		}
	}
	#endregion
	#region StateRowTextSplit
	/// <summary>
	/// Places a word that is too wide for a row by splitting its box across rows. The part that
	/// fits is added, and the row either ends or hands over to a break, floating-object or
	/// line-break state, depending on the next character.
	/// </summary>
	public class StateRowTextSplit : LineFormatterStateBase {
		public StateRowTextSplit(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowTextSplit; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowTextSplitAfterFloatingObject; } }
		public virtual FormatterState NextSplitState { get { return FormatterState.RowEmptyTextSplit; } }
		/// <summary>
		/// If the iterator is at the end after the split, Success is returned and the row is not
		/// ended. Outside a table, a page break or column break right after the split switches to
		/// the matching break state, or to RowLineBreak when break marks are unsupported.
		/// </summary>
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			LineFormatterStateBase.SplitBoxResult splitBoxResult = SplitBox(boxInfo);
			if (splitBoxResult != SplitBoxResult.FailedHorizontalOverfull) {
				AddTextBox(boxInfo);
				Formatter.ApproveFloatingObjects();
				if (!Iterator.IsEnd) {
					if (Iterator.CurrentChar == ParagraphIterator.PageBreakChar && !RowsController.TablesController.IsInsideTable) {
						if (!RowsController.SupportsBreakMarks)
							ChangeState(FormatterState.RowLineBreak);
						else
							ChangeState(FormatterState.RowPageBreak);
						return FormatResult.Success;
					}
					if (Iterator.CurrentChar == ParagraphIterator.SectionColumnBreakChar && !RowsController.TablesController.IsInsideTable) {
						if (!RowsController.SupportsBreakMarks)
							ChangeState(FormatterState.RowLineBreak);
						else
							ChangeState(FormatterState.RowColumnBreak);
						return FormatResult.Success;
					}
					// With SuccessSuppressedHorizontalOverfull, a line-break character does not
					// switch to RowLineBreak. It falls through to the anchor check and, failing
					// that, ends the row.
					if (Iterator.CurrentChar == ParagraphIterator.LineBreakChar && splitBoxResult != SplitBoxResult.SuccessSuppressedHorizontalOverfull)
						ChangeState(FormatterState.RowLineBreak);
					else {
						if (Iterator.IsFloatingObjectAnchorRun())
							ChangeState(FormatterState.FloatingObject);
						else
							return EndRow(new System.Func<FormatterState>(GetNextState));
					}
				}
			}
			else {
				return HandleUnsuccessfulSplitting();
			}
			return FormatResult.Success;
		}
		/// <summary>
		/// Chooses the state after a split row ends. A terminator at the iterator, for example a
		/// space after the split word, gives RowEmpty; otherwise the rest of the word continues in
		/// NextSplitState.
		/// </summary>
		FormatterState GetNextState() {
			if (IsTerminatorChar(Iterator.CurrentChar))
				return FormatterState.RowEmpty;
			return NextSplitState;
		}
		/// <summary>
		/// By default an unsplittable box still ends the row. The variant after the first leading
		/// tab overrides this to roll back and check the column fit instead.
		/// </summary>
		protected virtual FormatResult HandleUnsuccessfulSplitting() {
			return EndRow(new System.Func<FormatterState>(GetNextState));
		}
		/// <summary>
		/// A column overflow always rolls back to the row start with the fit result; the box itself
		/// is not used.
		/// </summary>
		protected override FormatResult ColumnOverfull(CanFitCurrentRowToColumnResult canFit, BoxInfo boxInfo) {
			return Formatter.RollbackToStartOfRow(canFit);
		}
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			return CanAddBoxCore(boxInfo);
		}
		/// <summary>
		/// Terminators are spaces, tabs, line, page and section/column breaks, the floating-object
		/// anchor, and dashes. The non-printing object character is not among them.
		/// </summary>
		protected override bool IsTerminatorChar(char ch) {
			return FormatterHelper.IsCharSpace(ch) || ch == ParagraphIterator.TabChar ||
				 ch == ParagraphIterator.LineBreakChar || ch == ParagraphIterator.PageBreakChar ||
				 ch == ParagraphIterator.SectionColumnBreakChar || ch == ParagraphIterator.FloatingObjectAnchorChar ||
				 FormatterHelper.IsCharDash(ch);
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			AddTextBox(boxInfo);
		}
		protected override bool ShouldChangeStateManually(ParagraphIteratorResult iteratorResult, char currentCharacter) {
			// The state switches on the current character when the iterator step succeeded, or
			// when a terminator is reached before the end. It also switches on inline objects, but
			// only when the compatibility mode is above Mode11.
			return iteratorResult == ParagraphIteratorResult.Success || (!Iterator.IsEnd && IsTerminatorChar(currentCharacter)) || (IsInlineObject() && Formatter.DocumentModel.CompatibilitySettings.CompatibilityMode > CompatibilityMode.Mode11);
		}
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (FormatterHelper.IsCharSpace(currentCharacter))
				return FormatterState.RowSpaces;
			if (currentCharacter == ParagraphIterator.TabChar)
				return FormatterState.RowTab;
			if (FormatterHelper.IsCharDash(currentCharacter))
				return FormatterState.RowDash;
			if (currentCharacter == ParagraphIterator.LineBreakChar)
				return FormatterState.RowLineBreak;
			// Inside a table, page and column breaks are treated as spaces. Outside one, they
			// become line breaks when the rows controller does not support break marks.
			if (currentCharacter == ParagraphIterator.PageBreakChar) {
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowSpaces;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowPageBreak;
			}
			if (currentCharacter == ParagraphIterator.SectionColumnBreakChar) {
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowSpaces;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowColumnBreak;
			}
			if (currentCharacter == ParagraphIterator.FloatingObjectAnchorChar)
				return GetStateForFloatingObjectMark(FormatterState.RowWithTextOnly);
			if (currentCharacter == ParagraphIterator.NonprintingObjectsChar)
				return GetStateForOjectMark(FormatterState.RowWithTextOnly);
			// Only the characters handled above are expected here; any other one fails the assert
			// and raises an internal exception.
			Debug.Assert(false);
			Exceptions.ThrowInternalException();
			return FormatterState.Final;
		}
		protected override FormatResult FinishParagraph() {
			// Ending a paragraph, section, line, page or column from this state requires the row
			// to already have a height, since split text has been placed in it.
			Debug.Assert(CurrentRow.Height > 0);
			return base.FinishParagraph();
		}
		protected override FormatResult FinishSection() {
			Debug.Assert(CurrentRow.Height > 0);
			return base.FinishSection();
		}
		protected internal override FormatResult FinishLine(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Height > 0);
			// The line-break box is added and floating objects are approved before EndRow, so the
			// row is closed with the break and the approved objects in it.
			Formatter.RowsController.AddBox(ParagraphFormatterBase<ParagraphBoxIterator, LineFormatterStateBase, FormatterState>.lineBreakBox, boxInfo);
			Formatter.ApproveFloatingObjects();
			return EndRow(FormatterState.RowEmpty);
		}
		protected internal override FormatResult FinishPage(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Height > 0);
			// Same order as FinishLine, but with a page-break box, and the page is ended instead
			// of the row.
			Formatter.RowsController.AddPageBreakBox(boxInfo);
			Formatter.ApproveFloatingObjects();
			return EndPage(FormatterState.RowEmpty);
		}
		protected internal override FormatResult FinishColumn(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Height > 0);
			Formatter.RowsController.AddColumnBreakBox(boxInfo);
			Formatter.ApproveFloatingObjects();
			return EndColumn(FormatterState.RowEmpty);
		}
	}
	#endregion
	#region StateRowEmptyTextSplit
	/// <summary>
	/// Split state for a row that starts empty with the rest of a split word. Every character
	/// triggers a switch: terminators and the non-printing object character follow the base
	/// mapping, and any other character continues as text in RowWithTextOnlyAfterTextSplit.
	/// </summary>
	public class StateRowEmptyTextSplit : StateRowTextSplit {
		public StateRowEmptyTextSplit(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowEmptyTextSplit; } }
		protected override bool ShouldChangeStateManually(ParagraphIteratorResult iteratorResult, char currentCharacter) {
			return true;
		}
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (IsTerminatorChar(currentCharacter) || currentCharacter == ParagraphIterator.NonprintingObjectsChar)
				return base.CalcNextState(currentCharacter);
			return FormatterState.RowWithTextOnlyAfterTextSplit;
		}
	}
	#endregion
	#region StateRowWithTextOnlyAfterTextSplit
	/// <summary>
	/// Text-only state entered after a split; it differs from StateRowWithTextOnly only in the Type
	/// it reports.
	/// </summary>
	public class StateRowWithTextOnlyAfterTextSplit : StateRowWithTextOnly {
		public StateRowWithTextOnlyAfterTextSplit(LineFormatter formater)
			: base(formater) {
		}
		public override FormatterState Type { get { return FormatterState.RowWithTextOnlyAfterTextSplit; } }
	}
	#endregion
	#region StateRowTextSplitAfterFirstLeadingTab
	/// <summary>
	/// Split state after the first leading tab. A failed split rolls back to the word start instead
	/// of ending the row at once.
	/// </summary>
	public class StateRowTextSplitAfterFirstLeadingTab : StateRowTextSplit {
		public StateRowTextSplitAfterFirstLeadingTab(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowTextSplitAfterFirstLeadingTab; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowTextSplitAfterFirstLeadingTabAfterFloatingObject; } }
		FormatResult CompleteRowProcessing() {
			CanFitCurrentRowToColumnResult canFit = RowsController.CanFitCurrentRowToColumn();
			if (canFit != CanFitCurrentRowToColumnResult.RowFitted)
				return Formatter.RollbackToStartOfRow(canFit);
			return EndRow(FormatterState.RowEmpty);
		}
		/// <summary>
		/// The row takes the last box's height before the column check, so a row that is still
		/// empty is tested with a real height.
		/// </summary>
		protected override FormatResult HandleUnsuccessfulSplitting() {
			Formatter.RollbackToStartOfWord();
			SetCurrentRowHeightToLastBoxHeight();
			return CompleteRowProcessing();
		}
	}
	#endregion
	#region StateRowTextSplitAfterFloatingObject
	/// <summary>
	/// Only Type differs from the base. The inherited StateAfterFloatingObject already names this
	/// state, so formatting returns here after a floating object.
	/// </summary>
	public class StateRowTextSplitAfterFloatingObject : StateRowTextSplit {
		public StateRowTextSplitAfterFloatingObject(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowTextSplitAfterFloatingObject; } }
	}
	#endregion
	#region StateRowWithDashAfterTextOnly
	/// <summary>
	/// Dash state following a text-only row. Because IsTerminatorChar is always true, every
	/// character is passed to CalcNextState: dashes go to RowDash, base terminators follow the base
	/// mapping, and other characters go to RowText.
	/// </summary>
	public class StateRowWithDashAfterTextOnly : StateRowWithTextOnlyBase {
		public StateRowWithDashAfterTextOnly(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowWithDashAfterTextOnly; } }
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (FormatterHelper.IsCharDash(currentCharacter))
				return FormatterState.RowDash;
			if (base.IsTerminatorChar(currentCharacter))
				return base.CalcNextState(currentCharacter);
			return FormatterState.RowText;
		}
		/// <summary>
		/// If the word may not be split across two rows, the row is rolled back and moved down past
		/// floating objects. Otherwise the word is rolled back and handed to RowDashSplit.
		/// </summary>
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			if (!CanSplitWordByTwoRows())
				return RollbackAndMoveRowDownToWrapFloatingObjects();
			Formatter.RollbackToStartOfWord();
			ChangeState(FormatterState.RowDashSplit);
			return FormatResult.Success;
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			AddTextBox(boxInfo);
		}
		/// <summary>
		/// The rollback result is not returned. The row is shifted down by one unit, and the
		/// horizontal position controller is told the row height changed, so the next pass starts
		/// from the new vertical position.
		/// </summary>
		protected override FormatResult RollbackAndMoveRowDownToWrapFloatingObjects() {
			Formatter.RollbackToStartOfRow(CanFitCurrentRowToColumnResult.TextAreasRecreated);
			RowsController.CurrentRow.MoveVertically(1);
			RowsController.HorizontalPositionController.OnCurrentRowHeightChanged(false);
			return FormatResult.Success;
		}
	}
	#endregion
	#region StateRowWithDashOnly
	/// <summary>
	/// State for a row holding only dashes. Every non-dash character ends the dash run; inside a
	/// table, page and column breaks are also terminators.
	/// </summary>
	public class StateRowWithDashOnly : StateRowWithTextOnlyBase {
		public StateRowWithDashOnly(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowWithDashOnly; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowWithDashOnlyAfterFloatingObject; } }
		protected override bool IsTerminatorChar(char ch) {
			return !FormatterHelper.IsCharDash(ch) || ((ch == ParagraphIterator.PageBreakChar || ch == ParagraphIterator.SectionColumnBreakChar) && RowsController.TablesController.IsInsideTable);
		}
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (base.IsTerminatorChar(currentCharacter))
				return base.CalcNextState(currentCharacter);
			return FormatterState.RowText;
		}
		/// <summary>
		/// Unlike StateRowWithDashAfterTextOnly, overflow here always rolls back to the word start
		/// and moves to RowDashSplit, with no CanSplitWordByTwoRows check.
		/// </summary>
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			Formatter.RollbackToStartOfWord();
			ChangeState(FormatterState.RowDashSplit);
			return FormatResult.Success;
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			AddTextBox(boxInfo);
		}
	}
	#endregion
	#region StateRowWithHorizontalLineOnly
	/// <summary>
	/// Places a horizontal line as an inline object that spans the paragraph and takes its own row.
	/// </summary>
	public class StateRowWithHorizontalLineOnly : StateRowWithInlineObjectOnly {
		public StateRowWithHorizontalLineOnly(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowWithHorizontalLineOnly; } }
		public override FormatResult ContinueFormat() {
			// Before the base formatting runs, the row is flagged and widened to the paragraph
			// width. For example, ParagraphLeft 100 and ParagraphRight 700 give a width of 600.
			CurrentRow.ProcessingFlags |= RowProcessingFlags.ContainsHorizontalLine;
			Rectangle bounds = CurrentRow.Bounds;
			bounds.Width = RowsController.ParagraphRight - RowsController.ParagraphLeft;
			CurrentRow.Bounds = bounds;
			FormatResult result = base.ContinueFormat();
			if (result != FormatResult.Success)
				return result;
			// Once the line is placed, the row ends unless a line break follows, which then ends
			// the row itself.
			if (CurrentRow.Boxes.Count > 0 && Iterator.CurrentChar != ParagraphIterator.LineBreakChar) {
				Formatter.ApproveFloatingObjects();
				return EndRow(FormatterState.RowEmpty);
			}
			return result;
		}
		/// <summary>
		/// Always true, so HorizontalOverfull never takes the move-down path for a horizontal line.
		/// </summary>
		protected override bool CanSplitWordByTwoRows() {
			return true;
		}
	}
	#endregion
	#region StateRowWithInlineObjectOnly
	/// <summary>
	/// State for a row holding only inline objects. IsTerminatorChar is always true, so each
	/// character is mapped in CalcNextState: base terminators and the non-printing object character
	/// follow the base mapping, and anything else goes to RowText.
	/// </summary>
	public class StateRowWithInlineObjectOnly : StateRowWithTextOnlyBase {
		public StateRowWithInlineObjectOnly(LineFormatter formatter)
			: base(formatter) {
		}
		protected override bool CanUseBox { get { return true; } }
		public override FormatterState Type { get { return FormatterState.RowWithInlineObjectOnly; } }
		public override FormatterState StateAfterFloatingObject {
			get {
				// After a floating object, compatibility modes above Mode11 continue in RowText;
				// older modes continue as a text-only row.
				if (Formatter.DocumentModel.CompatibilitySettings.CompatibilityMode > CompatibilityMode.Mode11)
					return FormatterState.RowText;
				return FormatterState.RowWithTextOnlyAfterFloatingObject;
			}
		}
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (base.IsTerminatorChar(currentCharacter) || currentCharacter == ParagraphIterator.NonprintingObjectsChar)
				return base.CalcNextState(currentCharacter);
			return FormatterState.RowText;
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			if (!CanSplitWordByTwoRows())
				return RollbackAndMoveRowDownToWrapFloatingObjects();
			// An overflowing object is still added to the row rather than split. Below Mode15 the
			// row then ends; from Mode15 on, the next state is chosen from the current character
			// and the row continues.
			AddTextBox(boxInfo);
			Formatter.ApproveFloatingObjects();
			if (Iterator.IsEnd)
				return FormatResult.Success;
			if (Formatter.DocumentModel.CompatibilitySettings.CompatibilityMode < CompatibilityMode.Mode15) 
				return EndRow(FormatterState.RowEmpty);
			FormatterState state = CalcNextState(Iterator.CurrentChar);
			ChangeState(state);
			return FormatResult.Success;
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			AddTextBox(boxInfo);
		}
	}
	#endregion
	#region StateRowWithSpacesOnly
	/// <summary>
	/// State for a row that so far holds only spaces. A tab here becomes a leading tab, and break
	/// marks set the row height before the row's fit in the column is checked.
	/// </summary>
	public class StateRowWithSpacesOnly : StateRowSpaces {
		public StateRowWithSpacesOnly(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowWithSpacesOnly; } }
		protected internal override void ApplyParagraphMarkSize(BoxInfo boxInfo) {
			// The row must still have its default height unless a numbering list box is present;
			// the mark box then sets the height by its type.
			Debug.Assert(CurrentRow.NumberingListBox != null || CurrentRow.Height == RowsController.DefaultRowHeight);
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ParagraphMark, false);
		}
		protected internal override void ApplyLineBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.NumberingListBox != null || CurrentRow.Height == RowsController.DefaultRowHeight);
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.LineBreak, false);
		}
		protected internal override void ApplyPageBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.NumberingListBox != null || CurrentRow.Height == RowsController.DefaultRowHeight);
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.PageBreak, false);
		}
		protected internal override void ApplyColumnBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.NumberingListBox != null || CurrentRow.Height == RowsController.DefaultRowHeight);
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ColumnBreak, false);
		}
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (currentCharacter == ParagraphIterator.TabChar)
				return FormatterState.RowLeadingTab;
			if (currentCharacter == ParagraphIterator.LineBreakChar)
				return FormatterState.RowLineBreak;
			if (currentCharacter == ParagraphIterator.PageBreakChar) {
				// Inside a table, page and column breaks keep the row in the spaces-only state.
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowWithSpacesOnly;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowPageBreak;
			}
			if (currentCharacter == ParagraphIterator.SectionColumnBreakChar) {
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowWithSpacesOnly;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowColumnBreak;
			}
			if (FormatterHelper.IsCharDash(currentCharacter))
				return FormatterState.RowDash;
			if (currentCharacter == ParagraphIterator.FloatingObjectAnchorChar)
				return GetStateForFloatingObjectMark(FormatterState.RowText);
			if (currentCharacter == ParagraphIterator.NonprintingObjectsChar)
				return GetStateForOjectMark(FormatterState.RowText);
			return FormatterState.RowText;
		}
		protected override FormatResult FinishParagraph() {
			BoxInfo boxInfo = CreateParagraphMarkBoxInfo();
			return FinishParagraphCore(boxInfo, new FinalizeHandler(FinalizeParagraph));
		}
		protected override FormatResult FinishSection() {
			BoxInfo boxInfo = CreateSectionMarkBoxInfo();
			return FinishParagraphCore(boxInfo, new FinalizeHandler(FinalizeSection));
		}
		/// <summary>
		/// Applies the paragraph mark size before the fit check, so the check includes the mark's
		/// height. Paragraph and section endings share this through the FinalizeHandler delegate; a
		/// section ending also sizes its section mark as a paragraph mark.
		/// </summary>
		FormatResult FinishParagraphCore(BoxInfo boxInfo, FinalizeHandler finalizeHandler) {
			ApplyParagraphMarkSize(boxInfo);
			CanFitCurrentRowToColumnResult canFit = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (canFit == CanFitCurrentRowToColumnResult.RowFitted)
				return finalizeHandler(boxInfo);
			return Formatter.RollbackToStartOfRow(canFit);
		}
		protected internal override FormatResult FinishLine(BoxInfo boxInfo) {
			// The break box is checked against the column before it is finalized; a row that does
			// not fit is rolled back with the fit result.
			CanFitCurrentRowToColumnResult canFit = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (canFit == CanFitCurrentRowToColumnResult.RowFitted)
				return FinalizeLine(boxInfo);
			return Formatter.RollbackToStartOfRow(canFit);
		}
		protected internal override FormatResult FinishPage(BoxInfo boxInfo) {
			CanFitCurrentRowToColumnResult canFit = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (canFit == CanFitCurrentRowToColumnResult.RowFitted)
				return FinalizePage(boxInfo);
			return Formatter.RollbackToStartOfRow(canFit);
		}
		protected internal override FormatResult FinishColumn(BoxInfo boxInfo) {
			CanFitCurrentRowToColumnResult canFit = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (canFit == CanFitCurrentRowToColumnResult.RowFitted)
				return FinalizeColumn(boxInfo);
			return Formatter.RollbackToStartOfRow(canFit);
		}
	}
	#endregion
	#region StateRowWithTextOnly
	/// <summary>
	/// State for a row holding only text. A soft hyphen stays on the same row as its word.
	/// </summary>
	public class StateRowWithTextOnly : StateRowWithTextOnlyBase {
		public StateRowWithTextOnly(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowWithTextOnly; } }
		public override bool KeepSoftHyphenAtSameRow { get { return true; } }
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			AddTextBox(boxInfo);
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			// A word that may not be split across two rows makes the row roll back and move down
			// past floating objects; otherwise the base overflow handling runs.
			if (!CanSplitWordByTwoRows())
				return RollbackAndMoveRowDownToWrapFloatingObjects();
			return base.HorizontalOverfull(boxInfo);
		}
	}
	#endregion
	#region StateRowWithTextOnlyAfterFirstLeadingTab
	/// <summary>
	/// Text-only state after the first leading tab. It sends hyphenation and non-hyphenated
	/// splitting to the AfterFirstLeadingTab variants above, which check the column fit when a
	/// split fails.
	/// </summary>
	public class StateRowWithTextOnlyAfterFirstLeadingTab : StateRowWithTextOnlyBase {
		public StateRowWithTextOnlyAfterFirstLeadingTab(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowWithTextOnlyAfterFirstLeadingTab; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowWithTextOnlyAfterFirstLeadingTabAfterFloatingObject; } }
		protected override FormatterState HyphenationState {
			get {
				return FormatterState.RowTextHyphenationFirstSyllableAfterFirstLeadingTab;
			}
		}
		protected override FormatterState NoHyphenationNextState {
			get {
				return FormatterState.RowTextSplitAfterFirstLeadingTab;
			}
		}
	}
	#endregion
}
