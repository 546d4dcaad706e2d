/*
 * Receives a byte array together with the content builder through PutData.
 */
#region Using Directives


#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsDataCollector
	public interface IXlsDataCollector {
		void PutData(byte[] data, XlsContentBuilder contentBuilder);
	}
	#endregion
}
