/*
 * Undoable change of an anchor's resizing behaviour, stored as AnchorType values. The constructor
 * takes the anchor's current AnchorType as the old value, so the item must be built before any
 * change. Undo and redo pass the old or new value to SetResizingBehaviorCore, and Write stores new
 * then old as bytes.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class SetAnchorDataResizingBehaviourHistoryItem : SpreadsheetHistoryItem {
		AnchorType NewValue { get; set; }
		AnchorType OldValue { get; set; }
		AnchorData AnchorData { get; set; }
		public SetAnchorDataResizingBehaviourHistoryItem(AnchorData anchorData, AnchorType newValue)
			: base(anchorData.Sheet) {
			NewValue = newValue;
			OldValue = anchorData.AnchorType;
			this.AnchorData = anchorData;
		}
		protected override void UndoCore() {
			AnchorData.SetResizingBehaviorCore(OldValue);
		}
		protected override void RedoCore() {
			AnchorData.SetResizingBehaviorCore(NewValue);
		}
		public override object GetTargetObject() {
			return AnchorData;
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write((byte)NewValue);
			writer.Write((byte)OldValue);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			OldValue = (AnchorType)reader.ReadByte();
		}
	}
}
