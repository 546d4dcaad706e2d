/*
 * Skinned form of the day view painter. Each header, tab, button panel, appointment, time ruler,
 * time indicator, more button and navigation button painter it creates is a skin painter built
 * from the right-to-left flag and the UserLookAndFeel given to the constructor. Default
 * appearances come from skin elements of that look and feel, combined with the system-color
 * AppearanceDefault values passed to SkinPainterHelper.UpdateAppearance. Separator sizes, the view
 * area overlap and the enhanced-border flag are read from skin properties of the same look and
 * feel.
 */
namespace CYMENEX.XtraScheduler.Drawing
{
    using CYMENEX.LookAndFeel;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.AccessibleAttributes;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraEditors.ButtonPanel;
    using CYMENEX.XtraScheduler.Native;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class DayViewPainterSkin : DayViewPainter
    {
        public DayViewPainterSkin(bool isRightToLeft, UserLookAndFeel lookAndFeel) : base(isRightToLeft)
        {
            // A null look and feel is rejected because every factory method and skin property
            // below passes it on.
            if (lookAndFeel == null)
            {
                Exceptions.ThrowArgumentException("lookAndFeel", lookAndFeel);
            }
            this.LookAndFeel = lookAndFeel;
        }

        /// <summary>
        /// The tab header painter is built around the button painter it is given, plus the skin
        /// look and feel.
        /// </summary>
        protected internal override SchedulerHeaderPainter CreateHeaderTabPainter(ObjectPainter buttonPainter)
        {
            return new SchedulerHeaderTabSkinPainter(this.IsRightToLeft, this.LookAndFeel, buttonPainter);
        }

        protected internal override BaseButtonsPanelPainter CreateHeaderTabButtonsPanelPainter()
        {
            return new SchedulerTabHeaderButtonPanelSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        protected internal override BaseButtonsPanelPainter CreateTabAreaButtonsPanelPainter()
        {
            return new SchedulerTabAreaButtonPanelSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        /// <summary>
        /// The tab area painter receives the tab painter that was already created, not a new one.
        /// </summary>
        protected internal override SchedulerHeaderPainter CreateTabAreaPainter(SchedulerHeaderPainter tabPainter)
        {
            return new TabAreaSkinPainter(this.IsRightToLeft, this.LookAndFeel, tabPainter);
        }

        /// <summary>
        /// All-day appointments use the month view time cell skin painter, and time cell
        /// appointments use the day view one. Both also take ScaleDPI.
        /// </summary>
        protected internal override AppointmentPainter CreateAllDayAppointmentPainter()
        {
            return new MonthViewTimeCellAppointmentSkinPainter(this.IsRightToLeft, this.LookAndFeel, this.ScaleDPI);
        }

        protected internal override AppointmentPainter CreateTimeCellsAppointmentPainter()
        {
            return new DayViewTimeCellAppointmentSkinPainter(this.IsRightToLeft, this.LookAndFeel, this.ScaleDPI);
        }

        protected internal override NavigationButtonPainter CreateNavigationButtonPainter()
        {
            return new NavigationButtonSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        /// <summary>
        /// Each entry pairs an appearance name with defaults. Skinned entries pass one or two skin
        /// elements and a system-color AppearanceDefault to UpdateAppearance. TimeRulerNowLine,
        /// TimeRulerNowArea and AllDayAreaSeparator use fixed colors with no skin lookup.
        /// TimeRulerMinuteCell is a shadow entry tied to "TimeRuler". Day and alternate header
        /// captions are aligned Near when ShowDayNumberInAllDayArea is true and Center otherwise.
        /// Resource headers and selections are always centered.
        /// </summary>
        protected internal override AppearanceDefaultInfo[] GetDefaultAppearances()
        {
            return new AppearanceDefaultInfo[] { new AppearanceDefaultInfo("TimeRuler", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinRulerHourCell, SchedulerSkins.SkinRuler, new AppearanceDefault(SystemColors.WindowText, SystemColors.Control, Color.Transparent, SystemColors.Control), this.LookAndFeel)), new XtraScheduler.Internal.ShadowAppearanceDefaultInfo("TimeRulerMinuteCell", "TimeRuler", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinRulerMinuteCell, SchedulerSkins.SkinRuler, new AppearanceDefault(SystemColors.WindowText, SystemColors.Control, Color.Transparent, SystemColors.Control), this.LookAndFeel)), new AppearanceDefaultInfo("TimeRulerCurrentHourCell", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinTimeRulerCurrentHourCell, SchedulerSkins.SkinRuler, new AppearanceDefault(SystemColors.WindowText, SystemColors.Control, Color.Transparent, SystemColors.Control), this.LookAndFeel)), new AppearanceDefaultInfo("TimeRulerLine", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinRulerMinLine, new AppearanceDefault(SystemColors.ControlText, SystemColors.ControlDark, Color.Transparent, SystemColors.ControlDark), this.LookAndFeel)), new AppearanceDefaultInfo("TimeRulerHourLine", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinRulerHourLine, new AppearanceDefault(SystemColors.ControlText, SystemColors.ControlDark, Color.Transparent, SystemColors.ControlDark), this.LookAndFeel)), new AppearanceDefaultInfo("TimeRulerNowLine", new AppearanceDefault(SystemColors.ControlText, Color.Red, Color.Transparent, Color.Red)), new AppearanceDefaultInfo("TimeRulerNowArea", new AppearanceDefault(SystemColors.ControlText, Color.LightGoldenrodYellow, Color.Transparent, Color.Orange, LinearGradientMode.Vertical)), new AppearanceDefaultInfo("AllDayArea", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinAllDayArea, new AppearanceDefault(SystemColors.ControlText, SystemColors.ControlDark, Color.Transparent, SystemColors.ControlDark), this.LookAndFeel)), new AppearanceDefaultInfo("AllDayAreaSeparator", new AppearanceDefault(SystemColors.ControlText, SystemColors.WindowText, Color.Transparent, SystemColors.WindowText)), new AppearanceDefaultInfo("SelectedAllDayArea", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinAllDayAreaSelected, new AppearanceDefault(SystemColors.WindowText, SystemColors.Window, Color.Transparent, SystemColors.Window), this.LookAndFeel)), new AppearanceDefaultInfo("AllDayAreaToday", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinAllDayAreaToday, SchedulerSkins.SkinAllDayArea, new AppearanceDefault(SystemColors.ControlText, SystemColors.ControlDark, Color.Transparent, SystemColors.ControlDark), this.LookAndFeel)), new AppearanceDefaultInfo("SelectedAllDayAreaToday", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinAllDayAreaTodaySelected, SchedulerSkins.SkinAllDayAreaSelected, new AppearanceDefault(SystemColors.WindowText, SystemColors.Window, Color.Transparent, SystemColors.Window), this.LookAndFeel)), HeaderAppearanceSkinHelper.CreateHeaderCaptionAppearance(this.ShowDayNumberInAllDayArea ? HorzAlignment.Near : HorzAlignment.Center, this.LookAndFeel), HeaderAppearanceSkinHelper.CreateHeaderCaptionLineAppearance(), HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionAppearance(this.ShowDayNumberInAllDayArea ? HorzAlignment.Near : HorzAlignment.Center, this.LookAndFeel), HeaderAppearanceSkinHelper.CreateAlternateHeaderCaptionLineAppearance(), HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center, this.LookAndFeel), HeaderAppearanceSkinHelper.CreateResourceHeaderCaptionLineAppearance(), HeaderAppearanceSkinHelper.CreateSelectionAppearance(this.LookAndFeel, HorzAlignment.Center), HeaderAppearanceSkinHelper.CreateHeaderSelectionAppearance(this.LookAndFeel, HorzAlignment.Center), HeaderAppearanceSkinHelper.CreateHeaderAlternateSelectionAppearance(this.LookAndFeel, HorzAlignment.Center), AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default), NavigationButtonSkinAppearancesHelper.CreateNavigationButtonAppearance(HorzAlignment.Center, this.LookAndFeel), NavigationButtonSkinAppearancesHelper.CreateNavigationButtonDisabledAppearance(HorzAlignment.Center, this.LookAndFeel), HeaderAppearanceFlatHelper.CreateTabAreaAppearance(), HeaderAppearanceSkinHelper.CreateTabHeaderAppearance(this.LookAndFeel), HeaderAppearanceFlatHelper.CreateTabAreaButtonAppearance(), HeaderAppearanceSkinHelper.CreateTabHeaderButtonAppearance(this.LookAndFeel), MoreButtonAppearanceHelper.CreateSkinAppearance(this.LookAndFeel), MoreButtonAppearanceHelper.CreateSkinAppearanceHovered(this.LookAndFeel) };
        }

        /// <summary>
        /// Paints the edges between time rulers and cells on both sides, not only the right. A left
        /// ruler gets a separator only while resources are scrolled. A right ruler gets one
        /// whenever it exists.
        /// </summary>
        protected override void DrawRightTimeRulerSeparator(GraphicsCache cache, SchedulerViewInfoBase viewInfo)
        {
            DayViewInfo info = (DayViewInfo) viewInfo;
            int count = info.Columns.Count;
            // With no columns nothing is drawn. The same count picks the last cell container for
            // the right side, so the cell containers are indexed by column count.
            if (count != 0)
            {
                int statusLineWidth = this.DayViewColumnPainter.StatusLineWidth;
                Rectangle cellContainerBounds = info.PreliminaryLayoutResult.CellContainerBounds;
                if (info.GetFirstTimeRuler(TimeRulerHorizontalAlignment.Left) != null)
                {
                    ResourcePerPixelScrollManager resourcePerPixelScrollManager = viewInfo.ResourcePerPixelScrollManager;
                    // With no scroll manager, or a resource scroll offset of 0, the left edge is
                    // skipped.
                    bool flag = (resourcePerPixelScrollManager != null) && (resourcePerPixelScrollManager.ResourceScrollOffset > 0);
                    if (flag)
                    {
                        if (viewInfo.EnhancedBorderCalculation)
                        {
                            // With enhanced borders, the first container's own border is drawn
                            // over a left strip of the cell area, as wide as that container's left
                            // border.
                            SchedulerViewCellContainer container = info.CellContainers[0];
                            this.DayViewColumnPainter.DrawBorderCore(cache, container, CoordConverter.Transform(cellContainerBounds, RectUtils.GetLeftSideRect(cellContainerBounds, container.LeftBorderBounds.Width)));
                        }
                        else if ((statusLineWidth > 0) && (statusLineWidth <= 2))
                        {
                            Rectangle bounds = RectUtils.GetLeftSideRect(cellContainerBounds, ScaleDPI.ScaleHorizontal(1));
                            // The strip is mapped through CoordConverter against the cell
                            // container bounds before painting.
                            bounds = CoordConverter.Transform(cellContainerBounds, bounds);
                            ObjectPainter.DrawObject(cache, SkinElementPainter.Default, this.GetSkinElementInfo(this.LookAndFeel, SchedulerSkins.SkinDefaultTimeLine, bounds));
                        }
                    }
                }
                // The right side needs no scroll check. Otherwise it mirrors the left case, using
                // the last container and a right-side strip.
                if (info.GetFirstTimeRuler(TimeRulerHorizontalAlignment.Right) != null)
                {
                    if (viewInfo.EnhancedBorderCalculation)
                    {
                        SchedulerViewCellContainer container2 = info.CellContainers[count - 1];
                        this.DayViewColumnPainter.DrawBorderCore(cache, container2, CoordConverter.Transform(cellContainerBounds, RectUtils.GetRightSideRect(cellContainerBounds, container2.RightBorderBounds.Width)));
                    }
                    else if ((statusLineWidth > 0) && (statusLineWidth <= 2))
                    {
                        Rectangle rectangle2 = RectUtils.GetRightSideRect(cellContainerBounds, ScaleDPI.ScaleHorizontal(1));
                        rectangle2 = CoordConverter.Transform(cellContainerBounds, rectangle2);
                        ObjectPainter.DrawObject(cache, SkinElementPainter.Default, this.GetSkinElementInfo(this.LookAndFeel, SchedulerSkins.SkinDefaultTimeLine, rectangle2));
                    }
                }
            }
        }

        /// <summary>
        /// Column, time ruler, time indicator and more button painters are all skin versions
        /// sharing this look and feel.
        /// </summary>
        protected override DayViewColumnPainter CreateColumnPainter()
        {
            return new DayViewColumnSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        protected override TimeRulerPainter CreateTimeRulerPainter()
        {
            return new TimeRulerSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        protected override TimeIndicatorPainter CreateTimeIndicatorPainter()
        {
            return new TimeIndicatorSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        protected override MoreButtonPainter CreateMoreButtonPainter()
        {
            return new MoreButtonSkinPainter(this.IsRightToLeft,this.LookAndFeel);
        }

        protected internal override SchedulerHeaderPainter CreateTabAreaSeparatorPainter()
        {
            return new TabAreaSeparatorSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter()
        {
            return new SchedulerHeaderSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter()
        {
            return new SchedulerHeaderVerticalSkinPainter(this.IsRightToLeft, this.LookAndFeel);
        }

        /// <summary>
        /// The separator between the view and the date/time scroll area is drawn entirely by the
        /// skin helper.
        /// </summary>
        public override void DrawViewAndScrollBarSeparator(GraphicsCache cache, Rectangle bounds)
        {
            SkinPainterHelper.DrawViewAndDateTimeSeparator(cache, this.LookAndFeel, bounds);
        }

        /// <summary>
        /// Separator width and height come from the active skin, so layout follows skin changes.
        /// </summary>
        public override int ViewAndScrollbarVerticalSeparatorWidth
        {
            get
            {
                return SkinPainterHelper.GetViewAndScrollbarVerticalSeparatorWidth(this.LookAndFeel);
            }
        }

        public override int ViewAndScrollbarHorizontalSeparatorHeight
        {
            get
            {
                return SkinPainterHelper.GetViewAndScrollbarHorizontalSeparatorHeight(this.LookAndFeel);
            }
        }

        /// <summary>
        /// The overlap value and the enhanced-border flag are skin options, read again on each get.
        /// </summary>
        public override int ViewAreaOverlap
        {
            get
            {
                return SkinPainterHelper.GetSkinIntegerProperty(this.LookAndFeel, SchedulerSkins.OptViewAreaOverlap);
            }
        }

        public override bool EnhancedBorderCalculation
        {
            get
            {
                return SkinPainterHelper.GetSkinBooleanProperty(this.LookAndFeel, SchedulerSkins.OptEnhancedBorderCalculation);
            }
        }

        /// <summary>
        /// Assigned only in the constructor and passed to every skin painter and skin lookup in
        /// this class.
        /// </summary>
        private UserLookAndFeel LookAndFeel { get; set; }
    }
}
