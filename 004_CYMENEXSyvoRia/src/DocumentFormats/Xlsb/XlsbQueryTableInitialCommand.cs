/*
 * A container whose factory maps only record 447 to the query table begin command; it declares no
 * fields of its own.
 */
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbQueryTableInitialCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(447, typeof(XlsbBeginQueryTableCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
