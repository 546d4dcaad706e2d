/*
 * Applies the doc rating with IsTemplate true, so in-range files without the template flag score
 * -16384.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import {
	public class DotDocumentRatingCalculator : DocDocumentRatingCalculator {
		protected override bool IsTemplate { get { return true; } }
	}
}
