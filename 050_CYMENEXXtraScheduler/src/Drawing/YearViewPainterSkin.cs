/*
 * Paints the year view with sizes, colors and element choices read from the skin of a
 * UserLookAndFeel. The look-and-feel given to the constructor, or UserLookAndFeel.Default, is
 * stored once and handed to every sub-painter this class creates. Headers, navigation buttons,
 * more buttons, appointments and the single-month painter therefore all draw from the same skin.
 * Separator sizes, view overlap and the border mode are read from the skin each time their getters
 * run. The default appearance table layers skin elements over system-color fallbacks.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Skins;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.Design;
namespace CYMENEX.XtraScheduler.Drawing {
	public class YearViewPainterSkin : YearViewPainter {
		readonly UserLookAndFeel lookAndFeel;
		/// <summary>
		/// A null look-and-feel is rejected through Exceptions.ThrowArgumentException before the
		/// field is set, because every creator method and skin property below reads LookAndFeel.
		/// </summary>
		public YearViewPainterSkin(bool isRightToLeft, UserLookAndFeel lookAndFeel) : base(isRightToLeft) {
			if (lookAndFeel == null)
				Exceptions.ThrowArgumentException("lookAndFeel", lookAndFeel);
			this.lookAndFeel = lookAndFeel;
		}
		/// <summary>
		/// Falls back to UserLookAndFeel.Default, so a painter built this way follows the
		/// application-wide skin.
		/// </summary>
		public YearViewPainterSkin(bool isRightToLeft) : this(isRightToLeft, UserLookAndFeel.Default) {
		}
		/// <summary>
		/// Hands the cell to the cell painter of the horizontal single-month painter, so the today
		/// highlight border is drawn the way month cells are skinned.
		/// </summary>
		protected override void DrawHighlightTodayCellAdornerBordersCore(GraphicsCache cache, SchedulerViewInfoBase viewInfo, BorderObjectViewInfo cell) {			
			HorizontalSingleMonthPainter.CellPainter.DrawHighlightTodayAdornerBorderCore(cache, viewInfo, cell);
		}
		#region Properties
		public override int ViewAndScrollbarVerticalSeparatorWidth { get { return SkinPainterHelper.GetViewAndScrollbarVerticalSeparatorWidth(this.LookAndFeel); } }
		public override int ViewAndScrollbarHorizontalSeparatorHeight { get { return SkinPainterHelper.GetViewAndScrollbarHorizontalSeparatorHeight(this.LookAndFeel); } }
		/// <summary>
		/// The overlap comes from the skin's integer option, not from a constant in this class.
		/// </summary>
		public override int ViewAreaOverlap { get {return SkinPainterHelper.GetSkinIntegerProperty(LookAndFeel, SchedulerSkins.OptViewAreaOverlap); } }
		/// <summary>
		/// GetDefaultAppearances passes this value to the cell-header helpers, so changing the skin
		/// option also changes the caption defaults built there.
		/// </summary>
		public override bool EnhancedBorderCalculation { get { return SkinPainterHelper.GetSkinBooleanProperty(LookAndFeel, SchedulerSkins.OptEnhancedBorderCalculation); } }
		protected UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		#endregion
		/// <summary>
		/// Reuses the skin helper that draws the view and date-time separator for the view and
		/// scrollbar separator.
		/// </summary>
		public override void DrawViewAndScrollBarSeparator(GraphicsCache cache, Rectangle bounds) {
			SkinPainterHelper.DrawViewAndDateTimeSeparator(cache, LookAndFeel, bounds); 
		}
		protected override SingleMonthPainter CreateHorizontalSingleMonthPainter() {
			// The header painter wraps HorizontalHeaderPainter and gets this painter's ScaleDPI
			// before the skin month painter is built around it, so the header uses the same scale
			// as this painter.
			HorizontalSingleMonthHeaderPainter headerPainter = new HorizontalSingleMonthHeaderPainter(IsRightToLeft, HorizontalHeaderPainter);
			headerPainter.ScaleDPI = this.ScaleDPI;
			return new SingleMonthSkinPainter(IsRightToLeft, headerPainter, LookAndFeel);
		}
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected override SchedulerHeaderPainter CreateHorizontalWeekHeaderPainter() {
			return base.CreateHorizontalWeekHeaderPainter();
		}
		protected override SchedulerHeaderPainter CreateHorizontalMonthHeaderPainter() {
			return new HorizontalMonthHeaderSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonSkinPainter(IsRightToLeft, LookAndFeel);
		}
		protected internal override AppointmentPainter CreateAppointmentPainter() {
			// Both gradient elements are looked up by key, and the delegate indexes the skin when
			// a value has to be loaded. The year-view appointment painter is used only when the
			// skin defines both elements. If either one is missing, the timeline appointment skin
			// painter is used instead.
			SkinElement leftGradientArea = SchedulerSkinManager.GetOrLoadSkinValue(LookAndFeel, SchedulerSkins.SkinAppointmentLeftGradientArea, delegate(Skin skin) { return skin[SchedulerSkins.SkinAppointmentLeftGradientArea]; });
			SkinElement rightGradientArea = SchedulerSkinManager.GetOrLoadSkinValue(LookAndFeel, SchedulerSkins.SkinAppointmentRightGradientArea, delegate(Skin skin) { return skin[SchedulerSkins.SkinAppointmentRightGradientArea]; });
			if (leftGradientArea != null && rightGradientArea != null)
				return new YearViewAppointmentSkinPainter(IsRightToLeft, LookAndFeel);
			else
				return new TimelineAppointmentSkinPainter(IsRightToLeft, LookAndFeel);
		}
		/// <summary>
		/// Each caption entry layers a skin header element over a system-color default through
		/// SkinPainterHelper.UpdateAppearance. Month captions default to Near/Top and week captions
		/// to Center/Center. The alternate variants read SkinHeaderAlternate instead of SkinHeader.
		/// Cell-header captions receive EnhancedBorderCalculation.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new AppearanceDefaultInfo[] {
				new AppearanceDefaultInfo("MonthHeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeader, new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, HorzAlignment.Near, VertAlignment.Top), LookAndFeel)),
				new AppearanceDefaultInfo("MonthAlternateHeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeaderAlternate, new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, HorzAlignment.Near, VertAlignment.Top), LookAndFeel)),
				new AppearanceDefaultInfo("WeekHeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeader, new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, HorzAlignment.Center, VertAlignment.Center), LookAndFeel)),
				new AppearanceDefaultInfo("WeekAlternateHeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeaderAlternate, new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, HorzAlignment.Center, VertAlignment.Center), LookAndFeel)),
				HeaderAppearanceSkinHelper.CreateHeaderCaptionAppearance(HorzAlignment.Center, LookAndFeel),
				HeaderAppearanceSkinHelper.CreateHeaderCaptionLineAppearance(),
				HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center, LookAndFeel),
				HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionLineAppearance(),
				HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center, LookAndFeel),
				HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionLineAppearance(),
				HeaderAppearanceSkinHelper.CreateSelectionAppearance(LookAndFeel, HorzAlignment.Far),
				HeaderAppearanceSkinHelper.CreateMonthViewHeaderSelectionAppearance(LookAndFeel, HorzAlignment.Far, false),
				HeaderAppearanceSkinHelper.CreateMonthViewHeaderAlternateSelectionAppearance(LookAndFeel, HorzAlignment.Far, false),
				CellHeaderAppearanceSkinHelper.CreateHeaderCaptionAppearanceMonth(HorzAlignment.Far, LookAndFeel, EnhancedBorderCalculation),
				CellHeaderAppearanceSkinHelper.CreateHeaderCaptionLineAppearance(), 
				CellHeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Far, LookAndFeel, EnhancedBorderCalculation),
				CellHeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionLineAppearance(), 
				AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),
				NavigationButtonSkinAppearancesHelper.CreateNavigationButtonAppearance(HorzAlignment.Center, LookAndFeel),
				NavigationButtonSkinAppearancesHelper.CreateNavigationButtonDisabledAppearance(HorzAlignment.Center, LookAndFeel),
				MoreButtonAppearanceHelper.CreateSkinAppearance(LookAndFeel),
				MoreButtonAppearanceHelper.CreateSkinAppearanceHovered(LookAndFeel)
			};
		}
		/// <summary>
		/// Like the other creators, this passes the text direction and the shared look-and-feel to
		/// the more-button painter.
		/// </summary>
		protected override MoreButtonPainter CreateMoreButtonPainter() {
			return new MoreButtonSkinPainter(IsRightToLeft, LookAndFeel);
		}
	}
}
