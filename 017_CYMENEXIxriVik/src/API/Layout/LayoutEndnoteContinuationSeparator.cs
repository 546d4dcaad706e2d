/*
 * Exposes a model note box as an endnote continuation separator, reporting that layout type and
 * dispatching visitors to VisitEndnoteContinuationSeparator.
 */
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutEndnoteContinuationSeparator : LayoutNote {
		internal LayoutEndnoteContinuationSeparator(IxriVik.Layout.NoteBox modelBox, LayoutElement parent)
			: base(modelBox, parent) {
		}
		public override LayoutType Type { get { return LayoutType.EndnoteContinuationSeparator; } }
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitEndnoteContinuationSeparator(this);
		}
	}
}
