/*
 * Declares an internal converter class with no members in the import namespace.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	internal class XlsImportAdjustValuesConverter {
	}
}
