/*
 * Holds one chart point whose argument is a DateTime and whose values are TimeSpans, in two
 * private nested forms: one keeps a single value in a field, the other keeps an array. The static
 * CreateContainer overloads pick the form from the value count or the requested dimension.
 * SetDimension and FallbackToMultivalue change form by returning a new object, so callers must
 * keep the returned container. Create rebuilds a point from data member containers, with the
 * argument at index 0 and the values after it. When the data is marked empty or there are too few
 * containers, it drops to a DateTime container instead.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;
public abstract class DateTimeTimeSpanSeriesPointDataContainer : SeriesPointDataContainer
{
    /// <summary>
    /// Exactly one value gives the single form. Any other length, zero included, gives the array
    /// form, which stores the caller's array itself without copying it.
    /// </summary>
    public static DateTimeTimeSpanSeriesPointDataContainer CreateContainer(DateTime argument, TimeSpan[] values) =>
        (values.Length == 1)
        ? new DateTimeSingleTimeSpanSeriesPointDataContainer(argument, values[0])
        : new DateTimeMultiTimeSpanSeriesPointDataContainer(argument, values)
        ;
    /// <summary>
    /// Dimension 1 gives a single form holding default(TimeSpan), which is zero. Any other
    /// dimension gives a zero-filled array of that length.
    /// </summary>
    public static DateTimeTimeSpanSeriesPointDataContainer CreateContainer(DateTime argument, int dimension) =>
        (dimension == 1)
        ? new DateTimeSingleTimeSpanSeriesPointDataContainer(argument)
        : new DateTimeMultiTimeSpanSeriesPointDataContainer(argument, dimension)
        ;

    DateTime argument;
    protected DateTime Argument => argument;

    public override Scale ArgumentScaleType => Scale.DateTime;
    public override Scale ValueScaleType => Scale.TimeSpan;
    public override DateTime DateTimeArgument {
        get => argument;
        set => argument = value;
    }
    /// <summary>
    /// DateTime.ToString() formats with the current culture, so this text varies by culture.
    /// </summary>
    public override string QualitativeArgument => argument.ToString();
    public override bool IsEmpty => false;
    public override bool IsValidArgument => true;

    protected DateTimeTimeSpanSeriesPointDataContainer(DateTime argument)
    {
        this.argument = argument;
    }
    
    public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
    {
        // The minimum count is Dimension + 1 (the argument plus the values), but never more than
        // 5. For example, Dimension 1 needs 2 containers, Dimension 4 needs 5, and Dimension 7
        // still needs only 5.
        if (isEmpty || containers.Count < Math.Min(5, Dimension + 1))
            return DateTimeSeriesPointDataContainer.Create(containers, Dimension);
        DateTime argument = ((IDataMemberContainer<DateTime>)containers[0]).Value;
        // Asks GetValues for Dimension values starting at container index 1, just past the
        // argument, and passes the box plot missing-TimeSpan constant.
        TimeSpan[] values = GetValues<TimeSpan>(Dimension, containers, 1, BoxPlotConventions.MissingTimeSpanNativeValue);
        return CreateContainer(argument, values);
    }

    class DateTimeSingleTimeSpanSeriesPointDataContainer : DateTimeTimeSpanSeriesPointDataContainer
    {
        TimeSpan value;
        
        public override TimeSpan[] TimeSpanValues {
            // Each read returns a new one-element array, so writing into it does not change the
            // stored value; assign the property instead. The setter keeps only element 0 and
            // throws on an empty array.
            get => new TimeSpan[] { value };
            set => this.value = value[0];
        }
        public override int Dimension => 1;

        public DateTimeSingleTimeSpanSeriesPointDataContainer(DateTime argument, TimeSpan value) : base(argument)
        {
            this.value = value;
        }
        public DateTimeSingleTimeSpanSeriesPointDataContainer(DateTime argument) : base(argument)
        {
        }
        /// <summary>
        /// Dimension 1 keeps this object. Any other dimension passes the current value to
        /// UpdateDimension and returns a new array-form object, leaving this one unchanged.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            if (dimension == 1)
                return this;
            TimeSpan[] vals = UpdateDimension(new TimeSpan[] { value }, dimension);
            return new DateTimeMultiTimeSpanSeriesPointDataContainer(Argument, vals);
        }
        public override SeriesPointDataContainer Clone() => new DateTimeSingleTimeSpanSeriesPointDataContainer(Argument, value);
        public override SeriesPointDataContainer FallbackToMultivalue()
        {
            return new DateTimeMultiTimeSpanSeriesPointDataContainer(Argument, new TimeSpan[] { value });
        }
    }
    class DateTimeMultiTimeSpanSeriesPointDataContainer : DateTimeTimeSpanSeriesPointDataContainer
    {
        TimeSpan[] values;

        public override TimeSpan[] TimeSpanValues {
            // Returns the live array, so edits made through it change this point; Clone makes a
            // separate copy.
            get => values;
            set => values = value;
        }
        public override int Dimension => values.Length;

        public DateTimeMultiTimeSpanSeriesPointDataContainer(DateTime argument, TimeSpan[] values) : base(argument)
        {
            this.values = values;
        }
        public DateTimeMultiTimeSpanSeriesPointDataContainer(DateTime argument, int dimension) : base(argument)
        {
            values = new TimeSpan[dimension];
        }
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            // A length-1 result moves to a new single-value object. Any other length replaces this
            // object's array and returns this, so a previously read array no longer tracks the
            // point.
            TimeSpan[] vals = UpdateDimension(values, dimension);
            if (vals.Length == 1)
                return new DateTimeSingleTimeSpanSeriesPointDataContainer(argument, vals[0]);
            else
            {
                values = vals;
                return this; 
            }
        }
        public override SeriesPointDataContainer Clone()
        {
            // Copies the array so the clone and the original do not share value storage.
            TimeSpan[] vals = new TimeSpan[values.Length];
            values.CopyTo(vals, 0);
            return new DateTimeMultiTimeSpanSeriesPointDataContainer(argument, vals);
        }
    }
}
