/*
 * Declares an internal registry of custom spreadsheet functions, copyable through
 * ISupportsCopyFrom. Lookups by name take a WorkbookDataContext, but lookup by invariant name does
 * not. Registration takes a culture, and both registering and unregistering return a bool.
 * GetFunctionsByIncompleteName takes the partial and whole names plus a suggestion style.
 */
namespace CYMENEX.SyvoRia.Model {
	using System.Collections.Generic;
	using System.Globalization;
	using CYMENEX.Office;
	using CYMENEX.Office.Internal.Formulas;
	using CYMENEX.SyvoRia.Model.InternalUtils;
	using DefinedNames;
	using Internal;
	internal interface ICustomFunctionProvider : ISupportsCopyFrom<ICustomFunctionProvider> {
		ISpreadsheetFunction GetFunctionByName(string name, WorkbookDataContext context);
		string GetFunctionName(string invariantName, WorkbookDataContext context);
		string GetLocalizedFunctionName(string invariantName, WorkbookDataContext context);
		ISpreadsheetFunction GetFunctionByInvariantName(string name);
		List<FunctionWithLocalizedName> GetFunctionsByIncompleteName(string name, string wholeName, AutoCompleteSuggestionStyle style, WorkbookDataContext context);
		bool RegisterFunction(string name, CustomFunction function, CultureInfo culture);
		bool UnregisterFunction(string name);
		bool IsFunctionRegistered(string name);
		Dictionary<string, ISpreadsheetFunction> FunctionsByInvariantName { get; }
		void ClearFunctions();
	}
}
