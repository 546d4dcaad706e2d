/*
 * Reads an RTF math argument, the element that the accent, bar and border box destinations send
 * their base-element keyword to. It creates a BaseArgumentObject and accepts the general math
 * keywords, so other math structures can nest inside an argument. It also maps the argument
 * properties keyword. ArgumentPropertiesDestination is a plain destination that recognizes the
 * argument size keyword.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region BaseElementDestination
	internal class BaseElementDestination : MathDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("margPr", new TranslateKeywordHandler(OnArgumentProperty));
			// The general math keywords go into the same table as the argument properties entry.
			CreateMathKeywords(table);
			return table;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected internal override bool CanAppendText { get { return false; } }
		public BaseElementDestination(RtfImporter importer) : base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new BaseArgumentObject(base.PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new BaseElementDestination(Importer);
		}
	}
	#endregion
	#region MathArgumentProperties
	internal class ArgumentPropertiesDestination : DestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("margSz", new TranslateKeywordHandler(OnArgumentSize));
			return table;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// There is no control-character table, so this destination maps no control characters.
		/// </summary>
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		public ArgumentPropertiesDestination(RtfImporter importer) : base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new ArgumentPropertiesDestination(Importer);
		}
		static void OnArgumentSize(RtfImporter importer, int parameterValue, bool hasParameter) {
			;
		}
	}
	#endregion
}
