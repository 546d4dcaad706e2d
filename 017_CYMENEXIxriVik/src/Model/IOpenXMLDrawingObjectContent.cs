/*
 * Declares read-only OfficeImage access for OpenXML drawing content.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model {
	public interface IOpenXMLDrawingObjectContent {
		OfficeImage Image { get; }
	}
}
