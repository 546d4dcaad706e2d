/*
 * Holds a chart point whose argument exists both as text, returned as QualitativeArgument, and as
 * a number handed to the numeric base class, with DateTime values. ArgumentIsParsed and
 * RecreateIfScaleTypeSet both report true. Two nested forms store either one DateTime or an array.
 * The CreateContainer overloads pick the form by value count, and SetDimension can move between
 * forms, so the caller must keep the returned container. Clone and the form switches carry the
 * stored text and the base's NumericalArgument along, so both views of the argument stay together.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public abstract class QualitativeNumericArgDateTimeValueSeriesPointDataContainer : NumericDateTimeSeriesPointDataContainer {
    private readonly string stringArgument;

    protected string StringArgument => this.stringArgument;

    /// <summary>
    /// Exactly one value gives the single form; any other count, 0 included, keeps the caller's
    /// array by reference.
    /// </summary>
    public static QualitativeNumericArgDateTimeValueSeriesPointDataContainer CreateContainer(
        string stringArgument,
        double doubleArgument,
        DateTime[]             values)
    {
        if (values.Length == 1) {
            return new QualitativeNumericArgSingleDateTimeValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument,
                values[0]);
        } else {
            return new QualitativeNumericArgMultiDateTimeValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument,
                values);
        }
    }

    /// <summary>
    /// Dimension 1 yields a single form holding default(DateTime); other dimensions get a fresh
    /// array of that size filled with default values.
    /// </summary>
    public static QualitativeNumericArgDateTimeValueSeriesPointDataContainer CreateContainer(
        string stringArgument,
        double doubleArgument,
        int    dimension)
    {
        if (dimension == 1) {
            return new QualitativeNumericArgSingleDateTimeValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument);
        } else {
            return new QualitativeNumericArgMultiDateTimeValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument,
                dimension);
        }
    }

    public override string QualitativeArgument => this.stringArgument;
    public override bool   ArgumentIsParsed    => true;
    public override bool   RecreateIfScaleTypeSet    => true;

    /// <summary>
    /// The text is kept here, and the number goes to the base class, which exposes it as
    /// NumericalArgument.
    /// </summary>
    protected QualitativeNumericArgDateTimeValueSeriesPointDataContainer(
        string stringArgument,
        double          doubleArgument) : base(doubleArgument) {
        this.stringArgument = stringArgument;
    }

    public override SeriesPointDataContainer Create(
        List<IDataMemberContainer> containers,
        bool                       isEmpty)
    {
        return null;
    }

    class QualitativeNumericArgSingleDateTimeValueSeriesPointDataContainer : QualitativeNumericArgDateTimeValueSeriesPointDataContainer {
        DateTime value;

        /// <summary>
        /// Each read returns a new one-element array, so changes made to it are lost; a write keeps
        /// only element 0 and throws IndexOutOfRangeException for an empty array.
        /// </summary>
        public override DateTime[] DateTimeValues
        {
            get => new DateTime[]{this.value};
            set => this.value = value[0];
        }

        public override int Dimension => 1;

        public QualitativeNumericArgSingleDateTimeValueSeriesPointDataContainer(
            string   stringArgument,
            double   doubleArgument,
            DateTime value) : base(stringArgument, doubleArgument) {
            this.value = value;
        }

        public QualitativeNumericArgSingleDateTimeValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument) : base(stringArgument, doubleArgument) 
        { }

        public override SeriesPointDataContainer Clone() {
            return new QualitativeNumericArgSingleDateTimeValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument,
                this.value);
        }

        /// <summary>
        /// Dimension 1 returns this; any other count resizes a one-value array through
        /// UpdateDimension and returns a new multi form, leaving this instance unchanged.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension) {
            if (dimension == 1) return this;
            var values = UpdateDimension(new DateTime[] {this.value}, dimension);
            return new QualitativeNumericArgMultiDateTimeValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument,
                values);
        }

        /// <summary>
        /// Keeps the same value in a one-element array, so Dimension stays 1 but the point now uses
        /// the multi form.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue() {
            return new QualitativeNumericArgMultiDateTimeValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument,
                new DateTime[] {this.value});
        }
    }

    class QualitativeNumericArgMultiDateTimeValueSeriesPointDataContainer : QualitativeNumericArgDateTimeValueSeriesPointDataContainer {
        private DateTime[] values;

        /// <summary>
        /// Reads and writes share the array reference, so a caller who edits the returned array
        /// edits this point.
        /// </summary>
        public override DateTime[] DateTimeValues
        {
            get => this.values;
            set => this.values = value;
        }

        public override int Dimension => this.values.Length;

        public QualitativeNumericArgMultiDateTimeValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument,
            DateTime[] values)
            : base(stringArgument, doubleArgument)
        {
            this.values = values;
        }

        public QualitativeNumericArgMultiDateTimeValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument,
            int    dimension) : base(stringArgument, doubleArgument) {
            this.values = new DateTime[dimension];
        }

        /// <summary>
        /// Copies the values into a new array so the clone can be resized or edited apart from this
        /// point.
        /// </summary>
        public override SeriesPointDataContainer Clone()
        {
            var values = this.DateTimeValues;
            var newValues = new DateTime[values.Length];
            values.CopyTo(newValues, 0);

            return new QualitativeNumericArgMultiDateTimeValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument, 
                newValues);
        }

        /// <summary>
        /// When UpdateDimension returns one element, a new single form carries it along with both
        /// argument views; otherwise this point adopts the new array and returns itself.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            var values = UpdateDimension(this.values, dimension);

            if (values.Length == 1) {
                return new QualitativeNumericArgSingleDateTimeValueSeriesPointDataContainer(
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
