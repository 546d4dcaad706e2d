
/*
 * Lists chart kinds, with stacked variants as separate members and None as zero.
 */
namespace CYMENEX.SyvoRia.Commands.Internal {
	public enum ChartPresetCategory {
		None,
		Column,
		ColumnStacked,
		Bar,
		BarStacked,
		Line,
		LineStacked,
		Pie,
		Doughnut,
		Area,
		AreaStacked,
		Scatter,
		Bubble,
		Radar,
		Stock
	}
}
