/*
 * Writes one pivot cache as the binary records of a pivot cache definition. WriteContentCore opens
 * the definition block and then writes each section in a fixed order: source, fields, calculated
 * items, hierarchies, KPIs, calculated members, tuple cache, dimensions, measure groups and the
 * extension block, before closing it. Nested blocks come from pairing BeginCommand with
 * EndCommand, and most loops reuse one command object, overwriting its properties before each
 * write. Item values are written by double dispatch: each value calls one of the Visit overloads
 * here, which write through command fields that PrepareItemCachedCommands must fill first and that
 * WriteTupleCacheEntries swaps for tuple-cache variants.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CYMENEX.Office;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;


namespace CYMENEX.SyvoRia.Export.Xlsb
{
	/// <summary>
	/// Implements the value visitor so that shared items, group items and tuple-cache entries are
	/// all written by calling Visit on each value. BeginCommand, EndCommand and WriteCommand are
	/// inherited from BrtWriterBase.
	/// </summary>
	public class PivotCacheDefinitionBrtWriter : BrtWriterBase, IPivotCacheRecordValueVisitor
	{
		/// <summary>
		/// Captured once in the constructor. WritePivotCacheDefinitionFields reads
		/// Exporter.ActivePivotCache directly instead, so both agree only while the exporter's
		/// active cache is not switched during writing.
		/// </summary>
		readonly PivotCache pivotCache;
		/// <summary>
		/// Item commands used by the Visit overloads for values without additional properties. They
		/// stay null until PrepareItemCachedCommands assigns them, and every write reuses the same
		/// instance with new values.
		/// </summary>
		XlsbPivotCacheDefinitionItemMissingCommand missingItemCachedCommand;
		XlsbPivotCacheDefinitionItemNumberCommand numberItemCachedCommand;
		XlsbPivotCacheDefinitionSharedItemBooleanCommand booleanItemCachedCommand;
		XlsbPivotCacheDefinitionItemStringCommand stringItemCachedCommand;
		XlsbPivotCacheDefinitionItemErrorCommand errorItemCachedCommand;
		XlsbPivotCacheDefinitionSharedItemDateTimeCommand dateTimeItemCachedCommand;
		/// <summary>
		/// Counterparts used when a value has additional properties. Their Info is filled from the
		/// value before each write.
		/// </summary>
		AdditionalMissingItemCommand additionalMissingItemCommand;
		AdditionalNumberItemCommand additionalNumberItemCommand;
		AdditionalBooleanItemCommand additionalBooleanItemCommand;
		AdditionalStringItemCommand additionalStringItemCommand;
		AdditionalErrorItemCommand additionalErrorItemCommand;
		AdditionalDateTimeItemCommand additionalDateTimeItemCommand;

	    public PivotCacheDefinitionBrtWriter(BinaryWriter streamWriter, XlsbExporter exporter)
			: base(streamWriter, exporter) {
			pivotCache = exporter.ActivePivotCache;
		}

		protected override XlsbBeginCommand GetInitialCommand() {
			return new XlsbPivotCacheDefinitionInitialCommand();
		}

		/// <summary>
		/// The sections must keep this order, because each one is written straight into the stream
		/// as it is produced.
		/// </summary>
		protected override void WriteContentCore() {
			WriteBeginPivotCacheDef();
			WritePivotCacheDefSource();
			WritePivotCacheDefinitionFields();
			WriteCalcItems();
			WritePivotCacheHierarchies();
			WriteKPIs();
			WriteCalculatedMembers();
			WriteTupleCache();
			WriteDimensions();
			WriteMeasureGroups();
			WriteFRT();
			// Closes the block opened in WriteBeginPivotCacheDef, so every section above ends up
			// nested inside the definition record.
			EndCommand();
		}

		void WriteBeginPivotCacheDef() {
			XlsbBeginPivotCacheDefCommand command = new XlsbBeginPivotCacheDefCommand();

			command.RefreshedVersion = pivotCache.RefreshedVersion;
			command.MinRefreshableVersion = pivotCache.MinRefreshableVersion;
			command.CreatedVersion = pivotCache.CreatedVersion;
			command.SaveData = pivotCache.SaveData;
			command.Invalid = pivotCache.Invalid;
			command.RefreshOnLoad = pivotCache.RefreshOnLoad;
			command.OptimizeMemory = pivotCache.OptimizeMemory;
			command.EnableRefresh = pivotCache.EnableRefresh;
			command.BackgroundQuery = pivotCache.BackgroundQuery;
			command.UpgradeOnRefresh = pivotCache.UpgradeOnRefresh;
			command.MissingItemsLimit = pivotCache.MissingItemsLimit;
			// The refreshed date is stored as the numeric serial value produced by the document's
			// data context, not as a DateTime.
			command.RefreshedDate = DocumentModel.DataContext.FromDateTime(pivotCache.RefreshedDate).NumericValue;
			command.SupportSubquery = pivotCache.SupportSubquery;
			command.SupportAdvancedDrill = pivotCache.SupportAdvancedDrill;
			// The sheet-data flag reflects whether a tuple cache exists, and WriteTupleCache
			// writes that section only when it does.
			command.SheetData = pivotCache.HasTupleCache;

			// The record count is filled only when record data is saved. Otherwise it keeps the
			// command's default.
			if (pivotCache.SaveData)
				command.RecordCount = pivotCache.Records.Count;
			if (!string.IsNullOrEmpty(pivotCache.RefreshedBy)) {
				command.RefreshedByExist = true;
				command.RefreshedBy = pivotCache.RefreshedBy;
			}
			if (pivotCache.SaveData) {
				// With saved data, the first relation in the exporter's current relation list is
				// taken as the link to the records part, so that list must hold at least one entry
				// here.
				command.RelId = Exporter.CurrentRelations[0].Id;
				command.RelationExist = true;
			}

			BeginCommand(command);
		}

		void WritePivotCacheDefSource() {
			XlsbBeginPivotCacheDefinitionSourceCommand command = new XlsbBeginPivotCacheDefinitionSourceCommand();
			IPivotCacheSource source = pivotCache.Source;

			command.SourceType = source.Type;
			PivotCacheSourceExternal sourceExternal = null;
			// Only external sources carry a connection id, which is looked up from the exporter's
			// connection map keyed by the connection object.
			if (command.SourceType == PivotCacheType.External) {
				sourceExternal = source as PivotCacheSourceExternal;
				command.ConnectionId = Exporter.Connections[sourceExternal.Connection];
			}

			BeginCommand(command);

			// Only one of these branches applies, chosen by source type. The casts rely on Type
			// matching the concrete source class.
			if (command.SourceType == PivotCacheType.Worksheet) WriteWorksheetSource(source as PivotCacheSourceWorksheet);
			if (command.SourceType == PivotCacheType.Consolidation) WriteConsolidationSource(source as PivotCacheSourceConsolidation);
			// The connection-name extension record is written only for an external source that has
			// slicer data and a named connection.
			if (sourceExternal != null && pivotCache.SlicerData && sourceExternal.Connection.Name != null)
				WritePivotCacheConnectionName(sourceExternal);

			EndCommand();
		}

		void WriteWorksheetSource(PivotCacheSourceWorksheet source) {
			XlsbBeginPivotCacheDefinitionSourceRangeCommand command = new XlsbBeginPivotCacheDefinitionSourceRangeCommand();

			FillWorksheetSourceCommand(source, command);

			BeginCommand(command);
			EndCommand();
		}

		/// <summary>
		/// Shared by worksheet sources and consolidation range sets. Each part of the reference is
		/// written only when the helper produced it, and each one sets its own presence flag.
		/// </summary>
		void FillWorksheetSourceCommand(PivotCacheSourceWorksheet source, XlsbBeginPivotCacheDefinitionSourceRangeCommand command) {
			PivotCacheSourceWorksheetHelper helper = new PivotCacheSourceWorksheetHelper();
			helper.GenerateValues(source, DocumentModel.DataContext);
			if (!string.IsNullOrEmpty(helper.Name)) {
				command.NamedRange = helper.Name;
				command.IsName = true;
			}
			if (!string.IsNullOrEmpty(helper.Reference)) {
				// The range is wrapped only when a reference string exists. The helper's Range
				// must then be a CellRangeBase, or the cast throws.
				command.Range = new UncheckedRfx((CellRangeBase)helper.Range);
			}
			if (!string.IsNullOrEmpty(helper.Sheet)) {
				command.SheetName = helper.Sheet;
				command.LoadSheet = true;
			}
			// A non-empty path means the data lives in another workbook. The exporter supplies an
			// external-reference relation whose id is stored in the record.
			if (helper.Path.IsEmpty == false) {
				OpenXmlRelation relationPath = Exporter.CreateExternalReferenceRelation(helper.Path);
				command.RelId = relationPath.Id;
				command.LoadRelId = true;
			}
		}

		void WriteConsolidationSource(PivotCacheSourceConsolidation source) {
			XlsbBeginPivotCacheDefinitionSourceConsolCommand command = new XlsbBeginPivotCacheDefinitionSourceConsolCommand();
			command.AutoPage = source.AutoPage;

			BeginCommand(command);

			// At most four pages are written. For example, with six pages PagesCount is 4 and only
			// pages 0 to 3 are emitted.
			if (source.Pages.Count > 0) {
				int len = source.Pages.Count;
				if (len > 4)
					len = 4;
				BeginCommand(new XlsbBeginPivotCacheDefinitionSourceConsolidationPagesCommand() { PagesCount = len });
				for (int i=0; i < len; i++) {
					WritePage(source.Pages[i]);
				}
				EndCommand();
			}

			// Unlike pages, the sets block is written even when there are no range sets, with a
			// count of 0.
			BeginCommand(new XlsbBeginPivotCacheDefinitionSourceConsolidationSetsCommand() { SetsCount = source.RangeSets.Count });
			foreach (var set in source.RangeSets) {
				WriteSet(set);
			}
			EndCommand();

			EndCommand();
		}

		void WritePivotCacheConnectionName(PivotCacheSourceExternal source) {
			// Wraps the connection name in an extension block tagged with the exporter's product
			// version.
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
			WriteCommand(new XlsbPivotCacheConnectionNameCommand()
			{
				ConnectionName = new XLWideString(source.Connection.Name),
			});
			EndCommand();
		}

		/// <summary>
		/// Writes the item count first, then one nested record per item name. The page block is
		/// still written, empty, when the page has no names.
		/// </summary>
		void WritePage(PivotCacheSourceConsolidationPage page) {
			int itemsCount = page.ItemNames.Count;

			BeginCommand(new XlsbBeginPivotCacheDefinitionSourceConsolidationPageCommand() { ItemsCount = itemsCount });

			if (itemsCount > 0) {
				XlsbBeginPivotCacheDefinitionSourceConsolidationPageItemCommand command =
					new XlsbBeginPivotCacheDefinitionSourceConsolidationPageItemCommand();

				// One command instance is reused, and its name is overwritten before each
				// begin/end pair.
				foreach (string name in page.ItemNames) {
					command.ItemsName = name;

					BeginCommand(command);
					EndCommand();
				}
			}

			EndCommand();
		}

		void WriteSet(PivotCacheSourceConsolidationRangeSet set) {
			XlsbBeginPivotCacheDefinitionSourceConsolidationSetCommand command =
				new XlsbBeginPivotCacheDefinitionSourceConsolidationSetCommand();

			command.Index1 = set.PageFieldItemIndex1;
			command.Index2 = set.PageFieldItemIndex2;
			command.Index3 = set.PageFieldItemIndex3;
			command.Index4 = set.PageFieldItemIndex4;
			// The set command is passed where a source-range command is expected, so it inherits
			// the same name, range, sheet and external-path handling as a plain worksheet source.
			FillWorksheetSourceCommand(set.SourceReference, command);

			BeginCommand(command);
			EndCommand();
		}

		/// <summary>
		/// One field command is created here and refilled for each cache field.
		/// InitializePivotCacheFieldCommand clears it first, so nothing carries over between
		/// fields.
		/// </summary>
		void WritePivotCacheDefinitionFields() {
			XlsbBeginPivotCacheDefinitionFieldsCommand fieldsCommand = new XlsbBeginPivotCacheDefinitionFieldsCommand();
			XlsbBeginPivotCacheDefinitionFieldCommand fieldCommand = new XlsbBeginPivotCacheDefinitionFieldCommand();

			fieldsCommand.Count = Exporter.ActivePivotCache.CacheFields.Count;

			BeginCommand(fieldsCommand);
			foreach (PivotCacheField cacheField in Exporter.ActivePivotCache.CacheFields)
				WritePivotCacheDefinitionField(cacheField, fieldCommand);
			EndCommand();
		}

		/// <summary>
		/// Inside each field block the order is shared items, name list, field group and the
		/// unique-names extension.
		/// </summary>
		void WritePivotCacheDefinitionField(PivotCacheField field, XlsbBeginPivotCacheDefinitionFieldCommand command) {
			InitializePivotCacheFieldCommand(field, command);

			BeginCommand(command);

			WritePivotCacheDefinitionFieldSharedItemsCollection(field);
			WritePNames(field);
			WritePivotCacheDefinitionFieldGroup(field.FieldGroup);
			WritePivotCacheDefinitionFieldFRT(field);

			EndCommand();
		}

		/// <summary>
		/// Writes the field's name list, which InitializePivotCacheFieldCommand may already have
		/// rebuilt for a calculated field during this same call chain.
		/// </summary>
		void WritePNames(PivotCacheField field) {
			if (field.PNames == null || field.PNames.Count == 0)
				return;
			XlsbPCDPNamesCommand command = new XlsbPCDPNamesCommand();
			XlsbPCDPNameCommand name = new XlsbPCDPNameCommand();

			command.Count = field.PNames.Count;

			BeginCommand(command);
			// The single name command is overwritten for each entry and written as its own
			// begin/end pair.
			foreach (PivotCacheFieldName n in field.PNames) {
				name.ErrName = n.ErrName;
				name.FieldIndex = n.ItemId;
				name.OperationType = n.OperationType;

				BeginCommand(name);
				EndCommand();
			}
			EndCommand();
		}

		void InitializePivotCacheFieldCommand(PivotCacheField field, XlsbBeginPivotCacheDefinitionFieldCommand command) {
			// Required because the same command object is reused for every field. Without it,
			// flags such as FormulaFieldExist or a previous Rgisxtmp would leak into the next
			// field.
			command.ClearInstance();
			command.SetFieldName(field.Name);
			command.SetCaption(field.Caption);
			command.SetMemberPropertyName(field.PropertyName);
			command.ServerField = field.ServerField;
			command.UniqueList = field.UniqueList;
			command.SrcField = field.DatabaseField;
			// The field's number-format index is mapped to the format id assigned by the exported
			// style sheet.
			command.FormatId = Exporter.ExportStyleSheet.GetNumberFormatId(field.NumberFormatIndex);

			if (field.IsCalculated) {
				if (field.Expression != null) {
					command.FormulaFieldExist = true;
					// Name tokens are renumbered to compact indices in order of first appearance.
					// For example, indices 7, 3, 7 give the map {7→0, 3→1}, the tokens become 0,
					// 1, 0, and the rebuilt list holds item ids 7 then 3.
					Dictionary<int, int> pnames = new Dictionary<int, int>(); //itemID, index
					Dictionary<int, int> indices = new Dictionary<int, int>(); //index, itemID
					int index = 0;
					foreach (IParsedThing token in field.Expression) {
						ParsedThingSxName sxName = token as ParsedThingSxName;
						if (sxName != null) {
							if (!pnames.ContainsKey(sxName.Index)) {
								pnames.Add(sxName.Index, index);
								indices.Add(index, sxName.Index);
								index++;
							}
							// Repeated occurrences of the same item id get the index already
							// assigned to them, so each distinct item gets exactly one entry.
							sxName.Index = pnames[sxName.Index];
						}
					}
					// This replaces the field's stored name list. As a result, exporting changes
					// the model, and WritePNames later writes this rebuilt list.
					field.PNames.Clear();
					// Entries are added by compact index 0..n-1, so the position of each name in
					// the list equals the index its tokens now carry.
					for (int i = 0; i < pnames.Count; i++) {
						field.PNames.Add(new PivotCacheFieldName
						{
							ItemId = indices[i],
							ErrName = false,
							OperationType = 1
						});
					}
					// The formula is encoded while the tokens hold the compact indices.
					command.FormulaData = Exporter.RPNContextXlsb.ExpressionToBinary(field.Expression);
					// The original item ids are put back so the expression keeps referring to items.
					foreach (IParsedThing token in field.Expression) {
						ParsedThingSxName sxName = token as ParsedThingSxName;
						if (sxName != null)
							sxName.Index = indices[sxName.Index];
					}
				}
			}

			command.SqlType = field.SqlType;
			command.Hierarchy = field.Hierarchy;
			command.HierarchyLevel = field.HierarchyLevel;
			command.MemberPropertyField = field.MemberPropertyField;
			// The member-property map is set only when present. Otherwise it keeps the value left
			// by ClearInstance.
			if (field.MemberPropertiesMap != null)
				command.Rgisxtmp = field.MemberPropertiesMap;
		}

		void WritePivotCacheDefinitionFieldGroup(PivotCacheFieldGroup group) {
			// Uninitialized groups produce no records at all, not even an empty group block.
			if (!group.Initialized)
				return;
			XlsbBeginPivotCacheDefinitionFieldGroupCommand command = new XlsbBeginPivotCacheDefinitionFieldGroupCommand();

			command.Base = group.FieldBase;
			command.Parent = group.Parent;

			BeginCommand(command);

			// Each helper returns early when it has nothing to write, so a group can contain any
			// subset of these three parts.
			WriteGroupRange(group.RangeGroupingProperties);
			WriteDiscreteItems(group.DiscreteGroupingProperties);
			WriteGroupItems(group.GroupItems);

			EndCommand();
		}

		void WriteGroupRange(PivotCacheRangeGroupingProperties properties) {
			if (!properties.HasGroup)
				return;
			XlsbBeginPCDGroupRangeCommand command = new XlsbBeginPCDGroupRangeCommand();

			command.ImportFromPivotCacheRangeGroupingProperties(properties);

			BeginCommand(command);
			EndCommand();
		}

		void WriteGroupItems(PivotCacheGroupItems items) {
			if (items.Count == 0)
				return;
			XlsbBeginPCDFGItemsCommand command = new XlsbBeginPCDFGItemsCommand();

			command.Count = items.Count;

			BeginCommand(command);
			
			// Resets the item command fields to shared-item variants before visiting. This matters
			// after WriteTupleCacheEntries has swapped in tuple-cache commands.
			PrepareItemCachedCommands();
			foreach (IPivotCacheRecordValue groupItemValue in items)
				groupItemValue.Visit(this);

			EndCommand();
		}

		void WriteDiscreteItems(PivotCacheDiscreteGroupingProperties properties) {
			if (properties.Count == 0)
				return;
			XlsbBgeinPCDFGDiscreteCommand command = new XlsbBgeinPCDFGDiscreteCommand();
			XlsbPivotCacheDefinitionSharedItemItemIndexCommand itemCommand = new XlsbPivotCacheDefinitionSharedItemItemIndexCommand();

			command.Count = properties.Count;

			BeginCommand(command);

			// Each discrete entry is an index written as one record, reusing a single index
			// command.
			foreach (int groupItemIndex in properties) {
				itemCommand.Index = groupItemIndex;
				WriteCommand(itemCommand);
			}

			EndCommand();
		}

		void WritePivotCacheDefinitionFieldFRT(PivotCacheField field) {
			if (field.UniqueNamesCollection == null || field.UniqueNamesCollection.Count == 0)
				return;

			// Opens an extension block around the unique names. The same file-version value is
			// used in WriteAggregatedColumn.
			FRTProductVersion version = new FRTProductVersion();

			version.FileVersion = 3843;
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = version });
			BeginCommand(new XlsbBeginItemsUniqueNamesCommand());

			foreach (PivotCacheFieldUniqueName name in field.UniqueNamesCollection)
				WriteUniqueName(name);

			EndCommand();
			EndCommand();
		}

		void WriteUniqueName(PivotCacheFieldUniqueName name) {
			WriteCommand(new XlsbItemsUniqueNameCommand {
				CacheItemIndex = name.CacheItemIndex,
				UniqueName = name.UniqueName,
			});
		}

		void WritePivotCacheDefinitionFieldSharedItemsCollection(PivotCacheField field) {
			PivotCacheSharedItemsCollection col = field.SharedItems;

			// Skipped only when there are no items and no flags. With flags but no items, an empty
			// block with count 0 is still written.
			if (col.Count == 0 && col.Flags == PivotCacheSharedItemsCollectionFlags.None)
				return;
			XlsbBeginPivotCacheDefinitionFieldSharedItemsCommand command = new XlsbBeginPivotCacheDefinitionFieldSharedItemsCommand();

			command.Flags = col.Flags;
			// Minimum and maximum are written only when the collection holds numbers or dates.
			command.NumMinMaxValid = col.ContainsDate || col.ContainsNumber;
			if (command.NumMinMaxValid) {
				command.MinValue = col.MinValue;
				command.MaxValue = col.MaxValue;
			}

			// The record count comes from the exporter's prepared item list, which is what is
			// actually written, not from the collection's own Count.
			List<IPivotCacheRecordValue> items = Exporter.PrepareCacheItems(field);
			command.ItemsCount = items.Count;

			BeginCommand(command);
			WritePivotCacheSharedItems(items);
			EndCommand();
		}

		void WritePivotCacheSharedItems(List<IPivotCacheRecordValue> collection) {
			if (collection.Count == 0)
				return;

			PrepareItemCachedCommands();
			WritePivotCacheSharedItemsCore(collection);
		}

		/// <summary>
		/// Groups consecutive same-type runnable values. A run of more than three is written as one
		/// array record, and a shorter run is written item by item. For example, N,N,N,N,S,B gives
		/// one array of four numbers, then S alone when B breaks the run, then B directly because
		/// booleans are not runnable.
		/// </summary>
		void WritePivotCacheSharedItemsCore(List<IPivotCacheRecordValue> collection) {
			List<IPivotCacheRecordValue> commands = new();

			for (int i = 0; i < collection.Count; ++i) {
				IPivotCacheRecordValue value = collection[i];
				bool isRunnable = IsRunnable(value);
				if (commands.Count > 0) {
					// A value of the buffered type joins the run only if it is itself runnable,
					// meaning it has no additional properties.
					if (value.ValueType == commands[commands.Count - 1].ValueType && isRunnable) {
						commands.Add(value);
						continue;
					} else {
						// Flushes the previous run before handling the current value, which may
						// then start a new run.
						if (commands.Count > 3)
							WriteSharedItemsToArray(commands);
						else
							foreach (IPivotCacheRecordValue command in commands)
								command.Visit(this);

						commands.Clear();
					}
				}

				if (isRunnable)
					commands.Add(value);
				else
					value.Visit(this);
			}

			// Flushes whatever run is still buffered after the last value, using the same
			// greater-than-three threshold.
			if (commands.Count > 3)
				WriteSharedItemsToArray(commands);
			else
				foreach (IPivotCacheRecordValue command in commands)
					command.Visit(this);
		}

		/// <summary>
		/// Only plain numeric, string, error and date-time values can join an array run. Booleans,
		/// empties and any value with additional properties are always written individually.
		/// </summary>
		bool IsRunnable(IPivotCacheRecordValue value) {
			return !value.HasAdditionalProperties && (value.ValueType == PivotCacheRecordValueType.Numeric 
				|| value.ValueType == PivotCacheRecordValueType.String || value.ValueType == PivotCacheRecordValueType.Error
				|| value.ValueType == PivotCacheRecordValueType.DateTime);
		}

		void WriteSharedItemsToArray(List<IPivotCacheRecordValue> values) {
			XlsbPivotCacheDefinitionItemRunCommand command =
				new XlsbPivotCacheDefinitionItemRunCommand() {
					Values = values
				};

			// The run record receives the workbook's data context, as the single date-time item
			// command does in PrepareItemCachedCommands.
			command.DataContext = Exporter.Workbook.DataContext;
			BeginCommand(command);
			EndCommand();
		}

		/// <summary>
		/// Creates fresh shared-item commands for all six value kinds, plus their
		/// additional-property forms, so that every Visit overload has a command to write through.
		/// </summary>
		void PrepareItemCachedCommands() {
			missingItemCachedCommand = new XlsbPivotCacheDefinitionSharedItemMissingCommand();
			numberItemCachedCommand = new XlsbPivotCacheDefinitionSharedItemNumberCommand();
			booleanItemCachedCommand = new XlsbPivotCacheDefinitionSharedItemBooleanCommand();
			errorItemCachedCommand = new XlsbPivotCacheDefinitionSharedItemErrorCommand();
			stringItemCachedCommand = new XlsbPivotCacheDefinitionSharedItemStringCommand();
			dateTimeItemCachedCommand = new XlsbPivotCacheDefinitionSharedItemDateTimeCommand();
			additionalBooleanItemCommand = new AdditionalBooleanItemCommand();
			additionalDateTimeItemCommand = new AdditionalDateTimeItemCommand();
			additionalNumberItemCommand = new AdditionalNumberItemCommand();
			additionalStringItemCommand = new AdditionalStringItemCommand();
			additionalMissingItemCommand = new AdditionalMissingItemCommand();
			additionalErrorItemCommand = new AdditionalErrorItemCommand();

			dateTimeItemCachedCommand.DataContext = Exporter.Workbook.DataContext;
		}

		#region IPivotCacheRecordValueVisitor

		/// <summary>
		/// Throws whenever called, so shared-item index values must not be passed to this visitor.
		/// </summary>
		public void Visit(PivotCacheRecordSharedItemsIndexValue value) {
			throw new Exception("unreachable method.");
		}

		public void Visit(PivotCacheRecordBooleanValue value) {
			if (value.HasAdditionalProperties) {
				additionalBooleanItemCommand.Value = value.Value;
				additionalBooleanItemCommand.Info.ImportFromRecordValue(value);
				WriteCommand(additionalBooleanItemCommand);
			} else {
				booleanItemCachedCommand.Value = value.Value;
				WriteCommand(booleanItemCachedCommand);
			}
		}

		/// <summary>
		/// The stored double is converted to the item date-time form through the document's data
		/// context before writing.
		/// </summary>
		public void Visit(PivotCacheRecordDateTimeValue value) {
			if (value.HasAdditionalProperties) {
				// The same conversion applies when extra item info is attached.
				additionalDateTimeItemCommand.DateTime = PCDIDateTime.FromDouble(value.Value, DocumentModel.DataContext);
				additionalDateTimeItemCommand.Info.ImportFromRecordValue(value);
				WriteCommand(additionalDateTimeItemCommand);
			} else {
				dateTimeItemCachedCommand.DateTime = PCDIDateTime.FromDouble(value.Value, DocumentModel.DataContext);
				WriteCommand(dateTimeItemCachedCommand);
			}
		}

		public void Visit(PivotCacheRecordEmptyValue value) {
			if (value.HasAdditionalProperties) {
				additionalMissingItemCommand.Info.ImportFromRecordValue(value);
				WriteCommand(additionalMissingItemCommand);
			} else {
				// Properties are imported from the value into the reused command, replacing those
				// left by the previous item.
				missingItemCachedCommand.ImportProperties(value);
				WriteCommand(missingItemCachedCommand);
			}
		}

		public void Visit(PivotCacheRecordNumericValue value) {
			if (value.HasAdditionalProperties) {
				additionalNumberItemCommand.Info.ImportFromRecordValue(value);
				additionalNumberItemCommand.Value = value.Value;
				WriteCommand(additionalNumberItemCommand);
			} else {
				// Properties are imported before the value is set, and both overwrite the previous
				// item's state on the reused command.
				numberItemCachedCommand.ImportProperties(value);
				numberItemCachedCommand.Value = value.Value;
				WriteCommand(numberItemCachedCommand);
			}
		}

		public void Visit(PivotCacheRecordErrorValue value) {
			if (value.HasAdditionalProperties) {
				additionalErrorItemCommand.Info.ImportFromRecordValue(value);
				additionalErrorItemCommand.Error = value.Value;
				WriteCommand(additionalErrorItemCommand);
			} else {
				errorItemCachedCommand.ImportProperties(value);
				errorItemCachedCommand.Error = value.Value;
				WriteCommand(errorItemCachedCommand);
			}
		}

		public void Visit(PivotCacheRecordCharacterValue value) {
			if (value.HasAdditionalProperties) {
				additionalStringItemCommand.Info.ImportFromRecordValue(value);
				additionalStringItemCommand.Value = value.Value;
				WriteCommand(additionalStringItemCommand);
			} else {
				stringItemCachedCommand.ImportProperties(value);
				stringItemCachedCommand.Value = value.Value;
				WriteCommand(stringItemCachedCommand);
			}
		}

		/// <summary>
		/// The ordinal overloads write through the same command fields as their non-ordinal
		/// counterparts, so both kinds produce the same record types.
		/// </summary>
		public void Visit(PivotCacheRecordOrdinalBooleanValue value) {
			if (value.HasAdditionalProperties) {
				additionalBooleanItemCommand.Value = value.Value;
				additionalBooleanItemCommand.Info.ImportFromRecordValue(value);
				WriteCommand(additionalBooleanItemCommand);
			} else {
				booleanItemCachedCommand.Value = value.Value;
				WriteCommand(booleanItemCachedCommand);
			}
		}

		public void Visit(PivotCacheRecordOrdinalDateTimeValue value) {
			if (value.HasAdditionalProperties) {
				additionalDateTimeItemCommand.DateTime = PCDIDateTime.FromDouble(value.Value, DocumentModel.DataContext);
				additionalDateTimeItemCommand.Info.ImportFromRecordValue(value);
				WriteCommand(additionalDateTimeItemCommand);
			} else {
				dateTimeItemCachedCommand.DateTime = PCDIDateTime.FromDouble(value.Value, DocumentModel.DataContext);
				WriteCommand(dateTimeItemCachedCommand);
			}
		}

		public void Visit(PivotCacheRecordOrdinalEmptyValue value) {
			if (value.HasAdditionalProperties) {
				additionalMissingItemCommand.Info.ImportFromRecordValue(value);
				WriteCommand(additionalMissingItemCommand);
			} else
				WriteCommand(missingItemCachedCommand);
		}

		public void Visit(PivotCacheRecordOrdinalNumericValue value) {
			if (value.HasAdditionalProperties) {
				additionalNumberItemCommand.Info.ImportFromRecordValue(value);
				additionalNumberItemCommand.Value = value.Value;
				WriteCommand(additionalNumberItemCommand);
			} else {
				numberItemCachedCommand.Value = value.Value;
				WriteCommand(numberItemCachedCommand);
			}
		}

		public void Visit(PivotCacheRecordOrdinalErrorValue value) {
			if (value.HasAdditionalProperties) {
				additionalErrorItemCommand.Info.ImportFromRecordValue(value);
				additionalErrorItemCommand.Error = value.Value;
				WriteCommand(additionalErrorItemCommand);
			} else {
				errorItemCachedCommand.Error = value.Value;
				WriteCommand(errorItemCachedCommand);
			}
		}

		public void Visit(PivotCacheRecordOrdinalCharacterValue value) {
			if (value.HasAdditionalProperties) {
				additionalStringItemCommand.Info.ImportFromRecordValue(value);
				additionalStringItemCommand.Value = value.Value;
				WriteCommand(additionalStringItemCommand);
			} else {
				stringItemCachedCommand.Value = value.Value;
				WriteCommand(stringItemCachedCommand);
			}
		}

		#endregion

		/// <summary>
		/// The item, rule and container commands are created once and reused for every calculated
		/// item. Nothing is written when there are none.
		/// </summary>
		void WriteCalcItems() {
			int calcItemsCount = pivotCache.CalculatedItems.Count;
			if (calcItemsCount == 0)
				return;
			XlsbBeginPCDCalcItemsCommand command = new XlsbBeginPCDCalcItemsCommand();
			XlsbBeginPCDCalcItemCommand itemCommand = new XlsbBeginPCDCalcItemCommand();
			XlsbBeginPivotRuleCommand ruleCommand = new XlsbBeginPivotRuleCommand();

			command.CalcItemsCount = calcItemsCount;

			BeginCommand(command);
			foreach (PivotCacheCalculatedItem calcItem in pivotCache.CalculatedItems)
				WriteCalcItem(calcItem, itemCommand, ruleCommand);
			EndCommand();
		}

		void WriteCalcItem(PivotCacheCalculatedItem item, XlsbBeginPCDCalcItemCommand command, XlsbBeginPivotRuleCommand ruleCommand) {
			// The item's expression is encoded with the exporter's binary formula context, and its
			// pivot area is then written inside the item block.
			command.Formula = Exporter.RPNContextXlsb.ExpressionToBinary(item.Expression);

			BeginCommand(command);
			WritePivotAreaContent(item.PivotArea, ruleCommand);
			EndCommand();
		}

		void WriteKPIs() {
			// The KPI block is written whenever the collection exists, even when it is empty with
			// a count of 0. Only null skips it.
			if (pivotCache.Kpis != null) {
				BeginCommand(new XlsbBeginPivotCacheDefinitionKPIsCommand() { Count = pivotCache.Kpis.Count });
				XlsbBeginPivotCacheDefinitionKPICommand command = new XlsbBeginPivotCacheDefinitionKPICommand();

				foreach (PivotCacheKpi kpi in pivotCache.Kpis) {
					FillKpiCommand(kpi, command);
					BeginCommand(command);
					EndCommand();
				}

				EndCommand();
			}
		}

		/// <summary>
		/// Copies the KPI's names into the reused command, overwriting every property so that no
		/// value from the previous KPI remains.
		/// </summary>
		void FillKpiCommand(PivotCacheKpi kpi, XlsbBeginPivotCacheDefinitionKPICommand command) {
			command.Name = kpi.UniqueName;
			command.Caption = kpi.Caption;
			command.DispFolder = kpi.DisplayFolder;
			command.MeasureGroupName = kpi.MeasureGroupName;
			command.Parent = kpi.Parent;
			command.ValueUniqueName = kpi.ValueUniqueName;
			command.Goal = kpi.GoalUniqueName;
			command.Status = kpi.StatusUniqueName;
			command.Trend = kpi.TrendUniqueName;
			command.Weight = kpi.WeightUniqueName;
			command.TimeMemberUniqueName = kpi.TimeMemberUniqueName;
		}

		void WritePivotCacheHierarchies() {
			// Treats a null hierarchy collection the same as an empty one.
			int hierarchiesCount = pivotCache.CacheHierarchies?.Count ?? 0;
			if (hierarchiesCount == 0)
				return;

			BeginCommand(new XlsbBeginPivotCacheHierarchiesCommand() { Count = hierarchiesCount });

			XlsbBeginPivotCacheHierarchyCommand command = new XlsbBeginPivotCacheHierarchyCommand();
			foreach (PivotCacheHierarchy hierarchy in pivotCache.CacheHierarchies)
				WritePivotCacheHierarchy(hierarchy, command);

			EndCommand();
		}

		void WritePivotCacheHierarchy(PivotCacheHierarchy hierarchy, XlsbBeginPivotCacheHierarchyCommand command) {
			// Refills the shared hierarchy command from this hierarchy before opening its block.
			command.SetProperties(hierarchy);
			BeginCommand(command);

			// Children follow in this order: field usage, grouping levels, aggregated column
			// extension and named-set extension. Each is skipped when empty or default.
			WritePivotCacheFieldsUsage(hierarchy);
			WritePivotCacheGroupLevels(hierarchy);
			WriteAggregatedColumn(hierarchy);
			WriteNamedSets(hierarchy);

			EndCommand();
		}

		void WritePivotCacheGroupLevels(PivotCacheHierarchy hierarchy) {
			int levelsCount = hierarchy.GroupingLevels.Count;
			if (levelsCount == 0)
				return;
			BeginCommand(new XlsbBeginPivotCacheGroupingLevelsCommand() { Count = levelsCount });

			XlsbBeginPivotCacheGroupingLevelCommand command = new XlsbBeginPivotCacheGroupingLevelCommand();
			foreach (var level in hierarchy.GroupingLevels)
				WritePivotCacheGroupLevel(level, command);

			EndCommand();
		}

		/// <summary>
		/// Caption, name and user flag are overwritten on the reused level command, whose groups
		/// are then nested inside it.
		/// </summary>
		void WritePivotCacheGroupLevel(PivotCacheGroupingLevel level, XlsbBeginPivotCacheGroupingLevelCommand command) {
			command.UniqueName = level.UniqueName;
			command.Caption = level.Caption;
			command.User = level.User;
			BeginCommand(command);

			WritePivotCacheGroups(level);

			EndCommand();
		}

		void WritePivotCacheGroups(PivotCacheGroupingLevel level) {
			int groupCount = level.Groups.Count;
			if (groupCount == 0)
				return;
			BeginCommand(new XlsbBeginPivotCacheGroupsCommand() { Count = groupCount });

			XlsbBeginPivotCacheGroupCommand command = new XlsbBeginPivotCacheGroupCommand();
			foreach (var group in level.Groups)
				WritePivotCacheGroup(group, command);

			EndCommand();
		}

		void WritePivotCacheGroup(PivotCacheGroup group, XlsbBeginPivotCacheGroupCommand command) {
			command.UniqueName = group.UniqueName;
			command.Caption = group.Caption;
			command.Name = group.Name;
			// The unique parent is assigned only when present, so an empty value leaves whatever
			// the reused command held from the previous group.
			if (!string.IsNullOrEmpty(group.UniqueParent))
				command.UniqueParent = group.UniqueParent;
			command.Id = group.Id;

			BeginCommand(command);
			WritePivotCacheGroupMembers(group);
			EndCommand();
		}

		void WritePivotCacheGroupMembers(PivotCacheGroup group) {
			int membersCount = group.Members.Count;
			if (membersCount == 0)
				return;
			BeginCommand(new XlsbBeginPivotCacheGroupMembersCommand() { Count = membersCount });

			XlsbBeginPivotCacheGroupMemberCommand command = new XlsbBeginPivotCacheGroupMemberCommand();
			foreach (var member in group.Members)
				WritePivotCacheGroupMember(member, command);

			EndCommand();
		}

		void WritePivotCacheGroupMember(PivotCacheGroupMember member, XlsbBeginPivotCacheGroupMemberCommand command) {
			command.UniqueName = member.UniqueName;
			command.Group = member.Group;
			BeginCommand(command);
			EndCommand();
		}

		void WritePivotCacheFieldsUsage(PivotCacheHierarchy hierarchy) {
			int count = hierarchy.FieldsUsage.Count;
			if (count == 0)
				return;

			// The whole field-usage collection goes into a single record block with no nested
			// children.
			BeginCommand(new XlsbBeginPivotCacheFieldsUsageCommand() {
				CacheFields = hierarchy.FieldsUsage
			});

			EndCommand();
		}

		void WriteAggregatedColumn(PivotCacheHierarchy hierarchy) {
			// A value of -1 means no aggregated column, and the extension applies only to measure
			// hierarchies.
			if (hierarchy.AggregatedColumn == -1 || !hierarchy.IsMeasure)
				return;
			FRTProductVersion version = new FRTProductVersion();

			version.FileVersion = 3843;
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = version });

			XlsbPivotCacheHierarchy15Command command = new XlsbPivotCacheHierarchy15Command {
				AggregatedColumn = hierarchy.AggregatedColumn
			};
			WriteCommand(command);

			EndCommand();
		}

		void WriteNamedSets(PivotCacheHierarchy hierarchy) {
			// Written only when named-set properties exist and differ from their defaults.
			if (hierarchy.NamedSetProperties == null || !hierarchy.NamedSetProperties.IsNotDefault)
				return;
			PivotCacheNamedSets namedSetProperties = hierarchy.NamedSetProperties;
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
			XlsbPivotCacheHierarchyNamedSetCommand command = new XlsbPivotCacheHierarchyNamedSetCommand {
				Ignorable = namedSetProperties.Ignorable,
				MeasureSet = namedSetProperties.MeasureSet,
				FlattenHierarchies = namedSetProperties.FlattenHierarchies,
				HierarchizeDistinct = namedSetProperties.HierarchizeDistinct,
				Hiers = namedSetProperties.Hiers,
			};
			WriteCommand(command);
			EndCommand();
		}

		void WriteCalculatedMembers() {
			// Like KPIs, this block is written whenever the collection exists, even when empty.
			// Each member can carry a nested extension record.
			if (pivotCache.CalculatedMembers != null) {
				BeginCommand(new XlsbBeginPivotCacheDefinitionCalculatedMembersCommand() { Count = pivotCache.CalculatedMembers.Count });
				XlsbBeginPivotCacheDefinitionCalculatedMemberCommand command = new XlsbBeginPivotCacheDefinitionCalculatedMemberCommand();
				foreach (PivotCacheCalculatedMember calcMem in pivotCache.CalculatedMembers) {
					FillCalcMemCommand(calcMem, command);
					BeginCommand(command);
					WriteCalcMemFrt14(calcMem);
					EndCommand();
				}
				EndCommand();
			}
		}

		void WriteTupleCache() {
			PivotTupleCache tupleCache = pivotCache.TupleCache;
			if (tupleCache != null) {
				BeginCommand(new XlsbBeginPivotCacheDefinitionTupleCacheCommand());

				WriteTupleCacheEntries(tupleCache.Entries);
				WriteTupleCacheSets(tupleCache.Sets);
				WriteTupleCacheQueries(tupleCache.QueryCache);
				WriteTupleCacheServerFormats(tupleCache.ServerFormats);

				EndCommand();
			}
		}

		void WriteTupleCacheEntries(PivotTupleCacheEntries entries) {
			if (entries.Count > 0) {
				BeginCommand(new XlsbBeginTupleCacheEntriesCommand() { Count = entries.Count });

				// These replace the shared-item command objects with tuple-cache variants, so the
				// same visitor methods emit tuple-cache records here. Boolean, date-time and
				// additional commands are not replaced, so those come fresh from
				// PrepareItemCachedCommands.
				PrepareItemCachedCommands();
				missingItemCachedCommand = new XlsbTupleCacheItemMissingCommand();
				numberItemCachedCommand = new XlsbTupleCacheItemNumberCommand();
				stringItemCachedCommand = new XlsbTupleCacheItemStringCommand();
				errorItemCachedCommand = new XlsbTupleCacheItemErrorCommand();

				foreach (IPivotCacheRecordValue value in entries) {
					value.Visit(this);
					// A formatted value that has tuples gets its tuple collections written right
					// after its own item record, inside the entries block.
					PivotCacheRecordFormattedValue formattedValue = value as PivotCacheRecordFormattedValue;
					if (formattedValue != null && formattedValue.HasTuples) {
						foreach (PivotTupleCollection tuples in formattedValue.Tuples)
							WritePivotTuples(tuples);
					}
				}

				EndCommand();
			}
		}

		void WriteTupleCacheSets(PivotTupleCacheSets sets) {
			if (sets.Count > 0) {
				BeginCommand(new XlsbBeginTupleCacheSetsCommand() { Count = sets.Count });

				XlsbBeginTupleCacheSetCommand command = new XlsbBeginTupleCacheSetCommand();
				foreach (PivotTupleCacheSet set in sets) {
					command.Count = set.Tuples.Count;
					command.RankMax = set.MaxRank;
					command.QueryFailed = set.QueryFailed;
					command.Mdx = set.SetDefinition;
					command.SortOrder = set.SortType;
					// The sort-tuple flag must match whether the sort-by block is written below.
					// Both test the same count.
					command.LoadSortTuple = set.SortByTuple.Count > 0;

					BeginCommand(command);
					foreach (var tuples in set.Tuples)
						WritePivotTuples(tuples);

					if (set.SortByTuple.Count > 0) {
						BeginCommand(new XlsbBeginTupleCacheMembersSortByCommand() { Count = set.SortByTuple.Count });
						// Sort-by tuples use the core writer directly, since this block already
						// carries the count that WritePivotTuples would otherwise add.
						WritePivotTuplesCore(set.SortByTuple);
						EndCommand();
					}

					EndCommand();
				}

				EndCommand();
			}
		}

		void WriteTupleCacheQueries(PivotTupleCacheQueries queries) {
			if (queries.Count > 0) {
				BeginCommand(new XlsbBeginTupleCacheQueriesCommand() { Count = queries.Count });

				XlsbBeginTupleCacheQueryCommand command = new XlsbBeginTupleCacheQueryCommand();
				foreach (PivotTupleCacheQuery query in queries) {
					command.Mdx = query.Mdx;

					BeginCommand(command);
					// A query with no tuples is written as an empty query block holding only its
					// MDX text.
					if (query.Tuples.Count > 0)
						WritePivotTuples(query.Tuples);

					EndCommand();
				}

				EndCommand();
			}
		}

		void WriteTupleCacheServerFormats(PivotTupleCacheServerFormats formats) {
			if (formats.Count > 0) {
				BeginCommand(new XlsbBeginTupleCacheServerFormatsCommand() { Count = formats.Count });

				XlsbTupleCacheServerFormatCommand command = new XlsbTupleCacheServerFormatCommand();
				foreach (PivotTupleCacheServerFormat format in formats) {
					// A culture takes precedence over a format string and marks the entry as
					// currency. Both fields are set on every entry because the command is reused.
					if (!string.IsNullOrEmpty(format.Culture)) {
						command.Currency = true;
						command.Format = format.Culture;
					} else {
						command.Currency = false;
						command.Format = format.Format;
					}
					WriteCommand(command);
				}

				EndCommand();
			}
		}

		void WritePivotTuples(PivotTupleCollection tuples) {
			BeginCommand(new XlsbBeginTupleCacheEntryMembersCommand() { Count = tuples.Count });
			WritePivotTuplesCore(tuples);
			EndCommand();
		}

		/// <summary>
		/// Each tuple records its item index plus either a cache field index or a hierarchy index,
		/// chosen by HasFieldIndex. IsCacheItem is set in both branches so the reused command is
		/// never stale.
		/// </summary>
		void WritePivotTuplesCore(PivotTupleCollection tuples) {
			XlsbBeginTupleCacheEntryMemberCommand command = new XlsbBeginTupleCacheEntryMemberCommand();
			foreach (PivotTuple tuple in tuples) {
				command.ItemIndex = tuple.ItemIndex;
				if (tuple.HasFieldIndex) {
					command.IsCacheItem = true;
					command.Index = tuple.FieldIndex;
				}
				else {
					command.IsCacheItem = false;
					command.Index = tuple.HierarchyIndex;
				}

				BeginCommand(command);
				EndCommand();
			}
		}

		void WriteDimensions() {
			// Unlike KPIs and measure groups, dimensions are skipped when the collection is empty
			// as well as when it is null.
			if (pivotCache.Dimensions != null && pivotCache.Dimensions.Count > 0) {
				BeginCommand(new XlsbBeginPivotCacheDefinitionDimensionsCommand() { Count = pivotCache.Dimensions.Count });
				XlsbBeginPivotCacheDefinitionDimensionCommand command = new XlsbBeginPivotCacheDefinitionDimensionCommand();
				foreach (PivotCacheDimension dimension in pivotCache.Dimensions) {
					FillDimensionCommand(dimension, command);
					BeginCommand(command);
					EndCommand();
				}
				EndCommand();
			}
		}

		void FillDimensionCommand(PivotCacheDimension dim, XlsbBeginPivotCacheDefinitionDimensionCommand command) {
			command.Measure = dim.Measure;
			command.Name = dim.Name;
			command.DisplayName = dim.Caption;
			command.UniqueName = dim.UniqueName;
		}

		void WriteMeasureGroups() {
			if (pivotCache.MeasureGroups != null) {
				BeginCommand(new XlsbBeginMeasureGroupsCommand() { Count = pivotCache.MeasureGroups.Count });
				XlsbBeginMeasureGroupCommand groupCommand = new XlsbBeginMeasureGroupCommand();
				foreach (PivotCacheMeasureGroup group in pivotCache.MeasureGroups) {
					groupCommand.Name = group.Name;
					groupCommand.Caption = group.Caption;
					BeginCommand(groupCommand);
					EndCommand();
				}
				EndCommand();
				// The dimension map is written only after a measure-groups block, so maps attached
				// to a cache without measure groups produce no output.
				WriteDimensionMap();
			}
		}

		void WriteDimensionMap() {
			if (pivotCache.DimensionMaps != null) {
				BeginCommand(new XlsbBeginMeasureGroupMapsCommand() { Count = pivotCache.DimensionMaps.Count });
				XlsbBeginMeasureGroupMapCommand groupMapCommand = new XlsbBeginMeasureGroupMapCommand();
				foreach (PivotCacheDimensionMap dimensionMap in pivotCache.DimensionMaps) {
					groupMapCommand.Dimension = dimensionMap.Dimension;
					groupMapCommand.MeasureGroup = dimensionMap.MeasureGroup;
					BeginCommand(groupMapCommand);
					EndCommand();
				}
				EndCommand();
			}
		}

		void WriteFRT() {
			WritePivotCacheDefinition14();
		}

		void WritePivotCacheDefinition14() {
			int index;
			// The cache id comes from the exporter's map of exported caches, defaulting to 0 when
			// this cache is not in it.
			bool exported = Exporter.ExportedPivotCacheIds.TryGetValue(pivotCache, out index);
			if (!exported)
				index = 0;
			// Written when any of the four capability flags is set or the cache has an exported
			// id. For example, with no flags set but an exported id of 5, the block is written
			// with CacheId 5. With neither, nothing is written.
			if (NeedWritePCD14() || exported) {
				BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
				XlsbBeginPivotCacheDefinition14Command command = new XlsbBeginPivotCacheDefinition14Command();
				command.SlicerData = pivotCache.SlicerData;
				command.CacheId = index;
				command.SupportAddCalcMems = pivotCache.SupportAddCalcMems;
				command.SupportSubQueryCalcMem = pivotCache.SupportSubqueryCalcMem;
				command.SupportSubqueryNonVisual = pivotCache.SupportSubqueryNonVisual;
				BeginCommand(command);
				EndCommand();
				EndCommand();
			}
		}

		/// <summary>
		/// True when any slicer or calculated-member capability flag is set.
		/// </summary>
		bool NeedWritePCD14() {
			return pivotCache.SlicerData || pivotCache.SupportAddCalcMems || pivotCache.SupportSubqueryCalcMem || pivotCache.SupportSubqueryNonVisual;
		}
	}
}
