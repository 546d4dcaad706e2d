/*
 * Parses an RTF fraction group. CreateMathObject yields a Fraction on the current piece table, and
 * mfPr switches to FractionPropertiesTypeDestination. The mnum and mden keywords open numerator
 * and denominator destinations through CreateDestination, and me goes to the shared base-element
 * handler.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region FractionDestination
	class FractionDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mfPr", OnFractionProperties);
			table.Add("me", OnBaseElement);
			table.Add("mnum", OnNumenator);
			table.Add("mden", OnDenominator);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, so this destination reports that it cannot take text itself.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public FractionDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Fraction(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new FractionDestination(Importer);
		}
		static void OnFractionProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new FractionPropertiesTypeDestination(importer);
		}
		/// <summary>
		/// Numerator and denominator go through CreateDestination with a new instance, whereas the
		/// properties keyword only replaces importer.Destination.
		/// </summary>
		static void OnNumenator(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new NumenatorDestination(importer));
		}
		static void OnDenominator(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new DenominatorDestination(importer));
		}
	}
	#endregion
}
