/*
 * String qualifiers: DoubleQuote 0, SingleQuote 1, then None2 and None3.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TextImportationStringQualifier
	public enum TextImportationStringQualifier {
		DoubleQuote,
		SingleQuote,
		None2,
		None3,
	}
	#endregion
}
