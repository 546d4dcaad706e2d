/*
 * Collects the string segments and parameter records of a database query from a BIFF8 stream and
 * turns them into a Connection added to the document. SetStringSegment routes each segment to one
 * of two state machines. The query machine steps through SQL text, ODBC string, web URL, web post
 * body, parameter names and server command. The extension machine, switched on by
 * SetInformationAboutNextRecords, handles table names, text query and OLE DB strings.
 * SetCurrentDbQuery must be called before query segments arrive, because the handlers read
 * currentDbQuery; Build then copies the accumulated text onto the connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using CYMENEX.SyvoRia.Model;
using System.Data.Common;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model.External;
using CYMENEX.SyvoRia.Utils.External;
namespace CYMENEX.SyvoRia.Import.Xls {
    public class XlsConnectionBuilder {
        #region Fields
        /// <summary>
        /// Current step of the query machine; handlers advance it with state++, so the enum order
        /// below is the order in which segments are expected.
        /// </summary>
        DBQueryReadingState state = DBQueryReadingState.Sql;
        DbExtReadingState extState = DbExtReadingState.Tables;
        Connection connection;

        XlsDbQuery currentDbQuery;
        /// <summary>
        /// Counts the segments or parameters received in the current step; it is compared with the
        /// counts in currentDbQuery and reset to 0 on each step change.
        /// </summary>
        int stringCount;
        /// <summary>
        /// Each builder stays null until its first segment arrives, and the matching property then
        /// returns null instead of an empty string.
        /// </summary>
        StringBuilder databaseCommand;
        StringBuilder odbcConnectionString;

        StringBuilder webUrl;
        StringBuilder webQueryStatement;

        StringBuilder serverCommand;
        StringBuilder textQueryConnectionString;
        StringBuilder oleDbConnectionString;
        List<XlsParamQuery> queryParams;
        List<string> paramsName;
        List<XlsQueryParameterInformation> paramsInfo;
        List<string> tableNames;

        /// <summary>
        /// Hints from SetInformationAboutNextRecords about which extension data follows; Build also
        /// uses them to decide which parts to apply.
        /// </summary>
        bool textQuery;
        bool tablesExist;
        short oleDbCount;
        #endregion

        #region Properties
        public string DatabaseCommand { get { return databaseCommand != null ? databaseCommand.ToString() : null; } }
        public string OdbcConnectionString { get { return odbcConnectionString != null ? odbcConnectionString.ToString() : null; } }
        public string WebUrl { get { return webUrl != null ? webUrl.ToString() : null; } }
        public string WebPost { get { return webQueryStatement != null ? webQueryStatement.ToString() : null; } }
        public string ServerCommand { get { return serverCommand != null ? serverCommand.ToString() : null; } }
        public string TextQueryConnectionString { get { return textQueryConnectionString != null ? textQueryConnectionString.ToString() : null; } }
        public string OleDbConnectoinString { get { return oleDbConnectionString != null ? oleDbConnectionString.ToString() : null; } }
        public List<XlsParamQuery> QueryParams { get { return queryParams; } }
        public List<string> ParamsNames { get { return paramsName; } }
        public List<string> TableNames { get { return tableNames; } }

        internal Connection Connection { get { return connection; } }
        #endregion

        #region Methods
        /// <summary>
        /// Once dbExtProccessing is set it stays set, so every later segment goes to the extension
        /// machine.
        /// </summary>
        public void SetStringSegment(string value) {
            if (dbExtProccessing)
                SetStringSegmentDbExt(value);
            else
                SetStringSegmentDbQuery(value);
        }

        public void SetConnection(Connection connection) {
            this.connection = connection;
        }

        public void SetCurrentDbQuery(XlsDbQuery dbQuery) {
            this.currentDbQuery = dbQuery;
        }

        public void SetQueryParametersInfo(List<XlsQueryParameterInformation> paramsInfo) {
            this.paramsInfo = paramsInfo;
        }

        public void SetInformationAboutNextRecords(bool textQuery, bool tablesExist, short oleDbCount) {
            this.textQuery = textQuery;
            this.tablesExist = tablesExist;
            this.oleDbCount = oleDbCount;
            dbExtProccessing = true;
        }

        /// <summary>
        /// Each part is applied only when its query flag is set and its text was received; the
        /// naming, retrieval type, database type and registration steps after the query block run
        /// whether or not a query was set.
        /// </summary>
        public void Build(XlsContentBuilder contentBuilder) {
            if (currentDbQuery != null) {
                if (currentDbQuery.Sql) {
                    if (databaseCommand != null) {
                        // Database properties are created with an SQL command type only when
                        // absent, so properties already on the connection are kept.
                        if (connection.DatabaseProperties == null) {
                            connection.DatabaseProperties = new ConnectionDatabaseProperties();
                            connection.DatabaseProperties.CommandType = DatabaseCommandType.SQL;
                        }
                        connection.DatabaseProperties.Command = databaseCommand.ToString();
                    }
                }
                if (currentDbQuery.SourceType == XlsDbQuerySourceType.ODBC)
                    if (odbcConnectionString != null)
                        connection.DatabaseProperties.ConnectionString = odbcConnectionString.ToString();
                if (currentDbQuery.Web) {
                    if (connection.WebProperties == null)
                        connection.WebProperties = new ConnectionWebProperties();
                    if (webUrl != null)
                        connection.WebProperties.URL = webUrl.ToString();
                    if (webQueryStatement != null)
                        connection.WebProperties.WebPost = webQueryStatement.ToString();
                    connection.WebProperties.TablesOnlyHTML = currentDbQuery.TablesOnlyHTML;
                }
                if (currentDbQuery.ParamCount > 0) {
                    if (paramsName.Count != queryParams.Count && paramsName.Count != paramsInfo.Count)
                        contentBuilder.ThrowInvalidFile("Invalid query parameters data!");
                    BuildQueryParameters();
                }
                if (currentDbQuery.SqlSav)
                    if (serverCommand != null)
                        connection.DatabaseProperties.ServerCommand = serverCommand.ToString();
                if (textQuery)
                    if (textQueryConnectionString != null)
                        connection.ConnectionFile = textQueryConnectionString.ToString();
                // Each table name becomes an entry: an empty name gives WebTableMissing, a number
                // gives WebTableIndex and anything else gives WebTableID, so "Sales,2," yields an
                // ID, index 2 and a missing entry.
                if (tablesExist) {
                    List<IWebTable> tables = new List<IWebTable>();
                    foreach (string name in tableNames) {
                        if (string.IsNullOrEmpty(name))
                            tables.Add(WebTableMissing.Instance);
                        else {
                            int index;
                            if (int.TryParse(name, out index))
                                tables.Add(new WebTableIndex(index));
                            else
                                tables.Add(new WebTableID(name));
                        }
                    }
                    connection.WebProperties.WebTables = tables;
                }
                if (oleDbCount > 0)
                    connection.DatabaseProperties.ConnectionString = oleDbConnectionString.ToString();
            }
            // An unnamed connection gets a name from the content builder; a text connection is
            // then renamed after its import file.
            if (connection.Name == null) {
                contentBuilder.SetConnectionName(connection);
                bool textConnectionHasNoName = connection.DatabaseType == ConnectionDatabaseType.TEXT;
                if (textConnectionHasNoName)
                    RenameTextConnection(contentBuilder);
            }
            // A default retrieval type is stored as RetrieveAsRequired, and a missing database
            // type is taken from the query's source type by a direct enum cast.
            if (connection.ReconType == RetrievingExternalInfoType.Default)
                connection.ReconType = RetrievingExternalInfoType.RetrieveAsRequired;
            if (connection.DatabaseType == ConnectionDatabaseType.None)
                connection.DatabaseType = (ConnectionDatabaseType)currentDbQuery.SourceType;
            contentBuilder.DocumentModel.Connections.AddCore(connection);
        }

        private void RenameTextConnection(XlsContentBuilder contentBuilder) {
            // The first text connection for a file keeps the bare file name and records 1. Later
            // ones append the counter before incrementing it, so the names run data, data1, data2.
            string name = Path.GetFileNameWithoutExtension(connection.TextImportationProperties.FileName);
            int count;
            if (contentBuilder.ConnectionsTextFileNameTable.TryGetValue(name, out count)) {
                name = name + contentBuilder.ConnectionsTextFileNameTable[name]++;
            } else
                contentBuilder.ConnectionsTextFileNameTable.Add(name, 1);
            connection.Name = name;
        }

        /// <summary>
        /// The three lists are matched by index: parameter i takes its value from queryParams, its
        /// name from paramsName and its refresh setting from paramsInfo, so the names and infos
        /// must be at least as long as queryParams.
        /// </summary>
        private void BuildQueryParameters() {
            List<ConnectionParameterBase> parameters = new List<ConnectionParameterBase>();
            ConnectionParameterBase parameter;
            for (int i = 0; i < queryParams.Count; i++) {
                parameter = CreateParameter(queryParams[i]);
                parameter.Name = paramsName[i];
                parameter.AutoRefresh = paramsInfo[i].AutoRefresh;
                parameters.Add(parameter);
            }
            connection.Parameters = parameters;
        }

        /// <summary>
        /// Prompt parameters take the string as prompt text, value parameters pick a typed class by
        /// data type, and reference parameters take a formula; the ODBC data type is copied onto
        /// the result in each case.
        /// </summary>
        private ConnectionParameterBase CreateParameter(XlsParamQuery paramQuery) {
            ConnectionParameterBase parameter = null;
            switch (paramQuery.ParamType) {
                case XlsParamQueryParamType.Prompt:
                    parameter = new ConnectionParameterPrompt() { Prompt = paramQuery.StringValue };
                    break;
                case XlsParamQueryParamType.Value:
                    switch (paramQuery.DataType) {
                        case XlsParamQueryDataType.Double:
                            parameter = new ConnectionParameterDouble() { Value = paramQuery.NumericValue };
                            break;
                        case XlsParamQueryDataType.String:
                            parameter = new ConnectionParameterString() { Value = paramQuery.StringValue };
                            break;
                        case XlsParamQueryDataType.Boolean:
                            parameter = new ConnectionParameterBoolean() { Value = paramQuery.BooleanValue };
                            break;
                        case XlsParamQueryDataType.Integer:
                            parameter = new ConnectionParameterInteger() { Value = paramQuery.IntegerValue };
                            break;
                    }
                    break;
                case XlsParamQueryParamType.Reference:
                    parameter = new ConnectionParameterFormula() { FormulaExpression = paramQuery.Reference };
                    break;
            }
            parameter.SQLDataType = paramQuery.OdbcDataType;
            return parameter;
        }
        #endregion

        #region Parsing Logic from BIFF8

        #region DbQueryReading
        /// <summary>
        /// Dispatches on the current step; once state moves past SqlSav, the default branch throws.
        /// </summary>
        void SetStringSegmentDbQuery(string value) {
            switch (state) {
                case DBQueryReadingState.Sql:
                    SetStringSegmentSql(value);
                    break;
                case DBQueryReadingState.Odbc:
                    SetStringSegmentOdbc(value);
                    break;
                case DBQueryReadingState.Web1:
                    SetStringSegmentWeb1(value);
                    break;
                case DBQueryReadingState.Web2:
                    SetStringSegmentWeb2(value);
                    break;
                case DBQueryReadingState.Params:
                    SetQueryParameterName(value);
                    break;
                case DBQueryReadingState.SqlSav:
                    SetStringSegmentSqlSav(value);
                    break;
                default:
                    throw new Exception("Undefined state");
            }
        }

        /// <summary>
        /// Parameters arrive through this method rather than as string segments. Each one adds to
        /// stringCount, and reaching ParamCount moves the machine past the Params step.
        /// </summary>
        public void SetQueryParameter(XlsParamQuery query) {
            if (queryParams == null)
                queryParams = new List<XlsParamQuery>();
            queryParams.Add(query);
            stringCount++;
            if (stringCount == currentDbQuery.ParamCount) {
                state++;
                stringCount = 0;
            }
        }

        /// <summary>
        /// Appends SQL text until QueryCount segments have been taken. With a QueryCount of 2,
        /// "SELECT " then "* FROM t" give "SELECT * FROM t" and step to Odbc. Without SQL, the
        /// segment is passed on to the next step.
        /// </summary>
        void SetStringSegmentSql(string value) {
            if (currentDbQuery.Sql) {
                if (databaseCommand == null)
                    databaseCommand = new StringBuilder();
                databaseCommand.Append(value);
                stringCount++;
                if (stringCount == currentDbQuery.QueryCount) {
                    state++;
                    stringCount = 0;
                }
            }
            else
                MoveToNextState(value);
        }

        void SetStringSegmentOdbc(string value) {
            if (currentDbQuery.SourceType == XlsDbQuerySourceType.ODBC) {
                if (odbcConnectionString == null)
                    odbcConnectionString = new StringBuilder();
                odbcConnectionString.Append(value);
                stringCount++;
                if (stringCount == currentDbQuery.OdbcCount) {
                    state++;
                    stringCount = 0;
                }
            }
            else
                MoveToNextState(value);
        }

        /// <summary>
        /// The URL uses QueryCount as its segment count, while the post body in Web2 uses WebCount.
        /// </summary>
        void SetStringSegmentWeb1(string value) {
            if (currentDbQuery.Web && currentDbQuery.QueryCount > 0) {
                if (webUrl == null)
                    webUrl = new StringBuilder();
                webUrl.Append(value);
                stringCount++;
                if (stringCount == currentDbQuery.QueryCount) {
                    state++;
                    stringCount = 0;
                }
            }
            else
                MoveToNextState(value);
        }

        void SetStringSegmentWeb2(string value) {
            if (currentDbQuery.Web && currentDbQuery.WebCount > 0) {
                if (webQueryStatement == null)
                    webQueryStatement = new StringBuilder();
                webQueryStatement.Append(value);
                stringCount++;
                if (stringCount == currentDbQuery.WebCount) {
                    state++;
                    stringCount = 0;
                }
            }
            else
                MoveToNextState(value);
        }

        /// <summary>
        /// Names are only appended here; the step ends through SetQueryParameter, not by counting
        /// names.
        /// </summary>
        void SetQueryParameterName(string value) {
            if (currentDbQuery.ParamCount > 0) {
                if (paramsName == null)
                    paramsName = new List<string>();
                paramsName.Add(value);
            }
            else
                MoveToNextState(value);
        }

        /// <summary>
        /// The server command is the last step, and a segment arriving when the query has no SqlSav
        /// flag throws.
        /// </summary>
        void SetStringSegmentSqlSav(string value) {
            if (currentDbQuery.SqlSav) {
                if (serverCommand == null)
                    serverCommand = new StringBuilder();
                serverCommand.Append(value);
                if (stringCount == currentDbQuery.SqlSavCount) {
                    state++;
                    stringCount = 0;
                }
            }
            else
                throw new Exception("Undefined string");
        }

        /// <summary>
        /// Advances one step and re-dispatches the same segment, so a chain of skipped steps ends
        /// at the first step that applies.
        /// </summary>
        void MoveToNextState(string value) {
            state++;
            SetStringSegment(value);
        }
        #endregion

        #region DbExtReading
        /// <summary>
        /// Set by SetInformationAboutNextRecords and never cleared in this class.
        /// </summary>
        bool dbExtProccessing = false;
        void SetStringSegmentDbExt(string value) {
            switch (extState) {
                case DbExtReadingState.Tables:
                    SetTablesStringSegment(value);
                    break;
                case DbExtReadingState.TextQuery:
                    SetTextQueryStringSegment(value);
                    break;
                case DbExtReadingState.OleDb:
                    SetOleDbStringSegment(value);
                    break;
            }
        }

        /// <summary>
        /// Each call replaces tableNames with the comma-split segment; without tables, the segment
        /// moves on to the text query step.
        /// </summary>
        void SetTablesStringSegment(string value) {
            if (tablesExist) {
                tableNames = new List<string>();
                tableNames.AddRange(value.Split(','));
            }
            else
                MoveToNextStateExt(value);
        }

        void SetTextQueryStringSegment(string value) {
            if (textQueryConnectionString == null)
                textQueryConnectionString = new StringBuilder();
            textQueryConnectionString.Append(value);
        }

        void SetOleDbStringSegment(string value) {
            if (oleDbConnectionString == null)
                oleDbConnectionString = new StringBuilder();
            oleDbConnectionString.Append(value);
        }

        /// <summary>
        /// Called only from the Tables step, so it always lands on TextQuery.
        /// </summary>
        void MoveToNextStateExt(string value) {
            extState++;
            SetStringSegmentDbExt(value);
        }
        #endregion

        /// <summary>
        /// Copies the text data onto the connection and switches the extension machine to collect
        /// text query segments.
        /// </summary>
        public void ApplyTextQuery(XlsExternalConnectionTextData textData) {
            textData.ApplyContent(connection);
            extState = DbExtReadingState.TextQuery;
        }
        /// <summary>
        /// Switches to collecting OLE DB connection string segments; the count is stored in
        /// stringCount, but the OLE DB handler appends without checking it.
        /// </summary>
        public void SetOleDbStringCount(short stringCount) {
            this.stringCount = stringCount;
            extState = DbExtReadingState.OleDb;
        }
        #endregion

        #region Types
        enum DBQueryReadingState {
            Sql,
            Odbc,
            Web1,
            Web2,
            Params,
            SqlSav
        }
        enum DbExtReadingState {
            Tables,
            TextQuery,
            OleDb
        }
        #endregion
    }
}
