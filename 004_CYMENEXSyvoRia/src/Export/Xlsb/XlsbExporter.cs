/*
 * Writes a workbook model into a binary spreadsheet package. Each binary part comes from a
 * callback that writes records through a BinaryWriter, and AddBinaryPackage deflates, counts and
 * checksums those bytes before storing them in the package. AddPackageContents drives the whole
 * export in a fixed order, and clipboard mode skips tables, connections, pivots, slicers, VBA and
 * similar parts. Many Add methods first set shared active state on the exporter, such as the
 * sheet, table, query table or pivot cache, and then pass a method group whose record writer reads
 * that state. As parts are added, they fill relation collections and the overridden content-type
 * map, which are serialized near the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Versioning;
using System.Xml;
using System.Xml.XPath;
using CYMENEX.Localization;
using CYMENEX.Office.Model;
using CYMENEX.Sparkline.Core.CustomFunctions;
using CYMENEX.Office;
using CYMENEX.Office.Core;
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Exceptions;
using CYMENEX.DataAccess.Native.ExpressionEditor;
using CYMENEX.DataAccess.Native.CellValueConverters;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Export.Xlsb.Utils;
using CYMENEX.SyvoRia.Model;
using ConnectionType = CYMENEX.SyvoRia.Model.ConnectionType;
using Path = System.IO.Path;
using CYMENEX.SyvoRia.Model.Printing;
using CYMENEX.SyvoRia.Model.Metadata;
using CYMENEX.SyvoRia.Services;
using MDataTable = CYMENEX.Data.DataTable;
using CYMENEX.SyvoRia.DocumentFormats.OpenXml.Utils;

namespace CYMENEX.SyvoRia.Export.Xlsb {
    /// <summary>
    /// Relation-based exporter that keeps relation and content-type parts in XML while writing most
    /// content parts as ".bin" record streams, overriding the part writers and content types for
    /// that.
    /// </summary>
    public class XlsbExporter : RelationBasedExporter {
        /// <summary>
        /// Shared product version value built once by the property initializer; because there is no
        /// setter, every read returns the same instance.
        /// </summary>
        public static FRTProductVersion ProductVersion { get; } = new FRTProductVersion { FileProduct = FrtProductType.Excel, FileVersion = 0x0e02 };

        /// <summary>
        /// Package path of the custom XML part holding custom in-place cell editors; it is also
        /// added to CustomXmlFileNames with a leading slash.
        /// </summary>
        const string CustomInplaceEditorsFileName = "customXML/customInplaceEditors.xml";
        /// <summary>
        /// Workbook-wide numbering for comments parts, incremented before use: the first sheet with
        /// comments gets comments1.bin and the next gets comments2.bin, whatever sheets they belong
        /// to.
        /// </summary>
        int commentCounter;

        public Dictionary<string, string> BinaryIndexNamesTable { get; } = new Dictionary<string, string>();

        internal Dictionary<int, BinaryIndexesBuilder> IndexesBuilders { get; } = new Dictionary<int, BinaryIndexesBuilder>();

        public Dictionary<PivotCondFmtKey, Guid> PivotCondFmtTable { get; } = new Dictionary<PivotCondFmtKey, Guid>();

        /// <summary>
        /// The binary formula context is built from the workbook's data context before any part is
        /// written, and OleObjectRange starts cleared.
        /// </summary>
        public XlsbExporter(DocumentModel workbook, XlsbDocumentExporterOptions options)
            : base(workbook, options) {
            rpnContextXlsb = new XlsbRPNContext(workbook.DataContext);
            OleObjectRange = null;
        }

        /// <summary>
        /// Re-exposes the base options with the binary options type; the cast holds because the
        /// constructor only accepts XlsbDocumentExporterOptions.
        /// </summary>
        public new XlsbDocumentExporterOptions Options { get { return (XlsbDocumentExporterOptions)base.Options; } }
        /// <summary>
        /// Extension the base class uses when it builds part file names for this format.
        /// </summary>
        protected override string FileFormatExtension { get { return "bin"; } }
        protected override string WorksheetContentType { get { return "application/vnd.ms-excel.worksheet"; } }
        protected override string ChartsheetContentType { get { return "application/vnd.ms-excel.chartsheet"; } }

        internal string ExportingSheetIndex { get; set; }

        readonly XlsbRPNContext rpnContextXlsb;
        internal XlsbRPNContext RPNContextXlsb { get { return rpnContextXlsb; } }

        internal int ActiveXControlCounter { get; set; }
        protected internal CellRangeInfo OleObjectRange { get; set; }
        internal short DefaultRowHeightInTwips { get; set; }

        /// <summary>
        /// The streams are chained as writer, byte counter, CRC-32, deflate and then the chunked
        /// memory stream, so one pass yields the uncompressed size, the CRC of the uncompressed
        /// bytes and the deflated data.
        /// </summary>
        public void AddBinaryPackage(string fileName, Action<BinaryWriter> export)
        {
            using (ChunkedMemoryStream stream = new ChunkedMemoryStream())
            {
                int sourceSize;
                int sourceCrc;
                using (DeflateStream deflateStream = new DeflateStream(stream, CompressionMode.Compress))
                {
                    using (Crc32Stream crc32Stream = new Crc32Stream(deflateStream))
                    {
                        using (ByteCountStream byteCountStream = new ByteCountStream(crc32Stream))
                        {
                            using (BinaryWriter writer = new BinaryWriter(byteCountStream))
                            {
                                // The callback writes the whole part and often reads the active
                                // sheet, table or cache that the caller set just before.
                                export(writer);
                                writer.Flush();
                            }
                            // Read after the writer is disposed so every flushed byte has been
                            // counted; this is the uncompressed length, not the deflated one.
                            sourceSize = byteCountStream.WriteCheckSum;
                        }
                        // The CRC is taken over the uncompressed bytes, which is the checksum zip
                        // entries record next to deflated data.
                        sourceCrc = (int)crc32Stream.WriteCheckSum;
                    }
                }

                // Rewinds so the package reads the deflated bytes from the start; the deflate
                // stream has been disposed by now, so its final block is written.
                stream.Seek(0, SeekOrigin.Begin);
                CompressedStream compressedStream = new CompressedStream();
                compressedStream.UncompressedSize = sourceSize;
                compressedStream.Crc32 = sourceCrc;
                compressedStream.Stream = stream;

                // The package receives the size, CRC and already-deflated data together; this call
                // sits inside the using block because the memory stream is disposed when the block
                // ends.
                Package.AddCompressed(fileName, string.Empty, Builder.Now, compressedStream);
            }
        }
        
        /// <summary>
        /// Most content parts come before the workbook relations and [Content_Types].xml parts
        /// because the Add methods register relations and content-type overrides as they run. Pivot
        /// tables are added before PreparePivotCacheIds and the pivot cache parts, and styles come
        /// before the workbook part.
        /// </summary>
        protected override void AddPackageContents() {
            AddBinaryPackage("xl\\styles.bin", ExportStyles);
            ExportOfficeThemes();
            AddBinaryPackage("xl\\workbook.bin", ExportWorkbook);
            AddDocumentApplicationPropertiesContent();
            AddDocumentCorePropertiesContent();
            AddDocumentCustomPropertiesContent();
            AddSharedStringPackageContent();
            AddSheetsPackageContent(new XlsbSheetContentExportVisitor(this));
            AddPersonsPackageContent();
            AddCalculationChainPackageContent();
            AddExternalReferencesPackageContent();
            // In clipboard mode, tables, connections, query tables, metadata, XML maps and VML
            // drawings are left out of the package.
            if (!Options.ClipboardMode) {
                AddTablesPackageContent();
                AddConnectionsPackageContent();
                AddQueryTablesPackageContent();
                AddMetadataPackageContent();
                AddXmlMapsPackageContent();
                AddVmlDrawingPackageContent();
            }
            AddDrawingPackageContent();
            AddChartsPackageContent();
            AddChartsExPackageContent();
            AddChartUserShapesContent();
            if (!Options.ClipboardMode) {
                AddPivotTablesPackageContent();
                // Numbers the pivot caches that slicers and timelines reference, after the pivot
                // table parts and before the cache parts are written.
                PreparePivotCacheIds();
                AddPivotCachesPackageContent();
                AddSlicerCachesPackageContent();
                AddSlicerPackageContent();
                AddTimelineCachesPackageContent();
                AddTimelinePackageContent();
                AddVbaProjectContent();
                AddVolatileDependenciesPackageContent();
                AddCustomXmlPackageContent();
                AddCustomXmlPartsContent();
                AddCustomUIXmlPackageContent();
                AddCustomDataPackagesContent();
                AddDataModelPackageContent();
            }
            AddActiveXPackageContent();
            AddActiveXPackageBinaryContent();
            AddActiveXRelationsPackageContent();
            AddSmartArtPackagesContent();
            AddSmartArtRelationsPackageContent();
            AddPackageContent("_rels\\.rels", ExportPackageRelations());
            AddPackageContent("[Content_Types].xml", ExportContentTypes());
            AddPackageContent("xl\\_rels\\workbook.bin.rels", ExportWorkbookRelations());
            AddWorksheetRelationsPackageContent();
            if (!Options.ClipboardMode)
                AddTableRelationsPackageContent();
            AddDrawingRelationsPackageContent();
            AddChartRelationsPackageContent();
            AddPrinterSettingsContent();
        }

        /// <summary>
        /// VML drawings are never exported in clipboard mode, whatever the base class decides.
        /// </summary>
        protected internal override bool ShouldExportVmlDrawing(Worksheet sheet)
        {
            return !Options.ClipboardMode && base.ShouldExportVmlDrawing(sheet);
        }

        protected internal override void AddCalculationChainPackageContentCore()
        {
            AddBinaryPackage("xl\\calcChain.bin", ExportCalculationChain);
        }

        /// <summary>
        /// A null index collection and an empty one both mean there are no shared strings, so no
        /// part and no write happen.
        /// </summary>
        protected internal override void AddSharedStringPackageContentCore() {
            if (ExportStyleSheet.SharedStringsIndicies == null || ExportStyleSheet.SharedStringsIndicies.Count == 0)
                return;
            AddBinaryPackage("xl\\sharedStrings.bin", ExportSharedStrings);
        }

        protected internal void ExportSharedStrings(BinaryWriter writer) {
            SharedStringsBrtWriter brtWriter = new SharedStringsBrtWriter(writer, this);
            brtWriter.WriteContent();
        }
        /// <summary>
        /// The table's path must already be in TablePathsTable under its name, or the lookup
        /// throws. The table is made active before writing because TableBrtWriter reads it, and its
        /// query tables are handled afterwards.
        /// </summary>
        protected internal override void AddTablePackageContent(Table table)
        {
            string tablePath = TablePathsTable[table.Name];
            SetActiveTable(table);
            AddBinaryPackage(tablePath, ExportTableContent);
            PopulateQueryTables(table);
        }
        protected internal override string ContentTypeString { get { return "application/vnd.ms-excel.table"; } }

        protected internal void ExportTableContent(BinaryWriter writer)
        {
            TableBrtWriter brtWriter = new TableBrtWriter(writer, this);
            brtWriter.WriteContent();
        }

        /// <summary>
        /// True only for query-backed tables whose QueryTableContentId is a valid index into the
        /// sheet's QueryTables; for example, id 2 on a sheet with two query tables gives false.
        /// </summary>
        protected internal override bool NeedTableRelations(Table table) {
            return table.TableType == TableType.QueryTable && table.QueryTableContentId >= 0 && table.QueryTableContentId < table.Worksheet.QueryTables.Count;
        }
        /// <summary>
        /// ActiveQueryTable is set first because the writer reads it; the path must have been
        /// registered earlier by PopulateQueryTable.
        /// </summary>
        protected internal override void AddQueryTablePackageContent(QueryTable queryTable) {
            ActiveQueryTable = queryTable;
            AddBinaryPackage(QueryTablePathsTable[queryTable], ExportQueryTableContent);
        }
        protected internal void ExportQueryTableContent(BinaryWriter writer) {
            QueryTableBrtWriter brtWriter = new QueryTableBrtWriter(writer, this);
            brtWriter.WriteContent();
        }
        /// <summary>
        /// Query table parts are numbered workbook-wide with a pre-incremented counter, so the
        /// first is queryTable1.bin. Each call registers the sheet relation (a path relative to the
        /// tables folder), the package path keyed by the query table object, and a content-type
        /// override. Registering the same query table twice throws from Dictionary.Add.
        /// </summary>
        protected override void PopulateQueryTable(OpenXmlRelationCollection relations, int queryTableIndex) {
            QueryTableCounter++;
            string constQueryTableFileName = string.Format("queryTable{0}.bin", QueryTableCounter);
            string constQueryTableRelativePath = "../queryTables/" + constQueryTableFileName;
            string constQueryTableRelationId = GenerateIdByCollection(relations);
            OpenXmlRelation constQueryTableRelation = new OpenXmlRelation(constQueryTableRelationId, constQueryTableRelativePath, RelsQueryTablesNamespace);
            relations.Add(constQueryTableRelation);
            string queryTableFilePath = "xl\\queryTables\\" + constQueryTableFileName;
            QueryTablePathsTable.Add(ActiveWorksheet.QueryTables[queryTableIndex], queryTableFilePath);
            Builder.OverriddenContentTypes.Add("/xl/queryTables/" + constQueryTableFileName, "application/vnd.ms-excel.queryTable");
        }
        protected internal override bool ShouldExportVbaProject() {
            return !Workbook.VbaProjectContent.IsEmpty;
        }
        /// <summary>
        /// The helper turns each project item into one or more entries, and all entries become
        /// streams in a single structured storage. The result wraps the written buffer without
        /// copying it, and the Length bound trims the unused capacity that GetBuffer also returns.
        /// </summary>
        protected internal override Stream ExportVbaProject() {
            List<VbaProjectEntry> vbaProject = new List<VbaProjectEntry>();
            foreach (VbaProjectItem item in Workbook.VbaProjectContent.Items)
                VbaProjectExportHelper.ExportVbaProjectItem(vbaProject, item.StreamName, item.Data);
            using (MemoryStream vbaProjectStream = new MemoryStream()) {
                CYMENEX.Utils.StructuredStorage.Writer.StructuredStorageWriter writer = new CYMENEX.Utils.StructuredStorage.Writer.StructuredStorageWriter();
                foreach (VbaProjectEntry item in vbaProject)
                    writer.AddStreamDirectoryEntry(item.StreamName, item.Writer);
                writer.Write(vbaProjectStream);
                return new MemoryStream(vbaProjectStream.GetBuffer(), 0, (int)vbaProjectStream.Length);
            }
        }
        /// <summary>
        /// Writes nothing, so form control property parts are not produced by this exporter.
        /// </summary>
        protected internal override void AddFormControlPropertiesPackageContent() {
        }
        /// <summary>
        /// Runs only when the active sheet has comments and clipboard mode is off; the relation and
        /// content type are registered before the part is written.
        /// </summary>
        protected internal void AddCommentsContent() {
            if (ActiveWorksheet.Comments.Count == 0 || Options.ClipboardMode)
                return;
            string fileName = PopulateCommentRelation();
            AddBinaryPackage(fileName, ExportComments);
        }
        /// <summary>
        /// The relation id comes from the sheet's own relations, so it is unique within that sheet,
        /// while the file number is workbook-wide. For example, a second commented sheet gets
        /// xl\comments2.bin with the target "../comments2.bin". The active sheet's name must
        /// already be a key of SheetRelationsTable.
        /// </summary>
        protected internal string PopulateCommentRelation() {
            OpenXmlRelationCollection relations = SheetRelationsTable[ActiveWorksheet.Name];
            string relationId = GenerateIdByCollection(relations);
            commentCounter++;
            string fileName = String.Format("comments{0}.bin", commentCounter);
            string relativePath = "../" + fileName;
            relations.Add(new OpenXmlRelation(relationId, relativePath, RelsCommentsNamespace));
            Builder.OverriddenContentTypes.Add("/xl/" + fileName, "application/vnd.ms-excel.comments");
            return "xl\\" + fileName;
        }
        protected internal void ExportComments(BinaryWriter writer) {
            CommentsBrtWriter commentWriter = new CommentsBrtWriter(this, writer, ActiveWorksheet);
            commentWriter.WriteContent();
        }

        protected internal void AddConnectionsPackageContent()
        {
            if (!ShouldExportConnections())
                return;
            // Runs the base preparation step before the connections part is written.
            BeforeExportConnections();
            AddBinaryPackage("xl\\connections.bin", ExportConnections);
        }
        protected internal void ExportConnections(BinaryWriter writer)
        {
            ConnectionsWriter connectionsWriter = new ConnectionsWriter(writer, this);
            connectionsWriter.WriteContent();
        }

        protected internal void AddMetadataPackageContent()
        {
            if (!ShouldExportMetadata())
                return;
            AddBinaryPackage("xl\\metadata.bin", ExportMetadata);
        }
        /// <summary>
        /// Metadata is kept as raw bytes, and a null or zero-length array means no part and no
        /// workbook relation.
        /// </summary>
        protected internal bool ShouldExportMetadata()
        {
            return Workbook.MetadataBinaryContent != null && Workbook.MetadataBinaryContent.Length != 0;
        }
        protected internal void ExportMetadata(BinaryWriter writer)
        {
            // Copies the stored bytes verbatim, with no records built here.
            writer.Write(Workbook.MetadataBinaryContent);
        }

        protected internal virtual void ExportStyles(BinaryWriter writer)
        {
            StylesheetBrtWriter brtWriter = new StylesheetBrtWriter(writer, this);
            brtWriter.WriteContent();
        }
        protected internal virtual void ExportCalculationChain(BinaryWriter writer)
        {
            CalculationChainBrtWriter brtWriter = new CalculationChainBrtWriter(writer, this);
            brtWriter.WriteContent();
        }


        #region Generals

        /// <summary>
        /// Gives 1-based ids to pivot caches referenced by pivot slicer caches first, then by
        /// timeline caches, in collection order. Non-pivot slicer caches and those without data are
        /// skipped, and a cache already listed does not use a number. Example: slicers on caches A,
        /// A, B and timelines on B, C give A=1, B=2, C=3.
        /// </summary>
        protected internal void PreparePivotCacheIds() {
            int counter = 1;

            foreach (SlicerCache cache in Workbook.SlicerCaches) {
                PivotSlicerCache slicerCache = cache as PivotSlicerCache;
                if (slicerCache == null || slicerCache.Data == null)
                    continue;
                PivotCache pivotCache = slicerCache.Data.PivotCache;
                if (pivotCache != null && !ExportedPivotCacheIds.ContainsKey(pivotCache)) {
                    ExportedPivotCacheIds.Add(pivotCache, counter);
                    counter++;
                }
            }

            foreach (TimelineCache cache in Workbook.TimelineCaches) {
                PivotCache pivotCache = cache.State.PivotCache;
                if (pivotCache == null)
                    continue;

                if (!ExportedPivotCacheIds.ContainsKey(pivotCache)) {
                    ExportedPivotCacheIds.Add(pivotCache, counter);
                    counter++;
                }
            }
        }

        /// <summary>
        /// For each registered cache path, the cache is made active and given a fresh relation
        /// collection. Its records part, when present, is written first, then the definition, then
        /// the .rels file, and the active cache is cleared at the end. Records parts use their own
        /// counter that only counts caches with SaveData, so caches 1 and 3 saving data get
        /// pivotCacheRecords1 and pivotCacheRecords2.
        /// </summary>
        protected internal void AddPivotCachesPackageContent()
        {
            int pivotCacheRecordCount = 0;
            foreach (KeyValuePair<int, string> pivotCachePath in PivotCachesPathsTable)
            {
                string constCacheFileName = pivotCachePath.Value;
                string constCachePath = "xl\\pivotCache\\" + constCacheFileName;
                string cachePackagePath = "xl\\pivotCache\\_rels\\" + constCacheFileName + ".rels";

                SetActivePivotCache(Workbook.PivotCaches[pivotCachePath.Key]);
                CurrentRelations = new OpenXmlRelationCollection();
                if (ActivePivotCache.SaveData)
                {
                    pivotCacheRecordCount++;
                    string constPivotCacheRecordFileName = string.Format("pivotCacheRecords{0}.bin", pivotCacheRecordCount);
                    string constPivotCacheRecordPath = "xl\\pivotCache\\" + constPivotCacheRecordFileName;
                    string constPivotCacheRecordRelationId = GenerateIdByCollection(CurrentRelations);
                    // The target is a bare file name, so it resolves against the pivotCache folder
                    // that holds the definition.
                    CurrentRelations.Add(new OpenXmlRelation(constPivotCacheRecordRelationId, constPivotCacheRecordFileName, RelsPivotCacheRecordsNamespace));
                    Builder.OverriddenContentTypes.Add("/xl/pivotCache/" + constPivotCacheRecordFileName, "application/vnd.ms-excel.pivotCacheRecords");
                    AddBinaryPackage(constPivotCacheRecordPath, ExportPivotCacheRecords);
                }
                Builder.OverriddenContentTypes.Add("/xl/pivotCache/" + constCacheFileName, "application/vnd.ms-excel.pivotCacheDefinition");
                AddBinaryPackage(constCachePath, ExportPivotCacheDefinition);

                AddRelationsPackageContent(cachePackagePath, CurrentRelations);
                SetActivePivotCache(null);
            }
        }

        #endregion

        #region PivotTable
        /// <summary>
        /// Must run before AddPivotTablesPackageContent, which iterates the tables stored here.
        /// Each pivot table on the active sheet gets a workbook-wide number from PivotTableCounter
        /// and a relation id from the sheet's relations.
        /// </summary>
        internal void GeneratePivotTableRelations()
        {
            PivotTableCollection pivotTables = ActiveWorksheet.PivotTables;
            for (int i = 0; i < pivotTables.Count; i++)
            {
                PivotTable pivotTable = pivotTables[i];
                string pivotTableFileName = string.Format("pivotTable{0}.bin", ++PivotTableCounter);
                OpenXmlRelationCollection sheetRelations = SheetRelationsTable[ActiveWorksheet.Name];
                string pivotTableRelationId = GenerateIdByCollection(sheetRelations);
                sheetRelations.Add(new OpenXmlRelation(pivotTableRelationId, "../pivotTables/" + pivotTableFileName, RelsPivotTablesNamespace));
                PivotTablesPathsTable.Add(pivotTable, pivotTableFileName);
                PivotTablesRelationId.Add(pivotTable, pivotTableRelationId);
            }
        }

        /// <summary>
        /// Each pivot table stored by GeneratePivotTableRelations gets its own relation collection
        /// with one link to its cache definition. The table and its sheet are made active before
        /// writing because the record writer reads them.
        /// </summary>
        protected internal void AddPivotTablesPackageContent()
        {
            int pivotCacheDefinitionCount = 0;
            foreach (KeyValuePair<PivotTable, string> pivotTableData in PivotTablesPathsTable)
            {
                CurrentRelations = new OpenXmlRelationCollection();
                PivotTable pivotTable = pivotTableData.Key;
                string constPivotTableFileName = pivotTableData.Value;
                string constPivotTablePath = "xl\\pivotTables\\" + constPivotTableFileName;
                string constPivotTableRelationsPath = "xl\\pivotTables\\_rels\\" + constPivotTableFileName + ".rels";

                SetActivePivotTable(pivotTable);
                SetActiveSheet(pivotTable.Worksheet);

                Builder.OverriddenContentTypes.Add("/xl/pivotTables/" + constPivotTableFileName, "application/vnd.ms-excel.pivotTable");

                AddBinaryPackage(constPivotTablePath, ExportPivotTable);
                
                // The cache is found by its position in Workbook.PivotCaches, and
                // PivotCachesPathsTable must hold that index. A cache missing from the collection
                // gives -1, and then the lookup throws KeyNotFoundException.
                int pivotCacheDefinitionIndex = Workbook.PivotCaches.IndexOf(pivotTable.Cache);
                pivotCacheDefinitionCount++;
                string constPivotCacheDefinitionFileName = PivotCachesPathsTable[pivotCacheDefinitionIndex];
                // The counter runs across the whole loop, so the n-th pivot table's single
                // relation gets the id rIdn.
                string constPivotCacheDefinitionRelationId = string.Format("rId{0}", pivotCacheDefinitionCount);
                CurrentRelations.Add(new OpenXmlRelation(constPivotCacheDefinitionRelationId, "../pivotCache/" + constPivotCacheDefinitionFileName,
                    RelsPivotCacheDefinitionNamespace));

                AddRelationsPackageContent(constPivotTableRelationsPath, CurrentRelations);
            }
        }
        void ExportPivotCacheRecords(BinaryWriter writer)
        {
            PivotCacheRecordBrtWriter brtWriter = new PivotCacheRecordBrtWriter(writer, this);
            brtWriter.WriteContent();
        }
        void ExportPivotCacheDefinition(BinaryWriter writer)
        {
            PivotCacheDefinitionBrtWriter brtWriter = new PivotCacheDefinitionBrtWriter(writer, this);
            brtWriter.WriteContent();
        }
        void ExportPivotTable(BinaryWriter writer)
        {
            PivotTableBrtWriter brtWriter = new PivotTableBrtWriter(writer, this);
            brtWriter.WriteContent();
        }
        #endregion

        protected internal virtual void ExportWorkbook(BinaryWriter writer)
        {
            WorkbookBrtWriter brtWriter = new WorkbookBrtWriter(writer, Workbook, this);
            brtWriter.WriteContent();
        }
        /// <summary>
        /// Clipboard mode switches to ClipboardWorksheetBrtWriter; either way the writer reads
        /// ActiveWorksheet, and the method is marked as supported on Windows only.
        /// </summary>
        [SupportedOSPlatform("windows")]
        protected internal virtual void ExportWorksheet(BinaryWriter writer) {
            WorksheetBrtWriter brtWriter;
            if (!Options.ClipboardMode)
                brtWriter = new WorksheetBrtWriter(this, writer, ActiveWorksheet);
            else brtWriter = new ClipboardWorksheetBrtWriter(this, writer, ActiveWorksheet);
            brtWriter.WriteContent();
        }
        protected internal virtual void ExportBinaryIndex(BinaryWriter writer) {
        }
        
        protected internal string PrepareSheetInformationForExport(InternalSheetBase sheet) {
            return PopulateSheetTables(sheet);
        }

        protected internal virtual void ExportChartsheet(BinaryWriter writer) {
            ChartsheetBrtWriter brtWriter = new ChartsheetBrtWriter(this, writer, ActiveChartsheet);
            brtWriter.WriteContent();
        }

        /// <summary>
        /// The content-types part stays XML in the binary package.
        /// </summary>
        protected internal override CompressedStream ExportContentTypes()
        {
            return CreateXmlContent(GenerateContentTypesContent);
        }

        protected internal override void AddExternalReferencesPackageContentCore(string fileName)
        {
            // The external workbook path is recorded with the "bin" extension before the part is
            // written.
            InitializeExternalFilePath(ActiveExternalWorkbook.Path, "bin");
            AddBinaryPackage(fileName, ExportExternals);
        }

        protected internal void ExportExternals(BinaryWriter writer) {
            ExternalsBrtWriter brtWriter = new ExternalsBrtWriter(this, writer, ActiveExternalLink);
            brtWriter.WriteContent();
        }

        void AddVolatileDependenciesPackageContent()
        {
            if (!ShouldExportVolatileDependencies())
                return;
            AddBinaryPackage("xl\\volatileDependencies.bin", ExportVolatileDependencies);
        }

        protected internal void ExportVolatileDependencies(BinaryWriter writer) {
            VolatileDependenciesBrtWriter brtWriter = new VolatileDependenciesBrtWriter(this, writer);
            brtWriter.WriteContent();
        }

        protected internal override void AddSlicerCachesPackageContentCore(string cacheFileName)
        {
            string cachePath = "xl\\slicerCaches\\" + cacheFileName;
            Builder.OverriddenContentTypes.Add("/xl/slicerCaches/" + cacheFileName, "application/vnd.ms-excel.slicerCache");
            AddBinaryPackage(cachePath, ExportSlicerCache);
        }

        protected internal void ExportSlicerCache(BinaryWriter writer) {
            SlicerCacheBrtWriter brtWriter = new SlicerCacheBrtWriter(this, writer);
            brtWriter.WriteContent();
        }

        protected internal override void AddSlicerPackageContentCore(string slicerFileName) {
            string slicerPath = "xl\\slicers\\" + slicerFileName;
            Builder.OverriddenContentTypes.Add("/xl/slicers/" + slicerFileName, "application/vnd.ms-excel.slicer");
            AddBinaryPackage(slicerPath, ExportSlicer);
        }
        protected internal void ExportSlicer(BinaryWriter writer) {
            SlicerBrtWriter brtWriter = new SlicerBrtWriter(this, writer);
            brtWriter.WriteContent();
        }

        /// <summary>
        /// The same ShouldExport checks used in PopulateOverriddenContentTypesTable decide which
        /// parts get relations, so the relations and content types describe the same set of parts.
        /// Styles and theme relations are always added, and custom XML relations come from
        /// GenerateCustomXmlRelations. Everything goes into Builder.WorkbookRelations before it is
        /// serialized.
        /// </summary>
        protected internal override void GenerateWorkbookRelationsContent(XmlWriter writer)
        {
            OpenXmlRelationCollection mainRelations = Builder.WorkbookRelations;

            AddRelation(mainRelations, "styles.bin", RelsStylesNamespace);
            AddRelation(mainRelations, "theme/theme1.xml", RelsThemeNamespace);
            if (ShouldExportCalculationChain())
                AddRelation(mainRelations, "calcChain.bin", RelsCalculationChainNamespace);
            if (ShouldExportSharedStrings())
                AddRelation(mainRelations, "sharedStrings.bin", RelsSharedStringsNamespace);
            if (ShouldExportConnections())
                AddRelation(mainRelations, "connections.bin", RelsConnectionsNamespace);
            if (ShouldExportMetadata())
                AddRelation(mainRelations, "metadata.bin", RelsMetadataNamespace);
            if (ShouldExportXmlMaps())
                AddRelation(mainRelations, "xmlMaps.xml", RelsXmlMapsNamespace);
            if (ShouldExportVbaProject())
                AddRelation(mainRelations, "vbaProject.bin", RelsVbaProjectNamespace);
            if (ShouldExportVolatileDependencies())
                AddRelation(mainRelations, "volatileDependencies.bin", RelsVolatileDependenciesNamespace);
            if (ShouldExportCustomXmlPart())
                GenerateCustomXmlRelations();
            if (ShouldExportDataModel())
                AddRelation(mainRelations, "model/item.data", RelsDataModelNamespace);
            // Builder.WorkbookRelations is the same collection as mainRelations.
            if (ShouldExportPersons())
                AddRelation(Builder.WorkbookRelations, "persons/person.xml", RelsPersonNamespace);
            
            Builder.GenerateRelationsContent(writer, mainRelations);
        }

        /// <summary>
        /// Clears the map and adds the fixed overrides. Per-item overrides such as tables, pivots,
        /// comments and slicers are added later by the Add methods, so this must run before them;
        /// otherwise Clear would drop those entries.
        /// </summary>
        protected internal override void PopulateOverriddenContentTypesTable() {
            Dictionary<string, string> overriddenContentTypes = Builder.OverriddenContentTypes;
            overriddenContentTypes.Clear();
            overriddenContentTypes.Add("/xl/theme/theme1.xml", ThemeContentType);
            overriddenContentTypes.Add("/xl/styles.bin", "application/vnd.ms-excel.styles");

            if (ShouldExportCalculationChain())
                overriddenContentTypes.Add("/xl/calcChain.bin", "application/vnd.ms-excel.calcChain");
            if (ShouldExportSharedStrings())
                overriddenContentTypes.Add("/xl/sharedStrings.bin", "application/vnd.ms-excel.sharedStrings");
            if (ShouldExportConnections())
                overriddenContentTypes.Add("/xl/connections.bin", "application/vnd.ms-excel.connections");
            if (ShouldExportMetadata())
                overriddenContentTypes.Add("/xl/metadata.bin", "application/vnd.ms-excel.sheetMetadata");
            if (ShouldExportVbaProject()) {
                overriddenContentTypes.Add("/xl/vbaProject.bin", VbaProjectContentType);
                // A signature override is added only when a sign part's stream name equals the
                // matching relationship type string.
                if (Workbook.VbaProjectContent.SignParts.Any(x => x.StreamName == "http://schemas.microsoft.com/office/2006/relationships/vbaProjectSignature"))
                    overriddenContentTypes.Add("/xl/vbaProjectSignature.bin", "application/vnd.ms-office.vbaProjectSignature");
                if (Workbook.VbaProjectContent.SignParts.Any(x => x.StreamName == "http://schemas.microsoft.com/office/2014/relationships/vbaProjectSignatureAgile"))
                    overriddenContentTypes.Add("/xl/vbaProjectSignatureAgile.bin", "application/vnd.ms-office.vbaProjectSignatureAgile");
            }
            if (ShouldExportCustomXmlParts())
            {
                // Adds one itemProps override per custom XML part, numbered 1 through Count.
                for (int id = 1; id <= Workbook.CustomXmlParts.Count; id++)
                    overriddenContentTypes.Add(string.Format("/customXml/itemProps{0}.xml", id), CustomXlsContentType);
            }
            if (ShouldExportPersons())
                overriddenContentTypes.Add("/xl/persons/person.xml", PersonContentType);
            if (ShouldExportDocumentApplicationProperties())
                overriddenContentTypes.Add("/docProps/app.xml", DocumentApplicationPropertiesContentType);
            if (ShouldExportDocumentCoreProperties())
                overriddenContentTypes.Add("/docProps/core.xml", DocumentCorePropertiesContentType);
            if (ShouldExportDocumentCustomProperties())
                overriddenContentTypes.Add("/docProps/custom.xml", DocumentCustomPropertiesContentType);
        }

        protected internal override void PopulateUsedContentTypesTable()
        {
            Builder.UsedContentTypes.Clear();
            // The default type for the "bin" extension is the main workbook type, so every other
            // .bin part needs its own override.
            Builder.UsedContentTypes.Add("bin", "application/vnd.ms-excel.sheet.binary.macroEnabled.main");
            Builder.UsedContentTypes.Add("rels", RelsContentType);
            Builder.UsedContentTypes.Add("xml", XmlContentType);
            if (ShouldAddVmlContentType())
                Builder.UsedContentTypes.Add("vml", VmlDrawingContentType);
            // Both branches use the key "data"; if both apply, the data model content type is
            // kept for the extension.
            if (ShouldExportCustomData())
                Builder.UsedContentTypes.Add("data", BinaryContentType);
            if (ShouldExportDataModel())
                Builder.UsedContentTypes["data"] = DataModelContentType;
        }

        protected internal override string PopulateSheetTables(InternalSheetBase sheet) {
            string result = base.PopulateSheetTables(sheet);
            return result;
        }

        /// <summary>
        /// The content-type override is registered before the base class creates the printer
        /// settings relation.
        /// </summary>
        protected internal override string GeneratePrinterSettingsRelations(string fileName) {
            Builder.OverriddenContentTypes.Add("/xl/printerSettings/" + fileName, PrinterSettingsContentType);
            return base.GeneratePrinterSettingsRelations(fileName);
        }


        protected internal override void AddCustomXmlPackageContent()
        {
            base.AddCustomXmlPackageContent();

            // The in-place editors part is added after the base custom XML parts and only when
            // some sheet has editors.
            AddCustomInplaceEditorsPackageContent();
        }

        protected internal override bool ShouldExportCustomXmlPart()
        {
            // Custom XML relations are also needed when any sheet carries custom in-place editors.
            return base.ShouldExportCustomXmlPart() || ShouldExportCustomInplaceEditors();
        }

        bool ShouldExportCustomInplaceEditors()
        {
            // Stops at the first sheet with editors, and an empty sheet collection gives false.
            foreach (Worksheet sheet in Workbook.Sheets)
                if (sheet.CustomCellInplaceEditors.Count > 0) return true;
            return false;
        }

        void AddCustomInplaceEditorsPackageContent()
        {
            if (!ShouldExportCustomInplaceEditors())
                return;
            AddPackageContent(CustomInplaceEditorsFileName, ExportCustomInplaceEditors());
            // The leading slash matches the form used for the other custom XML file names.
            CustomXmlFileNames.Add("/" + CustomInplaceEditorsFileName);
        }

        CompressedStream ExportCustomInplaceEditors()
        {
            return CreateXmlContent(GenerateCustomInplaceEditorsXmlContent, CreateXmlDataSourceWriterSettings());
        }

        /// <summary>
        /// Sets DocumentContentWriter because the per-sheet overload writes through it. Each sheet
        /// with editors is made active first, so the last such sheet stays active afterwards. The
        /// root element is closed in finally so its end tag is written even when a sheet's output
        /// throws.
        /// </summary>
        void GenerateCustomInplaceEditorsXmlContent(XmlWriter writer)
        {
            DocumentContentWriter = writer;
            try
            {
                DocumentContentWriter.WriteStartElement("customCellInplaceEditorsLst");
                foreach (Worksheet sheet in Workbook.Sheets)
                    if (sheet.CustomCellInplaceEditors.Count > 0)
                    {
                        SetActiveSheet(sheet);
                        GenerateCustomInplaceEditorsXmlContent(true);
                    }
            }
            finally
            {
                DocumentContentWriter.WriteEndElement();
            }
        }
        /// <summary>
        /// Runs ExternalNameRPNWalker over the expression of every defined name in the workbook,
        /// one walker shared across all of them.
        /// </summary>
        public void CheckExternalDefinedNames()
        {
            ExternalNameRPNWalker walker = new ExternalNameRPNWalker(Workbook.DataContext);
            foreach (DefinedName definedName in Workbook.DefinedNames)
                walker.Process(definedName.Expression);
        }
    }
}
