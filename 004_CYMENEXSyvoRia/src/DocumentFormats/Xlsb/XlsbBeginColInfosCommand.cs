/*
 * Opens a column-info block: its factory maps BrtColInfo records to XlsbColInfoCommand and
 * BrtEndColInfos to XlsbEndCommand, which closes the block. GetInstance returns this same object.
 */
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginColInfosCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory result = new XlsbCommandFactory();
			result.AddCommandInfo(new XlsCommandInfo(RecordType.BrtColInfo, typeof(XlsbColInfoCommand)));
			result.AddCommandInfo(new XlsCommandInfo(RecordType.BrtEndColInfos, typeof(XlsbEndCommand)));
			return result;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
