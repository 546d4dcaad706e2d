/*
 * Insertion item for any drawing object, reporting the object's kind to workbook shape events.
 */
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model.History {
	public class ShapeInsertedHistoryItem : DrawingObjectInsertedHistoryItemBase {
		public ShapeInsertedHistoryItem(IDrawingObject modelShape) : base(modelShape.Worksheet, modelShape) {
		}
		protected override CYMENEX.Spreadsheet.ShapeType ApiShapeType {
			get {
				// Connection shapes map to Connector and group shapes to Group; every other
				// drawing type falls back to Shape.
				if (Drawing.DrawingType == DrawingObjectType.ConnectionShape)
					return CYMENEX.Spreadsheet.ShapeType.Connector;
				else if (Drawing.DrawingType == DrawingObjectType.GroupShape)
					return CYMENEX.Spreadsheet.ShapeType.Group;
				else
					return CYMENEX.Spreadsheet.ShapeType.Shape;
			}
		}
	}
}
