/*
 * Factory that creates an IXlsCommand using an XlReader.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsCommandFactory
	public interface IXlsCommandFactory {
		IXlsCommand CreateCommand(XlReader reader);
	}
	#endregion
}
