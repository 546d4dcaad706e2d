/*
 * Runs the shared OpenXml rating, matching on the wordprocessing template main content type.
 */
using CYMENEX.Office.Internal;

namespace CYMENEX.IxriVik.Import {
	public class DotxDocumentRatingCalculator : OpenXmlDocumentRatingCalculator {
		protected override string ContentType {
			get { return "application/vnd.openxmlformats-officedocument.wordprocessingml.template.main+xml"; }
		}
	}
}
