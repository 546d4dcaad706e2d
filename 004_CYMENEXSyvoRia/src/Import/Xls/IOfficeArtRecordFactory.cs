/*
 * Factory that builds an OfficeDrawingPartBase from a BinaryReader, a record header and the
 * content builder.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IOfficeArtRecordFactory
	public interface IOfficeArtRecordFactory {
		OfficeDrawingPartBase Create(System.IO.BinaryReader reader, OfficeArtRecordHeader header, XlsContentBuilder contentBuilder);
	}
	#endregion
}
