/*
 * Writes the exporter's active slicer cache, which is either pivot based or table based.
 * WriteContentCore opens an outer slicer-cache record, then a definition record that
 * WriteSlicerCacheDefinition leaves open. The pivot table list, the pivot data and the FRT blocks
 * for table caches and hidden empty items are all written inside that definition. The two final
 * EndCommand calls close the definition and then the outer record. Pivot cache IDs come from
 * Exporter.ExportedPivotCacheIds, and -1 is written when there is no entry.
 */
using System.IO;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xlsb
{
    public class SlicerCacheBrtWriter : BrtWriterBase
    {
        public SlicerCacheBrtWriter(XlsbExporter exporter, BinaryWriter streamWriter)
            : base(streamWriter, exporter)
        {
        }

        public SlicerCache ActiveSlicerCache { get { return Exporter.ActiveSlicerCache; } }

        protected override XlsbBeginCommand GetInitialCommand()
        {
            return new XlsbSlicerCacheInitialCommand();
        }

        protected override void WriteContentCore()
        {
            BeginCommand(new XlsbBeginSlicerCacheCommand());
            WriteSlicerCacheDefinition();
            WritePivotSlicerCache();
            WriteSlicerCacheData();
            WriteFRT();
            // The first EndCommand closes the definition record begun in
            // WriteSlicerCacheDefinition, and the second closes the begin-slicer-cache record.
            EndCommand();
            EndCommand();
        }

        private void WriteSlicerCacheDefinition()
        {
            var command = new XlsbBeginSlicerCacheDefinitionCommand();
            command.Name = ActiveSlicerCache.Name;
            // The hierarchy is the field name for pivot caches and the table column's name
            // otherwise.
            var pivotSlicerCache = ActiveSlicerCache as PivotSlicerCache;
            if (pivotSlicerCache != null)
                command.Hierarchy = pivotSlicerCache.FieldName;
            else
                command.Hierarchy = (ActiveSlicerCache as TableSlicerCache).Column.Name;
            // The definition is left open here, and WriteContentCore closes it after the remaining
            // blocks have been written inside it.
            BeginCommand(command);
        }

        private void WritePivotSlicerCache()
        {
            var pivotSlicerCache = ActiveSlicerCache as PivotSlicerCache;
            // A pivot table list record is always written. It holds one entry per referenced pivot
            // table, or has a TablesCount of 0 for table caches and for pivot caches whose
            // PivotTables is null or empty.
            if (pivotSlicerCache != null && pivotSlicerCache.PivotTables != null && pivotSlicerCache.PivotTables.Count > 0)
                WriteSlicerCachePivotTables(pivotSlicerCache.PivotTables);
            else
                WriteCommand(new XlsbSlicerCachePivotTableCommand
                {
                    TablesCount = 0
                });
        }

        private void WriteSlicerCachePivotTables(ReferencedPivotTableCollection pivotTables)
        {
            var command = new XlsbSlicerCachePivotTableCommand();
            // Each pivot table becomes a name and sheet-id entry, in collection order, and
            // TablesCount is then set to match the list length.
            pivotTables.ForEach(pivotTable => command.TableInfos.Add(PivotTableNameAndSheetId.FromPivotTable(pivotTable)));
            command.TablesCount = pivotTables.Count;
            WriteCommand(command);
        }

        private void WriteSlicerCacheData()
        {
            var pivotSlicerCache = ActiveSlicerCache as PivotSlicerCache;
            // Only pivot caches carry data here, so table caches go straight on to the FRT blocks.
            if (pivotSlicerCache == null)
                return;
            // Any Data that is not SlicerCacheData is sent to the OLAP branch.
            var nativeKind = pivotSlicerCache?.Data as SlicerCacheData;
            if (nativeKind != null)
                WriteNativeSlicerCacheItems(nativeKind);
            else
                WriteOlapSlicerCacheInfo(pivotSlicerCache.Data as OlapSlicerCacheData);
        }

        private void WriteNativeSlicerCacheItems(SlicerCacheData data)
        {
            var command = new XlsbSlicerCacheItemsBeginCommand();
            int pivotCacheId;
            command.PivotCacheId = Exporter.ExportedPivotCacheIds.TryGetValue(data.PivotCache, out pivotCacheId) ? pivotCacheId : -1;
            command.SortOrder = data.SortOrder;
            command.CustomListSort = data.CustomListSort;
            // ShowMissing maps to ShowAllItems, and all items go out as a single items record
            // inside this begin record.
            command.ShowAllItems = data.ShowMissing;
            command.CrossFilter = data.CrossFilter;
            BeginCommand(command);
            WriteCommand(new XlsbSlicerCacheItemsCommand { SlicerCacheItems = data.Items });
            EndCommand();
        }

        private void WriteOlapSlicerCacheInfo(OlapSlicerCacheData data)
        {
            int pivotCacheId;
            // The OLAP implementation record wraps the levels block and then the selections block,
            // in that order.
            BeginCommand(new XlsbBeginSlicerOlapImplementationCommand { PivotCacheId = Exporter.ExportedPivotCacheIds.TryGetValue(data.PivotCache, out pivotCacheId) ? pivotCacheId : -1 });
            WriteOlapSlicerCacheLevelsData(data.Levels);
            WriteOlapSliceCacheSelections(data.Selections);
            EndCommand();
        }

        private void WriteOlapSlicerCacheLevelsData(OlapSlicerCacheLevels levels)
        {
            BeginCommand(new XlsbBeginSlicerCacheLevelsDataCommand { LevelsCount = levels.Count });
            foreach (var level in levels)
                WriteOlapSlicerCacheLevelData(level);
            EndCommand();
        }

        private void WriteOlapSlicerCacheLevelData(OlapSlicerCacheLevel level)
        {
            // Each level record encloses a ranges record, which in turn encloses one record per
            // range. The two EndCommand calls close them innermost first.
            BeginCommand(new XlsbSlicerCacheLevelDataCommand { CrossFilter = level.CrossFilter, SortOrder = level.SortOrder, SourceCaption = level.SourceCaption, UniqueName = level.Name, MembersCount = level.Count });
            BeginCommand(new XlsbSlicerCacheRanges());
            foreach (var range in level.Ranges)
                WriteOlapSlicerCacheRange(range);
            EndCommand();
            EndCommand();
        }

        private void WriteOlapSlicerCacheRange(OlapSlicerCacheRange range)
        {
            // Index is the range's starting item and ItemsCount is its item count. The OLAP item
            // records follow as children, and each is written whole.
            BeginCommand(new XlsbSlicerCacheRange { Index = range.StartItem, ItemsCount = range.Items.Count });
            range.Items.ForEach(item => WriteCommand(new XlsbSlicerCacheOlapItemCommand
            {
                Members = item.Members,
                Name = item.MdxName,
                ParentName = item.MdxParentName,
                NoData = item.NoData,
                Title = item.Caption
            }));
            EndCommand();
        }

        private void WriteOlapSliceCacheSelections(OlapSlicerCacheSelections selections)
        {
            // Selections carry only member names and MDX names, without the captions or no-data
            // flags that range items have.
            BeginCommand(new XlsbBeginSlicerCacheSelectionsCommand { SelectionsCount = selections.Count });
            foreach (var selection in selections)
            {
                WriteCommand(new XlsbSlicerCacheSelectionCommand
                {
                    Members = selection.Members,
                    Name = selection.MdxName,
                    ParentName = selection.MdxParentName,
                });
            }
            EndCommand();
        }

        private void WriteFRT()
        {
            WriteTableSlicerCache();
            WriteHideItemsWithNoData();
        }

        private void WriteTableSlicerCache()
        {
            var tableSlicerCache = ActiveSlicerCache as TableSlicerCache;
            // Table caches get an FRT wrapper around a childless begin-table-slicer-cache record,
            // so both are closed right away.
            if (tableSlicerCache != null)
            {
                var version = new FRTProductVersion();
                // This uses the same FileVersion value as the hide-items FRT block below.
                version.FileVersion = 0x0F03;
                BeginCommand(new XlsbFRTBeginCommand { ProductVersion = version });
                var command = new XlsbBeginTableSlicerCacheCommand();
                command.CrossFilter = tableSlicerCache.CrossFilter;
                command.SortOrder = tableSlicerCache.SortOrder;
                command.CustomListSort = tableSlicerCache.CustomListSort;
                // TableId comes from the column's owning table and Column is the column's Id, so
                // the column must belong to a table.
                command.TableId = tableSlicerCache.Column.Table.TableId;
                command.Column = tableSlicerCache.Column.Id;
                BeginCommand(command);
                EndCommand();
                EndCommand();
            }
        }

        private void WriteHideItemsWithNoData()
        {
            if (ActiveSlicerCache.HideItemsWithNoData)
            {
                var command = new XlsbSlicerCacheHideItemWithNoDataCommand();
                // IsNotOlap is set for table caches and for pivot caches with native data. Only
                // OLAP data supplies its HiddenItems list instead.
                if (ActiveSlicerCache as TableSlicerCache != null)
                    command.IsNotOlap = true;
                else
                {
                    var pivotSlicerCache = ActiveSlicerCache as PivotSlicerCache;
                    var olapKind = pivotSlicerCache.Data as OlapSlicerCacheData;
                    if (olapKind != null)
                        command.OlapItems = olapKind.HiddenItems;
                    else
                        command.IsNotOlap = true;
                }
                var version = new FRTProductVersion();
                version.FileVersion = 0x0F03;
                BeginCommand(new XlsbFRTBeginCommand { ProductVersion = version });
                WriteCommand(command);
                EndCommand();
            }
        }
    }
}
