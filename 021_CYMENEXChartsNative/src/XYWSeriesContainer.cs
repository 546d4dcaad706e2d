/*
 * Keeps every point of one series in a single XYW interaction, which also supplies the series' Max
 * and Min. The constructor rejects any view that is not an IXYWSeriesView. Points without values
 * are ignored on both insert and remove. Removing a whole series clears the interaction.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public class XYWSeriesContainer : SingleSeriesContainer, ISupportMinMaxValues {
    readonly XYWPointInteraction interaction;

    public double Max { get { return interaction.GetMaxValue(SeriesView); } }
    public double Min { get { return interaction.GetMinValue(SeriesView); } }

    /// <summary>
    /// A new list wrapping the one interaction is built on each read.
    /// </summary>
    public override IList<IPointInteraction> PointInteractions { get { return new List<IPointInteraction> { interaction }; } }

    public XYWSeriesContainer(ISeriesView view) : base(view) {
        if(!(view is IXYWSeriesView))
            throw new ArgumentException("The XYWSeriesContainer can process only the IXYWView views.");
        interaction = new XYWPointInteraction(view as IXYWSeriesView);
    }

    protected override void InsertRefinedPoints(int seriesIndex, RefinedSeries refinedSeries) {
        interaction.Lock();
        // Points are added between Lock and Unlock on the interaction, not one locked call at a
        // time.
        foreach(RefinedPoint point in refinedSeries.FinalPoints)
            InsertRefinedPoint(refinedSeries, point);
        interaction.Unlock();
    }
    protected override void RemoveRefinedPoints(int seriesIndex, RefinedSeries refinedSeries, bool removeAll = false) {
        // Clears everything whatever seriesIndex and removeAll are, because all points sit in the
        // one interaction.
        interaction.Clear();
    }
    protected override void InsertRefinedPoint(RefinedSeries refinedSeries, RefinedPoint point) {
        if(point.HasValues)
            interaction.AddPoint(point);
    }
    protected override void RemoveRefinedPoint(RefinedSeries refinedSeries, RefinedPoint point) {
        if(point.HasValues)
            interaction.RemovePoint(point);
    }

    public double GetAbsMinValue() => 0;
}
