/*
 * Locked canvas: a group shape that cannot rotate and keeps a second Transform2D, the graphic
 * frame transform, beside its drawing object's own transform, and can swap the two.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model {
	public class LockedCanvas : GroupShape {
		/// <summary>
		/// Starts as a new empty transform in both constructors; KeepGraphicFrameTransform replaces
		/// it with a clone of the current drawing transform.
		/// </summary>
		Transform2D graphicFrameTransform;
		public LockedCanvas(InternalSheetBase sheet)
			: base(sheet) {
			this.graphicFrameTransform = new Transform2D(DocumentModel);
		}
		public LockedCanvas(DrawingObject drawingObject)
			: base(drawingObject) {
			this.graphicFrameTransform = new Transform2D(DocumentModel);
		}
		public override bool CanRotate { get { return false; } }
		public override DrawingObjectType DrawingType { get { return DrawingObjectType.LockedCanvas; } }
		protected internal void KeepGraphicFrameTransform() {
			this.graphicFrameTransform = DrawingObject.Transform2D.Clone();
		}
		/// <summary>
		/// Swaps the two transforms by value: if the drawing object holds A and the kept frame
		/// holds B, afterwards the drawing object holds B and the kept frame holds A, so a second
		/// call restores the original. The temporary clone is needed because the drawing object's
		/// transform is overwritten before its old values are copied back.
		/// </summary>
		protected internal void ReplaceGraphicFrameTransform() {
			Transform2D temp = DrawingObject.Transform2D.Clone();
			DrawingObject.Transform2D.CopyFrom(graphicFrameTransform);
			graphicFrameTransform.CopyFrom(temp);
		}
	}
}
