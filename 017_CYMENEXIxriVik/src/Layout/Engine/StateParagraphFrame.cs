/*
 * Formats paragraph frame marks. While the iterator reports a paragraph frame,
 * FormatParagraphFrame builds a zero-length ParagraphFrameBox at the current position and appends
 * it. When no frame is found, control returns to the previous state's StateAfterFloatingObject
 * state. CanAddBoxCore decides whether the frame box fits, using the actual frame properties and
 * the rows controller's column check, and AddSuccess registers the frame in the layout. Both kinds
 * of overflow are ignored, and paragraph or section finishing is handed to the previous state.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public sealed class StateParagraphFrame : LineFormatterStateBase {
		/// <summary>
		/// Supplies the follow-on state and performs paragraph or section finishing; the
		/// constructor rejects null.
		/// </summary>
		readonly LineFormatterStateBase previousState;
		public StateParagraphFrame(LineFormatter formatter, LineFormatterStateBase previousState) : base(formatter) {
			Guard.ArgumentNotNull(previousState, "previousState");
			this.previousState = previousState;
		}
		public override FormatterState Type { get { return FormatterState.ParagraphFrame; } }
		protected override bool CanUseBox { get { return true; } }
		protected override bool IsTerminatorChar(char ch) {
			// Only '\b' keeps formatting in this state; every other character is a terminator.
			return ch != '\b';
		}
		public override FormatResult ContinueFormat() {
			if (Iterator.IsParagraphFrame())
				return FormatParagraphFrame();
			SwitchToNextState();
			return FormatResult.Success;
		}
		void SwitchToNextState() {
			// ChangeState comes first, so the RunFinished notification reaches the state now held
			// by Formatter.State.
			ChangeState(previousState.StateAfterFloatingObject);
			Formatter.State.ChangeStateManuallyIfNeeded(ParagraphIteratorResult.RunFinished);
		}
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			return CanAddBoxCore(boxInfo);
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			TextRunBase run = Formatter.PieceTable.Runs[boxInfo.StartPos.RunIndex];
			// Frames are registered only for paragraphs with floating frame properties;
			// FrameParagraphIndex is set before the frame box is added.
			MergedFrameProperties frameProperties = RowsController.GetFloatingParagraphFrameProperties(run.Paragraph);
			if (frameProperties != null) {
				RowsController.FrameParagraphIndex = run.Paragraph.Index;
				RowsController.AddParagraphFrameToLayout(new ParagraphFrameBox(run.Paragraph), boxInfo);
			}
		}
		public FormatResult FormatParagraphFrame() {
			BoxInfo boxInfo = new BoxInfo();
			boxInfo.StartPos = Iterator.GetCurrentPosition();
			// Start and end are the same position, so the frame box covers no characters.
			boxInfo.EndPos = boxInfo.StartPos;
			boxInfo.Box = new ParagraphFrameBox(Formatter.Iterator.Paragraph);
			// The box is appended whole only when the iterator's current box starts exactly here.
			// Otherwise formatting goes character by character, with the current box cast to
			// LayoutDependentTextBox, which is null if it is another type.
			if (CanUseBox && boxInfo.StartPos.AreEqual(Iterator.CurrentBox.StartPos)) {
				FormatResult result = AppendBox(boxInfo);
				// Any result other than Success, such as a rollback or page move from AppendBox,
				// is passed up unchanged.
				if (result != FormatResult.Success)
					return result;
				// At the iterator's end, another frame keeps this state. Otherwise the paragraph
				// or section is finished once no syllable iterator exists or the existing one is
				// exhausted.
				if (Iterator.IsEnd) {
					if (Iterator.IsParagraphFrame())
						return FormatResult.Success;
					if (Formatter.SyllableIterator == null || Formatter.SyllableIterator.IsEnd)
						return FinishParagraphOrSection();
				}
				return FormatResult.Success;
			}
			return ContinueFormatByCharacter(boxInfo, Iterator.CurrentBox as LayoutDependentTextBox);
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			return FormatResult.Success;
		}
		protected override FormatResult ColumnOverfull(CanFitCurrentRowToColumnResult canFit, BoxInfo boxInfo) {
			return FormatResult.Success;
		}
		protected internal override FormatResult FinishParagraphOrSection() {
			return previousState.FinishParagraphOrSection();
		}
		/// <summary>
		/// Fills in a missing box, asks the rows controller whether the row with the frame fits the
		/// column, then maps that result to an AddBoxResult.
		/// </summary>
		protected override AddBoxResult CanAddBoxCore(BoxInfo boxInfo) {
			if (boxInfo.Box == null)
				boxInfo.Box = new ParagraphFrameBox(Formatter.Iterator.Paragraph);
			CanFitCurrentRowToColumnResult canResult = RowsController.CanFitCurrentRowWithFrameToColumn(boxInfo);
			if (Formatter.ActualParagraphFrameProperties != null && boxInfo.Box is ParagraphFrameBox) {
				// When frame properties are set and the box is a frame, only
				// RestartDueFloatingObject counts from the column check. The horizontal fit is
				// tested only when those properties are not a paragraph frame, so e.g. a
				// ColumnOverfull result still yields Success here.
				if (canResult == CanFitCurrentRowToColumnResult.RestartDueFloatingObject)
					return AddBoxResult.RestartDueFloatingObject;
				else if (!Formatter.ActualParagraphFrameProperties.IsParagraphFrame && !RowsController.CanFitBoxToCurrentRow(boxInfo.Size))
					return AddBoxResult.HorizontalIntersect;
				else
					return AddBoxResult.Success;
			} else {
				// Without frame properties, every non-fitted result matters: TextAreasRecreated
				// becomes IntersectWithFloatObject, a restart stays a restart, and the rest map
				// through GetAddBoxResultColumnOverfull. A fitted row can still fail the
				// horizontal width test.
				if (canResult != CanFitCurrentRowToColumnResult.RowFitted) {
					if (canResult == CanFitCurrentRowToColumnResult.TextAreasRecreated)
						return AddBoxResult.IntersectWithFloatObject; 
					if (canResult == CanFitCurrentRowToColumnResult.RestartDueFloatingObject) {
						return AddBoxResult.RestartDueFloatingObject;
					} 
					return GetAddBoxResultColumnOverfull(canResult);
				}
				else if (!RowsController.CanFitBoxToCurrentRow(boxInfo.Size))
					return AddBoxResult.HorizontalIntersect;
				else
					return AddBoxResult.Success;
			}
		}
	}
}
