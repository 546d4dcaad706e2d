/*
 * Serves a single BoxMeasurer, fixed at construction, through the IBoxMeasurerProvider interface.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout.Engine;

namespace CYMENEX.IxriVik.Internal {
	public class ExplicitBoxMeasurerProvider : IBoxMeasurerProvider {
		private readonly BoxMeasurer measurer;
		public ExplicitBoxMeasurerProvider(BoxMeasurer measurer) {
			Guard.ArgumentNotNull(measurer, "measurer");
			this.measurer = measurer;
		}
		/// <summary>
		/// Returns the same instance on every call.
		/// </summary>
		public BoxMeasurer Measurer { get { return measurer; } }
	}
}
