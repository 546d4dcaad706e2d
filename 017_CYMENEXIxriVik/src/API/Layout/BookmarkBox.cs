/*
 * Exposes a model document-interval box as a bookmark start or end marker. Its kind comes from the
 * constructor argument, its position is a zero-size point, and that kind decides which visitor
 * method is called.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using Layout = CYMENEX.IxriVik.Layout;
	public class BookmarkBox : LayoutElementBase {
		readonly Layout.VisitableDocumentIntervalBox modelBox;
		readonly LayoutType type;
		internal BookmarkBox(Layout.VisitableDocumentIntervalBox modelBox, LayoutType type, LayoutElement parent)
			: base(parent) {
			this.modelBox = modelBox;
			this.type = type;
		}
		internal Layout.VisitableDocumentIntervalBox ModelBox { get { return modelBox; } }
		public override LayoutType Type { get { return type; } }
		protected override System.Drawing.Rectangle GetBounds() {
			// A zero-size point at the model's x and the parent's top edge.
			return new System.Drawing.Rectangle(new System.Drawing.Point(ModelBox.HorizontalPosition, Parent.Bounds.Top), System.Drawing.Size.Empty);
		}
		public override void Accept(LayoutVisitor visitor) {
			// Any type other than BookmarkStartBox goes to VisitBookmarkEndBox.
			if (Type == LayoutType.BookmarkStartBox)
				visitor.VisitBookmarkStartBox(this);
			else
				visitor.VisitBookmarkEndBox(this);
		}
	}
}
