/*
 * Formula records nested inside a table column record. The two concrete commands differ only in
 * the formula type they set, calculated column or totals row. ReadCore takes an option byte whose
 * bit value 2 marks an array formula, then the formula tokens parsed by the builder's RPN context.
 * Execute turns those tokens into a model expression and appends the info to the active column's
 * Formulas. For writing, SetFormula must be called first, because WriteCore and GetSize use the
 * bytes it produces.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbTableCalculatedColumnFormulaCommand
	public class XlsbTableCalculatedColumnFormulaCommand : XlsbTableFormulaCommand {
		internal override void SetFormulaType() {
			FormulaType = TableFormulaType.CalculatedColumn;
		}
	}
	#endregion
	#region XlsbTableTotalRowFormulaCommand
	public class XlsbTableTotalRowFormulaCommand : XlsbTableFormulaCommand {
		internal override void SetFormulaType() {
			FormulaType = TableFormulaType.TotalRow;
		}
	}
	#endregion
	#region XlsbTableFormulaCommand
	public abstract class XlsbTableFormulaCommand : XlsbCommandBase {
		#region Fields
		/// <summary>
		/// Serialized formula tokens, set only by SetFormula and used only when writing.
		/// </summary>
		byte[] formulaBytes;
		#endregion
		#region Properties
		XlsbTableFormulaInfo FormulaInfo { get; set; } = new XlsbTableFormulaInfo();
		public bool IsArray { get { return FormulaInfo.IsArray; } set { FormulaInfo.IsArray = value; } }
		protected TableFormulaType FormulaType { get { return FormulaInfo.FormulaType; } set { FormulaInfo.FormulaType = value; } }
		#endregion
		/// <summary>
		/// Called at the start of Execute, so the type is set before the info is added to the
		/// column and later routed by XlsbTableColumnInfo.
		/// </summary>
		internal abstract void SetFormulaType();
		#region Overrides of AbstractXlsbCommand
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			byte options = reader.ReadByte();
			// Only bit value 2 of the option byte is read.
			FormulaInfo.IsArray = (options & 2) > 0;
			FormulaInfo.Formula = contentBuilder.RPNContext.ReadFormula(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			SetFormulaType();
			// The parsed XLS tokens in Formula are replaced in place by the model expression
			// converted from them.
			FormulaInfo.Formula = Import.Xls.XlsParsedThingConverter.ToModelExpression(FormulaInfo.Formula, contentBuilder.RPNContext);
			contentBuilder.ActiveTableColumn.Formulas.Add(FormulaInfo);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			byte options = 0;
			if (FormulaInfo.IsArray)
				options |= 2;
			writer.Write(options);
			writer.Write(formulaBytes);
		}
		/// <summary>
		/// One option byte plus the serialized formula bytes.
		/// </summary>
		protected override int GetSize() {
			return 1 + formulaBytes.Length;
		}
		#endregion
		#region SetFormula
		/// <summary>
		/// Converts the model expression into XLS form, keeping both the converted expression and
		/// its bytes for WriteCore and GetSize.
		/// </summary>
		public void SetFormula(Model.Formula formula, XlsbRPNContext context) {
			Import.Xls.XlsParsedThingConversionResult result = Import.Xls.XlsParsedThingConverter.ToXlsExpression(formula.Expression, context);
			FormulaInfo.Formula = result.ResultExpression;
			this.formulaBytes = result.ResultFormulaBytes;
		}
		#endregion
	}
	#endregion
	#region XlsbTableFormulaInfo
	/// <summary>
	/// Formula holds the raw parsed tokens after ReadCore and the model expression after Execute.
	/// </summary>
	public class XlsbTableFormulaInfo {
		public ParsedExpression Formula { get; set; }
		public bool IsArray { get; set; }
		public TableFormulaType FormulaType { get; set; }
	}
	#endregion
}
