/*
 * External connection data in the binary format: Read parses it, ApplyContent targets a
 * Connection, SetFromConnection starts from one, and Write with GetSize serializes it.
 */
#region Using Directives

using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsExternalConnectionData
	public interface IXlsExternalConnectionData {
		void Read(XlReader reader);
		void ApplyContent(Connection connection);
		void Write(BinaryWriter writer);
		int GetSize();
		void SetFromConnection(Connection connection);
	}
	#endregion
}
