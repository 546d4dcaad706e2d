/*
 * Track-changes commands: stepping to the next or previous revision, accepting or rejecting the
 * revision at the selection, switching tracking on and off, and composite bar items built from
 * these. Navigation builds a revision iterator at the start of each run, moves the selection to
 * the revision it yields, and stores the iterator's state in DocumentModel.RevisionIteratorState.
 * Both directions read that one property, so the next press of either button resumes from there
 * rather than from the selection. Accept and reject walk the selected runs backward inside one
 * BeginUpdate/EndUpdate block. Every UI-state override here ANDs Enabled and Visible with
 * RichEditControlCompatibility.UseTrackChanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office.Localization;
using CYMENEX.Office.Services.Implementation;

namespace CYMENEX.IxriVik.Commands {
	#region PrevNextChangeCommand
	/// <summary>
	/// Base for revision navigation; subclasses only decide how the iterator is created.
	/// ChangeSelection and AfterUpdate use RevisionIterator, which only BeforeUpdate assigns, so
	/// BeforeUpdate has to run before either of them.
	/// </summary>
	public abstract class PrevNextChangeCommand : RichEditSelectionCommand {
		protected abstract RevisionIteratorBase CreateRevisionIterator();
		protected PrevNextChangeCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override bool TryToKeepCaretX { get { return false; } }
		protected internal override bool TreatStartPositionAsCurrent { get { return true; } }
		protected internal override bool ExtendSelection { get { return true; } }
		protected internal override DocumentLayoutDetailsLevel UpdateCaretPositionBeforeChangeSelectionDetailsLevel { get { return DocumentLayoutDetailsLevel.Page; } }
		protected DocumentRevisionIteratorState IteratorState { get { return DocumentModel.RevisionIteratorState; } }
		RevisionIteratorBase RevisionIterator { get; set; }
		protected internal override void BeforeUpdate() {
			base.BeforeUpdate();
			// A new iterator is created on every run; the subclass builds it from the saved state
			// or from the selection.
			this.RevisionIterator = CreateRevisionIterator();
		}
		protected internal override void AfterUpdate() {
			base.AfterUpdate();
			// Saves the iterator state on the document model, where both NextChangeCommand and
			// PrevChangeCommand read it.
			DocumentModel.RevisionIteratorState = RevisionIterator.State;
			ApplyLayoutPreferredPageIndex(0);
		}
		protected internal override void ExecuteCore() {
			// When the review display hides markup (NoMarkup or Original), it is switched to
			// AllMarkup before navigating; any other mode is left as it is.
			DisplayForReviewMode reviewModse = DocumentModel.AnnotationOptions.TrackChanges.DisplayForReviewMode;
			if (reviewModse == DisplayForReviewMode.NoMarkup || reviewModse == DisplayForReviewMode.Original)
				DocumentModel.AnnotationOptions.TrackChanges.DisplayForReviewMode = DisplayForReviewMode.AllMarkup;
			base.ExecuteCore();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges);
			// ANDing both flags means that turning compatibility off hides and disables the button
			// even if the capability allows it.
			state.Enabled &= RichEditControlCompatibility.UseTrackChanges;
			state.Visible &= RichEditControlCompatibility.UseTrackChanges;
		}
		/// <summary>
		/// Wraps around once. If the iterator is at its end, it is reset and asked again. For
		/// example, with revisions A and B and the iterator past B, Reset then MoveNext gives A.
		/// Only a second failure means there are no revisions at all, and then the warning is
		/// shown.
		/// </summary>
		protected internal override void ChangeSelection(Selection selection) {
			if (RevisionIterator.MoveNext())
				SelectRevision(RevisionIterator.Current);
			else {
				this.RevisionIterator.Reset();
				if (RevisionIterator.MoveNext()) {
					SelectRevision(RevisionIterator.Current);
				}
				else {
					// With a thread sync service the warning is queued for the UI thread; without
					// one it is shown directly on the current thread.
					IThreadSyncService syncService = DocumentModel.GetService<IThreadSyncService>();
					if (syncService != null) 
						syncService.EnqueueInvokeInUIThread(() => Control.ShowWarningMessage(Localizer.GetLocalizedString(IxriVikStringId.Msg_NoTrackedChanges)));
					else 
						Control.ShowWarningMessage(Localizer.GetLocalizedString(IxriVikStringId.Msg_NoTrackedChanges));
				}
			}
			// Passes the document selection that SelectRevision has just updated, not the incoming
			// parameter.
			base.ChangeSelection(DocumentModel.Selection);
		}
		/// <summary>
		/// Every position is accepted, and ChangePosition returns it unchanged; the selection is
		/// set by SelectRevision instead.
		/// </summary>
		protected internal override bool CanChangePosition(DocumentModelPosition pos) {
			return true;
		}
		protected internal override DocumentLogPosition ChangePosition(DocumentModelPosition pos) {
			return pos.LogPosition;
		}
		/// <summary>
		/// Gathers the piece tables to search: the main piece table first, then, for each page in
		/// the active view's layout, its header, its footer and the text boxes of its foreground,
		/// normal and background floating objects. Only pages currently in the layout are visited,
		/// so the result depends on how far layout has progressed.
		/// </summary>
		protected List<PieceTable> GetPieceTables() {
			UniquePieceTablesCollector collector = new UniquePieceTablesCollector();
			collector.Add(DocumentModel.MainPieceTable);
			DocumentLayout documentLayout = this.Control.InnerControl.ActiveView.DocumentLayout;
			for (int i = 0; i < documentLayout.Pages.Count; i++) {
				Page page = documentLayout.Pages[i];
				if (page.Header != null)
					collector.Add(page.Header.PieceTable);
				if (page.Footer != null)
					collector.Add(page.Footer.PieceTable);
				PopulatePieceTables(collector, page.ForegroundFloatingObjects);
				PopulatePieceTables(collector, page.FloatingObjects);
				PopulatePieceTables(collector, page.BackgroundFloatingObjects);
			}
			return collector.GetPieceTables().ToList();
		}
		/// <summary>
		/// Makes the revision's piece table active before setting the selection, because the
		/// revision's positions belong to that piece table. A header or footer also needs its
		/// section; this is null when the content type is not a SectionHeaderFooterBase.
		/// </summary>
		void SelectRevision(IRevisionInfo info) {
			RunInfo runInfo = info.Range;
			PieceTable currPieceTable = runInfo.Start.PieceTable;
			if (currPieceTable != ActivePieceTable) {
				if (currPieceTable.IsHeaderFooter) {
					SectionHeaderFooterBase content = currPieceTable.ContentType as SectionHeaderFooterBase;
					ChangeActivePieceTable(currPieceTable, content != null ? content.GetSection() : null);
				}
				else
					ChangeActivePieceTable(currPieceTable, null);
			}
			DocumentModel.Selection.Start = runInfo.NormalizedStart.LogPosition;
			DocumentModel.Selection.End = runInfo.NormalizedEnd.LogPosition;
		}
		void ChangeActivePieceTable(PieceTable newPieceTable, Section section) {
			DocumentModel.SetActivePieceTable(newPieceTable, section);
		}
		void PopulatePieceTables(System.Collections.Generic.ICollection<PieceTable> result, System.Collections.Generic.List<DrawingObjectBox> boxes) {
			for (int i = 0; i < boxes.Count; i++) {
				// Drawing objects that have no text box are skipped.
				ShapeTextBox textBox = new DrawingObjectPropertiesAccessor(boxes[i].GetDrawingObjectRun().DrawingObject).TextBox;
				if (textBox != null)
					result.Add(textBox.Content.PieceTable);
			}
		}
	}
	#endregion
	#region NextChangeCommand
	public class NextChangeCommand : PrevNextChangeCommand {
		public NextChangeCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_NextRevision")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_NextRevision; } }
		[Description("IxriVikStringId_MenuCmd_NextRevisionDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_NextRevisionDescription; } }
		[Description("RichEditCommandId_NextChange")]
		public override RichEditCommandId Id { get { return RichEditCommandId.NextChange; } }
		[Description("KeyTip_NextTrackedChange")]
		public override string KeyTip { get { return "F"; } }
		[Description("TrackingChanges_Next")]
		public override string ImageName { get { return "TrackingChanges_Next"; } }
		/// <summary>
		/// Without saved state, iteration starts at the normalized selection start and covers all
		/// collected piece tables. With saved state it resumes from there, and GetPieceTables is
		/// not called at all.
		/// </summary>
		protected override RevisionIteratorBase CreateRevisionIterator() {
			if (DocumentModel.RevisionIteratorState == null)
				return new NextRevisionIterator(GetPieceTables(), DocumentModel.Selection.Interval.NormalizedStart);
			else
				return new NextRevisionIterator(DocumentModel.RevisionIteratorState);
		}
	}
	#endregion
	#region PrevChangeCommand
	public class PrevChangeCommand : PrevNextChangeCommand {
		public PrevChangeCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_PrevRevision")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_PrevRevision; } }
		[Description("IxriVikStringId_MenuCmd_PrevRevisionDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_PrevRevisionDescription; } }
		[Description("RichEditCommandId_PreviousChange")]
		public override RichEditCommandId Id { get { return RichEditCommandId.PreviousChange; } }
		[Description("KeyTip_PrevTrackedChange")]
		public override string KeyTip { get { return "H"; } }
		[Description("TrackingChanges_Previous")]
		public override string ImageName { get { return "TrackingChanges_Previous"; } }
		/// <summary>
		/// The backward counterpart of NextChangeCommand.CreateRevisionIterator, with the same
		/// choice between fresh start and saved state.
		/// </summary>
		protected override RevisionIteratorBase CreateRevisionIterator() {
			if (DocumentModel.RevisionIteratorState == null)
				return new PrevRevisionIterator(GetPieceTables(), DocumentModel.Selection.Interval.NormalizedStart);
			else
				return new PrevRevisionIterator(DocumentModel.RevisionIteratorState);
		}
	}
	#endregion
	#region AcceptRejectCurrentChangeCommandBase
	/// <summary>
	/// Applies ProcessRevision to each revision touched by the selection, or to the one at the
	/// caret when nothing is selected.
	/// </summary>
	public abstract class AcceptRejectCurrentChangeCommandBase : RichEditMenuItemSimpleCommand {
		protected abstract void ProcessRevision(IRevisionInfo info);
		protected AcceptRejectCurrentChangeCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Available only when the content is editable, the selection can be edited and a
			// revision lies at the selection start.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && CanEditSelection() && HasRevision());
			state.Enabled &= RichEditControlCompatibility.UseTrackChanges;
			state.Visible &= RichEditControlCompatibility.UseTrackChanges;
		}
		/// <summary>
		/// EndUpdate is in finally, so the update block is closed even if processing a revision
		/// throws. Walking from the last selected run toward the first means each processed
		/// revision lies after every run still to be visited.
		/// </summary>
		protected internal override void ExecuteCore() {
			DocumentModelPosition start = DocumentModel.Selection.Interval.NormalizedStart;
			int length = DocumentModel.Selection.Length;
			DocumentModel.BeginUpdate();
			try {
				if (length > 0) {
					ActivePieceTable.ObtainAffectedRunInfo(start.LogPosition, length); 
					DocumentModelPosition endPosition = DocumentModel.Selection.Interval.NormalizedEnd;
					// The run holding the end position counts as outside the selection, so the
					// walk starts one run earlier. For example, a selection ending at the start of
					// run 6 begins at run 5. When the end lies beyond DocumentEndLogPosition, the
					// end run itself is included.
					RunIndex index =  endPosition.LogPosition > ActivePieceTable.DocumentEndLogPosition ? endPosition.RunIndex : endPosition.RunIndex - 1;
					while (index >= start.RunIndex) {
						// After a revision is handled, the walk jumps to the run just before the
						// revision's first run, so a multi-run revision is processed only once.
						// For example, a revision over runs 2 to 4 found at index 4 leads next to
						// index 1.
						IRevisionInfo info = RevisionInfoAccesor.GetRevisionInfo(DocumentModelPosition.FromRunStart(ActivePieceTable, index), false);
						if (info != null) {
							ProcessRevision(info);
							index = info.Range.Start.RunIndex - 1;
						}
						else
							index--;
					}
				}
				else {
					// With an empty selection at most one revision is processed: the one found at
					// the caret.
					IRevisionInfo info = RevisionInfoAccesor.GetRevisionInfo(start, true);
					if (info != null)
						ProcessRevision(info);
				}
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// Uses the same lookup as the empty-selection case, so the enabled state depends only on
		/// the selection start.
		/// </summary>
		bool HasRevision() {
			return RevisionInfoAccesor.GetRevisionInfo(DocumentModel.Selection.Interval.NormalizedStart, true) != null;
		}
	}
	#endregion
	#region AcceptCurrentChangeCommand
	public class AcceptCurrentChangeCommand : AcceptRejectCurrentChangeCommandBase {
		public AcceptCurrentChangeCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_AcceptCurrentRevision")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_AcceptCurrentRevision; } }
		[Description("IxriVikStringId_MenuCmd_AcceptCurrentRevisionDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_AcceptCurrentRevisionDescription; } }
		[Description("RichEditCommandId_AcceptCurrentChange")]
		public override RichEditCommandId Id { get { return RichEditCommandId.AcceptCurrentChange; } }
		[Description("TrackingChanges_Accept")]
		public override string ImageName { get { return "TrackingChanges_Accept"; } }
		[Description("KeyTip_AcceptTrackedChanges")]
		public override string KeyTip { get { return "C"; } }
		protected override void ProcessRevision(IRevisionInfo info) {
			info.AcceptChanges();
		}
	}
	#endregion
	#region RejectCurrentChangeCommand
	public class RejectCurrentChangeCommand : AcceptRejectCurrentChangeCommandBase {
		public RejectCurrentChangeCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_RejectCurrentRevision")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_RejectCurrentRevision; } }
		[Description("IxriVikStringId_MenuCmd_RejectCurrentRevisionDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_RejectCurrentRevisionDescription; } }
		[Description("RichEditCommandId_RejectCurrentChange")]
		public override RichEditCommandId Id { get { return RichEditCommandId.RejectCurrentChange; } }
		[Description("TrackingChanges_Reject")]
		public override string ImageName { get { return "TrackingChanges_Reject"; } }
		[Description("KeyTip_RejectTrackedChanges")]
		public override string KeyTip { get { return "J"; } }
		protected override void ProcessRevision(IRevisionInfo info) {
			info.RejectChanges();
		}
	}
	#endregion
	#region ToggleTrackChangesCommand
	/// <summary>
	/// Flips document-level tracking. When tracking is turned on while markup is hidden, the
	/// display switches to AllMarkup; turning tracking off leaves the display mode unchanged.
	/// </summary>
	public class ToggleTrackChangesCommand : RichEditMenuItemSimpleCommand {
		public ToggleTrackChangesCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_TrackChanges")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_TrackChanges; } }
		[Description("IxriVikStringId_MenuCmd_TrackChangesDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_TrackChangesDescription; } }
		[Description("RichEditCommandId_ToggleTrackChangesItem")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTrackChangesItem; } }
		[Description("TrackingChanges_TrackChanges")]
		public override string ImageName { get { return "TrackingChanges_TrackChanges"; } }
		[Description("KeyTip_TurnOffTrackChanges")]
		public override string KeyTip { get { return "G"; } }
		protected internal override void ExecuteCore() {
			DocumentModel.DocumentTrackChangesOptions.Enabled = !DocumentModel.DocumentTrackChangesOptions.Enabled;
			DisplayForReviewMode reviewMode = DocumentModel.AnnotationOptions.TrackChanges.DisplayForReviewMode;
			if (DocumentModel.DocumentTrackChangesOptions.Enabled && (reviewMode == DisplayForReviewMode.NoMarkup || reviewMode == DisplayForReviewMode.Original))
				DocumentModel.AnnotationOptions.TrackChanges.DisplayForReviewMode = DisplayForReviewMode.AllMarkup;
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Unavailable while protection is enforced, so this command cannot change tracking in
			// a protected document. Checked always mirrors the current tracking option.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && !DocumentModel.ProtectionProperties.EnforceProtection);
			state.Checked = DocumentModel.DocumentTrackChangesOptions.Enabled;
			state.Enabled &= RichEditControlCompatibility.UseTrackChanges;
			state.Visible &= RichEditControlCompatibility.UseTrackChanges;
		}
	}
	#endregion
	#region DisableEnableTrackChangesBarItemCommand
	/// <summary>
	/// Executing it does nothing, and its caption and description use the InternalError string ids.
	/// It is available only for editable content with enforced protection of type TrackedChanges,
	/// where it still reports the tracking state through Checked.
	/// </summary>
	public class DisableEnableTrackChangesBarItemCommand : RichEditCommand {
		public DisableEnableTrackChangesBarItemCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_Msg_InternalError")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		[Description("IxriVikStringId_Msg_InternalError")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		public override void ForceExecute(ICommandUIState state) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && DocumentModel.ProtectionProperties.EnforceProtection && DocumentModel.ProtectionProperties.ProtectionType == DocumentProtectionType.TrackedChanges);
			state.Checked = DocumentModel.DocumentTrackChangesOptions.Enabled;
			state.Enabled &= RichEditControlCompatibility.UseTrackChanges;
			state.Visible &= RichEditControlCompatibility.UseTrackChanges;
		}
	}
	#endregion
	#region ToggleTrackChangesBarItemCommand
	/// <summary>
	/// Combines DisableEnableTrackChangesBarItemCommand and ToggleTrackChangesCommand. Their
	/// availability conditions exclude each other on EnforceProtection, so at most one of them is
	/// available for a given document state.
	/// </summary>
	public class ToggleTrackChangesBarItemCommand : MultiCommand {
		public ToggleTrackChangesBarItemCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_TrackChanges")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_TrackChanges; } }
		[Description("IxriVikStringId_MenuCmd_TrackChangesDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_TrackChangesDescription; } }
		[Description("RichEditCommandId_ToggleTrackChanges")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTrackChanges; } }
		[Description("TrackingChanges_TrackChanges")]
		public override string ImageName { get { return "TrackingChanges_TrackChanges"; } }
		[Description("KeyTip_TurnOffTrackChanges")]
		public override string KeyTip { get { return "G"; } }
		protected internal override MultiCommandExecutionMode ExecutionMode { get { return MultiCommandExecutionMode.ExecuteAllAvailable; } }
		protected internal override MultiCommandUpdateUIStateMode UpdateUIStateMode { get { return MultiCommandUpdateUIStateMode.EnableIfAnyAvailable; } }
		protected internal override void CreateCommands() {
			Commands.Add(new DisableEnableTrackChangesBarItemCommand(Control));
			Commands.Add(new ToggleTrackChangesCommand(Control));
		}
		public override void UpdateUIState(ICommandUIState state) {
			// The children's state is computed first, and its Enabled value is then passed as the
			// extra condition to the capability restriction.
			base.UpdateUIState(state);
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, state.Enabled);
			state.Enabled &= RichEditControlCompatibility.UseTrackChanges;
			state.Visible &= RichEditControlCompatibility.UseTrackChanges;
		}
	}
	#endregion
	#region AcceptBarItemCommand
	/// <summary>
	/// Same behaviour as AcceptAndMoveToNextChangeCommand; only the caption and the command id
	/// differ.
	/// </summary>
	public class AcceptBarItemCommand : AcceptAndMoveToNextChangeCommand {
		public AcceptBarItemCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_Accept")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_Accept; } }
		[Description("RichEditCommandId_AcceptChange")]
		public override RichEditCommandId Id { get { return RichEditCommandId.AcceptChange; } }
	}
	#endregion
	#region RejectBarItemCommand
	/// <summary>
	/// Only the caption and the command id differ from its base.
	/// </summary>
	public class RejectBarItemCommand : RejectAndMoveToNextChangeCommand {
		public RejectBarItemCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_Reject")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_Reject; } }
		[Description("RichEditCommandId_RejectChange")]
		public override RichEditCommandId Id { get { return RichEditCommandId.RejectChange; } }
	}
	#endregion
	#region AcceptAndMoveToNextChangeCommand
	/// <summary>
	/// Accepts the current revision, then moves on to the next one, with ExecuteAllAvailable as the
	/// execution mode.
	/// </summary>
	public class AcceptAndMoveToNextChangeCommand : MultiCommand {
		public AcceptAndMoveToNextChangeCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_MenuCmd_AcceptAndMoveToNextRevision")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_AcceptAndMoveToNextRevision; } }
		[Description("IxriVikStringId_MenuCmd_AcceptAndMoveToNextRevisionDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_AcceptAndMoveToNextRevisionDescription; } }
		protected internal override MultiCommandUpdateUIStateMode UpdateUIStateMode { get { return MultiCommandUpdateUIStateMode.EnableIfAnyAvailable; } }
		protected internal override MultiCommandExecutionMode ExecutionMode { get { return MultiCommandExecutionMode.ExecuteAllAvailable; } }
		[Description("RichEditCommandId_AcceptAndMoveToNextChange")]
		public override RichEditCommandId Id { get { return RichEditCommandId.AcceptAndMoveToNextChange; } }
		[Description("TrackingChanges_Accept")]
		public override string ImageName { get { return "TrackingChanges_Accept"; } }
		[Description("KeyTip_AcceptTrackedChangesAndMoveToNext")]
		public override string KeyTip { get { return "M"; } }
		protected internal override void CreateCommands() {
			// The order matters: the accept has to act on the current selection before
			// NextChangeCommand moves it to another revision.
			Commands.Add(new AcceptCurrentChangeCommand(Control));
			Commands.Add(new NextChangeCommand(Control));
		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			// On top of what the children report, the composite is disabled for non-editable
			// content or enforced protection.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && !DocumentModel.ProtectionProperties.EnforceProtection && state.Enabled);
			state.Enabled &= RichEditControlCompatibility.UseTrackChanges;
			state.Visible &= RichEditControlCompatibility.UseTrackChanges;
		}
	}
	#endregion
}
