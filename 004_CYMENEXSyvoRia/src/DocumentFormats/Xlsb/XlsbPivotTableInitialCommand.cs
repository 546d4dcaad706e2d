/*
 * Opens the pivot table stream. Its factory accepts only the pivot view record, handled by
 * XlsbBeginSXViewCommand, and GetInstance returns the same instance.
 */
using CYMENEX.Office.Native;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	internal class XlsbPivotTableInitialCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtSXView, typeof(XlsbBeginSXViewCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
