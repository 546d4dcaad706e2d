/*
 * Places floating (non-inline) drawing objects when the iterator reaches an anchor run. For each
 * visible anchor it records the anchor box on the current row. It then reuses the drawing box from
 * the floating-objects layout or the character-dependent list, or creates a new one, and computes
 * its bounds before the base formatting loop continues. When the iterator leaves anchor runs, or
 * the anchor is hidden, control passes to the state that the previous state names in
 * StateAfterFloatingObject. AddSuccess registers added anchors and paragraph frames with the rows
 * controller, and paragraph or section finishing is handed to the previous state.
 */
using System.Diagnostics;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateFloatingObject : LineFormatterStateBase {
		/// <summary>
		/// State that was active before this one; it supplies the follow-on state and performs
		/// paragraph or section finishing.
		/// </summary>
		readonly LineFormatterStateBase previousState;
		public StateFloatingObject(LineFormatter formatter, LineFormatterStateBase previousState) : base(formatter) {
			// Rejected when null because SwitchToNextState and FinishParagraphOrSection both
			// dereference it.
			Guard.ArgumentNotNull(previousState, "previousState");
			this.previousState = previousState;
		}
		public override FormatterState Type { get { return FormatterState.FloatingObject; } }
		protected override bool CanUseBox { get { return true; } }
		protected override bool IsTerminatorChar(char ch) {
			// The character is ignored: every character counts as a terminator unless the iterator
			// is on a floating-object anchor run.
			return !Iterator.IsFloatingObjectAnchorRun();
		}
		public override FormatResult ContinueFormat() {
			// The run lies beyond the last run position recorded for the current page, so the
			// object belongs to a later page; e.g. page last run index 40 with the iterator at run
			// 41 gives MoveToNextPage.
			if (Iterator.RunIndex > RowsController.ColumnController.PageLastPosition.Position.RunIndex) {
				IDocumentFormattingContext context = RowsController.Context;
				// If the column has no finished rows yet but the current row already holds boxes,
				// that row is closed, naming RowEmpty, before the page move is reported.
				if (context.CurrentColumn.Rows.Count == 0 && context.CurrentRow.Boxes.Count > 0)
					EndRow(FormatterState.RowEmpty);
				return FormatResult.MoveToNextPage;
			}
			if (Iterator.IsFloatingObjectAnchorRun()) {
				DrawingObjectContainerRun run = (DrawingObjectContainerRun)Iterator.CurrentRun;
				// A hidden object gets no anchor and no box: the iterator steps past its run and
				// control returns to the follow-on state.
				if (run.DrawingObjectProperties.Hidden) {
					Iterator.Next();
					SwitchToNextState();
					return FormatResult.Success;
				}
				// Assumes the current box of an anchor run is a FloatingObjectAnchorBox; any other
				// box type throws an InvalidCastException here.
				FloatingObjectAnchorBox anchorBox = (FloatingObjectAnchorBox)Iterator.CurrentBox;
				Debug.Assert(!run.ExcludeFromLayout);
				// The anchor is added to the row before its drawing box is found or placed.
				CurrentRow.Anchors.Add(anchorBox);
				// The box is looked up in a fixed order: the floating-objects layout first, then
				// the character-dependent boxes, and only if neither holds the run is a new box
				// created.
				if (RowsController.FloatingObjectsLayout.ContainsRun(run)) {
					DrawingObjectBox box = RowsController.FloatingObjectsLayout.GetFloatingObject(run);
					UpdateDrawingObjectBoxBounds(run, anchorBox, box);
				}
				else if (RowsController.ContainsCharacterDependentBox(run)) {
					DrawingObjectBox box = RowsController.GetCharacterDependentFloatingObject(run);
					UpdateDrawingObjectBoxBounds(run, anchorBox, box);
				}
				else {
					// A box still linked from an earlier pass is marked unformatted before the
					// anchor is relinked to the newly created box.
					if (anchorBox.FloatingObjectBox != null)
						anchorBox.FloatingObjectBox.Formatted = false;
					// Bounds are computed on the anchor box itself, and then the drawing box is
					// created from it.
					CalculateDrawingObjectBoxBounds(anchorBox, run);
					DrawingObjectBox box = RowsController.CreateFloatingObjectBox(anchorBox, run);
					anchorBox.FloatingObjectBox = box;
				}
				return base.ContinueFormat();
			}
			SwitchToNextState();
			return FormatResult.Success;
		}
		/// <summary>
		/// Links the anchor to an existing box only when the anchor has none yet, and recomputes
		/// that box's bounds unless the box has LockPosition set.
		/// </summary>
		void UpdateDrawingObjectBoxBounds(DrawingObjectContainerRun run, FloatingObjectAnchorBox anchorBox, DrawingObjectBox box) {
			if (anchorBox.FloatingObjectBox == null)
				anchorBox.FloatingObjectBox = box;
			if (!box.LockPosition)
				CalculateDrawingObjectBoxBounds(box, run);
		}
		void CalculateDrawingObjectBoxBounds(IDrawingObjectBox box, DrawingObjectContainerRun run) {
			// Horizontal rules get a dedicated size-and-position controller; every other object
			// uses the one the rows controller creates.
			FloatingObjectSizeController bc = run.ContainerProperties.HorizontalRule ? new HorizontalLineSizeAndPositionController(Formatter.RowsController) : Formatter.RowsController.CreateFloatingObjectSizeAndPositionController();
			bc.UpdateFloatingObjectBox(box, run);
		}
		/// <summary>
		/// ChangeState runs first, so the RunFinished notification goes to whichever state
		/// Formatter.State holds after the switch.
		/// </summary>
		protected virtual void SwitchToNextState() {
			ChangeState(previousState.StateAfterFloatingObject);
			Formatter.State.ChangeStateManuallyIfNeeded(ParagraphIteratorResult.RunFinished);
		}
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			return CanAddBoxCore(boxInfo);
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			// The run is looked up by the run index at which the added box starts.
			TextRunBase run = Formatter.PieceTable.Runs[boxInfo.StartPos.RunIndex];
			DrawingObjectContainerRun objectRun = run as DrawingObjectContainerRun;
			if (objectRun != null) {
				Debug.Assert(!objectRun.ExcludeFromLayout);
				FloatingObjectAnchorBox anchorBox = boxInfo.Box as FloatingObjectAnchorBox;
				if (anchorBox != null) {
					// Objects positioned relative to a character go to the character-dependent
					// list, which ContinueFormat checks on later passes; all others go to the
					// general floating layout together with their box info.
					if (objectRun.ContainerProperties.HorizontalPositionType == DrawingObjectHorizontalPositionType.Character)
						RowsController.AddCharacterDependentFloatingObjectToLayout(anchorBox);
					else
						RowsController.AddFloatingObjectToLayout(anchorBox, boxInfo);
				}
				return;
			}
			// For a run that is not a drawing object, a frame box is added only when its paragraph
			// has floating frame properties; FrameParagraphIndex is set before the frame is added.
			MergedFrameProperties frameProperties = RowsController.GetFloatingParagraphFrameProperties(run.Paragraph);
			if (frameProperties != null) {
				RowsController.FrameParagraphIndex = run.Paragraph.Index;
				RowsController.AddParagraphFrameToLayout(new ParagraphFrameBox(run.Paragraph), boxInfo);
			}
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			// Horizontal overflow does not reject the box: it is still registered, and the state
			// then changes according to the iterator result.
			AddSuccess(boxInfo);
			ChangeStateManuallyIfNeeded(boxInfo.IteratorResult);
			return FormatResult.Success;
		}
		protected override FormatResult ColumnOverfull(CanFitCurrentRowToColumnResult canFit, BoxInfo boxInfo) {
			// Column overflow restarts formatting from the start of the row, passing along the fit
			// result.
			return Formatter.RollbackToStartOfRow(canFit);
		}
		protected internal override FormatResult FinishParagraphOrSection() {
			return previousState.FinishParagraphOrSection();
		}
	}
}
