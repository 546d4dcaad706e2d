/*
 * Width unit kinds with explicit values; Nil is 0 and ModelUnits is 3.
 */
namespace CYMENEX.IxriVik.Model {
	#region WidthUnitType
	public enum WidthUnitType {
		Nil = 0,
		Auto = 1,
		FiftiethsOfPercent = 2,
		ModelUnits = 3
	}
	#endregion
}
