/*
 * Reads a column-info record and applies it to a span of columns on the current worksheet: width,
 * format, visibility, best-fit, collapse and outline level. The stored width is in 1/256 of a
 * character. Execute converts it to characters and, when enhanced column width is off, passes it
 * through pixels to remove gaps and caps it at 255. A column range is created only when some
 * attribute differs from the defaults. A record ending at column 16384 without a custom width also
 * sets the sheet's default column width.
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbColInfoCommand : XlsbCommandBase {
		public int FirstColumn { get; set; }
		public int LastColumn { get; set; }
		public int ColumnWidth { get; set; }
		public int FormatIndex { get; set; }
		public bool Hidden { get; set; }
		public bool CustomWidth { get; set; }
		public bool BestFit { get; set; }
		public int OutlineLevel { get; set; }
		public bool Collapsed { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.FirstColumn = reader.ReadInt32();
			this.LastColumn = reader.ReadInt32();
			this.ColumnWidth = reader.ReadInt32();
			this.FormatIndex = reader.ReadInt32();
			// Flag bits: 1 is hidden, 2 is custom width, 4 is best fit, bits 8 to 10 hold the
			// outline level and 0x1000 is collapsed. For example, 0x1302 gives custom width,
			// outline level 3 and collapsed.
			UInt16 flags = reader.ReadUInt16();
			this.Hidden = ((flags & 1) > 0);
			this.CustomWidth = ((flags & 2) > 0);
			this.BestFit = ((flags & 4) > 0);
			// Outline level is the 3 bits above bit 8, giving 0 to 7; bit 12 marks collapsed.
			this.OutlineLevel = (flags >> 8) & 7;
			this.Collapsed = ((flags & 0x1000) > 0);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			Worksheet worksheet = contentBuilder.CurrentWorksheet;
			// A stored value of 2560 becomes 10.0 characters.
			float width = (float)(this.ColumnWidth / 256d);
			if (!contentBuilder.DocumentModel.CompatibilityOptions.EnhancedColumnWidth) {
				IColumnWidthCalculationService service = contentBuilder.DocumentModel.GetService<IColumnWidthCalculationService>();
				int actualWidthInPixels = service.ConvertCharactersToPixels(worksheet, width);
				// Zero pixels keeps a zero width, which later forces the column hidden.
				if (actualWidthInPixels == 0)
					width = 0;
				else {
					width = service.RemoveGaps(actualWidthInPixels, worksheet.Workbook.MaxDigitWidthInPixels);
					width = Math.Min(255, width);
				}
			}
			// The last column is clamped to 16383 before building the range, while the
			// default-width check below compares the unclamped value.
			int lastColumn = Math.Min(this.LastColumn, 16383);
			// Columns are created only when a non-width attribute or the width differs from the
			// defaults, and only if the clamped span is not empty.
			if ((IsNotDefault() || IsNotDefaultWidth(width, worksheet, contentBuilder.DocumentModel)) && this.FirstColumn <= lastColumn) {
				Column column = worksheet.Columns.CreateNewColumnRange(this.FirstColumn, lastColumn);
				// The property changes are grouped between BeginUpdate and EndUpdate, and
				// EndUpdate runs even if a setter throws.
				column.BeginUpdate();
				try {
					if (column.DocumentModel.CompatibilityOptions.EnhancedColumnWidth)
						column.DocumentModel.ColumnWidthCalculator.SetColumnWidthCore(column, width);
					else
						column.Width = width;
					column.BestFit = this.BestFit;
					// A zero width marks the column hidden whatever the hidden flag says.
					column.IsHidden = this.Hidden || column.Width == 0;
					column.IsCollapsed = this.Collapsed;
					column.IsCustomWidth = this.CustomWidth;
					column.OutlineLevel = this.OutlineLevel;
					// The sheet's column outline level is only ever raised, to the deepest level
					// seen so far.
					if (this.OutlineLevel > 0 && this.OutlineLevel <= 7 && worksheet.Properties.FormatProperties.OutlineLevelCol < this.OutlineLevel)
						worksheet.Properties.FormatProperties.SetOutlineLevelColumnCore(this.OutlineLevel);
				}
				finally {
					column.EndUpdate();
				}
				int index = contentBuilder.StyleSheet.GetCellFormatIndex(this.FormatIndex);
				// A format is assigned only if its mapped index is above the document's default
				// cell format index, and HaveColumnsFormatting records that some column got one.
				if (index > contentBuilder.DocumentModel.StyleSheet.DefaultCellFormatIndex) {
					column.AssignCellFormatIndex(contentBuilder.StyleSheet.GetCellFormatIndex(this.FormatIndex));
					contentBuilder.HaveColumnsFormatting = true;
				}
			}
			// A record reaching column 16384 without a custom width sets the sheet default width
			// instead of a column width.
			if (!this.CustomWidth && this.LastColumn == 16384)
				if (worksheet.Workbook.CompatibilityOptions.EnhancedColumnWidth)
					worksheet.Workbook.ColumnWidthCalculator.SetColumnWidthCore(worksheet, width);
				else
					worksheet.Properties.FormatProperties.SetDefaultColumnWidthCore(width);
			return XlsbCommandReturnCode.None;
		}
		/// <summary>
		/// Compares against the sheet's default width. When that is 0, it is computed with the
		/// enhanced calculator or with the service's digit-width calculation, matching the mode
		/// used in Execute.
		/// </summary>
		bool IsNotDefaultWidth(float widthInChars, Worksheet sheet, DocumentModel documentModel) {
			float defaultWidthInChars = sheet.Properties.FormatProperties.DefaultColumnWidth;
			if (defaultWidthInChars == 0) {
				if (documentModel.CompatibilityOptions.EnhancedColumnWidth)
					defaultWidthInChars = documentModel.ColumnWidthCalculator.GetColumnWidth(sheet);
				else {
					IColumnWidthCalculationService service = documentModel.GetService<IColumnWidthCalculationService>();
					defaultWidthInChars = service.CalculateDefaultColumnWidthInChars(sheet, sheet.Workbook.MaxDigitWidthInPixels);
				}
			}
			return widthInChars != defaultWidthInChars;
		}
		/// <summary>
		/// Format index 15 with all flags clear and outline level 0 counts as default; any
		/// difference makes the record worth applying.
		/// </summary>
		bool IsNotDefault() {
			return this.CustomWidth || this.FormatIndex != 15 || this.Hidden || this.BestFit || this.Collapsed || this.OutlineLevel != 0;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(this.FirstColumn);
			writer.Write(this.LastColumn);
			writer.Write(this.ColumnWidth);
			writer.Write(this.FormatIndex);
			UInt16 flags = 0;
			if (this.Hidden) flags |= 1;
			if (this.CustomWidth) flags |= 2;
			if (this.BestFit) flags |= 4;
			// Shifts the outline level back into bits 8 and up, mirroring ReadCore.
			flags |= (UInt16)(this.OutlineLevel << 8);
			if (this.Collapsed) flags |= 0x1000;
			writer.Write(flags);
		}
		protected override int GetSize() {
			// Four 32-bit fields plus the 16-bit flags: 18 bytes.
			return 18;
		}
	}
}
