/*
 * Represents a chart point that has a numeric argument but no values. IsEmpty is always true, and
 * only the argument and a dimension count are stored. The typed numeric-argument containers return
 * this type when their value data is missing or too short.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class NumericSeriesPointDataContainer : SeriesPointDataContainer {
        double argument;
        int dimension;
        /// <summary>
        /// Static factory used by those fallbacks; slot 0 must be an
        /// ArgumentNumericDataMemberContainer, otherwise the cast throws InvalidCastException.
        /// </summary>
        public static SeriesPointDataContainer Create(List<IDataMemberContainer> containers, int dimension) {
            double argument = ((ArgumentNumericDataMemberContainer)containers[0]).Value;
            return new NumericSeriesPointDataContainer(argument, dimension);
        }
        public override Scale ArgumentScaleType { get { return Scale.Numerical; } }
        public override double NumericalArgument { get { return argument; } set { argument = value; } }
        public override string QualitativeArgument { get { return argument.ToString(); } }
        public override int Dimension { get { return dimension; } }
        public override bool IsEmpty { get { return true; } }
        public override bool IsValidArgument { get { return true; } }
        public NumericSeriesPointDataContainer(double argument, int dimension) {
            this.argument = argument;
            this.dimension = dimension;
        }
        /// <summary>
        /// Unlike the typed containers, resizing only changes the stored count and always returns
        /// this same instance.
        /// </summary>
        public override SeriesPointDataContainer SetDimension(int dimension) {
            this.dimension = dimension;
            return this;
        }
        public override SeriesPointDataContainer Clone() {
            return new NumericSeriesPointDataContainer(argument, dimension);
        }
        /// <summary>
        /// Reads only slot 0 as a double argument and reuses this point's dimension; isEmpty and
        /// any further containers are ignored.
        /// </summary>
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) {
            double argument = ((IDataMemberContainer<double>)containers[0]).Value;
            return new NumericSeriesPointDataContainer(argument, dimension);
        }
    }
}
