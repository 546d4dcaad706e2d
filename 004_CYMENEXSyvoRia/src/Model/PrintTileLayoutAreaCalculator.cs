/*
 * Works out which cells a printed sheet must cover so that its drawing objects are included. Each
 * drawing's actual anchor cells come from the shape info helper, and every drawing that counts is
 * added to that helper's cache. With no defined print area, every drawing that has actual info
 * counts. With a defined print area, only drawings overlapping it widen the result. Drawings
 * overlapping either entry of RepeatedAreaColumnRowRanges are still cached even when they fall
 * outside that area.
 */
using System.Collections.Generic;
using System.Linq;
namespace CYMENEX.SyvoRia.Model {
	#region PrintTileLayoutAreaCalculator
	public class PrintTileLayoutAreaCalculator : PrintAreaCalculator {
		private readonly ShapeCachedActualInfoHelper drawingHelper;
		public PrintTileLayoutAreaCalculator(Worksheet sheet, ShapeCachedActualInfoHelper drawingHelper)
			: base(sheet) {
			this.drawingHelper = drawingHelper;
			// Two slots that may stay null; IntersectsWithRepeatedAreaRanges skips null entries.
			RepeatedAreaColumnRowRanges = new CellIntervalRange[2];
		}
		public CellIntervalRange[] RepeatedAreaColumnRowRanges { get; set; }
		protected override void CalculateRangeIncludesEveryDrawingObject(RangeIntermediateInfo result) {
			// Without a defined print area, each drawing with actual info widens the result,
			// whatever its position.
			if(PrintAreaDefinedNameIntervalRange == null) {
				foreach(IDrawingObject drawingObject in Sheet.DrawingObjectsByZOrderCollections) {
					IDrawingActualPrintInfo actualInfo = drawingHelper.GetActualInfo(drawingObject);
					if(actualInfo != null) {
						drawingHelper.AddToCache(actualInfo);
						this.ProcessDrawingObjectCore(result, actualInfo.AnchorPoints);
					}
				}
			}
			else {
				CalculateRangeIntersectedWithDrawingObjects(result);
			}
		}
		protected override void CalculateRangeIntersectedWithDrawingObjects(RangeIntermediateInfo result) {
			foreach(AnchorPointPair pair in GetActualAnchorPointsOfDrawingsIntersectedWith(PrintAreaDefinedNameIntervalRange)) {
				ProcessDrawingObjectCore(result, pair);
			}
		}
		/// <summary>
		/// Lazy iterator: drawings are cached only as the caller enumerates, so caching depends on
		/// consuming the sequence. Drawings without actual info are skipped. addedToCache stops a
		/// drawing that overlaps both a repeated range and the given range from being cached twice.
		/// </summary>
		public IEnumerable<AnchorPointPair> GetActualAnchorPointsOfDrawingsIntersectedWith(CellRangeBase range) {
			foreach(IDrawingObject drawing in Sheet.DrawingObjectsByZOrderCollections) {
				IDrawingActualPrintInfo info = drawingHelper.GetActualInfo(drawing);
				if(info != null) {
					AnchorPointPair pair = info.AnchorPoints;
					AnchorPoint drawingFrom = pair.From;
					AnchorPoint drawingTo = pair.To;
					bool addedToCache = false;
					if(IntersectsWithRepeatedAreaRanges(drawingFrom, drawingTo)) {
						drawingHelper.AddToCache(info);
						addedToCache = true;
					}
					// The drawing's cell block runs from its From anchor cell to its To anchor
					// cell.
					if(range.Intersects(new CellRange(Sheet, new CellPosition(drawingFrom.Col, drawingFrom.Row), 
						new CellPosition(drawingTo.Col, drawingTo.Row)))) {
						if(!addedToCache)
							drawingHelper.AddToCache(info);
						yield return pair;
					}
				}
			}
		}
		private bool IntersectsWithRepeatedAreaRanges(AnchorPoint from, AnchorPoint to) {
			foreach(CellIntervalRange cellIntervalRange in RepeatedAreaColumnRowRanges) {
				if(cellIntervalRange != null &&
					cellIntervalRange.Intersects(new CellRange(Sheet, new CellPosition(from.Col, from.Row),
									new CellPosition(to.Col, to.Row))))
					return true;
			}
			return false;
		}
	}
	#endregion
}
