/*
 * Carries a chart, a target sheet name and a placement kind for a move request. All three are set
 * by the constructor and can be changed afterwards.
 */
namespace CYMENEX.SyvoRia.Model {
	#region MoveChartInfo
	public class MoveChartInfo : IMoveChartInfo {
		public MoveChartInfo(IChartBase chart, string sheetName, ChartPlaceType place) {
			Chart = chart;
			SheetName = sheetName;
			Place = place;
		}
		public ChartPlaceType Place { get; set; }
		public IChartBase Chart { get; set; }
		public string SheetName { get; set; }
	}
	#endregion
}
