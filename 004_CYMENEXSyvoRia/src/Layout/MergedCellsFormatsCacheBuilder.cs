/*
 * Marks the parts of merged cells that fall inside a given range as merged in a range format
 * cache. Each merged range is clipped to the range and wrapped in a format with IsMerged set. It
 * is then handed to the updater with a callback that sets IsMerged on the formats being updated.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Layout {
	public class MergedCellsFormatsCacheBuilder {
		public void Build(RangeFormatCache cache, RangeFormatCacheUpdater updater, MergedCellCollection mergedCells, CellRange range) {
			List<CellRange> ranges = mergedCells.GetMergedCellRangesIntersectsRange(range);
			foreach (CellRange mergedRange in ranges) {
				CellPosition mergedTopLeft = mergedRange.TopLeft;
				CellPosition mergedBottomRight = mergedRange.BottomRight;
				// Clips to the intersection: a merge over columns 1–3 and rows 1–4, with a range
				// over columns 2–10 and rows 0–3, gives columns 2–3 and rows 1–3.
				int left = Math.Max(mergedTopLeft.Column, range.TopLeft.Column);
				int right = Math.Min(mergedBottomRight.Column, range.BottomRight.Column);
				int top = Math.Max(mergedTopLeft.Row, range.TopLeft.Row);
				int bottom = Math.Min(mergedBottomRight.Row, range.BottomRight.Row);
				CellPosition topLeft = new CellPosition(left, top);
				CellPosition bottomRight = new CellPosition(right, bottom);
				FormatProvider format = new FormatProvider();
				format.IsMerged = true;
				RangeFormat rangeFormat = new RangeFormat(topLeft, bottomRight, format);
				updater.Update(cache, rangeFormat, UpdateProvider);
			}
		}
		void UpdateProvider(FormatProvider updatable, FormatProvider updating) {
			updatable.IsMerged = true;
		}
	}
}
