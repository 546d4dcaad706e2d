/*
 * Opens the style sheet's extension block. The factory accepts code 2098, the timeline-styles
 * begin record, and code 2097, which closes the block. This class adds no read, write or import
 * step of its own.
 */
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginStyleSheetCommandExt15
	public class XlsbBeginStyleSheetCommandExt15 : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(2098, typeof(XlsbBeginTimelineStylesCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(2097, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
