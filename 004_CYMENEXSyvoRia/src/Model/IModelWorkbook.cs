/*
 * Workbook contract that hands out sheet ids, tracks a short content version, and exposes the
 * shared stores: data context, culture, calculation chain, shared strings, style sheet, defined
 * names and sheet definitions. Sheets are looked up by name, id, index or a start-to-end name
 * span, or all at once. External workbooks are found by index or name, and tables by name or id.
 * CheckDefinedName takes a name, a scoping sheet id and a refers-to string.
 */
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.SyvoRia.Compatibility.Export.Xlsb;
using CYMENEX.SyvoRia.Model.External;
namespace CYMENEX.SyvoRia.Model {
	public interface IModelWorkbook {
		int CreateNextSheetId();
		void SetupNextSheetId(int sheetId);
		int SheetCount { get; }
		short ContentVersion { get; }
		WorkbookDataContext DataContext { get; }
		CultureInfo Culture { get; set; }
		CalculationChain CalculationChain { get; }
		SharedStringTable SharedStringTable { get; }
		StyleSheet StyleSheet { get;}
		IDefinedNameCollection DefinedNames { get;}
		SheetDefinitionCollection SheetDefinitions { get;}
		int IncrementContentVersion();
		IWorksheet GetSheetByName(string name);
		IWorksheet GetSheetById(int sheetId);
		IWorksheet GetSheetByIndex(int index);
		List<IWorksheet> GetSheets(string startSheetName, string endSheetName);
		ExternalWorkbook GetExternalWorkbookByIndex(int index);
		ExternalWorkbook GetExternalWorkbookByName(string name);
		List<IWorksheet> GetSheets();
		Table GetTableByName(string name);
		Table GetTableById(int tableId);
		void CheckDefinedName(string name, int scopedSheetId, string refersTo);
	}
}
