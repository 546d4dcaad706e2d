/*
 * Shading patterns numbered implicitly from Clear at 0; the percent members are not in percent
 * order.
 */
namespace CYMENEX.IxriVik.Model {
	#region ShadingPattern
	public enum ShadingPattern {
		Clear = 0,
		DiagCross,
		DiagStripe,
		HorzCross,
		HorzStripe,
		Nil,
		Pct5,
		Pct10,
		Pct12,
		Pct15,
		Pct20,
		Pct25,
		Pct30,
		Pct35,
		Pct37,
		Pct40,
		Pct45,
		Pct50,
		Pct55,
		Pct60,
		Pct62,
		Pct65,
		Pct70,
		Pct75,
		Pct80,
		Pct85,
		Pct87,
		Pct90,
		Pct95,
		ReverseDiagStripe,
		Solid,
		ThinDiagCross,
		ThinDiagStripe,
		ThinHorzCross,
		ThinHorzStripe,
		ThinReverseDiagStripe,
		ThinVertStripe,
		VertStripe,
		/// <summary>
		/// Pct2 continues after VertStripe (37) at 38, so Pct2 is numerically above Pct95 (28).
		/// </summary>
		Pct2,
		Pct7,
		Pct17,
		Pct22,
		Pct27,
		Pct32,
		Pct42,
		Pct47,
		Pct52,
		Pct57,
		Pct67,
		Pct72,
		Pct77,
		Pct82,
		Pct92,
		Pct97,
	}
	#endregion
}
