/*
 * Fixed indexes of the default styles. Paragraph is 0, and character, table and list are 10, 11
 * and 12; no constant here uses 1 through 9.
 */
namespace CYMENEX.IxriVik.Export.Doc {
	#region DocStyleIndexes
	public static class DocStyleIndexes {
		public const int DefaultParagraphStyleIndex = 0;
		public const int DefaultCharacterStyleIndex = 10;
		public const int DefaultTableStyleIndex = 11;
		public const int DefaultListStyleIndex = 12;
	}			
	#endregion
}
