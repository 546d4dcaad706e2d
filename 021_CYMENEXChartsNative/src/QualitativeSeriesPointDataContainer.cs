/*
 * Valueless point with a text argument and a stored dimension. IsEmpty always reports true.
 * QualitativeNumericSeriesPointDataContainer.Create falls back to this type when the data is
 * marked empty or too short.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;
public class QualitativeSeriesPointDataContainer : SeriesPointDataContainer {
    public static SeriesPointDataContainer Create(List<IDataMemberContainer> containers, int dimension)
    {
        // The static path casts container 0 to ArgumentQualitativeDataMemberContainer, while the
        // instance Create casts it to IDataMemberContainer<string>. A container of another type
        // throws InvalidCastException.
        string argument = ((ArgumentQualitativeDataMemberContainer)containers[0]).Value;
        return new QualitativeSeriesPointDataContainer(argument, dimension);
    }

    string argument;
    int dimension;
    public override Scale ArgumentScaleType => Scale.Qualitative;
    public override Scale ValueScaleType => Scale.Numerical;
    public override string QualitativeArgument {
        get => argument;
        set => argument = value;
    }
    public override int Dimension => dimension;

    public override bool IsEmpty => true;

    public override bool IsValidArgument => !string.IsNullOrEmpty(argument);

    public QualitativeSeriesPointDataContainer(string argument, int dimension)
    {
        this.argument = argument;
        this.dimension = dimension;
    }
    public override SeriesPointDataContainer Clone() => new QualitativeSeriesPointDataContainer(argument, dimension);
    /// <summary>
    /// Changes the dimension in place and always returns this; no values exist to resize.
    /// </summary>
    public override SeriesPointDataContainer SetDimension(int dimension)
    {
        this.dimension = dimension;
        return this;
    }

    public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
    {
        string argument = ((IDataMemberContainer<string>)containers[0]).Value;
        // The new point keeps this object's dimension, not one derived from the container count.
        return new QualitativeSeriesPointDataContainer(argument, dimension);
    }
}
