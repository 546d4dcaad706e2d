/*
 * Character sets for text import: Macintosh, Windows and DOS.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TextImportationCharacterSet
	public enum TextImportationCharacterSet {
		Macintosh,
		Windows,
		DOS
	}
	#endregion
}
