/*
 * Column types for text import: General, Text, six date orders, Skip and EMD.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TextImportationFieldType
	public enum TextImportationFieldType {
		General,
		Text,
		MDY,
		DMY,
		YMD,
		MYD,
		DYM,
		YDM,
		Skip,
		EMD
	}
	#endregion
}
