/*
 * Exposes a model note box as an endnote layout element: Type reports Endnote and Accept
 * dispatches to VisitEndnote.
 */
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutEndnote : LayoutNote {
		internal LayoutEndnote(IxriVik.Layout.NoteBox modelBox, LayoutElement parent)
			: base(modelBox, parent) {
		}
		public override LayoutType Type { get { return LayoutType.Endnote; } }
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitEndnote(this);
		}
	}
}
