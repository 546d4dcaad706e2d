/*
 * Sheet kinds with explicit values 0, 1, 2, 6 and 7; 3 to 5 have no name.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SheetType
	public enum SheetType {
		RegularWorksheet = 0,
		MacroSheet = 1,
		ChartSheet = 2,
		VBAModule = 6,
		External = 7
	}
	#endregion
}
