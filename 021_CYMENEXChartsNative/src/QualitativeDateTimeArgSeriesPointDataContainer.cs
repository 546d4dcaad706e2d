/*
 * A date-time point container that also keeps the argument's original text, which it reports as
 * QualitativeArgument. The DateTime argument and the dimension go to the base. Create returns
 * null, and Clone passes only the text, the DateTime argument and Dimension.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;
public class QualitativeDateTimeArgSeriesPointDataContainer :DateTimeSeriesPointDataContainer {
    readonly string stringArgument;

    public override string QualitativeArgument => stringArgument;

    public override bool ArgumentIsParsed => true;

    public override bool RecreateIfScaleTypeSet => true;

    public QualitativeDateTimeArgSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, int dimension)
        : base(dateTimeArgument, dimension)
    {
        this.stringArgument = stringArgument;
    }
    public override SeriesPointDataContainer Clone() =>
        new QualitativeDateTimeArgSeriesPointDataContainer(stringArgument, DateTimeArgument, Dimension);
    public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) => null;
}
