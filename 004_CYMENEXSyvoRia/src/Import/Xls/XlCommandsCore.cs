/*
 * Defines binary XLS record commands for workbook globals and substream bracketing, plus helpers
 * for colors, text alignment, 8-byte doubles and future-record headers. Each command reads its
 * payload from an XlReader in ReadCore, writes it in WriteCore with the size GetSize reports, and
 * applies it to the document model through the XlsContentBuilder in Execute or
 * ApplyWorkbookGlobalsContent. XlsCommandBeginOfSubstream starts each substream and resets
 * per-substream state in the builder. XlsCommandEndOfSubstream finalizes what was collected for
 * that content type and then ends the content. IndexRecordStub reserves room in the output for an
 * index record that is written later, and XlsFutureRecordHeaderFactory builds header objects from
 * record type codes by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;

#region #XlsWorkbook
namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsCommandWriteAccess
	/// <summary>
	/// Keeps its value in an XlsContentWriteAccess and copies it into the file-sharing user name
	/// when workbook globals are applied. XlsCommandFileSharing can also set that user name, so
	/// whichever of the two is applied later wins.
	/// </summary>
	public class XlsCommandWriteAccess : XlsCommandContentBase {
		public string Value {
            get { return content.Value; }
			set { content.Value = value; }
		}
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.Properties.FileSharing.UserName = Value;
		}
		/// <summary>
		/// GetContent hands out this same instance, so the base class fills the object that Value
		/// reads from.
		/// </summary>
		readonly XlsContentWriteAccess content = new XlsContentWriteAccess();
		public override IXlsCommand GetInstance() {
			return this;
		}
		protected override IXlsContent GetContent() {
			return content;
		}
	}
	#endregion
	#region XlsCommandWriteProtect
	/// <summary>
	/// Handles a record with no payload here: reading consumes nothing, writing emits nothing, the
	/// size is 0 and nothing reaches the model.
	/// </summary>
	public class XlsCommandWriteProtect : XlsCommandBase {
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			return;
		}
		protected override void WriteCore(BinaryWriter writer) {
			return;
		}
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			return;
		}
		protected override short GetSize() {
			return 0;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandFileSharing
	public class XlsCommandFileSharing : XlsCommandBase {
		const int MaxUserNameLength = 54;
		public bool ReadonlyRecommended { get; set; }
		public short PasswordVerifier { get; set; }
		public string UserName {
			get { return userName.Value; }
			// Null or empty names become a single space, so the 1..MaxUserNameLength check passes.
			// Names longer than 54 characters fail the check.
			set {
				if (string.IsNullOrEmpty(value))
					value = " "; 
				ValueChecker.CheckValue(value.Length, 1, MaxUserNameLength, "User name length");
				userName.Value = value;
			}
		}
		XLUnicodeString userName = new XLUnicodeString();
		/// <summary>
		/// Payload layout is an int16 flag, an int16 verifier, then a two-byte placeholder when the
		/// verifier is 0, or an XLUnicodeString otherwise. Bytes left over up to Size are skipped.
		/// For example, Size 20 with a string Length of 12 gives 20 - 4 - 12 = 4 skipped bytes.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			ReadonlyRecommended = reader.ReadInt16() != 0;
			PasswordVerifier = reader.ReadInt16();
			int bytesToRead = Size - 4;
			if (PasswordVerifier == 0) {
				reader.ReadInt16();
				// Assigns the field directly, bypassing the UserName setter, which would turn the
				// empty string into a space.
				userName.Value = string.Empty;
				bytesToRead -= 2; 
			}
			else {
				// Replaces the field with a new string object rather than filling the existing
				// one.
				userName = XLUnicodeString.FromStream(reader);
				bytesToRead -= userName.Length;
			}
			if (bytesToRead > 0)
				reader.ReadBytes(bytesToRead);
		}
		/// <summary>
		/// Mirrors ReadCore and matches GetSize: a zero placeholder when there is no verifier,
		/// otherwise the string.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((short)(ReadonlyRecommended ? 1 : 0));
			writer.Write(PasswordVerifier);
			if (PasswordVerifier == 0)
				writer.Write((short)0);
			else
				userName.Write(writer);
		}
		/// <summary>
		/// Credentials are always replaced, with an empty set when the verifier is 0. The user name
		/// is copied only when a verifier is present.
		/// </summary>
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			WorkbookSharingOptions sharing = contentBuilder.DocumentModel.Properties.FileSharing;
			sharing.ReadonlyRecommended = ReadonlyRecommended;
			ProtectionCredentials credentials = new ProtectionCredentials();
			if (PasswordVerifier != 0) {
				// The ushort cast keeps the bit pattern, so a stored -1 becomes 65535.
				ProtectionByPasswordVerifier verifier = new ProtectionByPasswordVerifier((ushort)PasswordVerifier);
				credentials.RegisterPasswordVerifier(verifier);
				if (!string.IsNullOrEmpty(UserName))
					sharing.UserName = UserName;
			}
			sharing.Credentials = credentials;
		}
		protected override short GetSize() {
			// 6 bytes is the flag, the verifier and the two-byte placeholder, each two bytes long.
			if (PasswordVerifier == 0)
				return 6;
			else
				return (short)(userName.Length + 4);
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
#endregion

#region #Xnum
namespace CYMENEX.SyvoRia.Import.Xls {
	#region Xnum
	/// <summary>
	/// Wraps one double that BinaryReader/BinaryWriter store in a fixed 8 bytes.
	/// </summary>
	public class Xnum {
		#region Fields
		const int fixedSize = 8;
		#endregion
		public double Value { get; set; }
		public int Length { get { return fixedSize; } }
		public void Read(BinaryReader reader) {
			Value = reader.ReadDouble();
		}
		public void Write(BinaryWriter writer) {
			writer.Write(Value);
		}
	}
	#endregion
}
#endregion

#region #XlsColorsHelpers
namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsLongRGB class
	/// <summary>
	/// Colors are a 32-bit int with red in the low byte, then green, then blue. For example,
	/// 0x00336699 reads as red 0x99, green 0x66 and blue 0x33. The top byte is ignored on read and
	/// written as zero.
	/// </summary>
	public static class XlsLongRGB {
		#region Fields
		const int RedMask = 0xFF;
		const int GreenMask = 0xFF00;
		const int BlueMask = 0xFF0000;
		const int GreenShift = 8;
		const int BlueShift = 16;
		const int MaxColorComponentValue = 255;
		#endregion
		#region Public
		public static Color FromStream(XlReader reader) {
			int value = reader.ReadInt32();
			int red = value & RedMask;
			int green = (value & GreenMask) >> GreenShift;
			int blue = (value & BlueMask) >> BlueShift;
			// Alpha is forced to fully opaque, because the stored value carries no alpha.
			return DXColor.FromArgb(MaxColorComponentValue, red, green, blue); 
		}
		public static void Write(BinaryWriter writer, Color color) {
			int value = ArgbToValue(color.R, color.G, color.B);
			writer.Write(value);
		}
		#endregion
		#region Private Methods
		static int ArgbToValue(byte red, byte green, byte blue) {
			// Each component is a byte, so the shifted sum never reaches the top byte and cannot
			// overflow.
			return red + (green << 8) + (blue << 16);
		}
		#endregion
	}
	#endregion
}
#endregion

#region #XlsTextAlignHelper
namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	/// Codes 4 and 7 are shared by both directions, as are 1, 2 and 3 with different meanings.
	/// Unknown codes fall back to Left or Top, so an input like 5 reads as Left and is written back
	/// as 1, not 5.
	/// </summary>
	public static class XlsTextAlignHelper {
		#region Fields
		const int Left = 1;
		const int Center = 2;
		const int Right = 3;
		const int Top = 1;
		const int Middle = 2;
		const int Bottom = 3;
		const int Justify = 4;
		const int Distributed = 7;
		#endregion
		public static XlHorizontalAlignment HorizontalTextToModelAlign(int align) {
			switch(align) {
				case Left:
					return XlHorizontalAlignment.Left;
				case Center:
					return XlHorizontalAlignment.Center;
				case Right:
					return XlHorizontalAlignment.Right;
				case Justify:
					return XlHorizontalAlignment.Justify;
				case Distributed:
					return XlHorizontalAlignment.Distributed;
				default:
					return XlHorizontalAlignment.Left;
			}
		}
		public static XlVerticalAlignment VerticalTextToModelAlign(int align) {
			switch(align) {
				case Top:
					return XlVerticalAlignment.Top;
				// Vertical code 2 maps to the model's Center, and ModelAlignToVerticalText maps it
				// back to 2.
				case Middle:
					return XlVerticalAlignment.Center;
				case Bottom:
					return XlVerticalAlignment.Bottom;
				case Justify:
					return XlVerticalAlignment.Justify;
				case Distributed:
					return XlVerticalAlignment.Distributed;
				default:
					return XlVerticalAlignment.Top;
			}
		} 
		public static int ModelAlignToHorizontalText(XlHorizontalAlignment align) {
			switch(align) {
				case XlHorizontalAlignment.Left:
					return Left;
				case XlHorizontalAlignment.Center:
					return Center;
				case XlHorizontalAlignment.Right:
					return Right;
				case XlHorizontalAlignment.Justify:
					return Justify;
				case XlHorizontalAlignment.Distributed:
					return Distributed;
				// Any model value outside the five listed is written as the Left code.
				default:
					return Left;
			}
		}
		public static int ModelAlignToVerticalText(XlVerticalAlignment align) {
			switch(align) {
				case XlVerticalAlignment.Top:
					return Top;
				case XlVerticalAlignment.Center:
					return Middle;
				case XlVerticalAlignment.Bottom:
					return Bottom;
				case XlVerticalAlignment.Justify:
					return Justify;
				case XlVerticalAlignment.Distributed:
					return Distributed;
				default:
					return Top;
			}
		} 
	}
}
#endregion

#region #XlsWorkbookImportCommands
namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	/// Builds a new WorkbookWindowProperties and appends it to the model list, so each window
	/// record adds one entry. XlsCommandBeginOfSubstream clears that list when workbook globals
	/// start.
	/// </summary>
	public class XlsCommandWorkbookWindowInformation : XlsCommandContentBase {
		#region Properties
		public XlsContentWorkbookWindow Content { get { return content; } }
		#endregion
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			WorkbookWindowProperties wnd = new WorkbookWindowProperties(contentBuilder.DocumentModel);
			// The finally block makes EndUpdate run even if a setter throws partway through.
			wnd.BeginUpdate();
			try {
				wnd.HorizontalPosition = content.HorizontalPosition;
				wnd.VerticalPosition = content.VerticalPosition;
				wnd.WidthInTwips = content.WidthInTwips;
				wnd.HeightInTwips = content.HeightInTwips;
				wnd.Minimized = content.IsMinimized;
				wnd.ShowHorizontalScroll = content.HorizontalScrollDisplayed;
				wnd.ShowVerticalScroll = content.VerticalScrollDisplayed;
				wnd.ShowSheetTabs = content.SheetTabsDisplayed;
				// The stored flag is negative, so it is inverted before it is assigned.
				wnd.AutoFilterDateGrouping = !content.NoAutoFilterDateGrouping;
				// Very-hidden takes precedence when both hidden flags are set.
				if(content.IsVeryHidden)
					wnd.Visibility = SheetVisibleState.VeryHidden;
				else if(content.IsHidden)
					wnd.Visibility = SheetVisibleState.Hidden;
				else
					wnd.Visibility = SheetVisibleState.Visible;
				wnd.SelectedTabIndex = content.SelectedTabIndex;
				wnd.FirstDisplayedTabIndex = content.FirstDisplayedTabIndex;
				wnd.SelectedTabsCount = content.SelectedTabsCount;
				wnd.TabRatio = content.TabRatio;
			}
			finally {
				wnd.EndUpdate();
			}
			contentBuilder.DocumentModel.Properties.WorkbookWindowPropertiesList.Add(wnd);
		}
		readonly XlsContentWorkbookWindow content = new XlsContentWorkbookWindow();
		public override IXlsCommand GetInstance() {
			return this;
		}
		protected override IXlsContent GetContent() {
			return content;
		}
	}
}
#endregion

#region #XlsRowRecords
namespace CYMENEX.SyvoRia.Import.Xls {
	#region IndexRecordStub
	/// <summary>
	/// Write only remembers the stream position and seeks forward GetSize bytes to reserve space.
	/// ReplaceStub later seeks back there, writes the real index record and restores the position.
	/// Write must run before ReplaceStub, because offset is set only in Write. The real record must
	/// be the same size as the stub.
	/// </summary>
	public class IndexRecordStub : XlsContentIndex {
		#region Fields
		readonly int rowBlocksCount;
		long offset = 0;
		#endregion
		public IndexRecordStub(int rowBlocksCount) {
			this.rowBlocksCount = rowBlocksCount;
		}
		public void ReplaceStub(BinaryWriter writer, XlsContentIndex indexRecord) {
			long savedPosition = writer.BaseStream.Position;
			writer.BaseStream.Seek(offset, SeekOrigin.Begin);
			indexRecord.Write(writer);
			writer.BaseStream.Seek(savedPosition, SeekOrigin.Begin);
		}
		public override void Write(BinaryWriter writer) {
			offset = writer.BaseStream.Position;
			writer.BaseStream.Seek(GetSize(), SeekOrigin.Current);
		}
		public override int GetSize() {
			const int constSize = 16;
			// 16 fixed bytes plus 4 per row block, so 3 blocks reserve 28 bytes.
			return constSize + rowBlocksCount * 4;
		}
	}
	#endregion
}
#endregion

#region #FutureRecordHeaders
namespace CYMENEX.SyvoRia.Import.Xls {
	public class FutureRecordHeaderOld : FutureRecordHeaderFlagsBase {
		public static FutureRecordHeaderOld FromStream(XlReader reader) {
			FutureRecordHeaderOld header = new FutureRecordHeaderOld();
			header.Read(reader);
			return header;
		}
		/// <summary>
		/// Four bytes; FutureRecordHeaderRef reports 12 because it also carries a cell range.
		/// </summary>
		public override short GetSize() {
			return 4;
		}
	}
	public class FutureRecordHeaderRef : FutureRecordHeaderFlagsBase {
		CellRangeInfo range = new CellRangeInfo();
		public static FutureRecordHeaderRef FromStream(XlReader reader) {
			FutureRecordHeaderRef header = new FutureRecordHeaderRef();
			header.Read(reader);
			return header;
		}
		/// <summary>
		/// Sets RangeOfCells so the header is marked as carrying the range.
		/// </summary>
		public static FutureRecordHeaderRef Create(CellRangeInfo cellRangeInfo, short recordTypeId) {
			FutureRecordHeaderRef header = new FutureRecordHeaderRef();
			header.Range = cellRangeInfo;
			header.RangeOfCells = true;
			header.RecordTypeId = recordTypeId;
			return header;
		}
		/// <summary>
		/// A null assignment becomes an empty range, so WriteCore always has a range to write.
		/// </summary>
		protected internal CellRangeInfo Range { get { return range; } set { range = value == null ? new CellRangeInfo() : value; } }
		protected override void ReadCore(XlReader reader) {
			base.ReadCore(reader);
			Ref8U refu = Ref8U.FromStream(reader);
			range = refu.CellRangeInfo;
		}
		protected override void WriteCore(BinaryWriter writer) {
			base.WriteCore(writer);
			Ref8U refu = new Ref8U();
			refu.CellRangeInfo = range;
			refu.Write(writer);
		}
		public override short GetSize() {
			return 12;
		}
	}
	/// <summary>
	/// Maps record type codes to header types. Create calls the parameterless constructor and
	/// stamps the code. FromStream invokes the type's public static FromStream(XlReader). Both
	/// return null for unknown codes and for any exception they catch.
	/// </summary>
	public static class XlsFutureRecordHeaderFactory {
		static readonly Dictionary<int, Type> products;
		static XlsFutureRecordHeaderFactory() {
			products = new Dictionary<int, Type>();
			Initialize();
		}
		static void Initialize() {
			AddProduct(0x0812, typeof(FutureRecordHeaderOld));
			// Two codes map to the same FutureRecordHeader type, and Create records which code was
			// used in RecordTypeId.
			AddProduct(0x0875, typeof(FutureRecordHeader));
			AddProduct(0x087F, typeof(TableFutureRecordHeader));
			AddProduct(0x089F, typeof(FutureRecordHeader));
		}
		static void AddProduct(int typeCode, Type prodType) {
			// Dictionary.Add throws on a duplicate code, which would make the static constructor
			// fail.
			products.Add(typeCode, prodType);
		}
		public static FutureRecordHeaderBase Create(short typeCode) {
			try {
				if (!products.ContainsKey(typeCode))
					return null;
				 Type productType = products[typeCode];
				 ConstructorInfo constructor = productType.GetConstructor(EmptyArray<Type>.Instance);
				 // A missing parameterless constructor, or a type that is not a
				 // FutureRecordHeaderBase, fails in the next lines and ends in the catch, which
				 // returns null.
				 FutureRecordHeaderBase product = constructor.Invoke(EmptyArray<object>.Instance) as FutureRecordHeaderBase;
				 product.RecordTypeId = typeCode;
				 return product;
			}
			catch {
			}
			return null;
		}
		public static FutureRecordHeaderBase FromStream(short typeCode, XlReader reader) {
			Guard.ArgumentNotNull(reader, "reader");
			try {
				if (!products.ContainsKey(typeCode))
					return null;
				Type productType = products[typeCode];
				// If the type declares no public static FromStream taking an XlReader, the method
				// returns null without reading.
				MethodInfo info = productType.GetMethod("FromStream", new Type[] { typeof(XlReader) });
				if (info != null && info.IsStatic)
					return info.Invoke(null, new object[] { reader }) as FutureRecordHeaderBase;
			}
			catch {
			}
			return null;
		}
	}
}
#endregion

#region #XlsWorkbookImportContentCommands
namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsCommandEmpty
	/// <summary>
	/// Skips Size payload bytes on read, does nothing on execute and writes nothing.
	/// XlsCommandInterfaceEnd inherits this.
	/// </summary>
	public class XlsCommandEmpty : XlsCommandBase {
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			reader.Seek(Size, SeekOrigin.Current);
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
		}
		protected override void WriteCore(BinaryWriter writer) {
			return;
		}
		protected override short GetSize() {
			return 0;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandBeginOfSubstream
	public class XlsCommandBeginOfSubstream : XlsCommandContentBase {
		protected internal const short BeginOfStreamCode = 0x809;
		/// <summary>
		/// Build versions below this floor are stored as the floor, so 10000 becomes "12903".
		/// </summary>
		const short MinBuildVersion = 12903;
		readonly XlsContentBeginOfSubstream content = new XlsContentBeginOfSubstream();
		public XlsSubstreamType SubstreamType {
			get { return content.SubstreamType; }
			protected internal set { content.SubstreamType = value; }
		}
		public int FileHistoryFlags {
			get { return content.FileHistoryFlags; }
			protected internal set { content.FileHistoryFlags = value; }
		}
		public short BuildVersion {
			get { return content.BuildVersion; }
			protected internal set { content.BuildVersion = value; }
		}
		/// <summary>
		/// DetectBIFFVersion and StartContent run first, so ContentType already reflects this
		/// substream when it is tested below. Clearing the window list lets this substream's window
		/// records replace any earlier ones.
		/// </summary>
		public override void Execute(XlsContentBuilder contentBuilder) {
			contentBuilder.DetectBIFFVersion(content.BiffVersion);
			contentBuilder.StartContent(SubstreamType);
			contentBuilder.LastSavedExcelVersion = content.LastSavedApplicationVersion;
			if (contentBuilder.ContentType == XlsContentType.WorkbookGlobals) {
				contentBuilder.DocumentModel.Properties.WorkbookWindowPropertiesList.Clear();
				SetBuildVersion(contentBuilder);
			}
			if (contentBuilder.ContentType == XlsContentType.Sheet)
				contentBuilder.ClearConditionalFormats();
		}
		void SetBuildVersion(XlsContentBuilder contentBuilder) {
			if (BuildVersion < MinBuildVersion)
				contentBuilder.DocumentModel.Properties.FileVersion.BuildVersion = MinBuildVersion.ToString();
			else
				contentBuilder.DocumentModel.Properties.FileVersion.BuildVersion = BuildVersion.ToString();
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
		protected override IXlsContent GetContent() {
			return content;
		}
	}
	#endregion
	#region XlsCommandEndOfSubstream
	public class XlsCommandEndOfSubstream : XlsCommandBase {
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			return;
		}
		/// <summary>
		/// Finalizes data gathered during the substream for its content type. EndContent runs for
		/// every type, including types not listed in the switch.
		/// </summary>
		public override void Execute(XlsContentBuilder contentBuilder) {
			switch (contentBuilder.ContentType) {
				case XlsContentType.WorkbookGlobals:
					contentBuilder.StyleSheet.RegisterTheme();
					contentBuilder.StyleSheet.RegisterStyles();
					contentBuilder.RegisterDefinedNames();
					contentBuilder.ClearDataCollectors();
					break;
				case XlsContentType.Sheet:
					contentBuilder.CreateDrawingObjects();
					contentBuilder.CreateHeaderFooterPictures();
					contentBuilder.CreateNotes();
					contentBuilder.CreateSelection();
					contentBuilder.RegisterConditionalFormats();
					contentBuilder.CleanupIncompliantSharedFormulas();
					contentBuilder.ClearDataCollectors();
					contentBuilder.SetupSheetProtection();
					contentBuilder.CheckTableNames();
					contentBuilder.GenerateMissingFieldsUsageInPivotHierarchies();
					break;
				case XlsContentType.Chart:
					ChartExecutionCore(contentBuilder);
					break;
				case XlsContentType.ChartSheet:
					ChartExecutionCore(contentBuilder);
					contentBuilder.CreateHeaderFooterPictures();
					break;
			}
			contentBuilder.EndContent();
		}
		static void ChartExecutionCore(XlsContentBuilder contentBuilder) {
			// The chart data cache is set up before CurrentChart is cleared.
			contentBuilder.SetupChartDataCache();
			contentBuilder.CurrentChart = null;
			contentBuilder.ClearDataCollectors();
		}
		protected override void WriteCore(BinaryWriter writer) {
			return;
		}
		protected override short GetSize() {
			return 0;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandInterfaceHeader
	public class XlsCommandInterfaceHeader : XlsCommandEncodingBase {
		/// <summary>
		/// The code page is read with ReadNotCryptedInt16 and only when the record has a payload. A
		/// zero-size record leaves Encoding unchanged.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			if (Size > 0)
				Encoding = DXEncoding.GetEncodingFromCodePage(reader.ReadNotCryptedInt16());
		}
		/// <summary>
		/// The encoding read here is not applied to the options, unlike XlsCommandEncoding.
		/// </summary>
		public override void Execute(XlsContentBuilder contentBuilder) {
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandAddDelMenuItems
	public class XlsCommandAddDelMenuItems : XlsCommandBase {
		byte addMenuItemsCount;
		byte delMenuItemsCount;
		public byte AddMenuItemsCount { get { return addMenuItemsCount; } protected internal set { addMenuItemsCount = value; } }
		public byte DelMenuCount { get { return delMenuItemsCount; } protected internal set { delMenuItemsCount = value; } }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			// The two counts are read only when the payload is exactly 2 bytes. Other non-zero
			// sizes are skipped whole and leave both counts at 0.
			if (Size == 2) {
				addMenuItemsCount = reader.ReadByte();
				delMenuItemsCount = reader.ReadByte();
			}
			else if (Size > 0)
				reader.ReadBytes((int)Size);
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
		}
		protected override void WriteCore(BinaryWriter writer) {
			// Always writes both count bytes, whatever size was read.
			writer.Write(addMenuItemsCount);
			writer.Write(delMenuItemsCount);
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandInterfaceEnd
	public class XlsCommandInterfaceEnd : XlsCommandEmpty {
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandEncoding
	public class XlsCommandEncoding : XlsCommandEncodingBase {
		public override void Execute(XlsContentBuilder contentBuilder) {
			// Sets the encoding the builder's options use from this record on.
			contentBuilder.Options.ActualEncoding = this.Encoding;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandSheetIdTable
	public class XlsCommandSheetIdTable : XlsCommandContentBase {
		readonly XlsContentSheetIdTable content = new XlsContentSheetIdTable();
		public List<int> SheetIdTable { get { return content.SheetIdTable; } }
		/// <summary>
		/// Appends in record order without clearing first, so repeated records add to the model's
		/// table.
		/// </summary>
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			int count = SheetIdTable.Count;
			for (int i = 0; i < count; i++) {
				contentBuilder.DocumentModel.Properties.SheetIdTable.Add(SheetIdTable[i]);
			}
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
		protected override IXlsContent GetContent() {
			return content;
		}
	}
	#endregion
	#region XlsCommandBuiltInFunctionGroupCount
	public class XlsCommandBuiltInFunctionGroupCount : XlsCommandShortPropertyValueBase {
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.Properties.BuiltInFunctionGroupCount = Value;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandOleObjectSize
	public class XlsCommandOleObjectSize : XlsCommandBase {
		public CellRangeInfo Range { get; set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			// The leading ushort is read and discarded, and WriteCore writes it as 0.
			reader.ReadUInt16();
			int firstRow = reader.ReadUInt16();
			int lastRow = reader.ReadUInt16();
			int firstColumn = reader.ReadByte();
			int lastColumn = reader.ReadByte();
			// CellPosition takes the column first, then the row.
			Range = new CellRangeInfo(new CellPosition(firstColumn, firstRow), new CellPosition(lastColumn, lastRow));
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			contentBuilder.OleObjectRange = Range;
		}
		/// <summary>
		/// Eight bytes in all: 0, two ushort rows and two byte columns. A null Range writes zeros.
		/// Columns above 255 are truncated by the byte cast, so 300 becomes 44.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((UInt16)0);
			if (Range != null) {
				writer.Write((UInt16)Range.First.Row);
				writer.Write((UInt16)Range.Last.Row);
				writer.Write((byte)Range.First.Column);
				writer.Write((byte)Range.Last.Column);
			}
			else {
				writer.Write((UInt16)0);
				writer.Write((UInt16)0);
				writer.Write((byte)0);
				writer.Write((byte)0);
			}
		}
		protected override short GetSize() {
			return 8;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsCommandWindowsProtected
	public class XlsCommandWindowsProtected : XlsCommandBoolPropertyBase {
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			// Copies the record's boolean into the workbook protection's LockWindows setting.
			contentBuilder.DocumentModel.Properties.Protection.LockWindows = Value;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
#endregion
