/*
 * Pivot additional-info record named by a SxDataClass and SxDataType pair; it reads with the
 * content builder, executes, writes and reports its size. SxDataType reuses some codes, such as
 * 0x0005 for both SrcDataFile and Property, so the type alone does not tell records apart.
 */
#region Using Directives

using System.IO;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsPivotAddl
	public interface IXlsPivotAddl {
		SxDataClass DataClass { get; }
		SxDataType DataType { get; }
		void Read(Office.Utils.XlReader reader, XlsContentBuilder contentBuilder);
		void Execute(XlsContentBuilder contentBuilder);
		void Write(BinaryWriter writer);
		int GetSize();
	}
	#endregion
}
