/*
 * Flow control for main document text. It decides whether a rollback to the column start is
 * allowed. It also finds floating objects and paragraph frames of this piece table that were
 * restarted but are anchored past the rollback point. For the last page, object lists come from
 * the page controller's live layouts; for earlier pages they come from the lists stored on each
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.IxriVik.Delegates;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class MainDocumentFlowControlStrategy : IFlowControlStrategy {
		public MainDocumentFlowControlStrategy(PageController pageController) {
			PageController = pageController;
		}
		PageController PageController { get; }
		PageCollection Pages { get { return PageController.Pages; } }
		protected PieceTable PieceTable { get { return PageController.PieceTable; } }
		public virtual bool CanRollbackToStartOfColumn(Page pageToRollback, Column columnToRollback) {
			// Rollback is refused only for the first column of a page with a single area.
			return columnToRollback.Index > 0 || pageToRollback.Areas.Count > 1;
		}
		public bool ContainsOrphanedObjects(Page page, Column column, int rollbackRowIndex) {
			// Runs before the first position of the rollback row count as staying on the page; for
			// example, a row starting at run 40 gives 39 as the page's last run.
			RunIndex pageLastRunIndex = column.Rows[rollbackRowIndex].GetFirstFormatterPosition().RunIndex - 1;
			if (PageController.ContainsOrphanedItems(GetFloatingObjects(page), pageLastRunIndex))
				return true;
			if (PageController.ContainsOrphanedItems(GetForegroundFloatingObjects(page), pageLastRunIndex))
				return true;
			if (PageController.ContainsOrphanedItems(GetBackgroundFloatingObjects(page), pageLastRunIndex))
				return true;
			// Frames are checked against the page controller's own limit rather than this run
			// index.
			if (PageController.ContainsOrphanedItems(GetParagraphFrames(page)))
				return true;
			return false;
		}
		public ILayoutRectangularFloatingObject FindMostTopOrphanedObject(Page page, RunIndex pageLastRunIndex) {
			ILayoutRectangularFloatingObject orphanedObject = FindMostTopOrphanedObject(GetBackgroundFloatingObjects(page), pageLastRunIndex);
			ILayoutRectangularFloatingObject item = FindMostTopOrphanedObject(GetFloatingObjects(page), pageLastRunIndex);
			// Among the four kinds, the object with the smallest top wins. On equal tops the kind
			// found first is kept, in the order background, floating, foreground, frames.
			if (item != null && (orphanedObject == null || orphanedObject.Bounds.Top > item.Bounds.Top))
				orphanedObject = item;
			item = FindMostTopOrphanedObject(GetForegroundFloatingObjects(page), pageLastRunIndex);
			if (item != null && (orphanedObject == null || orphanedObject.Bounds.Top > item.Bounds.Top))
				orphanedObject = item;
			item = FindMostTopOrphanedObject(GetParagraphFrames(page));
			if (item != null && (orphanedObject == null || orphanedObject.Bounds.Top > item.Bounds.Top))
				orphanedObject = item;
			return orphanedObject;
		}
		DrawingObjectBox FindMostTopOrphanedObject(List<DrawingObjectBox> items, RunIndex maxRunIndex) {
			if (items.Count == 0)
				return null;
			DrawingObjectBox result = null;
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				DrawingObjectBox obj = items[i];
				// Only restarted objects of this piece table that start after maxRunIndex count as
				// orphaned.
				if (obj.PieceTable == PieceTable && obj.WasRestart) {
					if (obj.StartPos.RunIndex > maxRunIndex) {
						if (result == null || result.Bounds.Top > obj.Bounds.Top)
							result = obj;
					}
				}
			}
			return result;
		}
		ParagraphFrameBox FindMostTopOrphanedObject(List<ParagraphFrameBox> items) {
			if (items.Count == 0)
				return null;
			ParagraphFrameBox result = null;
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				ParagraphFrameBox obj = items[i];
				if (obj.PieceTable == PieceTable && obj.WasRestart) {
					// Frames compare their start with the page last position instead of a run
					// index, and use extended bounds for the top.
					if (obj.StartPos > PageController.PageLastPosition.Position) {
						if (result == null || result.ExtendedBounds.Top > obj.ExtendedBounds.Top)
							result = obj;
					}
				}
			}
			return result;
		}
		List<DrawingObjectBox> GetFloatingObjects(Page page) {
			if (page == Pages.Last)
				return PageController.FloatingObjectsLayout.Items;
			else
				return page.FloatingObjects;
		}
		List<DrawingObjectBox> GetBackgroundFloatingObjects(Page page) {
			if (page == Pages.Last)
				return PageController.FloatingObjectsLayout.BackgroundItems;
			else
				return page.BackgroundFloatingObjects;
		}
		List<DrawingObjectBox> GetForegroundFloatingObjects(Page page) {
			if (page == Pages.Last)
				return PageController.FloatingObjectsLayout.ForegroundItems;
			else
				return page.ForegroundFloatingObjects;
		}
		List<ParagraphFrameBox> GetParagraphFrames(Page page) {
			if (page == Pages.Last)
				return PageController.ParagraphFramesLayout.Items;
			else
				return page.ParagraphFrames;
		}
	}
}
