/*
 * Holds one chart point with a DateTime argument and double values, so the argument scale is
 * DateTime and the value scale is Numerical. Two nested forms store either a single double or an
 * array sized to the Dimension. The CreateContainer overloads choose between them by value count,
 * and SetDimension may return a different object than the one called, so the result must replace
 * the caller's reference. Create turns a list of data member containers into a point of the right
 * form, or into an empty DateTime point when the data is flagged empty or is short.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public abstract class DateTimeNumericSeriesPointDataContainer : SeriesPointDataContainer {
    private DateTime argument;

    protected DateTime Argument => this.argument;

    /// <summary>
    /// Dimension 1 makes a single form holding 0; any other count makes a multi form with an array
    /// of that many zeros.
    /// </summary>
    public static DateTimeNumericSeriesPointDataContainer CreateContainer(
        DateTime argument,
        int      dimension)
    {
        if (dimension == 1) {
            return new DateTimeSingleNumericSeriesPointDataContainer(argument);
        } else {
            return new DateTimeMultiNumericSeriesPointDataContainer(argument, dimension);
        }
    }

    /// <summary>
    /// Only a one-element array becomes the single form; an empty or longer array is stored as
    /// given, not copied.
    /// </summary>
    public static DateTimeNumericSeriesPointDataContainer CreateContainer(
        DateTime argument,
        double[] values)
    {
        if (values.Length == 1) {
            return new DateTimeSingleNumericSeriesPointDataContainer(argument, values[0]);
        } else {
            return new DateTimeMultiNumericSeriesPointDataContainer(argument, values);
        }
    }

    public override Scale ArgumentScaleType => Scale.DateTime;
    public override Scale ValueScaleType => Scale.Numerical;
    public override DateTime DateTimeArgument
    {
        get => this.argument;
        set => this.argument = value;
    }

    public override string QualitativeArgument => this.argument.ToString();
    public override bool IsEmpty => false;
    public override bool IsValidArgument => true;

    protected DateTimeNumericSeriesPointDataContainer(DateTime argument) {
        this.argument = argument;
    }

    public override SeriesPointDataContainer Create(
        List<IDataMemberContainer> containers,
        bool                       isEmpty)
    {
        // The required count is min(5, Dimension + 1): a two-value point needs 3 containers, while
        // a six-value point needs 5. Falling short, or isEmpty, returns an empty DateTime point
        // with the same Dimension instead of reading values.
        if (isEmpty || containers.Count < Math.Min(5, this.Dimension + 1)) {
            return DateTimeSeriesPointDataContainer.Create(containers, this.Dimension);
        }

        // The argument comes from containers[0], which is why value reading begins at index 1 and
        // GetValues is given the missing numeric constant.
        var argument = ((IDataMemberContainer<DateTime>) containers[0]).Value;
        var values = GetValues<double>(
            this.Dimension,
            containers,
            1,
            BoxPlotConventions.MissingNumericNativeValue);

        return CreateContainer(argument, values);
    }

    class DateTimeSingleNumericSeriesPointDataContainer : DateTimeNumericSeriesPointDataContainer {
        private double value;

        /// <summary>
        /// The getter allocates a new one-element array on each read, so changes to it are not
        /// stored back; the setter reads only element 0.
        /// </summary>
        public override double[] Values
        {
            get => new double[]{this.value};
            set => this.value = value[0];
        }

        public override int Dimension => 1;

        public DateTimeSingleNumericSeriesPointDataContainer(DateTime argument) : base(argument) 
        { }

        public DateTimeSingleNumericSeriesPointDataContainer(
            DateTime argument,
            double value)
            : base(argument)
        {
            this.value = value;
        }

        public override SeriesPointDataContainer Clone()
        {
            return new DateTimeSingleNumericSeriesPointDataContainer(
                base.Argument,
                this.value);
        }

        /// <summary>
        /// A target of 1 returns this; otherwise a new multi form is built around the resized
        /// array, and this instance is unchanged.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            if (dimension == 1) return this;
            var values = UpdateDimension(new double[]{this.value}, dimension);
            return new DateTimeMultiNumericSeriesPointDataContainer(
                base.Argument,
                values);
        }

        /// <summary>
        /// Moves the value into a one-element array, so the result has Dimension 1 but uses array
        /// storage.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue()
        {
            return new DateTimeMultiNumericSeriesPointDataContainer(
                base.Argument,
                new double[] {this.value});
        }
    }

    class DateTimeMultiNumericSeriesPointDataContainer : DateTimeNumericSeriesPointDataContainer {
        private double[] values;

        /// <summary>
        /// The stored array is handed out and taken in by reference, so the caller and this point
        /// see the same values.
        /// </summary>
        public override double[] Values
        {
            get => this.values;
            set => this.values = value;
        }

        public override int Dimension => this.values.Length;
        public DateTimeMultiNumericSeriesPointDataContainer(DateTime argument, int dimension) : base(argument) {
            this.values = new double[dimension];
        }

        public DateTimeMultiNumericSeriesPointDataContainer(DateTime argument, double[]   values) : base(argument) {
            this.values = values;
        }

        /// <summary>
        /// Copies the values into a new array, so the clone can be edited without affecting this
        /// point.
        /// </summary>
        public override SeriesPointDataContainer Clone()
        {
            var clone = new double[this.values.Length];
            values.CopyTo(clone, 0);
            return new DateTimeMultiNumericSeriesPointDataContainer(base.Argument, clone);
        }
        
        /// <summary>
        /// If UpdateDimension returns one element, a new single form is returned; otherwise this
        /// point stores the new array and returns itself.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            var values = UpdateDimension(this.values, dimension);

            if (values.Length == 1) {
                return new DateTimeSingleNumericSeriesPointDataContainer(
                    this.argument,
                    values[0]);
            }
            else
            {
                this.values = values;
                return this;
            }
        }
    }
}
