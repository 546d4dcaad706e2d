/*
 * Totals row functions numbered from None 0 to Custom 9.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TotalsRowFunctionType
	public enum TotalsRowFunctionType {
		None,
		Sum,
		Min,
		Max,
		Average,
		Count,
		CountNums,
		StdDev,
		Var,
		Custom
	}
	#endregion
}
