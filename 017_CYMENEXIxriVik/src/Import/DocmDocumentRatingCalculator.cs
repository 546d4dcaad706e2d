/*
 * Runs the shared OpenXml rating, matching on the macro-enabled document main content type.
 */
namespace CYMENEX.IxriVik.Import {
	using CYMENEX.Office.Internal;

	public class DocmDocumentRatingCalculator : OpenXmlDocumentRatingCalculator {
		protected override string ContentType {
			get { return "application/vnd.ms-word.document.macroEnabled.main+xml"; }
		}
	}
}
