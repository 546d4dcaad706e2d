/*
 * Parses an RTF group-character group. CreateMathObject yields a GroupCharacter on the current
 * piece table, mgroupChrPr switches to GroupCharacterPropertiesDestination, me goes to the shared
 * base-element handler, and CreateInstance returns a fresh copy.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region GroupCharacterDestination
	class GroupCharacterDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mgroupChrPr", OnGroupCharacterProperties);
			table.Add("me", OnBaseElement);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, so this destination reports that it cannot take text itself.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public GroupCharacterDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new GroupCharacter(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new GroupCharacterDestination(Importer);
		}
		/// <summary>
		/// The keyword's parameter is ignored.
		/// </summary>
		static void OnGroupCharacterProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new GroupCharacterPropertiesDestination(importer);
		}
	}
	#endregion
}
