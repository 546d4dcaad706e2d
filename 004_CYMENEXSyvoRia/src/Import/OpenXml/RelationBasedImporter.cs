/*
 * Imports a spreadsheet from an Open XML package by following its relationship parts. The package
 * is opened first; when it yields no package files, the stream is treated as an encrypted
 * container, decrypted, and opened again. Next the root and main-part relations are read, and
 * subclasses parse the workbook through abstract hooks. While earlier parts are read, dictionaries
 * keyed by part path collect the owners of dependent parts, and AfterImportMainDocument then
 * drains them in a fixed order. A stack holds the relations of the part being read: each part
 * pushes its own .rels before parsing and pops it afterwards. The first relation lookup that
 * matches only under the strict prefix switches later namespace lookups to strict URIs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.Crypto;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.Office.Services;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using DocumentFormat = CYMENEX.Spreadsheet.DocumentFormat;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Export.OpenXml;
using ActiveXControlData = CYMENEX.SyvoRia.Model.ActiveXControlData;
using Chart = CYMENEX.SyvoRia.Model.Chart;
using Connection = CYMENEX.SyvoRia.Model.Connection;
using CustomUIXmlContent = CYMENEX.SyvoRia.Model.CustomUIXmlContent;
using CustomXmlPart = CYMENEX.SyvoRia.Model.CustomXmlPart;
using FormControlProperties = CYMENEX.SyvoRia.Model.FormControlProperties;
using HeaderFooterOptions = CYMENEX.SyvoRia.Model.HeaderFooterOptions;
using ICell = CYMENEX.SyvoRia.Model.ICell;
using InternalSheetBase = CYMENEX.SyvoRia.Model.InternalSheetBase;
using PivotCache = CYMENEX.SyvoRia.Model.PivotCache;
using PivotCacheCollection = CYMENEX.SyvoRia.Model.PivotCacheCollection;
using PivotSelection = CYMENEX.SyvoRia.Model.PivotSelection;
using PivotTable = CYMENEX.SyvoRia.Model.PivotTable;
using SmartArtDiagram = CYMENEX.SyvoRia.Model.SmartArtDiagram;
using Table = CYMENEX.SyvoRia.Model.Table;
using VmlDrawing = CYMENEX.SyvoRia.Model.VmlDrawing;
using VmlShape = CYMENEX.SyvoRia.Model.VmlShape;
using Worksheet = CYMENEX.SyvoRia.Model.Worksheet;
using HashAlgorithmType = CYMENEX.SyvoRia.Utils.HashAlgorithmType;
using LazyDictionary = CYMENEX.SyvoRia.Utils.LazyDictionary<string, string>;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region RelationBasedImporter

    /// <summary>
    /// Base for relation-driven spreadsheet importers. Subclasses supply workbook, styles, shared
    /// strings, worksheet, pivot, slicer and query table parsing. This base resolves part paths
    /// through relations, keeps the relation stack and the per-part caches, and sequences the
    /// dependent parts after the main document.
    /// </summary>
    public abstract class RelationBasedImporter : SpreadsheetMLBaseImporter
    {
        #region Fields

        /// <summary>
        /// Used by LookupRelationTargetByType: a relation type that begins with
        /// OpenXMLOfficeDocumentPrefix and finds no target is retried with this prefix in its
        /// place.
        /// </summary>
        public const string StrictOpenXMLOfficeDocumentPrefix = "http://purl.oclc.org/ooxml/officeDocument";
        public const string OpenXMLOfficeDocumentPrefix = "http://schemas.openxmlformats.org/officeDocument/2006";

        /// <summary>
        /// Becomes true the first time LookupRelationTargetByType finds a target only under the
        /// strict prefix. From then on GetNamespace maps known URIs to their strict forms and
        /// AllowIntPercentage returns true. Nothing in this class sets it back to false.
        /// </summary>
        private bool strictOpenXml = false;
        /// <summary>
        /// Streams opened by LookupPackageFileStreamByRelationId, keyed by relation ID. Relation
        /// IDs are unique only inside one .rels file, so the cache is cleared after each drawing,
        /// chart user-shape part, sheet VML drawing and SmartArt image pass.
        /// </summary>
        private readonly PackageFileStreams packageFileStreams;
        private readonly Dictionary<int, Worksheet> sheetIdsTable = new Dictionary<int, Worksheet>();
        private readonly Dictionary<string, int> sheetsRelationIds = new Dictionary<string, int>();
        private readonly HashSet<int> legacyEmbeddedControlIds = new HashSet<int>();
        /// <summary>
        /// Stack of choice namespace tables. The top table is CurrentChoiceNamespaces, and
        /// HasChoiceNamespace checks for an empty stack before peeking.
        /// </summary>
        private readonly Stack<ChoiceNamespaceTable> choiceNamespacesStack = new Stack<ChoiceNamespaceTable>();
        private readonly HashSet<CellPosition> threadedCommentPositions = new HashSet<CellPosition>();
        /// <summary>
        /// VML drawing under construction. CreateNewVmlDrawing replaces it, and
        /// RegisterCurrentVmlDrawing attaches it to CurrentSheet.
        /// </summary>
        private VmlDrawing currentVmlDrawing;
        /// <summary>
        /// Inner, whitespace-preserving reader from the last GetPackageFileXmlReaderChain call,
        /// published as InternalReader. ImportDrawings, ImportCharts and ImportChartUserShapes set
        /// it back to null after each part.
        /// </summary>
        private XmlReader internalReader;
        /// <summary>
        /// Decryption session loaded in OpenEncryptedStream. It stays null for unencrypted packages
        /// and is handed to the document's encryption properties in EndSetMainDocumentContent.
        /// </summary>
        private EncryptionSession session;
        /// <summary>
        /// Holds the password that opened the package. It is replaced on each OpenEncryptedStream
        /// call and disposed in EndSetMainDocumentContent, or in the finalizer if that never ran.
        /// </summary>
        private EncryptionPassword encryptionPassword;
        /// <summary>
        /// Lazily built map from ID to relation over DocumentRelations, created by
        /// GetDocumentRelationsIndex and reset by ClearDocumentRelationsIndex.
        /// </summary>
        private Dictionary<string, OpenXmlRelation> documentRelationsIndex;

        #region OPTIMIZATION
        /// <summary>
        /// Images already decoded for the VML drawing being read, keyed by relation ID.
        /// CreateNewVmlDrawing and the header/footer VML import each start a new dictionary, so a
        /// lookup by ID sees only images of the current VML part.
        /// </summary>
        private Dictionary<string, OfficeNativeImage> currentVmlDrawingPackageImages = new Dictionary<string, OfficeNativeImage>();
        /// <summary>
        /// Decoded images of the current DrawingML or SmartArt part, keyed by relation ID. Cleared
        /// together with PackageFileStreams whenever a part is finished.
        /// </summary>
        private readonly Dictionary<string, OfficeNativeImage> packageImages = new Dictionary<string, OfficeNativeImage>();
        #endregion OPTIMIZATION

        #region IMPORT RELATIONS

        /// <summary>
        /// Maps from a dependent part's path to its owner. Each map is filled while an owning part
        /// is read and later walked by the matching Import step in AfterImportMainDocument. Where
        /// this class adds with Dictionary.Add, a second registration of the same path throws
        /// ArgumentException.
        /// </summary>
        readonly Dictionary<string, Worksheet> tableRelations = new Dictionary<string, Worksheet>();
        private readonly Dictionary<int, Table> tableIdsTable = new Dictionary<int, Table>();
        readonly Dictionary<string, Worksheet> slicerRelations = new Dictionary<string, Worksheet>();
        readonly Dictionary<string, Chart> chartRelations = new Dictionary<string, Chart>();
        readonly Dictionary<string, Chart> chartUserShapesRelations = new Dictionary<string, Chart>();
        readonly Dictionary<string, ChartEx> chartExRelations = new Dictionary<string, ChartEx>();
        readonly Dictionary<string, InternalSheetBase> drawingsRelations = new Dictionary<string, InternalSheetBase>();
        readonly Dictionary<string, Worksheet> queryTableSheetRelations = new Dictionary<string, Worksheet>();
        readonly Dictionary<string, Table> queryTableTableRelations = new Dictionary<string, Table>();
        readonly Dictionary<string, PivotSelection> pivotSelectionRelations = new Dictionary<string, PivotSelection>();
        readonly Dictionary<string, Worksheet> commentRelations = new Dictionary<string, Worksheet>();
        readonly Dictionary<string, Worksheet> threadedCommentRelations = new Dictionary<string, Worksheet>();
        readonly Dictionary<string, Worksheet> pivotTableRelations = new Dictionary<string, Worksheet>();
        readonly Dictionary<string, string> printerSettingsRelations = new Dictionary<string, string>();

        /// <summary>
        /// Pivot cache definition path mapped to a cache index. TryGetModelPivotCache uses that
        /// index to pick an entry from DocumentModel.PivotCaches.
        /// </summary>
        readonly Dictionary<string, int> pivotCacheDefinitionRelations = new Dictionary<string, int>();
        /// <summary>
        /// Pivot cache records part path mapped to the cache index of the definition that
        /// referenced it.
        /// </summary>
        readonly Dictionary<string, int> pivotCacheRecordsRelations = new Dictionary<string, int>();
        /// <summary>
        /// For each cache index, the relations with an external target mode found in that cache
        /// definition's .rels. TryGetPivotCacheExternalLinkPath reads them back.
        /// </summary>
        readonly Dictionary<int, OpenXmlRelationCollection> pivotCacheIdToExternalLinkPathsTranslationTable = new Dictionary<int, OpenXmlRelationCollection>();
        readonly Dictionary<string, int> slicerCacheDefinitionRelations = new Dictionary<string, int>();
        /// <summary>
        /// Relations read by GetRelations, keyed by .rels path. They are kept for the importer's
        /// lifetime, so a .rels file reached several times is parsed once.
        /// </summary>
        readonly Dictionary<string, OpenXmlRelationCollection> relationsCache = new Dictionary<string, OpenXmlRelationCollection>();
        /// <summary>
        /// VML drawing part path mapped to the sheet that owns it; walked by ImportVmlDrawings.
        /// </summary>
        readonly Dictionary<string, InternalSheetBase> worksheetVmlDrawingRelations = new Dictionary<string, InternalSheetBase>();
        readonly Dictionary<string, FormControlProperties> formControlPropertiesRelations = new Dictionary<string, FormControlProperties>();
        readonly Dictionary<EmbeddedControlLocationInfo, FormControlProperties> formControlProperties = new Dictionary<EmbeddedControlLocationInfo, FormControlProperties>();
        private readonly Dictionary<string, FormControlProperties> activeXFormControlRelations = new Dictionary<string, FormControlProperties>();
        private readonly Dictionary<string, VmlShape> cameraToolShapes = new Dictionary<string, VmlShape>();
        /// <summary>
        /// SmartArt diagrams of the current drawing, keyed by the paths of their parts.
        /// ImportSmartArt reads them and then clears this map and the two extension maps.
        /// </summary>
        private readonly Dictionary<SmartArtPartsImportExportInfo, SmartArtDiagram> smartArtRelations = new Dictionary<SmartArtPartsImportExportInfo, SmartArtDiagram>();
        private readonly Dictionary<string, string> smartArtDataModelExtensionRelations = new Dictionary<string, string>();
        /// <summary>
        /// Header/footer VML part path mapped to the options that own it; walked by
        /// ImportVmlHFDrawings.
        /// </summary>
        private readonly Dictionary<string, HeaderFooterOptions> headerFooterVmlDrawingRelations = new Dictionary<string, HeaderFooterOptions>();
        private readonly Dictionary<string, SmartArtDiagram> smartArtDataModelExtensionPaths = new Dictionary<string, SmartArtDiagram>();

        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Package file names, stored without a leading slash, whose content type
        /// IsProgressContentType accepted. Their stream lengths make up the progress total.
        /// </summary>
        protected HashSet<string> ProgressPackageFileNames { get; } = new HashSet<string>();
        public int SheetIdThreshold { get; } = 16383;
        public int MaxSheetId { get; set; } = 32767;

        #endregion

        /// <summary>
        /// The base constructor runs before this body, so documentRelationsStack is still null
        /// while it runs. ImportWorksheetRelations tests for a null stack.
        /// </summary>
        protected RelationBasedImporter(IDocumentModel documentModel, DocumentImporterOptions options) : base(documentModel, options)
        {
            documentRelationsStack = new Stack<OpenXmlRelationCollection>();
            packageFileStreams = new PackageFileStreams();
        }

        /// <summary>
        /// Disposes the password if the import ended before EndSetMainDocumentContent took it over.
        /// </summary>
        ~RelationBasedImporter()
        {
            encryptionPassword?.Dispose();
            encryptionPassword = null;
        }

        #region Abstract members

        /// <summary>
        /// Parsing hooks for the concrete format. ImportWorkbookCore receives the whole package
        /// stream and the main part path. ImportExternalReferenceCore returns whether the link's
        /// own .rels should be read for its file path. ImportPivotTable may return null, in which
        /// case no pivot selection is linked.
        /// </summary>
        public abstract string MainContentExtension { get; }
        protected abstract string GetEncryptedPassword();
        protected abstract void ImportWorkbookCore(Stream stream, string fileName);
        protected internal abstract void ImportStyles();
        protected internal abstract void ImportSharedStringTable();
        protected abstract void OverrideCalculationMode();
        protected internal abstract void ImportComments();
        protected abstract void ImportPivotCacheRecords();
        protected abstract void ImportPivotCaches();
        protected internal abstract void ImportConnections();
        protected internal abstract void ImportVbaProject();
        protected internal abstract void ImportVolatileDependencies();
        protected internal abstract void ImportCalculationChain();
        protected internal abstract void ImportWorksheets();
        protected abstract bool ImportExternalReferenceCore(string fileName, int index, string relationId);
        protected internal abstract void ImportTablesCore(string fileName, Worksheet worksheet);
        protected internal abstract PivotTable ImportPivotTable(string fileName, Worksheet worksheet, PivotCache cache);
        protected abstract void ImportSlicerCache(string fileName);
        protected abstract void ImportSlicer(string fileName);
        protected abstract void ReadQueryTableContent(string path, Table table, Worksheet sheet);

        #endregion

        #region Import PivotCaches

        /// <summary>
        /// Timeline bookkeeping. TimelineCacheDefinitionRelations maps a cache part path to its
        /// registration order, and TimelineRelations maps a timeline part path to its worksheet.
        /// </summary>
        public List<int> TimelineCachePivotCaches { get; } = new List<int>();
        public Dictionary<string, int> TimelineCacheDefinitionRelations { get; } = new Dictionary<string, int>();
        public Dictionary<string, Worksheet> TimelineRelations { get; } = new Dictionary<string, Worksheet>();
        public Dictionary<int, PivotCache> PivotCacheIdsTable { get; } = new Dictionary<int, PivotCache>();

        #endregion

        /// <summary>
        /// Tied to strictOpenXml, so it turns true only after the strict prefix has been detected.
        /// </summary>
        public override bool AllowIntPercentage => strictOpenXml;

        #region DocumentRootFolder

        string documentRootFolder;

        /// <summary>
        /// Folder of the main workbook part, set in ImportWorkbook. It is the root for resolving
        /// relation targets and default part paths.
        /// </summary>
        public override string DocumentRootFolder
        {
            get { return documentRootFolder; }
            set { documentRootFolder = value; }
        }

        #endregion

        /// <summary>
        /// Returns the static table built by CreateHashAlgorithmTypeTable, shared by all instances.
        /// </summary>
        protected override TranslationTable<HashAlgorithmType> HashAlgorithmTypeTable => hashAlgorithmTypeTable;

        public int NonRegisteredCellsInCellsChainCount { get; set; }
        #region VmlDrawing fields
        /// <summary>
        /// Set to false by CreateNewVmlDrawing and to true by RegisterCurrentVmlDrawing.
        /// ImportVmlDrawingsCore checks it after parsing to decide whether to retry with validated
        /// XML.
        /// </summary>
        public bool HasValidCurrentVmlDrawing { get; set; }

        public Stack<ChoiceNamespaceTable> ChoiceNamespacesStack => choiceNamespacesStack;

        /// <summary>
        /// Stack.Peek throws on an empty stack; HasChoiceNamespace guards against that.
        /// </summary>
        public Dictionary<string, string> CurrentChoiceNamespaces => choiceNamespacesStack.Peek();
        public HashSet<CellPosition> ThreadedCommentPositions { get => threadedCommentPositions; }

        /// <summary>
        /// Set when a properties-only import finds an empty package, or when a password handler
        /// cancels. ImportWorkbook and OpenEncryptedStream stop early when it is set.
        /// </summary>
        public bool CancelImport { get; set; }
        #endregion

        protected internal PackageFileStreams PackageFileStreams { get => packageFileStreams; }
        public VmlDrawing CurrentVmlDrawing => currentVmlDrawing;
        public Dictionary<string, OfficeNativeImage> CurrentVmlDrawingPackageImages { get => currentVmlDrawingPackageImages; }
        protected internal Dictionary<string, OfficeNativeImage> PackageImages { get => packageImages; }

        /// <summary>
        /// Inner reader of the current reader chain, or null between chart and drawing parts.
        /// </summary>
        protected internal XmlReader InternalReader => internalReader;

        /// <summary>
        /// Next index handed out by ImportPivotCacheRelations. Each registered cache definition
        /// takes the current value, and the counter is then incremented.
        /// </summary>
        public int NonRegisteredPivotCacheDefinitionRelationsCount { get; set; }

        public Dictionary<int, Worksheet> SheetIdsTable { get => sheetIdsTable; }
        public Dictionary<string, int> SheetsRelationIds { get => sheetsRelationIds; }

        public HashSet<int> LegacyEmbeddedControlIds
        {
            get { return legacyEmbeddedControlIds; }
        }

        /// <summary>
        /// Relations of the part being read, taken from the top of the stack. Peek throws when the
        /// stack is empty, so nothing may read this before ImportWorkbook pushes the main part's
        /// relations.
        /// </summary>
        public override OpenXmlRelationCollection DocumentRelations => documentRelationsStack.Peek();
        /// <summary>
        /// The bottom entry holds the main workbook part's relations, pushed once in
        /// ImportWorkbook. Part imports push their own .rels above it and pop them when done, so
        /// lookups by ID resolve against the part being parsed.
        /// </summary>
        private readonly Stack<OpenXmlRelationCollection> documentRelationsStack;

        public Stack<OpenXmlRelationCollection> DocumentRelationsStack => documentRelationsStack;

        public Dictionary<string, Worksheet> PivotTableRelations { get => pivotTableRelations; }
        public Dictionary<string, string> PrinterSettingsRelations { get => printerSettingsRelations; }
        public Dictionary<string, int> PivotCacheDefinitionRelations { get => pivotCacheDefinitionRelations; }
        public Dictionary<string, int> PivotCacheRecordsRelations { get => pivotCacheRecordsRelations; }
        public Dictionary<int, OpenXmlRelationCollection> PivotCacheIdToExternalLinkPathsTranslationTable { get => pivotCacheIdToExternalLinkPathsTranslationTable; }
        public Dictionary<string, int> SlicerCacheDefinitionRelations { get => slicerCacheDefinitionRelations; }
        public Dictionary<string, Worksheet> SlicerRelations { get => slicerRelations; }
        public Dictionary<string, Chart> ChartRelations { get => chartRelations; }
        public Dictionary<string, Chart> ChartUserShapesRelations { get => chartUserShapesRelations; }
        public Dictionary<string, ChartEx> ChartExRelations { get => chartExRelations; }
        public Dictionary<string, InternalSheetBase> DrawingsRelations { get => drawingsRelations; }
        public Dictionary<string, Worksheet> CommentRelations { get => commentRelations; }
        public Dictionary<string, Worksheet> ThreadedCommentRelations { get => threadedCommentRelations; }
        public Dictionary<string, Worksheet> QueryTableSheetRelations { get => queryTableSheetRelations; }
        public Dictionary<string, Table> QueryTableTableRelations { get => queryTableTableRelations; }
        public Dictionary<string, PivotSelection> PivotSelectionRelations { get => pivotSelectionRelations; }
        public Dictionary<string, InternalSheetBase> WorksheetVmlDrawingRelations { get => worksheetVmlDrawingRelations; }
        public Dictionary<string, FormControlProperties> FormControlPropertiesRelations { get => formControlPropertiesRelations; }
        public Dictionary<string, HeaderFooterOptions> HeaderFooterVmlDrawingRelations { get => headerFooterVmlDrawingRelations; }
        public Dictionary<string, Worksheet> TableRelations { get => tableRelations; }
        public Dictionary<string, FormControlProperties> ActiveXFormControlRelations { get => activeXFormControlRelations; }
        public Dictionary<SmartArtPartsImportExportInfo, SmartArtDiagram> SmartArtRelations { get => smartArtRelations; }
        public Dictionary<string, string> SmartArtDataModelExtensionRelations { get => smartArtDataModelExtensionRelations; }
        public Dictionary<int, Table> TableIdsTable { get => tableIdsTable; }
        public Dictionary<EmbeddedControlLocationInfo, FormControlProperties> FormControlProperties { get => formControlProperties; }
        protected internal Dictionary<string, VmlShape> CameraToolShapes { get => cameraToolShapes; }
        public Dictionary<int, Connection> Connections { get; } = new Dictionary<int, Connection>();
        public Dictionary<string, SmartArtDiagram> SmartArtDataModelExtensionPaths { get => smartArtDataModelExtensionPaths; }

        #region Namespaces

        /// <summary>
        /// Built on first access to Value; GetNamespace consults it only once strictOpenXml is set.
        /// </summary>
        static readonly LazyDictionary strictNamespaces = new LazyDictionary(CreateStrictNamespaces);

        /// <summary>
        /// Maps transitional namespace and relationship-type URIs, some given through the
        /// exporter's constants, to their strict counterparts. URIs absent from the map pass
        /// through GetNamespace unchanged.
        /// </summary>
        static Dictionary<string, string> CreateStrictNamespaces()
        {
            return new Dictionary<string, string>
            {
                { RelationBasedExporter.SpreadsheetNamespaceConst, "http://purl.oclc.org/ooxml/spreadsheetml/main" },
                { "http://schemas.openxmlformats.org/drawingml/2006/main", "http://purl.oclc.org/ooxml/drawingml/main" },
                { "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing" },
                { "http://schemas.openxmlformats.org/drawingml/2006/chart", "http://purl.oclc.org/ooxml/drawingml/chart" },
                { "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "http://purl.oclc.org/ooxml/drawingml/chartDrawing" },
                { RelationBasedExporter.DiagramDrawingMLNamespace, "http://purl.oclc.org/ooxml/drawingml/diagram" },
                { "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties", "http://purl.oclc.org/ooxml/officeDocument/extendedProperties" },
                { "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties", "http://purl.oclc.org/ooxml/officeDocument/customProperties" },
                { "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument" },
                { RelationBasedExporter.RelsNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships" },
                { "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", "http://purl.oclc.org/ooxml/officeDocument/relationships/hyperlink" },
                { RelationBasedExporter.RelsSharedStringsNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/sharedStrings" },
                { RelationBasedExporter.RelsStylesNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/styles" },
                { RelationBasedExporter.RelsWorksheetNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/worksheet" },
                { "http://schemas.openxmlformats.org/officeDocument/2006/relationships/volatileDependencies", "http://purl.oclc.org/ooxml/officeDocument/relationships/volatileDependencies" },
                { "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet", "http://purl.oclc.org/ooxml/officeDocument/relationships/chartsheet" },
                { RelationBasedExporter.RelsCalculationChainNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/calcChain" },
                { RelationBasedExporter.RelsTablesNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/table" },
                { RelationBasedExporter.RelsExternalLinkNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/externalLink" },
                { RelationBasedExporter.RelsExternalLinkPathNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/externalLinkPath" },
                { RelationBasedExporter.RelsPrinterSettingsNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/printerSettings" },
                { RelationBasedExporter.RelsPivotCacheDefinitionNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheDefinition" },
                { RelationBasedExporter.RelsPivotCacheRecordsNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheRecords" },
                { RelationBasedExporter.RelsPivotTablesNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotTable" },
                { RelationBasedExporter.RelsConnectionsNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/connections" },
                { RelationBasedExporter.RelsMetadataNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/sheetMetadata" },
                { RelationBasedExporter.RelsXmlMapsNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/xmlMaps" },
                { RelationBasedExporter.RelsQueryTablesNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/queryTable" },
                { RelationBasedExporter.RelsCommentsNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/comments" },
                { RelationBasedExporter.RelsControlNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/control" },
                { RelationBasedExporter.RelsDrawingNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/drawing" },
                { RelationBasedExporter.RelsImagesNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/image" },
                { RelationBasedExporter.RelsThemeNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/theme" },
                { RelationBasedExporter.RelsChartNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/chart" },
                { RelationBasedExporter.RelsCustomXmlNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/customXml" },
                { RelationBasedExporter.RelsCustomXmlPartNamespace, "http://purl.oclc.org/ooxml/officeDocument/relationships/customXmlProps" },
                { RelationBasedExporter.RelsChartUserShapes, "http://purl.oclc.org/ooxml/officeDocument/relationships/chartUserShapes" },
                { RelationBasedExporter.RelsDiagramQuickStyle, "http://purl.oclc.org/ooxml/officeDocument/relationships/diagramQuickStyle" },
                { RelationBasedExporter.RelsDiagramLayout, "http://purl.oclc.org/ooxml/officeDocument/relationships/diagramLayout" },
                { RelationBasedExporter.RelsDiagramData, "http://purl.oclc.org/ooxml/officeDocument/relationships/diagramData" },
                { RelationBasedExporter.RelsDiagramColors, "http://purl.oclc.org/ooxml/officeDocument/relationships/diagramColors" }
            };
        }

        /// <summary>
        /// Each property calls GetNamespace on every read. A value fetched before strict detection
        /// therefore stays in its transitional form, while later reads return the strict URI when
        /// the map has one.
        /// </summary>
        public override string SpreadsheetNamespace => GetNamespace(RelationBasedExporter.SpreadsheetNamespaceConst);
        public override string OfficeNamespace => GetNamespace("urn:schemas-microsoft-com:office:office");
        public override string RelationsNamespace => GetNamespace(RelationBasedExporter.RelsNamespace);
        public override string ExtendedPropertiesNamespace => GetNamespace("http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
        public override string CorePropertiesNamespace => GetNamespace("http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
        public override string CustomPropertiesNamespace => GetNamespace("http://schemas.openxmlformats.org/officeDocument/2006/custom-properties");

        public string OfficeDocumentNamespace => GetNamespace("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");

        public string PackageRelsNamespace => GetNamespace(RelationBasedExporter.PackageRelsNamespace);
        public string RelsChartsheetNamespace => GetNamespace("http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet");
        public string RelsWorksheetNamespace => GetNamespace(RelationBasedExporter.RelsWorksheetNamespace);
        public string RelsStylesNamespace => GetNamespace(RelationBasedExporter.RelsStylesNamespace);

        public string RelsCalculationChainNamespace => GetNamespace(RelationBasedExporter.RelsCalculationChainNamespace);
        public string RelsSharedStrings => GetNamespace(RelationBasedExporter.RelsSharedStringsNamespace);
        public string RelsConnectionsNamespace => GetNamespace(RelationBasedExporter.RelsConnectionsNamespace);
        public string RelsQueryTablesNamespace => GetNamespace(RelationBasedExporter.RelsQueryTablesNamespace);
        public string RelsCommentsNamespace => GetNamespace(RelationBasedExporter.RelsCommentsNamespace);
        public string RelsThreadedCommentNamespace => GetNamespace(RelationBasedExporter.RelsThreadedCommentNamespace);
        public string RelsPersonNamespace => GetNamespace(RelationBasedExporter.RelsPersonNamespace);
        public string RelsPivotTablesNamespace => GetNamespace(RelationBasedExporter.RelsPivotTablesNamespace);
        public string RelsCustomXmlPartNamespace => GetNamespace(RelationBasedExporter.RelsCustomXmlPartNamespace);
        public string SpreadsheetDrawingNamespace => GetNamespace("http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
        public string DrawingMLNamespace => GetNamespace("http://schemas.openxmlformats.org/drawingml/2006/main");
        public string VmlDrawingNamespace => GetNamespace("urn:schemas-microsoft-com:vml");
        public string VmlDrawingOfficeNamespace => GetNamespace("urn:schemas-microsoft-com:office:office");
        public string VmlDrawingExcelNamespace => GetNamespace("urn:schemas-microsoft-com:office:excel");
        public string ActiveXNamespace => GetNamespace(RelationBasedExporter.ActiveXNamespace);
        public string RelsDiagramDrawing => GetNamespace(RelationBasedExporter.RelsDiagramDrawing);
        public string DiagramDrawingMLNamespace => GetNamespace(RelationBasedExporter.DiagramDrawingMLNamespace);
        public string DiagramDrawingMLNamespace2008 => GetNamespace(RelationBasedExporter.DiagramDrawingMLNamespace2008);
        public string RelsImagesNamespace => GetNamespace(RelationBasedExporter.RelsImagesNamespace);
        public string OfficeDrawingChartStyleNamespace => GetNamespace("http://schemas.microsoft.com/office/drawing/2012/chartStyle");
        public string RelsChartStyleNamespace => GetNamespace("http://schemas.microsoft.com/office/2011/relationships/chartStyle");
        public string DrawingMLChartNamespace => GetNamespace("http://schemas.openxmlformats.org/drawingml/2006/chart");
        public string OfficeDrawingChartExNamespace => GetNamespace("http://schemas.microsoft.com/office/drawing/2014/chartex");
        public string RelsChartColorStyleNamespace => GetNamespace("http://schemas.microsoft.com/office/2011/relationships/chartColorStyle");
        public string RelsMetadataNamespace => GetNamespace(RelationBasedExporter.RelsMetadataNamespace);
        public string RelsXmlMapsNamespace => GetNamespace(RelationBasedExporter.RelsXmlMapsNamespace);
        public string RelsThemeNamespace => GetNamespace(RelationBasedExporter.RelsThemeNamespace);

        public string RelsCustomXmlNamespace => GetNamespace(RelationBasedExporter.RelsCustomXmlNamespace);
        public string RelsCustomDataNamespace => GetNamespace(RelationBasedExporter.RelsCustomDataNamespace);
        public string RelsCustomDataPropertiesNamespace => GetNamespace(RelationBasedExporter.RelsCustomDataPropertiesNamespace);
        public string RelsDataModelNamespace => GetNamespace(RelationBasedExporter.RelsDataModelNamespace);
        /// <summary>
        /// Returned as is, without GetNamespace.
        /// </summary>
        public string NamespaceXmlnsX14 => RelationBasedExporter.NamespaceXmlnsX14;
        public string NamespaceXmlnsX15 => RelationBasedExporter.NamespaceXmlnsX15;

        public string RelsPivotCacheRecordsNamespace => GetNamespace(RelationBasedExporter.RelsPivotCacheRecordsNamespace);
        public string RelsPivotCacheDefinitionNamespace => GetNamespace(RelationBasedExporter.RelsPivotCacheDefinitionNamespace);

        public string RelsCustomUI2007Namespace => GetNamespace(RelationBasedExporter.RelsCustomUI2007Namespace);
        public string RelsCustomUI2010Namespace => GetNamespace(RelationBasedExporter.RelsCustomUI2010Namespace);
        public string RelsUserCustomizationNamespace => GetNamespace(RelationBasedExporter.RelsUserCustomizationNamespace);

        public string ThreadedCommentsNamespace => GetNamespace("http://schemas.microsoft.com/office/spreadsheetml/2018/threadedcomments");

        #endregion

        /// <summary>
        /// Compared with OpenXmlRelation.TargetMode in RegisterPivotCacheDefinitionRelations to
        /// pick out external targets.
        /// </summary>
        public string ExternalTargetMode => RelationBasedExporter.ExternalTargetMode;

        public int ActualPivotCacheDefinitionId { get; set; }

        /// <summary>
        /// Builds the map from the relations on top of the stack the first time it is asked for. It
        /// then returns that same map, even after pushes and pops, until
        /// ClearDocumentRelationsIndex resets it. Dictionary.Add throws if two relations share an
        /// ID.
        /// </summary>
        public Dictionary<string, OpenXmlRelation> GetDocumentRelationsIndex()
        {
            if(documentRelationsIndex == null)
            {
                documentRelationsIndex = new Dictionary<string, OpenXmlRelation>();
                foreach(OpenXmlRelation relation in DocumentRelations)
                    documentRelationsIndex.Add(relation.Id, relation);
            }
            return documentRelationsIndex;
        }

        public void ClearDocumentRelationsIndex()
        {
            documentRelationsIndex = null;
        }

        #region Import
        /// <summary>
        /// Encryption detection seeks back to the starting position, which needs CanSeek. A
        /// non-seekable stream is therefore first copied into a ChunkedMemoryStream rewound to
        /// zero; a null or seekable stream goes straight to ImportCore.
        /// </summary>
        public virtual void Import(Stream stream)
        {
            if (stream == null || stream.CanSeek)
                ImportCore(stream);
            else
                using (var ms = new ChunkedMemoryStream())
                {
                    StreamHelper.CopyTo(stream, ms);
                    ms.Position = 0;
                    ImportCore(ms);
                }
        }

        /// <summary>
        /// Runs the import. On failure the document is optionally reset to empty content, and the
        /// exception is then rethrown unchanged.
        /// </summary>
        void ImportCore(Stream stream)
        {
            try
            {
                ImportWorkbook(stream);
            }
            catch
            {               
                if (CreateEmptyDocumentOnLoadError)
                    SetMainDocumentEmptyContent();
                throw;
            }
            finally
            {
                // Runs in finally, so the ClearInstance calls and the external link redirection
                // resets also happen after a failed import.
                RowDestination.ClearInstance();
                CellDestination.ClearInstance();
                FormulaDestination.ClearInstance();
                CellValueDestination<ICell>.ClearInstance();
                CellValueDestination<CYMENEX.SyvoRia.Model.External.ExternalCell>.ClearInstance();
                CalculationChainElement.ClearInstance();
                DocumentModel.DataContext.ExternalLinkOneBasedIndexImportRedirection = null;
                DocumentModel.DataContext.ExternalLinkOneBasedIndexExportRedirection = null;
            }
        }
        /// <summary>
        /// Opens the package and reads the root relations to find the main workbook part. It makes
        /// that part's folder the document root and pushes its relations as the base of the
        /// relation stack. In properties-only mode just the three document property parts are read;
        /// otherwise the subclass parses the workbook and the custom UI parts follow.
        /// </summary>
        void ImportWorkbook(Stream stream)
        {
            OpenPackage(stream);
            if (CancelImport)
                return;

            ILogService logService = DocumentModel.GetService<ILogService>();
            if (logService != null) logService.Clear();
            OpenXmlRelationCollection rootRelations = ImportRelations("_rels/.rels");
            // OfficeDocumentNamespace is read while strictOpenXml is still false, so the lookup
            // starts with the transitional type and falls back to the strict prefix; a strict
            // package sets strictOpenXml here. With no match at all, the default is "workbook."
            // plus MainContentExtension at the package root.
            string mainContentFileName = LookupRelationTargetByType(rootRelations, OfficeDocumentNamespace, string.Empty, "workbook." + MainContentExtension);
            // For a main part "xl/workbook.ext" this gives the folder "xl", the root for later
            // relation targets.
            documentRootFolder = Path.GetDirectoryName(mainContentFileName);
            // With that folder the main relations come from "xl/_rels/workbook.ext.rels". This
            // entry stays at the bottom of the stack for the rest of the import.
            DocumentRelationsStack.Push(ImportRelations(documentRootFolder + "/_rels/" + Path.GetFileName(mainContentFileName) + ".rels"));
            if (DocumentModel.DocumentPropertiesOnly)
            {
                ImportDocumentCoreProperties();
                ImportDocumentApplicationProperties();
                ImportDocumentCustomProperties();
            }
            else
            {
                ImportWorkbookCore(stream, mainContentFileName);
                ImportCustomUIContent(rootRelations);
            }
        }
        /// <summary>
        /// Remembers where the stream started before the base opens it as a package. If no package
        /// files appear, the stream is rewound and decrypted, and the decrypted stream is opened as
        /// the package instead. A properties-only import of an empty package is cancelled instead
        /// of decrypted.
        /// </summary>
        protected internal override void OpenPackage(System.IO.Stream stream)
        {
            long initialPosition = CalculateInitialStreamPosition(stream);
            base.OpenPackage(stream);
            if (DocumentModel.DocumentPropertiesOnly && PackageFiles.Count == 0)
                CancelImport = true;
            else if (NeedOpenEncryptedStream(stream, initialPosition))
            {
                Stream decryptedStream = OpenEncryptedStream(stream);
                if (CancelImport)
                    return;
                if (decryptedStream != null)
                    base.OpenPackage(decryptedStream);
            }
        }
        /// <summary>
        /// Decryption is attempted only when the first open produced no package files and the
        /// stream could be rewound to its starting position.
        /// </summary>
        protected virtual bool NeedOpenEncryptedStream(Stream stream, long position)
        {
            return PackageFiles.Count <= 0 && SeekToInitialStreamPosition(stream, position);
        }
        #region Encrypted Xlsx Works
        /// <summary>
        /// Reads the EncryptionInfo and EncryptedPackage streams from the container; if either is
        /// absent it returns null and the empty package stays open. Otherwise it first tries the
        /// password from the import options, or GetEncryptedPassword when that is empty. After that
        /// it asks handlers for further passwords for as long as they request another try.
        /// </summary>
        Stream OpenEncryptedStream(Stream stream)
        {
            PackageFileReader reader = new PackageFileReader(stream);
            Stream encryptionInfoStream = reader.GetCachedPackageFileStream(@"\EncryptionInfo");
            if (encryptionInfoStream == null)
                return null;
            Stream encryptedPackageStream = reader.GetCachedPackageFileStream(@"\EncryptedPackage");
            if (encryptedPackageStream == null)
                return null;

            session = EncryptionSession.Load(encryptionInfoStream);
            string password = DocumentModel.DocumentImportOptions.Password;
            if (string.IsNullOrEmpty(password))
                password = GetEncryptedPassword();

            encryptionPassword?.Dispose();
            encryptionPassword = new EncryptionPassword();
            // On success the out argument replaces the stream parameter with the decrypted stream,
            // which is what this method returns.
            EncryptionSessionError error = session.GetDecryptedStream(ref password, encryptedPackageStream, out stream);
            // Each pass raises a password request. An unhandled request leaves the error as it
            // was, and a cancelled one returns null. The loop repeats while the check-failed
            // handler marks the event handled and sets TryAgain; success or any other error ends
            // it, because RaisePasswordCheckFailed then returns false.
            if (error == EncryptionSessionError.PasswordRequired || error == EncryptionSessionError.WrongPassword)
            {
                do
                {
                    if (RaisePasswordRequest(out password))
                    {
                        if (CancelImport)
                            return null;
                        error = session.GetDecryptedStream(ref password, encryptedPackageStream, out stream);
                    }
                }
                while (RaisePasswordCheckFailed(error));
            }
            // The password is recorded before ThrowExceptionOnError runs. That call throws for a
            // password still required or wrong and, unless a handler allows it, for a failed
            // integrity check.
            encryptionPassword.Password = password;
            ThrowExceptionOnError(error);
            return stream;
        }
        /// <summary>
        /// Maps the remaining session error to a SpreadsheetDecryptionException; other error values
        /// return without throwing.
        /// </summary>
        void ThrowExceptionOnError(EncryptionSessionError error)
        {
            if (error == EncryptionSessionError.PasswordRequired)
                throw new SpreadsheetDecryptionException(SpreadsheetDecryptionError.PasswordRequired, "Password required to open this file!");
            if (error == EncryptionSessionError.WrongPassword)
                throw new SpreadsheetDecryptionException(SpreadsheetDecryptionError.WrongPassword, "Wrong password!");
            // An integrity failure throws unless ContinueOnIntegrityCheckFail returns true, which
            // needs a handler that marks the event handled and leaves Cancel false.
            if (error == EncryptionSessionError.IntegrityError)
                if (!ContinueOnIntegrityCheckFail())
                    throw new SpreadsheetDecryptionException(SpreadsheetDecryptionError.IntegrityCheckFailed, "Encrypted file integrity check failed!\r\nThis file may have been tampered with or corrupted.");
        }
        /// <summary>
        /// Returns false when no handler took the request, leaving password null. Otherwise it
        /// copies the handler's password and cancel flag and returns true even when Cancel was set,
        /// so the caller checks CancelImport next.
        /// </summary>
        bool RaisePasswordRequest(out string password)
        {
            string fileName = Path.GetFileName(InnerOptions.SourceUri);
            using (EncryptedFilePasswordRequestEventArgs requestArgs = new EncryptedFilePasswordRequestEventArgs(fileName))
            {
                DocumentModel.RaiseEncryptedFilePasswordRequest(requestArgs);
                password = null;
                if (!requestArgs.Handled)
                    return false;
                CancelImport = requestArgs.Cancel;
                password = requestArgs.Password;
            }
            return true;
        }
        /// <summary>
        /// Only the password-required and wrong-password errors raise the event. The result is true
        /// only when a handler marked it handled and asked to try again.
        /// </summary>
        bool RaisePasswordCheckFailed(EncryptionSessionError decryptionError)
        {
            SpreadsheetDecryptionError error;
            if (decryptionError == EncryptionSessionError.WrongPassword)
                error = SpreadsheetDecryptionError.WrongPassword;
            else if (decryptionError == EncryptionSessionError.PasswordRequired)
                error = SpreadsheetDecryptionError.PasswordRequired;
            else
                return false;
            string fileName = Path.GetFileName(InnerOptions.SourceUri);
            EncryptedFilePasswordCheckFailedEventArgs passwordCheckFailedEventArgs =
                new EncryptedFilePasswordCheckFailedEventArgs(fileName, error);
            DocumentModel.RaiseEncryptedFilePasswordCheckFailed(passwordCheckFailedEventArgs);
            if (!passwordCheckFailedEventArgs.Handled)
                return false;
            return passwordCheckFailedEventArgs.TryAgain;
        }
        bool ContinueOnIntegrityCheckFail()
        {
            EncryptedFileIntegrityCheckFailedEventArgs integrityFailedEventArgs =
                new EncryptedFileIntegrityCheckFailedEventArgs();
            DocumentModel.RaiseEncryptedFileIntegrityCheckFailed(integrityFailedEventArgs);
            if (!integrityFailedEventArgs.Handled)
                return false;
            return !integrityFailedEventArgs.Cancel;
        }
        /// <summary>
        /// Returns -1 for a null stream or when reading Position throws;
        /// SeekToInitialStreamPosition then refuses to rewind.
        /// </summary>
        long CalculateInitialStreamPosition(Stream stream)
        {
            if (stream == null)
                return -1;
            try
            {
                return stream.Position;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// True only after a successful seek. A non-seekable stream, a negative position or an
        /// exception during the seek yields false.
        /// </summary>
        bool SeekToInitialStreamPosition(Stream stream, long position)
        {
            try
            {
                if (stream.CanSeek && position >= 0)
                {
                    stream.Seek(position, SeekOrigin.Begin);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #endregion
        #region MainContent
        /// <summary>
        /// Content types are read first so the progress total is known, then styles and shared
        /// strings. The external link redirections are cleared before the workbook part is read.
        /// </summary>
        protected override void BeforeImportMainDocument()
        {
            base.BeforeImportMainDocument();
            ImportContentTypes();
            ImportStyles();
            ImportSharedStringTable();
            DocumentModel.DataContext.ExternalLinkOneBasedIndexImportRedirection = null;
            DocumentModel.DataContext.ExternalLinkOneBasedIndexExportRedirection = null;
        }

        /// <summary>
        /// Hands the decryption session and password to the document's encryption properties (both
        /// null for an unencrypted package), then disposes and drops the importer's password
        /// object.
        /// </summary>
        public override void EndSetMainDocumentContent()
        {
            DocumentModel.Properties.Encryption.PreserveSession(session, encryptionPassword?.Password);
            encryptionPassword?.Dispose();
            encryptionPassword = null;
            base.EndSetMainDocumentContent();
        }

        /// <summary>
        /// Runs after the main workbook part, in a fixed order.
        /// ConditionalFormattingCreatorCollection is cleared at the start and applied only after
        /// ApplyDefinedNameReferences. Pivot tables look up their cache in
        /// DocumentModel.PivotCaches, so ImportPivotCaches runs before ImportPivotTables. Drawings
        /// are imported before charts, chart user shapes and chart-ex parts.
        /// </summary>
        protected override void AfterImportMainDocument()
        {
            base.AfterImportMainDocument();
            OverrideCalculationMode();
            ConditionalFormattingCreatorCollection.Clear();
            ImportExternalReference();
            ImportDocumentCoreProperties();
            ImportDocumentApplicationProperties();
            ImportDocumentCustomProperties();
            ImportWorksheets();
            ImportFormControlProperties();
            ImportActiveXContent();
            ImportVmlDrawings();
            ImportPersons();
            ImportThreadedComments();
            ImportComments();
            ImportTables();
            ImportPrinterSettings();
            ImportConnections();
            ImportPivotCaches();
            ImportPivotCacheRecords();
            ImportPivotTables();
            ImportSlicerCaches();
            ImportSlicers();
            ImportTimelineCaches();
            ImportTimelines();
            ImportDrawings();
            ImportCharts();
            ImportChartUserShapes();
            ImportChartsEx();
            ImportVmlHFDrawings();
            ImportMetadata();
            ImportXmlMaps();
            ImportQueryTables();
            ImportTheme();
            ImportVbaProject();
            ImportVolatileDependencies();
            ApplyDefinedNameReferences();
            ConditionalFormattingCreatorData.ApplyCollection(ConditionalFormattingCreatorCollection);
            ImportCalculationChain();
            ImportCustomXmlPart();
            ImportCustomData();
            ImportDataModel();
        }
        #endregion

        #region Progress
        protected Stream StreamProxy { get; set; }

        /// <summary>
        /// Progress hook that does nothing by default; an override can call ImportContentTypesCore
        /// here.
        /// </summary>
        protected internal virtual void ImportContentTypes() { }

        /// <summary>
        /// Copies [Content_Types].xml into memory, collects the parts that count toward progress
        /// and sums their lengths into contentLengthToImport. If the package lacks that part, the
        /// total stays zero and progress reporting stays off.
        /// </summary>
        protected void ImportContentTypesCore()
        {
            PackageFile file = GetPackageFile("[Content_Types].xml");
            if (file != null)
            {
                using (MemoryStream cachedStream = new MemoryStream())
                {
                    file.Stream.CopyTo(cachedStream);
                    LoadProgressPackageFileNames(cachedStream);
                    contentLengthToImport = CalculateContentLengthToImport();
                }
            }
        }

        /// <summary>
        /// The base accepts no content type, so without an override no part counts toward progress.
        /// </summary>
        protected virtual bool IsProgressContentType(string contentType) => false;

        /// <summary>
        /// Scans every Override element. The leading slash of PartName is trimmed so the name can
        /// match PackageFile.FileName in CalculateContentLengthToImport.
        /// </summary>
        void LoadProgressPackageFileNames(Stream stream)
        {
            stream.Position = 0;
            XmlReader reader = SafeXml.CreateReader(stream);
            if (reader != null)
            {
                while (reader.ReadToFollowing("Override"))
                {
                    string partName = reader.GetAttribute("PartName");
                    string contentType = reader.GetAttribute("ContentType");
                    if (IsProgressContentType(contentType))
                        ProgressPackageFileNames.Add(partName.TrimStart('/'));
                }
            }
        }
        long CalculateContentLengthToImport()
        {
            long result = 0;
            foreach (PackageFile file in PackageFiles)
            {
                if (ProgressPackageFileNames.Contains(file.FileName))
                    result += file.StreamLength;
            }
            return result;
        }

        /// <summary>
        /// The progress total, and the summed lengths of parts already finished; CheckProgress adds
        /// the position inside the part in progress.
        /// </summary>
        long contentLengthToImport = 0, importedContentLength = 0;

        /// <summary>
        /// Reports percent done as 100 * (finished + current position) / total. With a total of
        /// 1000, 300 finished and the proxy at position 200, it sets 50. Nothing is reported while
        /// the total is zero or no part stream is being tracked.
        /// </summary>
        protected internal override void CheckProgress()
        {
            if (contentLengthToImport > 0 && StreamProxy != null)
                ProgressIndication.SetProgress((int)(100 * (importedContentLength + StreamProxy.Position) / contentLengthToImport));
        }
        /// <summary>
        /// Adds the full length of the tracked part to the finished total and stops tracking it.
        /// </summary>
        protected void FinishDocumentPartProgress()
        {
            if (StreamProxy != null)
                importedContentLength += StreamProxy.Length;
            StreamProxy = null;
        }
        /// <summary>
        /// Overridden with empty bodies, so the base's begin, end and content progress steps do
        /// nothing for this importer.
        /// </summary>
        protected override void BeginProgressIndication()
        {

        }
        protected override void EndProgressIndication()
        {

        }
        protected override void ImportContentProgressIndication()
        {

        }
        #endregion

        #region Import Persons
        /// <summary>
        /// Reads every person-list part that the main relations point to. A part that is absent, or
        /// whose root is not personList in the threaded comments namespace, is skipped.
        /// </summary>
        protected internal void ImportPersons()
        {
            foreach (OpenXmlRelation personsRelation in DocumentRelations)
            {
                if (personsRelation.Type == RelsPersonNamespace)
                {
                    string personsPath = CalculateRelationTargetCore(personsRelation, DocumentRootFolder, string.Empty);
                    XmlReader xmlReader = GetPackageFileXmlReader(personsPath);
                    if (xmlReader != null && ReadToRootElement(xmlReader, "personList", ThreadedCommentsNamespace))
                    {
                        Destination destination = new PersonsDestination(this);
                        ImportContent(xmlReader, destination, personsPath);
                    }
                }
            }
        }
        #endregion

        #region Import Threaded Comments
        /// <summary>
        /// Reads each threaded comment part with CurrentWorksheet set to the sheet that referenced
        /// it, and restores the previous sheet afterwards even when parsing throws.
        /// </summary>
        protected internal void ImportThreadedComments() 
        {
            foreach (KeyValuePair<string, Worksheet> pair in ThreadedCommentRelations)
            {
                string fileName = pair.Key;

                XmlReader xmlReader = GetPackageFileXmlReader(fileName);
                if (xmlReader == null || !ReadToRootElement(xmlReader, "ThreadedComments", ThreadedCommentsNamespace))
                    return;

                Worksheet oldCurrentWorksheet = CurrentWorksheet;
                try
                {
                    CurrentWorksheet = pair.Value;
                    Destination destination = new ThreadedCommentsDestination(this);
                    ImportContent(xmlReader, destination, fileName);
                }
                finally
                {
                    CurrentWorksheet = oldCurrentWorksheet;
                }
            }
        }
        #endregion

        #region Import ExternalReference 
        /// <summary>
        /// Resolves each registered external reference ID against the main relations in
        /// registration order, passing its index i to the subclass. When the subclass reports
        /// success, the link's own .rels is read for its workbook path.
        /// AfterImportExternalReferences runs once at the end.
        /// </summary>
        protected internal virtual void ImportExternalReference()
        {
            int count = ExternalReferenceIdCollection.Count;
            for (int i = 0; i < count; i++)
            {
                string relationId = ExternalReferenceIdCollection[i];
                string fileName = LookupRelationTargetById(DocumentRelations, relationId, DocumentRootFolder, string.Empty);
                if (ImportExternalReferenceCore(fileName, i, relationId))
                    ReadExternalFilePath(fileName);
            }
            AfterImportExternalReferences();
        }
        protected virtual void AfterImportExternalReferences() { }
        /// <summary>
        /// Looks up CurrentExternalFileRelationId in the external link's .rels and writes the
        /// prepared path onto the workbook of the last entry in DocumentModel.ExternalLinks. It
        /// therefore depends on ImportExternalReferenceCore having just added that link.
        /// </summary>
        protected internal virtual void ReadExternalFilePath(string fileName)
        {
            OpenXmlRelationCollection relations = ImportRelations(Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels");
            OpenXmlRelation relation = relations.LookupRelationById(CurrentExternalFileRelationId);
            if (relation != null)
            {
                ExternalWorkbook externalWorkbook = DocumentModel.ExternalLinks[DocumentModel.ExternalLinks.Count - 1].Workbook;
                externalWorkbook.Path = PrepareExternalPath(relation.UnescapeTarget(), relation.Type);
            }
        }
        /// <summary>
        /// The relation type selects the kind of path. A link-path relation is resolved against the
        /// current file by PrepareExternalLinkPath. The startup, alternate startup and library
        /// types keep the path text with that kind, and any other type is marked Missing. Types are
        /// compared case-insensitively after GetNamespace, so strict packages match too.
        /// </summary>
        protected ExternalWorkbookPath PrepareExternalPath(string path, string relationType)
        {
            if (relationType.CompareInvariantCultureIgnoreCase(GetNamespace(RelationBasedExporter.RelsExternalLinkPathNamespace)) == 0)
                return PrepareExternalLinkPath(path, DocumentModel.DocumentSaveOptions.CurrentFileName);
            else
            {
                ExternalWorkbookPathType type;
                if (relationType.CompareInvariantCultureIgnoreCase(GetNamespace(RelationBasedExporter.RelsExternalLinkXlStartupNamespace)) == 0)
                    type = ExternalWorkbookPathType.Startup;
                else if (relationType.CompareInvariantCultureIgnoreCase(GetNamespace(RelationBasedExporter.RelsExternalLinkXlAlternateStartupNamespace)) == 0)
                    type = ExternalWorkbookPathType.AlternativeStartup;
                else if (relationType.CompareInvariantCultureIgnoreCase(GetNamespace(RelationBasedExporter.RelsExternalLinkXlLibraryNamespace)) == 0)
                    type = ExternalWorkbookPathType.Library;
                else
                    type = ExternalWorkbookPathType.Missing;
                return new ExternalWorkbookPath(path, type);
            }
        }
        /// <summary>
        /// Classifies an external workbook path and, where it can, makes it absolute. An empty path
        /// gives ExternalWorkbookPath.Empty, and an absolute URI whose scheme is not file keeps its
        /// text as TransferProtocol.
        /// </summary>
        protected ExternalWorkbookPath PrepareExternalLinkPath(string path, string currentFileName)
        {
            if (string.IsNullOrEmpty(path))
                return ExternalWorkbookPath.Empty;

            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri) && uri.Scheme != "file")
                return new ExternalWorkbookPath(path, ExternalWorkbookPathType.TransferProtocol);

            // Once separators are unified, a "file:" prefix followed by three separators is eight
            // characters, so Remove(0, 8) leaves the remainder. A remainder starting with two
            // separators is a UNC share; anything else is absolute.
            path = path.Replace(ExternalWorkbookPath.RelativeSeparatorChar, ExternalWorkbookPath.AbsoluteSeparatorChar);
            if (path.StartsWith("file:\\\\\\"))
            {
                path = path.Remove(0, 8);
                if (path.StartsWith(@"\\"))
                    return new ExternalWorkbookPath(path, ExternalWorkbookPathType.UNCVolume);
                else
                    return new ExternalWorkbookPath(path, ExternalWorkbookPathType.Absolute);
            }
            // Other paths are anchored to AbsPath, or to the current file name when AbsPath is
            // empty. With neither, the path stays Relative.
            string dir = AbsPath;
            if (string.IsNullOrEmpty(dir))
                dir = currentFileName;
            if (!string.IsNullOrEmpty(dir))
            {
                // A path that starts with a separator is placed on the anchor's volume. When
                // DoesStartWithVolume accepts the anchor, its first two characters are kept, so
                // the anchor D:\data\a.xlsx and the path \shared\b.xlsx give D:\shared\b.xlsx.
                // Without a volume the path stays Relative.
                if (path[0] == ExternalWorkbookPath.AbsoluteSeparatorChar)
                {
                    if (ExternalWorkbookPath.DoesStartWithVolume(dir))
                    {
                        dir = dir.Remove(2);
                        path = dir + path;
                    }
                    else
                        return new ExternalWorkbookPath(path, ExternalWorkbookPathType.Relative);
                    }
                else
                {
                    // Any other path is joined to the anchor's folder with the absolute separator;
                    // an anchor with no folder leaves the path Relative.
                    dir = ExternalWorkbookPath.GetDirectoryName(dir);
                    if (string.IsNullOrEmpty(dir))
                        return new ExternalWorkbookPath(path, ExternalWorkbookPathType.Relative);

                    path = dir + ExternalWorkbookPath.AbsoluteSeparatorChar + path;
                }
                return new ExternalWorkbookPath(path, ExternalWorkbookPathType.Absolute);
            }
            else
                return new ExternalWorkbookPath(path, ExternalWorkbookPathType.Relative);
        }
        #endregion

        #region Import DocumentProperties
        /// <summary>
        /// Document properties come from fixed package paths, not from relation lookups. A part
        /// that is not in the package is skipped.
        /// </summary>
        protected internal virtual void ImportDocumentCoreProperties()
        {
            string fileName = "docProps/core.xml";
            XmlReader xmlReader = GetPackageFileXmlReader(fileName);
            if (xmlReader == null)
                return;
            ImportDocumentCorePropertiesCore(xmlReader, fileName);
        }
        protected internal virtual void ImportDocumentCorePropertiesCore(XmlReader reader, string contentFileName)
        {
            if (!ReadToRootElement(reader, "coreProperties", CorePropertiesNamespace))
                return;

            Destination destination = new DocumentCorePropertiesDestination(this);
            // The destination's open handler is called for the root element explicitly, before
            // ImportContent runs over the element's content.
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, contentFileName);
        }
        protected internal virtual void ImportDocumentApplicationProperties()
        {
            string fileName = "docProps/app.xml";
            XmlReader xmlReader = GetPackageFileXmlReader(fileName);
            if (xmlReader == null)
                return;
            ImportDocumentApplicationPropertiesCore(xmlReader, fileName);
        }
        protected internal void ImportDocumentApplicationPropertiesCore(XmlReader reader, string contentFileName)
        {
            if (!ReadToRootElement(reader, "Properties", ExtendedPropertiesNamespace))
                return;
            Destination destination = new DocumentApplicationPropertiesDestination(this);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, contentFileName);
        }
        protected internal virtual void ImportDocumentCustomProperties()
        {
            string fileName = "docProps/custom.xml";
            XmlReader xmlReader = GetPackageFileXmlReader(fileName);
            if (xmlReader == null)
                return;
            if (!ReadToRootElement(xmlReader, "Properties", CustomPropertiesNamespace))
                return;
            Destination destination = new DocumentCustomPropertiesDestination(this);
            destination.ProcessElementOpen(xmlReader);
            ImportContent(xmlReader, destination, fileName);
        }
        #endregion
        #region Import FormControlProperties
        /// <summary>
        /// Reads each form control properties part with that part's relations on the stack; parts
        /// not in the package are skipped.
        /// </summary>
        protected internal virtual void ImportFormControlProperties()
        {
            foreach (KeyValuePair<string, FormControlProperties> pair in FormControlPropertiesRelations)
            {
                string fileName = pair.Key;
                FormControlProperties properties = pair.Value;
                XmlReader reader = GetPackageFileXmlReader(fileName);
                if (reader == null)
                    continue;
                OpenXmlRelationCollection relations = GetActiveXRelations(fileName);
                ImportFormControlPropertiesCore(reader, properties, relations, fileName);
            }
        }
        /// <summary>
        /// The part's relations are pushed only after the root check passes and are popped in
        /// finally, so the stack stays balanced whether parsing succeeds or throws.
        /// </summary>
        protected internal virtual void ImportFormControlPropertiesCore(XmlReader reader, FormControlProperties properties, OpenXmlRelationCollection rels, string contentFileName)
        {
            if (reader == null)
                return;
            if (!ReadToRootElement(reader, "formControlPr"))
                return;

            DocumentRelationsStack.Push(rels);
            try
            {
                FormControlPropertiesDestination destination = new FormControlPropertiesDestination(this, properties);
                destination.ProcessElementOpen(reader);
                ImportContent(reader, destination, contentFileName);
            }
            finally
            {
                DocumentRelationsStack.Pop();
            }
        }
        #endregion

        #region Import ActiveXContent
        /// <summary>
        /// Same pattern for ActiveX parts, filling the ActiveXControlData of the properties that
        /// registered each part.
        /// </summary>
        protected internal virtual void ImportActiveXContent()
        {
            foreach (KeyValuePair<string, FormControlProperties> pair in ActiveXFormControlRelations)
            {
                string fileName = pair.Key;
                FormControlProperties properties = pair.Value;
                XmlReader reader = GetPackageFileXmlReader(fileName);
                if (reader == null)
                    continue;
                OpenXmlRelationCollection relations = GetActiveXRelations(fileName);
                ImportActiveXContentCore(reader, properties.ActiveXControlData, relations, fileName);
            }
        }
        protected internal virtual void ImportActiveXContentCore(XmlReader reader, ActiveXControlData activeXControlData, OpenXmlRelationCollection rels, string contentFileName)
        {
            if (reader == null)
                return;
            if (!ReadToRootElement(reader, "ocx", ActiveXNamespace))
                return;

            DocumentRelationsStack.Push(rels);
            try
            {
                ActiveXControlDataDestination destination = new ActiveXControlDataDestination(this, activeXControlData);
                destination.ProcessElementOpen(reader);
                ImportContent(reader, destination, contentFileName);
            }
            finally
            {
                DocumentRelationsStack.Pop();
            }
        }
        /// <summary>
        /// For "xl/activeX/activeX1.xml" this reads the folder's "_rels/activeX1.xml.rels" through
        /// the relation cache. A .rels file that is not in the package gives an empty collection.
        /// </summary>
        OpenXmlRelationCollection GetActiveXRelations(string fileName)
        {
            string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
            return GetRelations(relationFileName);
        }
        /// <summary>
        /// Resolves the ID against the relations on top of the stack, using DocumentRootFolder +
        /// "/activeX" as root. Returns the part's bytes, or null when the target is not in the
        /// package.
        /// </summary>
        protected internal byte[] LookupBinaryContentByRelationId(string relationId)
        {
            string rootFolder = DocumentRootFolder + "/activeX";
            Stream stream = CreatePackageFileStreamByRelationId(relationId, rootFolder);
            if (stream == null)
                return null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                memoryStream.Position = 0;
                return memoryStream.ToArray();
            }
        }
        #endregion

        #region Import VmlDrawings
        /// <summary>
        /// Reads each sheet's VML part as text, skipping empty or absent ones, and imports it with
        /// its own relations.
        /// </summary>
        protected internal virtual void ImportVmlDrawings()
        {
            foreach (KeyValuePair<string, InternalSheetBase> pair in WorksheetVmlDrawingRelations)
            {
                string fileName = pair.Key;
                string vmlContent = GetVmlContent(fileName);
                if (!string.IsNullOrEmpty(vmlContent))
                    ImportVmlDrawingsCore(pair.Value, vmlContent, GetVmlDrawingRelations(fileName), fileName);
            }
        }
        /// <summary>
        /// The whole part is read into a string because ImportVmlDrawingsCore may parse it a second
        /// time after ValidateXml.
        /// </summary>
        string GetVmlContent(string fileName)
        {
            Stream stream = GetPackageFileStream(fileName);
            if (stream == null)
                return null;
            return new StreamReader(stream).ReadToEnd();
        }
        OpenXmlRelationCollection GetVmlDrawingRelations(string fileName)
        {
            string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
            return GetRelations(relationFileName);
        }
        /// <summary>
        /// Parses a VML part into the sheet, swallowing errors from the first pass. If no VML
        /// drawing was registered, the text goes through ValidateXml and is parsed once more, this
        /// time without catching errors. If that pass still registers nothing, the sheet gets an
        /// empty VmlDrawing. Afterwards the relations are popped and the image and stream caches
        /// cleared.
        /// </summary>
        protected internal virtual void ImportVmlDrawingsCore(InternalSheetBase sheet, string vmlContent, OpenXmlRelationCollection rels, string contentFileName)
        {
            XmlReader reader = CreateXmlReaderByString(vmlContent);
            if (reader == null)
                return;
            documentRelationsStack.Push(rels);
            try
            {
                try
                {
                    ImportVmlDrawingContent(reader, sheet, contentFileName);
                }
                catch
                {
                }
            }
            finally
            {
                reader.Close();
                if (!HasValidCurrentVmlDrawing)
                {
                    vmlContent = ValidateXml(vmlContent);
                    reader = CreateXmlReaderByString(vmlContent);
                    ImportVmlDrawingContent(reader, sheet, contentFileName);
                    if (!HasValidCurrentVmlDrawing)
                        sheet.VmlDrawing = new VmlDrawing(sheet);
                }

                documentRelationsStack.Pop();
                PackageImages.Clear();
                PackageFileStreams.Clear();
            }
        }
        /// <summary>
        /// Makes the target sheet both CurrentSheet and CurrentDrawingObjectsContainer while
        /// parsing, and restores both in finally. A document whose root element is not named xml is
        /// skipped.
        /// </summary>
        protected internal virtual void ImportVmlDrawingContent(XmlReader reader, InternalSheetBase sheet, string contentFileName)
        {
            if (!ReadToRootElement(reader, "xml"))
                return;
            InternalSheetBase currentSheet = CurrentSheet;
            IDrawingObjectsContainer currentDrawingObjectsContainer = CurrentDrawingObjectsContainer;

            CurrentSheet = sheet;
            CurrentDrawingObjectsContainer = sheet;
            try
            {
                ImportContent(reader, new VmlDrawingDestination(this),
                        contentFileName);
            }
            finally
            {
                CurrentSheet = currentSheet;
                CurrentDrawingObjectsContainer = currentDrawingObjectsContainer;
            }
        }
        /// <summary>
        /// Attaches the drawing under construction to CurrentSheet and marks the VML import valid,
        /// which ImportVmlDrawingsCore checks.
        /// </summary>
        protected internal void RegisterCurrentVmlDrawing()
        {
            CurrentSheet.VmlDrawing = currentVmlDrawing;
            HasValidCurrentVmlDrawing = true;
        }
        /// <summary>
        /// Starts a drawing for CurrentSheet with a fresh image cache. The drawing counts as
        /// invalid until RegisterCurrentVmlDrawing is called.
        /// </summary>
        protected internal void CreateNewVmlDrawing()
        {
            HasValidCurrentVmlDrawing = false;
            currentVmlDrawing = new VmlDrawing(CurrentSheet);
            currentVmlDrawingPackageImages = new Dictionary<string, OfficeNativeImage>();
        }
        string ValidateXml(string xmlContent)
        {
            return XmlValidator.ValidateXml(xmlContent);
        }
        /// <summary>
        /// Wraps a native image already cached for this VML drawing in a new reference image.
        /// Otherwise it decodes the part the relation points to and caches its native root image. A
        /// target not in the package, or an exception while decoding, gives null and caches
        /// nothing.
        /// </summary>
        public OfficeImage LookupVmlImageByRelationId(IDocumentModel documentModel, string relationId, string rootFolder)
        {

            if (currentVmlDrawingPackageImages.TryGetValue(relationId, out OfficeNativeImage image))
                return new OfficeReferenceImage(documentModel, image);
            Stream stream = LookupVmlPackageFileStreamByRelationId(relationId, rootFolder, false);
            if (stream == null)
                return null;
            try
            {
                OfficeReferenceImage officeImage = documentModel.CreateImage(stream);
                if (officeImage != null)
                    currentVmlDrawingPackageImages.Add(relationId, officeImage.NativeRootImage);
                return officeImage;
            }
            catch
            {
                return null;
            }
        }
        Stream LookupVmlPackageFileStreamByRelationId(string relationId, string rootFolder, bool cacheStream)
        {
            Stream stream = CreatePackageFileStreamByRelationId(relationId, rootFolder);
            if (stream == null)
                return null;
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            return stream;
        }
        #endregion

        #region Import Tables
        /// <summary>
        /// Imports each table part with that part's relations on top of the stack.
        /// </summary>
        void ImportTables()
        {
            foreach (KeyValuePair<string, Worksheet> pair in TableRelations)
            {
                string fileName = pair.Key;
                string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
                OpenXmlRelationCollection relations = GetRelations(relationFileName);
                documentRelationsStack.Push(relations);
                ImportTablesCore(fileName, pair.Value);
                documentRelationsStack.Pop();
            }
        }
        #endregion
        #region PrinterSettings
        /// <summary>
        /// Loads each printer settings part once: sheets pointing at the same target reuse the byte
        /// array read for the first of them. The key selects the sheet from
        /// DocumentModel.SheetOrderCollection. The bytes are stored on the sheet and applied to its
        /// print setup, with the second argument true for regular worksheets.
        /// </summary>
        protected internal virtual void ImportPrinterSettings()
        {
            Dictionary<string, byte[]> searchPrinterSettings = new Dictionary<string, byte[]>();
            byte[] actualPrinterSettigns;
            foreach (var sheetPrinterSettingsRelation in PrinterSettingsRelations)
            {
                string relationTarget = sheetPrinterSettingsRelation.Value;
                InternalSheetBase sheet = DocumentModel.SheetOrderCollection[sheetPrinterSettingsRelation.Key];
                if (searchPrinterSettings.ContainsKey(relationTarget))
                {
                    actualPrinterSettigns = searchPrinterSettings[relationTarget];
                    sheet.Properties.PrinterSettings = actualPrinterSettigns;
                    sheet.Properties.PrintSetup.ApplyPrinterSettings(actualPrinterSettigns, sheet.SheetType == SheetType.RegularWorksheet);
                    continue;
                }
                Stream stream = GetPackageFileStream(relationTarget);
                using (MemoryStream tempMemoryStream = new MemoryStream())
                {
                    stream.CopyTo(tempMemoryStream);
                    tempMemoryStream.Position = 0;
                    actualPrinterSettigns = tempMemoryStream.ToArray();
                }
                searchPrinterSettings.Add(relationTarget, actualPrinterSettigns);
                sheet.Properties.PrinterSettings = actualPrinterSettigns;
                sheet.Properties.PrintSetup.ApplyPrinterSettings(actualPrinterSettigns, sheet.SheetType == SheetType.RegularWorksheet);
            }
        }
        #endregion
        #region Import Drawings
        /// <summary>
        /// Imports each drawing part with its relations pushed, then clears the internal reader
        /// before the next part. Camera tool pictures are registered once, after the last drawing.
        /// </summary>
        protected internal virtual void ImportDrawings()
        {
            foreach (KeyValuePair<string, InternalSheetBase> pair in DrawingsRelations)
            {
                string fileName = pair.Key;
                XmlReader reader = GetPackageFileXmlReaderChain(pair.Key);
                if (reader != null)
                {
                    string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
                    documentRelationsStack.Push(GetRelations(relationFileName));
                    try
                    {
                        ImportDrawingsCore(reader, pair.Value, fileName);
                    }
                    finally
                    {
                        documentRelationsStack.Pop();
                    }
                }
                internalReader = null;
            }

            RegisterCameraToolPictures();
        }
        /// <summary>
        /// Parses the drawing into the given sheet, then imports the SmartArt in SmartArtRelations.
        /// It clears the image and stream caches keyed by relation ID, because the next drawing's
        /// IDs may repeat. Finally it registers connection shapes of CurrentWorksheet, a step
        /// skipped when that is null.
        /// </summary>
        protected internal virtual void ImportDrawingsCore(XmlReader reader, InternalSheetBase sheet, string contentFileName)
        {
            if (!ReadToRootElement(reader, "wsDr", SpreadsheetDrawingNamespace))
                return;

            CurrentSheet = sheet;
            Destination destination = new DrawingDestination(this);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, contentFileName);
            ImportSmartArt();
            PackageImages.Clear();
            PackageFileStreams.Clear();
            RegisterConnectionShapes(CurrentWorksheet);
        }
        /// <summary>
        /// Registers the picture of each camera tool shape and then empties the map.
        /// </summary>
        protected internal void RegisterCameraToolPictures()
        {
            foreach (KeyValuePair<string, VmlShape> pair in CameraToolShapes)
            {
                VmlShape shape = pair.Value;
                shape.RegisterCameraToolPicture();
            }

            CameraToolShapes.Clear();
        }
        /// <summary>
        /// Extension relations are collected from the drawing's relations before the diagrams are
        /// read. All three SmartArt maps are then cleared, so the next drawing starts with empty
        /// maps and its relation IDs cannot clash.
        /// </summary>
        protected internal void ImportSmartArt()
        {
            ImportSmartArtDataModelExtensions();
            ImportSmartArtCore();

            SmartArtRelations.Clear();
            SmartArtDataModelExtensionRelations.Clear();
            SmartArtDataModelExtensionPaths.Clear();
        }
        /// <summary>
        /// Maps the ID of each diagram drawing relation on top of the stack to its resolved target.
        /// </summary>
        void ImportSmartArtDataModelExtensions()
        {
            foreach (OpenXmlRelation relation in DocumentRelations)
                if (relation.Type == RelsDiagramDrawing)
                {
                    string relationTarget = OpenXmlImportRelationHelper.CalculateRelationTarget(relation, DocumentRootFolder, string.Empty);
                    SmartArtDataModelExtensionRelations.Add(relation.Id, relationTarget);
                }
        }
        /// <summary>
        /// For each diagram, reads its colors, layout, style and data parts and the images of the
        /// data part, then the data model extension parts.
        /// </summary>
        void ImportSmartArtCore()
        {
            foreach (KeyValuePair<SmartArtPartsImportExportInfo, SmartArtDiagram> pair in SmartArtRelations)
            {
                SmartArtPartsImportExportInfo importInfo = pair.Key;
                SmartArtDiagram smartArt = pair.Value;
                ImportSmartArtParts(smartArt, importInfo);
                ImportSmartArtImages(smartArt, importInfo.DataPartRelationPath);
            }
            ImportSmartArtDataModelExtensionsContent();
        }
        protected internal void ImportSmartArtDataModelExtensionsContent()
        {
            foreach (KeyValuePair<string, SmartArtDiagram> pair in SmartArtDataModelExtensionPaths)
            {
                string partPath = pair.Key;
                SmartArtDiagram smartArt = pair.Value;
                ImportSmartArtDataModelExtensionPart(smartArt, partPath);
                ImportSmartArtImages(smartArt, partPath);
            }
        }
        /// <summary>
        /// If the data part's root does not match, the method returns without importing that part.
        /// The three other parts are read independently and skipped when absent or when their root
        /// does not match.
        /// </summary>
        void ImportSmartArtParts(SmartArtDiagram smartArt, SmartArtPartsImportExportInfo importInfo)
        {
            ImportSmartArtColorsPart(smartArt, importInfo.ColorsPartRelationPath);
            ImportSmartArtLayoutPart(smartArt, importInfo.LayoutPartRelationPath);
            ImportSmartArtStylesPart(smartArt, importInfo.StylesPartRelationPath);

            XmlReader dataPartReader = GetPackageFileXmlReader(importInfo.DataPartRelationPath);
            if (dataPartReader != null)
            {
                if (!ReadToRootElement(dataPartReader, "dataModel", DiagramDrawingMLNamespace))
                    return;
                Destination destination = new DiagramDataModelDestination(this, smartArt);
                ImportContent(dataPartReader, destination, importInfo.DataPartRelationPath);
            }
        }
        void ImportSmartArtColorsPart(SmartArtDiagram smartArt, string partPath)
        {
            XmlReader colorsPartReader = GetPackageFileXmlReader(partPath);
            if (colorsPartReader == null)
                return;
            if (!ReadToRootElement(colorsPartReader, "colorsDef", DiagramDrawingMLNamespace))
                return;
            Destination destination = new SmartArtColorsPartDestination(this, smartArt);
            destination.ProcessElementOpen(colorsPartReader);
            ImportContent(colorsPartReader, destination, partPath);
        }
        void ImportSmartArtLayoutPart(SmartArtDiagram smartArt, string partPath)
        {
            XmlReader layoutPartReader = GetPackageFileXmlReader(partPath);
            if (layoutPartReader == null)
                return;
            if (!ReadToRootElement(layoutPartReader, "layoutDef", DiagramDrawingMLNamespace))
                return;
            Destination destination = new SmartArtLayoutPartDestination(this, smartArt);
            destination.ProcessElementOpen(layoutPartReader);
            ImportContent(layoutPartReader, destination, partPath);
        }
        void ImportSmartArtStylesPart(SmartArtDiagram smartArt, string partPath)
        {
            XmlReader stylesPartReader = GetPackageFileXmlReader(partPath);
            if (stylesPartReader == null)
                return;
            if (!ReadToRootElement(stylesPartReader, "styleDef", DiagramDrawingMLNamespace))
                return;
            Destination destination = new SmartArtStylesPartDestination(this, smartArt);
            destination.ProcessElementOpen(stylesPartReader);
            ImportContent(stylesPartReader, destination, partPath);
        }
        void ImportSmartArtDataModelExtensionPart(SmartArtDiagram smartArt, string partPath)
        {
            XmlReader modelExtensionPartReader = GetPackageFileXmlReader(partPath);
            if (modelExtensionPartReader == null)
                return;
            if (!ReadToRootElement(modelExtensionPartReader, "drawing", DiagramDrawingMLNamespace2008))
                return;
            Destination destination = new SmartArtDataModelExtensionPartDestination(this, smartArt);
            destination.ProcessElementOpen(modelExtensionPartReader);
            ImportContent(modelExtensionPartReader, destination, partPath);
        }
        /// <summary>
        /// Loads each image relation of the given part into the diagram's image map under its
        /// relation ID, keeping the first image for a repeated ID. The part's relations are pushed
        /// and both caches emptied before and after, so lookups by ID cannot return images of
        /// another part.
        /// </summary>
        protected internal void ImportSmartArtImages(SmartArtDiagram smartArt, string fileName)
        {
            string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
            DocumentRelationsStack.Push(GetRelations(relationFileName));
            PackageImages.Clear();
            PackageFileStreams.Clear();
            try
            {
                foreach (OpenXmlRelation relation in DocumentRelations)
                {
                    if (relation.Type == RelsImagesNamespace)
                    {
                        OfficeImage image = LookupImageByRelationId(DocumentModel, relation.Id, DocumentRootFolder);
                        if (image != null && !smartArt.Images.ContainsKey(relation.Id))
                            smartArt.Images.Add(relation.Id, image);
                    }
                }
            }
            finally
            {
                PackageImages.Clear();
                PackageFileStreams.Clear();
                DocumentRelationsStack.Pop();
            }
        }
        void RegisterConnectionShapes(Worksheet worksheet)
        {
            if (worksheet == null)
                return;
            worksheet.DrawingObjects.RegisterConnectionShapes();
        }
        #endregion
        #region Import Charts

        /// <summary>
        /// Same per-part pattern as ImportDrawings, parsing each chart part into the chart that
        /// referenced it.
        /// </summary>
        protected internal virtual void ImportCharts()
        {
            foreach (KeyValuePair<string, Chart> pair in ChartRelations)
            {
                string fileName = pair.Key;
                XmlReader reader = GetPackageFileXmlReaderChain(pair.Key);

                if (reader != null)
                {
                    string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
                    documentRelationsStack.Push(GetRelations(relationFileName));
                    try
                    {
                        ImportChartsCore(reader, pair.Value, fileName);
                    }
                    finally
                    {
                        documentRelationsStack.Pop();
                    }
                }
                internalReader = null;
            }
        }
        protected internal virtual void ImportChartsCore(XmlReader reader, Chart chart, string contentFileName)
        {
            if (!ReadToRootElement(reader, "chartSpace", DrawingMLChartNamespace))
                return;

            Destination destination = new ChartSpaceDestination(this, chart);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, contentFileName);
        }

        /// <summary>
        /// Parses one chart space from a reader into the given chart, outside the relation-driven
        /// flow, with an empty content file name. Returns false when the root does not match.
        /// </summary>
        public bool SimpleImportChartsCore(XmlReader reader, Chart chart)
        {
            if (!ReadToRootElement(reader, "chartSpace", DrawingMLChartNamespace))
                return false;

            Destination destination = new ChartSpaceDestination(this, chart);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, "");
            return true;
        }
        /// <summary>
        /// Targets an existing chart by sheet index and drawing object index, and returns false if
        /// that drawing object is not a Chart. The root namespace here is a literal and is not
        /// passed through GetNamespace.
        /// </summary>
        public bool SimpleImportChartsCore(XmlReader reader, int sheetIndex, int chartIndex)
        {
            Worksheet currentWorksheet = DocumentModel.Sheets[sheetIndex];
            if (!(currentWorksheet.DrawingObjects[chartIndex] is Chart))
                return false;
            if (!ReadToRootElement(reader, "chartSpace", "http://schemas.openxmlformats.org/drawingml/2006/chart"))
                return false;

            Destination destination = new ChartSpaceDestination(this, (Chart)currentWorksheet.DrawingObjects[chartIndex]);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, "");
            return true;
        }
        /// <summary>
        /// Chart user shapes are parsed with the chart as drawing objects container and the chart's
        /// sheet as CurrentSheet. Both are set to null afterwards, not back to their previous
        /// values.
        /// </summary>
        protected internal virtual void ImportChartUserShapes()
        {
            foreach (KeyValuePair<string, Chart> pair in ChartUserShapesRelations)
            {
                string fileName = pair.Key;
                Chart chart = pair.Value;
                XmlReader reader = GetPackageFileXmlReaderChain(pair.Key);
                if (reader != null)
                {
                    string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
                    documentRelationsStack.Push(GetRelations(relationFileName));
                    CurrentSheet = chart.DrawingObject.Sheet;
                    CurrentDrawingObjectsContainer = chart;

                    try
                    {
                        ImportChartUserShapesCore(reader, chart, fileName);
                    }
                    finally
                    {
                        documentRelationsStack.Pop();
                        CurrentSheet = null;
                        CurrentDrawingObjectsContainer = null;
                    }
                }
                internalReader = null;
            }
        }
        /// <summary>
        /// After parsing, the caches keyed by relation ID are cleared and the chart's connection
        /// shapes are registered.
        /// </summary>
        protected internal virtual void ImportChartUserShapesCore(XmlReader reader, Chart chart, string contentFileName)
        {
            if (!ReadToRootElement(reader, "userShapes", DrawingMLChartNamespace))
                return;

            Destination destination = new UserShapesDestination(this, chart);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, contentFileName);
            PackageImages.Clear();
            PackageFileStreams.Clear();
            chart.DrawingObjects.RegisterConnectionShapes();
        }

        /// <summary>
        /// Chart-ex parts follow the same per-part pattern.
        /// </summary>
        protected internal virtual void ImportChartsEx()
        {
            foreach (KeyValuePair<string, ChartEx> pair in ChartExRelations)
            {
                string fileName = pair.Key;
                XmlReader reader = GetPackageFileXmlReaderChain(pair.Key);
                if (reader != null)
                {
                    string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
                    documentRelationsStack.Push(GetRelations(relationFileName));
                    try
                    {
                        ImportChartsExCore(reader, pair.Value, fileName);
                    }
                    finally
                    {
                        documentRelationsStack.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// The style and color parts are found by type in the chart-ex part's relations, resolved
        /// against DocumentRootFolder + "/charts". If either is absent, ThrowInvalidFile is called
        /// before anything is parsed.
        /// </summary>
        protected internal virtual void ImportChartsExCore(XmlReader reader, ChartEx chartEx, string contentFileName)
        {
            string chartFolder = DocumentRootFolder + "/charts";
            string pathToStyle = LookupRelationTargetByType(DocumentRelations, RelsChartStyleNamespace, chartFolder, string.Empty);
            string pathToColors = LookupRelationTargetByType(DocumentRelations, RelsChartColorStyleNamespace, chartFolder, string.Empty);
            if ((string.IsNullOrEmpty(pathToStyle) || string.IsNullOrEmpty(pathToColors)))
                ThrowInvalidFile();
            ImportChartExPart(reader, chartEx, contentFileName);
            ImportChartStylePart(pathToStyle, chartEx.Style);
            ImportChartColorsPart(pathToColors, chartEx.Style.ColorStyle);
        }

        /// <summary>
        /// For a chart package given as a name-to-stream map: sets SkipChartExExternalDataImport,
        /// parses the chart, then reads the streams named "style" and "colors" when present.
        /// </summary>
        protected internal virtual void ImportExternalChartsExCore(XmlReader reader, ChartModelPackage package, ChartEx chartEx, string contentFileName)
        {
            SkipChartExExternalDataImport = true;
            ImportChartExPart(reader, chartEx, contentFileName);

            XmlReader styleReader = GetPackageXmlReader(package, "style");
            if (styleReader != null)
                ImportChartStylePart(styleReader, chartEx.Style, "style");
            XmlReader colorsReader = GetPackageXmlReader(package, "colors");
            if (colorsReader != null)
                ImportChartColorsPart(colorsReader, chartEx.Style.ColorStyle, "colors");
        }

        /// <summary>
        /// Returns null when the package has no stream under that name; otherwise returns a reader
        /// chain over it, which also replaces internalReader.
        /// </summary>
        internal XmlReader GetPackageXmlReader(Dictionary<string, Stream> package, string name)
        {
            Stream stream = GetPackageStream(package, name);
            if (stream == null)
                return null;
            return GetPackageFileXmlReaderChain(stream);
        }
        internal static Stream GetPackageStream(Dictionary<string, Stream> package, string id)
        {
            if (package.TryGetValue(id, out Stream stream))
                return stream;
            return null;
        }


        protected internal virtual void ImportChartExPart(XmlReader reader, ChartEx chartEx, string contentFileName)
        {
            if (!ReadToRootElement(reader, "chartSpace", OfficeDrawingChartExNamespace))
                return;

            Destination destination = new ChartSpaceExDestination(this, chartEx);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, contentFileName);
        }
        /// <summary>
        /// The path-based overloads return without error when the part is not in the package.
        /// </summary>
        protected internal virtual void ImportChartStylePart(string pathToStyle, ChartExStyle style)
        {
            XmlReader styleReader = GetPackageFileXmlReaderChain(pathToStyle);
            if (styleReader == null)
                return;
            ImportChartStylePart(styleReader, style, pathToStyle);
        }
        protected internal virtual void ImportChartStylePart(XmlReader reader, ChartExStyle style, string pathToStyle)
        {
            if (!ReadToRootElement(reader, "chartStyle", OfficeDrawingChartStyleNamespace))
                return;

            Destination destination = new ChartStyleDestination(this, style);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, pathToStyle);
        }
        protected internal virtual void ImportChartColorsPart(string pathToColors, ChartExColorStyle colorStyle)
        {
            XmlReader colorsReader = GetPackageFileXmlReaderChain(pathToColors);
            if (colorsReader == null)
                return;
            ImportChartColorsPart(colorsReader, colorStyle, pathToColors);
        }
        protected internal virtual void ImportChartColorsPart(XmlReader reader, ChartExColorStyle colorStyle, string pathToColors)
        {
            if (!ReadToRootElement(reader, "colorStyle", OfficeDrawingChartStyleNamespace))
                return;

            Destination destination = new ChartColorStyleDestination(this, colorStyle);
            destination.ProcessElementOpen(reader);
            ImportContent(reader, destination, pathToColors);
        }

        #endregion
        #region Import VmlDrawings for header and footer

        /// <summary>
        /// Header/footer VML parts are read like sheet VML parts, into the header/footer options
        /// that referenced them.
        /// </summary>
        void ImportVmlHFDrawings()
        {
            foreach (KeyValuePair<string, HeaderFooterOptions> pair in HeaderFooterVmlDrawingRelations)
            {
                string fileName = pair.Key;
                string vmlContent = GetVmlContent(fileName);
                if (!string.IsNullOrEmpty(vmlContent))
                    ImportHeaderFooterVmlDrawingsCore(pair.Value, vmlContent, GetVmlDrawingRelations(fileName), fileName);
            }
        }
        /// <summary>
        /// Unlike ImportVmlDrawingsCore there is no validation retry and no fallback drawing.
        /// Parsing errors are swallowed, and the reader is closed and the relations popped in
        /// finally.
        /// </summary>
        protected internal void ImportHeaderFooterVmlDrawingsCore(HeaderFooterOptions headerFooter, string vmlContent, OpenXmlRelationCollection rels, string contentFileName)
        {
            XmlReader reader = CreateXmlReaderByString(vmlContent);
            if (reader == null)
                return;
            documentRelationsStack.Push(rels);

            try
            {
                try
                {
                    ImportVmlDrawingContent(reader, headerFooter, contentFileName);

                }
                catch
                {
                }
            }
            finally
            {
                reader.Close();
                documentRelationsStack.Pop();
            }
        }
        /// <summary>
        /// Starts a new VML image cache, makes the header/footer's sheet current, and restores the
        /// previous sheet in finally.
        /// </summary>
        void ImportVmlDrawingContent(XmlReader reader, HeaderFooterOptions headerFooter, string contentFileName)
        {
            if (!ReadToRootElement(reader, "xml"))
                return;
            InternalSheetBase sheet = headerFooter.Sheet;
            currentVmlDrawingPackageImages = new Dictionary<string, OfficeNativeImage>();
            InternalSheetBase currentSheet = CurrentSheet;
            CurrentSheet = sheet;
            try
            {
                ImportContent(reader, new VmlDrawingHFDestination(this, headerFooter),
                    contentFileName);
            }
            finally
            {
                CurrentSheet = currentSheet;
            }
        }
        #endregion

        #region metadata
        /// <summary>
        /// The metadata part is looked up by type, defaulting to metadata.xml under the document
        /// root. Its outer XML is stored on the model as text, which is null when the part is
        /// absent or the root does not match. When the text exists, it is parsed a second time into
        /// DocumentModel.Metadata.
        /// </summary>
        protected internal virtual void ImportMetadata()
        {
            string metadataFileName = LookupRelationTargetByType(DocumentRelations, RelsMetadataNamespace, DocumentRootFolder, "metadata.xml");

            string metadata = ImportToString(metadataFileName);
            DocumentModel.MetadataXMLContent = metadata;
            if (metadata != null)
                ParseToDocumentModel(metadata, metadataFileName);
        }
        string ImportToString(string fileName)
        {
            XmlReader xmlReader = GetPackageFileXmlReader(fileName);
            if (xmlReader == null)
                return null;
            if (!ReadToRootElement(xmlReader, "metadata", SpreadsheetNamespace))
                return null;
            // ReadOuterXml returns the root element with all its content as one string.
            return xmlReader.ReadOuterXml();
        }
        /// <summary>
        /// Writes the text through a StreamWriter, which encodes as UTF-8 without a byte-order mark
        /// by default, and rewinds so a new reader parses it from the start.
        /// </summary>
        void ParseToDocumentModel(string metadata, string fileName)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(metadata);
                    writer.Flush();
                    stream.Position = 0;
                    XmlReader xmlReader = CreateXmlReader(stream);
                    if (xmlReader != null)
                        ImportMetadataCore(xmlReader, fileName);
                }
            }
        }
        protected internal virtual void ImportMetadataCore(XmlReader reader, string fileName)
        {
            if (!ReadToRootElement(reader, "metadata", SpreadsheetNamespace))
                return;
            ImportContent(reader, new MetadataDestination(this, DocumentModel.Metadata), fileName);
        }
        #endregion

        #region xmlMaps
        /// <summary>
        /// The default path is xmlMaps.xml under the document root.
        /// </summary>
        protected internal virtual void ImportXmlMaps()
        {
            string pathXmlMaps = LookupRelationTargetByType(DocumentRelations, RelsXmlMapsNamespace, DocumentRootFolder, "xmlMaps.xml");
            XmlReader xmlReader = GetPackageFileXmlReader(pathXmlMaps);
            if (xmlReader != null)
                ImportXmlMapsCore(xmlReader);
        }
        /// <summary>
        /// Only the destination's open handler runs on the MapInfo root; no ImportContent pass
        /// follows.
        /// </summary>
        protected internal virtual void ImportXmlMapsCore(XmlReader reader)
        {
            if (!ReadToRootElement(reader, "MapInfo", SpreadsheetNamespace))
                return;
            XmlMapsDestination destination = new XmlMapsDestination(this);
            destination.ProcessElementOpen(reader);
        }
        #endregion

        #region Theme
        /// <summary>
        /// For each theme relation, the theme part's relations are pushed only when there are any
        /// and popped under the same condition, keeping the stack balanced. A part whose root does
        /// not match is skipped.
        /// </summary>
        protected internal virtual void ImportTheme()
        {
            foreach (OpenXmlRelation relation in DocumentRelations)
            {
                if (relation.Type == RelsThemeNamespace)
                {
                    string fileName = CalculateRelationTargetCore(relation, DocumentRootFolder, string.Empty);
                    string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
                    OpenXmlRelationCollection relations = GetRelations(relationFileName);
                    bool hasRelations = relations.Count > 0;
                    if (hasRelations)
                        documentRelationsStack.Push(relations);
                    try
                    {
                        XmlReader xmlReader = GetPackageFileXmlReader(fileName);
                        if (xmlReader != null && ReadToRootElement(xmlReader, "theme", DrawingMLNamespace))
                        {
                            ImportThemeCore(xmlReader, fileName);
                        }
                    }
                    finally
                    {
                        if (hasRelations)
                            documentRelationsStack.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the model's current theme and installs a new empty one, which also becomes
        /// ActualDocumentModel.
        /// </summary>
        protected override void PrepareOfficeTheme()
        {
            OfficeThemeBase<DocumentFormat> officeTheme = new OfficeThemeBase<DocumentFormat>();
            DocumentModel.OfficeTheme.Dispose();
            DocumentModel.OfficeTheme = officeTheme;
            ActualDocumentModel = officeTheme;
        }
        #endregion
        #region CustomXmlPart
        /// <summary>
        /// Custom XML parts are resolved from the raw target text, not through the relation
        /// helpers. A target starting with ".." loses those two characters, so
        /// "../customXml/item1.xml" is looked up as "/customXml/item1.xml". Parts not in the
        /// package are skipped.
        /// </summary>
        protected internal virtual void ImportCustomXmlPart()
        {
            foreach (OpenXmlRelation relation in DocumentRelations)
            {
                if (relation.Type == RelsCustomXmlNamespace)
                {
                    string target = relation.UnescapeTarget();
                    if (target.StartsWith(".."))
                        target = target.Substring(2);
                    Stream stream = GetPackageFileStream(target);
                    if (stream == null)
                        continue;
                    StreamReader reader = new StreamReader(stream);
                    string customXmlContent = reader.ReadToEnd();
                    ImportCustomXmlPartCore(customXmlContent, target);
                }
            }
        }
        /// <summary>
        /// Keeps the text both as a parsed document and as a reader. An exception while parsing or
        /// importing drops the part silently.
        /// </summary>
        protected internal virtual void ImportCustomXmlPartCore(string customXmlContent, string path)
        {
            try {
                CustomXmlPart xmlDocument = new CustomXmlPart();
                xmlDocument.CustomXmlPartDocument = SafeXml.CreateDocument(customXmlContent);
                XmlReader reader = CreateXmlReaderByString(customXmlContent);
                ImportCustomXmlContent(reader, xmlDocument, path);
            }
            catch {}
        }
        /// <summary>
        /// Runs the custom XML destination over the reader; ImportCustomXmlProps uses it for
        /// properties parts.
        /// </summary>
        protected internal virtual void ImportCustomXmlContent(XmlReader reader, string contentFileName)
        {
            CustomXmlDestination destination = new CustomXmlDestination(this);
            ImportContent(reader, destination, contentFileName);
        }
        /// <summary>
        /// The content goes through the destination only when its root element is one the
        /// destination predefines; otherwise the part is kept on the model as it is.
        /// </summary>
        protected internal virtual void ImportCustomXmlContent(XmlReader reader, CustomXmlPart xmlDocument, string path)
        {
            CustomXmlDestination destination = new CustomXmlDestination(this);
            if (CheckCustomXmlContent(destination, xmlDocument, path))
                ImportContent(reader, destination, path);
        }
        /// <summary>
        /// Returns true for predefined roots. Any other part is added to
        /// DocumentModel.CustomXmlParts and, when it has a path, its properties relations are
        /// imported; false then tells the caller not to run the destination.
        /// </summary>
        bool CheckCustomXmlContent(CustomXmlDestination destination, CustomXmlPart xmlDocument, string path)
        {
            if (destination.HasPredefinedElement(xmlDocument.CustomXmlPartDocument.DocumentElement.Name))
                return true;

            DocumentModel.CustomXmlParts.Add(xmlDocument);
            if (!string.IsNullOrEmpty(path))
                ImportCustomXmlPartRelation(path);
            return false;
        }

        /// <summary>
        /// For "customXml/item1.xml" this reads "_rels/item1.xml.rels" in the same folder, and
        /// imports each properties target joined to that folder.
        /// </summary>
        protected internal void ImportCustomXmlPartRelation(string path)
        {
            string folder = Path.GetDirectoryName(path);
            string fileName = Path.GetFileName(path);
            string relationFileName = folder + "/_rels/" + fileName + ".rels";
            OpenXmlRelationCollection relations = GetRelations(relationFileName);

            for (int i = 0; i < relations.Count; i++)
            {
                OpenXmlRelation relation = relations[i];
                if (relation.Type == RelsCustomXmlPartNamespace)
                {
                    string customXmlProps = folder + "/" + relation.UnescapeTarget();
                    ImportCustomXmlProps(customXmlProps);
                }
            }
        }
        /// <summary>
        /// A properties part not in the package is skipped, and exceptions raised while parsing it
        /// are swallowed.
        /// </summary>
        void ImportCustomXmlProps(string path)
        {
            Stream stream = GetPackageFileStream(path);
            if (stream == null)
                return;

            StreamReader reader = new StreamReader(stream);
            string xmlContent = reader.ReadToEnd();

            try
            {
                XmlReader xmlReader = CreateXmlReaderByString(xmlContent);
                ImportCustomXmlContent(xmlReader, path);
            }
            catch { }
        }
        #endregion
        #region CustomData
        /// <summary>
        /// For each custom data properties relation, reads the properties part, then follows that
        /// part's own relation of the custom data type, resolved against the properties folder, and
        /// stores the bytes it points to.
        /// </summary>
        protected internal virtual void ImportCustomData()
        {
            foreach (OpenXmlRelation relation in DocumentRelations)
                if (relation.Type == RelsCustomDataPropertiesNamespace)
                {
                    string path = DocumentRootFolder + "/" + relation.UnescapeTarget();
                    XmlReader xmlReader = GetPackageFileXmlReader(path);
                    if (xmlReader != null)
                    {
                        ImportCustomDataPropertiesCore(xmlReader);
                        OpenXmlRelationCollection relations = GetBaseFileRelations(path);
                        path = LookupRelationTargetByType(relations, RelsCustomDataNamespace, Path.GetDirectoryName(path), null);
                        ImportCustomDataCore(path);
                    }
                }
        }
        protected internal virtual void ImportCustomDataPropertiesCore(XmlReader reader)
        {
            if (!ReadToRootElement(reader, "datastoreItem", NamespaceXmlnsX14))
                return;
            CustomDataDestination destination = new CustomDataDestination(this);
            destination.ProcessElementOpen(reader);
        }
        /// <summary>
        /// Stores the bytes on the last entry of DocumentModel.CustomData, so that entry must
        /// already exist when this runs. An empty path does nothing, and a path to a part not in
        /// the package stores an empty array.
        /// </summary>
        protected internal virtual void ImportCustomDataCore(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;
            DocumentModel.CustomData[DocumentModel.CustomData.Count - 1].Data = GetPackageFileBytes(path);
        }
        /// <summary>
        /// Stores the raw bytes of the data model part when the main relations have one; there is
        /// no default path.
        /// </summary>
        protected internal virtual void ImportDataModel()
        {
            string path = LookupRelationTargetByType(DocumentRelations, RelsDataModelNamespace, DocumentRootFolder, null);
            if (string.IsNullOrEmpty(path))
                return;
            DocumentModel.DataModel.Data = GetPackageFileBytes(path);
        }
        #endregion

        #region Utils
        /// <summary>
        /// Returns the name unchanged until strict mode is on. After that it returns the strict
        /// mapping when one exists, otherwise the name itself.
        /// </summary>
        protected internal string GetNamespace(string name)
        {
            if (!strictOpenXml || !strictNamespaces.Value.TryGetValue(name, out string result))
                return name;
            return result;
        }
        /// <summary>
        /// Reads a .rels part into a collection. A file not in the package, or a wrong root, gives
        /// an empty collection rather than null, so callers can iterate without checks.
        /// </summary>
        protected internal virtual OpenXmlRelationCollection ImportRelations(string fileName)
        {
            XmlReader xmlReader = GetPackageFileXmlReader(fileName);
            if (xmlReader != null)
                return ImportRelationsCore(xmlReader, fileName);
            else
                return new OpenXmlRelationCollection();
        }
        protected internal virtual OpenXmlRelationCollection ImportRelationsCore(XmlReader reader, string contentFileName)
        {
            OpenXmlRelationCollection rels = new OpenXmlRelationCollection();
            if (!ReadToRootElement(reader, "Relationships", PackageRelsNamespace))
                return rels;
            ImportContent(reader, new CYMENEX.Office.Import.OpenXml.RelationshipsDestination(this, rels, true), contentFileName);
            return rels;
        }
        /// <summary>
        /// Caches by .rels path, empty results included, so each file is parsed at most once per
        /// importer.
        /// </summary>
        protected internal virtual OpenXmlRelationCollection GetRelations(string fileName)
        {
            if (!relationsCache.TryGetValue(fileName, out OpenXmlRelationCollection relationCollection))
            {
                relationCollection = ImportRelations(fileName);
                relationsCache.Add(fileName, relationCollection);
            }
            return relationCollection;
        }
        /// <summary>
        /// Relations of a part, read from "&lt;folder&gt;/_rels/&lt;name&gt;.rels" through the
        /// cache.
        /// </summary>
        protected internal virtual OpenXmlRelationCollection GetBaseFileRelations(string baseFileName)
        {
            string relationFileName = Path.GetDirectoryName(baseFileName) + "/_rels/" + Path.GetFileName(baseFileName) + ".rels";
            return GetRelations(relationFileName);
        }
        /// <summary>
        /// Looks up a target of the given type. A miss on a type that starts with
        /// OpenXMLOfficeDocumentPrefix is retried with StrictOpenXMLOfficeDocumentPrefix, and a hit
        /// there turns strictOpenXml on for the rest of the import. A remaining miss returns
        /// defaultFileName, prefixed with rootFolder and a slash when rootFolder is not empty: root
        /// "xl" with default "metadata.xml" gives "xl/metadata.xml".
        /// </summary>
        protected internal virtual string LookupRelationTargetByType(OpenXmlRelationCollection relations, string type, string rootFolder, string defaultFileName)
        {
            string result = OpenXmlImportRelationHelper.LookupRelationTargetByType(relations, type, rootFolder, string.Empty);
            if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(type) && type.StartsWith(OpenXMLOfficeDocumentPrefix))
            {
                string strictType = type.Replace(OpenXMLOfficeDocumentPrefix, StrictOpenXMLOfficeDocumentPrefix);
                result = OpenXmlImportRelationHelper.LookupRelationTargetByType(relations, strictType, rootFolder, string.Empty);
                if (!string.IsNullOrEmpty(result))
                    strictOpenXml = true;
            }
            if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(defaultFileName))
            {
                if (string.IsNullOrEmpty(rootFolder))
                    result = defaultFileName;
                else
                    result = rootFolder + "/" + defaultFileName;
            }
            return result;
        }
        protected internal virtual string LookupRelationTargetById(OpenXmlRelationCollection relations, string id, string rootFolder, string defaultFileName)
        {
            return OpenXmlImportRelationHelper.LookupRelationTargetById(relations, id, rootFolder, defaultFileName);
        }
        protected internal virtual string CalculateRelationTargetCore(OpenXmlRelation relation, string rootFolder, string defaultFileName)
        {
            return OpenXmlImportRelationHelper.CalculateRelationTarget(relation, rootFolder, defaultFileName);
        }
        /// <summary>
        /// Records the comment, pivot table, query table and threaded comment targets found in the
        /// relations on top of the stack, each mapped to CurrentWorksheet. Returns early while the
        /// stack is null or empty.
        /// </summary>
        protected internal virtual void ImportWorksheetRelations()
        {
            if (documentRelationsStack == null || DocumentRelationsStack.Count == 0)
                return;
            foreach (OpenXmlRelation relation in DocumentRelations)
            {
                AddWorksheetRelations(relation, CommentRelations, RelsCommentsNamespace);
                AddWorksheetRelations(relation, PivotTableRelations, RelsPivotTablesNamespace);
                AddWorksheetRelations(relation, QueryTableSheetRelations, RelsQueryTablesNamespace);
                AddWorksheetRelations(relation, ThreadedCommentRelations, RelsThreadedCommentNamespace);
            }
        }
        /// <summary>
        /// Targets are resolved against DocumentRootFolder and empty results are ignored;
        /// Dictionary.Add throws if the same target is already registered.
        /// </summary>
        protected internal void AddWorksheetRelations(OpenXmlRelation relation, Dictionary<string, Worksheet> relations, string relationType)
        {
            if (relation.Type == relationType)
            {
                string result = CalculateRelationTargetCore(relation, DocumentRootFolder, string.Empty);
                if (!string.IsNullOrEmpty(result))
                    relations.Add(result, CurrentWorksheet);
            }
        }
        protected internal void AddWorksheetRelations(OpenXmlRelation relation, Dictionary<string, InternalSheetBase> relations, string relationType)
        {
            if (relation.Type == relationType)
            {
                string result = CalculateRelationTargetCore(relation, DocumentRootFolder, string.Empty);
                if (!string.IsNullOrEmpty(result))
                    relations.Add(result, CurrentWorksheet);
            }
        }
        /// <summary>
        /// For each pivot table part whose cache can be found, imports the table. If a pivot
        /// selection was registered for the same part path, the imported table is linked to it.
        /// </summary>
        void ImportPivotTables()
        {
            foreach (KeyValuePair<string, Worksheet> pair in PivotTableRelations)
            {
                string fileName = pair.Key;
                PivotCache pivotCache = TryGetModelPivotCache(fileName);
                if (pivotCache != null)
                {
                    PivotTable pivotTable = ImportPivotTable(fileName, pair.Value, pivotCache);
                    if (pivotTable != null)
                        if (pivotSelectionRelations.ContainsKey(fileName))
                            pivotSelectionRelations[fileName].PivotTable = pivotTable;
                }
            }
        }
        /// <summary>
        /// Reads the pivot table part's .rels, takes its cache definition target and maps it
        /// through PivotCacheDefinitionRelations to an index into DocumentModel.PivotCaches. Any
        /// gap along the way, including an index at or beyond the cache count, gives null, and the
        /// pivot table is then skipped.
        /// </summary>
        PivotCache TryGetModelPivotCache(string pivotTableRelationFileName)
        {
            string relationFileName = Path.GetDirectoryName(pivotTableRelationFileName) + "/_rels/" + Path.GetFileName(pivotTableRelationFileName) + ".rels";
            OpenXmlRelationCollection relations = GetRelations(relationFileName);
            if (relations.Count == 0)
                return null;
            string cacheDefinitionId = LookupRelationTargetByType(relations, RelsPivotCacheDefinitionNamespace, DocumentRootFolder, string.Empty);
            if (string.IsNullOrEmpty(cacheDefinitionId))
                return null;
            if (!PivotCacheDefinitionRelations.ContainsKey(cacheDefinitionId))
                return null;
            int cacheId = PivotCacheDefinitionRelations[cacheDefinitionId];
            PivotCacheCollection pivotCaches = DocumentModel.PivotCaches;
            return pivotCaches.Count > cacheId ? pivotCaches[cacheId] : null;
        }
        /// <summary>
        /// Resolves a workbook-level cache relation ID and calls ThrowInvalidFile for an unknown
        /// ID. Otherwise it registers the definition under the next sequential index: the first
        /// call registers 0, the second 1.
        /// </summary>
        protected internal string ImportPivotCacheRelations(string relationId)
        {
            string innerCacheRelationFileName = LookupRelationTargetById(DocumentRelations, relationId, DocumentRootFolder, string.Empty);
            if (string.IsNullOrEmpty(innerCacheRelationFileName))
                ThrowInvalidFile();
            RegisterPivotCacheDefinitionRelations(innerCacheRelationFileName, NonRegisteredPivotCacheDefinitionRelationsCount);
            NonRegisteredPivotCacheDefinitionRelationsCount++;
            return innerCacheRelationFileName;
        }
        /// <summary>
        /// Besides recording the path and its index, walks the definition's own relations. Records
        /// parts are registered under the same index, and relations with an external target mode
        /// are kept for TryGetPivotCacheExternalLinkPath.
        /// </summary>
        protected void RegisterPivotCacheDefinitionRelations(string cacheRelationFileName, int cacheId)
        {
            PivotCacheDefinitionRelations.Add(cacheRelationFileName, cacheId);
            OpenXmlRelationCollection baseFileRelations = GetBaseFileRelations(cacheRelationFileName);
            for (int i = 0, count = baseFileRelations.Count; i < count; i++)
            {
                OpenXmlRelation relation = baseFileRelations[i];
                if (relation.Type == RelsPivotCacheRecordsNamespace)
                    RegisterPivotCacheRecordsRelation(relation, Path.GetDirectoryName(cacheRelationFileName), cacheId);
                else if (relation.TargetMode == ExternalTargetMode)
                    RegisterPivotCacheExternalLinkPathRelations(relation, cacheId);
            }
        }
        void RegisterPivotCacheRecordsRelation(OpenXmlRelation relation, string cacheFolder, int cacheId)
        {
            // Path.GetDirectoryName may return backslashes, so they become forward slashes before
            // the records target is resolved against the cache folder.
            string cacheFolderUnixSlash = cacheFolder.Replace(@"\", "/");
            string recordsRelationFileName = CalculateRelationTargetCore(relation, cacheFolderUnixSlash, string.Empty);
            if (!string.IsNullOrEmpty(recordsRelationFileName))
                pivotCacheRecordsRelations.Add(recordsRelationFileName, cacheId);
        }
        /// <summary>
        /// Creates the collection for a cache index on first use, then appends the relation.
        /// </summary>
        void RegisterPivotCacheExternalLinkPathRelations(OpenXmlRelation relation, int cacheId)
        {
            OpenXmlRelationCollection pivotCacheExternalLinkPathsRelationCollection;
            if (pivotCacheIdToExternalLinkPathsTranslationTable.ContainsKey(cacheId))
                pivotCacheExternalLinkPathsRelationCollection = pivotCacheIdToExternalLinkPathsTranslationTable[cacheId];
            else
            {
                pivotCacheExternalLinkPathsRelationCollection = new OpenXmlRelationCollection();
                pivotCacheIdToExternalLinkPathsTranslationTable.Add(cacheId, pivotCacheExternalLinkPathsRelationCollection);
            }
            pivotCacheExternalLinkPathsRelationCollection.Add(relation);
        }
        /// <summary>
        /// Returns null when the cache has no external relations; otherwise the unescaped target of
        /// the relation with that ID.
        /// </summary>
        internal string TryGetPivotCacheExternalLinkPath(string relationId, int cacheId)
        {
            if (!pivotCacheIdToExternalLinkPathsTranslationTable.ContainsKey(cacheId))
                return null;
            OpenXmlRelationCollection pivotCacheExternalLinkPathsRelationCollection = pivotCacheIdToExternalLinkPathsTranslationTable[cacheId];
            return pivotCacheExternalLinkPathsRelationCollection.LookupRelationById(relationId).UnescapeTarget();
        }
        void ImportSlicerCaches()
        {
            foreach (KeyValuePair<string, int> pair in slicerCacheDefinitionRelations)
                ImportSlicerCache(pair.Key);
        }
        /// <summary>
        /// Registers a slicer cache part by its resolved path, with its registration order as the
        /// value. An unknown ID goes to ThrowInvalidFile.
        /// </summary>
        protected internal void ImportSlicerCacheRelations(string relationId)
        {
            string cacheRelationFileName = LookupRelationTargetById(DocumentRelations, relationId, DocumentRootFolder, string.Empty);
            if (string.IsNullOrEmpty(cacheRelationFileName))
                ThrowInvalidFile();
            SlicerCacheDefinitionRelations.Add(cacheRelationFileName, SlicerCacheDefinitionRelations.Count);
        }
        /// <summary>
        /// Sets CurrentWorksheet to each slicer's sheet before importing it, and leaves it null at
        /// the end.
        /// </summary>
        void ImportSlicers()
        {
            foreach (KeyValuePair<string, Worksheet> pair in slicerRelations)
            {
                CurrentWorksheet = pair.Value;
                ImportSlicer(pair.Key);
            }
            CurrentWorksheet = null;
        }
        /// <summary>
        /// Registers the slicer part for CurrentWorksheet; Dictionary.Add throws if the same part
        /// was already registered.
        /// </summary>
        protected internal void ImportSlicerRelations(string relationId)
        {
            string chartRelationFileName = LookupRelationTargetById(DocumentRelations, relationId, DocumentRootFolder, string.Empty);
            if (string.IsNullOrEmpty(chartRelationFileName))
                ThrowInvalidFile();
            SlicerRelations.Add(chartRelationFileName, CurrentWorksheet);
        }

        /// <summary>
        /// Timeline caches are read before timelines. Each part needs a timelineCacheDefinition
        /// root in the NamespaceXmlnsX15 namespace, or it is skipped.
        /// </summary>
        void ImportTimelineCaches()
        {
            foreach (KeyValuePair<string, int> pair in TimelineCacheDefinitionRelations)
                ImportTimelineCache(pair.Key);
        }

        void ImportTimelineCache(string fileName)
        {
            XmlReader xmlReader = GetPackageFileXmlReader(fileName);
            if (xmlReader != null && ReadToRootElement(xmlReader, "timelineCacheDefinition", NamespaceXmlnsX15))
            {
                TimelineCacheDefinitionDestination destination = new TimelineCacheDefinitionDestination(this);
                destination.ProcessElementOpen(xmlReader);
                ImportContent(xmlReader, destination, fileName);
            }
        }

        /// <summary>
        /// Same registration scheme as slicer caches: resolved path mapped to registration order.
        /// </summary>
        protected internal void ImportTimelineCacheRelations(string relationId)
        {
            string cacheRelationFileName = LookupRelationTargetById(DocumentRelations, relationId, DocumentRootFolder, string.Empty);
            if (string.IsNullOrEmpty(cacheRelationFileName))
                ThrowInvalidFile();
            TimelineCacheDefinitionRelations.Add(cacheRelationFileName, TimelineCacheDefinitionRelations.Count);
        }

        /// <summary>
        /// CurrentWorksheet follows each timeline's sheet and is null afterwards.
        /// </summary>
        void ImportTimelines()
        {
            foreach (KeyValuePair<string, Worksheet> pair in TimelineRelations)
            {
                CurrentWorksheet = pair.Value;
                ImportTimeline(pair.Key);
            }
            CurrentWorksheet = null;
        }

        void ImportTimeline(string fileName)
        {
            XmlReader xmlReader = GetPackageFileXmlReader(fileName);
            if (xmlReader != null && ReadToRootElement(xmlReader, "timelines", NamespaceXmlnsX15))
            {
                TimelinesDestination destination = new TimelinesDestination(this);
                destination.ProcessElementOpen(xmlReader);
                ImportContent(xmlReader, destination, fileName);
            }
        }

        protected internal void ImportTimelineRelations(string relationId)
        {
            string timelineFileName = LookupRelationTargetById(DocumentRelations, relationId, DocumentRootFolder, string.Empty);
            if (string.IsNullOrEmpty(timelineFileName))
                ThrowInvalidFile();
            TimelineRelations.Add(timelineFileName, CurrentWorksheet);
        }

        /// <summary>
        /// Custom UI parts come from the root relations, not the workbook's. Each type falls back
        /// to a fixed file name at the package root, and its bytes are empty when the part does not
        /// exist. The two ribbon parts also bring in their images.
        /// </summary>
        protected internal virtual void ImportCustomUIContent(OpenXmlRelationCollection rootRelations)
        {
            CustomUIXmlContent customUIContent = DocumentModel.CustomUIXmlContent;

            string ribbonPath = LookupRelationTargetByType(rootRelations, RelsCustomUI2007Namespace, string.Empty, "customUI.xml");
            customUIContent.RibbonContent2007 = GetPackageFileBytes(ribbonPath);
            ImportCustomUIImages(customUIContent.ImageId2007Table, customUIContent.Images, ribbonPath);


            string ribbon2010Path = LookupRelationTargetByType(rootRelations, RelsCustomUI2010Namespace, string.Empty, "customUI14.xml");
            customUIContent.RibbonContent2010 = GetPackageFileBytes(ribbon2010Path);
            ImportCustomUIImages(customUIContent.ImageId2010Table, customUIContent.Images, ribbon2010Path);

            // The user customization lookup falls back to the same customUI.xml default as
            // RibbonContent2007.
            string userCustomizationPath = LookupRelationTargetByType(rootRelations, RelsUserCustomizationNamespace, string.Empty, "customUI.xml");
            customUIContent.QuickAccessToolbarContent = GetPackageFileBytes(userCustomizationPath);

        }

        /// <summary>
        /// Reads the ribbon part's .rels directly, bypassing the cache, and maps each relation ID
        /// to the target's file name. Images are loaded keyed by file name, so an image that both
        /// ribbon parts share is decoded once. A target that is not in the package, or for which
        /// CreateImage returns null, leaves only the ID mapping.
        /// </summary>
        void ImportCustomUIImages(Dictionary<string, string> imageIds, Dictionary<string, OfficeImage> images, string path)
        {
            string dir = Path.GetDirectoryName(path);
            string relationFileName = string.Format("{0}/_rels/{1}.rels", dir, Path.GetFileName(path));
            OpenXmlRelationCollection rels = ImportRelations(relationFileName);
            foreach (OpenXmlRelation relation in rels)
            {
                string id = relation.Id;
                string name = Path.GetFileName(relation.UnescapeTarget());
                imageIds.Add(id, name);
                if (!images.ContainsKey(name))
                {
                    string contentPath = string.Format("{0}/{1}", dir, relation.UnescapeTarget());
                    Stream imageStream = GetPackageFileSeekableStream(contentPath);
                    if (imageStream != null)
                    {
                        OfficeImage actualImage = DocumentModel.CreateImage(imageStream);
                        if (actualImage != null)
                            images.Add(name, actualImage);
                    }
                }
            }
        }
        #endregion
        #region Drawings
        /// <summary>
        /// Same caching scheme as the VML lookup, but using PackageImages. Cached native images are
        /// wrapped in a new reference image, new ones are decoded from the stream cached under the
        /// relation ID, and decoding exceptions give null.
        /// </summary>
        public override OfficeImage LookupImageByRelationId(IDocumentModel documentModel, string relationId, string rootFolder)
        {
            if (PackageImages.TryGetValue(relationId, out OfficeNativeImage image))
                return new OfficeReferenceImage(documentModel, image);
            Stream stream = LookupPackageFileStreamByRelationId(relationId, rootFolder, false);
            if (stream == null)
                return null;
            try
            {
                OfficeReferenceImage officeImage = documentModel.CreateImage(stream);
                if (officeImage != null)
                    PackageImages.Add(relationId, officeImage.NativeRootImage);
                return officeImage;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Accepts 1, on, true and t as true and 0, off, false and f as false, matching case
        /// exactly. Any other text goes to ThrowInvalidFile; the final false is reached only if
        /// that call returns.
        /// </summary>
        public override bool ConvertToBool(string value)
        {
            if (value == "1" || value == "on" || value == "true" || value == "t")
                return true;
            if (value == "0" || value == "off" || value == "false" || value == "f")
                return false;

            ThrowInvalidFile($"Can't convert {value} to bool");
            return false;
        }
        #endregion

        #region Import QueryTable
        /// <summary>
        /// Sheet-level query tables are read without a table. Each table-bound one first has
        /// QueryTableContentId set to the worksheet's current query table count, and then its
        /// content is read.
        /// </summary>
        protected internal void ImportQueryTables()
        {
            if (QueryTableSheetRelations.Count > 0 || QueryTableTableRelations.Count > 0)
            {
                foreach (var pair in QueryTableSheetRelations)
                    ReadQueryTableContent(pair.Key, null, pair.Value);
                foreach (var pair in QueryTableTableRelations)
                {
                    Worksheet worksheet = pair.Value.Worksheet;
                    pair.Value.QueryTableContentId = worksheet.QueryTables.Count;
                    ReadQueryTableContent(pair.Key, pair.Value, worksheet);
                }
            }
        }
        #endregion

        #region Embedded Package


        /// <summary>
        /// Streams are cached per relation ID and rewound to zero on every return, so the same part
        /// can be read more than once while one part is imported.
        /// </summary>
        protected internal virtual Stream LookupPackageFileStreamByRelationId(string relationId, string rootFolder, bool cacheStream)
        {
            if (PackageFileStreams.TryGetValue(relationId, out Stream result))
            {
                result.Seek(0, SeekOrigin.Begin);
                return result;
            }
            result = CreatePackageFileStreamByRelationId(relationId, rootFolder);
            if (result == null)
                return null;
            result.Seek(0, SeekOrigin.Begin);
            PackageFileStreams.Add(relationId, result);
            return result;
        }

        /// <summary>
        /// Resolves the ID against the relations on top of the stack; a target not in the package
        /// gives null.
        /// </summary>
        protected internal virtual Stream CreatePackageFileStreamByRelationId(string relationId, string rootFolder)
        {
            string filePath = LookupRelationTargetById(DocumentRelations, relationId, rootFolder, string.Empty);
            return GetPackageFileSeekableStream(filePath);
        }
        Stream GetPackageFileSeekableStream(string fileName)
        {
            PackageFile packageFile = GetPackageFile(fileName);
            if (packageFile == null)
                return null;
            return packageFile.SeekableStream;
        }
        #endregion
        /// <summary>
        /// Readers are created through SafeXml with the importer's reader settings.
        /// </summary>
        protected internal virtual XmlReader CreateXmlReaderByString(string content)
        {
            StringReader stringReader = new StringReader(content);
            return SafeXml.CreateReader(stringReader, ApplyXmlReaderSettings);
        }

        protected internal XmlReader GetPackageFileXmlReaderChain(string fileName)
        {
            Stream fileStream = GetPackageFileSeekableStream(fileName);
            if (fileStream == null)
                return null;
            return GetPackageFileXmlReaderChain(fileStream);
        }
        /// <summary>
        /// Rewinds the stream and builds two readers. The inner one keeps whitespace and is stored
        /// in internalReader; the outer one wraps it, ignores whitespace, and is the one returned
        /// for parsing.
        /// </summary>
        protected internal XmlReader GetPackageFileXmlReaderChain(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            internalReader = SafeXml.CreateReader(stream, delegate(XmlReaderSettings settings)
            {
                ApplyXmlReaderSettings(settings);
                settings.IgnoreWhitespace = false;
            });
            return SafeXml.CreateReader(internalReader, delegate(XmlReaderSettings settings)
            {
                ApplyXmlReaderSettings(settings);
                settings.IgnoreWhitespace = true;
            });
        }
        /// <summary>
        /// A part that is not in the package gives an empty array rather than null, so callers can
        /// test Length.
        /// </summary>
        protected byte[] GetPackageFileBytes(string fileName)
        {
            Stream stream = GetPackageFileStream(fileName);
            if (stream != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    ms.Position = 0;
                    return ms.ToArray();
                }
            }

            return EmptyArray<byte>.Instance;
        }
        /// <summary>
        /// False while no choice namespace table is pushed; otherwise only the top table is
        /// checked.
        /// </summary>
        internal bool HasChoiceNamespace(string ns)
        {
            if (ChoiceNamespacesStack.Count == 0)
                return false;
            return CurrentChoiceNamespaces.ContainsKey(ns);
        }

        /// <summary>
        /// Pushes the VBA part's relations and collects both signature part types. If any signature
        /// was found, it also appends the VBA project part itself, built from the bytes passed in,
        /// after the signatures.
        /// </summary>
        protected void ImportVbaProjectSignatures(string fileName, byte[] originalContent)
        {
            string relationFileName = Path.GetDirectoryName(fileName) + "/_rels/" + Path.GetFileName(fileName) + ".rels";
            DocumentRelationsStack.Push(GetRelations(relationFileName));
            try
            {
                ImportVbaProjectSignatute("http://schemas.microsoft.com/office/2006/relationships/vbaProjectSignature");
                ImportVbaProjectSignatute("http://schemas.microsoft.com/office/2014/relationships/vbaProjectSignatureAgile");
            }
            finally
            {
                DocumentRelationsStack.Pop();
            }
            if (DocumentModel.VbaProjectContent.SignParts.Count > 0)
                DocumentModel.VbaProjectContent.SignParts.Add(new VbaProjectItem("http://schemas.microsoft.com/office/2006/relationships/vbaProject", originalContent));
        }

        /// <summary>
        /// Signature parts that are absent or empty are not added.
        /// </summary>
        private void ImportVbaProjectSignatute(string type)
        {
            string fileName = LookupRelationTargetByType(DocumentRelations, type, DocumentRootFolder, string.Empty);
            if (!string.IsNullOrEmpty(fileName))
            {
                byte[] content = GetPackageFileBytes(fileName);
                if (content.Length != 0)
                    DocumentModel.VbaProjectContent.SignParts.Add(new VbaProjectItem(type, content));
            }
        }

        #region HashAlgorithmTable
        /// <summary>
        /// Built once when the type is initialised and shared by every importer instance; maps each
        /// hash algorithm to its text name.
        /// </summary>
        static readonly TranslationTable<HashAlgorithmType> hashAlgorithmTypeTable = CreateHashAlgorithmTypeTable();

        static TranslationTable<HashAlgorithmType> CreateHashAlgorithmTypeTable()
        {
            TranslationTable<HashAlgorithmType> result = new TranslationTable<HashAlgorithmType>();
            result.Add(HashAlgorithmType.Sha512, "SHA-512");
            result.Add(HashAlgorithmType.Sha1, "SHA-1");
            result.Add(HashAlgorithmType.Sha256, "SHA-256");
            result.Add(HashAlgorithmType.Sha384, "SHA-384");
            result.Add(HashAlgorithmType.Md5, "MD5");
            result.Add(HashAlgorithmType.Md4, "MD4");
            result.Add(HashAlgorithmType.Md2, "MD2");
            result.Add(HashAlgorithmType.Ripemd, "RIPEMD-128");
            result.Add(HashAlgorithmType.Ripemd160, "RIPEMD-160");
            result.Add(HashAlgorithmType.Whirlpool, "WHIRLPOOL");
            return result;
        }

        public static TranslationTable<HashAlgorithmType> HashAlgorithmTypeTranslationTable { get { return hashAlgorithmTypeTable; } }
        #endregion
    }
    #endregion
}
