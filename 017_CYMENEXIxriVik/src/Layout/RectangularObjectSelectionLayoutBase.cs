/*
 * Base for a selection item covering one rectangular object, such as a drawing box, on one page.
 * The view, page and box must not be null, while the piece table is not checked. The item spans
 * exactly one document position, the object's anchor. Subclasses supply drawing, updating and hit
 * testing.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Layout;
namespace CYMENEX.IxriVik.Layout {
	#region RectangularObjectSelectionLayoutBase
	public abstract class RectangularObjectSelectionLayoutBase : ISelectionLayoutItem {
		#region Fields
		readonly RichEditView view;
		readonly Page page;
		readonly Box box; 
		readonly DocumentLogPosition logStart;
		readonly DocumentLogPosition logEnd;
		readonly PieceTable pieceTable;
		readonly DocumentLayoutUnitConverter unitConverter;
		#endregion
		protected RectangularObjectSelectionLayoutBase(RichEditView view, Page page, Box box, DocumentLogPosition start, PieceTable pieceTable) {
			Guard.ArgumentNotNull(view, "view");
			Guard.ArgumentNotNull(page, "page");
			Guard.ArgumentNotNull(box, "box");
			// Read only after the guard has confirmed view is not null.
			unitConverter = view.DocumentModel.LayoutUnitConverter;
			this.view = view;
			this.page = page;
			this.box = box;
			this.logStart = start;
			// The span is one position long: a start of 10 gives an end of 11.
			this.logEnd = start + 1;
			this.pieceTable = pieceTable;
		}
		#region Properties
		public DocumentLogPosition LogStart { get { return logStart; } }
		public DocumentLogPosition LogEnd { get { return logEnd; } }
		public Page Page { get { return page; } }
		public Box Box { get { return box; } }
		public RichEditView View { get { return view; } }
		public PieceTable PieceTable { get { return pieceTable; } }
		protected DocumentLayoutUnitConverter UnitConverter { get { return unitConverter; } }
		#endregion
		#region ISelectionLayoutItem Members
		public DocumentLogPosition GetStartLogPosition() {
			return LogStart;
		}
		public DocumentLogPosition GetEndLogPosition() {
			return LogEnd;
		}
		#endregion
		#region ISelectionLayoutItem Members
		/// <summary>
		/// Subclasses supply drawing, refresh and point hit testing for the object.
		/// </summary>
		public abstract void Draw(ISelectionPainter selectionPainter);
		public abstract bool Update();
		public abstract bool HitTest(DocumentLogPosition logPosition, System.Drawing.Point logicalPoint);
		#endregion
	}
	#endregion
}
