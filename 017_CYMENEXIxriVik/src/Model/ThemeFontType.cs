/*
 * Theme font slots, major and minor for each script range; None is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region ThemeFontType
	public enum ThemeFontType {
		None,
		MajorEastAsia,
		MajorBidi,
		MajorAscii,
		MajorHAnsi,
		MinorEastAsia,
		MinorBidi,
		MinorAscii,
		MinorHAnsi
	}
	#endregion
}
