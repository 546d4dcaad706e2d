/*
 * Runs the shared OpenXml rating, matching on the macro-enabled template main content type.
 */
using CYMENEX.Office.Internal;

namespace CYMENEX.IxriVik.Import {
	public class DotmDocumentRatingCalculator : OpenXmlDocumentRatingCalculator {
		protected override string ContentType {
			get { return "application/vnd.ms-word.template.macroEnabledTemplate.main+xml"; }
		}
	}
}
