/*
 * Holds one chart point with a text argument and numeric values, in a private single-value form
 * and a private array form. The CreateContainer overloads pick the form from the dimension or the
 * value count. SetDimension and FallbackToMultivalue may return a different object, so callers
 * must use the result. Create rebuilds a point from data member containers, with the text at index
 * 0 and the values after it. When the data is marked empty or too short, it falls back to a
 * valueless QualitativeSeriesPointDataContainer that keeps the current dimension.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;
public abstract class QualitativeNumericSeriesPointDataContainer : SeriesPointDataContainer
{
    /// <summary>
    /// Dimension 1 gives a single form holding 0.0. Any other dimension gives a zero-filled array
    /// of that length.
    /// </summary>
    public static QualitativeNumericSeriesPointDataContainer CreateContainer(string argument, int dimension) =>
        (dimension == 1)
        ? new QualitativeSingleNumericSeriesPointDataContainer(argument)
        : new QualitativeMultiNumericSeriesPointDataContainer(argument, dimension);
    /// <summary>
    /// Exactly one value picks the single form. Any other length, zero included, picks the array
    /// form, which keeps the caller's array uncopied.
    /// </summary>
    public static QualitativeNumericSeriesPointDataContainer CreateContainer(string argument, double[] values) =>
        (values.Length == 1)
        ? new QualitativeSingleNumericSeriesPointDataContainer(argument, values[0])
        : new QualitativeMultiNumericSeriesPointDataContainer(argument, values)
        ;

    string argument;
    protected string Argument => argument;
    public override Scale ArgumentScaleType => Scale.Qualitative;
    public override Scale ValueScaleType => Scale.Numerical;
    /// <summary>
    /// Unlike the DateTime-argument containers, the text can be replaced after construction.
    /// </summary>
    public override string QualitativeArgument {
        get => argument;
        set => argument = value;
    }
    public override bool IsEmpty => false;
    /// <summary>
    /// A null or empty text makes the argument invalid.
    /// </summary>
    public override bool IsValidArgument => !string.IsNullOrEmpty(argument);

    protected QualitativeNumericSeriesPointDataContainer(string argument)
    {
        this.argument = argument;
    }

    public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
    {
        // The threshold is Dimension + 1 capped at 5. For example, Dimension 2 needs 3 containers,
        // while Dimension 6 needs only 5.
        if (isEmpty || containers.Count < Math.Min(5, Dimension + 1))
            return QualitativeSeriesPointDataContainer.Create(containers, Dimension);

        // Container 0 must be a string member, or the cast throws InvalidCastException.
        string argument = ((IDataMemberContainer<string>)containers[0]).Value;
        // Requests Dimension values from GetValues starting at index 1, passing the box plot
        // missing-numeric constant.
        double[] values = GetValues<double>(Dimension, containers, 1, BoxPlotConventions.MissingNumericNativeValue);

        return CreateContainer(argument, values);
    }


    class QualitativeSingleNumericSeriesPointDataContainer : QualitativeNumericSeriesPointDataContainer
    {
        double value;

        public override double[] Values {
            // Returns a new array on each read, so writes into it are not kept. The setter stores
            // element 0 only and throws on an empty array.
            get => new double[] { value };
            set => this.value = value[0];
        }

        public override int Dimension => 1;

        public QualitativeSingleNumericSeriesPointDataContainer(string argument) : base(argument)
        {
        }
        public QualitativeSingleNumericSeriesPointDataContainer(string argument, double value) : base(argument)
        {
            this.value = value;
        }
        public override SeriesPointDataContainer Clone() =>
            new QualitativeSingleNumericSeriesPointDataContainer(Argument, value);

        /// <summary>
        /// Dimension 1 returns this. Any other dimension builds a new array-form object from
        /// UpdateDimension's result, and this object is not changed.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            if (dimension == 1)
                return this;
            double[] vals = UpdateDimension(new double[] { value }, dimension);
            return new QualitativeMultiNumericSeriesPointDataContainer(Argument, vals);
        }
        /// <summary>
        /// Produces the array form with one element, so Dimension is still 1.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue()
        {
            double[] vals = new double[] { value };
            return new QualitativeMultiNumericSeriesPointDataContainer(Argument, vals);
        }
    }
    class QualitativeMultiNumericSeriesPointDataContainer : QualitativeNumericSeriesPointDataContainer
    {
        double[] values;
        /// <summary>
        /// The live array is returned, so changes through it affect this point; Clone copies it.
        /// </summary>
        public override double[] Values {
            get => values;
            set => values = value;
        }
        public override int Dimension => values.Length;
        public QualitativeMultiNumericSeriesPointDataContainer(string argument, int dimension) : base(argument)
        {
            values = new double[dimension];
        }
        public QualitativeMultiNumericSeriesPointDataContainer(string argument, double[] values) : base(argument)
        {
            this.values = values;
        }
        public override SeriesPointDataContainer Clone()
        {
            double[] vals = new double[values.Length];
            values.CopyTo(vals, 0);
            return new QualitativeMultiNumericSeriesPointDataContainer(Argument, vals);
        }
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            // A length-1 result gives a new single-form object. Any other length replaces this
            // array in place and returns this.
            double[] vals = UpdateDimension(values, dimension);
            if (vals.Length == 1)
                return new QualitativeSingleNumericSeriesPointDataContainer(Argument, vals[0]);
            else
            {
                values = vals;
                return this;
            }
        }
    }
}
