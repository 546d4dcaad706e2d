/*
 * Holds an ODBC connection string stored as one segmented Unicode string. It moves that string
 * between the binary record and the DatabaseProperties of a model Connection. Read and Write
 * handle the stream, and ApplyContent and SetFromConnection copy the value to and from the model.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using System.IO;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Model;

	public class XlsExternalConnectionODBCData : IXlsExternalConnectionData
	{
		string connectionString;

		internal string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		public void Read(XlReader reader)
		{
			connectionString = XLUnicodeStringSegmented.FromStream(reader);
		}

		public void ApplyContent(Connection connection)
		{
			// Creates DatabaseProperties when it is missing, so the string always has a place to
			// go.
			if (null == connection.DatabaseProperties)
				connection.DatabaseProperties = new ConnectionDatabaseProperties();
			connection.DatabaseProperties.ConnectionString = connectionString;
		}

		public void Write(BinaryWriter writer)
		{
			// A null string is written as empty, which gives a count of 0 and no pieces.
			XLUnicodeStringSegmented.Write(writer, connectionString ?? string.Empty);
		}

		public int GetSize()
		{
			return XLUnicodeStringSegmented.GetSize(connectionString);
		}

		public void SetFromConnection(Connection connection)
		{
			// Requires connection.DatabaseProperties to be set; if it is null, a
			// NullReferenceException is thrown.
			this.connectionString = connection.DatabaseProperties.ConnectionString;
		}
	}
}
