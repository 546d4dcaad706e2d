/*
 * Holds a chart point whose argument is kept both as a display string, returned as
 * QualitativeArgument, and as a number passed to the numeric base class, with double values.
 * ArgumentIsParsed and RecreateIfScaleTypeSet both report true. The abstract base owns the string,
 * and two nested forms hold the values, one as a single double and one as an array. The
 * CreateContainer overloads choose the form by value count, while SetDimension and
 * FallbackToMultivalue build a new form or resize in place, so the returned object must replace
 * the caller's reference.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public abstract class QualitativeNumericArgNumericValueSeriesPointDataContainer : NumericNumericSeriesPointDataContainer {
    private readonly string stringArgument;

    protected string StringArgument => this.stringArgument;

    /// <summary>
    /// A one-element array becomes the single form holding that element; arrays of any other
    /// length, including empty ones, are kept by reference in the multi form.
    /// </summary>
    public static QualitativeNumericArgNumericValueSeriesPointDataContainer CreateContainer(
                string stringArgument,
                                                    double     doubleArgument,
                                                    double[] values)
                                                    {
                                                        if (values.Length == 1) {
                                                            return new QualitativeNumericArgSingleNumericValueSeriesPointDataContainer(
                                                                stringArgument,
                                                                doubleArgument,
                                                                values[0]);
                                                        } else {
                                                            return new QualitativeNumericArgMultiNumericValueSeriesPointDataContainer(
                                                                stringArgument,
                                                                doubleArgument,
                                                                values);
                                                        }
    }

    /// <summary>
    /// Dimension 1 gives a single form holding 0; other dimensions give a multi form with a new
    /// zero-filled array of that length.
    /// </summary>
    public static QualitativeNumericArgNumericValueSeriesPointDataContainer CreateContainer(string stringArgument,
                                                                                            double     doubleArgument,
                                                                                            int                 dimension)
    {
        if (dimension == 1) {
            return new QualitativeNumericArgSingleNumericValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument);
        } else {
            return new QualitativeNumericArgMultiNumericValueSeriesPointDataContainer(
                stringArgument,
                doubleArgument,
                dimension);
        }
    }

    public override string QualitativeArgument => this.stringArgument;
    public override bool   ArgumentIsParsed    => true;
    public override bool   RecreateIfScaleTypeSet    => true;

    /// <summary>
    /// The string is kept here, and the double goes to the base constructor, which the nested forms
    /// read back when they copy or change form.
    /// </summary>
    protected QualitativeNumericArgNumericValueSeriesPointDataContainer(
        string stringArgument,
        double  doubleArgument) : base(doubleArgument) {
        this.stringArgument = stringArgument;
    }

    public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
    {
        return null;
    }
        
    class QualitativeNumericArgSingleNumericValueSeriesPointDataContainer : QualitativeNumericArgNumericValueSeriesPointDataContainer {
        private double value;

        /// <summary>
        /// A read returns a new one-element array each time, so writing into it does not change the
        /// point; the setter takes only element 0 and ignores any others.
        /// </summary>
        public override double[] Values
        {
            get => new double[]{this.value};
            set => this.value = value[0];
        }

        public override int Dimension => 1;

        /// <summary>
        /// Leaves the value at 0 until it is set through Values.
        /// </summary>
        public QualitativeNumericArgSingleNumericValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument) : base(stringArgument, doubleArgument) {
        }

        public QualitativeNumericArgSingleNumericValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument,
            double value) : base(stringArgument, doubleArgument) 
        {
            this.value = value;
        }

        public override SeriesPointDataContainer Clone() {
            return new QualitativeNumericArgSingleNumericValueSeriesPointDataContainer(
                base.StringArgument,
                base.Argument,
                this.value);
        }

        /// <summary>
        /// Returns this for dimension 1. For any other dimension, UpdateDimension resizes a
        /// one-element array and a new multi form is returned, so this single form keeps its value.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension) {
            if (dimension == 1) return this;
            var values = UpdateDimension(new double[] {this.value}, dimension);
            return new QualitativeNumericArgMultiNumericValueSeriesPointDataContainer(
                base.StringArgument,
                base.Argument,
                values);
        }

        /// <summary>
        /// The value moves into a one-element array, so Dimension is still 1 but later resizing
        /// goes through the multi form's in-place path.
        /// </summary>
        public override SeriesPointDataContainer FallbackToMultivalue() {
            return new QualitativeNumericArgMultiNumericValueSeriesPointDataContainer(
                base.StringArgument,
                base.Argument,
                new double[] {this.value});
        }
    }

    class QualitativeNumericArgMultiNumericValueSeriesPointDataContainer : QualitativeNumericArgNumericValueSeriesPointDataContainer {
        private double[] values;

        /// <summary>
        /// Values hands out and accepts the array itself, so outside edits to that array change
        /// this point.
        /// </summary>
        public override double[] Values
        {
            get => this.values;
            set => this.values = value;
        }

        public override int Dimension => this.values.Length;

        /// <summary>
        /// Starts with dimension zeros, to be filled through Values.
        /// </summary>
        public QualitativeNumericArgMultiNumericValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument,
            int    dimension) : base(stringArgument, doubleArgument) {
            this.values = new double[dimension];
        }

        public QualitativeNumericArgMultiNumericValueSeriesPointDataContainer(
            string stringArgument,
            double doubleArgument,
            double[] values)
            : base(stringArgument, doubleArgument)
        {
            this.values = values;
        }

        /// <summary>
        /// Copies the values into a new array, so the clone's values are independent of this
        /// point's.
        /// </summary>
        public override SeriesPointDataContainer Clone()
        {
            var values = this.Values;
            var newValues = new double[values.Length];
            values.CopyTo(newValues, 0);

            return new QualitativeNumericArgMultiNumericValueSeriesPointDataContainer(
                base.StringArgument,
                base.NumericalArgument, 
                newValues);
        }

        /// <summary>
        /// A one-element result becomes a new single form carrying the string, the base's
        /// NumericalArgument and that element; any other length replaces this point's array, and
        /// this point is returned.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            var values = UpdateDimension(this.values, dimension);

            if (values.Length == 1) {
                return new QualitativeNumericArgSingleNumericValueSeriesPointDataContainer(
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
