/*
 * Keep external references, the default at 0, or keep only formula values.
 */
namespace CYMENEX.Spreadsheet {
	public enum FormulaReplacementMode {
		UseExternalReferences = 0,
		KeepFormulaValuesOnly = 1
	}
}
