/*
 * Carries a series index and a series-per-view count as settable integers.
 */
namespace CYMENEX.SyvoRia.Commands {
	public class ChartModifyContext {
		public int SeriesIndex { get; set; }
		public int NumberOfSeriesPerView { get; set; }
	}
}
