/*
 * Connects the shared fill-format logic of NativeFillFormat to one drawing object. The base is
 * built on the object's document, and the overrides read the style fill, the parent's fill and the
 * object's own fill, and write the own fill back.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeShapeFill
	public class NativeShapeFill : NativeFillFormat, ShapeFill {
		readonly NativeDrawingObject drawingObject;

		static NativeSubDocument GetSubDocument(NativeDrawingObject drawingObject) {
			Guard.ArgumentNotNull(drawingObject, "drawingObject");
			return drawingObject.Document;
		}

		internal NativeShapeFill(NativeDrawingObject drawingObject)
			: base(GetSubDocument(drawingObject)) {
			this.drawingObject = drawingObject;
		}

		protected override IDrawingFill GetAutoFill() {
			return drawingObject.GetStyleShapeFill();
		}

		protected override IDrawingFill GetGroupFill() {
			// The group fill is the parent's own model fill. It is null when there is no parent or
			// the parent's Fill is not a NativeShapeFill.
			NativeShapeFill fillFormat = drawingObject.Parent?.Fill as NativeShapeFill;
			return fillFormat != null ? fillFormat.GetModelFill() : null;
		}

		protected override IDrawingFill GetModelFill() {
			return drawingObject.GetFill();
		}

		protected override void SetModelFill(IDrawingFill modelFill) {
			drawingObject.SetFill(modelFill);
		}
	}
	#endregion
}
