/*
 * Binary record pieces of the workbook format. Most are small classes whose FromStream creates an
 * empty instance and calls Read. Write emits the same fields in the same order, and GetSize
 * returns the byte count. Cell references pack relative flags into the high bits of the column
 * word. Dates shift by a day around the 1900 leap day, text-import settings are bit-packed into
 * one int, and range lists and nullable strings use a count of -1 to mean null. Read and Write in
 * each class must keep the same field order, or written files will not read back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.ConditionalFormatting;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Export.Xlsb;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.DocumentModel.ConditionalFormatting;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.FormulaParsing;
using xl = CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region BorderDefinition
	public class BorderDefinition {
		public static BorderDefinition FromStream(XlReader reader) {
			BorderDefinition result = new BorderDefinition();
			result.Read(reader);
			return result;
		}
		public BorderDefinition() { }
		public BorderDefinition(xl.XlBorderLineStyle lineStyle, ColorModelInfo color) {
			LineStyle = lineStyle;
			Color = color;
		}
		public xl.XlBorderLineStyle LineStyle { get; set; }
		public ColorModelInfo Color { get; set; }
		/// <summary>
		/// Reads a 1-byte line style, passing the None..SlantDashDot range with None as the default
		/// for the check. It skips one reserved byte, then reads the color record.
		/// </summary>
		void Read(XlReader reader) {
			byte lineStyle = reader.ReadByte();
			LineStyle = (xl.XlBorderLineStyle)XlsbCommandBase.ValueInRangeOrDefault(lineStyle, (int)xl.XlBorderLineStyle.None, (int)xl.XlBorderLineStyle.SlantDashDot, (int)xl.XlBorderLineStyle.None);
			reader.Seek(1, SeekOrigin.Current);
			Color = BrtColor.FromStream(reader, false);
		}
		public void Write(BinaryWriter writer) {
			writer.Write((byte)LineStyle);
			writer.Write((byte)0);
			BrtColor.WriteColor(writer, Color);
		}		
		/// <summary>
		/// A style byte and a padding byte leave 8 of the 10 bytes for the color record.
		/// </summary>
		public static int GetSize() {
			return 10;
		}
	}
	#endregion
	#region SupportingLinkSheets
	public class SupportingLinkSheets {
		public static SupportingLinkSheets FromStream(XlReader reader) {
			SupportingLinkSheets result = new SupportingLinkSheets();
			result.Read(reader);
			return result;
		}
		SupportingLinkSheets() { }
		public SupportingLinkSheets(int linkIndex, int scopeFirstSheet, int scopeLastSheet) {
			SupportingLinkIndex = linkIndex;
			ScopeFirstSheet = scopeFirstSheet;
			ScopeLastSheet = scopeLastSheet;
		}
		public int SupportingLinkIndex { get; set; }
		public int ScopeFirstSheet { get; set; }
		public int ScopeLastSheet { get; set; }
		/// <summary>
		/// Not read or written by this class; it is only carried alongside the index.
		/// </summary>
		public SupportingLink SupportingLink { get; set; }
		void Read(XlReader reader) {
			SupportingLinkIndex = (int)reader.ReadUInt32();
			ScopeFirstSheet = reader.ReadInt32();
			ScopeLastSheet = reader.ReadInt32();
			// A first sheet of -2 forces the last sheet to -2 as well, both here and in Write, so
			// that pair always agrees.
			if(ScopeFirstSheet == -2)
				ScopeLastSheet = -2; 
		}
		public void Write(BinaryWriter writer) {
			writer.Write((uint)SupportingLinkIndex);
			writer.Write(ScopeFirstSheet);
			if(ScopeFirstSheet == -2)
				writer.Write(-2);
			else
				writer.Write(ScopeLastSheet);
		}
		/// <summary>
		/// Three 4-byte fields.
		/// </summary>
		public static int GetSize() {
			return 12;
		}
		public override string ToString() {
			return $"External sheets, sup. link index: {SupportingLinkIndex}, sheet indices, first: {ScopeFirstSheet}, last: {ScopeLastSheet}";
		}
	}
	#endregion
	#region BErr
	public class BErr {
		public static BErr FromStream(XlReader reader) {
			BErr result = new BErr();
			result.Read(reader);
			return result;
		}
		BErr() { }
		public BErr(ICellError error) {
			Error = error;
		}
		public ICellError Error { get; set; }
		void Read(XlReader reader) {
			int errorCode = reader.ReadByte();
			Error = ErrorConverter.ErrorCodeToCellError(errorCode);
		}
		/// <summary>
		/// Error must be set before writing, because its Value is mapped back to the one-byte code.
		/// </summary>
		public void Write(BinaryWriter writer) {
			writer.Write((byte)ErrorConverter.ValueToErrorCode(Error.Value));
		}
		public static int GetSize() {
			return 1;
		}
	}
	#endregion
	#region Loc
	public class Loc {
		public static Loc FromStream(XlReader reader) {
			Loc result = new Loc();
			result.Read(reader);
			return result;
		}
		Loc() {}
		public Loc(CellOffset offset) {
			Offset = offset;
		}
		public CellOffset Offset { get; set; }
		/// <summary>
		/// Bits 0-13 of the column word hold the index (mask 16383). Bit 14 (16384) is the row flag
		/// and bit 15 (32768) is the column flag, each cast to CellOffsetType as 0 or 1. Example:
		/// column word 0x4003 gives column 3, row flag 1, column flag 0.
		/// </summary>
		void Read(XlReader reader) {
			int row = reader.ReadUInt16();
			int col = reader.ReadUInt16();
			int m_iRow = (col & 16384) == 0 ? 0 : 1;
			int m_iCol = (col & 32768) == 0 ? 0 : 1;
			col &= 16383;
			Offset = new CellOffset(col, row, (CellOffsetType)m_iRow, (CellOffsetType)m_iCol);
		}
		/// <summary>
		/// Sets the same two flag bits when the type is CellOffsetType.Offset. The ushort casts
		/// keep only the low 16 bits of row and column.
		/// </summary>
		public void Write(BinaryWriter writer) {
			int col = Offset.Column;
			if(Offset.RowType == CellOffsetType.Offset)
				col |= 16384;
			if(Offset.ColumnType == CellOffsetType.Offset)
				col |= 32768;
			writer.Write((ushort)Offset.Row);
			writer.Write((ushort)col);
		}
		public static int GetSize() {
			return 4;
		}
	}
	#endregion
	#region Area
	public class Area {
		public static Area FromStream(XlReader reader) {
			Area result = new Area();
			result.Read(reader);
			return result;
		}
		Area() {}
		public Area(CellOffset offset1, CellOffset offset2) {
			Offset1 = offset1;
			Offset2 = offset2;
		}
		public CellOffset Offset1 { get; set; }
		public CellOffset Offset2 { get; set; }
		/// <summary>
		/// On disk both rows come first, then both column words, not row/column pairs. The flags
		/// are decoded from each column word as in Loc.
		/// </summary>
		void Read(XlReader reader) {
			int row1 = reader.ReadUInt16();
			int row2 = reader.ReadUInt16();
			int col1 = reader.ReadUInt16();
			int col2 = reader.ReadUInt16();
			int r1_iRow = (col1 & 16384) == 0 ? 0 : 1;
			int r1_iCol = (col1 & 32768) == 0 ? 0 : 1;
			int r2_iRow = (col2 & 16384) == 0 ? 0 : 1;
			int r2_iCol = (col2 & 32768) == 0 ? 0 : 1;
			col1 &= 16383;
			col2 &= 16383;
			Offset1 = new CellOffset(col1, row1, (CellOffsetType)r1_iRow, (CellOffsetType)r1_iCol);
			Offset2 = new CellOffset(col2, row2, (CellOffsetType)r2_iRow, (CellOffsetType)r2_iCol);
		}
		/// <summary>
		/// Mirrors the order in Read: row1, row2, then the two flagged column words.
		/// </summary>
		public void Write(BinaryWriter writer) {
			int col1 = Offset1.Column;
			if(Offset1.RowType == CellOffsetType.Offset)
				col1 |= 16384;
			if(Offset1.ColumnType == CellOffsetType.Offset)
				col1 |= 32768;
			int col2 = Offset2.Column;
			if(Offset2.RowType == CellOffsetType.Offset)
				col2 |= 16384;
			if(Offset2.ColumnType == CellOffsetType.Offset)
				col2 |= 32768;
			writer.Write((ushort)Offset1.Row);
			writer.Write((ushort)Offset2.Row);
			writer.Write((ushort)col1);
			writer.Write((ushort)col2);
		}
		public static int GetSize() {
			return 8;
		}
	}
	#endregion
	#region PCDIDateTime
	public class PCDIDateTime {
		public static PCDIDateTime FromStream(XlReader reader) {
			PCDIDateTime result = new PCDIDateTime();
			result.Read(reader);
			return result;
		}
		/// <summary>
		/// Time fields are taken before any shift, so they are never changed. Dates before
		/// 1900-03-01 move forward one day. If the result is still in 1899 (inputs from 1898-12-31
		/// to 1899-12-30), it becomes 1900-01-00. A move into March (1900-02-28) becomes
		/// 1900-02-29. Other dates keep the shifted value: 1899-12-31 becomes 1900-01-01, and
		/// 1900-01-15 becomes 1900-01-16.
		/// </summary>
		public static PCDIDateTime FromDateTime(DateTime dateTime, WorkbookDataContext context) {
			PCDIDateTime result = new PCDIDateTime();
			result.Hour = (byte)dateTime.Hour;
			result.Minute = (byte)dateTime.Minute;
			result.Second = (byte)dateTime.Second;
			if(dateTime.CompareTo(new DateTime(1900, 3, 1)) < 0) {
				dateTime = dateTime.AddDays(1);
				if(dateTime.Year == 1899) {
					result.Year = 1900;
					result.Month = 1;
					result.Day = 0;
					return result;
				}
				if(dateTime.Month == 3) {
					result.Year = 1900;
					result.Month = 2;
					result.Day = 29;
					return result;
				}
			}
			result.Year = (short)dateTime.Year;
			result.Month = (short)dateTime.Month;
			result.Day = (byte)dateTime.Day;
			return result;
		}
		/// <summary>
		/// In the 1900 system, serials below 61 are moved back one day here; FromDateTime then
		/// moves pre-March-1900 dates forward one day.
		/// </summary>
		public static PCDIDateTime FromDouble(double value, WorkbookDataContext context) {
			DateTime date = context.FromDateTimeSerial(value);
			if(value < 61 && context.DateSystem == DateSystem.Date1900)
				date = date.AddDays(-1);
			return FromDateTime(date, context);
		}
		public short Year { get; set; }
		public short Month { get; set; }
		public byte Day { get; set; }
		public byte Hour { get; set; }
		public byte Minute { get; set; }
		public byte Second { get; set; }
		/// <summary>
		/// Layout: 2-byte year, 2-byte month, then one byte each for day, hour, minute and second,
		/// 8 bytes in all.
		/// </summary>
		public void Read(XlReader reader) {
			Year = reader.ReadInt16();
			Month = reader.ReadInt16();
			Day = reader.ReadByte();
			Hour = reader.ReadByte();
			Minute = reader.ReadByte();
			Second = reader.ReadByte();
		}
		public void Write(BinaryWriter writer) {
			writer.Write(Year);
			writer.Write(Month);
			writer.Write(Day);
			writer.Write(Hour);
			writer.Write(Minute);
			writer.Write(Second);
		}
		/// <summary>
		/// Undoes the one-day shift for January and February 1900. The day is a byte, so day 0
		/// wraps to 255; adding 31 then wraps it to 30. Example: 1900-01-00 becomes 1899-12-30,
		/// 1900-01-01 becomes 1899-12-31, 1900-02-01 becomes 1900-01-31, and 1900-02-29 becomes
		/// 1900-02-28.
		/// </summary>
		public DateTime ToDateTime() {
			byte day = Day;
			short month = Month;
			short year = Year;
			if(Year == 1900 && Month <= 2) {
				day--;
				if(day == 0 || day == 255) {
					day += 31;
					month--;
					if(month == 0) {
						month = 12;
						year--;
					}
				}
			}			
			return new DateTime(year, month, day, Hour, Minute, Second);
		}
		/// <summary>
		/// In the 1900 system, serials below 60 gain one to match the encoding's extra day.
		/// </summary>
		public double ToDouble(WorkbookDataContext context) {
			double value = context.ToDateTimeSerialDouble(ToDateTime());
			if(value < 60 && context.DateSystem == DateSystem.Date1900)
				value += 1;
			return value;
		}
		public int GetSize() {
			return 8;
		}
	}
	#endregion
	#region XlsbFormulaUtils
	public static class XlsbFormulaUtils {
		/// <summary>
		/// Reads two length-prefixed blocks and returns them with their 4-byte prefixes kept, so
		/// the bytes can be written back as they were. The prefixes are re-encoded with
		/// BitConverter, which uses the machine's byte order. Example: lengths 3 and 0 give 4+3+4+0
		/// = 11 bytes.
		/// </summary>
		public static byte[] ReadFormula(XlReader reader) {
			List<byte> data = new List<byte>();
			int bufferLength = reader.ReadInt32();
			data.AddRange(BitConverter.GetBytes(bufferLength));
			data.AddRange(reader.ReadBytes(bufferLength));
			bufferLength = reader.ReadInt32();
			data.AddRange(BitConverter.GetBytes(bufferLength));
			data.AddRange(reader.ReadBytes(bufferLength));
			return data.ToArray();
		}
	}
	#endregion
	#region SlicerCacheLevelData
	public static class SlicerCacheLevelData {
		/// <summary>
		/// Reads a 4-byte index and then a wide-string caption, and builds the model item directly.
		/// There is no Write counterpart.
		/// </summary>
		public static OlapSlicerHiddenItemWithNoData FromStream(XlReader reader) {
			int index = reader.ReadInt32();
			XLWideString captionString = XLWideString.FromStream(reader);
			return new OlapSlicerHiddenItemWithNoData(index, captionString.Value);
		}
	}
	#endregion
	#region ECTxtWizData
	public class ECTxtWizData {
		public static ECTxtWizData FromStream(XlReader reader) {
			ECTxtWizData result = new ECTxtWizData();
			result.Read(reader);
			return result;
		}
		/// <summary>
		/// The custom character set is stored as an index via CodePageIndexConverter.
		/// Convert.ToByte throws OverflowException for separator chars above 255.
		/// </summary>
		public static ECTxtWizData FromProperties(ConnectionTextImportationProperties properties) {
			ECTxtWizData result = new ECTxtWizData();
			result.CharacterSet = (byte)properties.CharacterSet;
			result.CustomCharacterSet = (short)CodePageIndexConverter.GetIndexByCodePage(properties.CustomCharacterSet);
			result.Flags = properties.Flags;
			result.StringQualifier = (byte)properties.StringQualifier;
			result.CustomDelimeterChar = properties.CustomDelimeterChar;
			result.RowStartAt = properties.RowStartAt;
			result.DecimalSeparator = Convert.ToByte(properties.DecimalSeparator);
			result.ThousandsSeparator = Convert.ToByte(properties.ThousandsSeparator);
			return result;
		}
		public byte CharacterSet { get; set; }
		public short CustomCharacterSet { get; set; }
		public byte Flags { get; set; }
		public byte StringQualifier { get; set; }
		public short CustomDelimeterChar { get; set; }
		public int RowStartAt { get; set; }
		public byte DecimalSeparator { get; set; }
		public byte ThousandsSeparator { get; set; }
		/// <summary>
		/// Packed int layout: bits 0-1 are the character set, bits 2-11 the custom character set
		/// index, bits 12-17 the low six flag bits, and bits 18-19 the string qualifier. Bits 21-22
		/// are shifted down by 15 into flag bits 6-7. Bit 20 is not read.
		/// </summary>
		public void Read(XlReader reader) {
			int unpackedValue = reader.ReadInt32();
			CharacterSet = (byte)(unpackedValue & 0x00000003);
			CustomCharacterSet = (short)((unpackedValue & 0x00000ffc) >> 2);
			Flags = (byte)(((unpackedValue & 0x3f000) >> 12) | ((unpackedValue & 0x00600000) >> 15));
			StringQualifier = (byte)((unpackedValue & 0x000c0000) >> 18);
			CustomDelimeterChar = reader.ReadInt16();
			RowStartAt = reader.ReadInt32();
			DecimalSeparator = reader.ReadByte();
			ThousandsSeparator = reader.ReadByte();
		}
		/// <summary>
		/// Rebuilds the same layout and always sets bit 20, which Read ignores. Example: Flags 0x41
		/// sets bit 12 (low six bits = 1) and bit 21 (0x41 &gt;&gt; 6 = 1).
		/// </summary>
		public void Write(BinaryWriter writer) {
			int unpackedValue = 0;
			unpackedValue |= CharacterSet;
			unpackedValue |= CustomCharacterSet << 2;
			unpackedValue |= (Flags & 0x3f) << 12;
			unpackedValue |= StringQualifier << 18;
			unpackedValue |= 0x00100000;
			unpackedValue |= (Flags >> 6) << 21;
			writer.Write(unpackedValue);
			writer.Write(CustomDelimeterChar);
			writer.Write(RowStartAt);
			writer.Write(DecimalSeparator);
			writer.Write(ThousandsSeparator);
		}
		/// <summary>
		/// Reverse of FromProperties: the index goes back to a code page, and the separator bytes
		/// go back to chars.
		/// </summary>
		public void ApplyProperties(ConnectionTextImportationProperties properties) {
			properties.CharacterSet = (TextImportationCharacterSet)CharacterSet;
			properties.CustomCharacterSet = (ushort)CodePageIndexConverter.GetCodePageByIndex(CustomCharacterSet);
			properties.Flags = Flags;
			properties.StringQualifier = (TextImportationStringQualifier)StringQualifier;
			properties.CustomDelimeterChar = CustomDelimeterChar;
			properties.RowStartAt = RowStartAt;
			properties.DecimalSeparator = Convert.ToChar(DecimalSeparator);
			properties.ThousandsSeparator = Convert.ToChar(ThousandsSeparator);
		}
		/// <summary>
		/// 4 packed bytes, 2 for the delimiter, 4 for the start row and 2 separator bytes.
		/// </summary>
		public int GetSize() {
			return 12;
		}
	}
	#endregion
	#region UncheckedSqRfx
	public class UncheckedSqRfx {
		public static UncheckedSqRfx FromStream(XlReader reader) {
			UncheckedSqRfx result = new UncheckedSqRfx();
			result.Read(reader);
			return result;
		}
		public UncheckedSqRfx() { }
		public UncheckedSqRfx(int regionCount, List<UncheckedRfx> regions) {
			RawRanges = regions;
		}
		public UncheckedSqRfx(IEnumerable<CellRange> ranges) {
			if(ranges != null) {
				RawRanges = new List<UncheckedRfx>();
				foreach(CellRange e in ranges)
					RawRanges.Add(new UncheckedRfx(e));
			}
		}
		public UncheckedSqRfx(CellRangeBase ranges) : this(ranges == null ? null : ranges.GetAreasEnumerable()) { }
		/// <summary>
		/// -1 marks a null list and is written as the count. An empty list gives 0, so the two stay
		/// distinct on disk.
		/// </summary>
		public int RangeCount {
			get { return RawRanges == null ? -1 : RawRanges.Count; }
		}
		public List<UncheckedRfx> RawRanges { get; set; }
		public bool IsNull {
			get { return RangeCount == -1; }
		}
		/// <summary>
		/// The count is bounds-checked from -1 upward. -1 leaves the list null; otherwise that many
		/// 16-byte ranges follow.
		/// </summary>
		protected void Read(XlReader reader) {
			int rangeCount = reader.ReadInt32();
			XlsbCommandBase.CheckParameterBounds(rangeCount, -1, int.MaxValue, "set of unchecked ranges", "ranges count");
			if(rangeCount == -1)
				RawRanges = null;
			else {
				RawRanges = new List<UncheckedRfx>();
				for(int i = 0; i < rangeCount; i++)
					RawRanges.Add(UncheckedRfx.FromStream(reader));
			}
		}
		public void Write(BinaryWriter writer) {
			writer.Write(RangeCount);
			if(!IsNull) {
				foreach(UncheckedRfx range in RawRanges)
					range.Write(writer);
			}
		}
		/// <summary>
		/// Example: 3 ranges give 4 + 3*16 = 52 bytes; a null list gives 4.
		/// </summary>
		public int GetSize() {
			return 4 + (IsNull ? 0 : (RawRanges.Count * UncheckedRfx.GetSize()));
		}
		/// <summary>
		/// A null list and an empty list both give null. One range returns a plain CellRange; only
		/// two or more are wrapped in a CellUnion.
		/// </summary>
		public CellRangeBase ToCellRangeBase(ICellTable worksheet) {
			if(RangeCount <= 0)
				return null;
			 else if(RangeCount == 1)
				return RawRanges[0].ToCellRange(worksheet);
			else {
				List<CellRangeBase> data = new List<CellRangeBase>(RangeCount);
				foreach(UncheckedRfx rng in RawRanges)
					data.Add(rng.ToCellRange(worksheet));
				return new CellUnion(data);
			}
		}
		/// <summary>
		/// Turns a null list into an empty one first, so after any Add IsNull is false.
		/// </summary>
		public void Add(CellRangeBase cellRange) {
			if(RawRanges == null)
				RawRanges = new List<UncheckedRfx>();
			RawRanges.Add(new UncheckedRfx(cellRange));
		}
	}
	#endregion
	#region UncheckedRfx
	public class UncheckedRfx {
		public static UncheckedRfx FromStream(XlReader reader) {
			UncheckedRfx result = new UncheckedRfx();
			result.Read(reader);
			return result;
		}
		public static int GetSize() {
			return 16;
		}
		public UncheckedRfx() { }
		public UncheckedRfx(int topRow, int bottomRow, int leftColumn, int rightColumn) {
			TopRow = topRow;
			BottomRow = bottomRow;
			LeftColumn = leftColumn;
			RightColumn = rightColumn;
		}
		/// <summary>
		/// Joins the top-left and bottom-right cell references with a colon.
		/// </summary>
		public string GetStringReference() {
			StringBuilder sb = new StringBuilder();
			CellReferenceParser.ToString(new CellPosition((int)LeftColumn, (int)TopRow), sb);
			sb.Append(':');
			CellReferenceParser.ToString(new CellPosition((int)RightColumn, (int)BottomRow), sb);
			return sb.ToString();
		}
		public UncheckedRfx(CellRangeBase range) : this(range.TopLeft.Row, range.BottomRight.Row, range.TopLeft.Column, range.BottomRight.Column) { }
		public int TopRow { get; set; }
		public int BottomRow { get; set; }
		public int LeftColumn { get; set; }
		public int RightColumn { get; set; }
		/// <summary>
		/// Fields come in the order top, bottom, left, right. Bottom is checked against top and
		/// right against left as the lower bound, so a range that passes is never inverted. All
		/// four are checked against the XlsbDefs maximum indices.
		/// </summary>
		protected void Read(XlReader reader) {
			TopRow = reader.ReadInt32();
			XlsbCommandBase.CheckParameterBounds(TopRow, 0, XlsbDefs.MaxRowIndex, "cell range", "top row index");
			BottomRow = reader.ReadInt32();
			XlsbCommandBase.CheckParameterBounds(BottomRow, TopRow, XlsbDefs.MaxRowIndex, "cell range", "bottom row index");
			LeftColumn = reader.ReadInt32();
			XlsbCommandBase.CheckParameterBounds(LeftColumn, 0, XlsbDefs.MaxColumnIndex, "cell range", "left column index");
			RightColumn = reader.ReadInt32();
			XlsbCommandBase.CheckParameterBounds(RightColumn, LeftColumn, XlsbDefs.MaxColumnIndex, "cell range", "right column index");
		}
		public void Write(BinaryWriter writer) {
			writer.Write(TopRow);
			writer.Write(BottomRow);
			writer.Write(LeftColumn);
			writer.Write(RightColumn);
		}
		public CellRange ToCellRange(ICellTable worksheet) {
			return new CellRange(worksheet, LeftColumn, TopRow, RightColumn, BottomRow);
		}
		public CellRangeInfo ToCellRangeInfo() { 
			return new CellRangeInfo(new CellPosition(LeftColumn, TopRow), new CellPosition(RightColumn, BottomRow));
		}
	}
	#endregion
	#region XLWideString
	public class XLWideString : XLUnicodeCharactersArray {
		public XLWideString(string value) {
			Value = value;
		}
		public XLWideString() {
		}
		/// <summary>
		/// A 4-byte length prefix plus the base class's Length.
		/// </summary>
		public int Size { get { return 4 + Length; } }
		public static XLWideString FromStream(XlReader reader) {
			XLWideString result = new XLWideString();
			result.Read(reader);
			return result;
		}
		/// <summary>
		/// Only a positive length calls the base read. Zero or any negative length gives an empty
		/// string and consumes no character data.
		/// </summary>
		public void Read(XlReader reader) {
			int length = reader.ReadInt32();
			if(length > 0)
				base.Read(reader, length);
			else
				Value = string.Empty;
		}
		/// <summary>
		/// The prefix is Value.Length, a character count; the base class then writes the
		/// characters. Value must not be null here.
		/// </summary>
		public override void Write(BinaryWriter writer) {
			byte[] bytes = new byte[4];
			bytes = BitConverter.GetBytes(Value.Length);
			writer.Write(bytes);
			base.Write(writer);
		}
		public override string ToString() { return "XLWideString: " + Value; }
	}
	#endregion
	#region XLNullableWideString
	public class XLNullableWideString {
		public static XLNullableWideString FromStream(XlReader reader) {
			XLNullableWideString result = new XLNullableWideString();
			result.Read(reader);
			return result;
		}
		string value = null;
		public XLNullableWideString() {
			this.value = null;
		}
		public XLNullableWideString(string value) {
			this.value = value;
		}
		public string Value { get { return value; } set { this.value = value; } }
		/// <summary>
		/// -1 marks null, so a null string and an empty string give different counts on disk.
		/// </summary>
		public int CharactersCount { get { return value == null ? -1 : value.Length; } }
		/// <summary>
		/// Two bytes per character: "abc" gives 4 + 6 = 10, and null gives 4.
		/// </summary>
		public int Size { get { return 4 + (value == null ? 0 : value.Length) * 2; } }
		/// <summary>
		/// The length is read unsigned and then cast, so 0xFFFFFFFF becomes -1 and means null. A
		/// positive length reads 2 bytes per character and decodes them with XLStringEncoder. Zero
		/// or any other negative value gives an empty string.
		/// </summary>
		internal void Read(XlReader reader) {
			int wideStringLength = (int)reader.ReadUInt32();
			if(wideStringLength == -1)
				value = null;
			else if(wideStringLength > 0) {
				byte[] committedData = reader.ReadBytes(wideStringLength * 2);
				value = XLStringEncoder.GetEncoding(true).GetString(committedData, 0, committedData.Length);
			}
			else
				value = string.Empty;
		}
		/// <summary>
		/// Writes -1 for null and 0 for an empty string. Neither case writes character bytes.
		/// </summary>
		public void Write(BinaryWriter writer) {
			byte[] bytes = BitConverter.GetBytes(CharactersCount);
			writer.Write(bytes);
			if(CharactersCount > 0) {
				byte[] charsArray = XLStringEncoder.GetEncoding(true).GetBytes(value);
				writer.Write(charsArray);
			}
		}
		/// <summary>
		/// Writes just the 4-byte -1 marker that Read turns back into null.
		/// </summary>
		public static void WriteNullValue(BinaryWriter writer) {
			XLNullableWideString nullString = new XLNullableWideString();
			nullString.Write(writer);
		}
		public int GetSize() {
			return Size;
		}
		public override string ToString() { return "XLNullableWideString: " + Value; }
	}
	#endregion
}
