/*
 * Cuts a source page grid into a run of page grids registered in the target PageSetGrid. The
 * offset list gets one entry per registered grid, so the two stay parallel. A walker feeds each
 * item to a processing delegate and stops at a page break; each pass of the loop begins a new grid
 * and resumes walking until no items remain. When a repeated area is set, its items are collected
 * into a separate grid while walking. Each new page copies that grid first, and once collection
 * ends the repeated grid is registered and later pages start after it.
 */
using CYMENEX.SyvoRia.Model;
using System.Collections.Generic;
using System;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region PageSetGridBuilder
	public class PageSetGridBuilder {
		readonly PageSetGridBuilderState state = new PageSetGridBuilderState();
		PageSetGridBuilderContext context;
		PageSetGrid targetGrid;
		List<PageGridOffset> targetOffset;
		public void Build(PageGrid sourceGrid, PageSetGridBuilderContext context, PageSetGrid grid, List<PageGridOffset> offset) {
			// The empty check runs before any field is assigned, so an empty call leaves both
			// targets and the builder state untouched.
			if (CheckEmptyGrid(sourceGrid, context))
				return;
			this.context = context;
			this.targetGrid = grid;
			this.targetOffset = offset;
			// State is cleared because the builder may be reused, and a repeated grid from an
			// earlier Build would otherwise be copied into new pages.
			state.Clear();
			Setup();
			if (!context.RepeatedArea.IsEmpty)
				ProcessingGridItemsAndRepeatedAreaGridItems(sourceGrid);
			else {
				PageGridItemsWalker walker = new PageGridItemsWalker(sourceGrid, ProcessingGridItem, CheckPageBreak);
				ProcessingGridItemsCore(walker, sourceGrid, BeginSimpleGrid);
			}
		}
		void ProcessingGridItemsAndRepeatedAreaGridItems(PageGrid sourceGrid) {
			state.StartProcessingRepeatedArea();
			if (state.RepeatedAreaGrid == null)
				PreprocessRepeatedArea(sourceGrid, CheckPageBreak);
			PageGridItemsWalker walker = new PageGridItemsWalker(sourceGrid, ProcessingGridItemAndRepeatedAreaGridItem, CheckPageBreak);
			// While the repeated area is still being collected, each page copies what has been
			// gathered so far and runs both processors on every item.
			if (state.ShouldProcessingRepeatedArea) {
				bool shouldProcessing;
				do {
					BeginGridAndCopyRepeatedArea(sourceGrid);
					walker.Walk();
					shouldProcessing = walker.ShouldProcessing && state.ShouldProcessingRepeatedArea;
				}
				while (shouldProcessing);
			}
			// The repeated grid and its offset are added together to keep the offset list aligned
			// with the registered grids.
			if (walker.ShouldProcessing) {
				if (state.RepeatedAreaGrid != null) {
					targetGrid.RegisterRepeatedAreaGrid(state.RepeatedAreaGrid);
					targetOffset.Add(state.RepeatedAreaGridOffset);
					// Later pages start their client area at the far edge of the last repeated
					// item instead of at 0.
					state.InitCurrentPageClientNear(targetGrid.RepeatedAreaGrid.Last.Far);
				}
				// After the repeated area is complete, the remaining items only fill ordinary
				// grids.
				walker.ChangeProcessing(ProcessingGridItem);
				ProcessingGridItemsCore(walker, sourceGrid, BeginSimpleGrid);
			}
		}
		void PreprocessRepeatedArea(PageGrid sourceGrid, Predicate<PageGridItem> endProcessing) {
		}
		void ProcessingGridItemsCore(PageGridItemsWalker walker, PageGrid sourceGrid, Action beginGrid) {
			// A do-while begins at least one grid even if the first walk finishes at once.
			do {
				beginGrid();
				walker.Walk();
			}
			while (walker.ShouldProcessing);
		}
		bool CheckEmptyGrid(PageGrid sourceGrid, PageSetGridBuilderContext context) {
			// A page size of zero or less is treated as empty.
			return sourceGrid == null || sourceGrid.Count == 0 || context == null || context.PageSize <= 0;
		}
		void Setup() {
			state.InitCurrentPageClientNear(0);
			state.InitCurrentPageClientSize(context.PageSize);
		}
		void BeginSimpleGrid() {
			state.InitCurrentGrid();
			targetGrid.RegisterSimpleAreaGrid(state.CurrentGrid);
			targetOffset.Add(state.CurrentGridOffset);
		}
		void BeginGridAndCopyRepeatedArea(PageGrid sourceGrid) {
			state.InitCurrentGrid();
			state.CopyRepeatedAreaGridToCurrentGrid(sourceGrid);
			targetGrid.RegisterSimpleAreaGrid(state.CurrentGrid);
			targetOffset.Add(state.CurrentGridOffset);
		}
		void ProcessingGridItemAndRepeatedAreaGridItem(PageGridItem sourceItem) {
			ProcessingGridItem(sourceItem);
			ProcessingRepeatedAreaGridItem(sourceItem);
		}
		void ProcessingRepeatedAreaGridItem(PageGridItem sourceItem) {
			int modelIndex = sourceItem.ModelIndex;
			PageModelInterval repeatedArea = context.RepeatedArea;
			if (repeatedArea.ContainsModelIndex(modelIndex)) {
				if (state.RepeatedAreaGrid == null)
					state.InitRepeatedAreaGrid();
				state.PopulateRepeatedAreaGrid(sourceItem);
				if (modelIndex == repeatedArea.LastModelIndex)
					state.EndProcessingRepeatedArea();
			}
			else if (modelIndex > repeatedArea.LastModelIndex && state.ShouldProcessingRepeatedArea)
				state.EndProcessingRepeatedArea();
		}
		void ProcessingGridItem(PageGridItem sourceItem) {
			state.PopulateCurrentGrid(sourceItem);
		}
		bool CheckPageBreak(PageGridItem sourceItem) {
			// Breaks are tested at the item's far edge. For example, with CurrentNear 700 and
			// Extent 20, position 720 is checked.
			return context.PageBreaksChecker.CheckPageBreak(sourceItem.ModelIndex, state.CurrentNear + sourceItem.Extent);
		}
	}
	#endregion
}
