/*
 * Reads a shared-formula record (its range and formula) and attaches it to the cell that the
 * preceding cell formula record left in FirstCellInSharedFormula. Execute pushes shared-formula
 * mode, that cell and a log subject, then converts and validates the expression. A valid formula
 * is registered on the worksheet, its index is stored in the builder's SharedFormulas map under
 * the anchor's position, and the anchor gets a binary reference to it. Later cell records whose
 * first token points at that position resolve through this map.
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
	public class XlsbSharedFormulaCommand : XlsbCommandBase {
		public UncheckedRfx Range { get; set; }
		public byte[] FormulaBytes { get; set; }
		public ParsedExpression Expression { get; set; }
		#region Read
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Range = UncheckedRfx.FromStream(reader);
			this.Expression = contentBuilder.RPNContext.ReadFormula(reader);
		}
		#endregion
		#region Execute
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			ICell cell = contentBuilder.FirstCellInSharedFormula;
			CellRange range = this.Range.ToCellRange(contentBuilder.CurrentWorksheet);
			XlsbRPNContext context = contentBuilder.RPNContext;
			context.WorkbookContext.PushSharedFormulaProcessing(true);
			context.WorkbookContext.PushCurrentCell(cell);
			context.PushCurrentSubject(() => XlsLogServiceHelper.GetDescription(cell, range));
			try {
				ParsedExpression modelExpression = XlsParsedThingConverter.ToModelExpression(this.Expression, context);
				if (XlsParsedExpressionValidator.IsValidExpression(modelExpression, contentBuilder)) {
					var sharedFormula = new SharedFormula(modelExpression, range);
					int sharedFormulaIndex = cell.Worksheet.SharedFormulas.AddWithoutHistory(sharedFormula);
					// This entry lets later cells that reference this anchor find the shared
					// formula index.
					contentBuilder.SharedFormulas.Add(cell.Position, sharedFormulaIndex);
					var sharedFormulaRef = new SharedFormulaRef(cell, sharedFormulaIndex, sharedFormula);
					cell.FormulaInfo = new FormulaInfo(cell);
					cell.FormulaInfo.BinaryFormula = sharedFormulaRef.GetBinary(contentBuilder.DocumentModel.DataContext);
				} else {
					string position = cell.Position.ToString();
					string message = string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_InvalidFormulaRemoved), position, cell.Sheet.Name);
					contentBuilder.LogMessage(LogCategory.Warning, message);
				}
			} finally {
				context.WorkbookContext.PopSharedFormulaProcessing();
				context.WorkbookContext.PopCurrentCell();
				context.PopCurrentSubject();
			}
			// Runs after the pops, even if the expression was invalid, so a pending builder flag
			// is reset either way. CalculateAlways is set only if the anchor has formula info.
			if (contentBuilder.IsCaclulateAlwaysLastFormula) {
				if (cell.FormulaInfo != null)
					cell.FormulaInfo.CalculateAlways = true;
				if (cell.Worksheet.Workbook.CalculationChain.Enabled)
					cell.Worksheet.Workbook.RecalculateAfterLoad = true;
				else if (cell.HasFormula && cell.Formula.IsVolatile())
					cell.Worksheet.Workbook.RecalculateAfterLoad = true;
				contentBuilder.IsCaclulateAlwaysLastFormula = false;
			}
			return XlsbCommandReturnCode.None;
		}
		#endregion
		protected override void WriteCore(BinaryWriter writer) {
			this.Range.Write(writer);
			writer.Write(this.FormulaBytes);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override int GetSize() {
			// Unlike the array record there is no flag byte: just the reference block and the
			// formula bytes.
			return UncheckedRfx.GetSize() + this.FormulaBytes.Length;
		}
	}
}
