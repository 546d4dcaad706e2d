/*
 * Reads an array-formula record (target range, a calculate-always flag byte and a formula) and, on
 * execute, installs it as an array formula anchored at the range's top-left cell on the current
 * worksheet. Execute pushes array-formula mode, the current cell and a log subject onto the
 * builder's RPN context. It then converts the parsed tokens to a model expression, validates it,
 * and pops all three in a finally block. Calculate-always comes from this record's flag or from
 * IsCaclulateAlwaysLastFormula, which XlsbFormulaContent sets on the builder; the builder flag is
 * reset once consumed.
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Services;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbArrayFormulaCommand : XlsbCommandBase {
		public UncheckedRfx Range { get; set; }
		public bool CalculateAlways { get; set; }
		public byte[] FormulaBytes { get; set; }
		public ParsedExpression ParsedExpression { get; set; }
		#region Read
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Range = UncheckedRfx.FromStream(reader);
			// Only bit 0 of the flag byte counts: 0x03 reads as true and 0x02 as false.
			this.CalculateAlways = ((reader.ReadByte() & 1) > 0);
			this.ParsedExpression = contentBuilder.RPNContext.ReadFormula(reader);
		}
		#endregion
		#region Execute
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// The anchor cell is the range's top-left, taken directly from the record's row and
			// column.
			ICell cell = contentBuilder.CurrentWorksheet.Rows[this.Range.TopRow].Cells[this.Range.LeftColumn];
			CellRange range = this.Range.ToCellRange(contentBuilder.CurrentWorksheet);
			XlsbRPNContext context = contentBuilder.RPNContext;
			// These three pushes are matched by the pops in the finally block, so the shared
			// context stays balanced for later records even if conversion throws.
			context.WorkbookContext.PushArrayFormulaProcessing(true);
			context.WorkbookContext.PushCurrentCell(cell);
			context.PushCurrentSubject(() => XlsLogServiceHelper.GetDescription(cell, range));
			try {
				// A token stream not allowed in an array formula is logged and replaced with a
				// single not-available error token, so the range still gets an array formula.
				if (!this.ParsedExpression.IsXlsArrayFormulaCompliant()) {
					string position = new CellPosition(cell.ColumnIndex, cell.RowIndex).ToString();
					string message = string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_IncompliantArrayParsedFormula), position, cell.Sheet.Name);
					contentBuilder.LogMessage(LogCategory.Warning, message);
					this.ParsedExpression.Clear();
					this.ParsedExpression.Add(new ParsedThingError(VariantValue.ErrorValueNotAvailable.ErrorValue));
				}
				ParsedExpression modelExpression = XlsParsedThingConverter.ToModelExpression(this.ParsedExpression, context);
				// An invalid expression only produces a warning, and no array formula is created
				// for the range.
				if (XlsParsedExpressionValidator.IsValidExpression(modelExpression, contentBuilder)) {
					var arrayFormula = new ArrayFormula(range, modelExpression);
					cell.Worksheet.ArrayFormulas.AddWithoutNotifications(arrayFormula);
					// The formula info is looked up by anchor position after adding, and it is the
					// object whose CalculateAlways is set below.
					FormulaInfo formulaInfo = cell.Worksheet.ArrayFormulas.GetByCellPosition(cell.Position).HostFormulaInfo; 
					cell.ApplyFormulaCore(arrayFormula);
					if (this.CalculateAlways) {
						formulaInfo.CalculateAlways = true;
						// Recalculation after load is requested whenever the calculation chain is
						// enabled; otherwise it is requested only for volatile formulas.
						if (cell.Worksheet.Workbook.CalculationChain.Enabled)
							cell.Worksheet.Workbook.RecalculateAfterLoad = true;
						else if (cell.HasFormula && cell.Formula.IsVolatile())
							cell.Worksheet.Workbook.RecalculateAfterLoad = true;
					}
					// Consumes the flag left by a preceding cell formula record and resets it so
					// it does not carry over to the next formula.
					if (contentBuilder.IsCaclulateAlwaysLastFormula) {
						cell.FormulaInfo.CalculateAlways = true;
						if (cell.Worksheet.Workbook.CalculationChain.Enabled)
							cell.Worksheet.Workbook.RecalculateAfterLoad = true;
						else if (cell.HasFormula && cell.Formula.IsVolatile())
							cell.Worksheet.Workbook.RecalculateAfterLoad = true;
						contentBuilder.IsCaclulateAlwaysLastFormula = false;
					}
				} else {
					string position = new CellPosition(cell.ColumnIndex, cell.RowIndex).ToString();
					string message = string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_InvalidFormulaRemoved), position, cell.Sheet.Name);
					contentBuilder.LogMessage(LogCategory.Warning, message);
				}
			} finally {
				context.WorkbookContext.PopArrayFormulaProcessing();
				context.WorkbookContext.PopCurrentCell();
				context.PopCurrentSubject();
			}
			return XlsbCommandReturnCode.None;
		}
		#endregion
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void WriteCore(BinaryWriter writer) {
			this.Range.Write(writer);
			writer.Write((byte)(this.CalculateAlways ? 1 : 0));
			writer.Write(this.FormulaBytes);
		}
		protected override int GetSize() {
			// The reference block, the formula bytes and one flag byte, matching what WriteCore
			// emits.
			return UncheckedRfx.GetSize() + this.FormulaBytes.Length + 1; //this.CalculateAlways
		}
	}
}
