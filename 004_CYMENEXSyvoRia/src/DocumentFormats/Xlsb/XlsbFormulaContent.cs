/*
 * Holds the formula part of a cell record and decides how it lands on the cell. If the first
 * converted token is an expression reference, the cell joins a shared formula already registered
 * at that position, or an array formula containing it. If neither exists yet, the cell and its
 * calculate-always flag are stored on the builder as FirstCellInSharedFormula and
 * IsCaclulateAlwaysLastFormula, which the next shared or array formula record reads. Other
 * expressions are checked for compliance, validated and applied as ordinary formulas.
 */
#region XlsbFormulaAssigner
using System;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Services;
using CYMENEX.Office.Utils;
using System.IO;
#endregion
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbFormulaContent {
		public bool CalculateAlways { get; set; }
		public byte[] ByteFormula { get; set; }
		public ParsedExpression ParsedExpression { get; set; }
		#region Read
		public void Read(XlReader reader, int formulaSize, XlsbContentBuilder contentBuilder) {
			UInt16 optionFlags = reader.ReadUInt16();
			// The option-flag value 2 marks calculate-always: 0x0003 sets it and 0x0001 does not.
			this.CalculateAlways = ((optionFlags & 2) != 0); // 1.bit (fAlwaysCalc )
			this.ParsedExpression = contentBuilder.RPNContext.ReadFormula(reader);
		}
		#endregion
		#region Apply
		public void ApplyFormulaContent(ICell cell, XlsbContentBuilder contentBuilder) {
			DocumentModel documentModel = contentBuilder.DocumentModel;
			// Conversion happens before branching, so the first token of the model expression
			// decides which path the cell takes.
			ParsedExpression expression = XlsParsedThingConverter.ToModelExpression(this.ParsedExpression, contentBuilder.RPNContext);
			ParsedThingExp exp = expression[0] as ParsedThingExp;
			if (exp != null) {
				// The shared-formula lookup runs before the array lookup, so a position registered
				// as a shared formula takes precedence.
				if (contentBuilder.SharedFormulas.ContainsKey(exp.Position))
					ApplySharedFormula(cell, contentBuilder, this.ParsedExpression);
				else {
					ArrayFormula arrayFormula = FindArrayFormula(contentBuilder, expression);
					if (arrayFormula != null)
						ApplyArrayFormulaPart(arrayFormula, cell);
					else {
						// No formula is registered at that position yet, so both values are left
						// for the record that follows.
						contentBuilder.IsCaclulateAlwaysLastFormula = this.CalculateAlways;
						contentBuilder.FirstCellInSharedFormula = cell;
					}
				}
			}
			else {
				// The pushes give compliance logging and validation the current cell, and the
				// finally block pops them even on failure.
				documentModel.DataContext.PushCurrentCell(cell);
				contentBuilder.RPNContext.PushCurrentSubject(() => XlsLogServiceHelper.GetDescription(cell));
				try {
					CheckFormulaCompliance(contentBuilder, this.ParsedExpression);
					if (XlsParsedExpressionValidator.IsValidExpression(expression, contentBuilder)) {
						var formula = new Formula(cell, expression);
						cell.ApplyFormulaCore(formula);
					} else {
						string position = cell.Position.ToString();
						string message = string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_InvalidFormulaRemoved), position, cell.Sheet.Name);
						contentBuilder.LogMessage(LogCategory.Warning, message);
					}
				} finally {
					documentModel.DataContext.PopCurrentCell();
					contentBuilder.RPNContext.PopCurrentSubject();
				}
			}
			// Runs on every path but acts only when the cell ended up with a formula.
			SetCalculateAlways(cell);
		}
		void SetCalculateAlways(ICell cell) {
			if (CalculateAlways && cell.HasFormula) {
				cell.FormulaInfo.CalculateAlways = true;
				// Recalculation after load is requested whenever the calculation chain is enabled;
				// otherwise it is requested only for volatile formulas.
				if (cell.Worksheet.Workbook.CalculationChain.Enabled)
					cell.Worksheet.Workbook.RecalculateAfterLoad = true;
				else if (cell.HasFormula && cell.Formula.IsVolatile())
					cell.Worksheet.Workbook.RecalculateAfterLoad = true;
			}
		}
		/// <summary>
		/// The warning's position comes from the RPN context's workbook context rather than a cell
		/// argument. Non-compliant tokens are replaced in place by one not-available error token,
		/// so the caller's expression object itself changes.
		/// </summary>
		void CheckFormulaCompliance(XlsbContentBuilder contentBuilder, ParsedExpression parsedExpression) {
			if (!parsedExpression.IsXlsCellFormulaCompliant()) {
				WorkbookDataContext context = contentBuilder.RPNContext.WorkbookContext;
				string position = new CellPosition(context.CurrentColumnIndex, context.CurrentRowIndex).ToString();
				string message = string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_IncompliantCellParsedFormula), position, context.CurrentWorksheet.Name);
				contentBuilder.LogMessage(LogCategory.Warning, message);
				parsedExpression.Clear();
				parsedExpression.Add(new ParsedThingError(VariantValue.ErrorValueNotAvailable.ErrorValue));
			}
		}
		void ApplySharedFormula(ICell cell, XlsbContentBuilder contentBuilder, ParsedExpression parsedExpression) {
			DocumentModel documentModel = contentBuilder.DocumentModel;
			// Suppression of value assignment is switched off for the duration, and the previous
			// setting is restored in finally.
			bool oldSuppress = documentModel.SuppressCellValueAssignment;
			documentModel.SuppressCellValueAssignment = false;
			documentModel.DataContext.PushCurrentCell(cell);
			try {
				int sharedFormulaIndex = FindSharedFormula(contentBuilder, parsedExpression);
				var sharedFormula = contentBuilder.CurrentWorksheet.SharedFormulas[sharedFormulaIndex];
				// Inside the shared range with a compliant shared formula, the cell keeps only a
				// binary reference; otherwise it gets its own expanded formula.
				if (sharedFormula.Range.ContainsCell(cell) && sharedFormula.IsFormulaCompliant) {
					var sharedFormulaRef = new SharedFormulaRef(cell, sharedFormulaIndex, sharedFormula);
					cell.FormulaInfo = new FormulaInfo(cell);
					cell.FormulaInfo.BinaryFormula = sharedFormulaRef.GetBinary(documentModel.DataContext);
				} else {
					var sharedFormulaRef = new SharedFormulaRef(cell, sharedFormulaIndex, sharedFormula);
					ParsedExpression modelExpression = sharedFormulaRef.GetNormalCellFormula(cell);
					CheckFormulaCompliance(contentBuilder, modelExpression);
					var formula = new Formula(cell, modelExpression);
					cell.ApplyFormulaCore(formula);
				}
			} finally {
				documentModel.DataContext.PopCurrentCell();
				documentModel.SuppressCellValueAssignment = oldSuppress;
			}
		}
		int FindSharedFormula(XlsbContentBuilder contentBuilder, ParsedExpression parsedExpression) {
			// Stays -1 when the sheet has no shared formulas; otherwise the builder's map is
			// searched by the first token's position.
			int result = -1;
			SharedFormulaCollection sharedFormulas = contentBuilder.CurrentWorksheet.SharedFormulas;
			if (sharedFormulas.Count > 0) {
				ParsedThingExp exp = parsedExpression[0] as ParsedThingExp;
				contentBuilder.SharedFormulas.TryGetValue(exp.Position, out result);
			}
			return result;
		}
		void ApplyArrayFormulaPart(ArrayFormula arrayFormula, ICell cell) {
			CellRange range = arrayFormula.Range;
			// Each part points at the array range's top-left cell, which hosts the formula.
			ICell topLeftCell = cell.Worksheet[range.TopLeft];
			cell.ApplyFormulaCore(new ArrayFormulaPart(cell, topLeftCell));
		}
		ArrayFormula FindArrayFormula(XlsbContentBuilder contentBuilder, ParsedExpression parsedExpression) {
			ArrayFormulaCollection arrayFormulas = contentBuilder.CurrentWorksheet.ArrayFormulas;
			// An empty collection returns null without a lookup; otherwise the lookup is by the
			// first token's position.
			if (arrayFormulas.Count > 0) {
				ParsedThingExp exp = parsedExpression[0] as ParsedThingExp;
				return arrayFormulas.GetByCellPosition(exp.Position);
			}
			return null;
		}
		#endregion
		#region Write
		public void Write(BinaryWriter writer) {
			UInt16 optionFlags = this.CalculateAlways ? (UInt16)2 : (UInt16)0;
			writer.Write(optionFlags);
			writer.Write(ByteFormula);
		}
		#endregion
		#region GetSize
		public int GetSize() {
			// Two bytes of option flags plus the formula bytes.
			return ByteFormula.Length + 2; // optionFlags
		}
		#endregion
	}
}
