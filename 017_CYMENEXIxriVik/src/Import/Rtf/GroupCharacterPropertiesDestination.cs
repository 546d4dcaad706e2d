/*
 * Reads the properties group of a group character. Characters are written to the GroupCharacter
 * only after the mchr keyword has set CanProcessChar on this destination. The mvertJc keyword
 * hands the object to a vertical-justification destination. The u and mpos keywords and the
 * CreateMathParamsKeywords entries share the table.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	public class GroupCharacterPropertiesDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mchr", OnCharacter);
			table.Add("u", OnUnicodeKeyword);
			table.Add("mpos", OnPos);
			table.Add("mvertJc", OnVertJc);
			CreateMathParamsKeywords(table);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		public GroupCharacterPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Starts false, is set only by OnCharacter, and is copied by CreateClone so that a clone
		/// keeps accepting characters.
		/// </summary>
		bool CanProcessChar { get; set; }
		protected override DestinationBase CreateClone() {
			return new GroupCharacterPropertiesDestination(Importer) { CanProcessChar = this.CanProcessChar };
		}
		static void OnCharacter(RtfImporter importer, int parameterValue, bool hasParameter) {
			GroupCharacterPropertiesDestination destination = importer.Destination as GroupCharacterPropertiesDestination;
			if (destination != null)
				destination.CanProcessChar = true;
		}
		/// <summary>
		/// Each character overwrites the last, so after the characters a then b, Character is b.
		/// Nothing is stored before mchr is seen or when the math object is not a GroupCharacter.
		/// </summary>
		protected override void ProcessCharCore(char ch) {
			GroupCharacter character = GetMathObject(Importer) as GroupCharacter;
			if (CanProcessChar && character != null)
				character.Character = ch;
		}
		static void OnVertJc(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new VerticalJustificationPrDestination(importer, GetMathObject(importer) as IVerticalJustificationPr);
		}
	}
}
