/*
 * Part of ModelImporter that rebuilds pivot table details, threaded comments and chartsheet
 * properties from the history stream read through the reader field. Most readers first read a
 * history id and pass it, with the new object, to RegisterHistoryTarget. They then read a count
 * and that many children, adding each with AddCore or AddInternal. The layout items, calculated
 * cache and UI settings read no such ids. Composite objects are read depth-first through the
 * smaller readers, so every field must be consumed in exactly the order it was written, or all
 * later reads shift.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region ModelImporter
	public partial class ModelImporter : IHistoryReader {
		/// <summary>
		/// The page field is created with a -1 placeholder index and registered under its own id.
		/// ReadPivotFieldReference then reads a second id and registers the same object again
		/// before reading the field index, so a page field consumes two ids.
		/// </summary>
		PivotPageField ReadPivotPageField(PivotTable table) {
			PivotPageField result = new PivotPageField(table, -1);
			RegisterHistoryTarget(reader.ReadInt32(), result);
			ReadPivotFieldReference(result);
			result.SetHierarchyDisplayNameCore(ReadUnicodeString());
			result.SetHierarchyUniqueNameCore(ReadUnicodeString());
			result.SetHierarchyIndexCore(reader.ReadInt32());
			result.SetItemIndexCore(reader.ReadInt32());
			return result;
		}
		void ReadPivotFieldReference(PivotFieldReference reference) {
			RegisterHistoryTarget(reader.ReadInt32(), reference);
			reference.SetFieldIndexCore(reader.ReadInt32());
		}
		/// <summary>
		/// Each field reference starts with -1 and receives its real index from
		/// ReadPivotFieldReference.
		/// </summary>
		void ReadPivotTableColumnRowFieldIndices(PivotTableColumnRowFieldIndices fields) {
			RegisterHistoryTarget(reader.ReadInt32(), fields);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotFieldReference field = new PivotFieldReference(-1);
				ReadPivotFieldReference(field);
				fields.AddCore(field);
			}
		}
		/// <summary>
		/// Each data field is read completely, including its own ids, before it is added.
		/// </summary>
		void ReadPivotDataFields(PivotDataFieldCollection dataFields, PivotTable table) {
			RegisterHistoryTarget(reader.ReadInt32(), dataFields);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotDataField dataField = ReadPivotDataField(table);
				dataFields.AddCore(dataField);
			}
		}
		/// <summary>
		/// Like a page field, a data field consumes two history ids: its own and the one read by
		/// ReadPivotFieldReference. The subtotal function is stored as a 16-bit value and
		/// show-data-as as a single byte.
		/// </summary>
		PivotDataField ReadPivotDataField(PivotTable table) {
			PivotDataField result = new PivotDataField(table, -1);
			RegisterHistoryTarget(reader.ReadInt32(), result);
			ReadPivotFieldReference(result);
			result.SetNameCore(ReadUnicodeString());
			result.SetBaseFieldCore(reader.ReadInt32());
			result.SetBaseItemCore(reader.ReadInt32());
			result.SetNumberFormatIndexCore(reader.ReadInt32());
			result.SetShowDataAsCore((PivotShowDataAs)reader.ReadByte());
			result.SetSubtotalCore((PivotDataConsolidateFunction)reader.ReadInt16());
			return result;
		}
		void ReadPivotFormats(PivotFormatCollection formats, Worksheet sheet) {
			RegisterHistoryTarget(reader.ReadInt32(), formats);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotFormat pivotFormat = ReadPivotFormat(sheet);
				formats.AddCore(pivotFormat);
			}
		}
		/// <summary>
		/// Reads the id and the initial index, fills the format's existing PivotArea, then reads
		/// the format action byte.
		/// </summary>
		PivotFormat ReadPivotFormat(Worksheet sheet) {
			PivotFormat result = new PivotFormat(model);
			RegisterHistoryTarget(reader.ReadInt32(), result);
			result.SetIndexInitial(reader.ReadInt32());
			ReadPivotArea(result.PivotArea, sheet);
			result.SetFormatActionCore(reader.ReadByte());
			return result;
		}
		void ReadPivotConditionalFormats(PivotConditionalFormatCollection conditionalFormats, Worksheet sheet) {
			RegisterHistoryTarget(reader.ReadInt32(), conditionalFormats);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotConditionalFormat conditionalFormat = ReadPivotConditionalFormat(sheet);
				conditionalFormats.AddCore(conditionalFormat);
			}
		}
		PivotConditionalFormat ReadPivotConditionalFormat(Worksheet sheet) {
			PivotConditionalFormat result = new PivotConditionalFormat(model);
			RegisterHistoryTarget(reader.ReadInt32(), result);
			result.SetPriorityCore(reader.ReadInt32());
			result.SetScopeCore(reader.ReadByte());
			result.SetTypeCore(reader.ReadByte());
			ReadPivotAreas(sheet, result.PivotAreas);
			return result;
		}
		/// <summary>
		/// Each area is a new object filled by ReadPivotArea before it is added.
		/// </summary>
		void ReadPivotAreas(Worksheet sheet, PivotAreaCollection areas) {
			RegisterHistoryTarget(reader.ReadInt32(), areas);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotArea area = new PivotArea(model);
				ReadPivotArea(area, sheet);
				areas.AddCore(area);
			}
		}
		void ReadPivotChartFormats(PivotChartFormatsCollection chartFormats, Worksheet sheet) {
			RegisterHistoryTarget(reader.ReadInt32(), chartFormats);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotChartFormat pivotChartFormat = ReadPivotChartFormat(sheet);
				chartFormats.AddCore(pivotChartFormat);
			}
		}
		PivotChartFormat ReadPivotChartFormat(Worksheet sheet) {
			PivotChartFormat result = new PivotChartFormat(model);
			RegisterHistoryTarget(reader.ReadInt32(), result);
			ReadPivotArea(result.PivotArea, sheet);
			result.SetChartIndexCore(reader.ReadInt32());
			result.SetPivotFormatIdCore(reader.ReadInt32());
			result.SetSeriesFormatCore(reader.ReadBoolean());
			return result;
		}
		void ReadPivotHierarchies(PivotHierarchyCollection hierarchies) {
			RegisterHistoryTarget(reader.ReadInt32(), hierarchies);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotHierarchy pivotHierarchy = ReadPivotHierarchy();
				hierarchies.AddCore(pivotHierarchy);
			}
		}
		/// <summary>
		/// Two ids are read, the hierarchy's and then its Members collection's, before the member
		/// strings. PackedValues takes a raw 32-bit value, and the level member count is a nullable
		/// int with its own presence flag.
		/// </summary>
		PivotHierarchy ReadPivotHierarchy() {
			PivotHierarchy result = new PivotHierarchy(model);
			RegisterHistoryTarget(reader.ReadInt32(), result);
			RegisterHistoryTarget(reader.ReadInt32(), result.Members);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				result.Members.AddCore(ReadUnicodeString());
			ReadMemberProperties(result.MemberProperties);
			result.SetCaptionCore(ReadUnicodeString());
			result.PackedValues = reader.ReadUInt32();
			result.SetLevelMembersCore(ReadNullableInt());
			return result;
		}
		void ReadMemberProperties(MemberPropertiesCollection memberProperties) {
			RegisterHistoryTarget(reader.ReadInt32(), memberProperties);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				MemberProperty memberProperty = ReadMemberProperty();
				memberProperties.AddCore(memberProperty);
			}
		}
		/// <summary>
		/// Each of the four nullable longs starts with a presence flag; the field index that
		/// follows is a plain 64-bit value.
		/// </summary>
		MemberProperty ReadMemberProperty() {
			MemberProperty result = new MemberProperty(model);
			RegisterHistoryTarget(reader.ReadInt32(), result);
			result.SetNameCore(ReadUnicodeString());
			result.SetNameLenCore(ReadNullableLong());
			result.SetPropertyNameCharacterIndexCore(ReadNullableLong());
			result.SetPropertyNameLengthCore(ReadNullableLong());
			result.SetLevelIndexCore(ReadNullableLong());
			result.SetFieldIndexCore(reader.ReadInt64());
			result.PackedValues = reader.ReadUInt32();
			return result;
		}
		void ReadHierarchiesUsage(UndoableCollection<int> hierarchiesUsage) {
			RegisterHistoryTarget(reader.ReadInt32(), hierarchiesUsage);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				hierarchiesUsage.AddCore(reader.ReadInt32());
		}
		/// <summary>
		/// Column items are read before row items, followed by the cache, the out-of-date state
		/// byte and the manual update flag.
		/// </summary>
		void ReadPivotCalculationInfo(PivotCalculationInfo info) {
			ReadPivotLayoutItems(info.ColumnItems);
			ReadPivotLayoutItems(info.RowItems);
			info.SetCalculatedCacheCore(ReadPivotCalculationCache(info.PivotTable));
			info.State = (PivotTableOutOfDateState)reader.ReadByte();
			info.ManualUpdate = reader.ReadBoolean();
		}
		/// <summary>
		/// Layout items carry no history id and are added through Add rather than AddCore.
		/// </summary>
		void ReadPivotLayoutItems(PivotLayoutItems items) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				IPivotLayoutItem layoutItem = ReadPivotLayoutItem();
				items.Add(layoutItem);
			}
		}
		/// <summary>
		/// Stream layout: a 16-bit item type, a field count, that many field ints, then the next
		/// and calculated indexes. The factory builds the item from these values.
		/// </summary>
		IPivotLayoutItem ReadPivotLayoutItem() {
			PivotFieldItemType itemType = (PivotFieldItemType)reader.ReadInt16();
			int fieldsCount = reader.ReadInt32();
			int[] fields = new int[fieldsCount];
			for (int i = 0; i < fieldsCount; i++)
				fields[i] = reader.ReadInt32();
			int nxtIndx = reader.ReadInt32();
			int calcIndx = reader.ReadInt32();
			return PivotLayoutItemFactory.CreateInstance(fields, nxtIndx, calcIndx, itemType);
		}
		/// <summary>
		/// The cache is keyed by the pivot table's key field indices and filled in a fixed order:
		/// cell values, subtotals, row grand totals, then column grand totals.
		/// </summary>
		PivotCalculatedCache ReadPivotCalculationCache(PivotTable pivotTable) {
			bool isNull = reader.ReadBoolean();
			if (isNull)
				return null;
			PivotCalculatedCache result = new PivotCalculatedCache(pivotTable, pivotTable.GetKeyFieldIndices());
			ReadCellValues(result.CellValues);
			ReadCellValues(result.Subtotals);
			result.RowGrandTotals = ReadAxisGrandTotals();
			result.ColumnGrandTotals = ReadAxisGrandTotals();
			return result;
		}
		/// <summary>
		/// Dictionary.Add throws on a repeated key, so each key array must be unique within one
		/// block.
		/// </summary>
		void ReadCellValues(Dictionary<PivotDataKey, PivotCellCalculationInfo> cellValues) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotDataKey key = new PivotDataKey(ReadIntArray());
				PivotCellCalculationInfo calculationInfo = ReadPivotCellCalculationInfo();
				cellValues.Add(key, calculationInfo);
			}
		}
		PivotCellCalculationInfo ReadPivotCellCalculationInfo() {
			bool passed = reader.ReadBoolean();
			int count = reader.ReadInt32();
			IPivotCellDataFieldCalculationInfo[] fieldsCalculations = new IPivotCellDataFieldCalculationInfo[count];
			for (int i = 0; i < count; i++)
				fieldsCalculations[i] = ReadIPivotCellDataFieldCalculationInfo();
			PivotCellCalculationInfo result = new PivotCellCalculationInfo(fieldsCalculations);
			result.PassedFilters = passed;
			return result;
		}
		/// <summary>
		/// Type code 0 reads a calculated item value and 1 reads full aggregate data; any other
		/// code throws.
		/// </summary>
		IPivotCellDataFieldCalculationInfo ReadIPivotCellDataFieldCalculationInfo() {
			byte typeCode = reader.ReadByte();
			switch (typeCode) {
				case 0: return ReadPivotCalculatedItemValue();
				case 1: return ReadPivotCellDataFieldCalculationInfo();
				default:
					throw new InvalidOperationException("Invalid IPivotCellDataFieldCalculationInfo typeCode:" + typeCode.ToString());
			}
		}
		PivotCalculatedItemValue ReadPivotCalculatedItemValue() {
			return new PivotCalculatedItemValue(ReadVariantValue());
		}
		PivotCellDataFieldCalculationInfo ReadPivotCellDataFieldCalculationInfo() {
			PivotCellDataFieldCalculationInfo result = new PivotCellDataFieldCalculationInfo();
			// A stored error code of -1 means no error and leaves ErrorValue unset. Other codes
			// are converted through ErrorConverter.
			int errorValue = reader.ReadInt16();
			if (errorValue != -1)
				result.ErrorValue = ErrorConverter.ErrorCodeToCellError(errorValue);
			result.Count = reader.ReadInt32();
			result.CountNumbers = reader.ReadInt32();
			result.Sum = reader.ReadDouble();
			result.Min = reader.ReadDouble();
			result.Max = reader.ReadDouble();
			result.Product = reader.ReadDouble();
			result.Variance = reader.ReadDouble();
			result.UseCalculatedValueBehaviour = reader.ReadBoolean();
			return result;
		}
		/// <summary>
		/// The level count both sizes the new AxisGrandTotals and bounds the loop. The loop fills
		/// result.Levels[i] in place, so the constructor must supply that many level dictionaries.
		/// </summary>
		AxisGrandTotals ReadAxisGrandTotals() {
			bool grandTotalsIsNull = reader.ReadBoolean();
			if (grandTotalsIsNull)
				return null;
			int levelCount = reader.ReadInt32();
			AxisGrandTotals result = new AxisGrandTotals(levelCount);
			for (int i = 0; i < levelCount; i++)
				ReadCellValues(result.Levels[i]);
			return result;
		}
		void ReadPivotTableStyleInfo(PivotTableStyleInfo info) {
			RegisterHistoryTarget(reader.ReadInt32(), info);
			info.SetStyleNameCore(ReadUnicodeString());
			// All style flags arrive packed into one byte.
			info.PackedValues = reader.ReadByte();
		}
		void ReadPivotUISettings(PivotTableUISettings settings) {
			settings.SourceDataName = ReadUnicodeString();
			settings.RelNeededHidden = reader.ReadBoolean();
			int cnt = reader.ReadInt32();
			for (int i = 0; i < cnt; i++)
			{
				string name = ReadUnicodeString();
				int typeInt = reader.ReadInt32();
				// The stored int is cast directly to the entity type enum.
				FieldListActiveTabTopLevelEntity entity = new FieldListActiveTabTopLevelEntity(name, (FieldListActiveTabTopLevelEntityType)typeInt);
				settings.Entities.Add(entity);
			}

		}

		/// <summary>
		/// The target collection is the sheet's own ThreadedComments, registered under the first id
		/// read.
		/// </summary>
		void ReadThreadedComments(Worksheet sheet) {
			ThreadedCommentCollection comments = sheet.ThreadedComments;
			RegisterHistoryTarget(reader.ReadInt32(), comments);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ThreadedComment threadedComment = ReadThreadedComment(sheet);
				comments.AddInternal(threadedComment);
			}
		}
		/// <summary>
		/// The id is read first but registered only after the comment is built and its text is set.
		/// The person and comment guids are stored as strings and parsed by new Guid, which throws
		/// on malformed text. The date is rebuilt with DateTime.FromBinary.
		/// </summary>
		ThreadedComment ReadThreadedComment(Worksheet sheet) {
			int id = reader.ReadInt32();
			CellPosition cellposition = new CellPosition(reader.ReadInt32(), reader.ReadInt32());
			DateTime date = DateTime.FromBinary(reader.ReadInt64());
			Guid personId = new Guid(ReadUnicodeString());
			Guid threadedCommentGuid = new Guid(ReadUnicodeString());
			ThreadedComment result = new ThreadedComment(sheet, cellposition, date, personId, threadedCommentGuid);
			result.Resolved = reader.ReadBoolean();
			result.Text = ReadUnicodeString();
			RegisterHistoryTarget(id, result);
			int replaysCount = reader.ReadInt32();
			for (int i = 0; i < replaysCount; i++) {
				ReadRepliedThreadedComment(result);
			}
			return result;
		}
		/// <summary>
		/// AddReply creates the reply itself, so the new object is fetched as the last entry of
		/// Replies and registered under the id read. This relies on AddReply appending to the end.
		/// </summary>
		void ReadRepliedThreadedComment(ThreadedComment parent) {
			int id = reader.ReadInt32();
			DateTime date = DateTime.FromBinary(reader.ReadInt64());
			Guid personId = new Guid(ReadUnicodeString());
			string text = ReadUnicodeString();
			parent.AddReply(date, personId, text);
			RepliedThreadedComment result = parent.Replies.Last();
			RegisterHistoryTarget(id, result);
		}
		/// <summary>
		/// Margins, protection and print setup each take a history id followed by an initial index.
		/// For printer settings, a byte count of zero or less gives null; otherwise exactly that
		/// many bytes are read.
		/// </summary>
		void ReadChartCheetProperties(Chartsheet sheet) {
			ChartsheetProperties properties = sheet.Properties;
			properties.CodeName = ReadUnicodeString();
			properties.TabColorIndex = reader.ReadInt32();
			ReadSheetFormatProperties(properties.FormatProperties);
			RegisterHistoryTarget(reader.ReadInt32(), properties.Margins);
			properties.Margins.SetIndexInitial(reader.ReadInt32());
			ReadHeaderFooterOptions(properties.HeaderFooter);
			RegisterHistoryTarget(reader.ReadInt32(), properties.Protection);
			properties.Protection.SetIndexInitial(reader.ReadInt32());
			int bytesCount = reader.ReadInt32();
			if (bytesCount > 0)
				properties.PrinterSettings = reader.ReadBytes(bytesCount);
			else
				properties.PrinterSettings = null;
			RegisterHistoryTarget(reader.ReadInt32(), properties.PrintSetup);
			properties.PrintSetup.SetIndexInitial(reader.ReadInt32());
			properties.ChartsheetView.TabSelected = reader.ReadBoolean();
			properties.ChartsheetView.SetZoomToFitCore(reader.ReadBoolean());
			properties.ChartsheetView.WorkbookViewId = reader.ReadInt32();
			properties.ChartsheetView.SetZoomScaleCore(reader.ReadInt32());
		}
	}
	#endregion
}
