/*
 * Presents a week view appearance's header caption, today caption and selection appearances as a
 * base header appearance, and registers each one in Names under its property name. The constructor
 * subscribes to the parent's Disposed event. When that event fires, the handler unsubscribes,
 * releases the parent and clears all seven appearance references.
 */
using System;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class BaseHeaderAppearanceContainer :XtraScheduler.BaseHeaderAppearance {
		private XtraScheduler.WeekViewAppearance parentAppearance;
		public BaseHeaderAppearanceContainer(XtraScheduler.WeekViewAppearance appearance) {
			this.parentAppearance = appearance;
			// This subscription ties the container to the parent's lifetime, so it stops holding
			// appearances the parent has already disposed.
			parentAppearance.Disposed += new EventHandler(OnParentDisposed);
			this.HeaderCaption = appearance.CellHeaderCaption;
			this.HeaderCaptionLine = appearance.CellHeaderCaptionLine;
			this.AlternateHeaderCaption = appearance.TodayCellHeaderCaption;
			this.AlternateHeaderCaptionLine = appearance.TodayCellHeaderCaptionLine;
			this.Selection = appearance.Selection;
			this.HeaderSelection = appearance.HeaderSelection;
			this.HeaderAlternateSelection = appearance.HeaderAlternateSelection;
			// Each Names entry points to the same object assigned above, so a lookup by name
			// returns the parent's appearance.
			this.Names["HeaderCaption"] = this.HeaderCaption;
			this.Names["HeaderCaptionLine"] = this.HeaderCaptionLine;
			this.Names["AlternateHeaderCaption"] = this.AlternateHeaderCaption;
			this.Names["AlternateHeaderCaptionLine"] = this.AlternateHeaderCaptionLine;
			this.Names["Selection"] = this.Selection;
			this.Names["HeaderSelection"] = this.HeaderSelection;
			this.Names["HeaderAlternateSelection"] = this.HeaderAlternateSelection;
		}
	  protected override void CreateAppearances() {
		}
		private void OnParentDisposed(object sender, EventArgs a) {
			parentAppearance.Disposed -= new EventHandler(OnParentDisposed);
			parentAppearance = null;
			this.HeaderCaption = null;
			this.HeaderCaptionLine = null;
			this.AlternateHeaderCaption = null;
			this.AlternateHeaderCaptionLine = null;
			this.Selection = null;
			this.HeaderSelection = null;
			this.HeaderAlternateSelection = null;
		}
	}
}
