/*
 * Builds, checks and evaluates the single-reference expressions that describe sparkline data
 * ranges. An expression is usable only if it consists of exactly one token: a cell reference, an
 * area, or a name that evaluates to a range on a non-external sheet, and areas and names must span
 * one row or one column. Evaluation runs with the sparkline's workbook and worksheet pushed onto
 * the shared data context, and the pushes are undone afterwards. ConvertExpressionTo3D and
 * ModifyExpressionFrom3D switch a plain reference to a sheet-qualified form and back, the first on
 * a copy and the second in place.
 */
using CYMENEX.SyvoRia.Utils;
using System;

namespace CYMENEX.SyvoRia.Model {
	public static class SparklineValidationHelper {
		public static ParsedExpression GetExpression(CellRange range, Worksheet sparklineSheet) {
			if (range == null)
				return null;

			ICellTable rangeWorksheet = range.Worksheet;
			// A range without a worksheet, on an external sheet, or covering several rows and
			// several columns is rejected with an exception instead of an error code.
			if (rangeWorksheet == null || rangeWorksheet.SheetType == SheetType.External || !IsRowOrColumn(range))
				throw new ArgumentException("Invalid data range");

			// The sheet-type parameter selects between the sparkline's own sheet and a different
			// sheet when building the reference expression.
			BasicExpressionCreatorParameter sheetType = rangeWorksheet == sparklineSheet ? BasicExpressionCreatorParameter.Current : BasicExpressionCreatorParameter.Different;

			ParsedExpression result = new ParsedExpression();
			BasicExpressionCreator.CreateCellRangeExpression(result, range, sheetType, OperandDataType.Reference, sparklineSheet.DataContext);
			return result;
		}
		static bool IsRowOrColumn(CellRange range) {
			// A1:A10 has width 1 and A1:J1 height 1, so both pass; A1:B2 has height 2 and width 2
			// and fails.
			return range.Height == 1 || range.Width == 1;
		}
		static bool ContainsOneReference(ParsedExpression expression) {
			return expression != null && expression.Count == 1;
		}
		/// <summary>
		/// Anything other than exactly one token, and any single token that is not a reference,
		/// area or name, yields InvalidReference.
		/// </summary>
		public static ModelErrorType Validate(ParsedExpression expression, Worksheet sparklineSheet) {
			if (!ContainsOneReference(expression))
				return ModelErrorType.InvalidReference;

			WorkbookDataContext context = sparklineSheet.DataContext;
			var operand = expression[0];
			if (operand is ParsedThingRef)
				return ValidatePtgRef(context, (ParsedThingRef)operand);
			else if (operand is ParsedThingArea)
				return ValidatePtgArea(context, (ParsedThingArea)operand);
			else if (operand is ParsedThingName)
				return ValidatePtgName(expression, sparklineSheet);
			return ModelErrorType.InvalidReference;
		}
		static ModelErrorType ValidatePtgRef(WorkbookDataContext context, ParsedThingRef ptg) {
			ParsedThingRef3d ptg3d = ptg as ParsedThingRef3d;
			if (ptg3d != null) {
				SheetDefinition definition = context.GetSheetDefinition(ptg3d.SheetDefinitionIndex);
				if (definition.IsExternalReference)
					return ModelErrorType.InvalidReference;
			}
			return ModelErrorType.None;
		}
		static ModelErrorType ValidatePtgArea(WorkbookDataContext context, ParsedThingArea ptg) {
			// The range is built without a worksheet purely to test the area's shape from its
			// corners.
			if (!IsRowOrColumn(new CellRange(null, ptg.TopLeft, ptg.BottomRight)))
				return ModelErrorType.RangeMustConsistOfASingleRowOrColumn;
			ParsedThingArea3d ptg3d = ptg as ParsedThingArea3d;
			if (ptg3d != null) {
				SheetDefinition definition = context.GetSheetDefinition(ptg3d.SheetDefinitionIndex);
				if (definition.IsExternalReference)
					return ModelErrorType.InvalidReference;
			}
			return ModelErrorType.None;
		}
		static ModelErrorType ValidatePtgName(ParsedExpression expression, Worksheet sparklineSheet) {
			// A name has to be evaluated before its target sheet and shape are known, so it is
			// checked on the resulting range.
			CellRangeBase cellRange = EvaluateCore(expression, sparklineSheet);
			if (cellRange != null) {
				ICellTable worksheet = cellRange.Worksheet;
				if (worksheet == null || worksheet.SheetType == SheetType.External)
					return ModelErrorType.InvalidReference;
				CellRange range = cellRange.GetCoveredRange();
				if (IsRowOrColumn(range))
					return ModelErrorType.None;
				return ModelErrorType.RangeMustConsistOfASingleRowOrColumn;
			}
			else
				return ModelErrorType.InvalidReference;
		}
		public static CellRangeBase Evaluate(ParsedExpression expression, Worksheet sparklineSheet) {
			if (!ContainsOneReference(expression))
				return null;
			return EvaluateCore(expression, sparklineSheet);
		}
		public static CellRange GetNotificationRange(ParsedExpression expression, Worksheet sparklineSheet) {
			if (!ContainsOneReference(expression))
				return null;
			var operand = expression[0];
			// Names are left out here, so only direct references produce a range to watch for
			// changes.
			if (!(operand is ParsedThingRef) && !(operand is ParsedThingArea))
				return null;
			CellRangeBase cellRange = EvaluateCore(expression, sparklineSheet);
			if (cellRange == null)
				return null;
			ICellTable worksheet = cellRange.Worksheet;
			if (worksheet == null || worksheet.SheetType == SheetType.External)
				return null;
			return (CellRange)cellRange;
		}
		public static ParsedExpression ConvertExpressionTo3D(ParsedExpression expression, ICellTable worksheet) {
			// The copy is returned unchanged when the expression is not a single token or is
			// already sheet-qualified, because the type checks match the exact plain types only.
			ParsedExpression result = expression.Clone();
			if (!ContainsOneReference(expression))
				return result;
			var operand = expression[0];
			if (operand.GetType() == typeof(ParsedThingArea)) {
				// The worksheet's name is registered as a sheet definition if absent, and its
				// index ties the new 3D token to that sheet.
				int index = worksheet.Workbook.SheetDefinitions.AddIfNotAlreadyAdded(new SheetDefinition(worksheet.Name));
				CellPosition topLeft = ((ParsedThingArea)operand).TopLeft;
				CellPosition bottomRight = ((ParsedThingArea)operand).BottomRight;
				result.Clear();
				result.Add(new ParsedThingArea3d(topLeft, bottomRight, index, OperandDataType.Reference));
			}
			else
				if (operand.GetType() == typeof(ParsedThingRef)) {
					int index = worksheet.Workbook.SheetDefinitions.AddIfNotAlreadyAdded(new SheetDefinition(worksheet.Name));
					CellPosition position = ((ParsedThingRef)operand).Position;
					result.Clear();
					result.Add(new ParsedThingRef3d(position, index, OperandDataType.Reference));
				}
			return result;
		}
		public static void ModifyExpressionFrom3D(ParsedExpression expression, ICellTable worksheet) {
			if (!ContainsOneReference(expression))
				return;
			ParsedThingArea3d area3d = expression[0] as ParsedThingArea3d;
			if (area3d != null) {
				SheetDefinition definition = worksheet.Workbook.SheetDefinitions[area3d.SheetDefinitionIndex];
				// The reference is made plain again only when it points to exactly this single
				// worksheet by name, is valid and is not external; otherwise the expression is
				// left as it is.
				if (definition.Is3DReference || definition.IsExternalReference || !definition.ValidReference || definition.SheetNameStart != worksheet.Name)
					return;
				expression.Clear();
				expression.Add(new ParsedThingArea(area3d.TopLeft, area3d.BottomRight, OperandDataType.Reference));
			}
			else {
				ParsedThingRef3d ref3d = expression[0] as ParsedThingRef3d;
				if (ref3d != null) {
					SheetDefinition definition = worksheet.Workbook.SheetDefinitions[ref3d.SheetDefinitionIndex];
					if (definition.Is3DReference || definition.IsExternalReference || !definition.ValidReference || definition.SheetNameStart != worksheet.Name)
						return;
					expression.Clear();
					expression.Add(new ParsedThingRef(ref3d.Position, OperandDataType.Reference));
				}
			}
		}
		static CellRangeBase EvaluateCore(ParsedExpression expression, Worksheet sparklineSheet) {
			WorkbookDataContext context = sparklineSheet.DataContext;
			// Evaluation resolves references relative to the sparkline's workbook and sheet; the
			// finally block pops them in reverse order, so the context is restored even if
			// evaluation throws.
			context.PushCurrentWorkbook(sparklineSheet.Workbook);
			context.PushCurrentWorksheet(sparklineSheet);
			try {
				VariantValue val = expression.Evaluate(context);
				return val.CellRangeValue;
			}
			finally {
				context.PopCurrentWorksheet();
				context.PopCurrentWorkbook();
			}
		}
	}
}
