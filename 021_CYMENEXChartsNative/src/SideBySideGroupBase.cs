/*
 * Holds the bar width, distance, offset and series list for one side-by-side group. The group key
 * is the stacked group of the constructing series' view when that view is a side-by-side stacked
 * bar view; otherwise it stays null. Subclasses decide how an interaction is applied to their
 * members.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public abstract class SideBySideGroupBase {
        readonly object groupKey;
        public abstract void UpdateInteractionKeys(int index, SideBySideInteractionBase interaction);
        public object GroupKey { get { return groupKey; } }
        public double BarWidth { get; set; }
        public double BarDistance { get; set; }
        public int FixedOffset { get; set; }
        public virtual bool IsEmpty { get { return seriesList.Count == 0; } }
        readonly List<RefinedSeries> seriesList = new List<RefinedSeries>();
        public List<RefinedSeries> SeriesList { get { return seriesList; } }
        protected SideBySideGroupBase(RefinedSeries series) {
            // Only the series passed here sets the key; series added later never change it.
            ISideBySideStackedBarSeriesView seriesView = series.SeriesView as ISideBySideStackedBarSeriesView;
            if(seriesView != null)
                groupKey = seriesView.StackedGroup;
        }
        public void AddSeries(RefinedSeries series) {
            // There is no duplicate check, so adding a series twice lists it twice.
            seriesList.Add(series);
        }
        public virtual void RemoveSeries(RefinedSeries series) {
            seriesList.Remove(series);
        }
    }
}
