/*
 * Holds one chart point whose argument and values are all DateTime, so both scale types report
 * DateTime. The abstract base keeps the argument and picks one of two nested forms: a single form
 * that stores one DateTime field, and a multi form that stores an array whose length is the
 * Dimension. The CreateContainer overloads and SetDimension switch between the forms by value
 * count, so callers must keep the container each call returns. Create rebuilds a point from data
 * member containers and falls back to an empty DateTime point when the data is flagged empty or is
 * too short.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public abstract class DateTimeDateTimeSeriesPointDataContainer : SeriesPointDataContainer {
    private DateTime argument;

    protected DateTime Argument => this.argument;

    /// <summary>
    /// A length of exactly 1 gives the single form; any other length, including 0, keeps the
    /// caller's array by reference in the multi form.
    /// </summary>
    public static DateTimeDateTimeSeriesPointDataContainer CreateContainer(
        DateTime     argument,
        DateTime[]   values)
    {
        if (values.Length == 1) {
            return new DateTimeSingleDateTimeSeriesPointDataContainer(
                argument,
                values[0]);
        } else {
            return new DateTimeMultiDateTimeSeriesPointDataContainer(
                argument,
                values);
        }
    }

    /// <summary>
    /// Dimension 1 gives a single form holding default(DateTime); any other dimension gives a multi
    /// form with a new array of that many default values.
    /// </summary>
    public static DateTimeDateTimeSeriesPointDataContainer CreateContainer(
        DateTime argument,
        int      dimension)
    {
        if (dimension == 1) {
            return new DateTimeSingleDateTimeSeriesPointDataContainer(argument);
        } else {
            return new DateTimeMultiDateTimeSeriesPointDataContainer(argument, dimension);
        }
    }

    public override Scale ArgumentScaleType => Scale.DateTime;
    public override Scale ValueScaleType => Scale.DateTime;
    public override DateTime DateTimeArgument
    {
        get => this.argument;
        set => this.argument = value;
    }

    public override string QualitativeArgument => this.argument.ToString();
    public override bool IsEmpty => false;
    public override bool IsValidArgument => true;

    public DateTimeDateTimeSeriesPointDataContainer(DateTime argument) {
        this.argument = argument;
    }

    public override SeriesPointDataContainer Create(
        List<IDataMemberContainer> containers,
        bool                       isEmpty)
    {
        // The point needs the argument plus one container per value, capped at 5. For example,
        // Dimension 1 needs 2 containers, Dimension 4 needs 5, and Dimension 7 still needs only 5.
        // Shorter lists, or isEmpty, yield an empty DateTime point that keeps this point's
        // Dimension.
        if (isEmpty || containers.Count < Math.Min(5, this.Dimension + 1)) {
            return DateTimeSeriesPointDataContainer.Create(containers, this.Dimension);
        }

        // containers[0] carries the argument, so values are read from index 1 onward, with the
        // missing DateTime constant handed to GetValues.
        var argument = ((IDataMemberContainer<DateTime>) containers[0]).Value;
        var values = GetValues<DateTime>(
            this.Dimension,
            containers,
            1,
            BoxPlotConventions.MissingDateTimeNativeValue);

        // The form follows the length of the array GetValues returns, not this point's Dimension.
        return CreateContainer(argument, values);
    }

    class DateTimeSingleDateTimeSeriesPointDataContainer : DateTimeDateTimeSeriesPointDataContainer {
        private DateTime value;

        /// <summary>
        /// Each read builds a new one-element array, so writing into it leaves the stored value
        /// unchanged; the setter keeps only element 0.
        /// </summary>
        public override DateTime[] DateTimeValues
        {
            get => new DateTime[]{this.value};
            set => this.value = value[0];
        }

        public override int Dimension => 1;

        public DateTimeSingleDateTimeSeriesPointDataContainer(DateTime argument) : base(argument) 
        { }

        public DateTimeSingleDateTimeSeriesPointDataContainer(
            DateTime argument,
            DateTime value)
            : base(argument)
        {
            this.value = value;
        }

        public override SeriesPointDataContainer Clone()
        {
            return new DateTimeSingleDateTimeSeriesPointDataContainer(
                base.Argument,
                this.value);
        }

        /// <summary>
        /// The resized array goes into a new multi form, so this instance keeps its single value.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            if (dimension == 1) return this;
            var values = UpdateDimension(new DateTime[]{this.value}, dimension);
            return new DateTimeMultiDateTimeSeriesPointDataContainer(
                base.Argument,
                values);
        }

        /// <summary>
        /// Wraps the value in a one-element multi form, so Dimension stays 1 while the storage
        /// becomes an array.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue()
        {
            return new DateTimeMultiDateTimeSeriesPointDataContainer(
                base.Argument,
                new DateTime[] {this.value});
        }
    }

    class DateTimeMultiDateTimeSeriesPointDataContainer : DateTimeDateTimeSeriesPointDataContainer {
        private DateTime[] values;

        /// <summary>
        /// Both accessors share the array reference, so edits made through the returned array
        /// change this point.
        /// </summary>
        public override DateTime[] DateTimeValues
        {
            get => this.values;
            set => this.values = value;
        }

        public override int Dimension => this.values.Length;

        public DateTimeMultiDateTimeSeriesPointDataContainer(
            DateTime     argument,
            int      dimension) : base(argument) {
            this.values = new DateTime[dimension];
        }

        public DateTimeMultiDateTimeSeriesPointDataContainer(
         DateTime     argument,
         DateTime[]   values) : base(argument) {
            this.values = values;
        }
        /// <summary>
        /// Unlike the single form, this changes itself when the new length is not 1; a length of 1
        /// produces a new single form and leaves this instance as it was.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            var values = UpdateDimension(this.values, dimension);

            if (values.Length == 1) {
                return new DateTimeSingleDateTimeSeriesPointDataContainer(
                    this.argument,
                    values[0]);
            }
            else
            {
                this.values = values;
                return this;
            }
        }
        /// <summary>
        /// Copies the array so the clone and this point do not share values.
        /// </summary>
        public override SeriesPointDataContainer Clone()
        {
            var clone = new DateTime[this.values.Length];
            values.CopyTo(clone, 0);
            return new DateTimeMultiDateTimeSeriesPointDataContainer(base.Argument, clone);
        }
    }
}
