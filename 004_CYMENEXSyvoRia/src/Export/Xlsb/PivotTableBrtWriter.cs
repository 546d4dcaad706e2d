/*
 * Serializes the exporter's active pivot table into a nested sequence of binary begin/end records.
 * WriteContentCore drives the whole pass. It opens the view record, writes each section in a fixed
 * order, and closes the view with its last EndCommand, so every section record is nested inside
 * the view. Most sections are skipped entirely when their model collection is empty. Loops reuse
 * one command object per record kind, resetting or overwriting it for each element. Conditional
 * formats are split during the main section: some are written there and the rest are parked in
 * extFormats for the FRT section at the end, so the section order matters.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;
using System.IO;
namespace CYMENEX.SyvoRia.Export.Xlsb {
    /// <summary>
    /// Builds on BrtWriterBase for BeginCommand, EndCommand, WriteCommand and the pivot area
    /// helpers. In every method here a BeginCommand is paired with an EndCommand before returning,
    /// except the view record opened in WriteBeginSXView. Records begun in between therefore become
    /// children of the open record.
    /// </summary>
    public class PivotTableBrtWriter : BrtWriterBase {
        /// <summary>
        /// Captured once in the constructor from the exporter's active pivot table, and every write
        /// reads from this reference, so the exporter must point at the intended table before the
        /// writer is constructed.
        /// </summary>
        PivotTable pivotTable;
        /// <summary>
        /// Holds the conditional formats that ValidateConditionalFormats routes to the extended
        /// list. It is filled during WritePivotCondFormats and read later by
        /// WritePivotCondFormats14, which runs inside WriteFRT.
        /// </summary>
        readonly List<PivotConditionalFormat> extFormats = new List<PivotConditionalFormat>();
        /// <summary>
        /// The pivot table is read here, not per call, so changing exporter.ActivePivotTable after
        /// construction does not affect this writer.
        /// </summary>
        public PivotTableBrtWriter(BinaryWriter streamWriter, XlsbExporter exporter) : base(streamWriter, exporter) {
            this.pivotTable = exporter.ActivePivotTable;
        }
        protected override XlsbBeginCommand GetInitialCommand() {
            return new XlsbPivotTableInitialCommand();
        }
        /// <summary>
        /// The call order here is the record order in the output. WriteBeginSXView opens the view
        /// record without closing it, and the final EndCommand below closes it.
        /// WritePivotCondFormats must stay ahead of WriteFRT because it fills extFormats, which the
        /// extended section consumes.
        /// </summary>
        protected override void WriteContentCore() {
            WriteBeginSXView();
            WriteLocation();
            WritePivotFields();
            WritePivotFieldsRow();
            WritePivotRowItems();
            WritePivotFieldsColumn();
            WritePivotColItems();
            WritePageFields();
            WritePivotDataFields();
            WritePivotFormats();
            WritePivotCondFormats();
            WritePivotChartFormats();
            WritePivotHierarchies();
            // The second argument is true only when the style name differs from
            // PivotTableStyleInfo.DefaultStyleName.
            WriteTableStyleClient(pivotTable.StyleInfo, pivotTable.StyleInfo.StyleName != PivotTableStyleInfo.DefaultStyleName);
            WritePivotFilters();
            WritePivotRowHierarchiesUsage();
            WritePivotColHierarchiesUsage();
            WriteFRT();
            EndCommand();
        }
        void WriteBeginSXView() {
            // The flags container is created first and filled by SetBeginSXViewFlags. The caption
            // and style branches below then add their presence bits to the same container.
            XlsbBeginSXViewCommand command = new XlsbBeginSXViewCommand();
            command.Flags = new BitwiseContainer(88);
            SetBeginSXViewFlags(command);
            command.DataOnRow = pivotTable.DataOnRows;
            command.PageWrap = (byte)pivotTable.PageWrap;
            command.LastUpdatedVersion = pivotTable.UpdatedVersion;
            command.MinRefreshableVersion = pivotTable.MinRefreshableVersion;
            command.DataPosition = pivotTable.DataPosition;
            command.AutoFormatId = pivotTable.AutoFormatId;
            command.ChartFormat = pivotTable.ChartFormat;
            // The cache is identified by its position in the workbook's pivot cache collection, so
            // the order of that collection at export time defines the written id.
            command.CacheId = Exporter.Workbook.PivotCaches.IndexOf(pivotTable.Cache);
            command.ViewName = pivotTable.Name;
            // The data caption, grand total caption, page style, table style, vacated style, tag
            // and both header captions each set their presence bit only when the string is
            // non-empty. The text is attached only in that case.
            if (!String.IsNullOrEmpty(pivotTable.DataCaption)) {
                command.Flags.SetBoolValue(43, true);
                command.DataCaption = pivotTable.DataCaption;
            }
            if (!String.IsNullOrEmpty(pivotTable.GrandTotalCaption)) {
                command.Flags.SetBoolValue(44, true);
                command.GrandTotalCaption = pivotTable.GrandTotalCaption;
            }
            // Error and missing captions work the other way round: the bit is set when the caption
            // is empty and stays clear when text is written.
            if (!String.IsNullOrEmpty(pivotTable.ErrorCaption))
                command.ErrorCaption = pivotTable.ErrorCaption;
            else
                command.Flags.SetBoolValue(62, true);
            if (!String.IsNullOrEmpty(pivotTable.MissingCaption))
                command.MissingCaption = pivotTable.MissingCaption;
            else
                command.Flags.SetBoolValue(63, true);
            if (!String.IsNullOrEmpty(pivotTable.PageStyle)) {
                command.Flags.SetBoolValue(45, true);
                command.PageStyle = pivotTable.PageStyle;
            }
            if (!String.IsNullOrEmpty(pivotTable.PivotTableStyle)) {
                command.Flags.SetBoolValue(46, true);
                command.TableStyle = pivotTable.PivotTableStyle;
            }
            if (!String.IsNullOrEmpty(pivotTable.VacatedStyle)) {
                command.Flags.SetBoolValue(47, true);
                command.VacatedStyle = pivotTable.VacatedStyle;
            }
            if (!String.IsNullOrEmpty(pivotTable.Tag)) {
                command.Flags.SetBoolValue(54, true);
                command.Tag = pivotTable.Tag;
            }
            if (!String.IsNullOrEmpty(pivotTable.ColHeaderCaption)) {
                command.Flags.SetBoolValue(67, true);
                command.ColHeaderName = pivotTable.ColHeaderCaption;
            }
            if (!String.IsNullOrEmpty(pivotTable.RowHeaderCaption)) {
                command.Flags.SetBoolValue(66, true);
                command.RowHeaderName = pivotTable.RowHeaderCaption;
            }
            // The record is opened but not closed here. The matching EndCommand is the last call
            // in WriteContentCore.
            BeginCommand(command);
        }
        /// <summary>
        /// Maps model properties onto bit positions of the view flags. Several bits store the
        /// negation of their property; for example, ShowDrill true leaves bit 12 clear. Before
        /// changing a mapping, check whether its bit is inverted.
        /// </summary>
        void SetBeginSXViewFlags(XlsbBeginSXViewCommand command) {
            command.CreatedVersion = pivotTable.CreatedVersion;
            BitwiseContainer flagsContainer = command.Flags;
            flagsContainer.SetBoolValue(0, pivotTable.ShowItems);
            flagsContainer.SetBoolValue(1, pivotTable.EditData);
            flagsContainer.SetBoolValue(2, pivotTable.DisableFieldList);
            flagsContainer.SetBoolValue(4, !pivotTable.ShowCalcMbrs);
            flagsContainer.SetBoolValue(5, !pivotTable.VisualTotals);
            flagsContainer.SetBoolValue(6, pivotTable.ShowMultipleLabel);
            flagsContainer.SetBoolValue(8, !pivotTable.ShowDataDropDown);
            flagsContainer.SetBoolValue(12, !pivotTable.ShowDrill);
            flagsContainer.SetBoolValue(13, pivotTable.PrintDrill);
            flagsContainer.SetBoolValue(14, pivotTable.ShowMemberPropertyTips);
            flagsContainer.SetBoolValue(15, !pivotTable.ShowDataTips);
            // The indent is stored minus one, and a negative result wraps by adding 128. Indent 0
            // gives -1 + 128 = 127, Indent 1 gives 0, and Indent 3 gives 2.
            int indentValue = pivotTable.Indent - 1;
            if (indentValue < 0)
                indentValue += 128;
            // The whole byte at index 2 is assigned at once. Any single-bit write landing in that
            // byte earlier would be overwritten, so this assignment has to come before the bit
            // writes that follow it.
            flagsContainer.Container[2] = (byte)indentValue;
            flagsContainer.SetBoolValue(23, !pivotTable.ShowHeaders);
            flagsContainer.SetBoolValue(24, !pivotTable.ShowDropZones);
            flagsContainer.SetBoolValue(25, pivotTable.AsteriskTotals);
            flagsContainer.SetBoolValue(26, pivotTable.ShowEmptyRow);
            flagsContainer.SetBoolValue(27, pivotTable.ShowEmptyColumn);
            flagsContainer.SetBoolValue(28, pivotTable.EnableWizard);
            flagsContainer.SetBoolValue(29, pivotTable.EnableDrill);
            flagsContainer.SetBoolValue(30, pivotTable.EnableFieldProperties);
            flagsContainer.SetBoolValue(31, pivotTable.PreserveFormatting);
            flagsContainer.SetBoolValue(32, pivotTable.UseAutoFormatting);
            flagsContainer.SetBoolValue(35, pivotTable.PageOverThenDown);
            flagsContainer.SetBoolValue(37, pivotTable.ColumnGrandTotals);
            flagsContainer.SetBoolValue(38, pivotTable.RowGrandTotals);
            flagsContainer.SetBoolValue(39, pivotTable.FieldPrintTitles);
            flagsContainer.SetBoolValue(41, pivotTable.ItemPrintTitles);
            flagsContainer.SetBoolValue(33, pivotTable.ShowError);
            flagsContainer.SetBoolValue(34, pivotTable.ShowMissing);
            flagsContainer.SetBoolValue(42, pivotTable.MergeItem);
            flagsContainer.SetBoolValue(48, pivotTable.ApplyNumberFormats);
            flagsContainer.SetBoolValue(49, pivotTable.ApplyFontFormats);
            flagsContainer.SetBoolValue(50, pivotTable.ApplyAlignmentFormats);
            flagsContainer.SetBoolValue(51, pivotTable.ApplyBorderFormats);
            flagsContainer.SetBoolValue(52, pivotTable.ApplyPatternFormats);
            flagsContainer.SetBoolValue(56, pivotTable.Compact);
            flagsContainer.SetBoolValue(57, pivotTable.Outline);
            flagsContainer.SetBoolValue(58, pivotTable.OutlineData);
            flagsContainer.SetBoolValue(59, pivotTable.CompactData);
            flagsContainer.SetBoolValue(60, !pivotTable.GridDropZones);
            flagsContainer.SetBoolValue(61, pivotTable.Published);
            flagsContainer.SetBoolValue(64, !pivotTable.Immersive);
            flagsContainer.SetBoolValue(65, !pivotTable.MultipleFieldFilters);
            flagsContainer.SetBoolValue(68, pivotTable.FieldListSortAscending);
            flagsContainer.SetBoolValue(70, !pivotTable.CustomListSort);
        }
        void WriteLocation() {
            XlsbBeginSXLocationCommand command = new XlsbBeginSXLocationCommand();
            PivotTableLocation location = pivotTable.Location;
            // The model range is wrapped in UncheckedRfx before it is stored on the record.
            command.Range = new UncheckedRfx(location.Range);
            // The location record stores the header row, data row and data column as offsets
            // from the top-left of the range, the same as the model.
            command.FirstHeaderRow = location.FirstHeaderRow;
            command.FirstDataRow = location.FirstDataRow;
            command.FirstDataCol = location.FirstDataColumn;
            command.RowPageCount = location.RowPageCount;
            command.ColPageCount = location.ColumnPageCount;
            // The location carries all its data in the begin record, so it is opened and closed at
            // once with nothing nested.
            BeginCommand(command);
            EndCommand();
        }
        /// <summary>
        /// Writes one field record per model field in collection order, inside a collection record
        /// whose count equals Fields.Count. Nothing at all is written when there are no fields.
        /// </summary>
        void WritePivotFields() {
            if (pivotTable.Fields.Count == 0)
                return;
            BeginCommand(new XlsbBeginPivotFieldsCommand() { FieldsCount = pivotTable.Fields.Count });
            // One command instance serves every field. Clear runs before each field so the
            // previous field's values do not carry over, in particular the Axis bits that
            // WritePivotField combines with OR.
            XlsbBeginPivotFieldCommand command = new XlsbBeginPivotFieldCommand();
            foreach (PivotField field in pivotTable.Fields) {
                command.Clear();
                WritePivotField(field, command);
            }
            EndCommand();
        }
        /// <summary>
        /// Fills the reused command, opens it, and writes the field's items, auto-sort scope and
        /// fill-down extension before closing it, so those records are children of the field
        /// record.
        /// </summary>
        void WritePivotField(PivotField field, XlsbBeginPivotFieldCommand command) {
            // Axis is built with OR, so a data field that also sits on an axis carries both the
            // Value bit and its own axis bit.
            if (field.IsDataField)
                command.Axis |= PivotTableAxis.Value;
            command.Axis |= field.Axis;
            command.Flags1 = new BitwiseContainer(24);
            GenerateFlags1(field, command.Flags1);
            command.NumberFormat = field.NumberFormatIndex;
            command.Flags2 = new BitwiseContainer(32);
            GenerateFlags2(field, command.Flags2);
            command.AutoShowItemsCount = field.ItemPageCount;
            // RankBy is assigned only when the model has a value; otherwise the command keeps
            // whatever Clear left there.
            if (field.RankBy != null)
                command.RankBy = field.RankBy.Value;
            // The name, subtotal caption and member property caption each set a presence bit in
            // Flags1 next to their text, and only when the string is non-empty.
            if (!String.IsNullOrEmpty(field.Name)) {
                command.Name = field.Name;
                command.Flags1.SetBoolValue(21, true);
            }
            if (!String.IsNullOrEmpty(field.SubtotalCaption)) {
                command.SubtotalsLabel = field.SubtotalCaption;
                command.Flags1.SetBoolValue(22, true);
            }
            if (!String.IsNullOrEmpty(field.UniqueMemberProperty)) {
                command.MemberPropertyCaption = field.UniqueMemberProperty;
                command.Flags1.SetBoolValue(19, true);
            }
            BeginCommand(command);
            if (field.Items.Count > 0)
                WritePivotItems(field.Items);
            // A manual sort writes no auto-sort scope, and WriteAutoSortScope also skips the
            // record when the sort area is the default.
            if (field.SortType != PivotTableSortTypeField.Manual)
                WriteAutoSortScope(field);
            WriteFillDownLabels(field);
            EndCommand();
        }
        /// <summary>
        /// Only runs when FillDownLabels is true, so the extension record always carries true. It
        /// is wrapped in an FRT begin/end pair stamped with the exporter's product version, and the
        /// inner record is a single WriteCommand with no end.
        /// </summary>
        void WriteFillDownLabels(PivotField field) {
            if (!field.FillDownLabels)
                return;
            XlsbFRTBeginCommand command = new XlsbFRTBeginCommand();
            command.ProductVersion = XlsbExporter.ProductVersion;
            BeginCommand(command);
            XlsbPivotField14Command command2 = new XlsbPivotField14Command();
            command2.FillDownLabel = field.FillDownLabels;
            WriteCommand(command2);
            EndCommand();
        }
        /// <summary>
        /// Spreads Subtotal over bits 0 to 11, where bit n is set when Subtotal contains the value
        /// 2 &lt;&lt; n. The value 1 therefore has no slot here. For example, Subtotal 6 (2 + 4)
        /// sets bits 0 and 1 and nothing else.
        /// </summary>
        void GenerateFlags1(PivotField field, BitwiseContainer container) {
            container.SetBoolValue(0, (((int)field.Subtotal & 2) > 0));
            container.SetBoolValue(1, (((int)field.Subtotal & 4) > 0));
            container.SetBoolValue(2, (((int)field.Subtotal & 8) > 0));
            container.SetBoolValue(3, (((int)field.Subtotal & 16) > 0));
            container.SetBoolValue(4, (((int)field.Subtotal & 32) > 0));
            container.SetBoolValue(5, (((int)field.Subtotal & 64) > 0));
            container.SetBoolValue(6, (((int)field.Subtotal & 128) > 0));
            container.SetBoolValue(7, (((int)field.Subtotal & 256) > 0));
            container.SetBoolValue(8, (((int)field.Subtotal & 512) > 0));
            container.SetBoolValue(9, (((int)field.Subtotal & 1024) > 0));
            container.SetBoolValue(10, (((int)field.Subtotal & 2048) > 0));
            container.SetBoolValue(11, (((int)field.Subtotal & 4096) > 0));
            container.SetBoolValue(16, field.AllDrilled);
            container.SetBoolValue(17, !field.ShowDropDowns);
            container.SetBoolValue(18, field.HiddenLevel);
            container.SetBoolValue(20, field.Compact);
            container.SetBoolValue(23, field.DataSourceSort);
        }
        /// <summary>
        /// The second field flags container holds the drag permissions in bits 0 to 4, followed by
        /// layout, sort, auto-show and filter settings.
        /// </summary>
        void GenerateFlags2(PivotField field, BitwiseContainer container) {
            container.SetBoolValue(0, field.DragToRow);
            container.SetBoolValue(1, field.DragToCol);
            container.SetBoolValue(2, field.DragToPage);
            container.SetBoolValue(3, field.DragOff);
            container.SetBoolValue(4, field.DragToData);
            container.SetBoolValue(5, field.ShowItemsWithNoData);
            container.SetBoolValue(6, field.Outline);
            container.SetBoolValue(7, field.InsertBlankRow);
            container.SetBoolValue(8, field.SubtotalTop);
            container.SetBoolValue(9, field.ServerField);
            container.SetBoolValue(11, field.InsertPageBreak);
            // A sort is flagged whenever the sort type is not manual, and ascending gets its own
            // bit. Descending is therefore auto-sort on with bit 13 clear.
            container.SetBoolValue(12, field.SortType != PivotTableSortTypeField.Manual);
            container.SetBoolValue(13, field.SortType == PivotTableSortTypeField.Ascending);
            container.SetBoolValue(14, field.AutoShow);
            container.SetBoolValue(15, field.TopAutoShow);
            container.SetBoolValue(16, field.HideNewItems);
            container.SetBoolValue(17, field.MeasureFilter);
            // This bit is inverted: it is set when new items are not included in the filter.
            container.SetBoolValue(18, !field.IncludeNewItemsInFilter);
            container.SetBoolValue(19, field.MultipleItemSelectionAllowed);
            container.SetBoolValue(20, field.NonAutoSortDefault);
            container.SetBoolValue(21, field.ShowPropCell);
            container.SetBoolValue(22, field.ShowPropTip);
            container.SetBoolValue(23, field.ShowPropAsCaption);
            container.SetBoolValue(24, field.DefaultAttributeDrillState);
        }
        /// <summary>
        /// The collection record's count equals items.Count, and the caller only invokes this when
        /// there is at least one item.
        /// </summary>
        void WritePivotItems(PivotItemCollection items) {
            BeginCommand(new XlsbBeginPivotItemsCommand() { ItemsCount = items.Count });
            // The command is reused across items. Here Clear runs after each write rather than
            // before, so the first item relies on the freshly created command.
            XlsbBeginPivotItemCommand command = new XlsbBeginPivotItemCommand();
            foreach (PivotItem item in items) {
                WritePivotItem(item, command);
                command.Clear();
            }
            EndCommand();
        }
        void WritePivotItem(PivotItem item, XlsbBeginPivotItemCommand command) {
            command.ItemType = item.ItemType;
            command.Hidden = item.IsHidden;
            command.HideDetail = item.HideDetails;
            command.Formula = item.CalculatedMember;
            command.Missing = item.HasMissingValue;
            // DisplayName is derived from whether a user caption exists, and Name is filled only
            // in that case.
            command.DisplayName = !String.IsNullOrEmpty(item.ItemUserCaption);
            command.DrilledMember = item.HasExpandedView;
            command.HasChildren = item.ChildItems;
            command.CacheItemIndex = item.ItemIndex;
            if (command.DisplayName)
                command.Name = item.ItemUserCaption;
            BeginCommand(command);
            EndCommand();
        }
        /// <summary>
        /// Nothing is written unless the sort area differs from the default. The area is then
        /// written inside the scope record with a new rule command.
        /// </summary>
        void WriteAutoSortScope(PivotField field) {
            if (!field.SortArea.IsDefault) {
                BeginCommand(new XlsbBeginAutoSortScopeCommand());
                WritePivotAreaContent(field.SortArea, new XlsbBeginPivotRuleCommand());
                EndCommand();
            }
        }
        void WritePivotFieldsRow() {
            if (pivotTable.RowFields.Count > 0)
                WritePivotFieldColumnOrRow(pivotTable.RowFields, new XlsbBeginPivotFieldRowCommand());
        }
        void WritePivotFieldsColumn() {
            if (pivotTable.ColumnFields.Count > 0)
                WritePivotFieldColumnOrRow(pivotTable.ColumnFields, new XlsbBeginPivotFieldColumnCommand());
        }
        /// <summary>
        /// Collects the FieldIndex of each reference, in collection order, into a fresh list and
        /// emits it as one begin/end record. The same method serves rows and columns through the
        /// shared command base type.
        /// </summary>
        void WritePivotFieldColumnOrRow(PivotTableColumnRowFieldIndices collection, XlsbPivotFieldColumnRowsCommand command) {
            command.FieldsIndexes = new System.Collections.Generic.List<int>();
            foreach (PivotFieldReference field in collection)
                command.FieldsIndexes.Add(field.FieldIndex);
            BeginCommand(command);
            EndCommand();
        }
        /// <summary>
        /// Rows and columns share WriteRowColItems. The outer collection record carries the item
        /// count and is skipped when there are no items.
        /// </summary>
        void WritePivotRowItems() {
            if (pivotTable.RowItems.Count > 0) {
                BeginCommand(new XlsbBeginPivotRowItemsCommand() { RowItemsCount = pivotTable.RowItems.Count });
                WriteRowColItems(pivotTable.RowItems, new XlsbBeginPivotRowItemCommand());
                EndCommand();
            }
        }
        void WritePivotColItems() {
            if (pivotTable.ColumnItems.Count > 0) {
                BeginCommand(new XlsbBeginPivotColItemsCommand() { ColItemsCount = pivotTable.ColumnItems.Count });
                WriteRowColItems(pivotTable.ColumnItems, new XlsbBeginPivotColItemCommand());
                EndCommand();
            }
        }
        /// <summary>
        /// Each layout item becomes an item record, plus a nested line record listing its field
        /// item indices when it has any. An item with no indices is written with ElementsCount 0
        /// and no line record. The command is reused, and every property is reassigned per item, so
        /// no Clear is needed.
        /// </summary>
        void WriteRowColItems(PivotLayoutItems collection, XlsbPivotLineItemCommand command) {
            foreach (IPivotLayoutItem item in collection) {
                command.Item.ElementsCount = item.PivotFieldItemIndices.Length;
                // RepeatedItemsCount is narrowed to short for the record.
                command.Item.RepeatedItemsCount = (short)item.RepeatedItemsCount;
                command.Item.Type = item.Type;
                command.Item.DataFieldIndex = item.DataFieldIndex;
                BeginCommand(command);
                if (item.PivotFieldItemIndices.Length > 0) {
                    XlsbBeginPivotLineCommand command2 = new XlsbBeginPivotLineCommand();
                    command2.Elements = new System.Collections.Generic.List<int>();
                    command2.Elements.AddRange(item.PivotFieldItemIndices);
                    BeginCommand(command2);
                    EndCommand();
                }
                EndCommand();
            }
        }
        /// <summary>
        /// Each page field record is filled by the command's own initializer from the model page
        /// field. The single reused command is overwritten for every field.
        /// </summary>
        void WritePageFields() {
            PivotPageFieldCollection pageFields = pivotTable.PageFields;
            if (pageFields.Count == 0)
                return;
            XlsbBeginPivotPageFieldsCommand command = new XlsbBeginPivotPageFieldsCommand();
            command.Count = pageFields.Count;
            BeginCommand(command);
            XlsbBeginPivotPageFieldCommand pageCommand = new XlsbBeginPivotPageFieldCommand();
            foreach (PivotPageField pageField in pageFields) {
                pageCommand.InitializeFromPivotPageField(pageField);
                BeginCommand(pageCommand);
                EndCommand();
            }
            EndCommand();
        }
        /// <summary>
        /// The data fields collection record carries the count, and each data field is written as a
        /// begin/end pair with the reused command cleared after each one.
        /// </summary>
        void WritePivotDataFields() {
            if (pivotTable.DataFields.Count > 0) {
                BeginCommand(new XlsbBeginPivotDataFieldsCommand() { DataFieldsCount = pivotTable.DataFields.Count });
                XlsbBeginPivotDataFieldCommand command = new XlsbBeginPivotDataFieldCommand();
                foreach (PivotDataField dataField in pivotTable.DataFields) {
                    WriteDataField(dataField, command);
                    command.Clear();
                }
                EndCommand();
            }
        }
        void WriteDataField(PivotDataField dataField, XlsbBeginPivotDataFieldCommand command) {
            command.FieldIndex = dataField.FieldIndex;
            command.Subtotal = dataField.Subtotal;
            command.ShowDataAs = dataField.ShowDataAs;
            command.BaseField = dataField.BaseField;
            command.BaseItem = dataField.BaseItem;
            // NumberFormat receives the value found in the export style sheet's number format
            // table for the model's index, not the model index itself.
            command.NumberFormat = Exporter.ExportStyleSheet.NumberFormatTable[dataField.NumberFormatIndex];
            if (!String.IsNullOrEmpty(dataField.Name))
                command.Name = dataField.Name;
            BeginCommand(command);
            EndCommand();
        }
        void WritePivotFormats() {
            int pivotFormatsCount = pivotTable.Formats.Count;
            if (pivotFormatsCount == 0)
                return;
            BeginCommand(new XlsbBeginPivotFormatsCommand() { FormatsCount = pivotFormatsCount });
            XlsbBeginPivotFormatCommand command = new XlsbBeginPivotFormatCommand();
            XlsbBeginPivotRuleCommand ruleCommand = new XlsbBeginPivotRuleCommand();
            foreach (PivotFormat item in pivotTable.Formats) {
                WritePivotFormat(item, command, ruleCommand);
            }
            EndCommand();
        }
        /// <summary>
        /// Apply is true only for the Formatting action. The differential format id comes from the
        /// export style sheet, and any negative result is normalized to -1; for example, -3 becomes
        /// -1, while 0 and above pass through unchanged.
        /// </summary>
        void WritePivotFormat(PivotFormat format, XlsbBeginPivotFormatCommand command, XlsbBeginPivotRuleCommand ruleCommand) {
            command.Apply = format.FormatAction == FormatAction.Formatting;
            int index = Exporter.ExportStyleSheet.GetDifferentialFormatId(format.Index);
            if (index < 0)
                index = -1;
            command.DxfId = index;
            BeginCommand(command);
            // The pivot area is nested inside the format record, and one rule command is shared by
            // all formats.
            WritePivotAreaContent(format.PivotArea, ruleCommand);
            EndCommand();
        }
        void WritePivotChartFormats() {
            int chartFormatsCount = pivotTable.ChartFormats.Count;
            if (chartFormatsCount == 0)
                return;
            BeginCommand(new XlsbBeginPivotChartFormatsCommand() { ChartFormatsCount = chartFormatsCount });
            XlsbBeginPivotChartFormatCommand command = new XlsbBeginPivotChartFormatCommand();
            XlsbBeginPivotRuleCommand ruleCommand = new XlsbBeginPivotRuleCommand();
            foreach (PivotChartFormat item in pivotTable.ChartFormats) {
                WritePivotChartFormat(item, command, ruleCommand);
            }
            EndCommand();
        }
        /// <summary>
        /// Chart index, format id and the series flag go on the reused command, and the pivot area
        /// is nested inside it as with plain formats.
        /// </summary>
        void WritePivotChartFormat(PivotChartFormat chartFormat, XlsbBeginPivotChartFormatCommand command, XlsbBeginPivotRuleCommand ruleCommand) {
            command.ChartIndex = chartFormat.ChartIndex;
            command.FormatIndex = chartFormat.PivotFormatId;
            command.ApplyToSeries = chartFormat.SeriesFormat;
            BeginCommand(command);
            WritePivotAreaContent(chartFormat.PivotArea, ruleCommand);
            EndCommand();
        }
        /// <summary>
        /// Returns before validation when the table has no conditional formats, which leaves
        /// extFormats empty so WritePivotCondFormats14 writes nothing. After validation the count
        /// is recomputed without the formats that were routed to the extended list or dropped. If
        /// none remain, the collection record is skipped.
        /// </summary>
        void WritePivotCondFormats() {
            int condFormatsCount = pivotTable.ConditionalFormats.Count;
            if (condFormatsCount == 0)
                return;
            List<PivotConditionalFormat> collection = ValidateConditionalFormats(pivotTable.ConditionalFormats);
            condFormatsCount = collection.Count;
            if (condFormatsCount == 0)
                return;
            BeginCommand(new XlsbBeginPivotCondFormatsCommand() { CondFormatsCount = condFormatsCount });
            XlsbBeginPivotCondFormatCommand command = new XlsbBeginPivotCondFormatCommand();
            XlsbBeginPivotRulesCommand rulesCommand = new XlsbBeginPivotRulesCommand();
            foreach (PivotConditionalFormat condFormat in collection)
                WritePivotCondFormat(condFormat, command, rulesCommand);
            EndCommand();
        }
        /// <summary>
        /// Scope, type and priority are set on the reused command before it is opened, and the
        /// format's areas are nested inside it.
        /// </summary>
        void WritePivotCondFormat(PivotConditionalFormat condFormat, XlsbBeginPivotCondFormatCommand command, XlsbBeginPivotRulesCommand rulesCommand) {
            command.SetScope(condFormat.Scope);
            command.SetFormatType(condFormat.Type);
            command.Priority = condFormat.Priority;
            BeginCommand(command);
            WritePivotAreas(condFormat.PivotAreas, rulesCommand);
            EndCommand();
        }
        /// <summary>
        /// A conditional format with no areas gets no rules record. The rules command is shared,
        /// but each area gets a new rule command.
        /// </summary>
        void WritePivotAreas(PivotAreaCollection pivotAreas, XlsbBeginPivotRulesCommand rulesCommand) {
            int pivotAreasCount = pivotAreas.Count;
            if (pivotAreasCount == 0)
                return;
            rulesCommand.RulesCount = pivotAreasCount;
            BeginCommand(rulesCommand);
            foreach (PivotArea pivotArea in pivotAreas)
                WritePivotAreaContent(pivotArea, new XlsbBeginPivotRuleCommand());
            EndCommand();
        }
        /// <summary>
        /// Splits the table's conditional formats by priority. A format is kept only when the
        /// active worksheet has a conditional formatting with the same priority. Kept formats whose
        /// (sheet id, priority) key exists in the exporter's PivotCondFmtTable go to extFormats,
        /// and the rest are returned for the main section. Formats with no matching worksheet
        /// formatting go to neither list.
        /// </summary>
        List<PivotConditionalFormat> ValidateConditionalFormats(PivotConditionalFormatCollection collection) {
            int sheetId = Exporter.ActiveWorksheet.SheetId;
            List<PivotConditionalFormat> pcf = new List<PivotConditionalFormat>();
            foreach (PivotConditionalFormat format in collection) {
                if (Exporter.ActiveWorksheet.ConditionalFormattings.TryGetConditionalFormattingByPriority(format.Priority) != null) {
                    if (Exporter.PivotCondFmtTable.ContainsKey(new PivotCondFmtKey(sheetId, format.Priority)))
                        extFormats.Add(format);
                    else
                        pcf.Add(format);
                }
            }
            return pcf;
        }
        /// <summary>
        /// The filters collection record carries the filter count and is written only when the
        /// table has filters.
        /// </summary>
        void WritePivotFilters() {
            if (pivotTable.Filters.Count > 0) {
                BeginCommand(new XlsbBeginPivotFiltersCommand() { FiltersCount = pivotTable.Filters.Count });
                XlsbBeginPivotFilterCommand command = new XlsbBeginPivotFilterCommand();
                foreach (PivotFilter filter in pivotTable.Filters) {
                    // Cleared before each filter because the nullable members below are assigned
                    // only when present. Without Clear, a filter lacking a measure would carry the
                    // previous filter's measure values.
                    command.Clear();
                    WriteFilter(filter, command);
                }
                EndCommand();
            }
        }
        void WriteFilter(PivotFilter filter, XlsbBeginPivotFilterCommand command) {
            command.FieldIndex = filter.FieldIndex;
            if (filter.MemberPropertyFieldId != null)
                command.MemberPropertyFieldId = filter.MemberPropertyFieldId.Value;
            command.Type = (int)filter.FilterType;
            command.Id = filter.PivotFilterId;
            if (filter.MeasureFieldIndex != null)
                command.MeasureFieldIndex = filter.MeasureFieldIndex.Value;
            if (filter.MeasureIndex != null)
                command.MeasureIndex = filter.MeasureIndex.Value;
            command.Name = filter.Name;
            command.Description = filter.Description;
            command.EvalOrder = filter.EvalOrder;
            // LabelPivot and LabelPivotFilter fill the record's two value slots.
            command.Val1 = filter.LabelPivot;
            command.Val2 = filter.LabelPivotFilter;
            BeginCommand(command);
            // Inside the filter record the autofilter comes first, then the optional extension.
            WriteAutofilters(filter.AutoFilter);
            WritePivotFilterExt(filter.AutoFilter);
            EndCommand();
        }

        /// <summary>
        /// Writes the extension only when UseWholeDay has a value, wrapped in an FRT begin/end pair
        /// carrying the product version.
        /// </summary>
        void WritePivotFilterExt(PivotAutoFilter filter) {
            if (filter.UseWholeDay == null)
                return;
            BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
            WriteCommand(new XlsbSXFilter15Command() { UseWholeDay = filter.UseWholeDay.Value });
            EndCommand();
        }
        /// <summary>
        /// The hierarchy collection is skipped when empty; otherwise one reused command serves
        /// every hierarchy.
        /// </summary>
        void WritePivotHierarchies() {
            int hierarchiesCount = pivotTable.Hierarchies.Count;
            if (hierarchiesCount == 0)
                return;
            BeginCommand(new XlsbBeginPivotHierarchyCollectionCommand() { Count = hierarchiesCount });
            XlsbBeginPivotHierarchyCommand command = new XlsbBeginPivotHierarchyCommand();
            foreach (PivotHierarchy item in pivotTable.Hierarchies)
                WritePivotHierarchy(item, command);
            EndCommand();
        }
        /// <summary>
        /// All hierarchy settings go on the reused command before it is opened. Member properties
        /// and then member names are nested inside it.
        /// </summary>
        void WritePivotHierarchy(PivotHierarchy hierarchy, XlsbBeginPivotHierarchyCommand command) {
            command.Outline = hierarchy.Outline;
            command.MultipleItemSelectionAllowed = hierarchy.MultipleItemSelectionAllowed;
            command.SubtotalTop = hierarchy.SubtotalTop;
            command.ShowInFieldList = hierarchy.ShowInFieldList;
            command.DragToRow = hierarchy.DragToRow;
            command.DragToColumn = hierarchy.DragToColumn;
            command.DragToPage = hierarchy.DragToPage;
            command.DragToData = hierarchy.DragToData;
            command.DragOff = hierarchy.DragOff;
            command.IncludeNewItemsInFilter = hierarchy.IncludeNewItemsInFilter;
            command.Caption = hierarchy.Caption;
            BeginCommand(command);
            WriteMemberProperties(hierarchy);
            WriteItems(hierarchy);
            EndCommand();
        }
        void WriteMemberProperties(PivotHierarchy hierarchy) {
            int mpCount = hierarchy.MemberProperties.Count;
            if (mpCount == 0)
                return;
            XlsbBeginPivotHierarchyMembersCommand command = new XlsbBeginPivotHierarchyMembersCommand() { MembersCount = mpCount };
            BeginCommand(command);
            foreach (MemberProperty item in hierarchy.MemberProperties)
                WriteMemberProperty(item);
            EndCommand();
        }
        /// <summary>
        /// Members with HasValue get the detailed member command, with name length, property
        /// position and property length narrowed to short and the level to int. Other members get
        /// the plain order command. Both share a base type, so FieldIndex is set once after the
        /// branch.
        /// </summary>
        void WriteMemberProperty(MemberProperty mp) {
            XlsbBeginPivotHierarchyMemberOrderCommand command;
            if (mp.HasValue) {
                XlsbBeginPivotHierarchyMemberCommand command2 = new XlsbBeginPivotHierarchyMemberCommand();
                command2.NameLength = (short)mp.NameLen.Value;
                command2.PropPos = (short)mp.PropertyNameCharacterIndex.Value;
                command2.PropLen = (short)mp.PropertyNameLength.Value;
                command2.LevelIndex = (int)mp.LevelIndex.Value;
                command2.Name = mp.Name;
                command2.ShowCell = mp.ShowCell;
                command = command2;
            } else
                command = new XlsbBeginPivotHierarchyMemberOrderCommand();
            command.FieldIndex = (int)mp.FieldIndex;
            BeginCommand(command);
            EndCommand();
        }
        void WriteItems(PivotHierarchy hierarchy) {
            int namesCount = hierarchy.Members.Count;
            if (namesCount == 0)
                return;
            // Level is written as -1 when LevelMembers has no value.
            XlsbBeginPivotHierarchyItemsCommand command = new XlsbBeginPivotHierarchyItemsCommand() { NamesCount = namesCount, Level = hierarchy.LevelMembers.GetValueOrDefault(-1) };
            BeginCommand(command);
            XlsbBeginPivotHierarchyItemCommand itemCommand = new XlsbBeginPivotHierarchyItemCommand();
            foreach (string item in hierarchy.Members) {
                itemCommand.Name = item;
                BeginCommand(itemCommand);
                EndCommand();
            }
            EndCommand();
        }
        void WritePivotRowHierarchiesUsage() {
            WriteHierarchiesUsage(new XlsbPivotTableRowHierarchiesUsageCommand(), pivotTable.RowHierarchiesUsage.InnerList);
        }
        void WritePivotColHierarchiesUsage() {
            WriteHierarchiesUsage(new XlsbPivotTableColHierarchiesUsageCommand(), pivotTable.ColHierarchiesUsage.InnerList);
        }
        /// <summary>
        /// Skips empty usage lists. The model's list is assigned to the command directly, without
        /// building a new one here.
        /// </summary>
        void WriteHierarchiesUsage(XlsbPivotTableHierarchiesUsageCommandBase command, List<int> array) {
            int hierarchiesCount = array.Count;
            if (hierarchiesCount == 0)
                return;
            command.Array = array;
            BeginCommand(command);
            EndCommand();
        }
        /// <summary>
        /// Writes the extension records at the end of the view. The SXView14 block is written every
        /// time, while the UI settings block is written only when it has content.
        /// </summary>
        void WriteFRT() {
            WriteSXView14();
            WriteUISettings();
        }
        /// <summary>
        /// The two EndCommands close, in order, the SXView14 record and its FRT wrapper. The
        /// extended conditional formats are written inside SXView14.
        /// </summary>
        void WriteSXView14() {
            BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
            XlsbBeginSXView14Command command = new XlsbBeginSXView14Command();
            command.ShowValuesRow = pivotTable.ShowValuesRow;
            command.VisualTotalsForSets = pivotTable.SubtotalHiddenItems;
            command.CalcMembersInFilters = pivotTable.CalculatedMembersInFilters;
            command.AltText = pivotTable.AltText;
            command.AltTextSummary = pivotTable.AltTextSummary;
            BeginCommand(command);
            WritePivotCondFormats14();
            EndCommand();
            EndCommand();
        }
        /// <summary>
        /// Consumes the extFormats collected by ValidateConditionalFormats. The format type is set
        /// to None once for all entries, while scope, priority and GUID change per format. The GUID
        /// lookup uses the same (sheet id, priority) key that ValidateConditionalFormats found
        /// present.
        /// </summary>
        void WritePivotCondFormats14() {
            int condFormatsCount = extFormats.Count;
            if (condFormatsCount == 0)
                return;
            BeginCommand(new XlsbBeginPivotCondFormats14Command() { CondFormatsCount = condFormatsCount });
            XlsbBeginPivotCondFormat14Command command = new XlsbBeginPivotCondFormat14Command();
            command.SetFormatType(ConditionalFormatType.None);
            foreach (PivotConditionalFormat condFormat in extFormats) {
                command.SetScope(condFormat.Scope);
                command.Priority = condFormat.Priority;
                command.Guid = Exporter.PivotCondFmtTable[new PivotCondFmtKey(Exporter.ActiveWorksheet.SheetId, condFormat.Priority)];
                BeginCommand(command);
                WritePivotAreas14(condFormat.PivotAreas);
                EndCommand();
            }
            EndCommand();
        }
        void WritePivotAreas14(PivotAreaCollection pivotAreas) {
            int pivotAreasCount = pivotAreas.Count;
            if (pivotAreasCount == 0)
                return;
            BeginCommand(new XlsbBeginPivotRules14Command() { RulesCount = pivotAreasCount });
            foreach (PivotArea pivotArea in pivotAreas)
                WritePivotArea14(pivotArea);
            EndCommand();
        }
        /// <summary>
        /// Each area gets a fresh rule command filled from the area, and the area's references are
        /// nested inside it as filters.
        /// </summary>
        void WritePivotArea14(PivotArea area) {
            XlsbBeginPivotRule14Command command = new XlsbBeginPivotRule14Command();
            command.SetPivotArea(area);
            BeginCommand(command);
            WritePivotAreaFilters14(area.References);
            EndCommand();
        }
        /// <summary>
        /// Writes one filter record per reference, and inside it one item record per shared item
        /// index. The same filter and item commands are reused throughout. An area without
        /// references gets no filters record.
        /// </summary>
        void WritePivotAreaFilters14(PivotAreaReferenceCollection references) {
            int count = references.Count;
            if (count == 0)
                return;
            XlsbBeginPivotRuleFilters14Command command = new XlsbBeginPivotRuleFilters14Command();
            XlsbBeginPivotRuleFilter14Command filterCommand = new XlsbBeginPivotRuleFilter14Command();
            XlsbBeginPivotRuleFilterItemIndex14Command itemCommand = new XlsbBeginPivotRuleFilterItemIndex14Command();
            command.Count = references.Count;
            BeginCommand(command);
            foreach (PivotAreaReference reference in references) {
                filterCommand.ImportFromPivotAreaReference(reference);
                BeginCommand(filterCommand);
                foreach (long index in reference.SharedItemsIndex)
                    WritePivotAreaFilterItemIndex(index, itemCommand);
                EndCommand();
            }
            EndCommand();
        }
        /// <summary>
        /// The block is written only if there are active tab entities, the hidden-relationship flag
        /// is set, or a source data name exists. The two EndCommands close the UI settings record
        /// and then its FRT wrapper.
        /// </summary>
        void WriteUISettings() {
            PivotTableUISettings uisettings = pivotTable.UISettings;
            if (uisettings.Entities.Count > 0 || uisettings.RelNeededHidden || !String.IsNullOrEmpty(uisettings.SourceDataName))
            {
                XlsbFRTBeginCommand command = new XlsbFRTBeginCommand { ProductVersion = XlsbExporter.ProductVersion };
                BeginCommand(command);
                XlsbBeginPivotTableUISettingsCommand uisettingsCommand = new XlsbBeginPivotTableUISettingsCommand();
                uisettingsCommand.RelNeededHidden = uisettings.RelNeededHidden;
                uisettingsCommand.SourceDataName = uisettings.SourceDataName;
                BeginCommand(uisettingsCommand);
                WriteActiveTabTopLevelEntity();
                EndCommand();
                EndCommand();
            }
        }
        /// <summary>
        /// Each entity is a single WriteCommand record with no end. One reused command has its type
        /// and name overwritten per entity.
        /// </summary>
        void WriteActiveTabTopLevelEntity()
        {
            FieldListActiveTabTopLevelEntityCollection collection = pivotTable.UISettings.Entities;
            if (collection.Count > 0)
            { 
                XlsbPivotTableActiveTabTopLevelEntityCommand command = new XlsbPivotTableActiveTabTopLevelEntityCommand();
                foreach (FieldListActiveTabTopLevelEntity entity in collection)
                {
                    command.Type = entity.Type;
                    command.Name = entity.Name;
                    WriteCommand(command);
                }
            }
        }
    }
}
