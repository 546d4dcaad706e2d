/*
 * Writes the document model's external data connections into an XLSB record stream as nested
 * begin/end records. WriteContentCore opens one outer block, and for each connection
 * WriteConnection fills a begin record from the connection's fields and strings, then nests
 * optional child blocks for database, OLAP, web, parameter and text-import settings, followed by a
 * future-record block for version-14 and version-15 extensions. Each BeginCommand here is paired
 * with an EndCommand in the same method, so the record nesting mirrors the call nesting, while
 * WriteCommand emits a lone record with no closing pair. Parameters reach their Visit overloads
 * through double dispatch, and each overload starts from the common record built by
 * PrepareParameterCommand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xlsb {
    /// <summary>
    /// The class implements the parameter visitor itself, so WriteConnectionParameters can pass
    /// this to each parameter and get the matching Visit overload called back on the same writer
    /// and stream.
    /// </summary>
    public class ConnectionsWriter : BrtWriterBase, IConnectionParameterVisitor {
        public ConnectionsWriter(BinaryWriter streamWriter, XlsbExporter exporter) : base(streamWriter, exporter) {}
        /// <summary>
        /// Returns the record that the base writer is given as this part's initial command.
        /// </summary>
        protected override XlsbBeginCommand GetInitialCommand() {
            return new XlsbExternalConnectionsInitialCommand();
        }
        protected override void WriteContentCore() {
            // The outer block is written even when the model has no connections, giving an empty
            // begin/end pair.
            BeginCommand(new XlsbBeginExternalConnectionsCommand());
            foreach(Connection connection in DocumentModel.Connections)
                WriteConnection(connection);
            EndCommand();
        }
        void WriteConnection(Connection connection) {
            XlsbBeginExternalConnectionCommand command = new XlsbBeginExternalConnectionCommand();
            command.LastRefreshedLevel = connection.LastRefreshedLevel;
            command.MinRefreshableLevel = connection.MinRefreshableLevel;
            command.Interval = connection.RefreshInterval;
            command.Flags = connection.Flags;
            command.DBType = (int)connection.DatabaseType;
            command.ReconType = (int)connection.ReconType;
            // The connection ID is not read from the connection. It is looked up in the exporter's
            // Connections map, keyed by this connection object.
            command.ConnectionID = Exporter.Connections[connection];
            command.AuthenticationMethod = (byte)connection.AuthenticationMethod;
            // Optional strings are assigned only when present and stay unset otherwise. The
            // connection name at the next assignments is wrapped unconditionally.
            if (connection.DataFile != null)
                command.DataFile = new XLWideString(connection.DataFile);
            if (connection.ConnectionFile != null)
                command.ConnectionFile = new XLWideString(connection.ConnectionFile);
            if (connection.ConnectionDescription != null)
                command.ConnectionDescription = new XLWideString(connection.ConnectionDescription);
            command.ConnectionName = new XLWideString(connection.Name);
            if (connection.SingleSignOn != null)
                command.SingleSignOn = new XLWideString(connection.SingleSignOn);
            // The begin record is opened only after all of its fields are set. Every child block
            // written before the EndCommand below nests inside this connection.
            BeginCommand(command);
            if (connection.DatabaseProperties != null)
                WriteConnectionDBProperties(connection.DatabaseProperties);
            if (connection.OlapProperties != null)
                WriteConnectionOlapProperties(connection.OlapProperties);
            if (connection.WebProperties != null)
                WriteConnectionWebProperties(connection.WebProperties);
            if (connection.Parameters != null)
                WriteConnectionParameters(connection.Parameters);
            if(connection.TextImportationProperties != null)
                WriteConnectionTextImportationProperties(connection.TextImportationProperties);
            // The future-record block is written only when the version-14 or version-15 predicate
            // finds extension data. A connection with none of that data gets no such block.
            if (ShouldExportFRTConnections(connection))
                WriteFRTConnections(connection);
            EndCommand();
        }
        void WriteConnectionDBProperties(ConnectionDatabaseProperties properties) {
            XlsbECDatabasePropertiesCommand command = new XlsbECDatabasePropertiesCommand();
            command.CommandType = (int)properties.CommandType;
            // A null connection string is replaced with an empty string, so this field is always
            // filled. Command and ServerCommand are set only when present.
            command.ConnectionString = new XLWideString(properties.ConnectionString ?? String.Empty);
            if (properties.Command != null)
                command.Command = new XLWideString(properties.Command);
            if (properties.ServerCommand != null)
                command.ServerCommand = new XLWideString(properties.ServerCommand);
            // This block has no children, so the begin record is closed at once.
            BeginCommand(command);
            EndCommand();
        }
        void WriteConnectionOlapProperties(ConnectionOlapProperties properties) {
            XlsbECOlapPropertiesCommand command = new XlsbECOlapPropertiesCommand();
            command.Flags = properties.Flags;
            command.DrillthroughRows = properties.DrillthroughRows;
            if (properties.LocalConnection != null)
                command.LocalConnection = new XLWideString(properties.LocalConnection);
            BeginCommand(command);
            EndCommand();
        }
        void WriteConnectionWebProperties(ConnectionWebProperties properties) {
            XlsbBeginECWebPropertiesCommand command = new XlsbBeginECWebPropertiesCommand();
            command.HTMLFormatting = (byte)properties.Formatting;
            command.Flags = properties.Flags;
            if (properties.URL != null)
                command.URL = new XLWideString(properties.URL);
            if (properties.WebPost != null)
                command.WebPost = new XLWideString(properties.WebPost);
            if (properties.EditWebPage != null)
                command.EditWebPage = new XLWideString(properties.EditWebPage);
            BeginCommand(command);
            // Web tables nest inside the web-properties block, between its begin and end.
            if(properties.WebTables != null)
                WriteWebTables(properties.WebTables);
            EndCommand();
        }
        void WriteWebTables(List<IWebTable> tables) {
            XlsbBeginECWebTablesCommand beginTableCommand = new XlsbBeginECWebTablesCommand();
            // Count is taken from the list length before any table record is written.
            beginTableCommand.Count = tables.Count;
            BeginCommand(beginTableCommand);
            foreach (IWebTable table in tables) {
                // The reference type picks the record kind. The table is then cast with as to the
                // class for that kind, whose Index or ID supplies the value. Missing writes a
                // record with no payload.
                switch(table.ReferenceType) {
                    case WebTableReferenceType.Index:
                        XlsbECWebTableIndexCommand indexCommand = new XlsbECWebTableIndexCommand();
                        indexCommand.Index = (table as WebTableIndex).Index;
                        WriteCommand(indexCommand);
                        break;
                    case WebTableReferenceType.ID:
                        XlsbECWebTableIDCommand idCommand = new XlsbECWebTableIDCommand();
                        idCommand.Value = (table as WebTableID).ID;
                        WriteCommand(idCommand);
                        break;
                    case WebTableReferenceType.Missing:
                        XlsbECWebTableMissingCommand missingCommand = new XlsbECWebTableMissingCommand();
                        WriteCommand(missingCommand);
                        break;
                }
            }
            EndCommand();
        }
        void WriteConnectionParameters(List<ConnectionParameterBase> parameters) {
            XlsbBeginECParametersCommand beginParametersCommand = new XlsbBeginECParametersCommand();
            beginParametersCommand.Count = parameters.Count;
            BeginCommand(beginParametersCommand);
            // Each parameter calls back into the Visit overload for its own concrete type, and
            // that overload writes one parameter block.
            foreach(ConnectionParameterBase parameter in parameters) 
                parameter.Visit(this);
            EndCommand();
        }
        void WriteConnectionTextImportationProperties(ConnectionTextImportationProperties properties) {
            XlsbBeginECTextImportationPropertiesCommand command = new XlsbBeginECTextImportationPropertiesCommand();
            // ECTxtWizData.FromProperties builds the wizard data from the properties. The
            // version-15 text block below builds its data the same way.
            command.Data = ECTxtWizData.FromProperties(properties);
            command.File = new XLWideString(properties.FileName);
            BeginCommand(command);
            if (properties.FieldInfos != null)
                WriteConnectionTextImportationFieldInfos(properties.FieldInfos);
            EndCommand();
        }
        void WriteConnectionTextImportationFieldInfos(List<ConnectionTextImportationFieldInfo> fieldInfos) {
            XlsbBeginECTextImportationFieldInfosCommand beginCommand = new XlsbBeginECTextImportationFieldInfosCommand();
            beginCommand.Count = fieldInfos.Count;
            BeginCommand(beginCommand);
            // One field-info record is reused for every entry. Each pass overwrites both fields
            // before WriteCommand, so nothing carries over from the previous field.
            XlsbECTextImportationFieldInfoCommand infoCommand = new XlsbECTextImportationFieldInfoCommand();
            foreach(ConnectionTextImportationFieldInfo fieldInfo in fieldInfos) {
                infoCommand.FieldStart = fieldInfo.FieldStart;
                infoCommand.FieldType = (int)fieldInfo.FieldType;
                WriteCommand(infoCommand);
            }
            EndCommand();
        }
        bool ShouldExportFRTConnections(Connection connection) {
            return ShouldExportExternalConnections14(connection) || ShouldExportExternalConnections15(connection);
        }
        /// <summary>
        /// True when Culture or ClientCubeUrn is set, or when calculated members exist. For
        /// example, with Culture and ClientCubeUrn both null but CalculatedMembers non-null, the
        /// negated part is false and the final term makes the result true. With all three null, the
        /// result is false.
        /// </summary>
        bool ShouldExportExternalConnections14(Connection connection) {
            return !(
                connection.Culture == null &&
                connection.ClientCubeUrn == null) ||
                connection.CalculatedMembers != null;
        }
        /// <summary>
        /// True when Flags15 is positive, any of the four properties is set, or SourceCellRange is
        /// set. For example, Flags15 = 0 with everything null gives false, while Flags15 = 1 alone
        /// gives true because the negated conjunction fails. A negative Flags15 counts as unset.
        /// </summary>
        bool ShouldExportExternalConnections15(Connection connection) {
            return !(
               connection.Flags15 <= 0 &&
               connection.DataSourceID == null &&
               connection.DataFeedProperties == null &&
               connection.OLEDBProperties == null &&
               connection.TextProperties15 == null) ||
               connection.SourceCellRange != null;
        }
        /// <summary>
        /// Both predicates are checked again here, so each extension block is written only when it
        /// has data. Version 14 always comes before version 15 inside the shared wrapper, which is
        /// stamped with the exporter's product version.
        /// </summary>
        void WriteFRTConnections(Connection connection) {
            BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
            if (ShouldExportExternalConnections14(connection))
                WriteExternalConnectionProperties14(connection);
            if (ShouldExportExternalConnections15(connection))
                WriteExternalConnectionProperties15(connection);
            EndCommand(); //FRTEnd
        }
        void WriteExternalConnectionProperties14(Connection connection) {
            XlsbBeginExternalConnections14Command command = new XlsbBeginExternalConnections14Command();
            // An empty Culture is treated like null, so both produce the null form. ClientCubeUrn
            // is passed through unchanged, so an empty string stays empty.
            command.Culture = new XLNullableWideString(String.IsNullOrEmpty(connection.Culture) ? null : connection.Culture);
            command.ClientCubeUrn = new XLNullableWideString(connection.ClientCubeUrn);
            BeginCommand(command);
            if (connection.CalculatedMembers != null) 
                WriteCalculatedMembers(connection.CalculatedMembers);
            EndCommand();
        }
        void WriteCalculatedMembers(List<OlapCalculatedMemberExt> members) {
            // The count record is opened with the list length, and each member's block nests
            // inside it.
            BeginCommand(new XlsbBeginOlapCalculatedMembersExtCommand() { Count = members.Count });
            // The member record is reused. FillCalcMemCommand refills it from the current member
            // before it is opened.
            XlsbBeginOlapCalculatedMemberExtCommand memberCommand = new XlsbBeginOlapCalculatedMemberExtCommand();
            foreach (OlapCalculatedMemberExt member in members) {
                FillCalcMemCommand(member.CalculatedMember, memberCommand);
                BeginCommand(memberCommand);
                // Inside each member's block, the version-14 part is written first, then its own
                // version-15 future-record block.
                WriteCalcMemFrt14(member.CalculatedMember);
                WriteCalcMemFrt15(member);
                EndCommand();
            }
            EndCommand();
        }
        void WriteCalcMemFrt15(OlapCalculatedMemberExt member) {
            // Each calculated member gets a separate future-record wrapper that holds exactly one
            // version-15 record.
            BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
            XlsbPivotCacheDefinitionCalculatedMember15Command command = new XlsbPivotCacheDefinitionCalculatedMember15Command();
            command.Measure = member.Measure;
            // The number format is narrowed to a byte for the record field.
            command.NumberFormat = (byte)member.NumberFormat;
            command.MeasureGroup = new XLWideString(member.MeasureGroup);
            WriteCommand(command);
            EndCommand();
        }
        void WriteExternalConnectionProperties15(Connection connection) {
            XlsbBeginExternalConnections15Command command = new XlsbBeginExternalConnections15Command();
            // Flags15 is copied whole. DataSourceID uses the nullable string form, so a null value
            // is written as null rather than as an empty string.
            command.Flags = connection.Flags15;
            command.DataSourceID = new XLNullableWideString(connection.DataSourceID);
            BeginCommand(command);
            // Children are written in a fixed order: OLE DB, data feed, version-15 text, then
            // source range. Each one appears only when its property is non-null.
            if(connection.OLEDBProperties != null)
                WriteOLEDBProperties(connection.OLEDBProperties);
            if (connection.DataFeedProperties != null)
                WriteDataFeedProperties(connection.DataFeedProperties);
            if (connection.TextProperties15 != null)
                WriteTextProperties15(connection.TextProperties15);
            if (connection.SourceCellRange != null)
                WriteRangeProperties15(connection.SourceCellRange);
            EndCommand();
        }
        void WriteOLEDBProperties(ConnectionOLEDBProperties properties) {
            XlsbBeginOLEDBPropertiesCommand beginCommand = new XlsbBeginOLEDBPropertiesCommand();
            // Unlike the database properties above, a null connection string is kept as null here
            // through the nullable string form.
            beginCommand.ConnectionString = new XLNullableWideString(properties.ConnectionString);
            BeginCommand(beginCommand);
            if (properties.DBTables != null)
                WriteOLEDBTables(properties.DBTables);
            // The command text is a single record written after the table list, still inside the
            // OLE DB block.
            if (properties.CommandText != null) {
                XlsbDBCommandCommand commandTextCommand = new XlsbDBCommandCommand();
                commandTextCommand.CommandText = new XLWideString(properties.CommandText);
                WriteCommand(commandTextCommand);
            }
            EndCommand();
        }
        void WriteOLEDBTables(List<string> tables) {
            BeginCommand(new XlsbBeginOLEDBTablesCommand());
            // One table record is reused, and its name is replaced before each write.
            XlsbDBTableCommand dbCommand = new XlsbDBTableCommand();
            foreach(string table in tables) {
                dbCommand.Name = new XLWideString(table);
                WriteCommand(dbCommand);
            }
            EndCommand();
        }
        void WriteDataFeedProperties(ConnectionDataFeedProperties properties) {
            XlsbBeginDataFeedPropertiesCommand beginCommand = new XlsbBeginDataFeedPropertiesCommand();
            beginCommand.ConnectionString = new XLNullableWideString(properties.ConnectionString);
            BeginCommand(beginCommand);
            if (properties.DBTables != null)
                WriteDataFeedDBTables(properties.DBTables);
            EndCommand();
        }
        void WriteDataFeedDBTables(List<string> tables) {
            // Same shape as the OLE DB table list, but it opens a data-feed begin record.
            BeginCommand(new XlsbBeginDataFeedDBTablesCommand());
            XlsbDBTableCommand dbCommand = new XlsbDBTableCommand();
            foreach(string table in tables) {
                dbCommand.Name = new XLWideString(table);
                WriteCommand(dbCommand);
            }
            EndCommand();
        }
        void WriteTextProperties15(ConnectionTextProperties15 properties) {
            XlsbBeginECTextImportationProperties15Command command = new XlsbBeginECTextImportationProperties15Command();
            ConnectionTextImportationProperties textProperties = properties.TextImportationProperties;
            command.Data = ECTxtWizData.FromProperties(textProperties);
            // The version-15 text block reads the nested text-import properties, which must be
            // non-null here because FileName is read from them directly.
            command.File = new XLWideString(textProperties.FileName);
            BeginCommand(command);
            if (textProperties.FieldInfos != null)
                WriteConnectionTextImportationFieldInfos15(textProperties.FieldInfos);
            EndCommand();
            // The headers record is written after the text block is closed, so it is a sibling of
            // that block, not a child. When DataHasHeaders is false, no record is written at all.
            if (properties.DataHasHeaders) {
                XlsbTextProperties15Command propertiesCommand = new XlsbTextProperties15Command();
                propertiesCommand.DataHasHeaders = properties.DataHasHeaders;
                WriteCommand(propertiesCommand);
            }
        }
        void WriteConnectionTextImportationFieldInfos15(List<ConnectionTextImportationFieldInfo> fieldInfos) {
            XlsbBeginECTextImportationFieldInfos15Command beginCommand = new XlsbBeginECTextImportationFieldInfos15Command();
            beginCommand.Count = fieldInfos.Count;
            BeginCommand(beginCommand);
            // As in the earlier field-info list, one record is reused and both of its fields are
            // overwritten before each write.
            XlsbECTextImportationFieldInfo15Command infoCommand = new XlsbECTextImportationFieldInfo15Command();
            foreach (ConnectionTextImportationFieldInfo fieldInfo in fieldInfos) {
                infoCommand.FieldStart = fieldInfo.FieldStart;
                infoCommand.FieldType = (int)fieldInfo.FieldType;
                WriteCommand(infoCommand);
            }
            EndCommand();
        }
        void WriteRangeProperties15(string RangeProperties) {
            XlsbRangeProperties15Command rangePropertiesCommand = new XlsbRangeProperties15Command();
            // The source cell range string becomes the record's SourceName, wrapped as a nullable
            // string.
            rangePropertiesCommand.SourceName = new XLNullableWideString(RangeProperties);
            WriteCommand(rangePropertiesCommand);
        }
        #region IConnectionParameterVisitor
        /// <summary>
        /// A prompt parameter sets no DataType and no value. Only the common fields and an optional
        /// prompt text go out.
        /// </summary>
        public void Visit(ConnectionParameterPrompt prompt) {
            XlsbECParameterCommand command = PrepareParameterCommand(prompt);
            if (prompt.Prompt != null)
                command.Prompt = new XLWideString(prompt.Prompt);
            BeginCommand(command);
            EndCommand();
        }
        public void Visit(ConnectionParameterBoolean booleanParameter) {
            XlsbECParameterCommand command = PrepareParameterCommand(booleanParameter);
            command.DataType = (int)booleanParameter.DataType;
            command.BooleanValue = booleanParameter.Value;
            BeginCommand(command);
            EndCommand();
        }
        public void Visit(ConnectionParameterInteger integerParameter) {
            XlsbECParameterCommand command = PrepareParameterCommand(integerParameter);
            command.DataType = (int)integerParameter.DataType;
            // Integer and double parameters both store their value in NumericValue and differ only
            // in the DataType written.
            command.NumericValue = integerParameter.Value;
            BeginCommand(command);
            EndCommand();
        }
        public void Visit(ConnectionParameterDouble doubleParameter) {
            XlsbECParameterCommand command = PrepareParameterCommand(doubleParameter);
            command.DataType = (int)doubleParameter.DataType;
            command.NumericValue = doubleParameter.Value;
            BeginCommand(command);
            EndCommand();
        }
        public void Visit(ConnectionParameterString stringParameter) {
            XlsbECParameterCommand command = PrepareParameterCommand(stringParameter);
            command.DataType = (int)stringParameter.DataType;
            // The string value is wrapped unconditionally, unlike the optional prompt text.
            command.StringValue = new XLWideString(stringParameter.Value);
            BeginCommand(command);
            EndCommand();
        }
        public void Visit(ConnectionParameterFormula formulaParameter) {
            XlsbECParameterCommand command = PrepareParameterCommand(formulaParameter);
            // A formula parameter writes DataType 0. Its expression is converted into formula
            // bytes using the exporter's XLSB RPN context, and those bytes are stored on the
            // record.
            command.DataType = 0;
            XlsDefinedNameCalculationContext definedNameContext = XlsParsedThingConverter.ToXlsExpression(formulaParameter.FormulaExpression, Exporter.RPNContextXlsb);
            command.FormulaBytes = definedNameContext.ResultFormulaBytes;
            BeginCommand(command);
            EndCommand();
        }
        #endregion
        /// <summary>
        /// Builds a record holding the fields every parameter kind shares: type, auto-refresh, name
        /// and SQL type. Each Visit overload then adds its type-specific data and writes the record
        /// as a begin/end pair.
        /// </summary>
        public XlsbECParameterCommand PrepareParameterCommand(ConnectionParameterBase parameter) {
            XlsbECParameterCommand command = new XlsbECParameterCommand();
            command.ParameterType = (byte)parameter.Type;
            command.AutoRefresh = parameter.AutoRefresh;
            command.Name = new XLWideString(parameter.Name);
            // The SQL data type is narrowed to short for the TypeSQL field.
            command.TypeSQL = (short)parameter.SQLDataType;
            return command;
        }
    }
}
