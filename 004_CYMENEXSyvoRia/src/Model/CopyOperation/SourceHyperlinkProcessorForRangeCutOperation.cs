/*
 * Adjusts a source hyperlink whose cells are being cut. Between different worksheets it acts as in
 * a copy. On the same worksheet it retargets, trims or widens the existing hyperlink, or creates a
 * target hyperlink, depending on how the source range, the target range and the hyperlink's own
 * range overlap. Two helpers handle a hyperlink that crosses the source border: one where the part
 * left outside the source is a union, one where it is a single range.
 */
using System;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region SourceHyperlinkProcessorForRangeCutOperation
	public class SourceHyperlinkProcessorForRangeCutOperation : SourceHyperlinkProcessorForRangeCopyOperation {
		#region Constructors
		public SourceHyperlinkProcessorForRangeCutOperation(ITargetRangeCalculatorOwner rangeCopyOperation, IRangeCopyHyperlinkPart rangeCopy)
			: base(rangeCopyOperation, rangeCopy) {
		}			
		#endregion
		#region Public methods
		public override void Execute(RangeCopyInfo rangeInfo, ModelHyperlink sourceHyperlink) {
			if (!this.Owner.IsEqualWorksheets) {
				base.Execute(rangeInfo, sourceHyperlink);
				return;
			}
			CellRange sourceHyperlinkRange = sourceHyperlink.Range;
			CellRange targetBigRange = rangeInfo.TargetBigRange;
			CellRange targetHyperlinkRange = Owner.GetTargetObjectRange(sourceHyperlinkRange, targetBigRange) as CellRange;
			// When source and target are equal nothing moves, so the hyperlink keeps its range.
			if (rangeInfo.SourceAndTargetEquals)
				return;
			CellRange sourceRange = rangeInfo.SourceRange;
			CellRange sourceIntersect = sourceRange.Intersection(targetBigRange);
			// A hyperlink wholly inside the source is retargeted in place. If it also lies inside
			// the overlap of source and target, it is then passed to RetrieveSourceHyperlinkRange.
			if (rangeInfo.IntersectionType == SourceRangeIntersectsTargetRangeType.WithOffset_Case2OrEquals && sourceRange.Includes(sourceHyperlinkRange)) {
				this.RangeCopy.ModifySourceHyperlinkRange(sourceHyperlink, targetHyperlinkRange);
				if (sourceIntersect != null && sourceIntersect.Includes(sourceHyperlinkRange)) {
					this.RangeCopy.RetrieveSourceHyperlinkRange(sourceHyperlink);
				}
			} else if (rangeInfo.ObjectRangeIntersectsRangeBorder(sourceRange, sourceHyperlinkRange)) {
				// Here cuttedPart is whatever part of the hyperlink lies outside the source range.
				CellRangeBase cuttedPart = sourceHyperlinkRange.ExcludeRange(sourceRange);
				// The union helper runs only when source and target do not overlap. Every other
				// case goes to the single-range helper.
				if (cuttedPart.RangeType == CellRangeType.UnionRange && rangeInfo.IntersectionType == SourceRangeIntersectsTargetRangeType.None)
					this.CuttedPartIsUnionCase(sourceHyperlink, sourceHyperlinkRange, targetBigRange, (CellUnion)cuttedPart);
				else
					this.CuttedPartIsCellRangeCase(rangeInfo, sourceHyperlink, targetHyperlinkRange, cuttedPart);				
			}
			else
				this.RangeCopy.CreateTargetHyperlink(targetHyperlinkRange, sourceHyperlink);
		}
		#endregion
		#region Private methods
		#region CuttedPartIsUnionCase
		/// <summary>
		/// Finds the first inner range of the outside union that lies wholly in the target and
		/// excludes it from the hyperlink. Int32.MinValue marks that no such range was found, which
		/// leaves the hyperlink unchanged.
		/// </summary>
		void CuttedPartIsUnionCase(ModelHyperlink sourceHyperlink, CellRange sourceHyperlinkRange, CellRange targetRange, CellUnion cuttedPartAsUnion) {
			int index = Int32.MinValue;
			for (int i = 0; i < cuttedPartAsUnion.InnerCellRanges.Count; i++) {
				CellRange inner = cuttedPartAsUnion.InnerCellRanges[i] as CellRange;
				if (inner == null)
					continue;
				if (targetRange.Includes(inner)) {
					index = i;
					break;
				}
			}
			if (index != Int32.MinValue) {
				CellRangeBase cuttedRange = cuttedPartAsUnion.InnerCellRanges[index];
				// If the exclusion does not yield a single rectangle, the hyperlink keeps its
				// range.
				CellRange newRange = sourceHyperlinkRange.ExcludeRange(cuttedRange) as CellRange;
				if (newRange != null)
					this.RangeCopy.ModifySourceHyperlinkRange(sourceHyperlink, newRange);
			}
		}
		#endregion
		#region CuttedPartIsCellRangeCase
		void CuttedPartIsCellRangeCase(RangeCopyInfo rangeInfo, ModelHyperlink sourceHyperlink, CellRange targetHyperlinkRange, CellRangeBase cuttedPart) {
			CellRange cuttedPartRange = cuttedPart as CellRange;
			CellRange sourceHyperlinkRange = sourceHyperlink.Range;
			CellRange targetBigRange = rangeInfo.TargetBigRange;
			CellRange sourceRange = rangeInfo.SourceRange;
			bool targetRangeIncludesCuttedPart = targetBigRange.Includes(cuttedPart);
			// When the outside part already lies in the target, the hyperlink takes its target
			// range. It is widened by that part only outside the WithOffset_Case2OrEquals case,
			// and only if CanAddPartToRange allows it.
			if (targetRangeIncludesCuttedPart) {
				CellRange newRange = targetHyperlinkRange;
				if (rangeInfo.IntersectionType != SourceRangeIntersectsTargetRangeType.WithOffset_Case2OrEquals &&
					rangeInfo.CanAddPartToRange(targetHyperlinkRange, cuttedPartRange, true)) {
					newRange = targetHyperlinkRange.Expand(cuttedPartRange);
				}
				this.RangeCopy.ModifySourceHyperlinkRange(sourceHyperlink, newRange);				
			}
			else {
				CellRange testIntersect = sourceHyperlinkRange.Intersection(sourceRange);
				CellRange testIntersectTargetTargetHyperlinkRange = targetHyperlinkRange.Expand(testIntersect);
				bool targetRangeIntersectsCuttedRange = targetBigRange.Intersects(cuttedPart);
				// An outside part that the target overlaps but does not contain leaves the
				// hyperlink unchanged.
				if (targetRangeIntersectsCuttedRange)
					return;
				// Otherwise, if the outside part can join the target range widened by the cut
				// cells, the hyperlink spans both its old and its target ranges.
				if (rangeInfo.CanAddPartToRange(testIntersectTargetTargetHyperlinkRange, cuttedPartRange, false)) {
					CellRange union = sourceHyperlinkRange.Expand(targetHyperlinkRange);
					this.RangeCopy.ModifySourceHyperlinkRange(sourceHyperlink, union);
				}
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
