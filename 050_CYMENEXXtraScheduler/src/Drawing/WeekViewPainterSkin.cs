/*
 * Skinned painter for the week view. Separator sizes, view overlap and the border mode are read
 * from the skin on every access through the stored LookAndFeel. Each factory method builds a
 * skin-aware sub-painter from the right-to-left flag and that same LookAndFeel. Default
 * appearances are built from the same source, so one LookAndFeel drives every part of the drawing.
 */
#region Using Directives
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	public class WeekViewPainterSkin : WeekViewPainter {
		/// <summary>
		/// A null lookAndFeel is rejected through Exceptions.ThrowArgumentException, since every
		/// metric and sub-painter below reads from it.
		/// </summary>
		public WeekViewPainterSkin(bool isRightToLeft, UserLookAndFeel lookAndFeel) : base(isRightToLeft) {
			if(lookAndFeel == null)
				Exceptions.ThrowArgumentException("lookAndFeel", lookAndFeel);
			LookAndFeel = lookAndFeel;
		}
		/// <summary>
		/// Read from the skin on each call, not cached, so switching skins takes effect on the next
		/// layout.
		/// </summary>
		public override int ViewAndScrollbarVerticalSeparatorWidth { get { return SkinPainterHelper.GetViewAndScrollbarVerticalSeparatorWidth(LookAndFeel); } }
		public override int ViewAndScrollbarHorizontalSeparatorHeight { get { return SkinPainterHelper.GetViewAndScrollbarHorizontalSeparatorHeight(LookAndFeel); } }
		public override int ViewAreaOverlap { get { return SkinPainterHelper.GetSkinIntegerProperty(LookAndFeel, SchedulerSkins.OptViewAreaOverlap); } }
		/// <summary>
		/// Also passed to the cell header appearances in GetDefaultAppearances.
		/// </summary>
		public override bool EnhancedBorderCalculation { get { return SkinPainterHelper.GetSkinBooleanProperty(LookAndFeel, SchedulerSkins.OptEnhancedBorderCalculation); } }
		/// <summary>
		/// Settable, so assigning a new value changes later metric reads and the painters created
		/// after it. Painters already created keep the value they were built with.
		/// </summary>
		public UserLookAndFeel LookAndFeel { get; set; }
		public override void DrawViewAndScrollBarSeparator(GraphicsCache cache, Rectangle bounds) {
			SkinPainterHelper.DrawViewAndDateTimeSeparator(cache, LookAndFeel, bounds);
		}
		protected internal override SchedulerHeaderPainter CreateTabAreaPainter(SchedulerHeaderPainter tabPainter) {
			return new TabAreaSkinPainter(IsRightToLeft, LookAndFeel, tabPainter);
		}
		protected internal override SchedulerHeaderPainter CreateHeaderTabPainter(ObjectPainter buttonPainter) {
			return new SchedulerHeaderTabSkinPainter(IsRightToLeft, LookAndFeel, buttonPainter);
		}
		protected internal override BaseButtonsPanelPainter CreateHeaderTabButtonsPanelPainter() {
			return new SchedulerTabHeaderButtonPanelSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override BaseButtonsPanelPainter CreateTabAreaButtonsPanelPainter() {
			return new SchedulerTabAreaButtonPanelSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override SchedulerHeaderPainter CreateTabAreaSeparatorPainter() {
			return new TabAreaSeparatorSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override AppointmentPainter CreateAppointmentPainter() {
			// The week view reuses the month view's time-cell appointment skin painter, scaled by
			// ScaleDPI.
			return new MonthViewTimeCellAppointmentSkinPainter(IsRightToLeft, LookAndFeel, ScaleDPI);
		}
		/// <summary>
		/// The appearances come in groups: header captions and selection, then cell headers with
		/// right-aligned captions, then appointments, navigation buttons, and finally the normal
		/// and hovered more buttons.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new AppearanceDefaultInfo[]{
				HeaderAppearanceSkinHelper.CreateHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment.Center, LookAndFeel),
				HeaderAppearanceSkinHelper.CreateHeaderCaptionLineAppearance(),
				HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment.Center, LookAndFeel),
				HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionLineAppearance(),
				HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment.Center, LookAndFeel),
				HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionLineAppearance(),
				HeaderAppearanceSkinHelper.CreateSelectionAppearance(LookAndFeel, CYMENEX.Utils.HorzAlignment.Far, true),
				HeaderAppearanceSkinHelper.CreateMonthViewHeaderSelectionAppearance(LookAndFeel, CYMENEX.Utils.HorzAlignment.Far, false),
				HeaderAppearanceSkinHelper.CreateMonthViewHeaderAlternateSelectionAppearance(LookAndFeel, CYMENEX.Utils.HorzAlignment.Far, false),
				CellHeaderAppearanceSkinHelper.CreateHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment.Far, LookAndFeel, EnhancedBorderCalculation),
				CellHeaderAppearanceSkinHelper.CreateHeaderCaptionLineAppearance(),
				CellHeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment.Far, LookAndFeel, EnhancedBorderCalculation),
				CellHeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionLineAppearance(),
				AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(CYMENEX.Utils.VertAlignment.Default),
				NavigationButtonSkinAppearancesHelper.CreateNavigationButtonAppearance(CYMENEX.Utils.HorzAlignment.Center, LookAndFeel),
				NavigationButtonSkinAppearancesHelper.CreateNavigationButtonDisabledAppearance(CYMENEX.Utils.HorzAlignment.Center, LookAndFeel),
				MoreButtonAppearanceHelper.CreateSkinAppearance(LookAndFeel),
				MoreButtonAppearanceHelper.CreateSkinAppearanceHovered(LookAndFeel)
			};
		}
		/// <summary>
		/// Paired with the skin more-button appearances at the end of GetDefaultAppearances.
		/// </summary>
		protected override MoreButtonPainter CreateMoreButtonPainter() {
			return new MoreButtonSkinPainter(IsRightToLeft, LookAndFeel);
		}
	}
}
