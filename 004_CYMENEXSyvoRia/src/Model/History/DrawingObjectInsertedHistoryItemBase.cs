/*
 * Base for undoable insertion of a drawing object into a worksheet. Redo adds the drawing and
 * keeps the returned position, which undo then uses to remove it. The undone flag records whether
 * the drawing is currently out of the worksheet, so Activate and Deactivate run only on a real
 * change of state. Both directions raise a workbook shape event built from the sheet name, the
 * drawing's id and name, and the subclass's ApiShapeType.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public abstract class DrawingObjectInsertedHistoryItemBase : SpreadsheetHistoryItem {
		IDrawingObject drawing;
		int position;
		bool undone;
		protected abstract CYMENEX.Spreadsheet.ShapeType ApiShapeType { get; }
		protected DrawingObjectInsertedHistoryItemBase(Worksheet worksheet, IDrawingObject drawing)
			: base(worksheet) {
			this.drawing = drawing;
		}
		protected IDrawingObject Drawing { get { return drawing; } }
		protected override void Dispose(bool disposing) {
			try {
				if (disposing) {
					// Only an undone drawing is disposed, because it has then been removed from
					// the worksheet's collection.
					if (drawing != null && undone)
						((IDisposable)drawing).Dispose();
					drawing = null;
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
		protected override void RedoCore() {
			position = Worksheet.DrawingObjects.Add(drawing);
			// On the first redo undone is still false, so a freshly inserted drawing is not
			// activated here.
			if (undone) {
				drawing.Activate();
				undone = false;
			}
			Workbook.RaiseShapeInserted(CreateShapeChangedArgs());
		}
		protected override void UndoCore() {
			Worksheet.DrawingObjects.RemoveAt(position);
			if (!undone) {
				drawing.Deactivate();
				undone = true;
			}
			Workbook.RaiseShapeRemoved(CreateShapeChangedArgs());
		}
		CYMENEX.Spreadsheet.ShapeChangedEventArgs CreateShapeChangedArgs() {
			return new CYMENEX.Spreadsheet.ShapeChangedEventArgs(Worksheet.Name, drawing.DrawingObject.Properties.Id, drawing.DrawingObject.Properties.Name, ApiShapeType);
		}
		public override object GetTargetObject() {
			return Worksheet;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(drawing);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			if (undone)
				writer.WriteObject(drawing);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(drawing));
			writer.Write(position);
			writer.Write(undone);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			position = reader.ReadInt32();
			undone = reader.ReadBoolean();
			if (undone)
				drawing.Deactivate();
		}
	}
}
