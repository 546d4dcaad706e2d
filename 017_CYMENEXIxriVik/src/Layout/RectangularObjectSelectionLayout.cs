/*
 * Selection layout for a rectangular object box, holding display and hit-test transforms and an
 * optional floating-object anchor layout. Draw paints this layout and then the anchor if one is
 * set, Update clears the anchor and reports success, and HitTest reports no hit.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout {
	public class RectangularObjectSelectionLayout : RectangularObjectSelectionLayoutBase {
		DXMatrix displayTransform;
		DXMatrix hitTestTransform;
		FloatingObjectAnchorSelectionLayout anchor;

		public RectangularObjectSelectionLayout(RichEditView view, Page page, Box box, DocumentLogPosition start, PieceTable pieceTable)
			: base(view, page, box, start, pieceTable) {
		}

		public DXMatrix DisplayTransform { get { return displayTransform; } set { displayTransform = value; } }
		public DXMatrix HitTestTransform { get { return hitTestTransform; } set { hitTestTransform = value; } }

		protected internal FloatingObjectAnchorSelectionLayout Anchor { get { return anchor; } set { anchor = value; } }
		/// <summary>
		/// False here; derived layouts may override it.
		/// </summary>
		public virtual bool Resizeable { get { return false; } }

		public override void Draw(ISelectionPainter selectionPainter) {
			selectionPainter.Draw(this);
			if (anchor != null)
				anchor.Draw(selectionPainter);
		}

		public override bool Update() {
			anchor = null;
			return true;
		}

		public override bool HitTest(DocumentLogPosition logPosition, Point logicalPoint) {
			return false;
		}
	}
}
