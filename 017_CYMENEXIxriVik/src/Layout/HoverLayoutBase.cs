/*
 * Abstract base for hover layout items that stores the view, piece table, page index and mouse
 * position; only the mouse position can change later, and its setter tells subclasses through
 * OnMousePositionChanged.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVikInternal;
using CYMENEX.IxriVikInternal.InplaceEditors;

namespace CYMENEX.IxriVik.Layout {
	#region HoverLayoutBase
	public abstract class HoverLayoutBase : IHoverLayoutItem {
		readonly RichEditView view;
		readonly PieceTable pieceTable;
		readonly int pageIndex;
		Point mousePosition;
		/// <summary>
		/// Guard rejects a null view; the piece table is stored unchecked.
		/// </summary>
		protected HoverLayoutBase(RichEditView view, PieceTable pieceTable, Point mousePosition, int pageIndex) {
			Guard.ArgumentNotNull(view, "view");
			this.view = view;
			this.pieceTable = pieceTable;
			this.mousePosition = mousePosition;
			this.pageIndex = pageIndex;
		}
		public RichEditView View { get { return view; } }
		public PieceTable PieceTable { get { return pieceTable; } }
		public Point MousePosition {
			get { return mousePosition; }
			// Assigning the same point returns early, so OnMousePositionChanged runs only on a
			// real change.
			set {
				if (mousePosition == value)
					return;
				mousePosition = value;
				OnMousePositionChanged();
			}
		}
		public int PageIndex { get { return pageIndex; } }
		protected virtual void OnMousePositionChanged() {
		}
	}
	#endregion
}
