/*
 * Marks selected sides of a drawing anchor as invalid. The flag set given at construction is
 * tested bit by bit. Undo and redo both only set flags to true and never clear them, so either
 * direction leaves the same sides marked.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class InvalidateAnchorDataPropertiesHistoryItem : SpreadsheetHistoryItem {
		readonly AnchorData anchorData;
		readonly AnchorInvalidateType invalidateType;
		public InvalidateAnchorDataPropertiesHistoryItem(AnchorData anchorData, AnchorInvalidateType invalidateType) : base(anchorData.DocumentModel) {
			this.anchorData = anchorData;
			this.invalidateType = invalidateType;
		}
		protected override void UndoCore() {
			Invalidate();
		}
		protected override void RedoCore() {
			Invalidate();
		}
		public override object GetTargetObject() {
			return anchorData;
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write((byte)invalidateType);
		}
		void Invalidate() {
			// Example: FromColumn combined with ToRow sets InvalidFromColumn and InvalidToRow and
			// leaves the other two flags untouched.
			if ((invalidateType & AnchorInvalidateType.FromColumn) != 0)
				anchorData.InvalidFromColumn = true;
			if ((invalidateType & AnchorInvalidateType.FromRow) != 0)
				anchorData.InvalidFromRow = true;
			if ((invalidateType & AnchorInvalidateType.ToColumn) != 0)
				anchorData.InvalidToColumn = true;
			if ((invalidateType & AnchorInvalidateType.ToRow) != 0)
				anchorData.InvalidToRow = true;
		}
	}
}
