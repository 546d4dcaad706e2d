/*
 * Represents a DateTime-argument point that carries no values: IsEmpty is always true, and only
 * the argument and a dimension count are kept. The typed DateTime containers return it when their
 * data is flagged empty or is too short.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public class DateTimeSeriesPointDataContainer : SeriesPointDataContainer {
    private DateTime argument;
    private int dimension;

    public override Scale ArgumentScaleType => Scale.DateTime;

    public override DateTime DateTimeArgument
    {
        get => this.argument;
        set => this.argument = value;
    }

    public override string QualitativeArgument => this.argument.ToString();
    public override int Dimension => this.dimension;

    public override bool IsEmpty => true;
    public override bool IsValidArgument => true;

    /// <summary>
    /// Expects containers[0] to be an ArgumentDateTimeDataMemberContainer; any other type makes the
    /// cast throw InvalidCastException.
    /// </summary>
    public static SeriesPointDataContainer Create(
        List<IDataMemberContainer> containers,
        int                       dimension)
    {
        var argument = ((ArgumentDateTimeDataMemberContainer) containers[0]).Value;

        return new DateTimeSeriesPointDataContainer(argument, dimension);
    }

    public DateTimeSeriesPointDataContainer(
        DateTime argument,
        int      dimension)
    {
        this.argument = argument;
        this.dimension = dimension;
    }

    /// <summary>
    /// Changes the count in place and returns this, since there are no values to resize.
    /// </summary>
    public override SeriesPointDataContainer SetDimension(int dimension)
    {
        this.dimension = dimension;
        return this;
    }

    public override SeriesPointDataContainer Clone()
    {
        return new DateTimeSeriesPointDataContainer(this.argument, this.dimension);
    }

    /// <summary>
    /// isEmpty is not consulted: the result is always an empty point with this point's dimension
    /// and the argument from containers[0].
    /// </summary>
    public override SeriesPointDataContainer Create(
        List<IDataMemberContainer> containers,
        bool                       isEmpty)
    {
        var argument = ((IDataMemberContainer<DateTime>) containers[0]).Value;
        return new DateTimeSeriesPointDataContainer(
            argument,
            this.dimension);
    }
}
