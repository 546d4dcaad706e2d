/*
 * Stores the rotation, outline, fill and style of a shape-based drawing object in the model
 * shape's ShapeProperties and ShapeStyle, so subclasses only add type-specific formats. Rotation
 * is kept in model units, and the base class converts it to degrees.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	abstract class NativeDrawingShapeBase : NativeDrawingObject {
		/// <summary>
		/// The base constructor already checks the same object as a drawing object; this guard
		/// repeats the check for the shape-typed reference kept here.
		/// </summary>
		protected NativeDrawingShapeBase(NativeSubDocument subDocument, ModelShapeBase modelShape, NativeShape owner) : 
			base(subDocument, modelShape, owner) {
			Guard.ArgumentNotNull(modelShape, "modelShape");
			this.ModelShape = modelShape;
		}

		ModelShapeBase ModelShape { get; set; }
		protected override int GetRotationAngle() {
			return this.ModelShape.ShapeProperties.Transform2D.Rotation;
		}

		protected override void SetRotationAngle(int value) {
			this.ModelShape.ShapeProperties.Transform2D.Rotation = value;
		}

		protected internal override Outline GetOutline() {
			return ModelShape.ShapeProperties.Outline;
		}

		protected internal override IDrawingFill GetFill() {
			return this.ModelShape.ShapeProperties.Fill;
		}

		protected internal override void SetFill(IDrawingFill fill) {
			this.ModelShape.ShapeProperties.Fill = fill;
		}

		protected internal override ShapeStyle GetStyle() {
			return this.ModelShape.ShapeStyle;
		}
	}
}
