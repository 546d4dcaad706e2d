/*
 * Keeps all of its base class behaviour, except that GetInstance returns a new object each call.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandContinueFrt : XlsCommandContinueFrtBase {
		public override IXlsCommand GetInstance() {
			return new XlsCommandContinueFrt();
		}
	}
}
