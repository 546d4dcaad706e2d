/*
 * Runs the flat OPC rating, looking for a part with the wordprocessing template main content type.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import {
	public class FlatOpcTemplateDocumentRatingCalculator : FlatOpcDocumentRatingCalculator {
		protected override string ContentType {
			get { return "application/vnd.openxmlformats-officedocument.wordprocessingml.template.main+xml"; }
		}
	}
}
