/*
 * Imports a worksheet's default format settings: default column width, base column width, default
 * row height, and flags for custom height, hidden rows, thick borders and outline levels. ReadCore
 * decodes a 12-byte record that contains one reserved byte. Execute turns the values into sheet
 * format properties and stores the row height on the content builder before adjusting it.
 * WriteCore writes the same layout back.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbWorksheetFmtInfoCommand : XlsbCommandBase {
		#region Properties
		public int DefaultColumnWidth { get; set; }
		public short AlternativeDefColWidth { get; set; }
		public short DefaultRowHeightInTwips { get; set; }
		public bool Unsynced { get; set; }
		public bool ZeroHeight { get; set; }
		public bool ThickBottomBorder { get; set; }
		public bool ThickTopBorder { get; set; }
		public byte OutLevelRw { get; set; }
		public byte OutLevelCol { get; set; }
		#endregion
		protected override int GetSize() {
			return sizeof(int) + (2 * sizeof(short)) + 4;
		}
		#region IXlsbCommand members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#endregion
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			DefaultColumnWidth = reader.ReadInt32();
			AlternativeDefColWidth = reader.ReadInt16();
			DefaultRowHeightInTwips = reader.ReadInt16();
			byte flags = reader.ReadByte();
			Unsynced = (flags & 0x01) != 0;
			ZeroHeight = (flags & 0x02) != 0;
			ThickBottomBorder = (flags & 0x04) != 0;
			ThickTopBorder = (flags & 0x08) != 0;
			// Skips the reserved byte between the flags and the outline levels; WriteCore writes a
			// zero in that place.
			reader.Seek(0x01, SeekOrigin.Current);
			OutLevelRw = reader.ReadByte();
			OutLevelCol = reader.ReadByte();
		}
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "CYMENEX.SyvoRia.Import.Xlsb.XlsbContentBuilder.ShowMessage(System.String)")]
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			Worksheet worksheet = contentBuilder.CurrentWorksheet;
			SheetFormatProperties sheetFormatProperties = worksheet.Properties.FormatProperties;
			// A zero base width falls back to 8 characters.
			int newDefaultCharacterWidth = AlternativeDefColWidth;
			if(newDefaultCharacterWidth == 0) newDefaultCharacterWidth = 8;
			sheetFormatProperties.SetBaseColumnWidthCore(newDefaultCharacterWidth);
			// -1 marks an absent default width. Any other value is in 1/256 of a character; for
			// example, 2304 / 256 = 9 characters.
			if (DefaultColumnWidth != -1) {
				float defaultColumnWidthInChar = (float)(DefaultColumnWidth / 256.0);
				// With enhanced column width the width in characters goes straight to the
				// calculator. Otherwise it is converted to whole pixels (truncated) and back with
				// gaps removed, and a width that truncates to zero pixels stays zero.
				if(contentBuilder.DocumentModel.CompatibilityOptions.EnhancedColumnWidth) {
					contentBuilder.DocumentModel.ColumnWidthCalculator.SetColumnWidthCore(worksheet, defaultColumnWidthInChar);
				}
				else {
					IColumnWidthCalculationService service = contentBuilder.DocumentModel.GetService<IColumnWidthCalculationService>();
					int defaultColumnWidthInPixels = (int)service.ConvertCharactersToPixels(worksheet, defaultColumnWidthInChar);
					if(defaultColumnWidthInPixels == 0)
						defaultColumnWidthInChar = 0;
					else
						defaultColumnWidthInChar = service.RemoveGaps(defaultColumnWidthInPixels, worksheet.Workbook.MaxDigitWidthInPixels);
					sheetFormatProperties.SetDefaultColumnWidthCore(defaultColumnWidthInChar);
				}
			}
			// Heights of 0 or 1 twip, and negative heights, are treated as zero.
			if(DefaultRowHeightInTwips < 2)
				DefaultRowHeightInTwips = 0;
			// The builder keeps the height as read, before the unsynced check below can clear it.
			contentBuilder.ReadDefaultRowHeightInTwips = DefaultRowHeightInTwips;
			// Only an unsynced (custom) height is kept, and a custom height of zero also hides all
			// rows. In every other case the default row height is set to zero.
			if(Unsynced) {
				sheetFormatProperties.SetIsCustomHeightCore(true);
				ZeroHeight |= DefaultRowHeightInTwips == 0;
			}
			else
				DefaultRowHeightInTwips = 0;
			sheetFormatProperties.SetDefaultRowHeightCore(contentBuilder.DocumentModel.UnitConverter.TwipsToModelUnits(DefaultRowHeightInTwips));
			if(ZeroHeight)
				contentBuilder.CurrentWorksheet.Rows.RowsVisibility.SetAllRowsHidden();
			sheetFormatProperties.SetThickBottomCore(ThickBottomBorder);
			sheetFormatProperties.SetThickTopCore(ThickTopBorder);
			// Outline levels outside 1..7 are ignored. A level is only raised, never lowered below
			// what the properties already hold.
			if(OutLevelCol > 0 && OutLevelCol <= 7 && sheetFormatProperties.OutlineLevelCol < OutLevelCol)
				sheetFormatProperties.SetOutlineLevelColumnCore(OutLevelCol);
			if(OutLevelRw > 0 && OutLevelRw <= 7 && sheetFormatProperties.OutlineLevelRow < OutLevelRw)
				sheetFormatProperties.SetOutlineLevelRowCore(OutLevelRw);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			// 0xFFFFFFFF gives the same four bytes as -1 in two's complement.
			if(DefaultColumnWidth == -1)
				writer.Write(uint.MaxValue);
			else
				writer.Write(DefaultColumnWidth);
			writer.Write(AlternativeDefColWidth);
			writer.Write(DefaultRowHeightInTwips);
			byte flags = 0;
			if(Unsynced)
				flags |= 0x1;
			if(ZeroHeight)
				flags |= 0x2;
			if(ThickBottomBorder)
				flags |= 0x4;
			if(ThickTopBorder)
				flags |= 0x8;
			writer.Write(flags);
			writer.Write((byte)0);
			writer.Write(OutLevelRw);
			writer.Write(OutLevelCol);
		}
	}
}
