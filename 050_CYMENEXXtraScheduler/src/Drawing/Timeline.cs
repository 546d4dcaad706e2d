/*
 * Supplies timeline pieces for the scheduler drawing layer: a header-level list with ordered range
 * insertion, the selection bar and its cells, grouping strategies that choose which layout
 * calculators a timeline view uses, the Timeline row tied to a resource or resource category over
 * an interval, and a helper that builds auto-height cell layers. The view asks a strategy for
 * calculators according to its grouping mode. Timeline clears its calculated flag whenever its
 * bounds actually change, so its layout must be worked out again after a move or resize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using CYMENEX.Skins.XtraScheduler;

namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderLevelCollection : System.Collections.Generic.List<SchedulerHeaderLevel> {
		public SchedulerHeaderLevelCollection()
			: base() {
		}
		public SchedulerHeaderLevelCollection(int capacity)
			: base(capacity) {
		}
		/// <summary>
		/// Accepts a non-generic ICollection and inserts its items one by one in enumeration order,
		/// advancing the index each time. For example, inserting [a, b] at 1 into [x, y] gives [x,
		/// a, b, y]. An item that is not a SchedulerHeaderLevel makes the foreach cast throw
		/// InvalidCastException.
		/// </summary>
		public void InsertRange(int index, System.Collections.ICollection c) {
			foreach (SchedulerHeaderLevel i in c) {
				Insert(index, i);
				index++;
			}
		}
	}
	public class SelectionBar : SchedulerViewCellContainer {
		public SelectionBar(SchedulerColorSchema colorSchema)
			: base(colorSchema) {
		}
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.SelectionBar; } }
		protected internal override SchedulerViewCellBase CreateCellInstance() {
			return new SelectionBarCell();
		}
	}
	public class SelectionBarCell : TimeCell {
		public SelectionBarCell() {
		}
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.SelectionBarCell; } }
		internal SkinElementInfo CachedSkinElementInfo { get; set; }
		protected internal override void UpdateSelection(CYMENEX.XtraScheduler.Native.SchedulerViewSelection selection) {
			// Selection is recomputed from scratch on each call, using the bounds-excluding
			// intersection test between the selection interval and this cell's interval.
			Selected = selection.Interval.IntersectsWithExcludingBounds(Interval);
		}
	}
	public class TimelineViewGroupByNoneStrategy : TimelineViewGroupTypeStrategy {
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			return new TimelineViewGroupByNoneCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			return new TimelineViewGroupByNoneHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		/// <summary>
		/// Both viewInfo and alternate are ignored; the same calculator type is always returned.
		/// </summary>
		public override VisuallyContinuousCellsInfosCalculator CreateVisuallyContinuousCellsInfosCalculator(SchedulerViewInfoBase viewInfo, bool alternate) {
			return new TimelineViewGroupByNoneVisuallyContinuousCellsInfosCalculator();
		}
	}
	public class TimelineViewGroupByResourceStrategy : TimelineViewGroupTypeStrategy {
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			return new TimelineViewGroupByDateCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			// Category headers are used only when the view can group by category. Otherwise the
			// headers fall back to the date-grouped calculator, matching the cells calculator
			// returned above.
			if (viewInfo.View.CanGroupByCategory())
				return new TimelineViewGroupByResourceCategoryHeadersLayoutCalculator(cache, viewInfo, painter);
			return new TimelineViewGroupByDateHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		public override NavigationButtonsLayoutCalculator CreateNavigationButtonsLayoutCalculator(PrevNextAppointmentIntervalPairCollection data, GraphicsCache cache, 
			SchedulerViewInfoBase viewInfo, NavigationButtonPainter painter) {
			return new NavigationButtonsLayoutCalculator(data, cache, viewInfo, painter, true);
		}
		public override VisuallyContinuousCellsInfosCalculator CreateVisuallyContinuousCellsInfosCalculator(SchedulerViewInfoBase viewInfo, bool alternate) {
			return new TimelineViewGroupByResourceVisuallyContinuousCellsInfosCalculator();
		}
	}
	public abstract class TimelineViewGroupTypeStrategy : ViewGroupTypeStrategy {
		/// <summary>
		/// The default builds a SelectionBarLayoutCalculator over the given anchor headers. Neither
		/// strategy in this document overrides it.
		/// </summary>
		public virtual SelectionBarLayoutCalculator CreateSelectionBarLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter, SchedulerHeaderCollection anchorHeaders) {
			return new SelectionBarLayoutCalculator(cache, viewInfo, painter, anchorHeaders);
		}
	}
	#region Timeline
	public class Timeline : TimelineBase {
		public Timeline(TimelineViewInfo viewInfo, Resource resource, TimeInterval interval, SchedulerColorSchema colorSchema)
			: base(viewInfo, resource, interval, colorSchema) {
			Initialize(viewInfo);
		}
		/// <summary>
		/// The timeline is built for the category's selected resource. The category itself is
		/// stored only when appointments are displayed in the category selector resource cell.
		/// </summary>
		public Timeline(TimelineViewInfo viewInfo, ResourceCategory resourceCategory, TimeInterval interval, SchedulerColorSchema colorSchema)
			: base(viewInfo, resourceCategory.SelectedResource, interval, colorSchema) {
			Initialize(viewInfo);
			if (ViewInfo.View.Control.OptionsView.ResourceCategories.AppointmentDisplayMode == ResourceCategoryAppointmentDisplayMode.InCategorySelectorResourceCell)
				this.ResourceCategory = resourceCategory;
		}
		public override Rectangle Bounds {
			get {
				return base.Bounds;
			}
			set {
				// Returning early on an equal value keeps IsCalculated set, so assigning the same
				// rectangle does not force a recalculation.
				if (base.Bounds.Equals(value))
					return;
				base.Bounds = value;
				IsCalculated = false;
			}
		}
		private void Initialize(TimelineViewInfo viewInfo) {
			// A null view info leaves ScrollInfo null and the layout mode untouched. Per-pixel
			// auto-height scrolling switches appointments to relative layout.
			ScrollInfo = viewInfo != null ? viewInfo.PerPixelScrollInfo : null;
			if (viewInfo != null && viewInfo.IsPerPixelAutoHeightScroll)
				AppointmentLayoutMode = XtraScheduler.Drawing.AppointmentLayoutMode.Relative;
		}
		/// <summary>
		/// Reinterprets TimelineSupport as a TimelineViewInfo; the cast throws if it holds any
		/// other type.
		/// </summary>
		internal new TimelineViewInfo ViewInfo { get { return (TimelineViewInfo)TimelineSupport; } }
		protected internal override TimelineWorkTimeCalculatorBase CreateWorkTimeCalculator() {
			// The calculator works from the view's inner view and this timeline's WorkDays.
			return new TimelineWorkTimeCalculator(this.ViewInfo.View.InnerView, this.WorkDays);
		}
	}
	#endregion
	#region TimelineAppointmentLayoutAutoHeightCellsHelper
	public class TimelineAppointmentLayoutAutoHeightCellsHelper : HorizontalAppointmentLayoutAutoHeightCellsHelper {
		public TimelineAppointmentLayoutAutoHeightCellsHelper(HorizontalAppointmentLayoutCalculator layoutCalculator)
			: base(layoutCalculator) {
		}
		protected internal override CellsLayerInfo CreateLayerInfo(VisuallyContinuousCellsInfo cells) {
			TimelineViewInfo viewInfo = (TimelineViewInfo)LayoutCalculator.ViewInfo;
			int minHeight = viewInfo.View.CellsAutoHeightOptions.MinHeight;
			// A MinHeight of zero is treated as unset and replaced by the more-button height. For
			// example, MinHeight 0 with a 16 px button gives 16.
			if (minHeight == 0)
				minHeight = LayoutCalculator.MoreButtonSize.Height;
			// The bottom indent is the painter's bottom padding plus the vertical header overlap;
			// for example, 2 + 1 gives 3.
			int bottomIndentFromCells = LayoutCalculator.Painter.BottomPadding + viewInfo.Painter.VerticalHeaderPainter.VerticalOverlap;
			// Collapsed resources get a CollapsedCellsLayerInfo built from the same minimum
			// height, indent and cells as the expanded case.
			if (!((IInternalResource)cells.Resource).IsExpanded)
				return new CollapsedCellsLayerInfo(minHeight, bottomIndentFromCells, cells);
			else
				return new CellsLayerInfo(minHeight, bottomIndentFromCells, cells);
		}
	}
	#endregion
}
