/*
 * Keeps a chart point with a DateTime argument and TimeSpan values, together with the argument's
 * original text, which QualitativeArgument reports in place of the base's culture-formatted date.
 * A private single-value form stores one TimeSpan and a private multi-value form stores an array.
 * The CreateContainer overloads pick between them from the value count or the dimension.
 * SetDimension and FallbackToMultivalue return a new object whenever the form must change, so
 * callers must keep the returned container. Create returns null here, replacing the base version
 * that rebuilds from data member containers.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;
public abstract class QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer : DateTimeTimeSpanSeriesPointDataContainer
{
    /// <summary>
    /// One value picks the single form. Any other length, zero included, picks the array form,
    /// which stores the passed array without copying it.
    /// </summary>
    public static QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer CreateContainer(string stringArgument, DateTime dateTimeArgument, TimeSpan[] values) =>
        (values.Length == 1)
        ? new QualitativeDateTimeArgSingleTimeSpanValueSeriesPointDataContainer(stringArgument, dateTimeArgument, values[0])
        : new QualitativeDateTimeArgMultiTimeSpanValueSeriesPointDataContainer(stringArgument, dateTimeArgument, values)
        ;
    /// <summary>
    /// Dimension 1 gives a single form holding a zero TimeSpan. Any other dimension gives a
    /// zero-filled array of that length.
    /// </summary>
    public static QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer CreateContainer(string stringArgument, DateTime dateTimeArgument, int dimension) =>
        (dimension == 1)
        ? new QualitativeDateTimeArgSingleTimeSpanValueSeriesPointDataContainer(stringArgument, dateTimeArgument)
        : new QualitativeDateTimeArgMultiTimeSpanValueSeriesPointDataContainer(stringArgument, dateTimeArgument, dimension)
        ;

    /// <summary>
    /// Fixed at construction; QualitativeArgument returns it instead of formatting the DateTime.
    /// </summary>
    readonly string stringArgument;
    protected string StringArgument => stringArgument;

    public override string QualitativeArgument => stringArgument;

    public override bool ArgumentIsParsed => true;

    public override bool RecreateIfScaleTypeSet => true;

    protected QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument) : base(dateTimeArgument)
    {
        this.stringArgument = stringArgument;
    }
    /// <summary>
    /// Copies TimeSpanValues and passes the copy to CreateContainer, so a length of 1 yields the
    /// single form. Both nested forms override this with their own copy.
    /// </summary>
    public override SeriesPointDataContainer Clone()
    {
        TimeSpan[] vals0 = TimeSpanValues;
        TimeSpan[] vals = new TimeSpan[vals0.Length];
        vals0.CopyTo(vals, 0);
        return CreateContainer(stringArgument, DateTimeArgument, vals);
    }
    /// <summary>
    /// Overrides the base Create, which builds a point from containers, with a version that returns
    /// null.
    /// </summary>
    public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) => null;


    class QualitativeDateTimeArgSingleTimeSpanValueSeriesPointDataContainer : QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer
    {
        TimeSpan value;

        public override TimeSpan[] TimeSpanValues {
            // Every read allocates a new one-element array, so edits to it are lost. The setter
            // takes element 0 only and throws on an empty array.
            get => new TimeSpan[] { value };
            set => this.value = value[0];
        }
        public override int Dimension => 1;

        public QualitativeDateTimeArgSingleTimeSpanValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, TimeSpan value) : base(stringArgument, dateTimeArgument)
        {
            this.value = value;
        }
        public QualitativeDateTimeArgSingleTimeSpanValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument) : base(stringArgument, dateTimeArgument)
        {
        }
        public override SeriesPointDataContainer Clone() =>
            new QualitativeDateTimeArgSingleTimeSpanValueSeriesPointDataContainer(StringArgument, DateTimeArgument, value);
        /// <summary>
        /// Dimension 1 returns this unchanged. Otherwise the value goes through UpdateDimension and
        /// a new array-form object is returned, leaving this object intact.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            if (dimension == 1)
                return this;
            TimeSpan[] vals = UpdateDimension(new TimeSpan[] { value }, dimension);
            return new QualitativeDateTimeArgMultiTimeSpanValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals);
        }
        /// <summary>
        /// Builds the array form around the single current value, so Dimension stays 1.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue()
        {
            TimeSpan[] vals = new TimeSpan[] {
                value
            };
            return new QualitativeDateTimeArgMultiTimeSpanValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals);
        }
    }
    class QualitativeDateTimeArgMultiTimeSpanValueSeriesPointDataContainer : QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer
    {
        TimeSpan[] values;

        public override TimeSpan[] TimeSpanValues {
            // Returns the stored array itself, so changes through it alter this point; Clone
            // copies it.
            get => values;
            set => values = value;
        }
        public override int Dimension => values.Length;

        public QualitativeDateTimeArgMultiTimeSpanValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, TimeSpan[] values) : base(stringArgument, dateTimeArgument)
        {
            this.values = values;
        }
        public QualitativeDateTimeArgMultiTimeSpanValueSeriesPointDataContainer(string stringArgument, DateTime dateTimeArgument, int dimension) : base(stringArgument, dateTimeArgument)
        {
            values = new TimeSpan[dimension];
        }
        /// <summary>
        /// Copies the values so the clone does not share storage with this point.
        /// </summary>
        public override SeriesPointDataContainer Clone()
        {
            TimeSpan[] vals0 = TimeSpanValues;
            TimeSpan[] vals = new TimeSpan[vals0.Length];
            vals0.CopyTo(vals, 0);
            return new QualitativeDateTimeArgMultiTimeSpanValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals);
        }
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            // A length-1 result moves to a new single-form object and leaves this one untouched.
            // Any other length replaces the array in place and returns this.
            TimeSpan[] vals = UpdateDimension(values, dimension);
            if (vals.Length == 1)
                return new QualitativeDateTimeArgSingleTimeSpanValueSeriesPointDataContainer(StringArgument, DateTimeArgument, vals[0]);
            else
            {
                values = vals;
                return this;
            }
        }
    }
}
