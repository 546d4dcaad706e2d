/*
 * Declares an empty converter class with no members.
 */
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Export.Xls {
	class XlsExportAdjustValuesConverter {
	}
}
