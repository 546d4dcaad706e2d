/*
 * Imports a phantom group: CreateMathObject supplies a PhantomFunction, \me goes to the base
 * element handler, and \mphantPr switches to PhantomPropertiesDestination. That properties reader
 * adds the common math parameter keywords. For show, transparency and zero ascent, descent and
 * width, it switches to a dedicated destination per keyword instead of reading a keyword
 * parameter.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region PhantomDestination
	internal class PhantomDestination : MathDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mphantPr", OnPhantomProperties);
			result.Add("me", OnBaseElement);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected internal override bool CanAppendText { get { return false; } }
		public PhantomDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new PhantomFunction(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new PhantomDestination(Importer);
		}
		static void OnPhantomProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			var destination = new PhantomPropertiesDestination(importer);
			importer.Destination = destination;
		}
	}
	#endregion
	#region PhantomPropertiesDestination
	/// <summary>
	/// The keyword table is static and shared, and every phantom-specific handler replaces the
	/// importer's destination rather than changing the phantom object directly.
	/// </summary>
	public class PhantomPropertiesDestination : MathPropertiesDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mshow", OnShow);
			result.Add("mtransp", OnTransparent);
			result.Add("mzeroAsc", OnZeroAsc);
			result.Add("mzeroDesc", OnZeroDesc);
			result.Add("mzeroWid", OnZeroWidth);
			CreateMathParamsKeywords(result);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new PhantomPropertiesDestination(Importer);
		}
		public PhantomPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Any numeric parameter on these keywords is ignored, so \mshow1 and \mshow behave alike
		/// here; each handler only opens its own destination.
		/// </summary>
		static void OnShow(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PhantomShowPropertyDestination(importer);
		}
		static void OnTransparent(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PhantomTrasparentPropertyDestination(importer);
		}
		static void OnZeroAsc(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PhantomZeroAscPropertyDestination(importer);
		}
		static void OnZeroDesc(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PhantomZeroDescPropertyDestination(importer);
		}
		static void OnZeroWidth(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PhantomZeroWidthPropertyDestination(importer);
		}
	}
    #endregion
}
