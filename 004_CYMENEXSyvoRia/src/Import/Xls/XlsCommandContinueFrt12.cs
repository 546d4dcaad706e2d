/*
 * Passes its continuation Data to the builder's data collector when one is set, and otherwise
 * ignores it. GetInstance returns a new object each call.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandContinueFrt12 : XlsCommandContinueFrtBase {
		public override void Execute(XlsContentBuilder contentBuilder) {
			if (contentBuilder.DataCollector != null)
				contentBuilder.DataCollector.PutData(Data, contentBuilder);
		}
		public override IXlsCommand GetInstance() {
			return new XlsCommandContinueFrt12();
		}
	}
}
