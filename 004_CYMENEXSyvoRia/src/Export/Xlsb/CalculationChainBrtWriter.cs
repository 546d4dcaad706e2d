/*
 * Writes the workbook's calculation chain as one calc chain begin/end pair that holds a single
 * cell record for each formula info the chain yields, in enumeration order.
 */
using System.IO;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xlsb {
	public class CalculationChainBrtWriter : BrtWriterBase {
		public CalculationChainBrtWriter(BinaryWriter streamWriter, XlsbExporter exporter) : base(streamWriter, exporter) { }
		protected override XlsbBeginCommand GetInitialCommand() {
			return new XlsbCalcChainInitialCommand();
		}
		protected override void WriteContentCore(){
			BeginCommand(new XlsbBeginCalcChainCommand());
			WriteCalculationChain();
			EndCommand();
		}
		void WriteCalculationChain() {
			// One command instance is refilled for every cell, which works because each one is
			// written before the next assignment.
			XlsbCalcChainCellCommand command = new XlsbCalcChainCellCommand();
			foreach (FormulaInfo cell in Exporter.Workbook.CalculationChain.CellsChain.GetFormulaInfoEnumerable()) {
				command.Info = cell;
				WriteCommand(command);
			}
		}
	}
}
