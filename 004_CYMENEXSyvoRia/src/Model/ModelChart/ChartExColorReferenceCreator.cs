/*
 * Wraps a series' data points as a color reference, or returns null when there are none.
 */
namespace CYMENEX.SyvoRia.Model.ModelChart {
	public static class ChartExColorReferenceCreator {
		public static IDataReference GetColorReference(SeriesEx series) {
			if (series.DataPoints.Count == 0)
				return null;
			return new ColorExDataReference(series.DataPoints);
		}
	}
}
