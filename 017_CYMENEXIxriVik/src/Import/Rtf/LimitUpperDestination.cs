/*
 * Reads an upper-limit structure the same way as the lower-limit reader. Opening it creates an
 * UpperLimit object. Its groups lead to a properties destination, a Limit destination and a base
 * element destination. Its properties class recognizes only the control properties keyword.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	class LimitUpperDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			// The handler registered here is the one declared in this class, which opens
			// LimitUpperPropertiesDestination.
			result.Add("mlimUppPr", OnLimitLowProperties);
			result.Add("mlim", OnLimit);
			result.Add("me", OnBaseElement);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Text placed directly in this group is not appended.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public LimitUpperDestination(RtfImporter importer) : base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new UpperLimit(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new LimitUpperDestination(Importer);
		}
		
		/// <summary>
		/// Changes only the destination; no run is inserted and no tag pushed, so the UpperLimit
		/// tag stays on top for the property handlers.
		/// </summary>
		static void OnLimitLowProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new LimitUpperPropertiesDestination(importer);
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}

	public class LimitUpperPropertiesDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			CreateMathParamsKeywords(result);
			return result;
		}
		public LimitUpperPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new LimitUpperPropertiesDestination(Importer);
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}
}
