/*
 * Reads and writes the record that opens a whole pivot table view. It has a fixed 32-byte header
 * of version bytes, an 11-byte flag block, layout numbers and the cache id, followed by a view
 * name and up to ten optional strings whose presence is set by flag bits. Initialize creates the
 * PivotTable on the builder's current pivot cache, calls BeginInit, links the table to the data
 * context, and copies flags and captions onto it. The factory routes nested records such as
 * fields, items, page fields, formats and location to their commands, with 315 as the end record.
 * Execute unlinks the table, updates its location ranges, adds it to the current worksheet and
 * calls EndInit, so Initialize must run first.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
public class XlsbBeginSXViewCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(35, typeof(XlsbFRTBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(599, typeof(XlsbBeginPivotFiltersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(295, typeof(XlsbBeginPivotDataFieldsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(301, typeof(XlsbBeginPivotColItemsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(299, typeof(XlsbBeginPivotRowItemsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(311, typeof(XlsbBeginPivotFieldColumnCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(309, typeof(XlsbBeginPivotFieldRowCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(287, typeof(XlsbBeginPivotFieldsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(291, typeof(XlsbBeginPivotPageFieldsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(513, typeof(XlsbTableStyleClientCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(316, typeof(XlsbBeginPivotHierarchyCollectionCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(322, typeof(XlsbPivotTableColHierarchiesUsageCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(320, typeof(XlsbPivotTableRowHierarchiesUsageCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(305, typeof(XlsbBeginPivotFormatsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(560, typeof(XlsbBeginPivotCondFormatsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(483, typeof(XlsbBeginPivotChartFormatsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(314, typeof(XlsbBeginSXLocationCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(315, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// Each backing string stays null when the record leaves it out, and its property getter
		/// then returns null.
		/// </summary>
		XLWideString viewName;
		XLWideString dataCaption;
		XLWideString grandTotalCaption;
		XLWideString errorCaption;
		XLWideString missingCaption;
		XLWideString pageStyle;
		XLWideString tableStyle;
		XLWideString vacatedStyle;
		XLWideString tag;
		XLWideString colHeaderName;
		XLWideString rowHeaderName;
		public byte CreatedVersion { get; set; }
		public BitwiseContainer Flags { get; set; }
		public bool DataOnRow { get; set; }
		public byte PageWrap { get; set; }
		public byte LastUpdatedVersion { get; set; }
		public byte MinRefreshableVersion { get; set; }
		public int DataPosition { get; set; }
		public int AutoFormatId { get; set; }
		public int ChartFormat { get; set; }
		public int CacheId { get; set; }
		public string ViewName {
			get { return viewName != null ? viewName.Value : null; }
			set {
				// The wrapper is replaced only when the text changes, so setting an equal string
				// keeps the existing XLWideString.
				if (viewName == null || viewName.Value != value)
					viewName = new XLWideString(value);
			}
		}
		public string DataCaption {
			get { return dataCaption != null ? dataCaption.Value : null; }
			set {
				if (dataCaption == null || dataCaption.Value != value)
					dataCaption = new XLWideString(value);
			}
		}
		public string GrandTotalCaption {
			get { return grandTotalCaption != null ? grandTotalCaption.Value : null; }
			set {
				if (grandTotalCaption == null || grandTotalCaption.Value != value)
					grandTotalCaption = new XLWideString(value);
			}
		}
		public string ErrorCaption {
			get { return errorCaption != null ? errorCaption.Value : null; }
			set {
				if (errorCaption == null || errorCaption.Value != value)
					errorCaption = new XLWideString(value);
			}
		}
		public string MissingCaption {
			get { return missingCaption != null ? missingCaption.Value : null; }
			set {
				if (missingCaption == null || missingCaption.Value != value)
					missingCaption = new XLWideString(value);
			}
		}
		public string PageStyle {
			get { return pageStyle != null ? pageStyle.Value : null; }
			set {
				if (pageStyle == null || pageStyle.Value != value)
					pageStyle = new XLWideString(value);
			}
		}
		public string TableStyle {
			get { return tableStyle != null ? tableStyle.Value : null; }
			set {
				if (tableStyle == null || tableStyle.Value != value)
					tableStyle = new XLWideString(value);
			}
		}
		public string VacatedStyle {
			get { return vacatedStyle != null ? vacatedStyle.Value : null; }
			set {
				if (vacatedStyle == null || vacatedStyle.Value != value)
					vacatedStyle = new XLWideString(value);
			}
		}
		public string Tag {
			get { return tag != null ? tag.Value : null; }
			set {
				if (tag == null || tag.Value != value)
					tag = new XLWideString(value);
			}
		}
		public string ColHeaderName {
			get { return colHeaderName != null ? colHeaderName.Value : null; }
			set {
				if (colHeaderName == null || colHeaderName.Value != value)
					colHeaderName = new XLWideString(value);
			}
		}
		public string RowHeaderName {
			get { return rowHeaderName != null ? rowHeaderName.Value : null; }
			set {
				if (rowHeaderName == null || rowHeaderName.Value != value)
					rowHeaderName = new XLWideString(value);
			}
		}
		public override IXlsbCommand GetInstance() {
			// ReadCore assigns only the optional strings whose flag condition holds, so they are
			// reset here to stop values from a previous record surviving into this one.
			viewName = null;
			dataCaption = null;
			grandTotalCaption = null;
			errorCaption = null;
			missingCaption = null;
			pageStyle = null;
			tableStyle = null;
			vacatedStyle = null;
			tag = null;
			colHeaderName = null;
			rowHeaderName = null;
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			CreatedVersion = reader.ReadByte();
			// The 11 flag bytes give 88 bits, which GetBoolValue addresses by bit index.
			Flags = new BitwiseContainer(11 * 8);
			Flags.Container = reader.ReadBytes(11);
			// Only a byte of exactly 1 means true; WriteCore writes 1 for true and 2 for false.
			DataOnRow = reader.ReadByte() == 1;
			PageWrap = reader.ReadByte();
			LastUpdatedVersion = reader.ReadByte();
			MinRefreshableVersion = reader.ReadByte();
			DataPosition = reader.ReadInt32();
			// The auto-format id is an unsigned 16-bit value followed by two bytes that are
			// skipped here; WriteCore fills them with zero.
			AutoFormatId = reader.ReadUInt16();
			reader.Seek(2, SeekOrigin.Current);
			ChartFormat = reader.ReadInt32();
			CacheId = reader.ReadInt32();
			viewName = XLWideString.FromStream(reader);
			// The order of the optional strings is fixed: data caption (bit 43), grand total (44),
			// error and missing captions (read when bits 62 and 63 are clear), page, table and
			// vacated styles (45 to 47), tag (54), then column header (67) before row header (66).
			// Reading them in any other order would shift every later string.
			if (Flags.GetBoolValue(43))
				dataCaption = XLWideString.FromStream(reader);
			if (Flags.GetBoolValue(44))
				grandTotalCaption = XLWideString.FromStream(reader);
			if (!Flags.GetBoolValue(62))
				errorCaption = XLWideString.FromStream(reader);
			if (!Flags.GetBoolValue(63))
				missingCaption = XLWideString.FromStream(reader);
			if(Flags.GetBoolValue(45))
				pageStyle = XLWideString.FromStream(reader);
			if(Flags.GetBoolValue(46))
				tableStyle = XLWideString.FromStream(reader);
			if(Flags.GetBoolValue(47))
				vacatedStyle = XLWideString.FromStream(reader);
			if (Flags.GetBoolValue(54))
				tag = XLWideString.FromStream(reader);
			if (Flags.GetBoolValue(67))
				colHeaderName = XLWideString.FromStream(reader);
			if (Flags.GetBoolValue(66))
				rowHeaderName = XLWideString.FromStream(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// The table starts with an empty PivotTableLocation, which the location record later
			// fills through CurrentPivotTable.Location.
			contentBuilder.CurrentPivotTable = new PivotTable(contentBuilder.DocumentModel, ViewName, new PivotTableLocation(), contentBuilder.CurrentPivotCache);
			PivotTable table = contentBuilder.CurrentPivotTable;
			// This BeginInit is matched by the EndInit in Execute.
			table.BeginInit();
			contentBuilder.DocumentModel.DataContext.CurrentPivotTable = table;
			ApplyFlags(table);
			table.DataOnRows = DataOnRow;
			table.SetPageWrap(PageWrap);
			table.UpdatedVersion = LastUpdatedVersion;
			table.MinRefreshableVersion = MinRefreshableVersion;
			table.DataPosition = DataPosition;
			table.AutoFormatId = AutoFormatId;
			table.ChartFormat = ChartFormat;
			// Empty captions and styles count as absent and leave the table's own values in place.
			if (!string.IsNullOrEmpty(DataCaption))
				table.SetDataCaptionCore(DataCaption);
			if (!string.IsNullOrEmpty(GrandTotalCaption))
				table.SetGrandTotalCaptionCore(GrandTotalCaption);
			if (!string.IsNullOrEmpty(ErrorCaption))
				table.SetErrorCaptionCore(ErrorCaption);
			if (!string.IsNullOrEmpty(MissingCaption))
				table.SetMissingCaptionCore(MissingCaption);
			if (!string.IsNullOrEmpty(PageStyle))
				table.SetPageStyleCore(PageStyle);
			if (!string.IsNullOrEmpty(TableStyle))
				table.SetPivotTableStyleCore(TableStyle);
			if (!string.IsNullOrEmpty(VacatedStyle))
				table.SetVacatedStyleCore(VacatedStyle);
			if (!string.IsNullOrEmpty(Tag))
				table.SetTagCore(Tag);
			if (!string.IsNullOrEmpty(ColHeaderName))
				table.SetColHeaderCaptionCore(ColHeaderName);
			if (!string.IsNullOrEmpty(RowHeaderName))
				table.SetRowHeaderCaptionCore(RowHeaderName);
		}
		void ApplyFlags(PivotTable table) {
			table.CreatedVersion = CreatedVersion;
			table.ShowItems = Flags.GetBoolValue(0);
			table.EditData = Flags.GetBoolValue(1);
			table.DisableFieldList = Flags.GetBoolValue(2);
			// Some bits are inverted, so a set bit turns the feature off; for example, bit 4 set
			// gives ShowCalcMbrs false.
			table.ShowCalcMbrs = !Flags.GetBoolValue(4);
			table.VisualTotals = !Flags.GetBoolValue(5);
			table.ShowMultipleLabel = Flags.GetBoolValue(6);
			table.ShowDataDropDown = !Flags.GetBoolValue(8);
			table.SetShowDrill(!Flags.GetBoolValue(12));
			table.PrintDrill = Flags.GetBoolValue(13);
			table.ShowMemberPropertyTips = Flags.GetBoolValue(14);
			table.ShowDataTips = !Flags.GetBoolValue(15);
			// The indent is the third flag byte plus one, kept within 0 to 127. Byte 5 gives 6,
			// byte 127 gives 128 and wraps to 0, and byte 255 overflows the byte cast to 0.
			byte tableIndent = (byte)(Flags.Container[2] + 1);
			if (tableIndent > 127)
				tableIndent -= 128;
			table.SetIndent(tableIndent & 0x7F);
			table.SetShowHeaders(!Flags.GetBoolValue(23));
			table.ShowDropZones = !Flags.GetBoolValue(24);
			table.SetAsteriskTotals(Flags.GetBoolValue(25));
			table.SetShowEmptyRow(Flags.GetBoolValue(26));
			table.SetShowEmptyColumn(Flags.GetBoolValue(27));
			table.EnableWizard = Flags.GetBoolValue(28);
			table.EnableDrill = Flags.GetBoolValue(29);
			table.EnableFieldProperties = Flags.GetBoolValue(30);
			table.PreserveFormatting = Flags.GetBoolValue(31);
			table.SetUseAutoFormatting(Flags.GetBoolValue(32));
			table.SetShowError(Flags.GetBoolValue(33));
			table.SetShowMissing(Flags.GetBoolValue(34));
			table.SetPageOverThenDown(Flags.GetBoolValue(35));
			table.SetSubtotalHiddenItems(Flags.GetBoolValue(36));
			table.SetColumnGrandTotals(Flags.GetBoolValue(37));
			table.SetRowGrandTotals(Flags.GetBoolValue(38));
			table.FieldPrintTitles = Flags.GetBoolValue(39);
			table.ItemPrintTitles = Flags.GetBoolValue(41);
			table.SetMergeItem(Flags.GetBoolValue(42));
			table.ApplyNumberFormats = Flags.GetBoolValue(48);
			table.ApplyFontFormats = Flags.GetBoolValue(49);
			table.ApplyAlignmentFormats = Flags.GetBoolValue(50);
			table.ApplyBorderFormats = Flags.GetBoolValue(51);
			table.ApplyPatternFormats = Flags.GetBoolValue(52);
			table.Compact = Flags.GetBoolValue(56);
			table.Outline = Flags.GetBoolValue(57);
			table.SetOutlineData(Flags.GetBoolValue(58));
			table.SetCompactData(Flags.GetBoolValue(59));
			table.GridDropZones = !Flags.GetBoolValue(60);
			table.Published = Flags.GetBoolValue(61);
			table.Immersive = !Flags.GetBoolValue(64);
			table.MultipleFieldFilters = !Flags.GetBoolValue(65);
			table.FieldListSortAscending = Flags.GetBoolValue(68);
			table.CustomListSort = !Flags.GetBoolValue(70);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotTable pivotTable = contentBuilder.CurrentPivotTable;
			// This undoes the data-context link that Initialize set.
			contentBuilder.DocumentModel.DataContext.CurrentPivotTable = null;
			// The ranges are updated before the table joins the worksheet and before EndInit
			// completes its initialization.
			pivotTable.Location.UpdateRangesWithoutHistory(pivotTable);
			contentBuilder.CurrentWorksheet.PivotTables.AddCore(pivotTable);
			pivotTable.EndInit();
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(CreatedVersion);
			// The flag block must be exactly 11 bytes, because the header layout and the 32 in
			// GetSize both assume it.
			Debug.Assert(Flags.Container.Length == 11);
			writer.Write(Flags.Container);
			writer.Write((byte)(DataOnRow ? 1 : 2));
			writer.Write(PageWrap);
			writer.Write(LastUpdatedVersion);
			writer.Write(MinRefreshableVersion);
			writer.Write(DataPosition);
			writer.Write((UInt16)AutoFormatId);
			writer.Write((UInt16)0);
			writer.Write(ChartFormat);
			writer.Write(CacheId);
			// The view name is always written, so viewName must be non-null before writing.
			viewName.Write(writer);
			// Presence here depends on non-empty strings, not on Flags. Flags must therefore carry
			// the matching bits, with bits 62 and 63 clear for the error and missing captions, for
			// ReadCore to find each string.
			if (!string.IsNullOrEmpty(DataCaption))
				dataCaption.Write(writer);
			if (!string.IsNullOrEmpty(GrandTotalCaption))
				grandTotalCaption.Write(writer);
			if (!string.IsNullOrEmpty(ErrorCaption))
				errorCaption.Write(writer);
			if (!string.IsNullOrEmpty(MissingCaption))
				missingCaption.Write(writer);
			if (!string.IsNullOrEmpty(PageStyle))
				pageStyle.Write(writer);
			if (!string.IsNullOrEmpty(TableStyle))
				tableStyle.Write(writer);
			if (!string.IsNullOrEmpty(VacatedStyle))
				vacatedStyle.Write(writer);
			if (!string.IsNullOrEmpty(Tag))
				tag.Write(writer);
			if (!string.IsNullOrEmpty(ColHeaderName))
				colHeaderName.Write(writer);
			if (!string.IsNullOrEmpty(RowHeaderName))
				rowHeaderName.Write(writer);
		}
		protected override int GetSize() {
			int size = 0;
			size += viewName.Size;
			if (!string.IsNullOrEmpty(DataCaption))
				size += dataCaption.Size;
			if (!string.IsNullOrEmpty(GrandTotalCaption))
				size += grandTotalCaption.Size;
			if (!string.IsNullOrEmpty(ErrorCaption))
				size += errorCaption.Size;
			if (!string.IsNullOrEmpty(MissingCaption))
				size += missingCaption.Size;
			if (!string.IsNullOrEmpty(PageStyle))
				size += pageStyle.Size;
			if (!string.IsNullOrEmpty(TableStyle))
				size += tableStyle.Size;
			if (!string.IsNullOrEmpty(VacatedStyle))
				size += vacatedStyle.Size;
			if (!string.IsNullOrEmpty(Tag))
				size += tag.Size;
			if (!string.IsNullOrEmpty(ColHeaderName))
				size += colHeaderName.Size;
			if (!string.IsNullOrEmpty(RowHeaderName))
				size += rowHeaderName.Size;
			// The 32 header bytes are 1 version byte, 11 flag bytes, 4 single bytes, 4 for data
			// position, 2 for the auto-format id, 2 of padding, 4 for chart format and 4 for the
			// cache id.
			return 32 + size;
		}
	}
}
