/*
 * Reads the RTF math accent group. AccentDestination creates an Accent model object, hands the
 * properties keyword to an AccentPropertiesDestination and hands the base-element keyword to the
 * shared handler. Inside the properties group, the character keyword sets a flag, and characters
 * that follow are written to the current Accent.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region AccentDestination
	internal class AccentDestination : MathDestinationBase {
		/// <summary>
		/// Built once per type and shared by every instance; the handlers are static and reach the
		/// current destination through the importer.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("maccPr", new TranslateKeywordHandler(OnAccountProperties));
			table.Add("me", new TranslateKeywordHandler(MathDestinationBase.OnBaseElement));
			return table;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected internal override bool CanAppendText { get { return false; } }
		public AccentDestination(RtfImporter importer) : base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Accent(base.PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new AccentDestination(this.Importer);
		}
		static void OnAccountProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			AccentPropertiesDestination destination = new AccentPropertiesDestination(importer);
			// After this, keywords are looked up in the properties table rather than this one.
			importer.Destination = destination;
		}
	}
	#endregion
	#region AccentPropertiesDestination
	public class AccentPropertiesDestination : MathPropertiesDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mchr", new TranslateKeywordHandler(OnCharacter));
			table.Add("u", new TranslateKeywordHandler(DestinationBase.OnUnicodeKeyword));
			CreateMathParamsKeywords(table);
			return table;
		}
		internal bool CanProcessChar { get; set; }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			// The flag is copied so that a clone keeps accepting the accent character.
			return new AccentPropertiesDestination(this.Importer) { CanProcessChar = this.CanProcessChar };
		}
		public AccentPropertiesDestination(RtfImporter importer) : base(importer) {
		}
		static void OnCharacter(RtfImporter importer, int parameterValue, bool hasParameter) {
			// If the current destination is of another type, the keyword has no effect.
			AccentPropertiesDestination destination = importer.Destination as AccentPropertiesDestination;
			if (destination != null) 
				destination.CanProcessChar = true;
		}
		protected override void ProcessCharCore(char ch){
			Accent accent = GetMathObject(Importer) as Accent;
			// Each character after the flag is set overwrites the one before it: for x then y,
			// Character ends as y. Characters are dropped when the current math object is not an
			// Accent.
			if (CanProcessChar && accent != null) 
				accent.Character = ch;
		}
	}
	#endregion
}
