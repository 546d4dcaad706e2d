/*
 * Object sub-record that reads and writes together with its owning IXlsObjData, executes against
 * the content builder, and reports size both as Size and through GetSize with the owner.
 */
#region Using Directives

using System.IO;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsObjRecord
	public interface IXlsObjRecord {
		int Size { get; }
		void Read(BinaryReader reader, IXlsObjData owner);
		void Write(BinaryWriter writer, IXlsObjData owner);
		void Execute(XlsContentBuilder contentBuilder);
		int GetSize(IXlsObjData owner);
	}
	#endregion
}
