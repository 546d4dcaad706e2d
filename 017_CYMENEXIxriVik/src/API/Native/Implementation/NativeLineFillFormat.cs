/*
 * Adapts the fill format to a shape line by reading and writing the outline's fill. An automatic
 * fill resolves to the owning shape's style line colour, while a group fill has no fallback and
 * resolves to itself.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	class NativeLineFillFormat : NativeFillFormat, LineFillFormat {
		readonly NativeShapeLine nativeOutline;
		/// <summary>
		/// Static so the null check runs before the base constructor needs the sub-document.
		/// </summary>
		static NativeSubDocument GetSubDocument(NativeShapeLine nativeOutline) {
			Guard.ArgumentNotNull((object)nativeOutline, "nativeOutline");
			return nativeOutline.Document;
		}

		public NativeLineFillFormat(NativeShapeLine nativeOutline)
			: base(GetSubDocument(nativeOutline)) {
			this.nativeOutline = nativeOutline;
		}

		protected override IDrawingFill GetAutoFill() {
			return nativeOutline.GetStyleLineFill();
		}

		protected override IDrawingFill GetGroupFill() {
			return null;
		}

		protected override IDrawingFill GetModelFill() {
			return nativeOutline.ModelFill;
		}

		protected override void SetModelFill(IDrawingFill modelFill) {
			nativeOutline.ModelFill = modelFill;
		}
	}
}
