/*
 * Represents a point with a TimeSpan argument and a dimension but no values, reported as empty.
 * The typed TimeSpan containers fall back to it when their input is marked empty or too short. Its
 * dimension is kept so that the point can later be rebuilt with the same value count.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public class TimeSpanSeriesPointDataContainer : SeriesPointDataContainer
    {
        private TimeSpan argument;
        private int dimension;
        /// <summary>
        /// Element 0 must be an ArgumentTimeSpanDataMemberContainer; any other type makes the cast
        /// throw. The values are ignored.
        /// </summary>
        public static SeriesPointDataContainer Create(List<IDataMemberContainer> containers, int dimension)
        {
            TimeSpan argument = ((ArgumentTimeSpanDataMemberContainer)containers[0]).Value;
            return new TimeSpanSeriesPointDataContainer(argument, dimension);

        }
        public override Scale ArgumentScaleType => Scale.TimeSpan;
        public override TimeSpan TimeSpanArgument { get => argument; set => argument = value; }
        public override string QualitativeArgument => argument.ToString();
        public override int Dimension => dimension;
        /// <summary>
        /// Always empty, which marks the point as having no values.
        /// </summary>
        public override bool IsEmpty => true;
        public override bool IsValidArgument => true;
        public TimeSpanSeriesPointDataContainer(TimeSpan argument, int dimension)
        {
            this.argument = argument;
            this.dimension = dimension;
        }
        /// <summary>
        /// Changes the dimension in place and returns this object, unlike the typed containers,
        /// which can swap forms.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension)
        {
            this.dimension = dimension;
            return this;
        }
        public override SeriesPointDataContainer Clone()
        {
            return new TimeSpanSeriesPointDataContainer(argument, dimension);
        }
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
        {
            // Reads only the argument from element 0 and keeps this object's dimension, whatever
            // isEmpty says.
            TimeSpan argument = ((IDataMemberContainer<TimeSpan>)containers[0]).Value;
            return new TimeSpanSeriesPointDataContainer(argument, dimension);
        }
    }
}
