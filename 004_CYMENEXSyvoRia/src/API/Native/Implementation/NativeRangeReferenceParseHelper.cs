/*
 * Turns a textual reference into a public CellRange on the right native worksheet. The text is
 * parsed with invariant culture and the chosen A1 or R1C1 style. The parse must contain only
 * reference-like tokens. It is then evaluated, and the resulting model range is checked and
 * wrapped. Static helpers also build unions of public ranges and exclude one range from another,
 * and each requires all inputs to share one worksheet.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	using CYMENEX.Utils;
	using CellRange = CYMENEX.Spreadsheet.CellRange;

	internal class NativeRangeReferenceParseHelper {
		/// <summary>
		/// Tokens whose exact runtime type is in this set are accepted. Member and attribute tokens
		/// are accepted separately through their base types in ValidateExpressionType.
		/// </summary>
		static readonly HashSet<Type> allowedExpressionTypeTable = CreateAllowedExpressionTypeTable();
		#region Init
		static HashSet<Type> CreateAllowedExpressionTypeTable() {
			HashSet<Type> result = new HashSet<Type>();
			result.Add(typeof(ParsedThingRef));
			result.Add(typeof(ParsedThingRef3d));
			result.Add(typeof(ParsedThingArea));
			result.Add(typeof(ParsedThingArea3d));
			result.Add(typeof(ParsedThingName));
			result.Add(typeof(ParsedThingNameX));
			result.Add(typeof(ParsedThingRange));
			result.Add(typeof(ParsedThingUnion));
			result.Add(typeof(ParsedThingIntersect));
			result.Add(typeof(ParsedThingAttrSpace));
			result.Add(typeof(ParsedThingAttrSpaceSemi));
			result.Add(typeof(ParsedThingTable));
			result.Add(typeof(ParsedThingTableExt));
			return result;
		}
		#endregion
		ParsedExpression ParseReference(WorkbookDataContext dataContext, string reference, ReferenceStyle style) {
			ParsedExpression expression = null;
			bool useR1C1 = false;
			// UseDocumentSettings takes the workbook's current setting, R1C1 forces R1C1, and any
			// other style value means A1.
			if (style == ReferenceStyle.UseDocumentSettings) useR1C1 = dataContext.UseR1C1ReferenceStyle;
			else useR1C1 = style == ReferenceStyle.R1C1;
			// The culture and style are pushed onto the data context only for the duration of this
			// parse. The finally block pops them in reverse order, so the context is restored even
			// if parsing throws.
			dataContext.PushCulture(CultureInfo.InvariantCulture);
			dataContext.PushUseR1C1(useR1C1);
			try {
				expression = dataContext.ParseExpression(reference, OperandDataType.None, false);
				return expression;
			}
			finally {
				dataContext.PopUseR1C1();
				dataContext.PopCulture();
			}
		}
		/// <summary>
		/// Parses, validates and then evaluates, in that order. Validation rejects a null parse
		/// before Evaluate or the indexer is reached.
		/// </summary>
		public virtual CellRange Process(WorkbookDataContext dataContext, string reference, NativeWorksheet nativeWorksheet, ReferenceStyle style) {
			Guard.ArgumentNotNull(nativeWorksheet, "nativeWorksheet");
			ParsedExpression expression = ParseReference(dataContext, reference, style);
			ValidateExpressionType(expression);
			VariantValue calculatedRange = expression.Evaluate(dataContext);
			// The reference counts as a defined name when its first token is a name token, which
			// selects the name-specific error messages in ConvertToRange.
			return ConvertToRange(calculatedRange, nativeWorksheet, expression[0] is ParsedThingName);
		}
		public virtual CellRange ConvertToRange(VariantValue calculatedRange, NativeWorksheet nativeWorksheet, bool isDefinedName) {
			// A Name error from a defined-name reference means the name could not be resolved, and
			// it gets its own message before the generic checks run.
			if (isDefinedName && calculatedRange.IsError && calculatedRange.ErrorValue.Type == ModelCellErrorType.Name)
				SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorDefinedNameNotFounded);
			CellRangeBase modelRange = calculatedRange.CellRangeValue;
			// A union is checked first because CheckUnionRange assigns the union's worksheet,
			// which the null-worksheet test below depends on.
			if (modelRange != null && modelRange.RangeType == CellRangeType.UnionRange) CheckUnionRange((CellUnion)modelRange);

			if (modelRange == null || modelRange.Worksheet == null) {
				if (isDefinedName) SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorIncorrectReferenceExpressionInDefinedName);
				else SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorIncorrectReferenceExpression);
			}
			// When the reference points to another sheet, for example through a 3D reference, the
			// native worksheet is looked up by the model sheet's name so the returned range
			// belongs to the sheet that contains it.
			if (modelRange.Worksheet != nativeWorksheet.ModelWorksheet) {
				nativeWorksheet = (NativeWorksheet)nativeWorksheet.NativeWorkbook.Worksheets[modelRange.Worksheet.Name];
			}
			return new NativeRange(modelRange, nativeWorksheet);
		}
		void CheckUnionRange(CellUnion cellUnion) {
			if (!cellUnion.CheckSheetSameness())
				SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorUnionRangesWithDifferentWorksheets);
			// Every inner range is on the same sheet once the check passes, so the first inner
			// range supplies the union's worksheet.
			cellUnion.Worksheet = cellUnion.InnerCellRanges[0].Worksheet;
		}
		public virtual void ValidateExpressionType(ParsedExpression expression) {
			bool validated = true;
			if (expression == null) validated = false;
			else {
				for (int i = 0; i < expression.Count; i++) {
					// A single disallowed token anywhere, such as a function or operator token not
					// in the table, rejects the whole expression.
					if (!(expression[i] is ParsedThingMemBase) &&
						!(expression[i] is ParsedThingAttrBase) && 
						!allowedExpressionTypeTable.Contains(expression[i].GetType()))
					{
						validated = false;
						break;
					}
				}
			}
			if (!validated) SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorIncorrectReferenceExpression);
		}
		public static void ValidateRowColumnIndex(int index, string message) {
		}
		/// <summary>
		/// Each input is converted to model areas and the areas are flattened together. No inputs
		/// give null, one area gives a plain range, and two or more give a CellUnion on the first
		/// input's worksheet.
		/// </summary>
		internal static CellRange CreateUnion(IEnumerable<CellRange> enumerable) {
			List<CellRangeBase> modelRanges = new List<CellRangeBase>();
			NativeWorksheet resultWorksheet = null;
			foreach (CellRange range in enumerable) {
				if (resultWorksheet == null) resultWorksheet = (NativeWorksheet)range.Worksheet;
				else {
					// Worksheets are compared by reference against the first range's worksheet, so
					// ranges from different sheets throw.
					if (range.Worksheet != resultWorksheet)
						SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorUnionRangesWithDifferentWorksheets);
				}
				CellRangeBase modelRange = resultWorksheet.GetModelRange(range);
				// A range that is already a union contributes each of its areas separately, so the
				// result never nests unions.
				foreach (CYMENEX.SyvoRia.Model.CellRange cellRange in modelRange.GetAreasEnumerable())
					modelRanges.Add(cellRange);
			}
			if (modelRanges.Count == 0) return null;
			else if (modelRanges.Count == 1)
				return new NativeRange(modelRanges[0], resultWorksheet);
			else {
				CYMENEX.SyvoRia.Model.CellUnion union = new CYMENEX.SyvoRia.Model.CellUnion(resultWorksheet.ModelWorksheet, modelRanges);
				return new NativeRange(union, resultWorksheet);
			}
		}
		internal static CellRange CreateUnion(params CellRange[] args) {
			return CreateUnion((IEnumerable<CellRange>)args);
		}
		/// <summary>
		/// Both ranges must be on the same worksheet.
		/// </summary>
		internal static CellRange  ExcludeRange(CellRange range, CellRange other) {
			NativeWorksheet nativeWorksheet = (NativeWorksheet)range.Worksheet;
			if (other.Worksheet != nativeWorksheet)
				SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorExcludeRangeFromAnotherWorksheet);
			CellRangeBase modelRange = nativeWorksheet.GetModelRange(range);
			CellRangeBase otherRange = nativeWorksheet.GetModelRange(other);
			CellRangeBase result = modelRange.ExcludeRange(otherRange);
			// A null result from the model means nothing is left after exclusion, and that null is
			// passed through to the caller.
			if(result == null) return null;
			else return new NativeRange(result, nativeWorksheet);
		}
	}
}
