/*
 * Default value for a web-based data provider that reads, writes and reports its own size.
 */
using System.IO;

namespace CYMENEX.SyvoRia.Import.Xls {
	public interface IXlsWebBasedDataProviderDefaultValue {
		void Read(BinaryReader reader);
		void Write(BinaryWriter writer);
		int GetSize();
	}
}
