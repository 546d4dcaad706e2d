/*
 * Reads and writes the binary workbook records for slicers, slicer caches, slicer styles, the
 * colour palette and table-style defaults. Each Begin command's CreateFactory maps child record
 * numbers to command types, so a parse walks nested blocks until the record mapped to
 * XlsbEndCommand closes the current level. For each record, ReadCore fills the command's
 * properties from the stream. Execute or Initialize then applies those values to the document
 * model through XlsbContentBuilder, whose shared state (CurrentSlicerCacheInfo, ColorPaletteIndex,
 * the last added slicer style) ties sibling and child records together. WriteCore mirrors ReadCore
 * field by field, and GetSize must match the bytes WriteCore emits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Externals;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.OpenXml;
using CYMENEX.SyvoRia.Utils;
using XlsDifferentialFormatInfoAdapter = CYMENEX.SyvoRia.Internal.XlsDifferentialFormatInfoAdapter;


namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginTableSlicerCacheCommand
	/// <summary>
	/// Attaches a table-based slicer cache to the slicer cache currently being imported, linking it
	/// to one column of a table found by its id. Record 2078 ends the block.
	/// </summary>
	public class XlsbBeginTableSlicerCacheCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(2078, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// Holds the column id used to find the column within the table's Columns, not the column's
		/// position in that list.
		/// </summary>
		public int Column { get; set; }
		public int TableId { get; set; }
		public SlicerCacheSortOrder SortOrder { get; set; }
		public SlicerCacheCrossFilter CrossFilter { get; set; }
		public bool CustomListSort { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Skips four leading bytes; WriteCore writes a zero Int32 in the same place, so both
			// directions stay aligned.
			reader.Seek(4, SeekOrigin.Current);
			Column = reader.ReadInt32();
			TableId = reader.ReadInt32();
			byte cache = reader.ReadByte();
			// Sort order is stored one higher than the enum value in the low two bits, so bits 01
			// give enum value 0 and bits 10 give 1; WriteCore adds the 1 back. For example, byte
			// 0x16 gives SortOrder 1, CrossFilter 1 ((0x16 >> 2) & 3 = 1) and CustomListSort true
			// (bit 0x10 set).
			SortOrder = (SlicerCacheSortOrder)((cache & 0x03) - 1);
			CrossFilter = (SlicerCacheCrossFilter)((cache >> 2) & 0x03);
			CustomListSort = (cache & 0x10) != 0;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Requires that the table with this id was already registered in TableIdsTable and
			// that CurrentSlicerCacheInfo was set by the enclosing slicer cache record. If no
			// column matches the id, Find returns null and that null is passed into the
			// TableSlicerCache.
			Table table = contentBuilder.Importer.TableIdsTable[TableId];
			TableColumn column = table.Columns.Find(x => x.Id == Column);
			ImportSlicerCacheInfo info = contentBuilder.CurrentSlicerCacheInfo;
			info.TableCache = new TableSlicerCache(info.Name, column);
			info.TableCache.SortOrder = SortOrder;
			info.TableCache.CrossFilter = CrossFilter;
			info.TableCache.CustomListSort = CustomListSort;
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write(Column);
			writer.Write(TableId);
			byte b = 0;
			b |= (byte)((int)SortOrder + 1);
			b |= (byte)((byte)CrossFilter << 2);
			if(CustomListSort)
				b |= 0x10;
			writer.Write(b);
		}
		/// <summary>
		/// Four reserved bytes plus the Column and TableId Int32 values and one flag byte give 13.
		/// </summary>
		protected override int GetSize() {
			return 13;
		}
	}
	#endregion
	#region XlsbSlicerCacheHideItemWithNoDataCommand
	/// <summary>
	/// Marks the current slicer cache as hiding items with no data. For OLAP caches it also carries
	/// the list of hidden level entries.
	/// </summary>
	public class XlsbSlicerCacheHideItemWithNoDataCommand : XlsbCommandBase {
		public bool IsNotOlap { get; set; }
		public OlapSlicerHiddenItemsWithNoData OlapItems { get; set; }
		public override IXlsbCommand GetInstance() {
			// Unlike most commands here, returns a fresh instance, so each record gets its own
			// property state.
			return new XlsbSlicerCacheHideItemWithNoDataCommand();
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			// Whether the payload holds a level list depends only on the type of the current cache
			// data. An OLAP cache data reads a count followed by that many level entries; any
			// other cache skips one Int32.
			bool olap = ((contentBuilder.CurrentSlicerCacheInfo.Data as OlapSlicerCacheData) != null);
			// The flag is set while reading, not in Execute, because the record's presence alone
			// means the option is on.
			contentBuilder.CurrentSlicerCacheInfo.HideItemsWithNoData = true;
			if(olap) {
				int count = reader.ReadInt32();
				OlapSlicerHiddenItemsWithNoData collection = (contentBuilder.CurrentSlicerCacheInfo.Data as OlapSlicerCacheData).HiddenItems;
				for(int i = 0; i < count; i++)
					collection.Add(SlicerCacheLevelData.FromStream(reader));
			} else
				reader.Seek(4, SeekOrigin.Current);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			// The non-OLAP form writes the Int32 value 1 where the OLAP form writes the item
			// count. Each OLAP item is written as its Int32 Count followed by its UniqueName as a
			// wide string.
			if(IsNotOlap) {
				writer.Write(1);
			} else {
				writer.Write(OlapItems.Count);
				XLWideString wideString = new XLWideString();
				foreach(OlapSlicerHiddenItemWithNoData item in OlapItems) {
					wideString.Value = item.UniqueName;
					writer.Write(item.Count);
					wideString.Write(writer);
				}
			}
		}
		/// <summary>
		/// Eight bytes cover the reserved Int32 and the count (or the constant 1). Each OLAP item
		/// adds 4 for its Count plus the encoded string size. For example, two items whose strings
		/// encode to 10 and 14 bytes give 8 + 14 + 18 = 40.
		/// </summary>
		protected override int GetSize() {
			int size = 8;
			if(!IsNotOlap) {
				XLWideString wideString = new XLWideString();
				foreach(OlapSlicerHiddenItemWithNoData item in OlapItems) {
					wideString.Value = item.UniqueName;
					size += 4 + wideString.Size;
				}
			}
			return size;
		}
	}
	#endregion
	#region XlsbSlicerInitialCommand
	/// <summary>
	/// Entry block whose only mapped child is record 1115, which opens the slicer list.
	/// </summary>
	class XlsbSlicerInitialCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1115, typeof(XlsbBeginSlicersCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginSlicersCommand (1115)
	/// <summary>
	/// Lists slicers: each 1083 record begins one slicer, and 1116 closes the list.
	/// </summary>
	public class XlsbBeginSlicersCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1083, typeof(XlsbBeginSlicerCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(1116, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginSlicerCommand (1083)
	/// <summary>
	/// Describes a single slicer placed on the current worksheet and bound to a slicer cache by
	/// name.
	/// </summary>
	public class XlsbBeginSlicerCommand : XlsbBeginCommand {
		XLWideString slicerName = new XLWideString();
		XLWideString slicerCacheName = new XLWideString();
		XLWideString caption = new XLWideString();
		XLWideString style = new XLWideString();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1084, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool CaptionVisible { get; set; }
		public bool HasCaption { get; set; }
		public bool HasStyle { get; set; }
		public bool LockedPosition { get; set; }
		public int StartSlicerItemIndex { get; set; }
		public int ColumnCount { get; set; }
		public int OlapLevel { get; set; }
		public int RowHeight { get; set; }
		public string SlicerName {
			get { return slicerName.Value; }
			set { slicerName.Value = value; }
		}
		public string SlicerCacheName {
			get { return slicerCacheName.Value; }
			set { slicerCacheName.Value = value; }
		}
		public string Caption {
			get { return caption.Value; }
			set { caption.Value = value; }
		}
		public string Style {
			get { return style.Value; }
			set { style.Value = value; }
		}
		/// <summary>
		/// Replaces the four string holders before the shared instance is reused. Otherwise a
		/// slicer whose caption or style flag is clear would still expose the previous slicer's
		/// Caption or Style through the properties.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			slicerName = new XLWideString();
			slicerCacheName = new XLWideString();
			caption = new XLWideString();
			style = new XLWideString();
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Flag bits: 0x01 caption visible, 0x02 caption present, 0x04 style present, 0x08
			// position locked. The caption and style strings exist in the stream only when their
			// bits are set, so the flags decide how many strings follow.
			byte b = reader.ReadByte();
			CaptionVisible = (b & 0x01) != 0;
			HasCaption = (b & 0x02) != 0;
			HasStyle = (b & 0x04) != 0;
			LockedPosition = (b & 0x08) != 0;
			StartSlicerItemIndex = reader.ReadInt32();
			// The column count read from the stream is passed through ValueInRange with bounds 1
			// and 20000 before it is kept.
			ColumnCount = ValueInRange(reader.ReadInt32(), 1, 20000);
			OlapLevel = reader.ReadInt32();
			RowHeight = reader.ReadInt32();
			slicerName.Read(reader);
			// The slicer name is decoded once after reading. Execute uses that decoded value as
			// the model slicer's name.
			SlicerName = EscapedStringHelper.DecodeString(SlicerName);
			slicerCacheName.Read(reader);
			if(HasCaption)
				caption.Read(reader);
			if(HasStyle)
				style.Read(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			byte b = 0;
			if(CaptionVisible)
				b |= 0x01;
			if(HasCaption)
				b |= 0x02;
			if(HasStyle)
				b |= 0x04;
			if(LockedPosition)
				b |= 0x08;
			writer.Write(b);
			writer.Write(StartSlicerItemIndex);
			writer.Write(ColumnCount);
			writer.Write(OlapLevel);
			writer.Write(RowHeight);
			slicerName.Write(writer);
			slicerCacheName.Write(writer);
			if(HasCaption)
				caption.Write(writer);
			if(HasStyle)
				style.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// The cache is looked up by name, so its slicer cache record must already have been
			// imported into DocumentModel.SlicerCaches.
			SlicerCache cache = contentBuilder.DocumentModel.SlicerCaches[SlicerCacheName];
			Slicer slicer = new Slicer(SlicerName, cache);
			if(HasCaption)
				slicer.Caption = Caption;
			slicer.StartItem = StartSlicerItemIndex;
			slicer.ColumnCount = ColumnCount;
			slicer.ShowCaption = CaptionVisible;
			if(HasStyle)
				slicer.StyleName = Style;
			slicer.Locked = LockedPosition;
			slicer.RowHeight = RowHeight;
			// OlapLevel is applied only when the cache is a pivot slicer cache whose data is OLAP;
			// for table caches and non-OLAP pivot caches the read value is ignored.
			var pivotCache = cache as PivotSlicerCache;
			if(pivotCache != null && (pivotCache.Data as OlapSlicerCacheData) != null)
				slicer.OlapLevel = OlapLevel;
			contentBuilder.CurrentWorksheet.Slicers.Add(slicer);
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			// Seventeen bytes are the flag byte plus four Int32 values. Optional strings count
			// only when their flag is set, which matches WriteCore.
			return 17 + slicerName.Size + slicerCacheName.Size + (HasCaption ? caption.Size : 0) + (HasStyle ? style.Size : 0);
		}
	}
	#endregion
	#region XlsbBeginColorPaletteCommand
	/// <summary>
	/// Colour palette block holding an indexed colour list (565) and a most-recently-used colour
	/// list (569); 474 closes it.
	/// </summary>
	public class XlsbBeginColorPaletteCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(565, typeof(XlsbBeginIndexedColorsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(569, typeof(XlsbBeginMRUColorsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(474, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginIndexedColorsCommand (565)
	public class XlsbBeginIndexedColorsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(475, typeof(XlsbIndexedColorCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(566, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// Restarts the palette position at 0 so each indexed colour record that follows fills the
		/// next slot from the beginning.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.ColorPaletteIndex = 0;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbIndexedColorCommand (475)
	/// <summary>
	/// One palette entry stored as red, green and blue bytes plus one padding byte.
	/// </summary>
	public class XlsbIndexedColorCommand : XlsbCommandBase {
		public byte Red { get; set; }
		public byte Green { get; set; }
		public byte Blue { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Red = reader.ReadByte();
			Green = reader.ReadByte();
			Blue = reader.ReadByte();
			// The fourth byte is read and dropped; WriteCore writes it as zero.
			reader.ReadByte();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Red);
			writer.Write(Green);
			writer.Write(Blue);
			writer.Write((byte)0);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Uses the shared position and then advances it, so records land in palette slots in
			// stream order. For example, the third colour record writes slot 2.
			contentBuilder.DocumentModel.StyleSheet.Palette[contentBuilder.ColorPaletteIndex++] = DXColor.FromArgb(Red, Green, Blue);
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			return 4;
		}
	}
	#endregion
	#region XlsbBeginMRUColorsCommand (569)
	public class XlsbBeginMRUColorsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(572, typeof(XlsbMRUColorCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(570, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbMRUColorCommand (572)
	/// <summary>
	/// One recently used colour, read through BrtColor and kept as its RGB value.
	/// </summary>
	public class XlsbMRUColorCommand : XlsbCommandBase {
		public Color Color { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Color = BrtColor.FromStream(reader, false).Rgb;
		}
		protected override void WriteCore(BinaryWriter writer) {
			BrtColor.WriteColor(writer, ColorModelInfo.Create(Color));
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			List<Color> colors = contentBuilder.DocumentModel.StyleSheet.CustomColors;
			// Adds the colour only if it is not already in the custom colours, so repeated records
			// leave one entry.
			if(!colors.Contains(Color))
				colors.Add(Color);
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			return BrtColor.GetSize();
		}
	}
	#endregion
	#region XlsbBeginStyleSheetCommandExt14
	/// <summary>
	/// Extended style sheet block whose only mapped content is the slicer styles list (1142); 1132
	/// closes it.
	/// </summary>
	public class XlsbBeginStyleSheetCommandExt14 : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1142, typeof(XlsbBeginSlicerStylesCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(1132, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginSlicerStylesCommand (1142)
	/// <summary>
	/// Slicer styles list that carries the default slicer style name and contains one 1128 record
	/// per style.
	/// </summary>
	public class XlsbBeginSlicerStylesCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1128, typeof(XlsbBeginSlicerStyleCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(1143, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		readonly XLWideString defaultSlicer = new XLWideString();
		public string DefaultSlicerStyleName {
			get { return defaultSlicer.Value; }
			set { defaultSlicer.Value = value; }
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			defaultSlicer.Read(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			defaultSlicer.Write(writer);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Uses the name filled by ReadCore, so it has an effect only after the record body has
			// been read.
			contentBuilder.DocumentModel.StyleSheet.SlicerStyles.DefaultSlicerStyleName = DefaultSlicerStyleName;
		}
		protected override int GetSize() {
			return 4 + defaultSlicer.Size;
		}
	}
	#endregion
	#region XlsbBeginSlicerStyleCommand (1128)
	/// <summary>
	/// Starts one named slicer style and adds it to the style sheet. Its element records
	/// (1144/1130) then attach to it.
	/// </summary>
	public class XlsbBeginSlicerStyleCommand : XlsbBeginCommand {
		readonly XLWideString slicerName = new XLWideString();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1144, typeof(XlsbBeginSlicerStyleElementsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(1129, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public string SlicerStyleName {
			get { return slicerName.Value; }
			set { slicerName.Value = value; }
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			slicerName.Read(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			slicerName.Write(writer);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Adding the style here makes it the last entry in SlicerStyles, which is where the
			// element records that follow look for it.
			SlicerStyle style = new SlicerStyle(SlicerStyleName);
			contentBuilder.DocumentModel.StyleSheet.SlicerStyles.Add(style);
		}
		protected override int GetSize() {
			return 4 + slicerName.Size;
		}
	}
	#endregion
	#region XlsbBeginSlicerStyleElementsCommand (1144)
	public class XlsbBeginSlicerStyleElementsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1130, typeof(XlsbBeginSlicerStyleElementCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(1145, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginSlicerStyleElementCommand (1130)
	/// <summary>
	/// One slicer style element that pairs an element type with a differential format index.
	/// </summary>
	public class XlsbBeginSlicerStyleElementCommand : XlsbCommandBase {
		public SlicerStyleElementType Type { get; set; }
		public int DifferentialFormatIndex { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			Type = GetElementType(reader.ReadInt32());
			DifferentialFormatIndex = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write(GetElementTypeCode(Type));
			writer.Write(DifferentialFormatIndex);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			SlicerStyleElement element = new SlicerStyleElement() { Type = Type, DifferentialFormatIndex = DifferentialFormatIndex };
			SlicerStyleCollection styles = contentBuilder.DocumentModel.StyleSheet.SlicerStyles;
			// Appends the element to the last slicer style in the collection, which is the one
			// opened by the enclosing style record. At least one style must already have been
			// added.
			contentBuilder.DocumentModel.StyleSheet.SlicerStyles[styles.Count - 1].Elements.Add(element);
		}
		protected override int GetSize() {
			// Four reserved bytes plus two Int32 values.
			return 4 + 8;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		/// <summary>
		/// Codes 0x1C to 0x23 map to the eight element types in order. Any other code falls to the
		/// default branch and becomes UnselectedItemWithData.
		/// </summary>
		SlicerStyleElementType GetElementType(int code) {
			switch(code) {
				default:
				case 0x001C:
					return SlicerStyleElementType.UnselectedItemWithData;
				case 0x001D:
					return SlicerStyleElementType.UnselectedItemWithNoData;
				case 0x001E:
					return SlicerStyleElementType.SelectedItemWithData;
				case 0x001F:
					return SlicerStyleElementType.SelectedItemWithNoData;
				case 0x0020:
					return SlicerStyleElementType.HoveredUnselectedItemWithData;
				case 0x0021:
					return SlicerStyleElementType.HoveredSelectedItemWithData;
				case 0x0022:
					return SlicerStyleElementType.HoveredUnselectedItemWithNoData;
				case 0x0023:
					return SlicerStyleElementType.HoveredSelectedItemWithNoData;
			}
		}
		/// <summary>
		/// Inverse of GetElementType, so each type is written back to the code it was read from.
		/// For example, SelectedItemWithNoData is read from 0x1F and written as 0x1F.
		/// </summary>
		int GetElementTypeCode(SlicerStyleElementType type) {
			switch(type) {
				default:
				case SlicerStyleElementType.UnselectedItemWithData:
					return 0x1c;
				case SlicerStyleElementType.UnselectedItemWithNoData:
					return 0x1D;
				case SlicerStyleElementType.SelectedItemWithData:
					return 0x1E;
				case SlicerStyleElementType.SelectedItemWithNoData:
					return 0x1F;
				case SlicerStyleElementType.HoveredUnselectedItemWithData:
					return 0x20;
				case SlicerStyleElementType.HoveredSelectedItemWithData:
					return 0x21;
				case SlicerStyleElementType.HoveredUnselectedItemWithNoData:
					return 0x22;
				case SlicerStyleElementType.HoveredSelectedItemWithNoData:
					return 0x23;
			}
		}
	}
	#endregion
	#region XlsbBeginSlicerDifferentialFormats14s
	/// <summary>
	/// Block of slicer differential formats: each 1171 record is one format, and 1173 closes the
	/// block. The header holds the declared format count after four reserved bytes.
	/// </summary>
	public class XlsbBeginSlicerDifferentialFormats14s : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1171, typeof(XlsbSlicerDifferentialFormatCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(1173, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public int FormatsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			FormatsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write(FormatsCount);
		}
		protected override int GetSize() {
			return 4 + 4;
		}
	}
	#endregion
	#region XlsbSlicerDifferentialFormatCommand (1171)
	/// <summary>
	/// A differential format record preceded by four reserved bytes. Apart from those bytes,
	/// reading, writing and sizing are done by the base class.
	/// </summary>
	public class XlsbSlicerDifferentialFormatCommand : XlsbDifferentialFormattingCommand {
		public override IXlsbCommand GetInstance() {
			// Returns a new instance for each record, so the format state built by the base class
			// is not shared between records.
			return new XlsbSlicerDifferentialFormatCommand();
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			base.ReadCore(reader, contentBuilder);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Copies the parsed properties into Info through the adapter and sets the border
			// outline from NewBorders before Info is converted. The result is appended to
			// SlicerDifferentialFormats, so the list keeps the order in which the records appear.
			Properties.ApplyContent(new XlsDifferentialFormatInfoAdapter(Info));
			Info.BorderOutline = NewBorders;
			contentBuilder.Importer.DocumentModel.Cache.SlicerDifferentialFormats.Add(
				Info.GetDifferentialFormat(contentBuilder.StyleSheet)
			);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			base.WriteCore(writer);
		}
		protected override int GetSize() {
			return 4 + base.GetSize();
		}
	}
	#endregion
	#region XlsbTableStylesBeginCommand
	/// <summary>
	/// Table styles block that carries the default table and pivot style names; 510 records each
	/// describe one table style, and 509 closes the block.
	/// </summary>
	public class XlsbTableStylesBeginCommand : XlsbBeginCommand {
		XLNullableWideString defList;
		XLNullableWideString defPivot;
		public int TableStylesCount { get; set; }
		public string DefaultTableStyleName {
			// Returns an empty string when the holder is null. The setter creates the holder when
			// it is missing, so a null field never reaches the caller.
			get { return defList == null ? string.Empty : defList.Value; }
			set {
				if(defList == null)
					defList = new XLNullableWideString(value);
				else
					defList.Value = value;
			}
		}
		public string DefaultPivotTableStyleName {
			get { return defPivot == null ? string.Empty : defPivot.Value; }
			set {
				if(defPivot == null)
					defPivot = new XLNullableWideString(value);
				else
					defPivot.Value = value;
			}
		}
		/// <summary>
		/// Creates both holders up front so WriteCore and GetSize have something to write and
		/// measure even if ReadCore never runs.
		/// </summary>
		public XlsbTableStylesBeginCommand() {
			defList = new XLNullableWideString();
			defPivot = new XLNullableWideString();
		}
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(510, typeof(XlsbTableStyleCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(509, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			TableStylesCount = reader.ReadInt32();
			// Replaces the holders with whatever FromStream returns, so afterwards the getters
			// reflect the stream rather than the constructor's defaults.
			defList = XLNullableWideString.FromStream(reader);
			defPivot = XLNullableWideString.FromStream(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Applies both defaults to the style sheet. An absent name reaches the style sheet as
			// an empty string.
			contentBuilder.StyleSheet.SetDefaultTableStyleName(DefaultTableStyleName);
			contentBuilder.StyleSheet.SetDefaultPivotStyleName(DefaultPivotTableStyleName);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(TableStylesCount);
			defList.Write(writer);
			defPivot.Write(writer);
		}
		protected override int GetSize() {
			// Four bytes for the style count plus the encoded sizes of the two nullable strings,
			// matching WriteCore.
			return 4 + defList.Size + defPivot.Size;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
