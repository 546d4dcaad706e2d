/*
 * Undoable change of a connection shape's preset type. Undo and redo push the stored old or new
 * preset through SetShapeTypeCore, and Write stores both presets as single bytes after the base
 * data.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class ConnectionShapeTypeHistoryItem : SpreadsheetHistoryItem {
		readonly ConnectionShapeProperties shapeProperties;
		readonly ShapePreset oldValue;
		readonly ShapePreset newValue;
		/// <summary>
		/// Takes the current ShapeType as the old value, so this overload must be called before the
		/// shape type is changed.
		/// </summary>
		public ConnectionShapeTypeHistoryItem(ConnectionShapeProperties shapeProperties, ShapePreset newValue)
			: this(shapeProperties, shapeProperties.ShapeType, newValue) {
		}
		public ConnectionShapeTypeHistoryItem(ConnectionShapeProperties shapeProperties, ShapePreset oldValue, ShapePreset newValue)
			: base(shapeProperties.DocumentModelPart) {
			this.shapeProperties = shapeProperties;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}
		protected override void UndoCore() {
			shapeProperties.SetShapeTypeCore(oldValue);
		}
		protected override void RedoCore() {
			shapeProperties.SetShapeTypeCore(newValue);
		}
		public override object GetTargetObject() {
			return shapeProperties;
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write((byte)oldValue);
			writer.Write((byte)newValue);
		}
	}
}
