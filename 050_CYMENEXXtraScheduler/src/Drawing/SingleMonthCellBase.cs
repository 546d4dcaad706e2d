/*
 * Base for day cells that own a day header. The constructor builds the header through the subclass
 * factory and seeds it with the cell's interval, selection and resource. The cell also carries the
 * header's preliminary layout result and a top-border flag that the container reads while laying
 * out headers.
 */
#region using directives
using System.Drawing;
using CYMENEX.Utils.Drawing;

using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Services.Internal;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing;
#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	public abstract class SingleMonthCellBase : SchedulerViewCellBase {
		private readonly SchedulerHeader header;
		private SchedulerHeaderPreliminaryLayoutResult headerPreliminaryResult;
		private bool shouldHaveTopBorder;
		private readonly BaseHeaderAppearanceContainer headerAppearance;

		protected internal abstract DayHeader CreateHeaderInstance(BaseHeaderAppearance appearance, bool enhancedBorderCalculation);
		protected internal abstract void SetHeaderCaption(HeaderCaptionFormatProviderBase provider, GraphicsCache cache);

		protected SingleMonthCellBase(BaseHeaderAppearanceContainer headerAppearance, bool enhancedBorderCalculation) {
			this.headerAppearance = headerAppearance;
			// CreateHeader calls the abstract CreateHeaderInstance from the constructor, so
			// subclass overrides run before their own constructor bodies. headerAppearance must be
			// assigned before this call.
			this.header = CreateHeader(enhancedBorderCalculation);
		}
		public SchedulerHeader Header { get { return header; } }
		protected internal bool ShouldHaveTopBorder { get { return shouldHaveTopBorder; } set { shouldHaveTopBorder = value; } }
		public SchedulerHeaderPreliminaryLayoutResult HeaderPreliminaryResult { get { return headerPreliminaryResult; } set { headerPreliminaryResult = value; } }
		/// <summary>
		/// Interval, Selected and Resource are copied as they stand at construction; the
		/// container's InitializeCell later sets the header's interval and resource again.
		/// </summary>
		private SchedulerHeader CreateHeader(bool enhancedBorderCalculation) {
			DayHeader result = CreateHeaderInstance(this.headerAppearance, enhancedBorderCalculation);
			result.Interval = Interval;
			result.Selected = Selected;
			result.Resource = Resource;
			return result;
		}
		/// <summary>
		/// By default the header starts with the whole cell's bounds, and verticalOverlap is not
		/// used.
		/// </summary>
		protected internal virtual Rectangle CalculateInitialHeaderBounds(int verticalOverlap) {
			return Bounds;
		}
		protected internal virtual void SetHeaderToolTip() {
			Header.ToolTipText = DateTimeFormatHelper.DateToLongDateString(Header.Interval.Start);
		}
		internal void InitializeRightToLeft(bool isRightToLeft) {
		}
		/// <summary>
		/// Both the cell and its header compute the today adorner so each can show it.
		/// </summary>
		public override void CalculateTodayAdornerCore(SchedulerViewBase view) {
			base.CalculateTodayAdornerCore(view);
			Header.CalculateTodayAdornerCore(view);
		}
	}
}
