/*
 * Serializes the exporter's active query table as XLSB records. WriteContentCore opens a query
 * table record. It then writes the optional refresh block (columns, deleted names and sort state)
 * and the optional extended-properties block inside that record, and closes it. Each method closes
 * what it opens, so the record nesting follows the call tree.
 */
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using System.IO;

namespace CYMENEX.SyvoRia.Export.Xlsb
{
    public class QueryTableBrtWriter : BrtWriterBase
    {
        QueryTable Table { get; }

        public QueryTableBrtWriter(BinaryWriter streamWriter, XlsbExporter exporter)
            : base(streamWriter, exporter)
        {
            // The table is read once, here in the constructor, so the exporter's ActiveQueryTable
            // must already be the table to write when this writer is created.
            Table = Exporter.ActiveQueryTable;
        }

        protected override XlsbBeginCommand GetInitialCommand()
        {
            return new XlsbQueryTableInitialCommand();
        }

        protected override void WriteContentCore()
        {
            // ConnectionID is looked up in Exporter.Connections by the table's Connection, so that
            // connection must be registered there before this runs.
            var tableCommand = new XlsbBeginQueryTableCommand
            {
                AutoFormatID = Table.AutoFormatId,
                ConnectionID = Exporter.Connections[Table.Connection],
                Name = Table.Name,
            };
            tableCommand.SetFlags(Table);
            BeginCommand(tableCommand);
            // Both blocks are written before EndCommand so that they nest inside the query table
            // record.
            WriteRefreshProperties();
            WriteExtendedProperties();
            EndCommand();
        }

        void WriteRefreshProperties()
        {
            var refreshProperties = Table.RefreshProperties;
            // Without refresh properties, the whole refresh block is left out, including its
            // columns, deleted names and sort state.
            if (refreshProperties == null)
                return;
            // PreserveSortFilterLayout feeds Persist, PersistSort and PersistAutoFilter alike, so
            // these three record flags are always written equal.
            BeginCommand(new XlsbQueryTableRefreshCommand
            {
                FieldIdWrapped = refreshProperties.FieldIdWrapped,
                MinimumVersion = refreshProperties.MinimumVersion,
                NextId = refreshProperties.NextId,
                Persist = refreshProperties.PreserveSortFilterLayout,
                PersistSort = refreshProperties.PreserveSortFilterLayout,
                PersistAutoFilter = refreshProperties.PreserveSortFilterLayout,
                TitlesOld = refreshProperties.HeadersInLastRefresh,
                UnboundColumnsLeftCount = refreshProperties.UnboundColumnsLeftCount,
                UnboundColumnsRightCount = refreshProperties.UnboundColumnsRightCount,
            });
            // WriteColumns and WriteDeletedNames read Table.RefreshProperties directly and are
            // only reached after the null check above.
            WriteColumns();
            WriteDeletedNames();
            WriteSortState(refreshProperties.SortState);
            EndCommand();
        }

        private void WriteColumns()
        {
            BeginCommand(new XlsbBeginQueryTableColumnsCommand
            {
                ColumnsCount = Table.RefreshProperties.Columns.Count
            });
            // One column command is reused for every column. WriteColumn reassigns all seven
            // fields before each write, so no value carries over from the previous column.
            var command = new XlsbQueryTableColumnCommand();
            foreach (var column in Table.RefreshProperties.Columns)
                WriteColumn(column, command);
            EndCommand();
        }

        private void WriteColumn(QueryTableField column, XlsbQueryTableColumnCommand command)
        {
            command.Clipped = column.Clipped;
            command.Name = column.Name;
            command.TableColumnId = column.TableColumnId;
            command.FillFormulas = column.FillFormulas;
            command.FieldId = column.FieldId;
            command.DataBound = column.DataBound;
            command.ContainsRowNumbers = column.ContainsRowNumbers;
            BeginCommand(command);
            EndCommand();
        }

        private void WriteDeletedNames()
        {
            var names = Table.RefreshProperties.DeletedNames;
            // A null or empty list writes no deleted-names block at all, rather than an empty
            // block with a zero count.
            if (names == null || names.Count == 0)
                return;
            BeginCommand(new XlsbBeginQueryTableDeletedNamesCommand
            {
                NamesCount = names.Count
            });
            foreach (var name in names)
            {
                BeginCommand(new XlsbQueryTableDeletedNameCommand { Name = name });
                EndCommand();
            }
            EndCommand();
        }

        void WriteExtendedProperties()
        {
            // The block is written when at least one of Clipped, DrillThrough or SourceDataName is
            // set. Any flag that is unset is then written as false through GetValueOrDefault.
            if (!Table.Clipped.HasValue && !Table.DrillThrough.HasValue && string.IsNullOrEmpty(Table.SourceDataName))
                return;
            BeginCommand(new XlsbFRTBeginCommand
            {
                ProductVersion = new FRTProductVersion { FileVersion = 0x0F03 }
            });
            WriteCommand(new XlsbQueryTableExtendedPropertiesCommand
            {
                Clipped = Table.Clipped.GetValueOrDefault(),
                DrillThrough = Table.DrillThrough.GetValueOrDefault(),
                ConnectionName = Table.SourceDataName,
            });
            EndCommand();
        }
    }
}
