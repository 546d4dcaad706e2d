/*
 * Reads the records of an old single-sheet spreadsheet binary stream (the BIFF2 layout) and
 * applies them to a document model. The factory maps each 16-bit record type code to one prototype
 * command built by reflection and hands out that prototype's GetInstance result for each record it
 * meets. Every command class shown here returns itself from GetInstance, so one object is reused
 * for every record of its type and its fields are overwritten on each read. The shared base
 * classes decode the three attribute bytes that BIFF2 cell, row and column records carry. They
 * resolve those bytes against the workbook's extended-format table before a cell format index is
 * assigned, and the column-default record makes the same table lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Utils;
using CYMENEX.Data;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.DocumentFormats;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.ConditionalFormatting;
using CYMENEX.SyvoRia.Model.Printing;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Translation.Table;
namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsBiff2CommandFactory
	/// <summary>
	/// Turns raw record type codes into command objects; unknown codes fall back to the entry
	/// registered under -1.
	/// </summary>
	public class XlsBIFF2CommandFactory : IXlsCommandFactory {
		/// <summary>
		/// A stream tail shorter than this cannot hold a record's type code and length, so it is
		/// treated as the end of the data.
		/// </summary>
		const int minRecordSize = 4;
		readonly List<XlsCommandInfo> infos;
		/// <summary>
		/// One prototype per type code; the two BOF codes each get their own instance of the same
		/// class.
		/// </summary>
		readonly Dictionary<Int16, IXlsCommand> commandInstances;
		public XlsBIFF2CommandFactory() {
			this.infos = new List<XlsCommandInfo>();
			this.commandInstances = new Dictionary<Int16, IXlsCommand>();
			AddCommandInfo(new XlsCommandInfo(-1, typeof(XlsCommandEmpty)));
			AddCommandInfo(new XlsCommandInfo(0x0009, typeof(XlsBiff2CommandBOF)));
			AddCommandInfo(new XlsCommandInfo(0x0809, typeof(XlsBiff2CommandBOF)));
			AddCommandInfo(new XlsCommandInfo(0x000a, typeof(XlsCommandEndOfSubstream)));
			AddCommandInfo(new XlsCommandInfo(0x002f, typeof(XlsBIFF5CommandFilePassword)));
			AddCommandInfo(new XlsCommandInfo(0x000c, typeof(XlsCommandIterationCount)));
			AddCommandInfo(new XlsCommandInfo(0x000d, typeof(XlsCommandCalculationMode)));
			AddCommandInfo(new XlsCommandInfo(0x000e, typeof(XlsBiff2CommandPrecisionAsDisplayed)));
			AddCommandInfo(new XlsCommandInfo(0x000f, typeof(XlsCommandReferenceMode)));
			AddCommandInfo(new XlsCommandInfo(0x0010, typeof(XlsCommandCalculationDelta)));
			AddCommandInfo(new XlsCommandInfo(0x0011, typeof(XlsCommandIterationsEnabled)));
			AddCommandInfo(new XlsCommandInfo(0x0012, typeof(XlsCommandProtected)));
			AddCommandInfo(new XlsCommandInfo(0x0013, typeof(XlsCommandPasswordVerifier)));
			AddCommandInfo(new XlsCommandInfo(0x0014, typeof(XlsBIFF5CommandPageHeader)));
			AddCommandInfo(new XlsCommandInfo(0x0015, typeof(XlsBIFF5CommandPageFooter)));
			AddCommandInfo(new XlsCommandInfo(0x0019, typeof(XlsBiff2CommandWindowProtected)));
			AddCommandInfo(new XlsCommandInfo(0x001a, typeof(XlsCommandVerticalPageBreaks)));
			AddCommandInfo(new XlsCommandInfo(0x001b, typeof(XlsCommandHorizontalPageBreaks)));
			AddCommandInfo(new XlsCommandInfo(0x001c, typeof(XlsBIFF5CommandNote)));
			AddCommandInfo(new XlsCommandInfo(0x0020, typeof(XlsBiff2CommandColumnDefault)));
			AddCommandInfo(new XlsCommandInfo(0x0022, typeof(XlsBiff2CommandIs1904DateSystemUsed)));
			AddCommandInfo(new XlsCommandInfo(0x0024, typeof(XlsBiff2CommandColumnWidth)));
			AddCommandInfo(new XlsCommandInfo(0x0025, typeof(XlsBiff2CommandDefaultRowHeight)));
			AddCommandInfo(new XlsCommandInfo(0x0026, typeof(XlsCommandPageLeftMargin)));
			AddCommandInfo(new XlsCommandInfo(0x0027, typeof(XlsCommandPageRightMargin)));
			AddCommandInfo(new XlsCommandInfo(0x0028, typeof(XlsCommandPageTopMargin)));
			AddCommandInfo(new XlsCommandInfo(0x0029, typeof(XlsCommandPageBottomMargin)));
			AddCommandInfo(new XlsCommandInfo(0x002a, typeof(XlsCommandPrintRowColHeadings)));
			AddCommandInfo(new XlsCommandInfo(0x002b, typeof(XlsCommandPrintGridLines)));
			AddCommandInfo(new XlsCommandInfo(0x0042, typeof(XlsCommandEncoding)));
			AddCommandInfo(new XlsCommandInfo(0x0055, typeof(XlsCommandDefaultColumnWidth)));
			AddCommandInfo(new XlsCommandInfo(0x0031, typeof(XlsBiff2CommandFont)));
			AddCommandInfo(new XlsCommandInfo(0x0045, typeof(XlsBiff2CommandFontColor)));
			AddCommandInfo(new XlsCommandInfo(0x001e, typeof(XlsBiff2CommandNumberFormat)));
			AddCommandInfo(new XlsCommandInfo(0x0043, typeof(XlsBiff2CommandXF)));
			AddCommandInfo(new XlsCommandInfo(0x0044, typeof(XlsBiff2CommandXFIndex)));
			AddCommandInfo(new XlsCommandInfo(0x0001, typeof(XlsBiff2CommandBlank)));
			AddCommandInfo(new XlsCommandInfo(0x0002, typeof(XlsBiff2CommandInteger)));
			AddCommandInfo(new XlsCommandInfo(0x0003, typeof(XlsBiff2CommandNumber)));
			AddCommandInfo(new XlsCommandInfo(0x0004, typeof(XlsBiff2CommandLabel)));
			AddCommandInfo(new XlsCommandInfo(0x0005, typeof(XlsBiff2CommandBoolErr)));
			AddCommandInfo(new XlsCommandInfo(0x0006, typeof(XlsBiff2CommandFormula)));
			AddCommandInfo(new XlsCommandInfo(0x0007, typeof(XlsBiff2CommandString)));
			AddCommandInfo(new XlsCommandInfo(0x0018, typeof(XlsBiff2CommandDefinedName)));
			AddCommandInfo(new XlsCommandInfo(0x0021, typeof(XlsBiff2CommandArray)));
			AddCommandInfo(new XlsCommandInfo(0x0008, typeof(XlsBiff2CommandRow)));
			AddCommandInfo(new XlsCommandInfo(0x003e, typeof(XlsBiff2CommandWindow2)));
			AddCommandInfo(new XlsCommandInfo(0x0041, typeof(XlsCommandPane)));
			AddCommandInfo(new XlsCommandInfo(0x001d, typeof(XlsCommandSelection)));
			PopulateCommandInstances();
		}
		#region Private helpers
		void AddCommandInfo(XlsCommandInfo info) {
			this.infos.Add(info);
		}
		/// <summary>
		/// Each registered type must have a public parameterless constructor, otherwise the
		/// constructor lookup yields null and Invoke throws. A type code registered twice makes
		/// Dictionary.Add throw, so every code in the constructor must be unique.
		/// </summary>
		void PopulateCommandInstances() {
			for (int i = 0; i < infos.Count; i++) {
				ConstructorInfo constructor = infos[i].CommandType.GetConstructor(EmptyArray<Type>.Instance);
				IXlsCommand instance = constructor.Invoke(EmptyArray<object>.Instance) as IXlsCommand;
				this.commandInstances.Add(infos[i].TypeCode, instance);
			}
		}
		#endregion
		#region IXlsCommandFactory Members
		/// <summary>
		/// Returns null, after moving the reader to the end of the stream, when fewer than
		/// minRecordSize bytes remain; otherwise it consumes only the type code and leaves the rest
		/// of the record unread.
		/// </summary>
		public IXlsCommand CreateCommand(XlReader reader) {
			long remainedStreamSize = reader.StreamLength - reader.Position;
			if (remainedStreamSize < minRecordSize) {
				reader.Seek(remainedStreamSize, SeekOrigin.Current);
				return null;
			}
			// The type code is read without decryption so dispatch still works in streams that
			// carry a file password record.
			Int16 key = reader.ReadNotCryptedInt16();
			// Any code with no registered command maps to -1 (XlsCommandEmpty), so an unrecognised
			// record never causes a lookup failure.
			if (!this.commandInstances.ContainsKey(key))
				key = -1;
			IXlsCommand prototype = commandInstances[key];
			return prototype.GetInstance();
		}
		#endregion
	}
	#endregion
	#region XlsBiff2CommandBase
	/// <summary>
	/// Gives BIFF2 commands an empty writer, so these commands are only read, never written back,
	/// and adds the length-prefixed string reader they share.
	/// </summary>
	public abstract class XlsBiff2CommandBase : XlsCommandBase {
		protected override void WriteCore(BinaryWriter writer) {
		}
		/// <summary>
		/// The length is a single byte, so a string holds 0 to 255 bytes; a zero length yields an
		/// empty string and consumes only the prefix byte.
		/// </summary>
		protected string ReadString(XlReader reader, XlsContentBuilder contentBuilder) {
			int length = reader.ReadByte();
			byte[] bytes = reader.ReadBytes(length);
			return contentBuilder.ActualEncoding.GetString(bytes, 0, length);
		}
	}
	#endregion
	#region XlsBiff2CommandFormatBase
	/// <summary>
	/// Holds the attributes decoded from a cell or row record and can turn them into an XF
	/// description when the workbook table has no usable entry.
	/// </summary>
	public abstract class XlsBiff2CommandFormatBase : XlsBiff2CommandBase {
		public bool IsLocked { get; set; }
		public bool FormulaIsHidden { get; set; }
		public int FormatIndex { get; set; }
		public int FontIndex { get; set; }
		public XlHorizontalAlignment HorizontalAlignment { get; set; }
		public bool HasLeftBorder { get; set; }
		public bool HasRightBorder { get; set; }
		public bool HasTopBorder { get; set; }
		public bool HasBottomBorder { get; set; }
		public bool HasShadedBackground { get; set; }
		/// <summary>
		/// Decodes the third attribute byte: the low three bits give alignment and each higher bit
		/// is one flag. For example 0x2A gives alignment 2, a left border (0x08) and a top border
		/// (0x20), with no right or bottom border and no shading.
		/// </summary>
		protected void ReadCellStyle(XlReader reader) {
			byte flags = reader.ReadByte();
			HorizontalAlignment = (XlHorizontalAlignment)(flags & 0x07);
			HasLeftBorder = (flags & 0x08) != 0;
			HasRightBorder = (flags & 0x10) != 0;
			HasTopBorder = (flags & 0x20) != 0;
			HasBottomBorder = (flags & 0x40) != 0;
			HasShadedBackground = (flags & 0x80) != 0;
		}
		/// <summary>
		/// Chooses between a workbook XF entry and the attributes read from the record itself.
		/// </summary>
		protected XlsBiff2FormatInfo GetXFInfo(int xfIndex, XlsContentBuilder contentBuilder) {
			// Index 63, the largest value the 6-bit field can hold, is swapped for the index kept
			// in the style sheet's Biff2XFIndex, unless that index is -1.
			if (xfIndex == 63 && contentBuilder.StyleSheet.Biff2XFIndex != -1)
				xfIndex = contentBuilder.StyleSheet.Biff2XFIndex;
			// Reset on every call, so a stored index affects only the next record that is
			// resolved.
			contentBuilder.StyleSheet.Biff2XFIndex = -1;
			// Index 0 and any index past the end of the table are not looked up; the record's own
			// decoded attributes are used instead.
			if (xfIndex > 0 && xfIndex < contentBuilder.StyleSheet.Biff2XFs.Count)
				return contentBuilder.StyleSheet.Biff2XFs[xfIndex];
			else {
				XlsBiff2FormatInfo result = new XlsBiff2FormatInfo() {
					FontIndex = FontIndex,
					FormatIndex = FormatIndex,
					IsLocked = IsLocked,
					FormulaIsHidden = FormulaIsHidden,
					HorizontalAlignment = HorizontalAlignment,
					HasLeftBorder = HasLeftBorder,
					HasRightBorder = HasRightBorder,
					HasTopBorder = HasTopBorder,
					HasBottomBorder = HasBottomBorder,
					HasShadedBackground = HasShadedBackground 
				};
				return result;
			}
		}
	}
	#endregion
	#region XlsBiff2CommandCellBase
	/// <summary>
	/// Common reader and applier for cell records; subclasses read their value after the shared
	/// seven-byte header and supply how the value is stored.
	/// </summary>
	public abstract class XlsBiff2CommandCellBase : XlsBiff2CommandFormatBase {
		public int RowIndex { get; private set; }
		public int ColumnIndex { get; private set; }
		public int XFIndex { get; private set; }
		/// <summary>
		/// Layout: row (2 bytes), column (2 bytes), then three attribute bytes. For a second byte
		/// of 0x85 the format index is 0x85 &amp; 0x3F = 5 and the font index is (0x80 &gt;&gt; 6)
		/// = 2.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			RowIndex = reader.ReadUInt16();
			ColumnIndex = reader.ReadUInt16();
			byte flags = reader.ReadByte();
			XFIndex = flags & 0x3f;
			IsLocked = (flags & 0x40) != 0;
			// Bit 0x40 sets IsLocked and bit 0x80 sets FormulaIsHidden, so the two flags are read
			// independently.
			FormulaIsHidden = (flags & 0x80) != 0;
			flags = reader.ReadByte();
			FormatIndex = flags & 0x3f;
			FontIndex = (flags & 0xc0) >> 6;
			ReadCellStyle(reader);
		}
		/// <summary>
		/// The value is written first; the format is resolved afterwards through GetXFInfo.
		/// </summary>
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			ICell cell = contentBuilder.CurrentWorksheet.Rows[RowIndex].Cells[ColumnIndex];
			DocumentModel documentModel = contentBuilder.DocumentModel;
			// Suppression is switched off only around this one assignment and the caller's setting
			// is put back, so the cell value is stored even while the model suppresses value
			// assignment.
			bool isSuppressed = documentModel.SuppressCellValueAssignment;
			documentModel.SuppressCellValueAssignment = false;
			AssignCellValueCore(cell, contentBuilder);
			documentModel.SuppressCellValueAssignment = isSuppressed;
			XlsBiff2FormatInfo info = GetXFInfo(XFIndex, contentBuilder);
			int cellFormatIndex = info.GetCellFormatIndex(contentBuilder);
			// Only an index above the style sheet's default is applied, so cells that resolve to
			// the default format keep their existing format.
			if (cellFormatIndex > contentBuilder.DocumentModel.StyleSheet.DefaultCellFormatIndex)
				cell.SetCellFormatIndex(cellFormatIndex);
		}
		protected abstract void AssignCellValueCore(ICell cell, XlsContentBuilder contentBuilder);
	}
	#endregion
	/// <summary>
	/// Starts a substream: it records the version and substream type, then skips any bytes the
	/// record carries beyond its first four.
	/// </summary>
	public class XlsBiff2CommandBOF : XlsCommandBase {
		public short BiffVersion { get; set; }
		public XlsSubstreamType SubstreamType { get; set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			this.BiffVersion = reader.ReadInt16();
			int type = reader.ReadUInt16();
			// Type 10 is read as a regular worksheet; any other value is cast directly to the
			// enum.
			if (type == 10)
				this.SubstreamType = XlsSubstreamType.XlWBkWorkSheet; 
			else
				this.SubstreamType = (XlsSubstreamType)type;
			int restDataSize = Size - 4; 
			if (restDataSize > 0)
				reader.ReadBytes(restDataSize);
		}
		/// <summary>
		/// Any substream other than a worksheet stops the import with an exception before content
		/// building starts.
		/// </summary>
		public override void Execute(XlsContentBuilder contentBuilder) {
			if (this.SubstreamType != XlsSubstreamType.XlWBkWorkSheet)
				throw new InvalidOperationException("BIFF2: Only regular worksheet stream supported.");
			contentBuilder.StartContent(this.SubstreamType);
		}
		protected override void WriteCore(BinaryWriter writer) {
		}
		protected override short GetSize() {
			return 4;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#region XlsBiff2CommandIs1904DateSystemUsed
	/// <summary>
	/// A true value selects the 1904 date system and false selects the 1900 system.
	/// </summary>
	public class XlsBiff2CommandIs1904DateSystemUsed : XlsCommandBoolPropertyBase {
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.Properties.CalculationOptions.DateSystem = Value ? DateSystem.Date1904 : DateSystem.Date1900;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsBiff2CommandPrecisionAsDisplayed
	public class XlsBiff2CommandPrecisionAsDisplayed : XlsCommandBoolPropertyBase {
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			// Value becomes true only when the stored 16-bit number is zero; any non-zero number
			// gives false.
			Value = reader.ReadInt16() == 0;
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.Properties.CalculationOptions.PrecisionAsDisplayed = Value;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandDefaultRowHeight
	/// <summary>
	/// Sets the sheet's default row height and can hide every row when enhanced row height is on.
	/// </summary>
	public class XlsBiff2CommandDefaultRowHeight : XlsBiff2CommandBase {
		const int maxDefaultHeightInTwips = 8190;
		public bool IsCustomHeight { get; set; }
		public int DefaultRowHeightInTwips { get; set; }
		/// <summary>
		/// The low 15 bits give the height and the top bit marks the height as not custom. For
		/// example 0x8118 gives 280 twips with IsCustomHeight false.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			UInt16 value = reader.ReadUInt16();
			DefaultRowHeightInTwips = value & 0x7FFF;
			IsCustomHeight = (value & 0x8000) == 0; 
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			SheetFormatProperties fp = contentBuilder.CurrentWorksheet.Properties.FormatProperties;
			fp.SetIsCustomHeightCore(IsCustomHeight);
			fp.SetThickBottomCore(false);
			fp.SetThickTopCore(false);
			bool hideAllRows = false;
			int heightInTwips = this.DefaultRowHeightInTwips;
			// With enhanced row height, the height is kept as read, and a height of zero hides all
			// rows.
			if (contentBuilder.DocumentModel.CompatibilityOptions.EnhancedRowHeight) {
				hideAllRows |= heightInTwips == 0;
				contentBuilder.ReadDefaultRowHeightInTwips = this.DefaultRowHeightInTwips;
			}
			else {
				// Otherwise heights above 8190 twips are clamped to 8190. A height equal to the
				// model's computed default for the sheet is stored as 0.
				if (heightInTwips < 0 || heightInTwips > maxDefaultHeightInTwips)
					heightInTwips = heightInTwips < 0 ? 0 : maxDefaultHeightInTwips;
				else if (heightInTwips == contentBuilder.DocumentModel.CalculateDefaultRowHeightInTwips(contentBuilder.CurrentWorksheet))
					heightInTwips = 0;
				contentBuilder.ReadDefaultRowHeightInTwips = heightInTwips;
			}
			// The height in twips is converted to model units before it is stored as the sheet's
			// default row height.
			fp.SetDefaultRowHeightCore(contentBuilder.DocumentModel.UnitConverter.TwipsToModelUnits(heightInTwips));
			if (hideAllRows)
				contentBuilder.CurrentWorksheet.Rows.RowsVisibility.SetAllRowsHidden();
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsBiff2CommandColumnWidth
	/// <summary>
	/// Applies one column width to a contiguous range of columns.
	/// </summary>
	public class XlsBiff2CommandColumnWidth : XlsBiff2CommandBase {
		public int FirstColumn { get; set; }
		public int LastColumn { get; set; }
		public int ColumnWidth { get; set; }
		/// <summary>
		/// Column bounds are single bytes and the width is a 16-bit value in 1/256 character units.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FirstColumn = reader.ReadByte();
			LastColumn = reader.ReadByte();
			ColumnWidth = reader.ReadUInt16();
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			Worksheet sheet = contentBuilder.CurrentWorksheet;
			// For example a stored width of 2560 gives 10.0 characters.
			float charNumsInFloat = (float)(ColumnWidth / 256.0);
			// Without enhanced column width, the width goes through pixels and back so that cell
			// padding is stripped. A width of zero pixels stays zero, and other widths are capped
			// at 255 characters.
			if (!contentBuilder.DocumentModel.CompatibilityOptions.EnhancedColumnWidth) {
				IColumnWidthCalculationService calculator = contentBuilder.DocumentModel.GetService<IColumnWidthCalculationService>();
				int columnWidthPixelsWithGap = (calculator.ConvertCharactersToPixels(sheet, charNumsInFloat));
				if (columnWidthPixelsWithGap == 0)
					charNumsInFloat = 0;
				else
				{
					charNumsInFloat = calculator.RemoveGaps(columnWidthPixelsWithGap,sheet.Workbook.MaxDigitWidthInPixels);
					charNumsInFloat = Math.Min(255f, charNumsInFloat);
				}
			}
			// The last column is capped at 255; if the first column then lies past it, no columns
			// are created.
			int lastColumnIndex = Math.Min(this.LastColumn, 255);
			CreateColumns(sheet, charNumsInFloat, lastColumnIndex);
		}
		protected void CreateColumns(Worksheet sheet, float widthInChars, int lastColumnIndex) {
			if (this.FirstColumn <= lastColumnIndex) {
				Column columns = sheet.Columns.CreateNewColumnRange(this.FirstColumn, lastColumnIndex);
				FillInColumnInfo(columns, widthInChars);
			}
		}
		/// <summary>
		/// All changes happen between BeginUpdate and EndUpdate, and the finally block ends the
		/// update even when a setter throws.
		/// </summary>
		protected void FillInColumnInfo(Column info, float widthInChars) {
			info.BeginUpdate();
			try {
				if (info.DocumentModel.CompatibilityOptions.EnhancedColumnWidth)
					info.DocumentModel.ColumnWidthCalculator.SetColumnWidthCore(info, widthInChars);
				else
					info.Width = widthInChars;
				info.BestFit = false;
				// A column whose resulting width is zero is marked hidden.
				info.IsHidden = info.Width == 0;
				info.IsCollapsed = false;
				info.IsCustomWidth = true;
				info.OutlineLevel = 0;
			}
			finally {
				info.EndUpdate();
			}
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsBiff2FormatAttr
	/// <summary>
	/// Carries one column's attributes together with its XF index.
	/// </summary>
	public class XlsBiff2FormatAttr : XlsBiff2FormatInfo {
		public int XFIndex { get; set; }
		/// <summary>
		/// Unlike the cell version, this lookup never uses a stored substitute index. Indexes of 0,
		/// of 63 or above, or past the end of the table fall back to this object's own attributes.
		/// </summary>
		public XlsBiff2FormatInfo GetXFInfo(XlsContentBuilder contentBuilder) {
			if (XFIndex > 0 && XFIndex < 63 && XFIndex < contentBuilder.StyleSheet.Biff2XFs.Count)
				return contentBuilder.StyleSheet.Biff2XFs[XFIndex];
			else
				return this;
		}
	}
	#endregion
	#region XlsBiff2CommandColumnDefault
	/// <summary>
	/// Assigns default cell formats to a run of columns, one three-byte attribute entry per column.
	/// </summary>
	public class XlsBiff2CommandColumnDefault : XlsBiff2CommandBase {
		readonly List<XlsBiff2FormatAttr> formats = new List<XlsBiff2FormatAttr>();
		public int FirstColumn { get; set; }
		public int LastColumn { get; set; }
		public List<XlsBiff2FormatAttr> Formats { get { return formats; } }
		/// <summary>
		/// The list is cleared first because the same instance reads every record of this type.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FirstColumn = reader.ReadUInt16();
			LastColumn = reader.ReadUInt16();
			formats.Clear();
			// The last column is exclusive. For example First 2 and Last 5 read three entries for
			// columns 2, 3 and 4, which is nine bytes.
			for (int i = FirstColumn; i < LastColumn; i++) {
				XlsBiff2FormatAttr format = new XlsBiff2FormatAttr();
				byte flags = reader.ReadByte();
				format.XFIndex = flags & 0x3f;
				format.IsLocked = (flags & 0x40) != 0;
				format.FormulaIsHidden = (flags & 0x40) != 0;
				flags = reader.ReadByte();
				format.FormatIndex = flags & 0x3f;
				format.FontIndex = (flags & 0xc0) >> 6;
				flags = reader.ReadByte();
				format.HorizontalAlignment = (XlHorizontalAlignment)(flags & 0x07);
				format.HasLeftBorder = (flags & 0x08) != 0;
				format.HasRightBorder = (flags & 0x10) != 0;
				format.HasTopBorder = (flags & 0x20) != 0;
				format.HasBottomBorder = (flags & 0x40) != 0;
				format.HasShadedBackground = (flags & 0x80) != 0;
				formats.Add(format);
			}
			// Skips whatever remains after the four bytes of bounds and the attribute entries;
			// with the example above, Size - 4 - 9 bytes.
			int restDataSize = Size - 4 - 3 * (LastColumn - FirstColumn);
			if (restDataSize > 0)
				reader.ReadBytes(restDataSize);
		}
		/// <summary>
		/// Entry i belongs to column FirstColumn + i.
		/// </summary>
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			Worksheet sheet = contentBuilder.CurrentWorksheet;
			int defaultCellFormatIndex = contentBuilder.DocumentModel.StyleSheet.DefaultCellFormatIndex;
			for (int i = 0; i < Formats.Count; i++) {
				XlsBiff2FormatInfo info = Formats[i].GetXFInfo(contentBuilder);
				int cellFormatIndex = info.GetCellFormatIndex(contentBuilder);
				// Only formats above the default index isolate the column and assign the format,
				// so columns that resolve to the default are left untouched.
				if (cellFormatIndex > defaultCellFormatIndex) {
					Column column = sheet.Columns.GetIsolatedColumn(FirstColumn + i);
					column.AssignCellFormatIndex(cellFormatIndex);
				}
			}
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsBiff2CommandRow
	/// <summary>
	/// Applies a row's height, outline reset, optional format and visibility.
	/// </summary>
	public class XlsBiff2CommandRow : XlsBiff2CommandFormatBase {
		public int RowIndex { get; set; }
		public int FirstColumnIndex { get; set; }
		public int LastColumnIndex { get; set; }
		public int HeightInTwips { get; set; }
		public bool IsCustomHeight { get; set; }
		public bool HasFormat { get; set; }
		public int XFIndex { get; private set; }
		/// <summary>
		/// Row, first and last column are signed 16-bit reads. Two 16-bit fields are skipped,
		/// around a byte that says whether attribute bytes and an XF index follow.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			RowIndex = reader.ReadInt16();
			FirstColumnIndex = reader.ReadInt16();
			LastColumnIndex = reader.ReadInt16();
			ushort height = reader.ReadUInt16();
			HeightInTwips = height & 0x7FFF;
			// As in the default row height record, a set top bit means the height is not custom.
			IsCustomHeight = (height & 0x8000) == 0;
			reader.ReadUInt16(); 
			HasFormat = reader.ReadBoolean();
			reader.ReadUInt16();
			if (HasFormat) {
				byte flags = reader.ReadByte();
				IsLocked = (flags & 0x40) != 0;
				FormulaIsHidden = (flags & 0x40) != 0;
				flags = reader.ReadByte();
				FormatIndex = flags & 0x3f;
				FontIndex = (flags & 0xc0) >> 6;
				ReadCellStyle(reader);
				// Read only when HasFormat is true, so XFIndex keeps the value from the previous
				// row record of this reused instance when it is false.
				XFIndex = reader.ReadUInt16();
			}
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			Worksheet sheet = contentBuilder.CurrentWorksheet;
			if (sheet == null)
				return;
			bool isEmpty = false;
			int heightInTwips = HeightInTwips;
			// A height below 2 twips marks the row as empty: its height becomes 0 and it counts as
			// custom. IsCustomHeight is overwritten on this instance as well.
			if (heightInTwips < 2) {
				heightInTwips = 0;
				isEmpty = true;
				IsCustomHeight = true;
			}
			// Rows with no custom height, no format and equal first and last column, that are not
			// empty, are left with their default settings.
			if (IsCustomRow() || heightInTwips == 0) {
				Row row = sheet.Rows[RowIndex];
				bool customHeight = IsCustomHeight;
				float heightInModelUnits = contentBuilder.DocumentModel.UnitConverter.TwipsToModelUnits(heightInTwips);
				// The height is written only for custom rows; the custom-height flag and the
				// outline, collapse and thick-border resets are applied in either case.
				if (customHeight)
					row.SetHeightCore(heightInModelUnits);
				row.SetIsCustomHeightCore(customHeight);
				row.SetOutlineLevelCore(0);
				row.SetCollapsedCore(false);
				row.SetThickTopCore(false);
				row.SetThickBottomCore(false);
				if (HasFormat) {
					XlsBiff2FormatInfo info = GetXFInfo(XFIndex, contentBuilder);
					int cellFormatIndex = info.GetCellFormatIndex(contentBuilder);
					// As for cells, only a format index above the default is stored on the row.
					if (cellFormatIndex > contentBuilder.DocumentModel.StyleSheet.DefaultCellFormatIndex)
						row.SetIndexInitial(cellFormatIndex); 
				}
			}
			// The visibility change is raised only when the row's current visibility matches
			// isEmpty, that is for a visible row that reads as empty or a hidden row that does
			// not.
			if (isEmpty == sheet.IsRowVisible(RowIndex))
				sheet.Rows.RowsVisibility.OnRowVisibilityChange(RowIndex, isEmpty); 
		}
		/// <summary>
		/// A row needs its own settings when it spans columns, has a custom height or carries a
		/// format.
		/// </summary>
		bool IsCustomRow() {
			return FirstColumnIndex != LastColumnIndex || IsCustomHeight || HasFormat;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsBiff2CommandLabel
	/// <summary>
	/// Reads a text cell and stores it in the workbook's shared string table.
	/// </summary>
	public class XlsBiff2CommandLabel : XlsBiff2CommandCellBase {
	   public string Value { get; private set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			base.ReadCore(reader, contentBuilder);
			Value = ReadString(reader, contentBuilder);
			// The eight bytes are the seven-byte cell header plus the string's length byte. For
			// example Size 12 with a four-character string leaves 0 bytes to skip.
			int restDataSize = Size - Value.Length - 8;
			if (restDataSize > 0)
				reader.ReadBytes(restDataSize); 
		}
		protected override void AssignCellValueCore(ICell cell, XlsContentBuilder contentBuilder) {
			DocumentModel model = contentBuilder.DocumentModel;
			// The string is registered first, so the cell holds a reference to the shared table
			// entry rather than the text itself.
			SharedStringIndex index = model.SharedStringTable.RegisterString(Value);
			VariantValue value = new VariantValue();
			value.SetSharedString(model.SharedStringTable, index);
			cell.AssignValueCore(value);
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsBiff2CommandInteger
	/// <summary>
	/// Reads an unsigned 16-bit integer cell, so values range from 0 to 65535.
	/// </summary>
	public class XlsBiff2CommandInteger : XlsBiff2CommandCellBase {
		public int Value { get; set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			base.ReadCore(reader, contentBuilder);
			Value = reader.ReadUInt16();
		}
		protected override void AssignCellValueCore(ICell cell, XlsContentBuilder contentBuilder) {
			// The integer is stored as a double, the numeric form the cell accepts.
			cell.AssignValueCore((double)Value);
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
