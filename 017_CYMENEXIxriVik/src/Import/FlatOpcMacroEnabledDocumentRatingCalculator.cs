/*
 * Runs the flat OPC rating, looking for a part with the macro-enabled document main content type.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import {
	public class FlatOpcMacroEnabledDocumentRatingCalculator : FlatOpcDocumentRatingCalculator {
		protected override string ContentType {
			get { return "application/vnd.ms-word.document.macroEnabled.main+xml"; }
		}
	}
}
