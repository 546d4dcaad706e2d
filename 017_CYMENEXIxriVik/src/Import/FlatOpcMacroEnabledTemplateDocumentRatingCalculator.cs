/*
 * Runs the flat OPC rating, looking for a part with the macro-enabled template main content type.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import {
	public class FlatOpcMacroEnabledTemplateDocumentRatingCalculator : FlatOpcDocumentRatingCalculator {
		protected override string ContentType {
			get { return "application/vnd.ms-word.template.macroEnabledTemplate.main+xml"; }
		}
	}
}
