/*
 * Holds the shared state that XLSB record handlers read and update during one workbook import: the
 * current sheet, table, pivot, conditional-format and external-link objects. RegisterSheetInfo
 * creates worksheets and chartsheets in the document model and maps bound-sheet order to model
 * indices. Defined names are buffered in DefinedNameItems and applied later by
 * RegisterDefinedNames. Conditional format rules collect in ConditionalFormats while a sheet is
 * read, and RegisterConditionalFormats turns them into model items for CurrentWorksheet. Several
 * properties forward to the importer or to the RPN context, so formula parsing and record readers
 * see the same sheets, names and links.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.Services;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;
#endregion

#region XlsbContentBuilder
namespace CYMENEX.SyvoRia.Import.Xlsb {
    public class XlsbContentBuilder : IContentBuilder {
        #region Fields

        /// <summary>
        /// Created once in the constructor from the model's DataContext. It owns the supporting
        /// links, bundle sheet names and external sheets that the forwarding properties below
        /// expose.
        /// </summary>
        private readonly XlsbRPNContext rpnContext;
        private readonly XlsbImporter importer;
        private readonly DocumentModel documentModel;
        private readonly ILogService logService;
        /// <summary>
        /// Bound-sheet ordinal of the next RegisterSheetInfo call, used as the key into
        /// boundSheetTable.
        /// </summary>
        private int boundSheetCount;
        private readonly List<CellRangeInfo> selectionRanges = new List<CellRangeInfo>();
        private readonly HashSet<string> uniqueProtectedRangeNames = new HashSet<string>();
        private readonly List<string> commentAuthors = new List<string>();
        private readonly Dictionary<CellPosition, int> vmlShapeId = new Dictionary<CellPosition, int>();
        /// <summary>
        /// Keyed by cell position, so it only makes sense per sheet; both SetCurrentWorksheet
        /// methods clear it.
        /// </summary>
        private readonly Dictionary<CellPosition, int> sharedFormulas = new Dictionary<CellPosition, int>();
        /// <summary>
        /// Only worksheets get an entry here, so ordinals that belong to chart sheets are absent as
        /// keys.
        /// </summary>
        private readonly Dictionary<int, int> boundSheetTable = new Dictionary<int, int>();
        private readonly Dictionary<int, ModelFillType> fillType = new Dictionary<int, ModelFillType>();
        private readonly List<XlsbDefinedNameContent> definedNameItems = new List<XlsbDefinedNameContent>();

        /// <summary>
        /// Filled only for OLAP fields: one entry per added record, giving that record's position
        /// in the deduplicated shared-items collection.
        /// </summary>
        readonly List<int> sharedItemsIndexTable = new List<int>();
        #endregion

        /// <summary>
        /// Rules of the sheet being read. The last element is CurrentCondFormatRule, and the list
        /// is emptied by RegisterConditionalFormats.
        /// </summary>
        public List<XlsbCondFormatRule> ConditionalFormats { get; set; } = new List<XlsbCondFormatRule>();
        public Dictionary<Guid, XlsbCondFormatRule> ExtendedCondFormats { get; set; } = new Dictionary<Guid, XlsbCondFormatRule>();
        public Queue<XlsbCFValueObject> CfValueObjectQueue { get; set; } = new Queue<XlsbCFValueObject>();
        public Queue<ColorModelInfo> CfColorQueue { get; set; } = new Queue<ColorModelInfo>();
        public Queue<XlsbCFIcon> CfIconQueue { get; set; } = new Queue<XlsbCFIcon>();
        #region Ctor
        public XlsbContentBuilder(DocumentModel model, XlsbImporter importer) {
            this.documentModel = model;
            this.importer = importer;
            // The service may be absent, so logService can be null; LogMessage checks for that
            // before logging.
            this.logService = DocumentModel.GetService<ILogService>();
            rpnContext = new XlsbRPNContext(documentModel.DataContext);
        }
        #endregion


        public List<SupportingLink> SupportingLinks => rpnContext.SupportingLinks;

        public ExternalWorkbook CurrentExternalWorkbook { get; set; }

        public DdeExternalWorkbook CurrentExternalDDEWorkbook { get; set; }
        public DdeExternalWorksheet CurrentExternalDDEWorksheet { get; set; }

        public Dictionary<string, SupportingLink> SupportingLinkByRelationId => rpnContext.ExternalLinkByRelationId;

        public SupportingLink CurrentSupportingLink { get; set; }

        public string CurrentExternalLinkObjectName { get; set; }

        public int CurrentExternalLinkIndex { get; set; }

        public ParsedExpression CurrentExternalDefinedNameExpression { get; set; }

        public ExternalWorksheet CurrentExternalWorksheet { get; set; }

        public ExternalRow CurrentExternalRow { get; set; }

        public List<SupportingLinkSheets> ExternalSheets => RPNContext.ExternalSheets;

        protected internal List<CellRangeInfo> SelectionRanges => selectionRanges;

        protected internal List<XlsbDefinedNameContent> DefinedNameItems => definedNameItems;

        protected internal HashSet<string> UniqueProtectedRangeNames => uniqueProtectedRangeNames;

        public DocumentModel DocumentModel => documentModel;

        public XlsbImporter Importer => importer;

        public XlsbDocumentImporterOptions Options => importer.Options;
        public XlsbImportStyleSheet StyleSheet => (XlsbImportStyleSheet)importer.StyleSheet;

        /// <summary>
        /// Stored on the importer rather than here, so the importer and this builder always agree
        /// on the current worksheet.
        /// </summary>
        public Worksheet CurrentWorksheet { get => importer.CurrentWorksheet; set => importer.CurrentWorksheet = value; }

        public Chartsheet CurrentChartsheet { get => importer.CurrentChartsheet; set => importer.CurrentChartsheet = value; }

        public int CurrentRowIndex { get; set; }

        public XlsbRPNContext RPNContext => rpnContext;
        public bool ValidateFormula => importer.Options.ValidateFormula;

        public bool IsCaclulateAlwaysLastFormula { get; set; }

        public ICell FirstCellInSharedFormula { get; set; }
        public List<string> BundleSheetNames => rpnContext.BundleSheetNames;

        public Dictionary<int, int> BoundSheetTable => boundSheetTable;

        public AutoFilterColumn FilterColumn { get; set; }
        public AutoFilterBase ActiveAutoFilter { get; set; }

        public int FilterColumnDxfIndex { get; set; }
        public SortState CurrentSortState { get; set; }

        public Dictionary<CellPosition, int> SharedFormulas => sharedFormulas;
        public Dictionary<CellPosition, int> VmlShapeId => vmlShapeId;
        public List<string> CommentAuthors => commentAuthors;
        public Dictionary<int, ModelFillType> FillType => fillType;


        public XlsbCondFormat CurrentCondFormat { get; set; }
        /// <summary>
        /// The rule added most recently, or null before any rule of the current sheet has been
        /// read.
        /// </summary>
        public XlsbCondFormatRule CurrentCondFormatRule => ConditionalFormats.Count > 0 ? ConditionalFormats[^1] : null;
        public Table ActiveTable { get; set; }

        public List<XlsbTableColumnInfo> TableColumns { get; set; }
        public XlsbTableColumnInfo ActiveTableColumn { get; set; }
        public SparklineCollection SparklineCollection { get; set; }
        public int ColorPaletteIndex { get; set; }
        public Scenario CurrentScenario { get; set; }
        public long DataModelCommandsStreamPosition { get; set; }

        public PivotCache CurrentPivotCache { get; set; }
        public ImportPivotCacheInfo CurrentPivotCacheInfo { get; set; }
        /// <summary>
        /// Needs CurrentPivotCacheInfo to be set; it returns the last calculated item added to it.
        /// </summary>
        public PivotCacheCalculatedItem CurrentCalculationItem => CurrentPivotCacheInfo.CalculatedItems.Last;
        public PivotCacheSourceConsolidationPage CurrentPCSCPage { get; set; }
        public PivotCacheField CurrentPivotCacheField { get; set; }
        public List<IPivotCacheRecordValue> PivotCacheRecordValues { get; set; }
        public PivotTable CurrentPivotTable { get; set; }
        public PivotField CurrentPivotField { get; set; }

        public PivotCacheCalculatedItem CurrentPivotCacheCalculatedItem { get; set; }
        public PivotColRowItem CurrentPivotColRowItem { get; set; }
        public PivotArea CurrentPivotArea { get => currentPivotArea; set => currentPivotArea = value; }
        public PivotAreaCollection CurrentPivotAreas { get; set; }
        public PivotFilter CurrentPivotFilter { get; set; }
        public PivotHierarchy CurrentPivotHierarchy { get; set; }

        public VolatileDependencyType CurrentVolatileDependencyType { get; set; }
        public string CurrentRtdApplicationId { get; set; }
        public VariantValue CurrentRtdTopicValue { get; set; }
        public List<string> CurrentRtdTopicSubtopics { get; set; }
        public List<ICell> CurrentRtdTopicReferences { get; set; }
        public ImportSlicerCacheInfo CurrentSlicerCacheInfo { get; set; }

        public PivotAreaReference CurrentPivotAreaReference { get; set; }

        public PivotCacheHierarchy CurrentPivotCacheHierarchy { get; internal set; }
        public PivotTupleCollection CurrentTuple { get; set; }
        public IList<PivotTupleCollection> CurrentTuples { get; set; }
        public PivotTupleCollection CurrentSortByTuple { get; set; }
        public PivotCacheCalculatedMember CurrentCalculatedMember { get; set; }
        public SxTupleSetRow CurrentSxTupleSetRow { get; set; }
        public bool CurrentPivotFieldIsOLAP { get; set; }
        /// <summary>
        /// For OLAP fields a record is appended only if the collection does not already contain it,
        /// and its position is logged in sharedItemsIndexTable. For example, adding A, B, A gives
        /// collection [A, B] and index table [0, 1, 0]. Non-OLAP records are always appended and
        /// leave no index entry. SetCurrentSharedItemsCollection must be called first, or the
        /// collection field is null.
        /// </summary>
        internal void AddRecordToCurrentSharedItems(IPivotCacheRecordValue record) {
            if (CurrentPivotFieldIsOLAP) {
                int value;
                if (!currentPivotCacheSharedItemsCollection.Contains(record)) {
                    currentPivotCacheSharedItemsCollection.Add(record);
                    value = currentPivotCacheSharedItemsCollection.Count - 1;
                }
                else
                    value = currentPivotCacheSharedItemsCollection.IndexOf(record);
                sharedItemsIndexTable.Add(value);
            }
            else
                currentPivotCacheSharedItemsCollection.Add(record);
        }

        /// <summary>
        /// The index table is cleared together with the switch, so its entries always refer to the
        /// new collection.
        /// </summary>
        internal void SetCurrentSharedItemsCollection(SimpleCollection<IPivotCacheRecordValue> collection) {
            sharedItemsIndexTable.Clear();
            currentPivotCacheSharedItemsCollection = collection;
        }

        /// <summary>
        /// Valid only for items added while CurrentPivotFieldIsOLAP was true. An index at or past
        /// the table's count throws, as the List indexer does.
        /// </summary>
        internal int GetActualCacheSharedItemIndex(int cacheItemIndex) {
            return sharedItemsIndexTable[cacheItemIndex];
        }
        private PivotArea currentPivotArea;
        private SimpleCollection<IPivotCacheRecordValue> currentPivotCacheSharedItemsCollection;

        /// <summary>
        /// Does nothing when CurrentPivotAreas is null. Otherwise the new area is appended to that
        /// collection and becomes the current area.
        /// </summary>
        internal void InitializeCurrentPivotArea() {
            if (CurrentPivotAreas == null)
                return;

            PivotArea pivotArea = new PivotArea(documentModel);
            CurrentPivotAreas.Add(pivotArea);
            currentPivotArea = pivotArea;
        }

        /// <summary>
        /// sheetIndex points into the Chartsheets collection, not Sheets.
        /// </summary>
        public void SetCurrentChartsheet(int sheetIndex) {
            CurrentChartsheet = documentModel.Chartsheets[sheetIndex];
            importer.CurrentSheet = CurrentChartsheet;
        }

        public Connection CurrentConnection { get; set; }
        public QueryTable CurrentQueryTable { get; set; }
        public List<string> CurrentDBTablesList { get; set; }

        /// <summary>
        /// The shared formulas and the column-formatting flag describe a single sheet, so both are
        /// reset when the current sheet changes.
        /// </summary>
        public void SetCurrentWorksheet(int sheetIndex) {
            CurrentWorksheet = documentModel.Sheets[sheetIndex];
            importer.CurrentSheet = documentModel.Sheets[sheetIndex];
            sharedFormulas.Clear();
            HaveColumnsFormatting = false;
        }

        /// <summary>
        /// Looks the sheet up by id, and, unlike SetCurrentWorksheet, leaves importer.CurrentSheet
        /// unchanged.
        /// </summary>
        public void SetCurrentWorksheetById(int sheetId) {
            CurrentWorksheet = (Worksheet)documentModel.GetSheetById(sheetId);
            sharedFormulas.Clear();
            HaveColumnsFormatting = false;
        }

        public void LogMessage(LogCategory category, string message) {
            if (logService != null) {
                logService.LogMessage(category, message);
            }
        }

        internal int ReadDefaultRowHeightInTwips { get; set; }

        internal bool HaveColumnsFormatting { get; set; }
        internal int CellMetadataIndex { get; set; }

        public void RegisterDefinedNames() {
            foreach (XlsbDefinedNameContent item in definedNameItems)
                item.Apply(this);
        }

        /// <summary>
        /// The validated name is added to BundleSheetNames for every sheet type, including chart
        /// sheets that are skipped, so name positions follow record order.
        /// </summary>
        protected internal void RegisterSheetInfo(SheetVisibleState visibleState, int sheetId, string relationId, SheetType sheetType, string name) {
            name = Importer.DocumentModel.ValidateSheetName(name, sheetType);
            rpnContext.BundleSheetNames.Add(name);
            switch (sheetType) {
                case SheetType.RegularWorksheet:
                    Worksheet sheet = Importer.DocumentModel.CreateWorksheet(sheetId, name);
                    sheet.VisibleState = visibleState;
                    int sheetIndex = Importer.DocumentModel.Sheets.Add(sheet);

                    Importer.SheetIdsTable.Add(sheetId, sheet);
                    Importer.SheetsRelationIds.Add(relationId, sheetIndex);
                    // The key is the bound-sheet ordinal. The value is SheetCount plus the
                    // chartsheet count minus one, taken after the new sheet has been added.
                    boundSheetTable.Add(boundSheetCount, DocumentModel.SheetCount + DocumentModel.Chartsheets.Count - 1);
                    break;
                case SheetType.ChartSheet:
                    // If charts are not allowed, no chartsheet is created and no relation id is
                    // registered, but the ordinal still advances below.
                    if (!Importer.DocumentModel.DocumentCapabilities.ChartsAllowed)
                        break;
                    Chartsheet chartsheet = Importer.DocumentModel.CreateChartsheet(sheetId, name);
                    chartsheet.VisibleState = visibleState;
                    sheetIndex = Importer.DocumentModel.Chartsheets.Add(chartsheet);

                    // For chart sheets the stored value indexes Chartsheets, so values in
                    // SheetsRelationIds refer to two different collections. No SheetIdsTable entry
                    // is made.
                    Importer.SheetsRelationIds.Add(relationId, sheetIndex);
                    break;
            }
            // Advances for every sheet type, so ordinals stay aligned with the order of the
            // bound-sheet records.
            boundSheetCount++;
        }

        /// <summary>
        /// Chooses the pivot filter's autofilter first, then the active table's, then the
        /// worksheet's. In that last case CurrentWorksheet must be set. The sort state is taken
        /// from the chosen filter.
        /// </summary>
        public AutoFilterBase InitializeActiveAutoFilter() {
            if (CurrentPivotFilter != null)
                ActiveAutoFilter = CurrentPivotFilter.AutoFilter;
            else
                ActiveAutoFilter = ActiveTable == null ? CurrentWorksheet.AutoFilter : ActiveTable.AutoFilter;

            CurrentSortState = ActiveAutoFilter.SortState;
            return ActiveAutoFilter;
        }

        /// <summary>
        /// Returns false when the relations stack is null or empty, when relationId is null, or
        /// when the target cannot be resolved. Otherwise it records the path under the current
        /// worksheet's name.
        /// </summary>
        protected internal bool RegisterPrinterSettings(string relationId) {
            if (Importer.DocumentRelationsStack == null || Importer.DocumentRelationsStack.Count == 0)
                return false;
            if (relationId == null)
                return false;
            string printerSettingsPath = Importer.LookupRelationTargetById(Importer.DocumentRelations, relationId, Importer.DocumentRootFolder, string.Empty);
            if (string.IsNullOrEmpty(printerSettingsPath))
                return false;
            Importer.PrinterSettingsRelations.Add(CurrentWorksheet.Name, printerSettingsPath);
            return true;
        }

        protected internal void RegisterConditionalFormats() {
            if (CurrentWorksheet == null)
                return;

            // Sorting a copy renumbers the shared rule objects to 1..n by ascending priority;
            // priorities 5, 2, 9 become 2, 1, 3. List.Sort is not stable, so the order of equal
            // priorities is not guaranteed.
            List<XlsbCondFormatRule> sortedList = new List<XlsbCondFormatRule>();
            sortedList.AddRange(ConditionalFormats);
            sortedList.Sort((XlsbCondFormatRule x, XlsbCondFormatRule y) => {
                return x.Priority.CompareTo(y.Priority);
            });
            int counter = 0;
            foreach (XlsbCondFormatRule rule in sortedList) {
                rule.Priority = ++counter;
            }

            List<ConditionalFormatting> createdList = new List<ConditionalFormatting>();
            // Walks the original list, not the sorted copy, so creation order follows the order in
            // which the rules were read.
            foreach (XlsbCondFormatRule rule in ConditionalFormats) {
                bool onlyPivot = false;
                // Rules without a range are dropped unless they are pivot-only. A pivot-only rule
                // gets an empty placeholder range so CreateModelItem can run, and that range is
                // set back to null afterwards.
                if (rule.Range == null) {
                    if (!rule.IsOnlyPivot)
                        continue;
                    else {
                        onlyPivot = true;
                        rule.Range = new CellRange(CurrentWorksheet, new CellPosition(), new CellPosition());
                    }
                }

                ConditionalFormatting cf = rule.CreateModelItem(this, rule.Range);
                if (cf != null) {
                    if (onlyPivot)
                        cf.SetCellRangeNoHistoryAndRebindComparer(null);
                    cf.IsPivot = rule.IsOnlyPivot;
                    createdList.Add(cf);
                }
            }
            // Ordered by ConditionalFormatting's own comparison before the whole batch is added to
            // the sheet.
            createdList.Sort((x, y) => { return x.CompareTo(y); });

            CurrentWorksheet.ConditionalFormattings.AddRangeCore(createdList);
            // Emptied so that rules from the next sheet do not mix with these.
            ConditionalFormats.Clear();
        }

        /// <summary>
        /// Uses the XlsbImporter overload that carries the reason when the style sheet's importer
        /// is one; otherwise it falls back to the call without a reason.
        /// </summary>
        public void ThrowInvalidFile(string reason) {
            XlsbImporter importer = StyleSheet.Importer as XlsbImporter;
            if (importer != null)
                importer.ThrowInvalidFile(reason);
            else
                StyleSheet.Importer.ThrowInvalidFile();
        }

        public SupportingLink GetLastSupportingLink() {
            return rpnContext.GetLastSupportingLink();
        }

        public int GetSheetDefinitionIndexFromExternalSheetIndex(int externalSheetIndex) {
            return rpnContext.GetSheetDefinitionIndex(externalSheetIndex);
        }

        /// <summary>
        /// The active table's style takes priority over the current pivot table's; returns null
        /// when neither is set.
        /// </summary>
        public IStyleInfo GetActiveStyleInfo() {
            if (ActiveTable != null)
                return ActiveTable.TableInfo;
            if (CurrentPivotTable != null)
                return CurrentPivotTable.StyleInfo;
            return null;
        }
    }
}
#endregion
