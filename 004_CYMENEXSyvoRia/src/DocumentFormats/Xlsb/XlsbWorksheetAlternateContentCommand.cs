/*
 * Opens a worksheet alternate-content block. It reads and discards a count-prefixed list of 32-bit
 * values, and its own factory recognises only record type 38, as the end command that closes the
 * block.
 */
using System.Diagnostics;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbWorksheetAlternateContentCommand: XlsbBeginCommand {
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			short capFlags = reader.ReadInt16();
			// The count is a short. A count of zero or below reads nothing, and the assert reports
			// that case only in debug builds.
			Debug.Assert(capFlags > 0);
			for(int i = 0; i < capFlags; i++)
				reader.ReadInt32();
		}
		protected override XlsbCommandFactory CreateFactory() {
			var result = new XlsbCommandFactory();
			result.AddCommandInfo(new XlsCommandInfo(38, typeof(XlsbEndCommand)));
			return result;
		}
		#region IXlsbCommand members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#endregion
	}
}
