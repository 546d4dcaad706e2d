/*
 * Holds a chart point whose argument exists both as text, returned as QualitativeArgument, and as
 * a number passed to the numeric base class, with TimeSpan values. ArgumentIsParsed and
 * RecreateIfScaleTypeSet both report true. Values live in one of two nested forms, either a single
 * TimeSpan field or an array whose length is the Dimension. The CreateContainer overloads select a
 * form by value count, and SetDimension can return a different object, so callers must use its
 * result. Every copy or form change passes along the stored text and the base's NumericalArgument.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public abstract class QualitativeNumericArgTimeSpanValueSeriesPointDataContainer : NumericTimeSpanSeriesPointDataContainer {
    private readonly string stringArgument;

    protected string StringArgument => this.stringArgument;

    /// <summary>
    /// Exactly one value selects the single form; an empty or longer array is kept by reference in
    /// the multi form.
    /// </summary>
    public static QualitativeNumericArgTimeSpanValueSeriesPointDataContainer CreateContainer(
        string stringArgument,
        double doubleArgument,
        TimeSpan[]             values)
    {
        if (values.Length == 1) {
            return new QualitativeNumericArgSingleTimeSpanValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument,
                values[0]);
        } else {
            return new QualitativeNumericArgMultiTimeSpanValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument,
                values);
        }
    }

    /// <summary>
    /// Dimension 1 makes a single form holding TimeSpan.Zero; other dimensions make a multi form
    /// with a new array of that many zero spans.
    /// </summary>
    public static QualitativeNumericArgTimeSpanValueSeriesPointDataContainer CreateContainer(
        string stringArgument,
        double doubleArgument,
        int    dimension)
    {
        if (dimension == 1) {
            return new QualitativeNumericArgSingleTimeSpanValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument);
        } else {
            return new QualitativeNumericArgMultiTimeSpanValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument,
                dimension);
        }
    }

    public override string QualitativeArgument => this.stringArgument;
    public override bool   ArgumentIsParsed    => true;
    public override bool   RecreateIfScaleTypeSet    => true;

    /// <summary>
    /// The text stays in this class, while the number is handed to the base class, which the nested
    /// forms read back as NumericalArgument.
    /// </summary>
    protected QualitativeNumericArgTimeSpanValueSeriesPointDataContainer(
        string stringArgument,
        double          doubleArgument) : base(doubleArgument) {
        this.stringArgument = stringArgument;
    }

    public override SeriesPointDataContainer Create(
        List<IDataMemberContainer> containers,
        bool                       isEmpty) => null;

    class QualitativeNumericArgSingleTimeSpanValueSeriesPointDataContainer : QualitativeNumericArgTimeSpanValueSeriesPointDataContainer {
        TimeSpan value;

        /// <summary>
        /// Reads get a fresh one-element array, so changes to it are not kept; writes store only
        /// element 0 and throw IndexOutOfRangeException on an empty array.
        /// </summary>
        public override TimeSpan[] TimeSpanValues
        {
            get => new TimeSpan[]{this.value};
            set => this.value = value[0];
        }

        public override int Dimension => 1;

        public QualitativeNumericArgSingleTimeSpanValueSeriesPointDataContainer(
            string   stringArgument,
            double   doubleArgument,
            TimeSpan value) : base(stringArgument, doubleArgument) {
            this.value = value;
        }

        public QualitativeNumericArgSingleTimeSpanValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument) : base(stringArgument, doubleArgument) 
        { }

        public override SeriesPointDataContainer Clone() {
            return new QualitativeNumericArgSingleTimeSpanValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument,
                this.value);
        }

        /// <summary>
        /// Dimension 1 returns this; any other count wraps the resized one-value array in a new
        /// multi form and leaves this instance unchanged.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension) {
            if (dimension == 1) return this;
            var values = UpdateDimension(new TimeSpan[] {this.value}, dimension);
            return new QualitativeNumericArgMultiTimeSpanValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument,
                values);
        }

        /// <summary>
        /// Places the value in a one-element array, so Dimension stays 1 but the point now has
        /// array storage.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue() {
            return new QualitativeNumericArgMultiTimeSpanValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument,
                new TimeSpan[] {this.value});
        }
    }

    class QualitativeNumericArgMultiTimeSpanValueSeriesPointDataContainer : QualitativeNumericArgTimeSpanValueSeriesPointDataContainer {
        private TimeSpan[] values;

        /// <summary>
        /// The array is shared by reference in both directions, so editing the returned array edits
        /// this point.
        /// </summary>
        public override TimeSpan[] TimeSpanValues
        {
            get => this.values;
            set => this.values = value;
        }

        public override int Dimension => this.values.Length;

        public QualitativeNumericArgMultiTimeSpanValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument,
            TimeSpan[] values)
            : base(stringArgument, doubleArgument)
        {
            this.values = values;
        }

        public QualitativeNumericArgMultiTimeSpanValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument,
            int    dimension) : base(stringArgument, doubleArgument) {
            this.values = new TimeSpan[dimension];
        }

        /// <summary>
        /// Copies the spans into a new array so the clone does not share storage with this point.
        /// </summary>
        public override SeriesPointDataContainer Clone()
        {
            var values = this.TimeSpanValues;
            var newValues = new TimeSpan[values.Length];
            values.CopyTo(newValues, 0);

            return new QualitativeNumericArgMultiTimeSpanValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument, 
                newValues);
        }

        /// <summary>
        /// A one-element result from UpdateDimension becomes a new single form; any other length
        /// replaces this point's array, and this point is returned.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            var values = UpdateDimension(this.values, dimension);

            if (values.Length == 1) {
                return new QualitativeNumericArgSingleTimeSpanValueSeriesPointDataContainer(
                    base.StringArgument,
                    base.NumericalArgument,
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
