/*
 * Eighteen underline styles numbered implicitly from None at 0 to DashSmallGap at 17.
 */
namespace CYMENEX.IxriVik.Model {
	#region UnderlineType
	public enum UnderlineType {
		None,
		Single,
		Dotted,
		Dashed,
		DashDotted,
		DashDotDotted,
		Double,		
		/// <summary>
		/// The order is not grouped by weight: HeavyWave (7) comes before the Thick members (9 to
		/// 14).
		/// </summary>
		HeavyWave,
		LongDashed,
		ThickSingle,
		ThickDotted,
		ThickDashed,
		ThickDashDotted,
		ThickDashDotDotted,
		ThickLongDashed,
		DoubleWave,
		Wave,
		DashSmallGap
	}
	#endregion
}
