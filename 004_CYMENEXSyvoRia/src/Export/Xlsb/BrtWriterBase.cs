/*
 * Writes workbook parts as a stream of XLSB records, each serialized by a command object with a
 * numeric type code looked up from the factory of the innermost open begin command. A stack tracks
 * nesting: the constructor seeds it with the subclass's initial command, BeginCommand writes a
 * record and pushes it, and EndCommand writes an end record and pops it. Every begin therefore
 * needs a matching end for WriteContent's check that only the initial command remains. Subclasses
 * supply the initial command and WriteContentCore, and the shared helpers emit autofilter, sort,
 * table style, pivot area and calculated member records and build rich strings from the shared
 * string table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using CYMENEX.Office.Services;
using CYMENEX.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xlsb {
	#region BrtWriterBase
	public abstract class BrtWriterBase {
		#region Fields
		readonly BinaryWriter streamWriter;
		readonly XlsbExporter exporter;
		/// <summary>
		/// Open begin commands, innermost on top; the top's factory resolves the type code of every
		/// record written, so the stack is never empty while writing.
		/// </summary>
		readonly Stack<XlsbBeginCommand> commandStack; 
		#endregion
		protected BrtWriterBase(BinaryWriter streamWriter, XlsbExporter exporter) {
			Guard.ArgumentNotNull(streamWriter, "streamWriter");
			Guard.ArgumentNotNull(exporter, "exporter");
			this.streamWriter = streamWriter;
			this.exporter = exporter;
			commandStack = new Stack<XlsbBeginCommand>();
			// GetInitialCommand is a virtual call made from the base constructor, so an override
			// runs before the derived constructor body and must not rely on derived instance
			// state.
			commandStack.Push(GetInitialCommand());
		}
		#region Properties
		public BinaryWriter StreamWriter { get { return streamWriter; } }
		protected DocumentModel DocumentModel { get { return exporter.Workbook; } }
		protected XlsbExporter Exporter { get { return exporter; } }
		#endregion
		#region Methods
		#region Commands

		/// <summary>
		/// The code comes from the current top of the stack, so a begin command is coded by its
		/// parent's factory, because BeginCommand pushes it only after writing.
		/// </summary>
		protected void WriteCommand(XlsbCommandBase command) {
			XlsbBeginCommand currentCommand = commandStack.Peek();
			short typeCode = GetTypeCode(currentCommand, command.GetType());
			command.Write(StreamWriter, typeCode);
		}
		/// <summary>
		/// Writing before pushing places the begin record in the enclosing scope, while every
		/// record written afterwards until the matching EndCommand is coded by this command's
		/// factory.
		/// </summary>
		protected void BeginCommand(XlsbBeginCommand beginCommand) {
			WriteCommand(beginCommand);
			commandStack.Push(beginCommand);
		}
		/// <summary>
		/// The end record is written before the pop, so it is coded by the factory of the command
		/// it closes.
		/// </summary>
		protected void EndCommand() {
			WriteCommand(new XlsbEndCommand());
			commandStack.Pop();
		}
		/// <summary>
		/// A type unknown to the factory yields 0; this is only logged as an error, and the caller
		/// still writes the record with code 0.
		/// </summary>
		short GetTypeCode(XlsbBeginCommand currentCommand, Type commandType) {
			short typeCode = currentCommand.GetFactory().GetTypeCodeByType(commandType);
			if (typeCode == 0)
				LogMessage(LogCategory.Error, "No typeCode for command " + commandType.Name);
			return typeCode;
		}
		protected abstract XlsbBeginCommand GetInitialCommand();
		#endregion
		/// <summary>
		/// The assertion confirms that every BeginCommand issued by WriteContentCore was closed by
		/// EndCommand, leaving just the initial command; it is compiled only into debug builds.
		/// </summary>
		public void WriteContent() {
			WriteContentCore();

			Debug.Assert(commandStack.Count == 1);
		}
		protected abstract void WriteContentCore();
		public void LogMessage(LogCategory category, string message) {
			LogServiceHelper.LogMessage(DocumentModel, category, message);
		}
		#region Autofilters
		/// <summary>
		/// Without a range, only the sort state is written, with no autofilter wrapper; with a
		/// range, the columns and the sort state are nested inside an autofilters begin/end pair
		/// bounded by that range.
		/// </summary>
		protected void WriteAutofilters(AutoFilterBase autoFilter) {
			if (autoFilter.Range == null) {
				WriteSortState(autoFilter.SortState);
			}
			else {
				XlsbBeginAutofiltersCommand autofiltersCommand = new XlsbBeginAutofiltersCommand();
				autofiltersCommand.Bounds = new UncheckedRfx(autoFilter.Range);
				BeginCommand(autofiltersCommand);
				WriteAutoFilterColumns(autoFilter);
				WriteSortState(autoFilter);
				EndCommand();
			}
		}
		void WriteAutoFilterColumns(AutoFilterBase autoFilter) {
			// One command instance is reused for all columns, which works because each column is
			// written before the next assignment.
			XlsbBeginAutofilterColumnCommand autofilterColumnCommand = new XlsbBeginAutofilterColumnCommand();
			foreach (AutoFilterColumn column in autoFilter.FilterColumns) {
				if (!ShouldExportFilterColumn(column))
					continue;
				autofilterColumnCommand.Column = column;
				// Inside each column's begin/end pair, every kind of filter content is written
				// only when its own check passes, always in the order color, custom, dynamic,
				// criteria, icon, top 10.
				BeginCommand(autofilterColumnCommand);
				WriteColorFilterContent(column);
				WriteCustomFiltersContent(column.CustomFilters);
				WriteDynamicFilterContent(column);
				WriteFilterCriteriaContent(column.FilterCriteria);
				WriteIconFilterContent(column);
				WriteFilterTop10Content(column);
				EndCommand();
			}
		}
		bool ShouldExportFilterColumn(AutoFilterColumn column) {
			return column.IsNonDefault;
		}
		void WriteFilterTop10Content(AutoFilterColumn column) {
			if (!ShouldExportTop10(column))
				return;
			XlsbTop10FilterCommand top10Filter = new XlsbTop10FilterCommand();
			top10Filter.FilterValue = column.FilterDoubleValue;
			top10Filter.FilterByTopOrder = column.FilterByTopOrder;
			// Only the Percent type sets this flag; any other Top10FilterType is written as a
			// filter by item count.
			top10Filter.FilterByPercent = column.Top10FilterType == Top10FilterType.Percent;
			top10Filter.NumValue = column.TopOrBottomDoubleValue;
			top10Filter.Applied = true;
			WriteCommand(top10Filter);
		}
		bool ShouldExportTop10(AutoFilterColumn autoFilterColumn) {
			return autoFilterColumn.IsTop10Filter;
		}
		void WriteIconFilterContent(AutoFilterColumn column) {
			if (!ShouldExportIconFilter(column))
				return;
			XlsbIconFilterCommand iconFilterCommand = new XlsbIconFilterCommand();
			iconFilterCommand.Icon.Id = column.IconId;
			iconFilterCommand.Icon.SetType = column.IconSetType;
			WriteCommand(iconFilterCommand);
		}
		bool ShouldExportIconFilter(AutoFilterColumn autoFilterColumn) {
			// Only the icon set type is compared with the cache default, so a column that differs
			// only in icon id writes no icon filter.
			return autoFilterColumn.IconSetType != Exporter.Workbook.Cache.AutoFilterColumnInfoCache.DefaultItem.IconSetType;
		}
		void WriteDynamicFilterContent(AutoFilterColumn column) {
			if (!ShouldExportDynamicFilter(column))
				return;
			XlsbDynamicFilterCommand dynamicFilterCommand = new XlsbDynamicFilterCommand();
			dynamicFilterCommand.Type = column.DynamicFilterType;
			dynamicFilterCommand.NumValue = column.DynamicMinValue;
			dynamicFilterCommand.MaxNumValue = column.DynamicMaxValue;
			WriteCommand(dynamicFilterCommand);
		}
		bool ShouldExportDynamicFilter(AutoFilterColumn autoFilterColumn) {
			AutoFilterColumnInfo info = Exporter.Workbook.Cache.AutoFilterColumnInfoCache.DefaultItem;
			// A difference from the default item in any one of type, minimum or maximum is enough
			// to write the dynamic filter.
			return (autoFilterColumn.DynamicFilterType != info.DynamicFilterType) ||
				   (autoFilterColumn.DynamicMinValue != info.DynamicMinValue) ||
				   (autoFilterColumn.DynamicMaxValue != info.DynamicMaxValue);
		}
		void WriteCustomFiltersContent(CustomFilterCollection customFilters) {
			// An empty collection writes nothing, not even an empty begin/end pair.
			if (customFilters.Count == 0)
				return;
			XlsbBeginCustomFiltersCommand beginCustomFiltersCommand = new XlsbBeginCustomFiltersCommand();
			beginCustomFiltersCommand.AndRelation = customFilters.CriterionAnd;
			BeginCommand(beginCustomFiltersCommand);
			customFilters.ForEach(WriteCustomFilterContent);
			EndCommand();
		}
		void WriteCustomFilterContent(CustomFilter customFilter) {
			XlsbCustomFilterCommand customFilterCommand = new XlsbCustomFilterCommand();
			customFilterCommand.Operator = customFilter.FilterOperator;
			customFilterCommand.Value = customFilter.NumericValue;
			WriteCommand(customFilterCommand);
		}
		void WriteColorFilterContent(AutoFilterColumn column) {
			if (!ShouldExportColorFilter(column))
				return;
			XlsbColorFilterCommand colorFilterCommand = new XlsbColorFilterCommand();
			// The model's format index is translated into the export style sheet's differential
			// format id, not written as is.
			colorFilterCommand.DxFid = Exporter.ExportStyleSheet.GetDifferentialFormatId(column.FormatIndex);
			colorFilterCommand.CellColor = column.FilterByCellFill;
			WriteCommand(colorFilterCommand);
		}
		bool ShouldExportColorFilter(AutoFilterColumn autoFilterColumn) {
			// A FormatIndex of 0 counts as no format, so the color filter is written only when it
			// is nonzero or the cell fill flag differs from the default.
			return autoFilterColumn.FilterByCellFill != Exporter.Workbook.Cache.AutoFilterColumnInfoCache.DefaultItem.FilterByCellFill
				|| autoFilterColumn.FormatIndex != 0;
		}
		void WriteFilterCriteriaContent(FilterCriteria criteria) {
			if (!ShouldExportFilterCriteria(criteria))
				return;

			XlsbBeginFiltersCommand beginFiltersCommand = new XlsbBeginFiltersCommand();
			beginFiltersCommand.IsBlank = criteria.FilterByBlank;
			BeginCommand(beginFiltersCommand);
			XlsbFilterCommand filterCommand = new XlsbFilterCommand();
			// Only the Filters strings become records; a calendar type or date groupings alone
			// still open the block, giving an empty filters pair that carries just the blank flag.
			foreach (string filter in criteria.Filters) {
				filterCommand.Criteria = new XLWideString(filter);
				WriteCommand(filterCommand);
			}
			EndCommand();
		}
		bool ShouldExportFilterCriteria(FilterCriteria filterCriteria) {
			return 
				(filterCriteria.FilterByBlank || filterCriteria.CalendarType != CalendarType.None || filterCriteria.Filters.Count != 0)
				|| filterCriteria.DateGroupings.Count != 0; 
		}
		void WriteSortState(AutoFilterBase autoFilter) {
			SortState sortState = autoFilter.SortState;
			WriteSortState(sortState);
		}
		protected void WriteSortState(SortState sortState) {
			// A null sort state and a default one both write nothing.
			if (sortState == null || sortState.IsDefault)
				return;
			XlsbSortStateCommand beginSortState = new XlsbSortStateCommand();
			beginSortState.CaseSensitive = sortState.CaseSensitive;
			beginSortState.Range = new UncheckedRfx(sortState.SortRange);
			beginSortState.SortByColumns = sortState.SortByColumns;
			// The sort method is reduced to a flag that is true for any method other than None.
			beginSortState.SortMethod = sortState.SortMethod != SortMethod.None;
			BeginCommand(beginSortState);
			foreach (SortCondition item in sortState.SortConditions) {
				XlsbSortCondCommand xlsbSortCondCommand = new XlsbSortCondCommand();
				xlsbSortCondCommand.DescendingOrder = item.Descending;
				xlsbSortCondCommand.CustomList = item.CustomList;
				// SortBy is converted to the record's filter format type by its numeric value.
				xlsbSortCondCommand.SortOn = (XlFilterFormatType)item.SortBy;
				xlsbSortCondCommand.Range = new UncheckedRfx(item.SortReference);
				// Icon fields are filled only for icon sorts and stay at the command's defaults
				// otherwise.
				if (item.SortBy == SortBy.Icon) {
					xlsbSortCondCommand.Icon.SetType = item.IconSet;
					xlsbSortCondCommand.Icon.Id = item.IconId;
				}
				if (item.SortBy == SortBy.CellColor || item.SortBy == SortBy.FontColor) {
					// For color sorts, the cache default index is written as -1, and any other
					// index is mapped to its export differential format id; for other sorts
					// FormatIndex is not set.
					if (item.DifferentialFormatIndex != DocumentModel.Cache.SortConditionInfoCache.DefaultItem.DifferentialFormatIndex)
						xlsbSortCondCommand.FormatIndex = Exporter.ExportStyleSheet.GetDifferentialFormatId(item.DifferentialFormatIndex);
					else
						xlsbSortCondCommand.FormatIndex = -1;
				}
				// Each sort condition is written as a begin record immediately followed by its
				// end, with no child records.
				BeginCommand(xlsbSortCondCommand);
				EndCommand();
			}
			EndCommand();
		}
		#endregion Autofilters
		protected void WriteTableStyleClient(IStyleInfo info) {
			WriteTableStyleClient(info, true);
		}
		/// <summary>
		/// With writeName false, StyleName is left at the command's default.
		/// </summary>
		protected void WriteTableStyleClient(IStyleInfo info, bool writeName) {
			XlsbTableStyleClientCommand styleClientCommand = new XlsbTableStyleClientCommand();
			if (writeName)
				styleClientCommand.StyleName = info.StyleName;
			styleClientCommand.ShowLastColumn = info.ShowLastColumn;
			styleClientCommand.ShowRowStripes = info.ShowRowStripes;
			styleClientCommand.ShowColumnStripes = info.ShowColumnStripes;
			// TableInfo adds the first column flag; any other info is read as a
			// PivotTableStyleInfo, so callers must pass one of these two types.
			TableInfo tableInfo = info as TableInfo;
			if (tableInfo != null)
				styleClientCommand.ShowFirstColumn = tableInfo.ShowFirstColumn;
			else {
				PivotTableStyleInfo pivotTableStyleInfo = info as PivotTableStyleInfo;
				styleClientCommand.ShowColumnHeaders = pivotTableStyleInfo.ShowColumnHeaders;
				styleClientCommand.ShowRowHeaders = pivotTableStyleInfo.ShowRowHeaders;
			}
			WriteCommand(styleClientCommand);
		}
		#region Pivottables
		/// <summary>
		/// The area's fields are copied into the supplied rule command, which then wraps the filter
		/// block for the area's references.
		/// </summary>
		protected void WritePivotAreaContent(PivotArea area, XlsbBeginPivotRuleCommand command) {
			command.SetPivotArea(area);
			BeginCommand(command);
			WritePivotAreaFilters(area.References);
			EndCommand();
		}
		void WritePivotAreaFilters(PivotAreaReferenceCollection references) {
			// An area with no references writes no filters block at all.
			if (references.Count == 0)
				return;
			XlsbBeginPivotRuleFiltersCommand beginPivotAreaFilters = new XlsbBeginPivotRuleFiltersCommand();
			// These command instances are reused for every reference and index, each being written
			// before it is refilled.
			XlsbBeginPivotRuleFilterCommand beginPivotAreaFilter = new XlsbBeginPivotRuleFilterCommand();
			XlsbBeginPivotRuleFilterItemIndexCommand beginPivotAreaFilterItemIndex =
				new XlsbBeginPivotRuleFilterItemIndexCommand();
			beginPivotAreaFilters.Count = references.Count;
			BeginCommand(beginPivotAreaFilters);
			foreach (PivotAreaReference reference in references) {
				beginPivotAreaFilter.ImportFromPivotAreaReference(reference);
				BeginCommand(beginPivotAreaFilter);
				foreach (long index in reference.SharedItemsIndex)
					WritePivotAreaFilterItemIndex(index, beginPivotAreaFilterItemIndex);
				EndCommand();
			}
			EndCommand();
		}
		protected void WritePivotAreaFilterItemIndex(long index, XlsbBeginPivotRuleFilterItemIndexCommand command) {
			command.ItemIndex = (int)index;
			BeginCommand(command);
			EndCommand();
		}
		/// <summary>
		/// Hierarchy, parent and member name are each optional: a null or empty string leaves the
		/// value unset and its Exist flag false, and only a non-empty one sets both.
		/// </summary>
		protected void FillCalcMemCommand(PivotCacheCalculatedMember member, XlsbBeginPivotCacheDefinitionCalculatedMemberCommand command) {
			command.SolveOrder = member.SolveOrder;
			command.IsSet = member.Set;
			command.Name = member.Name;
			command.Mdx = member.Mdx;
			if (!string.IsNullOrEmpty(member.Hierarchy)) {
				command.Hierarchy = member.Hierarchy;
				command.HierarchyExist = true;
			}
			else
				command.HierarchyExist = false;
			if (!string.IsNullOrEmpty(member.Parent)) {
				command.Parent = member.Parent;
				command.ParentExist = true;
			} else
				command.ParentExist = false;
			if (!string.IsNullOrEmpty(member.MemberName)) {
				command.MemberName = member.MemberName;
				command.MemberNameExist = true;
			}
			else
				command.MemberNameExist = false;
		}

		/// <summary>
		/// Without extended properties nothing is written; otherwise an FRT begin record tagged
		/// with the exporter's product version wraps the calculated member 14 record, which in turn
		/// wraps the optional tuple set.
		/// </summary>
		protected void WriteCalcMemFrt14(PivotCacheCalculatedMember member) {
			PivotCacheCalculatedMemberExtendProperties extendedProps = member.PivotCacheCalculatedMemberExtendProperties;
			if (extendedProps == null)
				return;
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
			{
				XlsbBeginPivotCacheDefinitionCalculatedMember14Command beginPvcdCalcMem14Command = new XlsbBeginPivotCacheDefinitionCalculatedMember14Command() {
					FlattenHierarchies = extendedProps.FlattenHierarchies,
					MDXFormulaLong = extendedProps.MDXFormulaLong,
					HierarchizeDistinct = extendedProps.HierarchizeDistinct,
					DynamicSet = extendedProps.DynamicSet,
					DisplayFolder = extendedProps.DisplayFolder
				};
				BeginCommand(beginPvcdCalcMem14Command);
				// The set is written if either list has items. A missing list is then written as
				// an empty one.
				if ((extendedProps.SXTupleSetHeader != null && extendedProps.SXTupleSetHeader.Count > 0) ||
					(extendedProps.SXTupleSetRows != null && extendedProps.SXTupleSetRows.Count > 0)) {
					XlsbBeginSXTupleSetCommand sXTupleSetCommand = new XlsbBeginSXTupleSetCommand() {
						HeaderItemsCount = extendedProps.SXTupleSetHeader == null ? 0 : extendedProps.SXTupleSetHeader.Count,
						RowsCount = extendedProps.SXTupleSetRows == null ? 0 : extendedProps.SXTupleSetRows.Count
					};
                    BeginCommand(sXTupleSetCommand);
					// Both the header block and the data block are always written inside the set,
					// even when one of them has no items.
					WriteSXTupleSetHeader(extendedProps.SXTupleSetHeader ?? new List<SxTupleSetItem>());
					WriteSXTupleSetRow(extendedProps.SXTupleSetRows ?? new List<SxTupleSetRow>());
					EndCommand();
				}
				EndCommand();
			}
			EndCommand();
		}
		/// <summary>
		/// The header begin/end pair is written even for an empty list, and one item command is
		/// refilled and rewritten for each entry.
		/// </summary>
		protected void WriteSXTupleSetHeader(List<SxTupleSetItem> sXTupleSetHeader) {
			{BeginCommand(new XlsbBeginSXTupleSetHeaderCommand());
				XlsbSXTupleSetHeaderItemCommand sXTupleSetHeader14Item = new XlsbSXTupleSetHeaderItemCommand();
				foreach (SxTupleSetItem item in sXTupleSetHeader) {
					sXTupleSetHeader14Item.Name = item.Name;
					sXTupleSetHeader14Item.Unique = item.Unique;
					WriteCommand(sXTupleSetHeader14Item);
				}
				EndCommand();
			}
		}
		/// <summary>
		/// Each row becomes its own begin/end pair holding one record per item, and the row and
		/// item commands are reused across all rows.
		/// </summary>
		protected void WriteSXTupleSetRow(List<SxTupleSetRow> sXTupleSetRow) {
			{
				BeginCommand(new XlsbBeginSXTupleSetDataCommand());
				XlsbBeginSXTupleSetRowCommand row14 = new XlsbBeginSXTupleSetRowCommand();
				XlsbSXTupleSetRowItemCommand item = new XlsbSXTupleSetRowItemCommand();

				foreach (SxTupleSetRow row in sXTupleSetRow) {
					BeginCommand(row14);
					foreach (SxTupleSetItem rowItem in row.Items) {
						item.Name = rowItem.Name;
						item.Unique = rowItem.Unique;
						WriteCommand(item);
					}
					EndCommand();
				}
				EndCommand();
			}
		}
		#endregion
		/// <summary>
		/// The index must be valid for the shared string table. A plain item gives text without
		/// runs; a formatted item gives its plain text plus one run per part, each starting at the
		/// running character offset, so parts "ab" and "cde" give runs at 0 and 2.
		/// </summary>
		protected void SetRichStringFromSharedTable(int sstIndex, XlsbRichString richString) {
			ISharedStringItem sharedStringItem = DocumentModel.SharedStringTable[sstIndex];

			PlainTextStringItem plainTextStringItem = sharedStringItem as PlainTextStringItem;
			if (plainTextStringItem != null) {
				richString.Value = plainTextStringItem.Content;
				richString.HasRichString = false;
			}
			else {
				FormattedStringItem formattedItem = sharedStringItem as FormattedStringItem;
				if (formattedItem == null)
					throw new Exception("Unknown shared strings item");
				richString.Value = formattedItem.GetPlainText();
				int charIndex = 0;
				richString.FormatRuns = new List<XlsFormatRun>();
				foreach (FormattedStringItemPart part in formattedItem.Items) {
					int fontIndex = DocumentModel.Cache.FontInfoCache.GetItemIndex(part.Font);
					// The font is located in the model's font cache and that index is then
					// translated to the export style sheet's font index.
					int mappedFontIndex = Exporter.ExportStyleSheet.GetFontIndex(fontIndex);
					XlsFormatRun formatRun = new XlsFormatRun() { CharIndex = charIndex, FontIndex = mappedFontIndex };
					richString.FormatRuns.Add(formatRun);
					charIndex += part.Content.Length;
				}
				// A formatted item with no parts ends with an empty run list and HasRichString
				// false.
				richString.HasRichString = richString.FormatRuns.Count > 0;
			}
		}
		#endregion
	}
	#endregion
}
