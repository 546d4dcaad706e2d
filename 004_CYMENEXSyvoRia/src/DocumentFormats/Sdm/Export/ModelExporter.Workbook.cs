/*
 * Serializes the workbook-level parts of the spreadsheet model into one binary stream through the
 * shared `writer`. It covers reference-tracking R-trees, shared strings, slicers and their caches,
 * the style sheet, timelines and their caches, and the small encoders for strings, colors,
 * variants, ranges, expressions and nullable values that all of them use. Each section writes a
 * count or a flag before its items, so a reader must take fields in exactly this order.
 * Cross-references such as caches, pivot caches and pivot tables are written as sheet ids or
 * indexes into model collections, not inlined. Most optional values write true when present, but
 * WriteCellRange, WriteCellRangeBase and ShouldWriteContent write true when the value is null.
 */
using System;
using System.Text;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using Color = System.Drawing.Color;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model.RTreeContainer;
using CYMENEX.SyvoRia.Utils.Trees;
using CYMENEX.Office.Export.Model;
using CYMENEX.Office.Compatibility;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
    public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, IDrawingEffectVisitor, 
        IColorTransformVisitor, IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor,
        IPathInstructionWalker, IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {

        /// <summary>
        /// Field order is bottom, top, left, right; the reading side must take the four values in
        /// this same sequence.
        /// </summary>
        private void WriteRegionBounds(RegionBounds bounds) {
            writer.Write(bounds.Bottom);
            writer.Write(bounds.Top);
            writer.Write(bounds.Left);
            writer.Write(bounds.Right);
        }

        private void WriteCorners(Corners corners) {
            WriteCorner(corners.Corner1);
            WriteCorner(corners.Corner2);
        }

        /// <summary>
        /// Column comes before row, and each relative flag follows in the same column-then-row
        /// order.
        /// </summary>
        private void WriteCorner(Corner corner) {
            writer.Write(corner.Column);
            writer.Write(corner.Row);
            writer.Write(corner.ColumnIsRelative);
            writer.Write(corner.RowIsRelative);
        }

        /// <summary>
        /// Layout is tree count, then key and tree per item, then an optional block of entries to
        /// restore. When the count is zero the method returns before the restore flag, so an empty
        /// collection is a single int and a reader must not expect the flag.
        /// </summary>
        void ExportStaticReferencesCollection(StaticReferencesCollection collection) {
            writer.Write(collection.Trees.Count);
            if (collection.Trees.Count == 0)
                return;
            foreach (var item in collection.Trees) {
                writer.Write(item.Key);
                WriteStaticReferencesTree(item.Value);
            }
            // A null EntriesToRestore writes only false, while an empty list writes true then 0,
            // so the two stay distinguishable.
            bool hasEntries = collection.EntriesToRestore != null;
            writer.Write(hasEntries);
            if (hasEntries) {
                writer.Write(collection.EntriesToRestore.Count);
                foreach (var item in collection.EntriesToRestore) {
                    WriteRegionBounds(item.Region);
                    WriteIChainPrecedent(item.Value);
                    // Relationship is widened to an int after the region bounds and the precedent
                    // list of each entry.
                    writer.Write((int)item.Relationship);
                }
            }
        }

        /// <summary>
        /// Unlike the static collection there is no early return and no restore block, so the
        /// layout is just count, then key and tree per item; the volatile and shared-formula
        /// collections below use the same layout.
        /// </summary>
        void ExportStaticRelativeReferencesCollection(StaticRelativeReferencesCollection collection) {
            writer.Write(collection.Trees.Count);
            foreach (var item in collection.Trees) {
                writer.Write(item.Key);
                WriteDefinedNameRelativeReferencesTree(item.Value);
            }
        }

        void ExportVolatileReferencesCollection(VolatileReferencesCollection collection) {
            writer.Write(collection.Trees.Count);
            foreach (var item in collection.Trees) {
                writer.Write(item.Key);
                WriteVolatileReferencesTree(item.Value);
            }
        }

        void ExportSharedAndArrayFormulaReferencesCollection(SharedAndArrayFormulaReferencesCollection collection) {
            writer.Write(collection.Trees.Count);
            foreach (var item in collection.Trees) {
                writer.Write(item.Key);
                WriteSharedAndArrayFormulaReferencesTree(item.Value);
            }
        }

        /// <summary>
        /// These plain trees write their element count, then hand the root to WriteRTreeNode, which
        /// lives elsewhere in this class.
        /// </summary>
        void WriteSharedAndArrayFormulaReferencesTree(SharedAndArrayFormulaReferencesTree tree) {
            writer.Write(tree.Count);
            WriteRTreeNode(tree.Root);
        }
        void WriteVolatileReferencesTree(VolatileReferencesTree tree) {
            writer.Write(tree.Count);
            WriteRTreeNode(tree.Root);
        }
        void WriteDefinedNameRelativeReferencesTree(DefinedNameRelativeReferencesTree tree) {
            writer.Write(tree.Count);
            WriteRTreeNode(tree.Root);
        }

        /// <summary>
        /// Static trees use offset nodes, so their root goes through WriteOffsetRTreeNode rather
        /// than WriteRTreeNode.
        /// </summary>
        void WriteStaticReferencesTree(StaticReferencesTree tree) {
            writer.Write(tree.Count);
            WriteOffsetRTreeNode(tree.Root);
        }

        /// <summary>
        /// Recursive pre-order walk. Every node slot writes a presence flag, and a present node
        /// writes a second flag for whether it is an entry carrying a ChainPrecedentList. A null
        /// root writes just false, and an entry writes true, true, its core fields and subtree,
        /// then its value.
        /// </summary>
        void WriteOffsetRTreeNode(Utils.Trees.OffsetNode node) {
            bool notNull = node != null;
            writer.Write(notNull);

            if(notNull) {
                Utils.Trees.OffsetEntry<ChainPrecedentList> entry = node as Utils.Trees.OffsetEntry<ChainPrecedentList>;
                if (entry != null) {
                    writer.Write(true);
                    WriteOffsetRTreeEntry(entry);
                }
                else {
                    writer.Write(false);
                    WriteOffsetRTreeNodeCore(node);
                }
            }
        }
        /// <summary>
        /// The value comes after the core, and the core already recurses into all children, so the
        /// value follows the entry's whole subtree in the stream.
        /// </summary>
        void WriteOffsetRTreeEntry(Utils.Trees.OffsetEntry<ChainPrecedentList> entry) {
            WriteOffsetRTreeNodeCore(entry);
            WriteIChainPrecedent(entry.Value);
        }
        void WriteOffsetRTreeNodeCore(Utils.Trees.OffsetNode node) {
            // Null Children is written as a count of 0, so a reader cannot tell a null child list
            // from an empty one.
            int count = node.Children == null ? 0 : node.Children.Count; 
            writer.Write(count);
            writer.Write(node.LeftMargin);
            writer.Write(node.RightMargin);
            writer.Write(node.TopMargin);
            writer.Write(node.BottomMargin);
            writer.Write(node.AnchorColumnOffset);
            writer.Write(node.AnchorRowOffset);
            writer.Write(node.IsLeaf);
            // Each child goes back through WriteOffsetRTreeNode, so null children are recorded as
            // a single false rather than skipped.
            for (int i = 0; i < count; i++)
                WriteOffsetRTreeNode(node.Children[i]);
        }

        void ExportSharedStrings() {
            WritePartHeader("SharedStrings", 1);
            WriteSharedStrings();
        }

        /// <summary>
        /// Each item starts with its IsPlainText flag. Plain items write only their content. Any
        /// other item is cast to FormattedStringItem, which throws if it is a different type, and
        /// then writes its runs.
        /// </summary>
        void WriteSharedStrings() {
            SharedStringTable table = model.SharedStringTable;
            int itemCount = table.Count;
            writer.Write(itemCount);
            for (int i = 0; i < itemCount; i++) {
                ISharedStringItem item = table[i];
                writer.Write(item.IsPlainText);
                if (item.IsPlainText)
                    WriteUnicodeString(item.Content);
                else {
                    FormattedStringItem formattedItem = (FormattedStringItem)item;
                    int runsCount = formattedItem.RunsCount;
                    writer.Write(runsCount);
                    for (int j = 0; j < runsCount; j++) {
                        FormattedStringItemPart run = formattedItem.Items[j];
                        // The run's Index is written whether or not HasFontProperties is set, so
                        // the reader always consumes both.
                        writer.Write(run.HasFontProperties);
                        writer.Write(run.Index);
                        WriteUnicodeString(run.Content);
                    }
                }
            }
        }

        /// <summary>
        /// No part header is written here. There is one block per sheet in model.Sheets order, each
        /// holding the collection id, a count and the slicers, so the reader ties blocks to sheets
        /// only by position.
        /// </summary>
        void ExportSlicers() {
            for (int i = 0; i < model.Sheets.Count; i++) {
                Worksheet sheet = model.Sheets[i];
                SlicerCollection slicers = sheet.Slicers;
                WritePersistentId(slicers);
                int slicerCount = slicers.Count;
                writer.Write(slicerCount);
                for (int j = 0; j < slicerCount; j++)
                    WriteSlicer(slicers[j]);
            }
        }

        void WriteSlicer(Slicer slicer) {
            WritePersistentId(slicer);
            WriteUnicodeString(slicer.Name);
            // The cache is stored as its position in model.SlicerCaches, which ExportSlicerCaches
            // writes in the same index order.
            writer.Write(model.SlicerCaches.IndexOf(slicer.Cache));
            writer.Write(slicer.Locked);
            writer.Write(slicer.ShowCaption);
            writer.Write(slicer.StartItem);
            writer.Write(slicer.RowHeight);
            writer.Write(slicer.ColumnCount);
            writer.Write(slicer.OlapLevel);
            WriteUnicodeString(slicer.Caption);
            WriteUnicodeString(slicer.StyleName);
            // The host floating object is referenced by its IndexInCollection rather than being
            // written again.
            writer.Write(slicer.FloatingObject.IndexInCollection);
        }

        /// <summary>
        /// Same field order as WriteSlicer, minus the cache index and the floating object index, so
        /// the two layouts are not interchangeable.
        /// </summary>
        void WriteSlicerForHistory(Slicer slicer) {
            WritePersistentId(slicer);
            WriteUnicodeString(slicer.Name);
            writer.Write(slicer.Locked);
            writer.Write(slicer.ShowCaption);
            writer.Write(slicer.StartItem);
            writer.Write(slicer.RowHeight);
            writer.Write(slicer.ColumnCount);
            writer.Write(slicer.OlapLevel);
            WriteUnicodeString(slicer.Caption);
            WriteUnicodeString(slicer.StyleName);
        }

        void ExportSlicerCaches() {
            WritePartHeader("SlicerCache", 1);

            WritePersistentId(model.SlicerCaches);
            int cachesCount = model.SlicerCaches.Count;
            writer.Write(cachesCount);
            for (int i = 0; i < cachesCount; i++)
                WriteSlicerCache(model.SlicerCaches[i]);
        }

        void WriteSlicerCache(SlicerCache cache) {
            WritePersistentId(cache);
            WriteUnicodeString(cache.Name);
            
            // Table-backed caches write true. Every other cache is passed through the
            // PivotSlicerCache overload, and which overload runs is picked from the static type of
            // the argument, so these calls are not recursion.
            TableSlicerCache tableCache = cache as TableSlicerCache;
            bool tableSource = tableCache != null;
            writer.Write(tableSource);
            if(tableSource)
                WriteSlicerCache(tableCache);
            else
                WriteSlicerCache(cache as PivotSlicerCache);
        }

        /// <summary>
        /// The table column is located by worksheet SheetId, the table's index in that worksheet's
        /// Tables, and the column's index in the table. Enums are narrowed to single bytes.
        /// </summary>
        void WriteSlicerCache(TableSlicerCache cache) {
            writer.Write(cache.Column.Table.Worksheet.SheetId);
            writer.Write(cache.Column.Table.Worksheet.Tables.IndexOf(cache.Column.Table));
            writer.Write(cache.Column.Table.Columns.IndexOf(cache.Column));
            writer.Write((byte)cache.SortOrder);
            writer.Write(cache.CustomListSort);
            writer.Write((byte)cache.CrossFilter);
        }

        void WriteSlicerCache(PivotSlicerCache cache) {
            WriteReferencedPivotTables(cache.PivotTables);
            WriteSlicerCacheData(cache.Data);
            WriteUnicodeString(cache.FieldName);
        }

        /// <summary>
        /// Each pivot table is located by its worksheet's SheetId plus its index in that
        /// worksheet's PivotTables. Timeline caches use the same encoding.
        /// </summary>
        void WriteReferencedPivotTables(ReferencedPivotTableCollection tables) {
            WritePersistentId(tables);
            int count = tables.Count;
            writer.Write(count);
            for(int i = 0; i < count; i++) {
                PivotTable table = tables[i];
                writer.Write(table.Worksheet.SheetId);
                writer.Write(table.Worksheet.PivotTables.IndexOf(table));
            }
        }

        /// <summary>
        /// Same dispatch as WriteSlicerCache: true selects the OLAP overload, and anything else is
        /// treated as plain SlicerCacheData.
        /// </summary>
        void WriteSlicerCacheData(ISlicerCacheData data) {
            OlapSlicerCacheData olapData = data as OlapSlicerCacheData;
            bool olapSource = olapData != null;
            writer.Write(olapSource);
            if(olapSource)
                WriteSlicerCacheData(olapData);
            else
                WriteSlicerCacheData(data as SlicerCacheData);
        }

        /// <summary>
        /// The pivot cache is written as its index in model.PivotCaches, followed by the nested
        /// levels and then the selections.
        /// </summary>
        void WriteSlicerCacheData(OlapSlicerCacheData data) {
            WritePersistentId(data);
            writer.Write(model.PivotCaches.IndexOf(data.PivotCache));
            WriteOlapSlicerCacheLevels(data.Levels);
            WriteOlapSlicerCacheSelections(data.Selections);
        }

        void WriteOlapSlicerCacheLevels(OlapSlicerCacheLevels levels) {
            int count = levels.Count;
            writer.Write(count);
            for(int i = 0; i < count; i++)
                WriteOlapSlicerCacheLevel(levels[i]);
        }

        void WriteOlapSlicerCacheLevel(OlapSlicerCacheLevel level) {
            WriteUnicodeString(level.Name);
            WriteUnicodeString(level.SourceCaption);
            // level.Count is its own field, written before and apart from the count that
            // WriteOlapSlicerCacheRanges writes for the ranges.
            writer.Write(level.Count);
            WriteOlapSlicerCacheRanges(level.Ranges);
            writer.Write((byte)level.SortOrder);
            writer.Write((byte)level.CrossFilter);
        }

        void WriteOlapSlicerCacheRanges(OlapSlicerCacheRanges ranges) {
            int count = ranges.Count;
            writer.Write(count);
            for(int i = 0; i < count; i++)
                WriteOlapSlicerCacheRange(ranges[i]);
        }

        void WriteOlapSlicerCacheRange(OlapSlicerCacheRange range) {
            writer.Write(range.StartItem);
            WriteOlapSlicerCacheItems(range.Items);
        }

        void WriteOlapSlicerCacheItems(OlapSlicerCacheItemCollection items) {
            int count = items.Count;
            writer.Write(count);
            for(int i = 0; i < count; i++)
                WriteOlapSlicerCacheItem(items[i]);
        }

        void WriteOlapSlicerCacheItem(OlapSlicerCacheItem item) {
            WriteUnicodeString(item.MdxName);
            WriteUnicodeString(item.MdxParentName);
            WriteUnicodeString(item.Caption);
            writer.Write(item.NoData);
        }

        void WriteOlapSlicerCacheSelections(OlapSlicerCacheSelections selections) {
            int count = selections.Count;
            writer.Write(count);
            for(int i = 0; i < count; i++)
                WriteOlapSlicerCacheSelection(selections[i]);
        }

        void WriteOlapSlicerCacheSelection(OlapSlicerCacheSelection selection) {
            WriteUnicodeString(selection.MdxName);
            WriteUnicodeString(selection.MdxParentName);
        }

        /// <summary>
        /// Non-OLAP data writes its items, then sort order and cross filter as bytes, with the
        /// custom-list and show-missing flags between them.
        /// </summary>
        void WriteSlicerCacheData(SlicerCacheData data) {
            WritePersistentId(data);
            writer.Write(model.PivotCaches.IndexOf(data.PivotCache));
            WriteSlicerCacheItems(data.Items);
            writer.Write((byte)data.SortOrder);
            writer.Write(data.CustomListSort);
            writer.Write(data.ShowMissing);
            writer.Write((byte)data.CrossFilter);
        }

        void WriteSlicerCacheItems(SlicerCacheItemCollection items) {
            WritePersistentId(items);
            int count = items.Count;
            writer.Write(count);
            for(int i = 0; i < count; i++)
                WriteSlicerCacheItem(items[i]);
        }

        void WriteSlicerCacheItem(SlicerCacheItem item) {
            WritePersistentId(item);
            writer.Write(item.ItemIndex);
            writer.Write(item.Selected);
            writer.Write(item.NoData);
        }

        /// <summary>
        /// The style sheet part begins with the default cell format index. Palette, cell styles,
        /// table styles, slicer styles, timeline styles and theme then follow in a fixed order that
        /// the reader must match.
        /// </summary>
        void ExportStyleSheet() {
            WritePartHeader("StyleSheet", 1);
            writer.Write(model.StyleSheet.DefaultCellFormatIndex);
            WritePalette();
            WriteCellStyles();
            WriteTableStyles();
            WriteSlicerStyles();
            WriteTimelineStyles();
            WriteOfficeTheme();
        }

        void WritePalette() {
            CYMENEX.Office.Model.Palette palette = model.StyleSheet.Palette;
            // A non-custom palette writes only false. A custom one writes true then entries 8
            // through 63, which is 56 color records; entries 0 to 7 are never written.
            bool IsCustomPalette = palette.IsCustomIndexedColorTable;
            writer.Write(IsCustomPalette);
            if (!IsCustomPalette)
                return;
            for (int i = 8; i <= 63; i++)
                WriteColor(palette[i]);
        }
        void WriteCellStyles() {
            CellStyleCollection styles = model.StyleSheet.CellStyles;
            WritePersistentId(styles);
            writer.Write(styles.Count);
            // ForEach calls WriteCellStyle once per style after the count, so the count and the
            // number of records agree.
            styles.ForEach(WriteCellStyle);
        }

        void WriteCellStyle(CellStyleBase item) {
            WritePersistentId(item);
            writer.Write(item.IsHidden);
            writer.Write(item.IsBuiltIn);
            writer.Write(item.OutlineLevel);
            writer.Write(item.FormatIndex);
            WriteUnicodeString(item.Name);
            // Built-in styles add BuiltInId and CustomBuiltIn. The reader can decide this from the
            // IsBuiltIn flag already written above.
            if (item.IsBuiltIn) {
                BuiltInCellStyle normalStyle = (BuiltInCellStyle)item;
                writer.Write(normalStyle.BuiltInId);
                writer.Write(normalStyle.CustomBuiltIn);
            }
            else {
                // A non-built-in style with OutlineLevel above zero is cast to OutlineCellStyle
                // and adds the same two fields. Other custom styles end after their name.
                if (item.OutlineLevel > 0) {
                    OutlineCellStyle normalStyle = (OutlineCellStyle)item;
                    writer.Write(normalStyle.BuiltInId);
                    writer.Write(normalStyle.CustomBuiltIn);
                }
            }
        }

        void WriteTableStyles() {
            TableStyleCollection styles = model.StyleSheet.TableStyles;
            WritePersistentId(styles);
            writer.Write(styles.Count);
            styles.ForEach(WriteTableStyle);
        }
        void WriteTableStyle(TableStyle item) {
            WritePersistentId(item);
            // The name id is optional, so a flag comes first and the value is written only when
            // HasValue is true.
            bool hasId = item.Name.Id.HasValue;
            writer.Write(hasId);
            if(hasId)
                writer.Write(item.Name.Id.Value);
            WriteUnicodeString(item.Name.Name);
            writer.Write((int)item.TableType);
            writer.Write(item.IsHidden);

            // Exactly 28 format indexes are always written with no count, so FormatIndexes must
            // hold at least 28 entries.
            for (int i = 0; i < 28; i++)
                writer.Write(item.FormatIndexes[i]);
        }

        /// <summary>
        /// Unlike cell and table styles, slicer and timeline styles carry no persistent ids. The
        /// default style name is written before the count.
        /// </summary>
        void WriteSlicerStyles() {
            SlicerStyleCollection styles = model.StyleSheet.SlicerStyles;
            WriteUnicodeString(styles.DefaultSlicerStyleName);
            writer.Write(styles.Count);
            styles.ForEach(WriteSlicerStyle);
        }

        void WriteSlicerStyle(SlicerStyle item) {
            WriteUnicodeString(item.Name);

            writer.Write(item.Elements.Count);
            item.Elements.ForEach(WriteSlicerStyleElement);
        }

        /// <summary>
        /// Element type is narrowed to a byte, followed by the index of its differential format.
        /// </summary>
        void WriteSlicerStyleElement(SlicerStyleElement element) {
            writer.Write((byte)element.Type);
            writer.Write(element.DifferentialFormatIndex);
        }

        void WriteTimelineStyles() {
            TimelineStyleCollection styles = model.StyleSheet.TimelineStyles;
            WriteUnicodeString(styles.DefaultTimelineStyleName);
            writer.Write(styles.Count);
            styles.ForEach(WriteTimelineStyle);
        }

        void WriteTimelineStyle(TimelineStyle item) {
            WriteUnicodeString(item.Name);

            writer.Write(item.Elements.Count);
            item.Elements.ForEach(WriteTimelineStyleElement);
        }

        void WriteTimelineStyleElement(TimelineStyleElement element) {
            writer.Write((byte)element.Type);
            writer.Write(element.DifferentialFormatIndex);
        }

        void WriteOfficeTheme() {
            // A fresh theme exporter shares this writer, so the theme bytes land directly after
            // the timeline styles.
            SdmThemeExporter exporter = new SdmThemeExporter(model, writer);
            exporter.Export();
        }

        /// <summary>
        /// Mirrors ExportSlicers: one block per sheet in order, each with a collection id, a count
        /// and the timelines, and no part header.
        /// </summary>
        void ExportTimelines() {
            for (int i = 0; i < model.Sheets.Count; i++) {
                Worksheet sheet = model.Sheets[i];
                TimelineCollection timelines = sheet.Timelines;
                WritePersistentId(timelines);
                int timelineCount = timelines.Count;
                writer.Write(timelineCount);
                for (int j = 0; j < timelineCount; j++)
                    WriteTimeline(timelines[j]);
            }
        }

        void WriteTimeline(Timeline timeline) {
            WritePersistentId(timeline);
            WriteUnicodeString(timeline.Name);
            writer.Write(model.TimelineCaches.IndexOf(timeline.Cache));
            writer.Write(timeline.ShowHorizontalScrollbar);
            writer.Write(timeline.ShowTimeLevel);
            writer.Write(timeline.ShowHeader);
            writer.Write(timeline.ShowSelectionLabel);
            // Level and SelectionLevel are written as ints here, while slicer enums are written as
            // bytes.
            writer.Write((int)timeline.Level);
            writer.Write((int)timeline.SelectionLevel);
            writer.Write(timeline.ScrollPosition);
            WriteUnicodeString(timeline.Caption);
            WriteUnicodeString(timeline.StyleName);
            writer.Write(timeline.FloatingObject.IndexInCollection);
        }

        /// <summary>
        /// Matches WriteTimeline without the cache index and the floating object index.
        /// </summary>
        void WriteTimelineForHistory(Timeline timeline) {
            WritePersistentId(timeline);
            WriteUnicodeString(timeline.Name);
            writer.Write(timeline.ShowHorizontalScrollbar);
            writer.Write(timeline.ShowTimeLevel);
            writer.Write(timeline.ShowHeader);
            writer.Write(timeline.ShowSelectionLabel);
            writer.Write((int)timeline.Level);
            writer.Write((int)timeline.SelectionLevel);
            writer.Write(timeline.ScrollPosition);
            WriteUnicodeString(timeline.Caption);
            WriteUnicodeString(timeline.StyleName);
        }

        void ExportTimelineCaches() {
            WritePartHeader("TimelineCache", 1);

            WritePersistentId(model.TimelineCaches);
            int cachesCount = model.TimelineCaches.Count;
            writer.Write(cachesCount);
            for (int i = 0; i < cachesCount; i++)
                WriteTimelineCache(model.TimelineCaches[i]);
        }

        /// <summary>
        /// Order is id, name, referenced pivot tables, state, optional filter, then field name.
        /// </summary>
        void WriteTimelineCache(TimelineCache cache) {
            WritePersistentId(cache);
            WriteUnicodeString(cache.Name);
            WriteReferencedPivotTables(cache.PivotTables);
            WriteTimelineState(cache.State);
            WriteTimelinePivotFilter(cache.Filter);
            WriteUnicodeString(cache.FieldName);
        }

        void WriteTimelineState(TimelineState state) {
            WritePersistentId(state);
            // The state refers to its pivot cache by index in model.PivotCaches, as slicer cache
            // data does.
            writer.Write(model.PivotCaches.IndexOf(state.PivotCache));
            writer.Write(state.MinimalRefreshVersion);
            writer.Write(state.LastRefreshVersion);
            writer.Write(state.SingleRangeFilterState);
            writer.Write((int)state.FilterType);
            WriteTimelineRange(state.Bounds);
            WriteTimelineRange(state.Selection);
        }

        void WriteTimelinePivotFilter(TimelinePivotFilter filter) {
            // A missing filter writes only false. A present filter writes true and its id, and its
            // AutoFilter gets its own nested presence flag.
            bool notNull = filter != null;
            writer.Write(notNull);
            if (!notNull)
                return;
            WritePersistentId(filter);
            WriteUnicodeString(filter.Name);
            WriteUnicodeString(filter.Description);
            notNull = filter.AutoFilter != null;
            writer.Write(notNull);
            if (notNull)
                WritePivotAutoFilter(filter.AutoFilter);
            writer.Write(filter.UseWholeDay);
            writer.Write(filter.FieldIndex);
            writer.Write(filter.FilterId);
        }

        void WriteTimelineRange(TimelineRange range) {
            // Presence here depends on IsDefault rather than null, so a default range writes only
            // false, with no persistent id and no dates.
            bool notNull = !range.IsDefault;
            writer.Write(notNull);
            if (!notNull)
                return;
            WritePersistentId(range);
            writer.Write(range.StartDate);
            writer.Write(range.EndDate);
        }

        void WriteSignature() {
            // The stream starts with the ASCII bytes of this signature with no length written,
            // then version 1 as an int, so the reader must already know how long the signature is.
            byte[] signature = Encoding.ASCII.GetBytes("SpreadsheetDocumentModel");
            writer.Write(signature);
            writer.Write(1);
        }

        /// <summary>
        /// Part headers use the same encoding, for example the ASCII of "StyleSheet" followed by
        /// the int 1.
        /// </summary>
        void WritePartHeader(string signature, int version) {
            byte[] signatureBytes = Encoding.ASCII.GetBytes(signature);
            writer.Write(signatureBytes);
            writer.Write(version);
        }

        void WriteUnicodeString(string text) {
            // The prefix is a byte count of UTF-16 little-endian text, not a character count. Null
            // writes -1, empty writes 0 with no bytes, and "abc" writes 6 followed by six bytes.
            int byteCount = text == null ? -1 : (text.Length > 0 ? Encoding.Unicode.GetByteCount(text) : 0);
            writer.Write(byteCount);
            if(byteCount > 0)
                writer.Write(Encoding.Unicode.GetBytes(text));
        }

        /// <summary>
        /// Slot 0 of the cache is skipped. Count minus one is written and items go from index 1, so
        /// a cache with Count 4 writes 3 and then items 1 to 3, each through its own Write.
        /// </summary>
        void WriteUniqueItemsCache<T>(UniqueItemsCache<T> cache) where T : ISupportsBinaryReadWrite, ISupportsSizeOf, ICloneable<T> {
            int count = cache.Count;
            writer.Write(count - 1);
            for (int i = 1; i < count; i++)
                cache[i].Write(writer);
        }

        /// <summary>
        /// A tag byte selects the payload: 1 numeric, 2 shared-string index as int, 3 inline text,
        /// 4 boolean, 5 error code as a byte. Any other type writes only 0 with no payload.
        /// </summary>
        void WriteVariantValue(VariantValue value) {
            if (value.Type == VariantValueType.Numeric) {
                writer.Write((byte)1);
                writer.Write(value.NumericValue);
            }
            else
                if (value.Type == VariantValueType.SharedString) {
                writer.Write((byte)2);
                writer.Write(value.SharedStringIndexValue.ToInt());
            }
            else
                if (value.Type == VariantValueType.InlineText) {
                writer.Write((byte)3);
                WriteUnicodeString(value.InlineTextValue);
            }
            else
                    if (value.Type == VariantValueType.Boolean) {
                writer.Write((byte)4);
                writer.Write(value.BooleanValue);
            }
            else
                        if (value.Type == VariantValueType.Error) {
                writer.Write((byte)5);
                writer.Write((byte)ErrorConverter.ValueToErrorCode(value));
            }
            else
                writer.Write((byte)0);
        }

        /// <summary>
        /// Tags are 0 empty, 1 known color as a short, 2 named color by name, 3 ARGB int.
        /// IsKnownColor is tested before IsNamedColor because known colors also report as named in
        /// System.Drawing, so tag 2 only ever holds other named colors.
        /// </summary>
        void WriteColor(Color color) {
            if (color.IsEmpty)
                writer.Write((byte)0);
            else
                if (color.IsKnownColor) {
                    writer.Write((byte)1);
                    writer.Write((short)(int)color.ToKnownColor());
                }
                else
                    if (color.IsNamedColor) {
                    writer.Write((byte)2);
                    WriteUnicodeString(color.Name);
                }
                else {
                    writer.Write((byte)3);
                    writer.Write(color.ToArgb());
                }
        }

        void WriteCellRangeWithSheet(CellRange range) {
            // range.Worksheet is read before WriteCellRange writes its null flag, so the caller
            // must pass a non-null range.
            writer.Write(range.Worksheet.SheetId);
            WriteCellRange(range);
        }

        void WriteCellRange(CellRange range) {
            // Here the flag is true for null, the opposite of the presence flags used elsewhere. A
            // non-null range then writes its two corners through their own Write.
            bool isNull = range == null;
            writer.Write(isNull);
            if (isNull)
                return;
            range.TopLeft.Write(writer);
            range.BottomRight.Write(writer);
        }

        void WriteCellRangeBase(CellRangeBase range) {
            bool isNull = range == null;
            writer.Write(isNull);
            if (isNull)
                return;
            // AreasCount comes first, then each area through WriteCellRange, so every area also
            // carries its own null flag.
            writer.Write(range.AreasCount);
            foreach (CellRange area in range.GetAreasEnumerable())
                WriteCellRange(area);
        }

        void WriteExpressionBinary(ParsedExpression expression) {
            // Null or empty expressions write just 0. Otherwise the model's RPN context turns the
            // expression into bytes, which are written with a length prefix, and a zero-length
            // result also writes only 0.
            if (ParsedExpression.IsNullOrEmpty(expression))
                writer.Write(0);
            else {
                byte[] preparedData = model.DataContext.RPNContext.ExpressionToBinary(expression);
                writer.Write(preparedData.Length);
                if (preparedData.Length != 0)
                    writer.Write(preparedData);
            }
        }

        void WriteNullableExpressionBinary(ParsedExpression expression) {
            // The leading flag keeps null (false) apart from an empty expression, which writes
            // true then a length of 0.
            writer.Write(expression != null);
            if (expression != null)
                WriteExpressionBinary(expression);
        }

        /// <summary>
        /// Writes id, optional expression, cached value, then the TempBody string, in that order.
        /// </summary>
        void WriteFormulaData(FormulaData formulaData) {
            WritePersistentId(formulaData);
            WriteNullableExpressionBinary(formulaData.Expression);
            WriteVariantValue(formulaData.CachedValue);
            WriteUnicodeString(formulaData.TempBody);
        }

        void WriteByteArray(byte[] array) {
            // An empty array writes true then 0, which keeps it distinct from null, which writes
            // only false.
            bool notNull = array != null;
            writer.Write(notNull);
            if(notNull) {
                writer.Write(array.Length);
                writer.Write(array);
            }
        }

        void WriteIntArray(int[] array) {
            bool notNull = array != null;
            writer.Write(notNull);
            if (notNull) {
                writer.Write(array.Length);
                for (int i = 0; i < array.Length; i++)
                    writer.Write(array[i]);
            }
        }

        void WriteIntNullableArray(int?[] array) {
            bool notNull = array != null;
            writer.Write(notNull);
            if (notNull) {
                writer.Write(array.Length);
                // Each element carries its own presence flag, so null slots keep their positions
                // and the array length is preserved.
                for (int i = 0; i < array.Length; i++) {
                    int? item = array[i];
                    writer.Write(item != null);
                    if (item != null)
                        writer.Write(item.Value);
                }
            }
        }

        /// <summary>
        /// These nullable helpers all write a presence flag and then the value only when there is
        /// one.
        /// </summary>
        void WriteNullableBool(bool? value) {
            writer.Write(value != null);
            if (value != null)
                writer.Write(value.Value);
        }
        void WriteNullableFloat(float? value) {
            writer.Write(value != null);
            if (value != null)
                writer.Write(value.Value);
        }

        void WriteNullableInt(int? value) {
            writer.Write(value != null);
            if (value != null)
                writer.Write(value.Value);
        }

        void WriteNullableLong(long? value) {
            writer.Write(value != null);
            if (value != null)
                writer.Write(value.Value);
        }
        /// <summary>
        /// Writes true when obj is null and returns whether the caller should go on to write the
        /// object's content.
        /// </summary>
        bool ShouldWriteContent(object obj) {
            bool isNull = obj == null;
            writer.Write(isNull);
            return !isNull;
        }
    }
}
