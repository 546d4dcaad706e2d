/*
 * Binary record command: Read parses it with the content builder, Execute applies it, Write
 * serializes it, GetRecordSize gives its size as a short, and GetInstance returns an IXlsCommand.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsCommand
	public interface IXlsCommand {
		void Read(XlReader reader, XlsContentBuilder contentBuilder);
		void Execute(XlsContentBuilder contentBuilder);
		void Write(System.IO.BinaryWriter writer);
		IXlsCommand GetInstance();
		short GetRecordSize();
	}
	#endregion
}
