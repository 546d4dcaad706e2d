/*
 * Opens a table part. The only nested record it accepts is code 343, the table begin record, and
 * it adds no read, write or import step of its own.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbTableInitialCommand : XlsbBeginCommand {
		#region Initialize
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(343, typeof(XlsbBeginListCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#endregion
	}
}
