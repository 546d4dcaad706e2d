/*
 * Format property that reads from an XlReader, writes, reports its size, and applies itself to an
 * IXFContentReceiver.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXFProperty
	public interface IXFProperty {
		void Read(XlReader reader);
		void Write(System.IO.BinaryWriter writer);
		int GetSize();
		void ApplyContent(IXFContentReceiver contentReceiver);
	}
	#endregion
}
