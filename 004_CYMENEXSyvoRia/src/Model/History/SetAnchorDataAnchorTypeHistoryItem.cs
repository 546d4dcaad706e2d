/*
 * Undoable change of an anchor's anchor type. The old value is read from the anchor in the
 * constructor, so the item must be created before the anchor is modified. Undo and redo then apply
 * the saved old or new value through SetAnchorTypeCore, and Write stores both values as bytes, new
 * value first.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class SetAnchorDataAnchorTypeHistoryItem : SpreadsheetHistoryItem {
		AnchorType NewValue { get; set; }
		AnchorType OldValue { get; set; }
		AnchorData AnchorData { get; set; }
		public SetAnchorDataAnchorTypeHistoryItem(AnchorData anchorData, AnchorType newValue)
			: base(anchorData.Sheet) {
			NewValue = newValue;
			OldValue = anchorData.AnchorType;
			this.AnchorData = anchorData;
		}
		protected override void UndoCore() {
			AnchorData.SetAnchorTypeCore(OldValue);
		}
		protected override void RedoCore() {
			AnchorData.SetAnchorTypeCore(NewValue);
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
