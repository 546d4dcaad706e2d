/*
 * Writes a connection's query definition into an XLS binary stream as a header record followed by
 * string segments. WriteDbOrParamQuery uses GetDbQuery to build a header saying which strings
 * exist and how many 255-character segments each takes, writes it, and then writes the segments in
 * a fixed order: SQL command, ODBC connection string, web URL and POST data, parameters, and
 * server command. WriteDbQueryExt writes the extended query record and then its dependent records:
 * the web table list, text-import settings and OLE DB connection-string segments. The segment
 * counts written in each header have to match the segments that follow, because every loop emits
 * exactly the count stored in the header. Both public methods share the writer and the formula
 * context passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xls
{
    class XlsConnectionExporter
    {
        /// <summary>
        /// Strings are split into segments of at most this many characters, so a string of n
        /// characters takes ceil(n / 255) segments; 600 characters give 3 segments of 255, 255 and
        /// 90.
        /// </summary>
        const int maxStringSegmentSize = 255;
        #region Fields
        readonly Connection connection;
        readonly BinaryWriter writer;
        readonly XlsRPNContext rpnContext;
        #endregion

        public XlsConnectionExporter(Connection connection, BinaryWriter writer, XlsRPNContext rpnContext)
        {
            this.connection = connection;
            this.writer = writer;
            this.rpnContext = rpnContext;
        }

        #region DbOrParamQuery
        public void WriteDbOrParamQuery()
        {
            XlsCommandDbOrParamQuery author = new XlsCommandDbOrParamQuery();
            author.DbQuery = GetDbQuery(connection);
            author.Write(writer);
            // Each string is written only when the header flags or counts announce it, and in the
            // same order the header fields describe, so the segment stream lines up with the
            // header.
            if (author.DbQuery.Sql)
                WriteStringSegments(author.DbQuery.QueryCount, connection.DatabaseProperties.Command);
            // An ODBC connection string has segments only for ODBC sources with a non-empty
            // string; GetDbQuery leaves OdbcCount at zero otherwise.
            if (author.DbQuery.SourceType == XlsDbQuerySourceType.ODBC && author.DbQuery.OdbcCount > 0)
                WriteStringSegments(author.DbQuery.OdbcCount, connection.DatabaseProperties.ConnectionString);
            if (author.DbQuery.Web)
            {
                string url = connection.WebProperties.URL;
                if (!string.IsNullOrEmpty(url))
                    WriteStringSegments(author.DbQuery.QueryCount, url);
                else
                {
                    // QueryCount then comes from the SQL command, and the reader still expects
                    // that many URL segments, so empty ones are written.
                    for (int i = 0; i < author.DbQuery.QueryCount; i++)
                        WriteStringSegments(1, string.Empty);
                }
                if (author.DbQuery.WebCount > 0)
                    WriteStringSegments(author.DbQuery.WebCount, connection.WebProperties.WebPost);
            }
            // A non-zero ParamCount implies Parameters is non-null. Each parameter is written as
            // its name segment followed by its own parameter-query record, and the two command
            // objects are reused across iterations.
            if (author.DbQuery.ParamCount > 0)
            {
                var paramAuthor = new XlsCommandDbOrParamQuery();
                var paramStringSegmentWriter = new XlsCommandPivotCacheStringSegment();
                foreach (ConnectionParameterBase item in connection.Parameters)
                {
                    paramStringSegmentWriter.Value = item.Name;
                    paramStringSegmentWriter.Write(writer);
                    paramAuthor.ParamQuery = GetParamQuery(item);
                    paramAuthor.Write(writer);
                }
            }
            // The server-side command segments come last, after all parameters.
            if (author.DbQuery.SqlSav)
                WriteStringSegments(author.DbQuery.SqlSavCount, connection.DatabaseProperties.ServerCommand);
        }

        /// <summary>
        /// Segment i covers characters from i*255 up to at most 255 more; a 300-character string
        /// with a count of 2 gives (0,255) and (255,45). An empty string with a count of 1 gives
        /// one empty segment. The count must not exceed ceil(length/255), or the length turns
        /// negative and Substring throws, and a null string throws as well.
        /// </summary>
        void WriteStringSegments(int segmentsCount, string stringToWrite)
        {
            XlsCommandPivotCacheStringSegment stringSegWriter = new XlsCommandPivotCacheStringSegment();
            for (int i = 0; i < segmentsCount; i++)
            {
                int startIndex = i * maxStringSegmentSize;
                int length = Math.Min(maxStringSegmentSize, stringToWrite.Length - startIndex);
                stringSegWriter.Value = stringToWrite.Substring(startIndex, length);
                stringSegWriter.Write(writer);
            }
        }

        XlsDbQuery GetDbQuery(Connection connection)
        {
            XlsDbQuery dbQuery = new XlsDbQuery();
            // The database type is cast straight to the XLS source type, so the two enums must
            // share numeric values.
            dbQuery.SourceType = (XlsDbQuerySourceType)connection.DatabaseType;
            dbQuery.SavePassword = connection.PasswordSaved;
            if (connection.DatabaseProperties != null)
            {
                if (!string.IsNullOrEmpty(connection.DatabaseProperties.Command))
                {
                    dbQuery.Sql = true;
                    // Example: a 510-character SQL command gives ceil(510/255) = 2 segments.
                    dbQuery.QueryCount = (short)Math.Ceiling(connection.DatabaseProperties.Command.Length / (double)maxStringSegmentSize);
                }
                // The ODBC count is only computed for ODBC sources, which matches the check made
                // when the segments are written.
                if (dbQuery.SourceType == XlsDbQuerySourceType.ODBC && !string.IsNullOrEmpty(connection.DatabaseProperties.ConnectionString))
                    dbQuery.OdbcCount = (short)Math.Ceiling(connection.DatabaseProperties.ConnectionString.Length / (double)maxStringSegmentSize);
                if (!string.IsNullOrEmpty(connection.DatabaseProperties.ServerCommand))
                {
                    dbQuery.SqlSav = true;
                    dbQuery.SqlSavCount = (short)Math.Ceiling(connection.DatabaseProperties.ServerCommand.Length / (double)maxStringSegmentSize);
                }
            }
            if (connection.WebProperties != null)
            {
                dbQuery.TablesOnlyHTML = connection.WebProperties.TablesOnlyHTML;
                bool hasURL = !string.IsNullOrEmpty(connection.WebProperties.URL);
                bool hasWebPost = !string.IsNullOrEmpty(connection.WebProperties.WebPost);
                // The Web flag is set whenever web properties exist, even with an empty URL. In
                // that case QueryCount stays as it was, so an empty URL is written as that many
                // empty segments (none when there is no SQL command).
                dbQuery.Web = true;
                if (hasURL)
                    dbQuery.QueryCount = (short)Math.Ceiling(connection.WebProperties.URL.Length / (double)maxStringSegmentSize);
                if (hasWebPost)
                    dbQuery.WebCount = (short)Math.Ceiling(connection.WebProperties.WebPost.Length / (double)maxStringSegmentSize);
            }
            // ParamCount stays zero for a null or empty parameter list, and that keeps the
            // parameter loop in WriteDbOrParamQuery from running.
            if (connection.Parameters != null && connection.Parameters.Count > 0)
                dbQuery.ParamCount = (short)connection.Parameters.Count;
            return dbQuery;
        }

        /// <summary>
        /// Copies the parameter type and SQL data type, then fills the one value field that matches
        /// the kind: the prompt text, a typed constant, or a cell reference compiled through the
        /// formula context. Any kind the switch does not match leaves the defaults. Each branch
        /// casts with "as", so a parameter whose class does not match its Type would throw on
        /// access.
        /// </summary>
        XlsParamQuery GetParamQuery(ConnectionParameterBase param)
        {
            XlsParamQuery paramQuery = new XlsParamQuery();
            paramQuery.ParamType = (XlsParamQueryParamType)param.Type;
            paramQuery.OdbcDataType = param.SQLDataType;
            switch (param.Type)
            {
                case ConnectionParameterType.Prompt:
                    paramQuery.StringValue = (param as ConnectionParameterPrompt).Prompt;
                    break;
                case ConnectionParameterType.Value:
                    ConnectionParameterValue value = param as ConnectionParameterValue;
                    paramQuery.DataType = (XlsParamQueryDataType)value.DataType;
                    switch (value.DataType)
                    {
                        case ConnectionParameterDataType.Double:
                            paramQuery.NumericValue = (value as ConnectionParameterDouble).Value;
                            break;
                        case ConnectionParameterDataType.String:
                            paramQuery.StringValue = (value as ConnectionParameterString).Value;
                            break;
                        case ConnectionParameterDataType.Boolean:
                            paramQuery.BooleanValue = (value as ConnectionParameterBoolean).Value;
                            break;
                        case ConnectionParameterDataType.Integer:
                            paramQuery.IntegerValue = (value as ConnectionParameterInteger).Value;
                            break;
                    }
                    break;
                case ConnectionParameterType.Cell:
                    paramQuery.SetReference((param as ConnectionParameterFormula).FormulaExpression, rpnContext);
                    break;
            }
            return paramQuery;
        }
        #endregion

        #region DbQueryExt
        /// <summary>
        /// Builds and writes the extended query record, then writes any records it announces
        /// through TableNames, TextQuery and OleDbCount, in that order.
        /// </summary>
        public void WriteDbQueryExt()
        {
            XlsCommandDBQueryExt command = new XlsCommandDBQueryExt();
            command.Type = connection.DatabaseType;
            command.Maintain = connection.Maintained;
            command.NewQuery = connection.NewQuery;
            // Web-specific fields are only read for HTML connections, so WebProperties is only
            // dereferenced here for that type.
            if (connection.DatabaseType == ConnectionDatabaseType.HTML)
            {
                command.ImportXmlSource = connection.WebProperties.ImportSourceData;
                command.IsXml = connection.WebProperties.IsXML;
                if (connection.WebProperties.WebTables != null && connection.WebProperties.WebTables.Count > 0)
                    command.TableNames = true;
                command.Formatting = connection.WebProperties.Formatting;
            }
            command.Properties = GetConnectionProperties(connection);
            if (connection.DatabaseType == ConnectionDatabaseType.TEXT)
                command.TextQuery = true;
            command.MinRefreshVersion = connection.MinRefreshableLevel;
            command.RefreshVersion = connection.LastRefreshedLevel;
            command.RefreshInterval = connection.RefreshInterval;
            // Setting OleDbCount to 1 for OLE DB sources is what triggers the connection-string
            // block at the end of this method.
            if (connection.DatabaseType == ConnectionDatabaseType.OLEDB)
                command.OleDbCount = 1;

            if (connection.Parameters != null && connection.Parameters.Count > 0)
            {
                // One information entry is added per parameter, in the same order as the
                // parameters list, carrying its auto-refresh flag and type.
                List<XlsQueryParameterInformation> queryParamInfo = new List<XlsQueryParameterInformation>(connection.Parameters.Count);

                foreach (ConnectionParameterBase param in connection.Parameters)
                {
                    XlsQueryParameterInformation info = new XlsQueryParameterInformation();
                    info.AutoRefresh = param.AutoRefresh;
                    info.Type = param.Type;
                    queryParamInfo.Add(info);
                }
                command.QueryParametersInformation = queryParamInfo;
            }
            command.Write(writer);

            #region Write database query dependent records
            //used for htmlTables
            if (command.TableNames && connection.WebProperties.WebTables.Count > 0)
            {
                // The web tables are joined into one comma-separated string of indexes or IDs; an
                // index of 1 followed by an ID "t2" gives "1,t2". A reference type outside the two
                // cases appends nothing, but its comma is still added.
                XlsCommandConnectionStringSegment commandConnStr = new XlsCommandConnectionStringSegment();
                StringBuilder sb = new StringBuilder();
                foreach (IWebTable iWebTable in connection.WebProperties.WebTables)
                {
                    switch (iWebTable.ReferenceType)
                    {
                        case WebTableReferenceType.Index:
                            sb.Append((iWebTable as WebTableIndex).Index);
                            break;
                        case WebTableReferenceType.ID:
                            sb.Append((iWebTable as WebTableID).ID);
                            break;
                    }
                    sb.Append(",");
                }
                // This drops the trailing comma. It is reached only when at least one table
                // exists, so the builder is never empty here.
                sb.Remove(sb.Length - 1, 1);
                commandConnStr.Value = sb.ToString();
                commandConnStr.Write(writer);
            }

            if (command.TextQuery)
            {
                XlsCommandTextQry commandTextQry = new XlsCommandTextQry();
                commandTextQry.Data = new XlsExternalConnectionTextData();
                // The text-import settings are filled from the connection itself, not from the
                // extended command.
                commandTextQry.Data.SetFromConnection(connection);
                commandTextQry.Write(writer);
            }

            if (command.OleDbCount > 0)
            {
                XlsCommandOleDbConn commandOleDbConn = new XlsCommandOleDbConn();
                commandOleDbConn.Password = connection.PasswordSaved;
                // The OLE DB record announces how many segments follow, and the loop below slices
                // the connection string the same way WriteStringSegments does but uses the
                // connection-string segment record; a 400-character string gives 2 segments of 255
                // and 145.
                short extLength = (short)Math.Ceiling(connection.DatabaseProperties.ConnectionString.Length / (double)maxStringSegmentSize);
                commandOleDbConn.ExtStringNumber = extLength;
                commandOleDbConn.Write(writer);

                XlsCommandConnectionStringSegment commandConnStr = new XlsCommandConnectionStringSegment();
                for (int i = 0; i < extLength; i++)
                {
                    int startIndex = i * maxStringSegmentSize;
                    int length = Math.Min(connection.DatabaseProperties.ConnectionString.Length - startIndex, maxStringSegmentSize);
                    commandConnStr.Value = connection.DatabaseProperties.ConnectionString.Substring(startIndex, length);
                    commandConnStr.Write(writer);
                }
            }
            #endregion
        }

        /// <summary>
        /// Picks a properties type per database type: web for HTML, OLE DB, ADO, and an empty
        /// properties object for every other type. Each is then filled from the connection.
        /// </summary>
        IXlsExternalConnectionProperties GetConnectionProperties(Connection connection)
        {
            IXlsExternalConnectionProperties properties;
            switch (connection.DatabaseType)
            {
                case ConnectionDatabaseType.HTML:
                    properties = new XlsExternalConnectionWebProperties();
                    break;
                case ConnectionDatabaseType.OLEDB:
                    properties = new XlsExternalConnectionOleDbProperties();
                    break;
                case ConnectionDatabaseType.ADO:
                    properties = new XlsExternalConnectionAdoProperties();
                    break;
                default: properties = new XlsExternalConnectionEmptyProperties();
                    break;
            }
            properties.SetFromConnection(connection);
            return properties;
        }
        #endregion
    }
}
