/*
 * Wraps a model canvas as an API shape that cannot rotate. It takes its outline from the canvas's
 * whole-area properties and its fill from its background, and it has a fixed original size. Child
 * shapes placed on it have their bounds clamped to fit inside the canvas's current Size. The size
 * is clamped first and the offset second, because the offset limit depends on the clamped size.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
using System;
using System.Drawing;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeDrawingCanvas
	internal class NativeDrawingCanvas : NativeDrawingObject {
		/// <summary>
		/// Original size reported for every canvas, whatever its content.
		/// </summary>
		internal static readonly SizeF DefaultSize = new SizeF(8640f, 5040f);
		internal NativeDrawingCanvas(NativeSubDocument subDocument, ModelCanvas modelCanvas, NativeShape owner)
			: base(subDocument, modelCanvas, owner) {
			ModelCanvas = modelCanvas;
			CanvasItems = new NativeCanvasShapeCollection(this);
		}
		#region Properties

		internal ModelCanvas ModelCanvas { get; }

		public override ShapeType Type { get { return ShapeType.Canvas; } }
		public override CanvasShapeCollection CanvasItems { get; }
		#endregion
		protected override int GetRotationAngle() {
			return 0;
		}
		/// <summary>
		/// Rotation is not stored, so the value is discarded and GetRotationAngle keeps returning
		/// 0.
		/// </summary>
		protected override void SetRotationAngle(int value) {
		}
		protected override bool CanRotate() {
			return false;
		}
		protected internal override Outline GetOutline() {
			return ModelCanvas.Whole.Outline;
		}
		protected internal override IDrawingFill GetFill() {
			return ModelCanvas.Background.Fill;
		}
		protected internal override void SetFill(IDrawingFill fill) {
			ModelCanvas.Background.Fill = fill;
		}
		protected internal override ShapeStyle GetStyle() {
			return null;
		}
		protected internal override SizeF GetOriginalSize() {
			return DefaultSize;
		}

		protected override RectangleF ValidateChildBounds(RectangleF bounds) {
			bounds.Size = ValidateSize(bounds.Size);
			bounds.Location = ValidateOffset(bounds.Location, bounds.Size);
			return bounds;
		}
		/// <summary>
		/// Clamps each axis on its own against the canvas size, so the aspect ratio is not kept.
		/// Example: for a canvas 8640 wide and a child 10000 wide, scaleX is 0.864 and the width
		/// becomes 8640. A zero or negative width gives scale 0 and width 0.
		/// </summary>
		SizeF ValidateSize(SizeF size) {
			SizeF result = size;
			float width = Math.Min(Size.Width, size.Width);
			float scaleX = (width > 0) ? width / size.Width : 0f;
			float height = Math.Min(Size.Height, size.Height);
			float scaleY = (height > 0) ? height / size.Height : 0f;
			result.Width = size.Width * scaleX;
			result.Height = size.Height * scaleY;
			return result;
		}
		/// <summary>
		/// Keeps each coordinate within 0 to (canvas extent minus child extent). Example: for a
		/// canvas 8640 wide and a child 3000 wide, X 7000 becomes 5640 and X -10 becomes 0.
		/// </summary>
		PointF ValidateOffset(PointF offset, SizeF size) {
			PointF result = offset;
			result.X = Math.Min(Math.Max(0, Size.Width - size.Width), Math.Max(0, offset.X));
			result.Y = Math.Min(Math.Max(0, Size.Height - size.Height), Math.Max(0, offset.Y));
			return result;
		}
	}
	#endregion
}
