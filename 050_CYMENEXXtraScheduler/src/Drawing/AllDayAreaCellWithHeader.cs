/*
 * An all-day area cell that owns its own day header, created once in the constructor and exposed
 * read-only as Header. The cell's today flag is stored on that header, where it steers skin
 * selection. Callers ask the cell to compute the header's preliminary layout with a graphics cache
 * and painter, and to set its caption from an optional format provider. After the base appearance
 * step, the header's appearance is rebuilt from the same four cell appearances.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Services.Internal;
using System;
using System.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    #region AllDayAreaCellWithHeader
    public class AllDayAreaCellWithHeader : AllDayAreaCell {
        public AllDayAreaCellWithHeader() {
            this.InnerHeader = new AllDayAreaHeader();
        }
        public SchedulerHeader Header { get { return InnerHeader; } }
        /// <summary>
        /// Returns the externally assigned CellContentBounds rather than computing bounds from the
        /// cell.
        /// </summary>
        public override Rectangle ContentBounds { get { return CellContentBounds; } }
        internal SchedulerHeaderPreliminaryLayoutResult HeaderPreliminaryLayout {
            get;
            set;
        }
        internal Rectangle CellContentBounds {
            get;
            set;
        }
        /// <summary>
        /// Forwards to the inner header, which uses the flag to choose all-day-area today skin
        /// elements.
        /// </summary>
        internal bool HasTodayAllDayAreaState {
            get { return InnerHeader.HasTodayAllDayAreaState; }
            set { InnerHeader.HasTodayAllDayAreaState = value; }
        }
        AllDayAreaHeader InnerHeader { get; }
        public void CalculateHeaderPreliminaryLayout(GraphicsCache cache, SchedulerHeaderPainter painter) {
            this.HeaderPreliminaryLayout = Header.CalculateHeaderPreliminaryLayout(cache, painter);
        }
        internal void SetHeaderCaption(HeaderCaptionFormatProviderBase provider) {
            // The caption is always built from the header interval's start date.
            DateTime date = Header.Interval.Start;
            string template = provider != null ? provider.GetHorizontalWeekCellHeaderCaption((IHeaderCaptionServiceObject)Header) : null;
            // With no provider, or a null or empty template, the caption falls back to the day
            // number, e.g. "7" for the seventh of a month; otherwise the template is formatted
            // with that date in the preferred culture.
            if (!string.IsNullOrEmpty(template))
                Header.Caption = string.Format(Native.DateTimeFormatHelper.PreferredDateTimeCulture, template, date);
            else
                Header.Caption = date.Day.ToString();
        }
        internal override void CalculateFinalAppearance(AppearanceObject cellAppearance, AppearanceObject selectedCellAppearance, AppearanceObject todayCellAppearance, AppearanceObject todaySelectedCellAppearance) {
            base.CalculateFinalAppearance(cellAppearance, selectedCellAppearance, todayCellAppearance, todaySelectedCellAppearance);
            // A new BaseHeaderAppearance is assigned before copying. Then cell maps to caption,
            // selected to selection, today to alternate caption and today-selected to alternate
            // selection.
            Header.AssignAppearance(new BaseHeaderAppearance());
            Header.Appearance.HeaderCaption.Assign(cellAppearance);
            Header.Appearance.HeaderSelection.Assign(selectedCellAppearance);
            Header.Appearance.AlternateHeaderCaption.Assign(todayCellAppearance);
            Header.Appearance.HeaderAlternateSelection.Assign(todaySelectedCellAppearance);
        }
    }
}
    #endregion
