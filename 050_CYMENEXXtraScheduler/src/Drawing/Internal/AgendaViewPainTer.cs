/*
 * Picks the drawing look of the scheduler's agenda view for one of four styles: Office 2003, ultra
 * flat, skin and Windows XP. Each painter derives from AgendaViewPainter and overrides the same
 * factory hooks, which return header, navigation-button and, for skins, more-button painters built
 * for its style. Every sub-painter receives the painter's IsRightToLeft value so that mirrored
 * layouts stay consistent. GetDefaultAppearances supplies the default appearance set for the
 * style; the entries are listed in the same order in all four painters, so a maintainer can
 * compare them side by side.
 */
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services.Implementation;
namespace CYMENEX.XtraScheduler.Drawing.Internal {
    /// <summary>
    /// Office 2003 style: every sub-painter and appearance comes from an Office2003 helper or
    /// painter, except the appointment appearance, which is shared by all four styles.
    /// </summary>
    public class AgendaViewPainterOffice2003 : AgendaViewPainter {
        /// <summary>
        /// Keeps no state of its own; the right-to-left flag goes to the base class and is read
        /// back through IsRightToLeft.
        /// </summary>
        public AgendaViewPainterOffice2003(bool isRightToLeft) : base(isRightToLeft) { }
        #region CreatePainters
        /// <summary>
        /// Builds the painter for horizontal headers, such as the date header rows.
        /// </summary>
        protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
            return new SchedulerHeaderOffice2003Painter(IsRightToLeft);
        }
        /// <summary>
        /// Builds the painter for vertical headers, such as resource headers drawn down the side.
        /// </summary>
        protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
            return new SchedulerHeaderVerticalOffice2003Painter(IsRightToLeft);
        }
        protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
            return new NavigationButtonOffice2003Painter(IsRightToLeft);
        }
        #endregion
        /// <summary>
        /// Builds a new array on every call, so callers can change the returned entries without
        /// affecting later calls. Main and alternate header captions align Near, resource captions
        /// Center, and selection, cell-header and additional captions Far. The appointment
        /// appearance is top-aligned, and the last two entries cover the more button's normal and
        /// hovered states.
        /// </summary>
        protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
            return new[]
            {
                HeaderAppearanceOffice2003Helper.CreateHeaderCaptionAppearance(HorzAlignment.Near),
                HeaderAppearanceOffice2003Helper.CreateAdditionalHeaderCaptionAppearance(HorzAlignment.Far),
                HeaderAppearanceOffice2003Helper.CreateHeaderCaptionLineAppearance(),
                HeaderAppearanceOffice2003Helper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Near),
                HeaderAppearanceOffice2003Helper.CreateAlternateAdditionalHeaderCaptionAppearance(HorzAlignment.Far),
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
                AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Top),
                NavigationButtonOffice2003AppearancesHelper.CreateNavigationButtonAppearance(),
                NavigationButtonOffice2003AppearancesHelper.CreateNavigationButtonDisabledAppearance(),
                MoreButtonAppearanceHelper.CreateOffice2003Appearance(),
                MoreButtonAppearanceHelper.CreateOffice2003AppearanceHovered(),
            };
        }
    }
    /// <summary>
    /// Ultra-flat style: same structure as the Office 2003 painter, but using the UltraFlat helpers
    /// and painters.
    /// </summary>
    public class AgendaViewPainterUltraFlat : AgendaViewPainter {
        public AgendaViewPainterUltraFlat(bool isRightToLeft) : base(isRightToLeft) { }
        #region CreatePainters
        protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
            return new SchedulerHeaderUltraFlatPainter(IsRightToLeft);
        }
        protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
            return new SchedulerHeaderVerticalUltraFlatPainter(IsRightToLeft);
        }
        protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
            return new NavigationButtonUltraFlatPainter(IsRightToLeft);
        }
        #endregion
        /// <summary>
        /// Matches the Office 2003 list entry for entry, except that the alternate header caption
        /// is centred rather than Near-aligned.
        /// </summary>
        protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
            return new[]
            {
                HeaderAppearanceUltraFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Near),
                HeaderAppearanceUltraFlatHelper.CreateAdditionalHeaderCaptionAppearance(HorzAlignment.Far),
                HeaderAppearanceUltraFlatHelper.CreateHeaderCaptionLineAppearance(),
                HeaderAppearanceUltraFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center),
                HeaderAppearanceUltraFlatHelper.CreateAlternateAdditionalHeaderCaptionAppearance(HorzAlignment.Far),
                HeaderAppearanceUltraFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),
                HeaderAppearanceUltraFlatHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center),
                HeaderAppearanceUltraFlatHelper.CreateResourceHeaderCaptionLineAppearance(),
                HeaderAppearanceUltraFlatHelper.CreateSelectionAppearance(HorzAlignment.Far),
                HeaderAppearanceUltraFlatHelper.CreateHeaderSelectionAppearance(HorzAlignment.Far),
                HeaderAppearanceUltraFlatHelper.CreateHeaderAlternateSelectionAppearance(HorzAlignment.Far),
                CellHeaderAppearanceUltraFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Far),
                CellHeaderAppearanceUltraFlatHelper.CreateHeaderCaptionLineAppearance(),
                CellHeaderAppearanceUltraFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Far),
                CellHeaderAppearanceUltraFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),
                AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Top),
                NavigationButtonUltraFlatAppearancesHelper.CreateNavigationButtonAppearance(),
                NavigationButtonUltraFlatAppearancesHelper.CreateNavigationButtonDisabledAppearance(),
                MoreButtonAppearanceHelper.CreateUltraFlatAppearance(),
                MoreButtonAppearanceHelper.CreateUltraFlatAppearanceHovered(),
            };
        }
    }
    /// <summary>
    /// Skin style: unlike the other three, every sub-painter and almost every appearance depends on
    /// the stored look-and-feel, so colours and images come from the active skin.
    /// </summary>
    public class AgendaViewPainterSkin : AgendaViewPainter {
        /// <summary>
        /// Set once in the constructor and passed to every sub-painter and skin helper that this
        /// class creates.
        /// </summary>
        UserLookAndFeel lookAndFeel;
        /// <summary>
        /// A null lookAndFeel is passed to Exceptions.ThrowArgumentException before the field is
        /// assigned, because each later factory call would pass it to the skin helpers.
        /// </summary>
        public AgendaViewPainterSkin(bool isRightToLeft, UserLookAndFeel lookAndFeel)
            : base(isRightToLeft) {
            if (lookAndFeel == null)
                Exceptions.ThrowArgumentException("lookAndFeel", lookAndFeel);
            this.lookAndFeel = lookAndFeel;
        }
        #region CreatePainters
        protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
            return new SchedulerHeaderSkinPainter(IsRightToLeft, lookAndFeel);
        }
        protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
            return new SchedulerHeaderVerticalSkinPainter(IsRightToLeft, lookAndFeel);
        }
        /// <summary>
        /// Only this painter overrides the more-button factory; the other three use the base
        /// class's more-button painter.
        /// </summary>
        protected override MoreButtonPainter CreateMoreButtonPainter() {
            return new MoreButtonSkinPainter(IsRightToLeft, lookAndFeel);
        }
        protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
            return new NavigationButtonSkinPainter(IsRightToLeft, lookAndFeel);
        }
        #endregion
        /// <summary>
        /// The line appearances and the appointment appearance take no look-and-feel. The cell
        /// header caption receives the inherited EnhancedBorderCalculation value, while the
        /// alternate cell header caption always gets false.
        /// </summary>
        protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
            return new[]
            {
                HeaderAppearanceSkinHelper.CreateHeaderCaptionAppearance(HorzAlignment.Near, lookAndFeel),
                HeaderAppearanceSkinHelper.CreateAdditionalHeaderCaptionAppearance(HorzAlignment.Far, lookAndFeel),
                HeaderAppearanceSkinHelper.CreateHeaderCaptionLineAppearance(),
                HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Near, lookAndFeel),
                HeaderAppearanceSkinHelper.CreateAlternateAdditionalHeaderCaptionAppearance(HorzAlignment.Far, lookAndFeel),
                HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionLineAppearance(),
                HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center, lookAndFeel),
                HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionLineAppearance(),
                HeaderAppearanceSkinHelper.CreateSelectionAppearance(lookAndFeel, HorzAlignment.Far),
                HeaderAppearanceSkinHelper.CreateHeaderSelectionAppearance(lookAndFeel, HorzAlignment.Far),
                HeaderAppearanceSkinHelper.CreateHeaderAlternateSelectionAppearance(lookAndFeel, HorzAlignment.Far),
                CellHeaderAppearanceSkinHelper.CreateHeaderCaptionAppearance(HorzAlignment.Far, lookAndFeel,EnhancedBorderCalculation),
                CellHeaderAppearanceSkinHelper.CreateHeaderCaptionLineAppearance(),
                CellHeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Far, lookAndFeel, false),
                CellHeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionLineAppearance(),
                AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Top),
                NavigationButtonSkinAppearancesHelper.CreateNavigationButtonAppearance(HorzAlignment.Center, lookAndFeel),
                NavigationButtonSkinAppearancesHelper.CreateNavigationButtonDisabledAppearance(HorzAlignment.Center, lookAndFeel),
                MoreButtonAppearanceHelper.CreateSkinAppearance(lookAndFeel),
                MoreButtonAppearanceHelper.CreateSkinAppearanceHovered(lookAndFeel),
            };
        }
    }
    /// <summary>
    /// Windows XP style: headers and navigation buttons use XP painters, while the default
    /// appearances come from the Flat helpers.
    /// </summary>
    public class AgendaViewPainterWindowsXP : AgendaViewPainter {
        public AgendaViewPainterWindowsXP(bool isRightToLeft) : base(isRightToLeft) { }
        #region CreatePainters
        protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
            return new SchedulerHeaderWindowsXPPainter(IsRightToLeft);
        }
        protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
            return new SchedulerHeaderVerticalWindowsXPPainter(IsRightToLeft);
        }
        protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
            return new NavigationButtonWindowsXPPainter(IsRightToLeft);
        }
        #endregion
        /// <summary>
        /// Has 18 entries, not 20, because it lists no more-button appearances. The other
        /// alignments match the Office 2003 list.
        /// </summary>
        protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
            return new[]
            {
                HeaderAppearanceFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Near),
                HeaderAppearanceFlatHelper.CreateAdditionalHeaderCaptionAppearance(HorzAlignment.Far),
                HeaderAppearanceFlatHelper.CreateHeaderCaptionLineAppearance(),
                HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Near),
                HeaderAppearanceFlatHelper.CreateAlternateAdditionalHeaderCaptionAppearance(HorzAlignment.Far),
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
                AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Top),
                NavigationButtonFlatAppearancesHelper.CreateNavigationButtonAppearance(),
                NavigationButtonFlatAppearancesHelper.CreateNavigationButtonDisabledAppearance(),
            };
        }
    }
}
