/*
 * Declares the two orientations, vertical and horizontal, that a headers value can take.
 */
namespace CYMENEX.SyvoRia.Accessibility {
	#region HeadersType
	public enum HeadersType {
		Vertical,
		Horizontal
	}
	#endregion
}
