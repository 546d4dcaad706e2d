/*
 * Weight and slant combinations for a run; Italic, not Plain, is 0 and the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region RunStyleType
	public enum RunStyleType {
		Italic,
		Bold,
		BoldItalic,
		Plain
	}
	#endregion
}
