/*
 * Exposes a model note box as an endnote continuation notice, reporting that layout type and
 * dispatching visitors to VisitEndnoteContinuationNotice.
 */
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutEndnoteContinuationNotice : LayoutNote {
		internal LayoutEndnoteContinuationNotice(IxriVik.Layout.NoteBox modelBox, LayoutElement parent)
			: base(modelBox, parent) {
		}
		public override LayoutType Type { get { return LayoutType.EndnoteContinuationNotice; } }
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitEndnoteContinuationNotice(this);
		}
	}
}
