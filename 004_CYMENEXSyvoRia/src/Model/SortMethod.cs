/*
 * Sort methods numbered 0 to 2: None, Stroke, PinYin.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SortMethod
	public enum SortMethod {
		None,
		Stroke,
		PinYin
	}
	#endregion
}
