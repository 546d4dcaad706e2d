/*
 * External connection properties with the same five members as IXlsExternalConnectionData: read,
 * apply to a Connection, set from a Connection, write and report size.
 */
#region Using Directives

using System.IO;

using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsExternalConnectionProperties
	public interface IXlsExternalConnectionProperties {
		void Read(XlReader reader);
		void ApplyContent(Connection connection);
		void Write(BinaryWriter writer);
		int GetSize();
		void SetFromConnection(Connection connection);
	}
	#endregion
}
