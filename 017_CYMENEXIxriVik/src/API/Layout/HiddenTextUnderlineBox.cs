/*
 * Exposes a model hidden-text underline as a zero-height line inside its parent row. It derives
 * its document range by mapping that line's horizontal extent back through the row.
 */
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.API.Layout {
	using Layout = CYMENEX.IxriVik.Layout;
	public class HiddenTextUnderlineBox : RangedLayoutElementBase {
		readonly Layout.HiddenTextUnderlineBox modelBox;
		internal HiddenTextUnderlineBox(Layout.HiddenTextUnderlineBox modelBox, LayoutElement parent)
			: base(parent) {
			this.modelBox = modelBox;
		}
		internal Layout.HiddenTextUnderlineBox ModelBox { get { return modelBox; } }
		public override LayoutType Type { get { return LayoutType.HiddenTextUnderlineBox; } }
		protected override System.Drawing.Rectangle GetBounds() {
			// The parent must be a LayoutRow, or the cast throws InvalidCastException. Example:
			// row top 100, baseline offset 12 and bottom offset 3 give y 115, and the result is a
			// rectangle of height 0 from Start to End.
			LayoutRow row = (LayoutRow)Parent;
			int y = (row.Bounds.Top + row.ModelRow.BaseLineOffset + ModelBox.BottomOffset);
			return System.Drawing.Rectangle.FromLTRB(ModelBox.Start, y, ModelBox.End, y);
		}
		internal override FixedRange CreateRange() {
			return DocumentLayoutHelper.GetRangeFromRowByCoordinates((LayoutRow)Parent, Bounds.X, Bounds.X + Bounds.Width);
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitHiddenTextUnderlineBox(this);
		}
	}
}
