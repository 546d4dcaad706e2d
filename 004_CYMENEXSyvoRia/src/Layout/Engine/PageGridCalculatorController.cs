/*
 * Splits a run of row or column items into pages by position. A caller opens a page with BeginPage
 * or ContinuePage, then feeds items to ProcessItem; each accepted item is copied into the current
 * PageGrid with its index on the page and a Near offset accumulated from the earlier extents, and
 * false means the item belongs on a new page. The subclasses supply the client width or height and
 * the sheet's manual breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Collections;
using CYMENEX.Scripting;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Layout;
using CYMENEX.Office.PageGrid;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Layout.Engine {
	#region PageGridCalculatorController
	public abstract class PageGridCalculatorController {
		readonly PageGridCalculator calculator;
		readonly List<PageGrid> grid;
		/// <summary>
		/// Set by BeginPage or ContinuePage; ProcessItem and CenterGrid need one of them to run
		/// first.
		/// </summary>
		PageGrid currentGrid;
		int currentNear;
		protected PageGridCalculatorController(PageGridCalculator calculator, List<PageGrid> grid) {
			Guard.ArgumentNotNull(calculator, "calculator");
			Guard.ArgumentNotNull(grid, "grid");
			this.calculator = calculator;
			this.grid = grid;
		}
		public List<PageGrid> Grid { get { return grid; } }
		protected PageGridCalculator Calculator { get { return calculator; } }
		protected Worksheet Sheet { get { return calculator.Sheet; } }
		protected int CurrentNear { get { return currentNear; } }
		protected abstract int ClientExtent { get; }
		public virtual void BeginPage() {
			BeginPage(0);
		}
		public void BeginPage(int currentNear) {
			currentGrid = new PageGrid();
			this.grid.Add(currentGrid);
			this.currentNear = currentNear;
		}
		/// <summary>
		/// The grid must be non-empty, since placement resumes at the Far edge of its last item.
		/// </summary>
		public virtual void ContinuePage(PageGrid grid) {
			currentGrid = grid;
			this.grid.Add(currentGrid);
			this.currentNear = grid.Last.Far;
		}
		public virtual bool ProcessItem(PageGridItem item) {
			int modelIndex = item.ModelIndex;
			// The first item on a page is always accepted, even past the client extent or at a
			// manual break, so an oversized item still gets placed.
			if (currentGrid.Count > 0) {
				if (IsBreakBefore(modelIndex))
					return false;
				if (IsBreakItem(item))
					return false;
			}
			PageGridItem pageGridItem = new PageGridItem();
			pageGridItem.ModelIndex = modelIndex;
			pageGridItem.Index = this.currentGrid.Count;
			pageGridItem.Near = this.currentNear;
			pageGridItem.Extent = item.Extent;
			this.currentGrid.Add(pageGridItem);
			this.currentNear += pageGridItem.Extent;
			return true;
		}
		protected abstract bool IsBreakBefore(int modelIndex);
		/// <summary>
		/// With Near at 900 and a client extent of 1000, an item of extent 150 reaches 1050 and is
		/// refused.
		/// </summary>
		protected virtual bool IsBreakItem(PageGridItem item) {
			return this.CurrentNear + item.Extent > this.ClientExtent;
		}
		public virtual void EndPage(int pageClientExtent) {
		}
		public void CenterGrid(int pageClientExtent) {
			// Half the unused extent: a client extent of 1000 with the last item ending at 800
			// gives 100; content larger than the page gives a negative offset.
			int offset = (pageClientExtent - this.currentGrid.Last.Far) / 2;
			this.currentGrid.OffsetGridInplace(offset);
		}
	}
	#endregion
	#region PageColumnGridCalculatorController
	public class PageColumnGridCalculatorController : PageGridCalculatorController {
		public PageColumnGridCalculatorController(PageGridCalculator calculator, List<PageGrid> grid)
			: base(calculator, grid) {
		}
		protected override int ClientExtent { get { return Calculator.ClientWidth; } }
		/// <summary>
		/// Manual column breaks apply only in page layout view, and not when fit-to-page uses a
		/// nonzero page width count.
		/// </summary>
		protected override bool IsBreakBefore(int columnIndex) {
			if (Sheet.PrintSetup.FitToPage && Sheet.PrintSetup.FitToWidth != 0)
				return false;
			return Sheet.ColumnBreaks.Contains(columnIndex) && (Sheet.ActiveView.ViewType == SheetViewType.PageLayout);
		}
	}
	#endregion
	#region PageRowGridCalculatorController
	public class PageRowGridCalculatorController : PageGridCalculatorController {
		public PageRowGridCalculatorController(PageGridCalculator calculator, List<PageGrid> grid) :
			base(calculator, grid) {
		}
		protected override int ClientExtent { get { return Calculator.ClientHeight; } }
		protected override bool IsBreakBefore(int rowIndex) {
			if (Sheet.PrintSetup.FitToPage && Sheet.PrintSetup.FitToHeight != 0)
				return false;
			return Sheet.RowBreaks.Contains(rowIndex) && (Sheet.ActiveView.ViewType == SheetViewType.PageLayout);
		}
	}
	#endregion
}
