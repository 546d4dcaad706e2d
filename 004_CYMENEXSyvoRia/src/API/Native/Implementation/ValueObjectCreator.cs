/*
 * Turns a parsed formula made of exactly one token into a ValueObject. Literal tokens are
 * evaluated directly. Reference tokens are evaluated against a given current cell and, when they
 * yield a cell range, are paired with the NativeWorksheet that holds the range. Two static type
 * sets pick the branch, and any other input gives null.
 */
using System;
using System.Collections.Generic;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Formulas;
using CYMENEX.Spreadsheet;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region ValueObjectCreator
	internal static class ValueObjectCreator {
		/// <summary>
		/// Lookup is by exact runtime type, so subclasses of the listed types do not match.
		/// </summary>
		static readonly HashSet<Type> rangeExpressionTypeTable = CreateRangeExpressionTypeTable();
		static readonly HashSet<Type> literalExpressionTypeTable = CreateLiteralExpressionTypeTable();
		static HashSet<Type> CreateRangeExpressionTypeTable() {
			HashSet<Type> result = new HashSet<Type>();
			result.Add(typeof(ParsedThingRef));
			result.Add(typeof(ParsedThingRef3d));
			result.Add(typeof(ParsedThingRefRel));
			result.Add(typeof(ParsedThingRef3dRel));
			result.Add(typeof(ParsedThingArea));
			result.Add(typeof(ParsedThingArea3d));
			result.Add(typeof(ParsedThingAreaN));
			result.Add(typeof(ParsedThingArea3dRel));
			result.Add(typeof(ParsedThingRange));
			result.Add(typeof(ParsedThingTable));
			result.Add(typeof(ParsedThingTableExt));
			return result;
		}
		static HashSet<Type> CreateLiteralExpressionTypeTable() {
			HashSet<Type> result = new HashSet<Type>();
			result.Add(typeof(ParsedThingInteger));
			result.Add(typeof(ParsedThingNumeric));
			result.Add(typeof(ParsedThingBoolean));
			result.Add(typeof(ParsedThingError));
			result.Add(typeof(ParsedThingStringValue));
			return result;
		}
		/// <summary>
		/// Returns null for a null expression, more than one token, or a token in neither set.
		/// </summary>
		internal static ValueObject Create(ParsedExpression expression, CellPosition currentCell, NativeWorkbook nativeWorkbook) {
			ValueObject result = null;
			if(expression != null && expression.Count == 1) {
				WorkbookDataContext context = nativeWorkbook.DocumentModel.DataContext;
				IParsedThing thing = expression[0];
				if(literalExpressionTypeTable.Contains(thing.GetType())) {
					VariantValue value = expression.Evaluate(context);
					result = new ValueObject(value);
				}
				else if(thing.DataType == OperandDataType.Reference && rangeExpressionTypeTable.Contains(thing.GetType())) {
					// Relative references resolve against the pushed cell; the finally pops it
					// even if evaluation throws, keeping the context stack balanced.
					context.PushCurrentCell(currentCell);
					try {
						VariantValue rangeValue = expression.Evaluate(context);
						// A reference that does not evaluate to a range leaves the result null.
						if(rangeValue.IsCellRange) {
							CellRangeBase range = rangeValue.CellRangeValue;
							// The sheet's index in the model's sheet list is reused to index
							// nativeWorkbook.Worksheets.
							int sheetIndex = nativeWorkbook.DocumentModel.Sheets.GetIndexById(range.Worksheet.SheetId);
							result = new ValueObject(rangeValue, ((ISimpleCollection<CYMENEX.Spreadsheet.Worksheet>)nativeWorkbook.Worksheets)[sheetIndex] as NativeWorksheet);
						}
					}
					finally {
						context.PopCurrentCell();
					}
				}
			}
			return result;
		}
	}
	#endregion
}
