/*
 * Groups the element records of one timeline style. Code 2095 records become timeline style
 * element commands and code 2101 closes the group. It adds no read, write or import step of its
 * own.
 */
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginTimelineStyleElementsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(2095, typeof(XlsbTimelineStyleElementCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(2101, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
