/*
 * Undo step for a change of a conditional formatting's differential format index. Undo writes
 * OldIndex and redo writes NewIndex through SetIndexCore, using DifferentialFormatIndexAccessor
 * and the recorded change actions, then increments the document model's content version.
 */
using System;
using CYMENEX.Data.Native;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.DocumentFormats.Sdm;

namespace CYMENEX.SyvoRia.Model.History {
	public class ConditionalFormattingFormatIndexChangeHistoryItem : IndexChangedHistoryItemCore<DocumentModelChangeActions> {
		readonly ConditionalFormatting obj;
		public ConditionalFormattingFormatIndexChangeHistoryItem(ConditionalFormatting obj) : base(obj.DocumentModel) {
			this.obj = obj;
		}
		public ConditionalFormatting Object { get { return obj; } }
		protected override void UndoCore() {
			Object.SetIndexCore(ConditionalFormatting.DifferentialFormatIndexAccessor, OldIndex, ChangeActions);
			obj.DocumentModel.IncrementContentVersion();
		}
		protected override void RedoCore() {
			Object.SetIndexCore(ConditionalFormatting.DifferentialFormatIndexAccessor, NewIndex, ChangeActions);
			obj.DocumentModel.IncrementContentVersion();
		}
		/// <summary>
		/// Returns null; undo and redo reach the conditional formatting through the stored field
		/// instead.
		/// </summary>
		public override IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return null;
		}
		public override object GetTargetObject() {
			return obj;
		}
	}
}
