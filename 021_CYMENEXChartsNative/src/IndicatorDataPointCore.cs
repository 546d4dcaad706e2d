namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Represents a simple object that is used to calculate the trading indicator. 
    /// </summary>
    public class IndicatorDataPointCore : IIndicatorDataPoint {
        readonly double[] values;
        /// <summary>
        /// Gets the point values.
        /// </summary>
        public double[] Values { get { return values; } }

        /// <summary>
        /// Initializes a new instance of the IndicatorDataPointCore class with the specified values.
        /// </summary>
        /// <param name="values">An array of double values.</param>
        public IndicatorDataPointCore(double[] values) {
            // Keeps the caller's array itself, and Values returns that same array, so later
            // changes to it show through.
            this.values = values;
        }
    }
}
