using CYMENEX.Office;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Export.Xls {
	/// <summary>
	/// Empty class with no members.
	/// </summary>
	class XlsExportAdjustValuesConverter {
	}
}
