/*
 * Base for layout calculators that work with cell containers. It picks a resource's color scheme,
 * shifts rectangles by the header painter's vertical overlap, clears container borders and finds
 * containers in the preliminary layout result. The overlap helpers need Painter to be a
 * SchedulerHeaderPainter.
 */
using System;
using System.Drawing;

using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal.Implementations;

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerViewCellsLayoutCalculator
	public abstract class SchedulerViewCellsLayoutCalculator : SchedulerViewLayoutCalculatorBase {
		protected SchedulerViewCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		#region GetColorSchema
		/// <summary>
		/// When the control has a base scheme, a clone of it is returned, but the resource's own
		/// cell color is still looked up and cached under its Id.
		/// </summary>
		protected internal virtual SchedulerColorSchema GetColorSchema(Resource resource, int visibleResourceIndex) {
			int resourceColorIndex = CalculateResourceColorIndex(visibleResourceIndex);
			if (View.Control.HasBaseColorScheme) {
				SchedulerColorSchema baseColorScheme = (SchedulerColorSchema)View.Control.BaseColorScheme.Clone();
				Color color = View.GetResourceColorSchema(resource, resourceColorIndex).Cell;
				View.CacheResourceColor(resource.Id, color);
				return baseColorScheme;
			} else
				return View.GetResourceColorSchema(resource, resourceColorIndex);
		}
		#endregion
		#region GetVerticalOvertlap
		protected int GetVerticalOvertlap() {
			// The cast throws if Painter is another painter type.
			return ((SchedulerHeaderPainter)Painter).VerticalOverlap;
		}
		#endregion
		#region AdjustWeekVerticallyUp
		/// <summary>
		/// Only the top edge moves, so with overlap 2 and top 10 the rectangle starts at 8 and is 2
		/// taller.
		/// </summary>
		protected internal Rectangle AdjustWeekVerticallyUp(int left, int top, int right, int bottom) {
			int verticalOverlap = GetVerticalOvertlap();
			return Rectangle.FromLTRB(left, top - verticalOverlap, right, bottom);
		}
		#endregion
		#region AdjustWeekVerticallyDown
		/// <summary>
		/// The top edge moves down while the bottom stays, so height shrinks by the overlap.
		/// </summary>
		protected internal Rectangle AdjustWeekVerticallyDown(int left, int top, int right, int bottom) {
			int verticalOverlap = GetVerticalOvertlap();
			return Rectangle.FromLTRB(left, top + verticalOverlap, right, bottom);
		}
		#endregion
		protected internal virtual void ResetContainerBorders(SchedulerViewCellContainer container) {
			container.HasLeftBorder = false;
			container.HasTopBorder = false;
			container.HasRightBorder = false;
			container.HasBottomBorder = false;
		}
		/// <summary>
		/// A category match uses reference equality and ignores the resource, while
		/// ResourceBase.Empty matches any container's resource. The first match for the interval
		/// wins.
		/// </summary>
		protected virtual SchedulerViewCellContainer GetCellContainerByResourceAndInterval(Resource resource, ResourceCategory resourceCategory, TimeInterval interval) {
			if (resourceCategory != null)
				return ViewInfo.PreliminaryLayoutResult.CellContainers.Find(delegate(SchedulerViewCellContainer cc) { return object.ReferenceEquals(cc.ResourceCategory, resourceCategory) && cc.Interval.Equals(interval); });
			else
				return ViewInfo.PreliminaryLayoutResult.CellContainers.Find(delegate(SchedulerViewCellContainer cc) { return (object.ReferenceEquals(cc.Resource, resource) || object.ReferenceEquals(resource, ResourceBase.Empty)) && cc.Interval.Equals(interval); });
		}
	}
	#endregion
}
