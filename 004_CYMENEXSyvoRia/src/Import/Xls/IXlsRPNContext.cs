/*
 * Formula context for binary RPN formulas that extends IRPNContext with lookups in both directions
 * between indexes and sheet definitions, external sheets and defined names, plus the current
 * subject and a flag to skip formula length checks.
 */
using CYMENEX.Office;
using CYMENEX.Office.Formulas;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public interface IXlsRPNContext : IRPNContext {
		string CurrentSubject { get; }
		bool SuppressFormulaLengthCheck { get; }
		SheetDefinition GetSheetDefinitionNameX(int index, int nameIndex);
		SheetDefinition GetSheetDefinition(int firstSheetIndex, int lastSheetIndex);
		int IndexOfExternalSheets(SheetDefinition sheetDefinition);
		int IndexOfExternalSheetsNameX(SheetDefinition sheetDefinition, string definedName);
		SheetScope GetSheetScope(SheetDefinition sheetDefinition);
		string GetDefinedName(int index);
		/// <summary>
		/// The overload with nameIndex pairs an index with a name index, like
		/// GetSheetDefinitionNameX.
		/// </summary>
		string GetDefinedName(int index, int nameIndex);
		int IndexOfDefinedName(string name);
		/// <summary>
		/// Sheet-scoped form of IndexOfDefinedName, taking a SheetDefinition along with the name.
		/// </summary>
		int IndexOfDefinedName(string name, SheetDefinition sheetDefinition);
		int GetSheetDefinitionIndex(int externalSheetIndex);
	}
}
