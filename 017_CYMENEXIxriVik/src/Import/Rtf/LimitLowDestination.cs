/*
 * Reads a lower-limit structure. Opening it creates a LowerLimit object. Its groups lead to a
 * properties destination, a Limit destination for the limit expression and a base element
 * destination. The properties class below recognizes only the control properties keyword.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	class LimitLowDestination : MathDestinationBase {
		/// <summary>
		/// Only three keywords are registered; unlike LimitDestination, this table does not include
		/// the shared math keywords.
		/// </summary>
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mlimLowPr", OnLimitLowProperties);
			result.Add("mlim", OnLimit);
			result.Add("me", OnBaseElement);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Reports that text cannot be appended while this destination is current.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public LimitLowDestination(RtfImporter importer) : base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new LowerLimit(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new LimitLowDestination(Importer);
		}
		/// <summary>
		/// Changes only the destination; no run is inserted and no tag pushed, so the LowerLimit
		/// tag stays current for the property handlers.
		/// </summary>
		static void OnLimitLowProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new LimitLowPropertiesDestination(importer);
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}

	public class LimitLowPropertiesDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			CreateMathParamsKeywords(result);
			return result;
		}
		public LimitLowPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new LimitLowPropertiesDestination(Importer);
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}
}
