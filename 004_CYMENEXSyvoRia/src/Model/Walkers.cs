/*
 * Handles removal of a cell block when the surrounding cells do not shift, for data validation
 * notifications. DataValidationNotificationsNoShiftProcessor takes the shift-down processor and
 * swaps in RemovedNoShiftDataValidationRPNVisitor as its walker, with no offset walker and no
 * added range. That visitor cuts each range into the pieces left around the removed block.
 * NotificationsShiftDownProcessorHelper computes the area added when an action range starts on the
 * row directly below a modified range.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Office.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region DataValidationNotificationsNoShiftProcessor
	public class DataValidationNotificationsNoShiftProcessor : DataValidationNotificationsShiftDownProcessor {
		public DataValidationNotificationsNoShiftProcessor(DataValidationNotificationInfo info, RemoveRangeNotificationContext notificationContext)
			: base(info, notificationContext) {
		}
		/// <summary>
		/// Hands the base processor the no-shift visitor, so references are handled by the
		/// splitting logic further down in this file.
		/// </summary>
		protected override RemovedShiftLeftDataValidationRPNVisitor GetWalker(InsertRemoveRangeNotificationContextBase notificationContext) {
			return new RemovedNoShiftDataValidationRPNVisitor(notificationContext, Context);
		}
		/// <summary>
		/// Gives null for the offset walker here, and for the added range below, where the
		/// shift-down base would supply one.
		/// </summary>
		protected override ConditionalFormattingRPNVisitor GetOffsetWalker() {
			return null;
		}
		protected override CellRangeBase GetAddedRange(CellRange modifiedSingleRange) {
			return null;
		}
		protected override void ProcessRangeInfo(RangeNotificationInfo info, CellRange singleRange) {
			// Keeps only the part outside ActionRange and records it as non-shifted. When
			// ExcludeRange leaves nothing, nothing is recorded.
			CellRangeBase firstRange = singleRange.ExcludeRange(ActionRange);
			if (firstRange != null)
				info.AddNonShiftedRange(firstRange);
		}
		protected override void UpdateRelativeReferencesForRemoveCore(CellRange range, bool shifted) {
			List<CellRange> references = Info.GetRelativeReferenceRanges(range.TopLeft);
			// A lone relative reference whose top-left lies in a column left of the range goes
			// straight to ProcessCellRange, and the remaining steps are skipped.
			if (references.Count == 1 && references[0].TopLeft.Column < range.TopLeft.Column) {
				this.ProcessCellRange(range);
				return;
			}
			CellRangeBase impactedRange = range.Intersection(ActionRange);
			// The reference scan runs only when the part inside ActionRange does not already cover
			// the whole range.
			if (impactedRange == null || !impactedRange.IsEqualSurfacesWith(range)) {
				foreach (CellRange reference in references) {
					// Each reference is grown by the range's width and height. Only grown areas
					// that meet ActionRange reach the calculator, and each non-null result is
					// merged into impactedRange.
					CellRange enlargedRange = EnlargeReferencedRange(reference, range.Width, range.Height);
					if (enlargedRange.Intersects(ActionRange)) {
						RangeAffectedByReferenceCalculator calculator = new RangeAffectedByReferenceCalculator(range);
						CellRange rangeImpacted = calculator.GetResult(reference, ActionRange, Walker, enlargedRange);
						if (rangeImpacted != null)
							impactedRange = (impactedRange == null) ? rangeImpacted : impactedRange.MergeWithRange(rangeImpacted);
					}
				}
			}
			// Cells outside the impacted part go to the results unchanged, and the impacted part
			// goes through ProcessCore. With no impact, the whole range is kept.
			if (impactedRange != null) {
				CellRangeBase nonImpactedRange = range.ExcludeRange(impactedRange);
				if (nonImpactedRange != null)
					AddToResultList(nonImpactedRange);
				ProcessCore(impactedRange);
			}
			else
				AddToResultList(range);
		}
	}
	#endregion
	#region NotificationsShiftDownProcessorHelper
	public static class NotificationsShiftDownProcessorHelper {
		public static CellRangeBase GetAddedRange(CellRangeBase actionRange, CellRange modifiedSingleRange, Worksheet worksheet) {
			// Applies only when actionRange starts on the row just below modifiedSingleRange: for
			// rows 2–5, it must start at row 6. Otherwise the method returns null.
			if (actionRange.TopLeft.Row == modifiedSingleRange.BottomRight.Row + 1) {
				if (actionRange.RangeType == CellRangeType.IntervalRange) {
					// Stretches the passed-in range down to actionRange's bottom row. The argument
					// itself is changed and then returned.
					modifiedSingleRange.BottomRight = new CellPosition(modifiedSingleRange.BottomRight.Column, actionRange.BottomRight.Row, modifiedSingleRange.BottomRight.ColumnType, modifiedSingleRange.BottomRight.RowType);
					return modifiedSingleRange;
				}
				// The columns must overlap. Columns 2–6 against 4–9 give a new block over columns
				// 4–6 and actionRange's rows, which is then combined with the original range.
				if (actionRange.TopLeft.Column <= modifiedSingleRange.BottomRight.Column && actionRange.BottomRight.Column >= modifiedSingleRange.TopLeft.Column) {
					int column1 = Math.Max(modifiedSingleRange.TopLeft.Column, actionRange.TopLeft.Column);
					int column2 = Math.Min(modifiedSingleRange.BottomRight.Column, actionRange.BottomRight.Column);
					CellRange range = new CellRange((ICellTable)worksheet, new CellPosition(column1, actionRange.TopLeft.Row, modifiedSingleRange.TopLeft.ColumnType, modifiedSingleRange.TopLeft.RowType), new CellPosition(column2, actionRange.BottomRight.Row, modifiedSingleRange.BottomRight.ColumnType, modifiedSingleRange.BottomRight.RowType));
					return CellRangeBase.Create(modifiedSingleRange, range);
				}
			}
			return null;
		}
	}
	#endregion
	#region RemovedNoShiftDataValidationRPNVisitor
	public class RemovedNoShiftDataValidationRPNVisitor : RemovedShiftLeftDataValidationRPNVisitor {
		public RemovedNoShiftDataValidationRPNVisitor(InsertRemoveRangeNotificationContextBase notificationContext, WorkbookDataContext dataContext) : base(notificationContext, dataContext) { }
		public override CellRangeBase ProcessCellRange(CellRange range) {
			// A non-rectangular intersection fails the CellRange cast and gives null, so the range
			// is returned unchanged.
			CellRange intersection = range.IntersectionWith(NotificationContext.Range).CellRangeValue as CellRange;
			// Splits the range into the parts above, below and beside the deleted block.
			if (intersection != null && range.Includes(intersection)) {
				List<CellRangeBase> result = new List<CellRangeBase>();
				// For A1:E10 minus B4:C6, the pieces are A1:E3 and A7:E10 across the full width,
				// plus A4:A6 and D4:E6 over the cut-out rows only, so no two pieces overlap.
				if (intersection.TopLeft.Row > range.TopLeft.Row) {
					CellRange firstRange = new CellRange(range.Worksheet, range.TopLeft, new CellPosition(range.BottomRight.Column, intersection.TopLeft.Row - 1));
					result.Add(firstRange);
				}
				if (intersection.BottomRight.Row < range.BottomRight.Row) {
					CellRange secondRange = new CellRange(range.Worksheet, new CellPosition(range.TopLeft.Column, intersection.BottomRight.Row + 1), range.BottomRight);
					result.Add(secondRange);
				}
				if (intersection.TopLeft.Column > range.TopLeft.Column)
					result.Add(new CellRange(range.Worksheet, new CellPosition(range.TopLeft.Column, intersection.TopLeft.Row), new CellPosition(intersection.TopLeft.Column - 1, intersection.BottomRight.Row)));
				if (intersection.BottomRight.Column < range.BottomRight.Column)
					result.Add(new CellRange(range.Worksheet, new CellPosition(intersection.BottomRight.Column + 1, intersection.TopLeft.Row), new CellPosition(range.BottomRight.Column, intersection.BottomRight.Row)));
				// A range wholly inside the removed block leaves nothing, so null is returned.
				if (result.Count == 0)
					return null;
				return new CellUnion(result);
			}
			return range;
		}
		/// <summary>
		/// Each cell range gets RemoveNoShiftRPNLogic in place of the shift-left logic.
		/// </summary>
		protected override RemoveShiftLeftRPNLogic GetLogic(CellRange cellRange) {
			return new RemoveNoShiftRPNLogic(cellRange);
		}
	}
	#endregion
}
