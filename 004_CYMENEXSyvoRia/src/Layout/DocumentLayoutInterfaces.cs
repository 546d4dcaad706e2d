/*
 * Layout contracts. IDocumentLayout is one sheet's laid-out pages, panes, headers, groups and
 * scroll info. It offers lookups by cell, point, drawing or comment, plus visitor entry points.
 * IDocumentLayoutPane is one pane's page, ranges, bounds and drawing and comment boxes.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.SyvoRia.TileLayout.View;
using CYMENEX.SyvoRia.Layout.Engine;

namespace CYMENEX.SyvoRia.Layout {
	public interface IDocumentLayout {
		bool IsTile { get; }
		bool IsValid { get; set; }
		SheetBase Sheet { get; }
		GroupItemsPage Groups { get; }
		HeaderPage Headers { get; }
		IScrollInfo ScrollInfo { get; }
		IDocumentLayoutPane ScrollablePane { get; }
		ChunkedList<Page> Pages { get; }
		/// <summary>
		/// There are eight Visit overloads: visitors may take an extra argument, return a value, or
		/// both, and the pane forms also take one pane.
		/// </summary>
		void Visit(IDocumentLayoutVisitor visitor);
		void Visit<T>(IDocumentLayoutVisitor<T> visitor, T obj);
		T Visit<T>(IDocumentLayoutVisitorT<T> visitor);
		T Visit<T, U>(IDocumentLayoutVisitorTU<T, U> visitor, U obj);
		void Visit(IDocumentLayoutVisitorPane visitor, IDocumentLayoutPane pane);
		void Visit<T>(IDocumentLayoutVisitorPane<T> visitor, IDocumentLayoutPane pane, T obj);
		T Visit<T>(IDocumentLayoutVisitorPaneT<T> visitor, IDocumentLayoutPane pane);
		T Visit<T, U>(IDocumentLayoutVisitorPane<T, U> visitor, IDocumentLayoutPane pane, U obj);
		Rectangle CalculateBounds(IDocumentLayoutPane pane, CellPosition topLeft, CellPosition bottomRight);
		/// <summary>
		/// Declared directly rather than through IDisposable, so a using statement cannot take an
		/// IDocumentLayout.
		/// </summary>
		void Dispose();
		DrawingBox FindDrawingBox(int drawingIndex);
		CommentBox FindCommentBox(CellPosition reference);
		CellPosition GetBottomRight();
		Rectangle GetCellBounds(CellRange range);
		Rectangle GetCellBounds(Rectangle range);
		Point GetLastNear(IDocumentLayoutPane pane);
		IDocumentLayoutPane GetPane(int column, int row);
		IDocumentLayoutPane GetPane(Point point);
		int IndexOf(IDocumentLayoutPane pane);
		bool IsCellVisible(CellPosition position);
	}
	public interface IDocumentLayoutPane {
		Page Page { get; }
		Pane Pane { get; }
		CellRange ActualRange { get; }
		CellRange Range { get; }
		Rectangle Bounds { get; }
		/// <summary>
		/// A List is returned, so callers holding it can add or remove boxes.
		/// </summary>
		List<DrawingBox> DrawingBoxes { get; }
		List<CommentBox> CommentBoxes { get; }
	}
}
