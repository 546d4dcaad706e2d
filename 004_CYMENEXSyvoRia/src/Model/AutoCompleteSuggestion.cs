/*
 * Builds autocomplete suggestions for a partly typed formula token, and writes a chosen suggestion
 * back into the formula text. GetSuggestedObjects collects matching functions from three
 * providers, visible defined names and table names into one collection. It sorts that collection
 * and then picks a best-match index. ApplySuggestedObject uses TypedObjectParsedData's position
 * and length to place the chosen name. A function also gets an opening parenthesis and keeps the
 * text after the caret. The properties must be set before these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region AutoCompleteSuggestion
	public class AutoCompleteSuggestion {
		public AutoCompleteSuggestion() {
			// -1 marks that no function argument is current.
			CurrentFunctionArgumentIndex = -1;
		}
		public string TypedObjectName { get; set; }
		public string TypedObjectWholeWordName { get; set; }
		public ItemParsedData TypedObjectParsedData { get; set; }
		public ISpreadsheetFunction CurrentFunction { get; set; }
		public int CurrentFunctionArgumentIndex { get; set; }
		public AutoCompleteSuggestedObjects GetSuggestedObjects(AutoCompleteSuggestionStyle style, WorkbookDataContext dataContext) {
			// A null or empty typed name gives null, not an empty collection.
			if(String.IsNullOrEmpty(TypedObjectName))
				return null;
			AutoCompleteSuggestedObjects result = new AutoCompleteSuggestedObjects();
			GatherFunctions(result, style, dataContext);
			GatherDefinedNames(result, style, dataContext.Workbook);
			GatherTableNames(result, style, dataContext.Workbook);
			// Sorting comes before LookupBestMatch, so the chosen index refers to the sorted
			// order.
			result.Sort();
			LookupBestMatch(result);
			return result;
		}
		private void GatherFunctions(AutoCompleteSuggestedObjects result, AutoCompleteSuggestionStyle style, WorkbookDataContext dataContext) {
			// Built-in, calculator-wide custom and workbook-specific custom functions are queried
			// in turn with both the typed fragment and the whole word; the providers decide what
			// matches.
			List<FunctionWithLocalizedName> functions = FormulaCalculator.FunctionProvider.GetFunctionsByIncompleteName(TypedObjectName, TypedObjectWholeWordName, style, dataContext);
			functions.ForEach(function => result.Add(new AutoCompleteSuggestedFunction(function.Name, function.Function)));
			functions = FormulaCalculator.CustomFunctionProvider.GetFunctionsByIncompleteName(TypedObjectName, TypedObjectWholeWordName, style, dataContext);
			functions.ForEach(function => result.Add(new AutoCompleteSuggestedFunction(function.Name, function.Function)));
			functions = dataContext.Workbook.CustomFunctionProvider.GetFunctionsByIncompleteName(TypedObjectName, TypedObjectWholeWordName, style, dataContext);
			functions.ForEach(function => result.Add(new AutoCompleteSuggestedFunction(function.Name, function.Function)));
		}
		private void GatherDefinedNames(AutoCompleteSuggestedObjects where, AutoCompleteSuggestionStyle style, DocumentModel documentModel) {
			foreach(DefinedName definedName in documentModel.DefinedNames)
				if(!definedName.IsHidden && CheckObjectName(definedName.Name, style))
					where.Add(new AutoCompleteSuggestedDefinedName(definedName.Name, definedName));
		}
		private void GatherTableNames(AutoCompleteSuggestedObjects where, AutoCompleteSuggestionStyle style, DocumentModel documentModel) {
			foreach(Worksheet sheet in documentModel.Sheets)
				foreach(Table table in sheet.Tables)
					if(CheckObjectName(table.Name, style))
						where.Add(new AutoCompleteSuggestedTable(table.Name, table));
		}
		/// <summary>
		/// Excel style is a case-insensitive prefix test on TypedObjectName. VS style is a
		/// String.Contains test on the whole word, which is ordinal and case-sensitive, so "sal"
		/// matches "Sales" in Excel style but not in VS style.
		/// </summary>
		bool CheckObjectName(string objectName, AutoCompleteSuggestionStyle style) {
			switch(style) {
				case AutoCompleteSuggestionStyle.Excel:
					return objectName.StartsWithInvariantCultureIgnoreCase(TypedObjectName);
				case AutoCompleteSuggestionStyle.VS:
					return objectName.Contains(TypedObjectWholeWordName);
				default:
					throw new ArgumentException("Unknown AutoCompleteSuggestionStyle: " + style.ToString());
			}
		}
		/// <summary>
		/// The index defaults to 0, or -1 when the collection is empty. The first entry whose name
		/// starts with the whole word, ignoring case, then replaces that default.
		/// </summary>
		void LookupBestMatch(AutoCompleteSuggestedObjects objects) {
			objects.BestMatchObjectIndex = (objects.Count > 0 ? 0 : -1);
			for(int i = 0; i < objects.Count; i++) {
				AutoCompleteSuggestedObject cmpObj = objects[i];
				if(cmpObj.Name.StartsWithInvariantCultureIgnoreCase(TypedObjectWholeWordName)) {
					objects.BestMatchObjectIndex = i;
					break;
				}
			}
		}
		public TypedFormula ApplySuggestedObject(TypedFormula typedFormula, AutoCompleteSuggestedObject autoCompleteSuggestedObject) {
			if(autoCompleteSuggestedObject.ObjectType == AutoCompleteSuggestedObjectType.Function)
				return ApplySuggestedFunction(typedFormula, autoCompleteSuggestedObject.Name);
			else
				return ApplySuggestedObject(typedFormula, autoCompleteSuggestedObject.Name);
		}
		/// <summary>
		/// Text from the token start up to the caret is replaced by the name plus "(", and
		/// everything after the caret is kept. Example: "=su(" with position 1 and caret 3 becomes
		/// "=SUM((", which is trimmed to "=SUM(". The caret goes to 1+3+1=5, just after the
		/// parenthesis.
		/// </summary>
		TypedFormula ApplySuggestedFunction(TypedFormula typedFormula, string functionName) {
			int position = TypedObjectParsedData.Position;
			string formulaRemainder = typedFormula.Formula.Substring(typedFormula.CaretPosition);
			string formulaNewPart = typedFormula.Formula.Remove(position);
			string str = functionName + "(" + formulaRemainder;
			formulaNewPart = formulaNewPart.Insert(position, str);
			if(formulaNewPart.EndsWith("((")) formulaNewPart = formulaNewPart.Remove(formulaNewPart.Length - 1);
			int caretPosition = position + functionName.Length + 1;
			return new TypedFormula(formulaNewPart, caretPosition);
		}
		/// <summary>
		/// Exactly Length characters at Position are replaced. Example: "=Tab1+1" with position 1
		/// and length 4, given "Table1", becomes "=Table1+1" with the caret at 1+6=7.
		/// </summary>
		TypedFormula ApplySuggestedObject(TypedFormula typedFormula, string newObjectName) {
			int formulaPartToBeRemovedLength = TypedObjectParsedData.Length;
			int position = TypedObjectParsedData.Position;
			string str = typedFormula.Formula.Remove(position, formulaPartToBeRemovedLength);
			str = str.Insert(position, newObjectName);
			int caretPos = position + newObjectName.Length;
			return new TypedFormula(str, caretPos);
		}
	}
	#endregion
}
