/*
 * Exposes a model note box as an endnote separator, reporting that layout type and dispatching
 * visitors to VisitEndnoteSeparator.
 */
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutEndnoteSeparator : LayoutNote {
		internal LayoutEndnoteSeparator(IxriVik.Layout.NoteBox modelBox, LayoutElement parent)
			: base(modelBox, parent) {
		}
		public override LayoutType Type { get { return LayoutType.EndnoteSeparator; } }
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitEndnoteSeparator(this);
		}
	}
}
