/*
 * Keeps a chart point with a DateTime argument and numeric values, together with the argument's
 * original text, which QualitativeArgument reports instead of a formatted date. A private
 * single-value form stores one double and a private multi-value form stores an array. The
 * CreateContainer overloads choose between them from the value count or the dimension.
 * SetDimension and FallbackToMultivalue return a different object whenever the form changes, so
 * callers must keep the result. Create returns null in every case, so these points are not rebuilt
 * from data member containers through it.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;
public abstract class QualitativeDateTimeArgNumericValueSeriesPointDataContainer : DateTimeNumericSeriesPointDataContainer
{
    /// <summary>
    /// One value picks the single form. Any other length, zero included, picks the array form,
    /// which keeps the passed array without copying it.
    /// </summary>
    public static QualitativeDateTimeArgNumericValueSeriesPointDataContainer CreateContainer(string stringArgument, DateTime dateTimeArgument, double[] values) =>
        (values.Length == 1)
        ? new QualitativeDateTimeArgSingleNumericValueSeriesPointDataContainer(stringArgument, dateTimeArgument, values[0])
        : new QualitativeDateTimeArgMultiNumericValueSeriesPointDataContainer(stringArgument, dateTimeArgument, values)
        ;
    /// <summary>
    /// Dimension 1 gives a single form holding 0.0. Any other dimension gives a zero-filled array
    /// of that length.
    /// </summary>
    public static QualitativeDateTimeArgNumericValueSeriesPointDataContainer CreateContainer(string stringArgument, DateTime dateTimeArgument, int dimension) =>
        (dimension == 1)
        ? new QualitativeDateTimeArgSingleNumericValueSeriesPointDataContainer(stringArgument, dateTimeArgument)
        : new QualitativeDateTimeArgMultiNumericValueSeriesPointDataContainer(stringArgument, dateTimeArgument, dimension)
        ;

    /// <summary>
    /// Set once in the constructor and returned by QualitativeArgument.
    /// </summary>
    readonly string stringArgument;
    protected string StringArgument => stringArgument;

    public override string QualitativeArgument => stringArgument;

    public override bool ArgumentIsParsed => true;

    public override bool RecreateIfScaleTypeSet => true;

    protected QualitativeDateTimeArgNumericValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument) : base(dateTimeArgument)
    {
        this.stringArgument = stringArgument;
    }
    /// <summary>
    /// Copies Values and routes through CreateContainer, so a copied length of 1 yields the single
    /// form. Both nested forms override this.
    /// </summary>
    public override SeriesPointDataContainer Clone()
    {
        double[] vals0 = Values;
        double[] vals = new double[vals0.Length];
        vals0.CopyTo(vals, 0);
        return CreateContainer(stringArgument, DateTimeArgument, vals);
    }
    public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) => null;
    

    class QualitativeDateTimeArgSingleNumericValueSeriesPointDataContainer : QualitativeDateTimeArgNumericValueSeriesPointDataContainer
    {
        double value;

        public override double[] Values {
            // A fresh one-element array on every read, so writing into it leaves the stored value
            // unchanged. The setter reads element 0 only and throws on an empty array.
            get => new double[] { value };
            set => this.value = value[0];
        }
        public override int Dimension => 1;

        public QualitativeDateTimeArgSingleNumericValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument) : base(stringArgument, dateTimeArgument)
        {
        }
        public QualitativeDateTimeArgSingleNumericValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, double value) : base(stringArgument, dateTimeArgument)
        {
            this.value = value;
        }
        public override SeriesPointDataContainer Clone() =>
            new QualitativeDateTimeArgSingleNumericValueSeriesPointDataContainer(StringArgument, Argument, value);
        /// <summary>
        /// Dimension 1 returns this. Otherwise the value goes through UpdateDimension and a new
        /// array-form object is returned, while this object keeps its single value.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            if (dimension == 1)
                return this;
            double[] vals = UpdateDimension(new double[] { value }, dimension);
            return new QualitativeDateTimeArgMultiNumericValueSeriesPointDataContainer(StringArgument, Argument, vals);
        }
        /// <summary>
        /// Gives the array form holding just the current value, so Dimension stays 1.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue()
        {
            double[] vals = new double[] { value };
            return new QualitativeDateTimeArgMultiNumericValueSeriesPointDataContainer(StringArgument, Argument, vals);
        }
    }
    class QualitativeDateTimeArgMultiNumericValueSeriesPointDataContainer : QualitativeDateTimeArgNumericValueSeriesPointDataContainer
    {
        double[] values;

        public override double[] Values {
            // Exposes the live array, so writes through it change this point; Clone copies it.
            get => values;
            set => values = value;
        }
        public override int Dimension => values.Length;

        public QualitativeDateTimeArgMultiNumericValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, int dimension) : base(stringArgument, dateTimeArgument)
        {
            values = new double[dimension];
        }
        public QualitativeDateTimeArgMultiNumericValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, double[] values) : base(stringArgument, dateTimeArgument)
        {
            this.values = values;
        }
        /// <summary>
        /// Copies the values so the clone and this point can be changed independently.
        /// </summary>
        public override SeriesPointDataContainer Clone()
        {
            double[] vals0 = Values;
            double[] vals = new double[vals0.Length];
            vals0.CopyTo(vals, 0);
            return new QualitativeDateTimeArgMultiNumericValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals);
        }
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            // A length-1 result becomes a new single-form object and this one is left as it was.
            // Any other length is stored in place and this is returned.
            double[] vals = UpdateDimension(values, dimension);
            if (vals.Length == 1)
                return new QualitativeDateTimeArgSingleNumericValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals[0]);
            else
            {
                values = vals;
                return this;
            }
        }
    }
}
