/*
 * Wraps a model bounding box for visitor traversal only. Type and GetBounds both throw
 * NotSupportedException, so callers must reach it through Accept rather than by asking for its
 * kind or position.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using Layout = CYMENEX.IxriVik.Layout;
	class BoundingBox : LayoutElementBase {
		readonly Layout.IBoundingBox modelBox;
		internal BoundingBox(Layout.IBoundingBox modelBox, LayoutElement parent)
			: base(parent) {
			this.modelBox = modelBox;
		}
		internal Layout.IBoundingBox ModelBox { get { return modelBox; } }
		public override LayoutType Type { get { throw new System.NotSupportedException(); } }
		protected override System.Drawing.Rectangle GetBounds() {
			throw new System.NotSupportedException();
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitBoundingBox(this);
		}
	}
}
