/*
 * Wraps a model custom mark for visitor traversal only. Type and GetBounds throw
 * NotSupportedException, so callers reach it through Accept, which calls VisitCustomMarkBox.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using Layout = CYMENEX.IxriVik.Layout;
	class CustomMarkBox : LayoutElementBase {
		readonly Layout.CustomMarkBox modelBox;
		internal CustomMarkBox(Layout.CustomMarkBox modelBox, LayoutElement parent)
			: base(parent) {
			this.modelBox = modelBox;
		}
		internal Layout.CustomMarkBox ModelBox { get { return modelBox; } }
		public override LayoutType Type { get { throw new System.NotSupportedException(); } }
		protected override System.Drawing.Rectangle GetBounds() {
			throw new System.NotSupportedException();
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitCustomMarkBox(this);
		}
	}
}
