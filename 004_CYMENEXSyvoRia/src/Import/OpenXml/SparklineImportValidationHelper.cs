/*
 * Checks sparkline reference strings during import and applies each one only when it parses to an
 * accepted form. A data range must be a single 3D area, a single 3D cell reference or a name. A 3D
 * area or cell on the sparkline's own sheet is rewritten as a plain local token. External and
 * other-sheet references keep their 3D form. A position must be a single plain cell or area, and
 * the cell or the area's top-left is used. On rejection, each Try method returns false and does
 * not call the setter.
 */
using System;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public static class SparklineImportValidationHelper {
		public static bool TrySetDataRange(ModelSparkline sparkline, string reference) {
			ParsedExpression parsedResult = GetParsedExpression(sparkline.Sheet, reference);
			if (parsedResult != null) {
				sparkline.SetExpressionCore(parsedResult);
				return true;
			}
			else
				return false;
		}
		public static bool TrySetDataRange(SparklineGroup sparklineGroup, string reference) {
			ParsedExpression parsedResult = GetParsedExpression(sparklineGroup.Sheet, reference);
			if (parsedResult != null) {
				sparklineGroup.SetExpressionCore(parsedResult);
				return true;
			}
			else
				return false;
		}
		static ParsedExpression GetParsedExpression(Worksheet sheet, string reference) {
			// A null or empty reference gives an empty but non-null expression, so TrySetDataRange
			// still returns true and sets that empty expression.
			if (String.IsNullOrEmpty(reference))
				return new ParsedExpression();
			ParsedExpression result = sheet.DataContext.ParseExpression(reference, OperandDataType.Reference, true);
			// Only a single-token result is accepted, so compound expressions are rejected here.
			if (result == null || result.Count != 1)
				return null;
			IParsedThing parsedThing = result[0];
			if (parsedThing is ParsedThingArea3d)
				return GetParsedThingArea3dExpression(result, sheet);
			else if (parsedThing is ParsedThingRef3d)
				return GetParsedThingRef3dExpression(result, sheet);
			else if (parsedThing is ParsedThingName || parsedThing is ParsedThingNameX)
				return result;
			return null;
		}
		static ParsedExpression GetParsedThingArea3dExpression(ParsedExpression expression, Worksheet sheet) {
			ParsedThingArea3d parsedThing = (ParsedThingArea3d)expression[0];
			SheetDefinition sheetDefinition = sheet.DataContext.GetSheetDefinition(parsedThing.SheetDefinitionIndex);
			// External areas are returned as parsed, without the one-row-or-column check below.
			if (sheetDefinition.IsExternalReference)
				return expression;
			CellRange range = new CellRange(null, parsedThing.TopLeft, parsedThing.BottomRight);
			// A data range must be a single row or a single column. For example, A1:A10 (width 1)
			// passes, while A1:B10 returns null.
			if (range.Width == 1 || range.Height == 1) {
				// The sheet names are compared ignoring case. On a match, the 3D token is replaced
				// by a sheet-local area; otherwise the 3D form is kept.
				if (String.Equals(sheet.Name, sheetDefinition.SheetNameStart, StringComparison.OrdinalIgnoreCase)) {
					expression.Clear();
					expression.Add(new ParsedThingArea(range.TopLeft, range.BottomRight, OperandDataType.Reference));
				}
				return expression;
			}
			return null;
		}
		static ParsedExpression GetParsedThingRef3dExpression(ParsedExpression expression, Worksheet sheet) {
			ParsedThingRef3d parsedThing = (ParsedThingRef3d)expression[0];
			SheetDefinition sheetDefinition = sheet.DataContext.GetSheetDefinition(parsedThing.SheetDefinitionIndex);
			// This works like the area case, but a cell reference has no shape limit and is never
			// rejected.
			if (!sheetDefinition.IsExternalReference && String.Equals(sheet.Name, sheetDefinition.SheetNameStart, StringComparison.OrdinalIgnoreCase)) {
				expression.Clear();
				expression.Add(new ParsedThingRef(parsedThing.Position, OperandDataType.Reference));
			}
			return expression;
		}
		public static bool TrySetPosition(ModelSparkline sparkline, string reference) {
			CellPosition position = GetPosition(sparkline.Context, reference);
			if (position.IsValid) {
				sparkline.SetPositionCore(position);
				return true;
			}
			else
				return false;
		}
		static CellPosition GetPosition(WorkbookDataContext context, string reference) {
			// Null gives an invalid position, unlike an empty string, which yields a default
			// CellPosition.
			if (reference == null)
				return CellPosition.InvalidValue;
			if (String.IsNullOrEmpty(reference))
				return new CellPosition();
			ParsedExpression parsedExpression = context.ParseExpression(reference, OperandDataType.Reference, true);
			if (parsedExpression == null || parsedExpression.Count != 1)
				return CellPosition.InvalidValue;
			IParsedThing parsedThing = parsedExpression[0];
			// Types are compared exactly rather than with "is", so any derived token type falls
			// through to the invalid result.
			Type thingType = parsedThing.GetType();
			if (thingType == typeof(ParsedThingRef))
				return ((ParsedThingRef)parsedThing).Position;
			else if (thingType == typeof(ParsedThingArea))
				return ((ParsedThingArea)parsedThing).TopLeft;
			return CellPosition.InvalidValue;
		}
	}
}
