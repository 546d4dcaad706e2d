/*
 * Handles the column hierarchies usage block. The shared base reads the count-prefixed list of
 * indexes, and Initialize appends all of them to the current pivot table's ColHierarchiesUsage.
 * The end record is the only nested record registered.
 */
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbPivotTableColHierarchiesUsageCommand
	public class XlsbPivotTableColHierarchiesUsageCommand : XlsbPivotTableHierarchiesUsageCommandBase {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.brtEndPivotTableColHierarchiesUsage, typeof(XlsbEndCommand)));
			return factory;
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotTable.ColHierarchiesUsage.AddRangeCore(Array);
		}
	}
	#endregion
}
