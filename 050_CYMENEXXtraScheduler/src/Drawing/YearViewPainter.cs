/*
 * Paints the year view as a grid of months. Initialize builds three helper painters after the base
 * setup: a single-month painter whose header painter wraps the horizontal header painter, plus
 * week-day and month header painters from CreateHorizontalHeaderPainter. Headers are drawn month
 * captions first, then week-day captions, then corners. Cell containers are drawn month by month,
 * each followed by its time regions, and appointments go through a timeline appointment painter.
 * The flat and Office 2003 subclasses choose the header and navigation painters and supply default
 * appearances.
 */
using System.Collections.Generic;
using CYMENEX.Utils.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing.Styles;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing.Helpers;
using CYMENEX.XtraScheduler.Drawing.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewPainter
	public abstract class YearViewPainter : ViewPainter {
		protected YearViewPainter(bool isRightToLeft) : base(isRightToLeft) { }
		#region HideSelection
		public override bool HideSelection {
			get { return base.HideSelection; }
			// The setter dereferences HorizontalSingleMonthPainter, so Initialize must have run
			// first. It pushes the value to that painter's cell and header painters, but not to
			// the week-day or month header painters.
			set {
				base.HideSelection = value;
				HorizontalSingleMonthPainter.CellPainter.HideSelection = value;
				HorizontalSingleMonthPainter.HeaderPainter.HideSelection = value;
			}
		}
		#endregion
		/// <summary>
		/// Assigned only in Initialize; null until then.
		/// </summary>
		protected internal SingleMonthPainter HorizontalSingleMonthPainter { get; private set; }
		protected internal SchedulerHeaderPainter HorizontalWeekHeaderPainter { get; private set; }
		protected internal SchedulerHeaderPainter HorizontalMonthHeaderPainter { get; private set; }
		/// <summary>
		/// The factories run after base.Initialize(). The single-month factory reads
		/// HorizontalHeaderPainter and ScaleDPI, and each created painter is given this painter's
		/// ScaleDPI.
		/// </summary>
		public override void Initialize() {
			base.Initialize();
			HorizontalSingleMonthPainter = CreateHorizontalSingleMonthPainter();
			HorizontalSingleMonthPainter.ScaleDPI = ScaleDPI;
			HorizontalWeekHeaderPainter = CreateHorizontalWeekHeaderPainter();
			HorizontalWeekHeaderPainter.ScaleDPI = ScaleDPI;
			HorizontalMonthHeaderPainter = CreateHorizontalMonthHeaderPainter();
			HorizontalMonthHeaderPainter.ScaleDPI = ScaleDPI;
		}
		/// <summary>
		/// viewInfo must be a YearViewInfo. Month captions are painted first, then week-day
		/// captions, then corners with the general horizontal header painter, so later layers cover
		/// earlier ones wherever they overlap.
		/// </summary>
		public override void DrawHeaders(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			YearViewInfo yearView = (YearViewInfo)viewInfo;
			SchedulerControl control = viewInfo.View.Control;
			HorizontalMonthHeaderPainter.DrawHeaders(cache, yearView.MonthHeaders, control);
			HorizontalWeekHeaderPainter.DrawHeaders(cache, yearView.WeekDaysHeaders, control);
			HorizontalHeaderPainter.DrawHeaders(cache, yearView.Corners, control);
		}
		/// <summary>
		/// Skipped entirely when the view draws only appointments. Otherwise all cell containers go
		/// to DrawMonths with the single-month painter, and the control serves as custom-draw
		/// provider.
		/// </summary>
		protected internal override void DrawCellContainers(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			if (viewInfo.View.DrawOnlyAppointments)
				return;
			YearViewInfo yearView = (YearViewInfo)viewInfo;
			DrawMonths(cache, viewInfo, viewInfo.CellContainers, this.HorizontalSingleMonthPainter, viewInfo.View.Control);
		}
		/// <summary>
		/// Appointments of all scroll containers go through AppointmentPainter in one call;
		/// viewInfo must also cast to WeekViewInfo.
		/// </summary>
		protected internal override void DrawAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			WeekViewInfo weekView = (WeekViewInfo)viewInfo;
			AppointmentPainter.DrawAppointments(cache, viewInfo, viewInfo.GetScrollContainers());
		}
		/// <summary>
		/// The non-skinned year view uses the timeline appointment painter; the skinned
		/// YearViewAppointmentSkinPainter likewise derives from the timeline skin painter.
		/// </summary>
		protected internal override AppointmentPainter CreateAppointmentPainter() {
			return new TimelineAppointmentPainter(this.IsRightToLeft);
		}
		/// <summary>
		/// Cell layout for this view is delegated to the single-month painter, which exists only
		/// after Initialize.
		/// </summary>
		protected internal override ViewPainterBase SelectCellsLayoutPainter() {
			return this.HorizontalSingleMonthPainter;
		}
		/// <summary>
		/// The month-cell header painter wraps HorizontalHeaderPainter and takes paddings, boldness
		/// and fore colours from it. It gets ScaleDPI here because Initialize sets ScaleDPI only on
		/// the returned SingleMonthPainter.
		/// </summary>
		protected virtual SingleMonthPainter CreateHorizontalSingleMonthPainter() {
			HorizontalSingleMonthHeaderPainter hoSingleWeekHeaderPainter = new HorizontalSingleMonthHeaderPainter(IsRightToLeft, HorizontalHeaderPainter);
			hoSingleWeekHeaderPainter.ScaleDPI = ScaleDPI;
			return new SingleMonthPainter(IsRightToLeft, hoSingleWeekHeaderPainter);
		}
		/// <summary>
		/// Both header factories call CreateHorizontalHeaderPainter again. With the flat and Office
		/// 2003 subclasses, each therefore gets its own new instance rather than sharing
		/// HorizontalHeaderPainter.
		/// </summary>
		protected virtual SchedulerHeaderPainter CreateHorizontalWeekHeaderPainter() {
			return CreateHorizontalHeaderPainter();
		}
		protected virtual SchedulerHeaderPainter CreateHorizontalMonthHeaderPainter() {
			return CreateHorizontalHeaderPainter();
		}
		/// <summary>
		/// A null collection draws nothing. Each container must be a SingleMonthViewInfo, and its
		/// time regions are drawn right after its cells, so they lie over that month's cells.
		/// </summary>
		protected virtual void DrawMonths(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerViewCellContainerCollection months, SingleMonthPainter painter, SchedulerControl control) {
			if (months == null)
				return;
			int count = months.Count;
			for (int i = 0; i < count; i++) {
				SingleMonthViewInfo monthViewInfo = (SingleMonthViewInfo)months[i];
				painter.Draw(cache, monthViewInfo, control);
				// Time regions use the view info's CustomDrawProvider, while the cells use the
				// control passed in.
				DrawTimeRegionForContainer(cache, monthViewInfo, viewInfo.TimeRegionSchemes, viewInfo.CustomDrawProvider);
			}
		}
		/// <summary>
		/// A fresh brush cache built from the view's time region schemes and a fresh region painter
		/// are created for each month. Each region is drawn against the month's bounds.
		/// </summary>
		void DrawTimeRegionForContainer(GraphicsCache cache, SingleMonthViewInfo monthViewInfo, IList<TimeRegionScheme> timeRegionSchemes, ISupportCustomDraw customDrawProvider) {
			TimeRegionBrushCache brushCache = new TimeRegionBrushCache(timeRegionSchemes);
			SimpleTimeRegionPainter timeRegionPainter = new SimpleTimeRegionPainter(false);
			monthViewInfo.TimeRegions.ForEach((timeRegion) => {
				timeRegionPainter.Draw(cache, timeRegion, monthViewInfo.Bounds, brushCache, customDrawProvider);
			});
		}
	}
	#endregion
	#region YearViewPainterFlat
	/// <summary>
	/// Flat style: the header, vertical header and navigation painters are all flat variants.
	/// </summary>
	public class YearViewPainterFlat : YearViewPainter {
		public YearViewPainterFlat(bool isRightToLeft) : base(isRightToLeft) { }
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderFlatPainter(IsRightToLeft);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalFlatPainter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonFlatPainter(IsRightToLeft);
		}
		/// <summary>
		/// Month and week header captions are built from ControlText, Control and Color.Transparent
		/// and centred both ways. General header captions are centred, cell header captions align
		/// Far, and the selection appearances align Far.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new AppearanceDefaultInfo[] {
				new AppearanceDefaultInfo("MonthHeaderCaption", 
					new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control, HorzAlignment.Center, VertAlignment.Center)),
				new AppearanceDefaultInfo("WeekHeaderCaption", 
					new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control, HorzAlignment.Center, VertAlignment.Center)),
				
				HeaderAppearanceFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateResourceHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateSelectionAppearance(HorzAlignment.Far),
				HeaderAppearanceFlatHelper.CreateHeaderSelectionAppearance(HorzAlignment.Far),
				HeaderAppearanceFlatHelper.CreateHeaderAlternateSelectionAppearance(HorzAlignment.Far),

				CellHeaderAppearanceFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Far),
				CellHeaderAppearanceFlatHelper.CreateHeaderCaptionLineAppearance(),
				CellHeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Far),
				CellHeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),
				AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),
				NavigationButtonFlatAppearancesHelper.CreateNavigationButtonAppearance(),
				NavigationButtonFlatAppearancesHelper.CreateNavigationButtonDisabledAppearance(),
				MoreButtonAppearanceHelper.CreateFlatAppearance(), 
				MoreButtonAppearanceHelper.CreateFlatAppearanceHovered()
			};
		}
	}
	#endregion
	#region YearViewPainterOffice2003
	/// <summary>
	/// Office 2003 style: same layout as the flat painter, but with Office 2003 header and
	/// navigation painters.
	/// </summary>
	public class YearViewPainterOffice2003: YearViewPainter {
		public YearViewPainterOffice2003(bool isRightToLeft) : base(isRightToLeft) { }
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderOffice2003Painter(this.IsRightToLeft);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalOffice2003Painter(this.IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonOffice2003Painter(IsRightToLeft);
		}
		/// <summary>
		/// Month and week header captions use a vertical gradient between much lighter versions of
		/// the Office 2003 gradient-bar background and bottom colours, centred both ways. The
		/// remaining entries match the flat set, but are built with Office 2003 helpers.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new AppearanceDefaultInfo[] {
				new AppearanceDefaultInfo("MonthHeaderCaption", 
					new AppearanceDefault(SystemColors.ControlText, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.GradientBarBackground]),
						Color.Transparent, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.GradientBarBottom]),
						LinearGradientMode.Vertical, HorzAlignment.Center, VertAlignment.Center)),
				new AppearanceDefaultInfo("WeekHeaderCaption", 
					new AppearanceDefault(SystemColors.ControlText, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.GradientBarBackground]), 
						Color.Transparent, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.GradientBarBottom]),
						LinearGradientMode.Vertical, HorzAlignment.Center, VertAlignment.Center)),

				HeaderAppearanceOffice2003Helper.CreateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceOffice2003Helper.CreateHeaderCaptionLineAppearance(),
				HeaderAppearanceOffice2003Helper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceOffice2003Helper.CreateAlternateHeaderCaptionLineAppearance(),
				HeaderAppearanceOffice2003Helper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceOffice2003Helper.CreateResourceHeaderCaptionLineAppearance(),
				HeaderAppearanceOffice2003Helper.CreateSelectionAppearance(HorzAlignment.Far),
				HeaderAppearanceOffice2003Helper.CreateHeaderSelectionAppearance(HorzAlignment.Far),
				HeaderAppearanceOffice2003Helper.CreateHeaderAlternateSelectionAppearance(HorzAlignment.Far),

				CellHeaderAppearanceOffice2003Helper.CreateHeaderCaptionAppearance(HorzAlignment.Far),
				CellHeaderAppearanceOffice2003Helper.CreateHeaderCaptionLineAppearance(),
				CellHeaderAppearanceOffice2003Helper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Far),
				CellHeaderAppearanceOffice2003Helper.CreateAlternateHeaderCaptionLineAppearance(),
				AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),
				NavigationButtonOffice2003AppearancesHelper.CreateNavigationButtonAppearance(),
				NavigationButtonOffice2003AppearancesHelper.CreateNavigationButtonDisabledAppearance(),
				MoreButtonAppearanceHelper.CreateOffice2003Appearance(),
				MoreButtonAppearanceHelper.CreateOffice2003AppearanceHovered()
			};
		}
	}
	#endregion
}
