/*
 * Removes the field links of the fields touched by the selection. While computing UI state, the
 * command collects those fields into a set ordered by descending first run index. The command is
 * enabled only if that set is non-empty. Executing it then unlinks each collected field in that
 * order.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik;


using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Commands {
	#region UnlinkFieldsCommand
	public class UnlinkFieldsCommand : SelectionBasedPropertyChangeCommandBase {
		/// <summary>
		/// Because the comparer orders by first run index, a field met on several runs is stored
		/// once. Two fields with equal first run indices also count as a single entry.
		/// </summary>
		readonly SortedSet<Field> fieldsToUnlink = new SortedSet<Field>(new FieldSortByNested());
		public UnlinkFieldsCommand(IRichEditControl control)
			: base(control) {
		}
		#region ICommand properties
		[System.ComponentModel.Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.UnlinkFields; } }
		[System.ComponentModel.Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		[System.ComponentModel.Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		#endregion
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			// No per-range property change is made here; the actual edit happens in
			// ModifyDocumentModelCore.
			return DocumentModelChangeActions.None;
		}
		protected internal override void ModifyDocumentModelCore(ICommandUIState state) {
			foreach (Field field in fieldsToUnlink)
				field.Unlink();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			state.Enabled = IsContentEditable && CanEditSelection();
			if (state.Enabled) {
				// Collecting fields here, during UI-state updates, is what fills the set that
				// ModifyDocumentModelCore later iterates.
				ValidateFields();
				if (fieldsToUnlink.Count == 0)
					state.Enabled = false;
			}
			state.Visible = true;
		}
		protected virtual void ValidateFields() {
			// The length is at least 1, so a collapsed selection still inspects the run at the
			// caret.
			RunInfo selectedRunInfo = ActivePieceTable.FindRunInfo(DocumentModel.Selection.NormalizedStart, Math.Max(1, DocumentModel.Selection.Length));
			Field topLevelField = null;
			for (RunIndex currentRunIndex = selectedRunInfo.Start.RunIndex; currentRunIndex <= selectedRunInfo.End.RunIndex; currentRunIndex++) {
				Field currentField = ActivePieceTable.FindFieldByRunIndex(currentRunIndex);
				if (currentField != null) {
					if (topLevelField == null)
						topLevelField = currentField;
					// The first field found becomes the reference. Later fields are kept only if
					// they start at or after it, so a field starting at run 3 is skipped when the
					// first one found starts at run 5.
					if (currentField.FirstRunIndex >= topLevelField.FirstRunIndex)
						fieldsToUnlink.Add(currentField);
				}
			}
		}
		public class FieldSortByNested : System.Collections.Generic.IComparer<Field> {
			public int Compare(Field x, Field y) {
				// Subtracting x from y sorts in descending order, so the field that starts latest
				// is unlinked first.
				return y.FirstRunIndex - x.FirstRunIndex;
			}
		}
	}
	#endregion
}
