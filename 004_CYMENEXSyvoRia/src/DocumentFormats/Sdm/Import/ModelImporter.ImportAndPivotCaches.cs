/*
 * Reads a binary model stream back into a DocumentModel. Import runs a fixed list of section
 * readers in the same order the stream was written, each advancing the one shared BinaryReader.
 * Ids read from the stream are mapped to the objects they name through RegisterHistoryTarget, so
 * later sections and history records can look them up with GetObject. The pivot cache readers
 * split each cache into source, records, fields and metadata, with record values split by type and
 * an ordinal flag. The Read…Object methods rebuild single objects for history records, each
 * resolving its parent or target first and then reading its own data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region ModelImporter

	public partial class ModelImporter : IHistoryReader {
		readonly DocumentModel model;
		readonly Dictionary<AxisBase, int> axisCrossTable = new Dictionary<AxisBase, int>(); 
		readonly Stack<GroupShape> groupShapes = new Stack<GroupShape>();
		readonly ModelImporterOptions options = new ModelImporterOptions();
		/// <summary>
		/// Maps stream ids to the objects built for them. It is cleared at the start and end of
		/// every Import, so ids only resolve within one import.
		/// </summary>
		readonly Dictionary<int, object> historyTargets = new Dictionary<int, object>();
		/// <summary>
		/// Images read during one import, keyed by id. It is cleared together with historyTargets.
		/// </summary>
		readonly Dictionary<int, Office.Utils.OfficeNativeImage> importedImages = new Dictionary<int, Office.Utils.OfficeNativeImage>();
		/// <summary>
		/// Every cache built by ImportPivotCache, including caches rebuilt through
		/// ReadPivotCacheObject that are never added to model.PivotCaches.
		/// </summary>
		readonly List<PivotCache> importedPivotCaches = new List<PivotCache>();
		/// <summary>
		/// Set only for the length of Import and reset to null afterwards, so every Read… method
		/// here may run only while an import is in progress.
		/// </summary>
		BinaryReader reader;
		/// <summary>
		/// Lets GetObject calls go through this importer's own IHistoryReader implementation, so
		/// they see the ids registered so far in this import.
		/// </summary>
		IHistoryReader HistoryReader { get { return this; } }
		public ModelImporter(DocumentModel model) {
			Guard.ArgumentNotNull(model, "model");
			this.model = model;
			this.reader = null;
		}
		public void Import(string fileName) {
			// FileShare.ReadWrite lets the file open even when another handle already has it open
			// for writing. The stream is disposed when the nested Import returns or throws.
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				Import(stream);
			}
		}
		public void Import(Stream stream) {
			// Both maps are cleared before reading, so ids left over from an earlier import can't
			// resolve against this stream.
			importedImages.Clear();
			historyTargets.Clear();
			// Strings come from the reader in UTF-16, matching Encoding.Unicode.
			this.reader = new BinaryReader(stream, Encoding.Unicode);
			try {
				// The signature is checked before BeginSetContent. A stream that fails here never
				// opens a content batch on the model.
				ReadSignature();
				model.BeginSetContent();
				try {
					// Each section reads from where the one before it stopped, so this order must
					// match the writer exactly. Swapping two calls shifts every later read.
					// Connections come before pivot caches because an external cache source looks
					// up its connection by id.
					ImportDocumentCache();
					ImportDrawingCache();
					ImportStyleSheet();
					ImportSharedStrings();
					ImportWorkbookGlobals();
					ImportConnections();
					ImportPivotCaches();
					ImportWorksheets();
					ReadDefinedNames();
					ImportSlicerCaches();
					ImportSlicers();
					ImportTimelineCaches();
					ImportTimelines();
					ImportDocumentProperties();
					ImportVbaProject();
					ImportCustomXmlParts();
					ImportCustomUI();
					ImportCustomData();
					ImportDataModel();
					ImportCalculationChain();
					ImportDependenciesTree();
					ImportReferencesCollection();
					ImportCopiedRange();
					ImportHistoryObjects();
				}
				finally {
					// These steps run even when a section throws, so the content batch opened by
					// BeginSetContent is always closed. The exception then continues upward.
					CheckEmptyContent();
					PrepareFormulas();
					model.EndSetContent(DocumentModelChangeType.LoadDataModel);
				}
				// History is read only after EndSetContent and only when every content section
				// succeeded. If a section throws, control leaves the method before this call.
				ImportHistory();
			}
			finally {
				// Runs on success and on failure, so the reader and the id maps never outlive one
				// Import call.
				this.reader = null;
				importedImages.Clear();
				historyTargets.Clear();
			}
		}
		/// <summary>
		/// Runs after worksheets, defined names and every later section have been read. On failure
		/// it runs after whatever was read before the throw. It visits each column of each table on
		/// each sheet.
		/// </summary>
		void PrepareFormulas() {
			foreach (Worksheet sheet in model.Sheets) {
				foreach (Table table in sheet.Tables)
					foreach (TableColumn column in table.Columns)
						column.ParseTemporarilySavedFormulaBodies();
			}
		}
		/// <summary>
		/// Layout: the collection's own id, a count, then that many caches. The collection is
		/// registered before its caches are read.
		/// </summary>
		void ImportPivotCaches() {
			RegisterHistoryTarget(reader.ReadInt32(), model.PivotCaches);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotCache cache = ImportPivotCache();
				// AddCore appends each cache as it is read, so with a count of 0 the collection
				// stays empty.
				model.PivotCaches.AddCore(cache);
			}
		}
		/// <summary>
		/// Reads one cache in a fixed field order: header, id, source, records, fields, calculated
		/// items, OLAP parts, then scalar properties. The cache is registered under its id right
		/// after construction, before its children are read.
		/// </summary>
		private PivotCache ImportPivotCache() {
			ReadPartHeader("PivotCache", 1);
			int id = reader.ReadInt32();
			IPivotCacheSource cacheSource = ReadPivotCacheSource();
			PivotCache cache = new PivotCache(model, cacheSource);
			RegisterHistoryTarget(id, cache);
			ReadPivotCacheRecords(cache.Records);
			ReadPivotCacheFields(cache.CacheFields);
			ReadPivotCacheCalculatedItems(cache.CalculatedItems);
			cache.TupleCache = ReadPivotTupleCache();
			cache.CalculatedMembers = ReadPivotCacheCalculatedMembers();
			cache.CacheHierarchies = ReadPivotCacheHierarchies();
			cache.Kpis = ReadPivotCacheKpis();
			cache.Dimensions = ReadPivotCacheDimensions();
			cache.MeasureGroups = ReadPivotCacheMeasureGroups();
			cache.DimensionMaps = ReadPivotCacheDimensionMaps();
			cache.PackedValues = reader.ReadUInt32();
			// The value is read as a tick count. A stored 0 gives DateTime.MinValue, and the Kind
			// is Unspecified.
			cache.RefreshedDate = new DateTime(reader.ReadInt64());
			cache.RefreshedBy = ReadUnicodeString();
			cache.MissingItemsLimit = reader.ReadInt32();
			cache.CreatedVersion = reader.ReadByte();
			cache.RefreshedVersion = reader.ReadByte();
			cache.MinRefreshableVersion = reader.ReadByte();
			cache.SlicerData = reader.ReadBoolean();
			cache.TimelineData = reader.ReadBoolean();
			// A cache is recorded here whether it came from ImportPivotCaches or from a history
			// record.
			importedPivotCaches.Add(cache);
			return cache;
		}
		/// <summary>
		/// A type byte picks the source layout. Worksheet, external and consolidation sources each
		/// carry a payload. A scenario carries none.
		/// </summary>
		private IPivotCacheSource ReadPivotCacheSource() {
			PivotCacheType cacheSourceType = (PivotCacheType)reader.ReadByte();
			switch(cacheSourceType) {
				case PivotCacheType.Worksheet:
					return ReadPivotCacheSourceWorksheet();
				case PivotCacheType.External:
					return ReadPivotCacheSourceExternal();
				case PivotCacheType.Consolidation:
					return ReadPivotCacheSourceConsolidation();
				case PivotCacheType.Scenario:
					return ReadPivotCacheSourceScenario();
				// An unrecognised type byte reads nothing more and yields null, so the cache is
				// built with a null source.
				default:
					return null;
			}
		}
		/// <summary>
		/// Layout: an id, then the source expression. The source is registered so other records can
		/// refer to it by id.
		/// </summary>
		private PivotCacheSourceWorksheet ReadPivotCacheSourceWorksheet() {
			int id = reader.ReadInt32();
			PivotCacheSourceWorksheet worksheetSource = PivotCacheSourceWorksheet.CreateInstanceCore(ReadExpressionBinary());
			RegisterHistoryTarget(id, worksheetSource);
			return worksheetSource;
		}
		private PivotCacheSourceExternal ReadPivotCacheSourceExternal() {
			PivotCacheSourceExternal externalSource = new PivotCacheSourceExternal();
			// The connection is found by id among objects already registered. The `as` cast leaves
			// Connection null when the object found is not a Connection.
			externalSource.Connection = HistoryReader.GetObject(reader.ReadInt32()) as Connection;
			return externalSource;
		}
		/// <summary>
		/// Layout: a page count and pages, a range-set count and range sets, then the AutoPage
		/// flag.
		/// </summary>
		private PivotCacheSourceConsolidation ReadPivotCacheSourceConsolidation() {
			PivotCacheSourceConsolidation consolidationSource = new PivotCacheSourceConsolidation();
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				PivotCacheSourceConsolidationPage page = ReadPivotCacheSourceConsolidationPage();
				consolidationSource.Pages.Add(page);
			}
			count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				PivotCacheSourceConsolidationRangeSet rangeSet = ReadPivotCacheSourceConsolidationRangeSet();
				consolidationSource.RangeSets.Add(rangeSet);
			}
			consolidationSource.AutoPage = reader.ReadBoolean();
			return consolidationSource;
		}
		/// <summary>
		/// Each page is a count followed by that many UTF-16 item names.
		/// </summary>
		private PivotCacheSourceConsolidationPage ReadPivotCacheSourceConsolidationPage() {
			PivotCacheSourceConsolidationPage page = new PivotCacheSourceConsolidationPage();
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++)
				page.ItemNames.Add(ReadUnicodeString());
			return page;
		}
		/// <summary>
		/// C# evaluates arguments left to right, so the worksheet source is read first and the four
		/// Int32 values follow in the order the constructor takes them.
		/// </summary>
		private PivotCacheSourceConsolidationRangeSet ReadPivotCacheSourceConsolidationRangeSet() {
			return new PivotCacheSourceConsolidationRangeSet(ReadPivotCacheSourceWorksheet(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
		}
		private PivotCacheSourceScenario ReadPivotCacheSourceScenario() {
			return new PivotCacheSourceScenario();
		}
		/// <summary>
		/// A record count, then each record in turn, added in stream order.
		/// </summary>
		private void ReadPivotCacheRecords(PivotCacheRecordCollection records) {
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				IPivotCacheRecord record = ReadPivotCacheRecord();
				records.Add(record);
			}
		}
		/// <summary>
		/// Each record states its own value count, so records of different widths can share one
		/// cache. The record is sized up front, and slots are filled by index.
		/// </summary>
		private IPivotCacheRecord ReadPivotCacheRecord() {
			int count = reader.ReadInt32();
			PivotCacheRecord record = new PivotCacheRecord(count);
			for(int i = 0; i < count; i++)
				record[i] = ReadPivotCacheRecordValue();
			return record;
		}
		/// <summary>
		/// Layout: an id, a type byte, then the payload. Only non-index types carry an ordinal flag
		/// byte after the type. A type matched by neither switch leaves value null, and null is
		/// then registered under the id.
		/// </summary>
		private IPivotCacheRecordValue ReadPivotCacheRecordValue() {
			int id = reader.ReadInt32();
			PivotCacheRecordValueType valueType = (PivotCacheRecordValueType)reader.ReadByte();
			IPivotCacheRecordValue value = null;
			// A shared-item index is just one Int32 and has no ordinal flag, so the flag read
			// below is skipped for it.
			if(valueType == PivotCacheRecordValueType.SharedItemIndex)
				value = ReadPivotCacheRecordSharedItemsIndexValue();
			else {
				// The flag selects the compact ordinal layout, which is two booleans plus the
				// value. The other layout adds a caption and, for most types, formatting.
				bool ordinal = reader.ReadBoolean();
				if(ordinal) {
					switch(valueType) {
						case PivotCacheRecordValueType.Boolean:
							value = ReadPivotCacheRecordOrdinalBooleanValue();
							break;
						case PivotCacheRecordValueType.DateTime:
							value = ReadPivotCacheRecordOrdinalDateTimeValue();
							break;
						case PivotCacheRecordValueType.Error:
							value = ReadPivotCacheRecordOrdinalErrorValue();
							break;
						case PivotCacheRecordValueType.NoValue:
							value = ReadPivotCacheRecordOrdinalEmptyValue();
							break;
						case PivotCacheRecordValueType.Numeric:
							value = ReadPivotCacheRecordOrdinalNumericValue();
							break;
						case PivotCacheRecordValueType.String:
							value = ReadPivotCacheRecordOrdinalCharacterValue();
							break;
					}
				}
				else {
					switch(valueType) {
						case PivotCacheRecordValueType.Boolean:
							value = ReadPivotCacheRecordBooleanValue();
							break;
						case PivotCacheRecordValueType.DateTime:
							value = ReadPivotCacheRecordDateTimeValue();
							break;
						case PivotCacheRecordValueType.Error:
							value = ReadPivotCacheRecordErrorValue();
							break;
						case PivotCacheRecordValueType.NoValue:
							value = ReadPivotCacheRecordEmptyValue();
							break;
						case PivotCacheRecordValueType.Numeric:
							value = ReadPivotCacheRecordNumericValue();
							break;
						case PivotCacheRecordValueType.String:
							value = ReadPivotCacheRecordCharacterValue();
							break;
					}
				}
			}
			RegisterHistoryTarget(id, value);
			return value;
		}
		private PivotCacheRecordSharedItemsIndexValue ReadPivotCacheRecordSharedItemsIndexValue() {
			return new PivotCacheRecordSharedItemsIndexValue(reader.ReadInt32());
		}
		/// <summary>
		/// Non-ordinal Boolean and DateTime values use the base layout without formatting. Error,
		/// empty, numeric and string values go through ReadPivotCacheRecordFormattedValue.
		/// </summary>
		private PivotCacheRecordBooleanValue ReadPivotCacheRecordBooleanValue() {
			PivotCacheRecordBooleanValue value = new PivotCacheRecordBooleanValue();
			ReadPivotCacheRecordValueBase(value);
			value.Value = reader.ReadBoolean();
			return value;
		}
		/// <summary>
		/// DateTime values are stored as a Double, not as ticks.
		/// </summary>
		private PivotCacheRecordDateTimeValue ReadPivotCacheRecordDateTimeValue() {
			PivotCacheRecordDateTimeValue value = new PivotCacheRecordDateTimeValue();
			ReadPivotCacheRecordValueBase(value);
			value.Value = reader.ReadDouble();
			return value;
		}
		private PivotCacheRecordErrorValue ReadPivotCacheRecordErrorValue() {
			PivotCacheRecordErrorValue value = new PivotCacheRecordErrorValue();
			ReadPivotCacheRecordFormattedValue(value);
			// The error is taken from a full variant read, so all of the variant's bytes are
			// consumed.
			value.Value = ReadVariantValue().ErrorValue;
			return value;
		}
		private PivotCacheRecordEmptyValue ReadPivotCacheRecordEmptyValue() {
			PivotCacheRecordEmptyValue value = new PivotCacheRecordEmptyValue();
			ReadPivotCacheRecordFormattedValue(value);
			return value;
		}
		private PivotCacheRecordNumericValue ReadPivotCacheRecordNumericValue() {
			PivotCacheRecordNumericValue value = new PivotCacheRecordNumericValue();
			ReadPivotCacheRecordFormattedValue(value);
			value.Value = reader.ReadDouble();
			return value;
		}
		private PivotCacheRecordCharacterValue ReadPivotCacheRecordCharacterValue() {
			PivotCacheRecordCharacterValue value = new PivotCacheRecordCharacterValue();
			ReadPivotCacheRecordFormattedValue(value);
			value.Value = ReadUnicodeString();
			return value;
		}
		private PivotCacheRecordOrdinalBooleanValue ReadPivotCacheRecordOrdinalBooleanValue() {
			PivotCacheRecordOrdinalBooleanValue value = new PivotCacheRecordOrdinalBooleanValue();
			ReadPivotCacheRecordOrdinalValueBase(value);
			value.Value = reader.ReadBoolean();
			return value;
		}
		private PivotCacheRecordOrdinalDateTimeValue ReadPivotCacheRecordOrdinalDateTimeValue() {
			PivotCacheRecordOrdinalDateTimeValue value = new PivotCacheRecordOrdinalDateTimeValue();
			ReadPivotCacheRecordOrdinalValueBase(value);
			value.Value = reader.ReadDouble();
			return value;
		}
		private PivotCacheRecordOrdinalErrorValue ReadPivotCacheRecordOrdinalErrorValue() {
			PivotCacheRecordOrdinalErrorValue value = new PivotCacheRecordOrdinalErrorValue();
			ReadPivotCacheRecordOrdinalValueBase(value);
			value.Value = ReadVariantValue().ErrorValue;
			return value;
		}
		private PivotCacheRecordOrdinalEmptyValue ReadPivotCacheRecordOrdinalEmptyValue() {
			PivotCacheRecordOrdinalEmptyValue value = new PivotCacheRecordOrdinalEmptyValue();
			ReadPivotCacheRecordOrdinalValueBase(value);
			return value;
		}
		private PivotCacheRecordOrdinalNumericValue ReadPivotCacheRecordOrdinalNumericValue() {
			PivotCacheRecordOrdinalNumericValue value = new PivotCacheRecordOrdinalNumericValue();
			ReadPivotCacheRecordOrdinalValueBase(value);
			value.Value = reader.ReadDouble();
			return value;
		}
		private PivotCacheRecordOrdinalCharacterValue ReadPivotCacheRecordOrdinalCharacterValue() {
			PivotCacheRecordOrdinalCharacterValue value = new PivotCacheRecordOrdinalCharacterValue();
			ReadPivotCacheRecordOrdinalValueBase(value);
			value.Value = ReadUnicodeString();
			return value;
		}
		/// <summary>
		/// Layout: the base value, four style booleans, background then foreground color, a
		/// nullable format index, then a count of tuple collections, each read into a fresh
		/// collection.
		/// </summary>
		private void ReadPivotCacheRecordFormattedValue(PivotCacheRecordFormattedValue value) {
			ReadPivotCacheRecordValueBase(value);
			value.Bold = reader.ReadBoolean();
			value.Italic = reader.ReadBoolean();
			value.Underline = reader.ReadBoolean();
			value.Strikethrough = reader.ReadBoolean();
			value.BackgroundColor = ReadColor();
			value.ForegroundColor = ReadColor();
			value.FormatIndex = ReadNullableInt();
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				PivotTupleCollection tupleCollection = new PivotTupleCollection();
				ReadPivotTupleCollection(tupleCollection);
				value.Tuples.Add(tupleCollection);
			}
		}
		/// <summary>
		/// Builds on the ordinal base. It first reads the two ordinal flags, then the member
		/// property indexes when ShouldReadContent allows, then the caption. When ShouldReadContent
		/// is false, no index bytes are read and MemberPropertyIndexes is left unchanged.
		/// </summary>
		private void ReadPivotCacheRecordValueBase(PivotCacheRecordValueBase value) {
			ReadPivotCacheRecordOrdinalValueBase(value);
			if (ShouldReadContent()) {
				int count = reader.ReadInt32();
				value.MemberPropertyIndexes = new List<int>(count);
				for (int i = 0; i < count; i++)
					value.MemberPropertyIndexes.Add(reader.ReadInt32());
			}
			value.Caption = ReadUnicodeString();
		}
		/// <summary>
		/// The smallest shared layout: IsCalculatedItem, then IsUnusedItem.
		/// </summary>
		private void ReadPivotCacheRecordOrdinalValueBase(PivotCacheRecordOrdinalValueBase value) {
			value.IsCalculatedItem = reader.ReadBoolean();
			value.IsUnusedItem = reader.ReadBoolean();
		}
		/// <summary>
		/// The fields collection is registered under its id before any field is read. The count
		/// then drives AddCore.
		/// </summary>
		private void ReadPivotCacheFields(PivotCacheFieldsCollection fields) {
			RegisterHistoryTarget(reader.ReadInt32(), fields);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				IPivotCacheField field = ReadPivotCacheField();
				fields.AddCore(field);
			}
		}
		/// <summary>
		/// The id names the chart view that owns the series. The series type byte follows it and
		/// picks how ReadSeries reads the rest.
		/// </summary>
		private void ReadSeriesObject() {
			int seriesId = reader.ReadInt32();
			IChartView chartGroup = HistoryReader.GetObject(seriesId) as IChartView;
			ChartSeriesType type = (ChartSeriesType)reader.ReadByte();
			ReadSeries(chartGroup, type);
		}
		/// <summary>
		/// Each chart-part reader resolves its parent chart first, so whatever GetParentChart
		/// consumes comes before the part's own data.
		/// </summary>
		private void ReadDataLabelObject() {
			IChart chart = GetParentChart();
			ReadDataLabel(chart);
		}
		private void ReadDataPointObject() {
			IChart chart = GetParentChart();
			ReadDataPoint(chart);
		}
		private void ReadErrorBarsObject() {
			IChart chart = GetParentChart();
			ReadErrorBarsItem(chart);
		}
		private void ReadTrendlineObject() {
			IChart chart = GetParentChart();
			ReadTrendline(chart);
		}
		private void ReadBandFormatObject() {
			IChart chart = GetParentChart();
			ReadBandFormat(chart);
		}
		private void ReadChartTextObject() {
			IChart chart = GetParentChart();
			ReadChartText(chart);
		}
		/// <summary>
		/// The properties are read completely and only then attached to the notify target resolved
		/// beforehand.
		/// </summary>
		private void ReadShapePropertiesObject() {
			Office.Drawing.ISupportsInvalidate parent = GetNotifyTarget();
			Office.Drawing.ShapeProperties shapeProperties = new Office.Drawing.ShapeProperties(model);
			ReadShapeProperties(shapeProperties);
			shapeProperties.Parent = parent;
		}
		private void ReadAdjustablePointObject() {
			InternalSheetBase targetSheetBase = GetTargetSheetBase();
			ReadAdjustablePoint(targetSheetBase);
		}
		private void ReadShapeConnectionObject() {
			InternalSheetBase targetSheetBase = GetTargetSheetBase();
			ReadShapeConnection(targetSheetBase);
		}
		private void ReadShapePathObject() {
			InternalSheetBase targetSheetBase = GetTargetSheetBase();
			ReadShapePath(targetSheetBase);
		}
		private void ReadShapeGuideObject() {
			InternalSheetBase targetSheetBase = GetTargetSheetBase();
			ReadShapeGuide(targetSheetBase);
		}
		/// <summary>
		/// The image is registered under the id read before it, even when ReadNullableOfficeImage
		/// returns null.
		/// </summary>
		private void ReadOfficeImageObject() {
			int id = reader.ReadInt32();
			Office.Utils.OfficeImage image = ReadNullableOfficeImage();
			RegisterHistoryTarget(id, image);
		}
		private void ReadPathInstructionObject() {
			ReadPathInstruction(model.MainPart);
		}
		/// <summary>
		/// The formula readers take a worksheet that may be null when no target sheet resolves, and
		/// they also receive the model's data context.
		/// </summary>
		void ReadSharedFormulaObject() {
			Worksheet sheet = GetTargetWorksheetOrNull();
			ReadSharedFormula(sheet, model.DataContext);
		}
		void ReadArrayFormulaObject() {
			Worksheet sheet = GetTargetWorksheetOrNull();
			ReadArrayFormula(sheet, model.DataContext);
		}
		/// <summary>
		/// The column is created for the target worksheet before its data is read into it.
		/// </summary>
		private void ReadAutoFilterColumnObject() {
			Worksheet worksheet = GetTargetWorksheet();
			ReadAutoFilterColumn(new AutoFilterColumn(worksheet));
		}
		void ReadSortConditionObject() {
			Worksheet worksheet = GetTargetWorksheet();
			ReadSortCondition(worksheet);
		}
		/// <summary>
		/// The cache is rebuilt and registered by id but not added to model.PivotCaches.
		/// </summary>
		void ReadPivotCacheObject() {
			ImportPivotCache();
		}
		private void ReadPivotTableObject() {
			Worksheet worksheet = GetTargetWorksheet();
			ReadPivotTable(worksheet);
		}
		/// <summary>
		/// Pivot data field, field, item and page field records start with the owning pivot table's
		/// id. The `as` cast gives null when that id names something else.
		/// </summary>
		private void ReadPivotDataFieldObject() {
			int id = reader.ReadInt32();
			PivotTable pivotTable = HistoryReader.GetObject(id) as PivotTable;
			ReadPivotDataField(pivotTable);
		}
		private void ReadPivotFieldObject() {
			int id = reader.ReadInt32();
			PivotTable pivotTable = HistoryReader.GetObject(id) as PivotTable;
			ReadPivotField(pivotTable);
		}
		private void ReadPivotItemObject() {
			int id = reader.ReadInt32();
			PivotTable pivotTable = HistoryReader.GetObject(id) as PivotTable;
			ReadPivotItem(pivotTable);
		}
		private void ReadPivotFilterObject() {
			ReadPivotFilter();
		}
		private void ReadPivotFormatObject() {
			Worksheet worksheet = GetTargetWorksheetOrNull();
			ReadPivotFormat(worksheet);
		}
		private void ReadPivotConditionalFormatObject() {
			Worksheet worksheet = GetTargetWorksheetOrNull();
			ReadPivotConditionalFormat(worksheet);
		}
		/// <summary>
		/// A new PivotArea is created for the model and filled from the stream, together with the
		/// optional worksheet.
		/// </summary>
		private void ReadPivotAreaObject() {
			Worksheet worksheet = GetTargetWorksheetOrNull();
			PivotArea pivotArea = new PivotArea(model);
			ReadPivotArea(pivotArea, worksheet);
		}
		private void ReadPivotChartFormatObject() {
			Worksheet worksheet = GetTargetWorksheetOrNull();
			ReadPivotChartFormat(worksheet);
		}
		private void ReadChartPivotFormatObject() {
			ReadChartPivotFormat();
		}
		/// <summary>
		/// The reference is created with 0 and then filled from the stream.
		/// </summary>
		private void ReadPivotFieldReferenceObject() {
			ReadPivotFieldReference(new PivotFieldReference(0));
		}
		private void ReadPivotPageFieldObject() {
			int id = reader.ReadInt32();
			PivotTable pivotTable = HistoryReader.GetObject(id) as PivotTable;
			ReadPivotPageField(pivotTable);
		}
		/// <summary>
		/// Layout: the target worksheet locator, the slicer cache id, the floating object id, then
		/// the slicer data. The slicer and its floating object are linked in both directions.
		/// </summary>
		private void ReadSlicerObject() {
			Worksheet worksheet = GetTargetWorksheet();
			SlicerCache slicerCache = HistoryReader.GetObject(reader.ReadInt32()) as SlicerCache;
			SlicerFloatingObject floatingObject = HistoryReader.GetObject(reader.ReadInt32()) as SlicerFloatingObject;
			Slicer slicer = ReadSlicerForHistory(worksheet, slicerCache);
			slicer.FloatingObject = floatingObject;
			slicer.FloatingObject.Slicer = slicer;
		}
		/// <summary>
		/// Same layout as slicers: timeline cache id, floating object id, then timeline data, with
		/// the same two-way link.
		/// </summary>
		private void ReadTimelineObject() {
			Worksheet worksheet = GetTargetWorksheet();
			TimelineCache timelineCache = HistoryReader.GetObject(reader.ReadInt32()) as TimelineCache;
			TimelineFloatingObject floatingObject = HistoryReader.GetObject(reader.ReadInt32()) as TimelineFloatingObject;
			Timeline timeline = ReadTimelineForHistory(worksheet, timelineCache);
			timeline.FloatingObject = floatingObject;
			timeline.FloatingObject.Timeline = timeline;
		}
		private void ReadThreadedCommentObject() {
			Worksheet worksheet = GetTargetWorksheet();
			ReadThreadedComment(worksheet);
		}
		/// <summary>
		/// Reads an Int32 id and resolves it to a ChartEx. The `as` cast gives null for any other
		/// object. Each ChartEx part reader below calls this first.
		/// </summary>
		IChartEx GetParentChartEx() {
			int parentChartExId = reader.ReadInt32();
			return HistoryReader.GetObject(parentChartExId) as IChartEx;
		}
		private void ReadFormatOverrideObject() {
			IChartEx chart = GetParentChartEx();
			ReadFormatOverride(chart);
		}
		private void ReadAxisExObject() {
			IChartEx chart = GetParentChartEx();
			ReadAxisEx(chart);
		}
		private void ReadSeriesExObject() {
			IChartEx chart = GetParentChartEx();
			ReadSeriesEx(chart);
		}
		private void ReadDataPointExObject() {
			IChartEx chart = GetParentChartEx();
			ReadDataPointEx(chart);
		}
		private void ReadDataLabelExObject() {
			IChartEx chart = GetParentChartEx();
			ReadDataLabelEx(chart);
		}
		private void ReadChartDataExObject() {
			IChartEx chart = GetParentChartEx();
			ReadDataEx(chart);
		}
		private void ReadDataExDimensionObject() {
			IChartEx chart = GetParentChartEx();
			ReadDataExDimension(chart);
		}
		private void ReadDataExLevelObject() {
			IChartEx chart = GetParentChartEx();
			ReadDataExLevel(chart);
		}
		/// <summary>
		/// The parent id comes before the color data. The parent is attached only after the color
		/// is fully read.
		/// </summary>
		private void ReadDrawingColorObject() {
			int parentId = reader.ReadInt32();
			Office.Drawing.ISupportsInvalidate parent = HistoryReader.GetObject(parentId) as Office.Drawing.ISupportsInvalidate;
			Office.Drawing.DrawingColor info = ReadDrawingColor();
			info.Parent = parent;
		}
		/// <summary>
		/// Same order as drawing colors: parent id, then the transforms read into a new collection,
		/// then the parent is attached.
		/// </summary>
		private void ReadColorTransformCollectionObject() {
			int parentId = reader.ReadInt32();
			Office.Drawing.ISupportsInvalidate parent = HistoryReader.GetObject(parentId) as Office.Drawing.ISupportsInvalidate;
			Office.Drawing.ColorTransformCollection collection = new Office.Drawing.ColorTransformCollection(model);
			ReadColorTransforms(collection);
			collection.Parent = parent;
		}
	}
	#endregion
}
