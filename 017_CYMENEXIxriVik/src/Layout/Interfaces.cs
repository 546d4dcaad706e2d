/*
 * Selection painting contracts: a page painter draws selection items for a page view, optionally
 * within given bounds. Each item reports its start and end log positions, updates itself,
 * hit-tests a position and point, and draws itself through a selection painter.
 */
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Model;
using System.Collections.Generic;
using CYMENEX.Office.Layout;
using System.Drawing;
using CYMENEX.IxriVik.Layout;
namespace CYMENEX.IxriVik.Layout {
	public interface IPageSelectionPainter {
		void Draw(PageViewInfo viewInfo, IEnumerable<ISelectionLayoutItem> selectionItems);
		void Draw(PageViewInfo viewInfo, IEnumerable<ISelectionLayoutItem> selectionItems, Rectangle bounds);
	}
	public interface ISelectionLayoutItem {
		DocumentLogPosition GetStartLogPosition();
		DocumentLogPosition GetEndLogPosition();
		void Draw(ISelectionPainter selectionPainter);
		bool Update();
		bool HitTest(DocumentLogPosition logPosition, Point logicalPoint);
	}
	/// <summary>
	/// There is one overload per selection layout type, so an item can pass itself and reach the
	/// matching Draw.
	/// </summary>
	public interface ISelectionPainter {
		void Draw(RectangularObjectSelectionLayout viewInfo);
		void Draw(ResizeableRectangularObjectSelectionLayout viewInfo);
		void Draw(RowSelectionLayoutBase viewInfo);
		void Draw(FloatingObjectAnchorSelectionLayout viewInfo);
		void Draw(ContentControlSelectionLayout viewInfo);
	}
}
