/*
 * Undo step for a change of a conditional formatting's info index. It mirrors the differential
 * format index item but uses ConditionalFormattingInfoIndexAccessor: undo sets OldIndex and redo
 * sets NewIndex via SetIndexCore with the recorded change actions. Each direction then increments
 * the document model's content version.
 */
using System;
using CYMENEX.Data.Native;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.DocumentFormats.Sdm;

namespace CYMENEX.SyvoRia.Model.History {
	public class ConditionalFormattingIndexChangeHistoryItem : IndexChangedHistoryItemCore<DocumentModelChangeActions> {
		readonly ConditionalFormatting obj;
		public ConditionalFormattingIndexChangeHistoryItem(ConditionalFormatting obj) : base(obj.DocumentModel) {
			this.obj = obj;
		}
		public ConditionalFormatting Object { get { return obj; } }
		protected override void UndoCore() {
			Object.SetIndexCore(ConditionalFormatting.ConditionalFormattingInfoIndexAccessor, OldIndex, ChangeActions);
			obj.DocumentModel.IncrementContentVersion();
		}
		protected override void RedoCore() {
			Object.SetIndexCore(ConditionalFormatting.ConditionalFormattingInfoIndexAccessor, NewIndex, ChangeActions);
			obj.DocumentModel.IncrementContentVersion();
		}
		/// <summary>
		/// Returns null; the target is held in the stored field and returned by GetTargetObject.
		/// </summary>
		public override IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return null;
		}
		public override object GetTargetObject() {
			return obj;
		}
	}
}
