/*
 * A container record with no payload of its own. Its factory only maps nested record 649 to
 * XlsbCellIgnoreECCommand and 650 to the end command.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbCellIgnoreECsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(649, typeof(XlsbCellIgnoreECCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(650, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
