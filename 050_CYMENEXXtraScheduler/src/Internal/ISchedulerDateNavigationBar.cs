/*
 * Describes a disposable date navigation bar. It has toggles for its today, view selector and
 * navigation buttons, calendar button options, size measurement, layout applied from a view info,
 * and an accessible button caption.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Internal {
	public interface ISchedulerDateNavigationBar : IDisposable {
		bool Visible { get; set; }
		bool ShowTodayButton { get; set; }
		bool ShowViewSelectorButton { get; set; }
		bool ShowNavigationButtons { get; set; }
		CalendarButtonOptions CalendarButton { get; }
		void UpdatePaintStyle();
		void AttachToOwner();
		Size CalcBestSize();
		string CalculateAccessibleButtonCaption();
		void ApplyLayout(DateNavigationBarViewInfo viewInfo);
	}
} 
