/*
 * Exposes a model highlight area, with its color and bounds taken from the model. It computes its
 * document range from the parent row using the area's left and right x coordinates.
 */
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.API.Layout {
	using Layout = CYMENEX.IxriVik.Layout;
	public class HighlightAreaBox : RangedLayoutElementBase {
		readonly Layout.HighlightArea modelBox;
		internal HighlightAreaBox(Layout.HighlightArea modelBox, LayoutElement parent)
			: base(parent) {
			this.modelBox = modelBox;
		}
		internal Layout.HighlightArea ModelBox { get { return modelBox; } }
		public override LayoutType Type { get { return LayoutType.HighlightAreaBox; } }
		public System.Drawing.Color Color { get { return ModelBox.Color; } }
		protected override System.Drawing.Rectangle GetBounds() {
			return ModelBox.Bounds;
		}
		internal override FixedRange CreateRange() {
			// Bounds.X + Bounds.Width is the right edge; the parent must be a LayoutRow, or the
			// cast throws.
			return DocumentLayoutHelper.GetRangeFromRowByCoordinates((LayoutRow)Parent, Bounds.X, Bounds.X + Bounds.Width);
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitHighlightAreaBox(this);
		}
	}
}
