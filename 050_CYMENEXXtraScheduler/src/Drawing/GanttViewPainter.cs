/*
 * Painters for the Gantt view, which extend the timeline painter by also drawing dependency lines.
 * GanttViewPainter creates its dependency painter in Initialize through the abstract factory
 * CreateDependencyPainter. Each style subclass supplies matching painters for dependencies,
 * headers, navigation buttons, appointments and the time indicator, plus a set of default
 * appearances. The skin variant passes the UserLookAndFeel it receives to every painter and skin
 * metric. The Windows XP variant uses XP painters and flat appearance helpers.
 */
using System.Drawing;
using CYMENEX.Data;
using CYMENEX.XtraScheduler.Drawing.Customization;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Internal;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
	public abstract class GanttViewPainter : TimelineViewPainter {
		/// <summary>
		/// Stays null until Initialize runs, so drawing before Initialize throws a
		/// NullReferenceException in DrawDependencies.
		/// </summary>
		GanttDependenciesPainter dependencyPainter;
		#region Properties
		public GanttDependenciesPainter DependencyPainter { get { return dependencyPainter; } }
		#endregion
		protected GanttViewPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		/// <summary>
		/// Calls base.Initialize first and then builds the dependency painter, so the subclass
		/// factory runs on an initialized painter.
		/// </summary>
		public override void Initialize() {
			base.Initialize();
			dependencyPainter = CreateDependencyPainter();
		}
		protected internal abstract GanttDependenciesPainter CreateDependencyPainter();
		/// <summary>
		/// Dependencies are painted after the base appointments pass, so the lines lie over the
		/// appointment bars rather than under them.
		/// </summary>
		protected internal override void DrawAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			base.DrawAppointments(cache, viewInfo);
			DrawDependencies(cache, viewInfo);
		}
		/// <summary>
		/// Casts the view info to GanttViewInfo, so passing any other view info type throws
		/// InvalidCastException.
		/// </summary>
		protected internal virtual void DrawDependencies(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			DependencyPainter.DrawDependencies(cache, (GanttViewInfo)viewInfo);
		}
		/// <summary>
		/// Default appointment painter for styles that do not override it; the Windows XP variant
		/// keeps it.
		/// </summary>
		protected internal override AppointmentPainter CreateAppointmentPainter() {
			return new GanttViewAppointmentPainter(IsRightToLeft);
		}
	}
	#region GanttViewPainterSkin
	public class GanttViewPainterSkin : GanttViewPainter {
		/// <summary>
		/// Skin source used by every factory method and metric in this class; the constructor
		/// rejects null through Guard.
		/// </summary>
		UserLookAndFeel lookAndFeel;
		public GanttViewPainterSkin(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft) {
			Guard.ArgumentNotNull(lookAndFeel, "lookAndFeel");
			this.lookAndFeel = lookAndFeel;
		}
		#region Properties
		/// <summary>
		/// These four values are read from the current skin on each get and are not cached, so a
		/// skin change shows up on the next read.
		/// </summary>
		public override int ViewAndScrollbarVerticalSeparatorWidth { get { return SkinPainterHelper.GetViewAndScrollbarVerticalSeparatorWidth(lookAndFeel); } }
		public override int ViewAndScrollbarHorizontalSeparatorHeight { get { return SkinPainterHelper.GetViewAndScrollbarHorizontalSeparatorHeight(lookAndFeel); } }
		public override int ViewAreaOverlap { get { return SkinPainterHelper.GetSkinIntegerProperty(lookAndFeel, SchedulerSkins.OptViewAreaOverlap); } }
		/// <summary>
		/// Looked up as a boolean skin option, unlike the three integer values above.
		/// </summary>
		public override bool EnhancedBorderCalculation { get { return SkinPainterHelper.GetSkinBooleanProperty(lookAndFeel, SchedulerSkins.OptEnhancedBorderCalculation); } }
		#endregion
		public override void DrawViewAndScrollBarSeparator(GraphicsCache cache, Rectangle bounds) {
			SkinPainterHelper.DrawViewAndDateTimeSeparator(cache, lookAndFeel, bounds);
		}
		#region Factory methods
		/// <summary>
		/// Each skinned painter gets the same look and feel instance and the same right-to-left
		/// flag.
		/// </summary>
		protected internal override GanttDependenciesPainter CreateDependencyPainter() {
			return new GanttDependenciesSkinPainter(IsRightToLeft, lookAndFeel);
		}
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderSkinPainter(IsRightToLeft, lookAndFeel);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalSkinPainter(IsRightToLeft, lookAndFeel);
		}
		/// <summary>
		/// Only the skin variant overrides the more button factory; the Windows XP variant keeps
		/// the inherited one.
		/// </summary>
		protected override MoreButtonPainter CreateMoreButtonPainter() {
			return new MoreButtonSkinPainter(IsRightToLeft, lookAndFeel);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonSkinPainter(IsRightToLeft, lookAndFeel);
		}
		protected internal override AppointmentPainter CreateAppointmentPainter() {
			return new GanttViewAppointmentSkinPainter(IsRightToLeft, lookAndFeel);
		}
		/// <summary>
		/// The first two entries are built inline: "Dependency" is gray and "SelectedDependency" is
		/// black, both with a transparent background. The rest come from skin helpers that take
		/// lookAndFeel, and all header and navigation captions are centered.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new AppearanceDefaultInfo[] { 
				 new AppearanceDefaultInfo("Dependency", new AppearanceDefault(Color.Gray, Color.Transparent)),
				 new AppearanceDefaultInfo("SelectedDependency", new AppearanceDefault(Color.Black, Color.Transparent)),

				 HeaderAppearanceSkinHelper.CreateHeaderCaptionAppearance(HorzAlignment.Center, lookAndFeel),
				 HeaderAppearanceSkinHelper.CreateHeaderCaptionLineAppearance(),

				 HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center, lookAndFeel),
				 HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionLineAppearance(),

				 HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center, lookAndFeel),
				 HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionLineAppearance(),

				 HeaderAppearanceSkinHelper.CreateSelectionAppearance(lookAndFeel, HorzAlignment.Center),
				 HeaderAppearanceSkinHelper.CreateHeaderSelectionAppearance(lookAndFeel, HorzAlignment.Center),
				 HeaderAppearanceSkinHelper.CreateHeaderAlternateSelectionAppearance(lookAndFeel, HorzAlignment.Center),

				 AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),

				 NavigationButtonSkinAppearancesHelper.CreateNavigationButtonAppearance(HorzAlignment.Center, lookAndFeel),
				 NavigationButtonSkinAppearancesHelper.CreateNavigationButtonDisabledAppearance(HorzAlignment.Center, lookAndFeel),
				 MoreButtonAppearanceHelper.CreateSkinAppearance(lookAndFeel),
				 MoreButtonAppearanceHelper.CreateSkinAppearanceHovered(lookAndFeel)
			};
		}
		protected override TimeIndicatorPainter CreateTimeIndicatorPainter() {
			return new TimeIndicatorSkinPainter(IsRightToLeft, lookAndFeel);
		}
		#endregion
	}
	#endregion
	#region GanttViewPainterWindowsXP
	/// <summary>
	/// Needs no look and feel. It keeps the inherited appointment painter
	/// (GanttViewAppointmentPainter) and the inherited more button painter.
	/// </summary>
	public class GanttViewPainterWindowsXP : GanttViewPainter {
		public GanttViewPainterWindowsXP(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		#region Factory methods
		protected internal override GanttDependenciesPainter CreateDependencyPainter() {
			return new GanttDependenciesWindowsXPPainter(IsRightToLeft);
		}
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderWindowsXPPainter(IsRightToLeft);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalWindowsXPPainter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonWindowsXPPainter(IsRightToLeft);
		}
		/// <summary>
		/// Mirrors the skin list entry for entry, with the same 16 appearances in the same order
		/// and the same dependency colors, but uses the flat helpers, which take no look and feel.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new AppearanceDefaultInfo[] { 
				 new AppearanceDefaultInfo("Dependency", new AppearanceDefault(Color.Gray, Color.Transparent)),
				 new AppearanceDefaultInfo("SelectedDependency", new AppearanceDefault(Color.Black, Color.Transparent)),

				 HeaderAppearanceFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Center),
				 HeaderAppearanceFlatHelper.CreateHeaderCaptionLineAppearance(),

				 HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center),
				 HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),

				 HeaderAppearanceFlatHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center),
				 HeaderAppearanceFlatHelper.CreateResourceHeaderCaptionLineAppearance(),

				 HeaderAppearanceFlatHelper.CreateSelectionAppearance(HorzAlignment.Center),
				 HeaderAppearanceFlatHelper.CreateHeaderSelectionAppearance(HorzAlignment.Center),
				 HeaderAppearanceFlatHelper.CreateHeaderAlternateSelectionAppearance(HorzAlignment.Center),

				 AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),

				 NavigationButtonFlatAppearancesHelper.CreateNavigationButtonAppearance(),
				 NavigationButtonFlatAppearancesHelper.CreateNavigationButtonDisabledAppearance(),
				 MoreButtonAppearanceHelper.CreateFlatAppearance(),
				 MoreButtonAppearanceHelper.CreateFlatAppearanceHovered()
			};
		}
		/// <summary>
		/// Completes the XP painter set by matching the time indicator painter to the header and
		/// navigation painters above.
		/// </summary>
		protected override TimeIndicatorPainter CreateTimeIndicatorPainter() {
			return new TimeIndicatorWindowsXPPainter(IsRightToLeft);
		}
		#endregion
	}
	#endregion
}
