/*
 * Supplies two fixed-behaviour point data containers. One stands for an empty point: it reports
 * numerical values, an automatic argument scale and an invalid argument, and it remembers only a
 * dimension. The other snapshots another container's qualitative argument and a single value
 * array, chosen by that container's value scale type, with a dimension fixed at 1. Neither builds
 * containers from data members; `Create` returns null in both.
 */
using System;
using CYMENEX.Data;
namespace CYMENEX.Charts.Native
{

	/// <summary>
	/// Placeholder for a point without data, where `IsEmpty` is always true and `IsValidArgument`
	/// always false.
	/// </summary>
	public class EmptySeriesPointDataContainer : SeriesPointDataContainer
    {
        private int dimension;

        public override Scale ArgumentScaleType { get { return Scale.Auto; } }

        public override Scale ValueScaleType { get { return Scale.Numerical; } }

        public override int Dimension { get { return dimension; } }

        public override bool IsEmpty { get { return true; } }

        public override bool IsValidArgument { get { return false; } }

        /// <summary>
        /// Default dimension is 1.
        /// </summary>
        public EmptySeriesPointDataContainer() : this(1) { }

        public EmptySeriesPointDataContainer(int dimension)
        {
            this.dimension = dimension;
        }

        /// <summary>
        /// Changes this instance in place and returns it, unlike `Clone`, which returns a new
        /// object.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
	        this.dimension = dimension;
	        return this;
        }

        public override SeriesPointDataContainer Clone()
        {
            return new EmptySeriesPointDataContainer(dimension);
        }

        public override SeriesPointDataContainer Create(System.Collections.Generic.List<IDataMemberContainer> containers, bool isEmpty)
        {
            return null;
        }
    }

	/// <summary>
	/// Reports empty only when all three value arrays are null.
	/// </summary>
	public class SerializableSeriesPointDataContainer : SeriesPointDataContainer
    {
        public override bool IsEmpty { get { return Values == null && DateTimeValues == null && TimeSpanValues == null; } }
        public override bool IsValidArgument { get { return true; } }
        public override int Dimension { get { return 1; } }

        public override string QualitativeArgument { get; set; }

        public override double[] Values { get; set; }

        public override DateTime[] DateTimeValues { get; set; }

        public override TimeSpan[] TimeSpanValues { get; set; }

        /// <summary>
        /// A null source leaves every property unset, so the result reports empty. At most one
        /// array is taken, picked by the source's `ValueScaleType`; any other scale type leaves all
        /// three null. The argument is copied only when the source calls it valid.
        /// </summary>
        public SerializableSeriesPointDataContainer(SeriesPointDataContainer dataContainer)
        {
            if (dataContainer != null)
            {
                if (dataContainer.IsValidArgument) QualitativeArgument = dataContainer.QualitativeArgument;
                if (!dataContainer.IsEmpty)
                {
                    if (dataContainer.ValueScaleType == Scale.Numerical) Values = dataContainer.Values;
                    else if (dataContainer.ValueScaleType == Scale.DateTime) DateTimeValues = dataContainer.DateTimeValues;
                    else if (dataContainer.ValueScaleType == Scale.TimeSpan) TimeSpanValues = dataContainer.TimeSpanValues;
                }
            }
        }

        /// <summary>
        /// Dimension is fixed at 1, so the requested value is ignored and the same instance comes
        /// back.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            return this;
        }

        public override SeriesPointDataContainer Clone()
        {
            // Goes through the copying constructor, so the clone gets only what that constructor
            // selects.
            return new SerializableSeriesPointDataContainer(this);
        }

        public override SeriesPointDataContainer Create(System.Collections.Generic.List<IDataMemberContainer> containers, bool isEmpty)
        {
            return null;
        }
    }
}
