/*
 * Draws the day header of a month-view cell, which has no top border and paints no background
 * below the today highlight. Before painting, it copies the normal or alternate selection
 * appearance, and non-alternate headers take their fore colours from skin options. With enhanced
 * border calculation on, it chooses among four week-cell skin elements.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using CYMENEX.Data.DataFilter;
    using CYMENEX.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraGrid;

    using CYMENEX.XtraScheduler.Serializing;
    using global::System;
    using CYMENEX.XtraScheduler;

    public class MonthViewTimeCellHeader : DayHeader {
        public MonthViewTimeCellHeader(BaseHeaderAppearance appearance, bool enhancedBorderCalculation)
            : base(appearance)
        {
            EnhancedBorderCalculation = enhancedBorderCalculation;
        }
        /// <summary>
        /// Always reads as false, and any assigned value is discarded.
        /// </summary>
        protected internal override bool ShouldHaveTopBorder { get { return false; } set {  } }

        protected bool EnhancedBorderCalculation { get; }

        protected internal void SetCellHeaderForeColor(SchedulerHeaderPainter painter, AppearanceObject appearanceObject, string skinElementName)
        {
            // Passes the current ForeColor with the skin option name and stores whatever the
            // painter returns.
            appearanceObject.ForeColor = painter.GetCellHeaderForeColor(skinElementName, appearanceObject.ForeColor);
        }
        protected override void CalculateHeaderAppearances(SchedulerHeaderPainter painter)
        {
            // Assigned first so that the fore colour set below lands on the copied selection
            // appearance.
            Appearance.Selection.Assign(Alternate ? Appearance.HeaderAlternateSelection : Appearance.HeaderSelection);

            if (!Alternate)
            {
                SetCellHeaderForeColor(painter, Appearance.HeaderCaption, SchedulerSkins.OptMonthViewCellHeaderForeColor);
                SetCellHeaderForeColor(painter, Appearance.Selection, SchedulerSkins.OptMonthViewSelectedCellHeaderForeColor);
            }
        }
        protected internal override string CalcActualSkinElementName(bool hideSelection) {
            if (!EnhancedBorderCalculation)
                return base.CalcActualSkinElementName(hideSelection);

            // For example, Selected with hideSelection true and Alternate true skips this branch
            // and returns SkinWeekCellHeaderAlternate.
            if(Selected && !hideSelection) {
                if(!Alternate)
                    return SchedulerSkins.SkinWeekCellHeaderSelected;
                else
                    return SchedulerSkins.SkinWeekCellHeaderAlternateSelected;
            }
            if(!Alternate)
                return SchedulerSkins.SkinWeekCellHeader;
            return SchedulerSkins.SkinWeekCellHeaderAlternate;
        }
        protected internal override bool AllowDrawBackgroundBelowHighlightToday { get { return false; } }
    }
}
