/*
 * Builds the API wrapper for a model drawing fill by double dispatch. Create calls Visit on the
 * fill, and the fill calls back the overload for its own type. That overload stores a new wrapper
 * in Result, which Create returns and then clears in finally, so no wrapper carries over to the
 * next call. Picture fills also receive the sub-document, which they use for unit conversion.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeFillFactory
	class NativeFillFactory : IDrawingFillVisitor {
		private readonly NativeSubDocument document;
		internal NativeFillFactory(NativeSubDocument document) {
			this.document = document;
		}
		private INativeFill Result { get; set; }
		public INativeFill Create(IDrawingFill modelFill) {
			try {
				modelFill.Visit(this);
				return Result;
			} finally {
				Result = null;
			}
		}
		/// <summary>
		/// A plain DrawingFill whose FillType is none of these three leaves Result null, so Create
		/// returns null for it.
		/// </summary>
		void IDrawingFillVisitor.Visit(DrawingFill fill) {
			if (fill.FillType == DrawingFillType.Group)
				Result = new NativeGroupFill();
			else if (fill.FillType == DrawingFillType.None)
				Result = new NativeNoneFill();
			else if (fill.FillType == DrawingFillType.Automatic)
				Result = new NativeAutoFill();
		}
		void IDrawingFillVisitor.Visit(DrawingSolidFill fill) {
			Result = new NativeSolidFill(fill);
		}
		void IDrawingFillVisitor.Visit(DrawingPatternFill fill) {
			Result = new NativePatternFill(fill);
		}
		void IDrawingFillVisitor.Visit(DrawingGradientFill fill) {
			Result = new NativeGradientFill(fill);
		}
		void IDrawingFillVisitor.Visit(DrawingBlipFill fill) {
			Result = new NativePictureFill(document, fill);
		}
	}
	#endregion
} // namespace CYMENEX.IxriVik.API.Native.Implementation
