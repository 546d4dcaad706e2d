/*
 * Exposes a model changed-line mark as a public layout element with a fixed type. It takes its
 * bounds straight from the model box and sends visitors to VisitChangedLineMarkBox.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using Layout = CYMENEX.IxriVik.Layout;
	public class ChangedLineMarkBox : LayoutElementBase {
		readonly Layout.ChangedLineMarkBox modelBox;
		internal ChangedLineMarkBox(Layout.ChangedLineMarkBox modelBox, LayoutElement parent)
			: base(parent) {
			this.modelBox = modelBox;
		}
		public override LayoutType Type { get { return LayoutType.ChangedLineMarkBox; } }
		internal Layout.ChangedLineMarkBox ModelBox { get { return modelBox; } }
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitChangedLineMarkBox(this);
		}
		protected override System.Drawing.Rectangle GetBounds() {
			return modelBox.Bounds;
		}
	}
}
