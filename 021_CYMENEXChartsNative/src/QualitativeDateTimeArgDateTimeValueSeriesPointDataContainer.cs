/*
 * Keeps a chart point with a DateTime argument and DateTime values, together with the argument's
 * original text, which is reported as QualitativeArgument instead of a formatted date. A private
 * single-value form stores one DateTime and a private multi-value form stores an array. The
 * CreateContainer overloads choose between them from the value count or the dimension.
 * SetDimension and FallbackToMultivalue return a new object whenever the form has to change, so
 * callers must use the returned container. Create returns null in every case, so no point of this
 * type is rebuilt from data member containers through that method.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;
public abstract class QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer : DateTimeDateTimeSeriesPointDataContainer
{
    /// <summary>
    /// One value picks the single form. Any other count, zero included, picks the array form, which
    /// stores the passed array without copying it.
    /// </summary>
    public static QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer CreateContainer(string stringArgument, DateTime dateTimeArgument, DateTime[] values) =>
        (values.Length == 1)
        ? new QualitativeDateTimeArgSingleDateTimeValueSeriesPointDataContainer(stringArgument, dateTimeArgument, values[0])
        : new QualitativeDateTimeArgMultiDateTimeValueSeriesPointDataContainer(stringArgument, dateTimeArgument, values)
        ;
    /// <summary>
    /// Dimension 1 gives a single form holding default(DateTime). Any other dimension gives a
    /// default-filled array of that length.
    /// </summary>
    public static QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer CreateContainer(string stringArgument, DateTime dateTimeArgument, int dimension) =>
        (dimension == 1)
        ? new QualitativeDateTimeArgSingleDateTimeValueSeriesPointDataContainer(stringArgument, dateTimeArgument)
        : new QualitativeDateTimeArgMultiDateTimeValueSeriesPointDataContainer(stringArgument, dateTimeArgument, dimension)
        ;

    /// <summary>
    /// Fixed at construction; QualitativeArgument returns this text no matter what the DateTime
    /// argument holds.
    /// </summary>
    readonly string stringArgument;
    protected string StringArgument => stringArgument;

    public override string QualitativeArgument => stringArgument;

    public override bool ArgumentIsParsed => true;

    public override bool RecreateIfScaleTypeSet => true;
    
    public QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument) : base(dateTimeArgument)
    {
        this.stringArgument = stringArgument;
    }
    /// <summary>
    /// Copies DateTimeValues and goes through CreateContainer, which picks the form from the copied
    /// length. Both nested forms override this with their own copy.
    /// </summary>
    public override SeriesPointDataContainer Clone()
    {
        DateTime[] vals0 = DateTimeValues;
        DateTime[] vals = new DateTime[vals0.Length];
        vals0.CopyTo(vals, 0);
        return CreateContainer(stringArgument, DateTimeArgument, vals);
    }
    public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) => null;
    

    class QualitativeDateTimeArgSingleDateTimeValueSeriesPointDataContainer : QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer
    {
        DateTime value;

        public override DateTime[] DateTimeValues {
            // Each read allocates a new one-element array, so edits to it are lost. The setter
            // keeps only element 0 and throws on an empty array.
            get => new DateTime[] { value };
            set => this.value = value[0];
        }
        public override int Dimension => 1;

        public QualitativeDateTimeArgSingleDateTimeValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, DateTime value) : base(stringArgument, dateTimeArgument)
        {
            this.value = value;
        }
        public QualitativeDateTimeArgSingleDateTimeValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument) : base(stringArgument, dateTimeArgument)
        {
        }
        public override SeriesPointDataContainer Clone() => 
            new QualitativeDateTimeArgSingleDateTimeValueSeriesPointDataContainer(StringArgument, DateTimeArgument, value);
        /// <summary>
        /// Dimension 1 returns this unchanged. Otherwise the current value goes through
        /// UpdateDimension and a new array-form object is returned, leaving this object as it was.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            if (dimension == 1)
                return this;
            DateTime[] vals = UpdateDimension(new DateTime[] { value }, dimension);
            return new QualitativeDateTimeArgMultiDateTimeValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals);
        }
        /// <summary>
        /// Wraps the one value in a one-element array, giving the array form while Dimension stays
        /// 1.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue()
        {
            DateTime[] vals = new DateTime[] { value };
            return new QualitativeDateTimeArgMultiDateTimeValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals);
        }
    }
    class QualitativeDateTimeArgMultiDateTimeValueSeriesPointDataContainer : QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer
    {
        DateTime[] values;

        public override DateTime[] DateTimeValues {
            // Returns the stored array itself, so changes made through it alter this point; Clone
            // makes a separate copy.
            get => values;
            set => values = value;
        }
        public override int Dimension => values.Length;

        public QualitativeDateTimeArgMultiDateTimeValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, DateTime[] values) : base(stringArgument, dateTimeArgument)
        {
            this.values = values;
        }
        public QualitativeDateTimeArgMultiDateTimeValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, int dimension) : base(stringArgument, dateTimeArgument)
        {
            values = new DateTime[dimension];
        }
        public override SeriesPointDataContainer Clone()
        {
            // Copies the values so the clone does not share storage with this point.
            DateTime[] vals0 = DateTimeValues;
            DateTime[] vals = new DateTime[vals0.Length];
            vals0.CopyTo(vals, 0);
            return new QualitativeDateTimeArgMultiDateTimeValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals);
        }
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            // A length-1 result yields a new single-form object and leaves this one untouched. Any
            // other length replaces this object's array in place and returns this.
            DateTime[] vals = UpdateDimension(values, dimension);
            if (vals.Length == 1)
                return new QualitativeDateTimeArgSingleDateTimeValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals[0]);
            else
            {
                values = vals;
                return this;
            }
        }
    }
}
