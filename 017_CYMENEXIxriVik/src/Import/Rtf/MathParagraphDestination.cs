/*
 * Reads a math paragraph. Opening it creates an OMathPara object, its properties group goes to
 * MathParagraphPropertiesDestination, and the shared math keywords let it contain nested
 * structures. The properties class handles only justification, writing it onto the paragraph taken
 * from the current tag.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	class MathParagraphDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("moMathParaPr", OnMathParagraphProperties);
			CreateMathKeywords(result);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		
		public MathParagraphDestination(RtfImporter importer) : base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new OMathPara(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new MathParagraphDestination(Importer);
		}
		
		/// <summary>
		/// No tag is pushed for the properties group, so the paragraph's tag is still current when
		/// mjc is read.
		/// </summary>
		static void OnMathParagraphProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			MathParagraphPropertiesDestination destination = new MathParagraphPropertiesDestination(importer);
			importer.Destination = destination;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}
	public class MathParagraphPropertiesDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mjc", OnMathParagraphJustification);
			return result;
		}
		public MathParagraphPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new MathParagraphPropertiesDestination(Importer);
		}
		/// <summary>
		/// Ignored unless the current object is an OMathPara. Example: mjc without a parameter, or
		/// with 0 or a negative value, leaves CenterGroup, while mjc2 casts 2 directly to
		/// MathParagraphJustification.
		/// </summary>
		static void OnMathParagraphJustification(RtfImporter importer, int parameterValue, bool hasParameter) {
			OMathPara mathParagraph = importer.CurrentMathTag?.MathObject as OMathPara;
			if (mathParagraph == null)
				return;
			MathParagraphJustification justification = MathParagraphJustification.CenterGroup;
			if (hasParameter && parameterValue > 0)
				justification = (MathParagraphJustification)parameterValue;
			mathParagraph.Justification = justification;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}
}
