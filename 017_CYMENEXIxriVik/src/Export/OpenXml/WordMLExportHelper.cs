/*
 * Passes the shading repository and unit converter to the base WordprocessingML export helper and
 * adds no behavior of its own.
 */
using CYMENEX.Office;
using CYMENEX.Office.NumberConverters;
using CYMENEX.RichEdit.Export;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region WordMLExportHelper
	internal class WordMLExportHelper : WordProcessingMLBaseExportHelper {
		#region Constructors

		public WordMLExportHelper(IShadingRepository shadingRepository, DocumentModelUnitConverter unitConverter)
			: base(shadingRepository, unitConverter) {
		}

		#endregion
	}
	#endregion

}
