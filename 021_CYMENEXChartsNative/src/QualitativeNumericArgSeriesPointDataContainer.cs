/*
 * Holds a chart point with no value storage of its own, whose argument is kept both as text,
 * returned as QualitativeArgument, and as a number passed with the dimension to the numeric base;
 * ArgumentIsParsed and RecreateIfScaleTypeSet both report true.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public class QualitativeNumericArgSeriesPointDataContainer : NumericSeriesPointDataContainer {
    private readonly string stringArgument;

    public override string QualitativeArgument => this.stringArgument;
    public override bool   ArgumentIsParsed    => true;
    public override bool   RecreateIfScaleTypeSet    => true;

    public QualitativeNumericArgSeriesPointDataContainer(string stringArgument, double doubleArgument,
        int dimension) : base(doubleArgument, dimension) {
        this.stringArgument = stringArgument;
    }

    /// <summary>
    /// The copy is rebuilt from the text, NumericalArgument and Dimension, so it keeps both
    /// argument views.
    /// </summary>
    public override SeriesPointDataContainer Clone()
    {
        return new QualitativeNumericArgSeriesPointDataContainer(
            this.stringArgument,
            this.NumericalArgument,
            this.Dimension);
    }

    public override SeriesPointDataContainer Create(
        List<IDataMemberContainer> containers,
        bool                       isEmpty)
    {
        return null;
    }
}
