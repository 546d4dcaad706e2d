/*
 * Handles the row hierarchies usage block. The shared base reads the count-prefixed list of
 * indexes, and Initialize appends all of them to the current pivot table's RowHierarchiesUsage.
 * The end record is the only nested record registered.
 */
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbPivotTableRowHierarchiesUsageCommand
	public class XlsbPivotTableRowHierarchiesUsageCommand : XlsbPivotTableHierarchiesUsageCommandBase{
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.brtEndPivotTableRowHierarchiesUsage, typeof(XlsbEndCommand)));
			return factory;
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotTable.RowHierarchiesUsage.AddRangeCore(Array);
		}
	}
	#endregion
}
