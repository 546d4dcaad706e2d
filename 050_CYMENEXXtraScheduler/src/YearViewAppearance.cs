/*
 * Extends the month view appearance set with four named appearances for month and week header
 * captions, each with an alternate variant. The fields are filled only in CreateAppearances, which
 * lets the base build its set first and then calls CreateAppearance once per name. Until that
 * runs, the getters return null. The private ShouldSerialize and Reset pairs follow the designer
 * naming convention: an appearance is written out only when it reports that it should be
 * serialized, and Reset restores it.
 */
using System.ComponentModel;
using CYMENEX.Utils;
namespace CYMENEX.XtraScheduler {
    public class YearViewAppearance : MonthViewAppearance {
        AppearanceObject monthHeaderCaption;
        AppearanceObject monthAlternateHeaderCaption;
        AppearanceObject weekHeaderCaption;
        AppearanceObject weekAlternateHeaderCaption;
        /// <summary>
        /// No fields are set here; they are assigned by the CreateAppearances override.
        /// </summary>
        public YearViewAppearance() { }
        [DescriptionAttribute("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject MonthHeaderCaption { get { return monthHeaderCaption; } }
        /// <summary>
        /// This delegates straight to the appearance object, so the field must already have been
        /// created by CreateAppearances.
        /// </summary>
        bool ShouldSerializeMonthHeaderCaption() { return MonthHeaderCaption.ShouldSerialize(); }
        void ResetMonthHeaderCaption() { MonthHeaderCaption.Reset(); }
        [DescriptionAttribute("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject MonthAlternateHeaderCaption { get { return monthAlternateHeaderCaption; } }
        bool ShouldSerializeMonthAlternateHeaderCaption() { return MonthAlternateHeaderCaption.ShouldSerialize(); }
        void ResetMonthAlternateHeaderCaption() { MonthAlternateHeaderCaption.Reset(); }
        [DescriptionAttribute("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject WeekHeaderCaption { get { return weekHeaderCaption; } }
        bool ShouldSerializeWeekHeaderCaption() { return WeekHeaderCaption.ShouldSerialize(); }
        void ResetWeekHeaderCaption() { WeekHeaderCaption.Reset(); }
        [DescriptionAttribute("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject WeekAlternateHeaderCaption { get { return weekAlternateHeaderCaption; } }
        bool ShouldSerializeWeekAlternateHeaderCaption() { return WeekAlternateHeaderCaption.ShouldSerialize(); }
        void ResetWeekAlternateHeaderCaption() { WeekAlternateHeaderCaption.Reset(); }
        /// <summary>
        /// Calling the base first keeps the month view appearances in place before the
        /// year-specific ones are added.
        /// </summary>
        protected override void CreateAppearances() {
            base.CreateAppearances();
            // Each name passed in matches the property that exposes the appearance.
            this.monthHeaderCaption = CreateAppearance("MonthHeaderCaption");
            this.monthAlternateHeaderCaption = CreateAppearance("MonthAlternateHeaderCaption");
            this.weekHeaderCaption = CreateAppearance("WeekHeaderCaption");
            this.weekAlternateHeaderCaption = CreateAppearance("WeekAlternateHeaderCaption");
        }
    }
}
