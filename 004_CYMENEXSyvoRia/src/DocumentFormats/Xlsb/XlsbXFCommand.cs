/*
 * Decodes and encodes XLSB cell format (XF) records and differential formatting records, and
 * registers both in the builder's style sheet. An XF record carries indices into the number
 * format, font, fill and border lists, plus two packed bit fields for alignment, protection and
 * apply flags. Execute registers an XF as a cell style format when its style index is 0xffff, and
 * as a cell format otherwise. Differential format records are read into an XFProperties
 * collection, applied to an XlsbDifferentialFormatInfo through an adapter that converts text
 * rotation, and then registered. The small classes at the end override only a type code and a
 * valid-RGB value for each XFProp kind.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.Export.Xl;
	using CYMENEX.Office.Model;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Internal;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	public class XlsbXFCommand  : XlsbCommandBase {
		#region Properties
		public int StyleIndex { get; set; }	
		public int NumberFormatIndex { get; set; }
		public int FontIndex { get; set; }
		public int FillIndex { get; set; }
		public int BorderIndex { get; set; }
		public byte TextRotation { get; set; }
		public byte IndentationLevel { get; set; }
		public XlHorizontalAlignment HorizontalAlignment { get; set; }
		public XlVerticalAlignment VerticalAlignment { get; set; }
		public bool WrapText { get; set; }
		public bool JustifyDistributed { get; set; }
		public bool ShrinkToFit { get; set; }
		public bool IsMergeCell { get; set; }
		public XlReadingOrder ReadingOrder { get; set; }
		public bool IsLocked { get; set; }
		public bool IsHidden { get; set; }
		public bool PivotButton { get; set; }
		public bool QuotePrefix { get; set; }
		public bool ApplyNumberFormat { get; set; }
		public bool ApplyFont { get; set; }
		public bool ApplyAlignment { get; set; }
		public bool ApplyBorder { get; set; }
		public bool ApplyFill { get; set; }
		public bool ApplyProtection { get; set; }
		#endregion
		#region IXlsbCommand Members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The style index is read unsigned so that 0xffff stays 65535 for the style XF test in
			// Execute. The other four indices are read as signed 16-bit values, so 0xffff becomes
			// -1 for them.
			StyleIndex = reader.ReadUInt16();
			NumberFormatIndex = reader.ReadInt16();
			FontIndex = reader.ReadInt16();
			FillIndex = reader.ReadInt16();
			BorderIndex = reader.ReadInt16();
			TextRotation = reader.ReadByte();
			IndentationLevel = reader.ReadByte();
			// The first bit field packs bits 0-2 horizontal alignment, bits 3-5 vertical
			// alignment, single flags at 0x40 through 0x200, reading order in bits 10-11, and
			// protection and other flags at 0x1000 through 0x8000.
			ushort value = reader.ReadUInt16();
			HorizontalAlignment = (XlHorizontalAlignment)(value & 0x7);
			// For example, with value 0x005A: 0x5A & 0x7 = 2 for horizontal, (0x5A & 0x38) >> 3 =
			// 3 for vertical, and bit 0x40 sets WrapText.
			VerticalAlignment = (XlVerticalAlignment)((value & 0x38) >> 3);
			WrapText = (value & 0x40) > 0;
			JustifyDistributed = (value & 0x80) > 0;
			ShrinkToFit = (value & 0x100) > 0;
			IsMergeCell = (value & 0x200) > 0;
			ReadingOrder = (XlReadingOrder)((value & 0xC00) >> 10);
			IsLocked = (value & 0x1000) > 0;
			IsHidden = (value & 0x2000) > 0;
			PivotButton = (value & 0x4000) > 0;
			QuotePrefix = (value & 0x8000) > 0;
			// The second field holds the six apply flags in bits 0-5. Higher bits are ignored.
			value = reader.ReadUInt16();
			ApplyNumberFormat = (value & 0x01) > 0;
			ApplyFont = (value & 0x02) > 0;
			ApplyAlignment = (value & 0x04) > 0;
			ApplyBorder = (value & 0x08) > 0;
			ApplyFill = (value & 0x10) > 0;
			ApplyProtection = (value & 0x20) > 0;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// A style index of 0xffff marks this XF as a cell style format rather than a cell
			// format.
			bool isStyleXF = StyleIndex == 0xffff;
			ImportCellFormatInfo info = new ImportCellFormatInfo(isStyleXF ? CellFormatBaseFlags.DefaultStyle : CellFormatBaseFlags.DefaultFormat);
			info.FontId = FontIndex;
			info.NumberFormatId = NumberFormatIndex;
			info.QuotePrefix = QuotePrefix;
			info.IsLocked = IsLocked;
			info.IsHidden = IsHidden;
			// Only cell formats get a parent style and the pivot button flag. The parent style is
			// resolved from the raw style index through the style sheet. Style XFs leave both
			// unset here.
			if (!isStyleXF) {
				info.StyleId = contentBuilder.StyleSheet.GetCellStyleFormatIndex(StyleIndex);
				info.PivotButton = PivotButton;
			}
			// For style XFs each apply flag is inverted before it is stored, so a set bit yields
			// false. Cell formats keep the bits as read.
			info.ApplyNumberFormat = isStyleXF ? !ApplyNumberFormat : ApplyNumberFormat;
			info.ApplyFont = isStyleXF ? !ApplyFont : ApplyFont;
			info.ApplyAlignment = isStyleXF ? !ApplyAlignment : ApplyAlignment;
			info.ApplyBorder = isStyleXF ? !ApplyBorder : ApplyBorder;
			info.ApplyFill = isStyleXF ? !ApplyFill : ApplyFill;
			info.ApplyProtection = isStyleXF ? !ApplyProtection : ApplyProtection;
			// FillType is keyed by fill index, so the fill records must have been executed before
			// this XF for the key to exist.
			ModelFillType fillType = contentBuilder.FillType[FillIndex];
			info.FillType = fillType;
			CellAlignmentInfo alignment = CreateAlignmentInfo(contentBuilder.DocumentModel);
			// The alignment is registered separately and the XF keeps only the returned index.
			info.AlignmentIndex = contentBuilder.StyleSheet.RegisterCellAlignment(alignment);
			info.BorderId = BorderIndex;
			info.FillId = FillIndex;
			if(isStyleXF) 
				contentBuilder.StyleSheet.RegisterCellStyleFormat(info);
			else
				contentBuilder.StyleSheet.RegisterCellFormat(info);
			return XlsbCommandReturnCode.None;
		}
		CellAlignmentInfo CreateAlignmentInfo(DocumentModel documentModel) {
			CellAlignmentInfo info = new CellAlignmentInfo();
			info.HorizontalAlignment = HorizontalAlignment;
			info.VerticalAlignment = VerticalAlignment;
			info.WrapText = WrapText;
			// Rotation is read as a byte of degrees and converted to model units. It is not
			// range-checked here.
			info.TextRotation = documentModel.UnitConverter.DegreeToModelUnits((float)TextRotation);
			info.Indent = IndentationLevel;
			info.ShrinkToFit = ShrinkToFit;
			info.ReadingOrder = ReadingOrder;
			info.JustifyLastLine = JustifyDistributed;
			return info;
		}
		#endregion
		protected override void WriteCore(BinaryWriter writer) {
			// All five indices are written as unsigned 16-bit values, so an index that ReadInt16
			// returned as -1 is written back as 0xffff, with the same bits.
			writer.Write((ushort)StyleIndex);
			writer.Write((ushort)NumberFormatIndex);
			writer.Write((ushort)FontIndex);
			writer.Write((ushort)FillIndex);
			writer.Write((ushort)BorderIndex);
			writer.Write(TextRotation);
			writer.Write(IndentationLevel);
			ushort value = 0;
			// Each field is written at the same bit position ReadCore extracts it from, so the
			// layout of both bit fields matches on read and write.
			value |= (ushort)(uint)HorizontalAlignment;
			value |= (ushort)((uint)VerticalAlignment << 3);
			if (WrapText)
				value |= 0x40;
			if (JustifyDistributed)
				value |= 0x80;
			if (ShrinkToFit)
				value |= 0x100;
			if (IsMergeCell)
				value |= 0x200;
			value |= (ushort)((uint)ReadingOrder << 10);
			if (IsLocked)
				value |= 0x1000;
			if (IsHidden)
				value |= 0x2000;
			if (PivotButton)
				value |= 0x4000;
			if (QuotePrefix)
				value |= 0x8000;
			writer.Write(value);
			value = 0;
			if (ApplyNumberFormat)
				value |= 0x01;
			if (ApplyFont)
				value |= 0x02;
			if (ApplyAlignment)
				value |= 0x04;
			if (ApplyBorder)
				value |= 0x08;
			if (ApplyFill)
				value |= 0x10;
			if (ApplyProtection)
				value |= 0x20;
			writer.Write(value);
		}
		protected override int GetSize() {
			// Five 2-byte indices, two single bytes and two 2-byte bit fields make 16 bytes.
			return 16;
		}
	}
	/// <summary>
	/// Opens the differential formatting list. Its factory accepts differential format records (id
	/// 507) up to the end record (id 506).
	/// </summary>
	public class XlsbBeginDifferentialFormattingCommand : XlsbBeginCommand {
		#region Properties
		public int Count { get; set; }
		#endregion
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(507, typeof(XlsbDifferentialFormattingCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(506, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The four-byte count is skipped rather than stored. Count therefore keeps its current
			// value unless a caller sets it, and WriteCore writes that value.
			reader.Seek(4, SeekOrigin.Current);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		protected override int GetSize() {
			return 4;
		}
		#region IXlsbCommand Members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#endregion
	}
	/// <summary>
	/// Holds one differential format: a flag word and an XFProperties collection read from the
	/// stream, plus the info object they are applied to.
	/// </summary>
	public class XlsbDifferentialFormattingCommand : XlsbCommandBase, Import.Xls.IDifferentialFormattingCommand {
		#region Fields
		readonly Import.Xls.XFProperties properties = new Import.Xls.XFProperties();
		readonly XlsbDifferentialFormatInfo info = new XlsbDifferentialFormatInfo();
		#endregion
		#region Properties
		public bool NewBorders { get; set; }
		public int Count { get; set; }
		public Import.Xls.XFProperties Properties { get { return properties; } }
		protected internal XlsbDifferentialFormatInfo Info { get { return info; } }
		#endregion
		public override IXlsbCommand GetInstance() {
			// Unlike the other commands here, this returns a new instance, so each record gets its
			// own properties and info objects.
			return new XlsbDifferentialFormattingCommand();
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only the top bit (0x8000) of the leading 16-bit value is kept. The other bits are
			// discarded and written back as zero.
			NewBorders = (reader.ReadInt16() & 0x8000) != 0;
			Properties.Read(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// The properties are applied to Info through the adapter, which converts text rotation
			// to model units. Info is registered only after that, so the two calls must stay in
			// this order.
			Properties.ApplyContent(new XlsbDifferentialFormatInfoAdapter(Info, contentBuilder.DocumentModel.UnitConverter));
			Info.Register(contentBuilder.StyleSheet);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((short)(NewBorders ? 0x8000 : 0));
			Properties.Write(writer);
		}
		protected override int GetSize() {
			// Two bytes for the flag word plus the serialized size of the properties.
			return 2 + Properties.GetSize();
		}
		#region IDifferentialFormattingCommand Members
		public void AssignDifferentialFormat(XlsDifferentialFormatInfo info) {
			info.CreateDifferentialFormatProperties(this);
		}
		#endregion
	}
	public class XlsbDifferentialFormatInfo : XlsDifferentialFormatInfo {
		/// <summary>
		/// Builds an info from a model differential format by running CalculateProperties on a
		/// fresh instance.
		/// </summary>
		public static XlsbDifferentialFormatInfo FromFormat(DifferentialFormat format) {
			XlsbDifferentialFormatInfo info = new XlsbDifferentialFormatInfo();
			info.CalculateProperties(format);
			return info;
		}
		/// <summary>
		/// The three colour overrides pass an XLSB-specific property object to AssignColorProperty,
		/// so the property carries the XLSB type code defined below.
		/// </summary>
		protected override void AssignTextColorProperty(bool apply, ColorModelInfo color) {
			AssignColorProperty(new XlsbXFPropTextColor(), apply, color);
		}
		protected override void AssignForegroundColorProperty(bool apply, ColorModelInfo color) {
			AssignColorProperty(new XlsbXFPropForegroundColor(), apply, color);
		}
		protected override void AssignBackgroundColorProperty(bool apply, ColorModelInfo color) {
			AssignColorProperty(new XlsbXFPropBackgroundColor(), apply, color);
		}
		/// <summary>
		/// These getters return the XLSB subclasses of the gradient stop and border properties in
		/// place of the Xls base types.
		/// </summary>
		protected override Import.Xls.XFPropGradientStop GetGradientStop() {
			return new XlsbXFPropGradientStop();
		}
		protected override Import.Xls.XFPropLeftBorder GetXFPropLeftBorder() {
			return new XlsbXFPropLeftBorder();
		}
		protected override Import.Xls.XFPropRightBorder GetXFPropRightBorder() {
			return new XlsbXFPropRightBorder();
		}
		protected override Import.Xls.XFPropTopBorder GetXFPropTopBorder() {
			return new XlsbXFPropTopBorder();
		}
		protected override Import.Xls.XFPropBottomBorder GetXFPropBottomBorder() {
			return new XlsbXFPropBottomBorder();
		}
		protected override Import.Xls.XFPropDiagonalBorder GetXFPropDiagonalBorder() {
			return new XlsbXFPropDiagonalBorder();
		}
		protected override Import.Xls.XFPropHorizontalBorder GetXFPropHorizontalBorder() {
			return new XlsbXFPropHorizontalBorder();
		}
		protected override Import.Xls.XFPropVerticalBorder GetXFPropVerticalBorder() {
			return new XlsbXFPropVerticalBorder();
		}
	}
	public class XlsbDifferentialFormatInfoAdapter : XlsDifferentialFormatInfoAdapter {
		readonly Office.DocumentModelUnitConverter unitConverter;
		public XlsbDifferentialFormatInfoAdapter(XlsbDifferentialFormatInfo info, Office.DocumentModelUnitConverter unitConverter)
			: base(info) {
			this.unitConverter = unitConverter;
		}
		/// <summary>
		/// Text rotation arrives in degrees and is converted to model units before the base setter
		/// stores it.
		/// </summary>
		public override void SetTextRotation(int value) {
			value = unitConverter.DegreeToModelUnits((float)value);
			base.SetTextRotation(value);
		}
	}
	/// <summary>
	/// Each class from here to the end overrides two members: GetValidRGB returns 0 and GetTypeCode
	/// returns a fixed code. The codes are 0x01 foreground, 0x02 background, 0x04 gradient stop,
	/// 0x05 text colour, 0x06 to 0x09 top, bottom, left and right borders, 0x0A diagonal, 0x0B
	/// vertical and 0x0C horizontal.
	/// </summary>
	public class XlsbXFPropForegroundColor : Import.Xls.XFPropForegroundColor {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x01;
		}
	}
	public class XlsbXFPropBackgroundColor : Import.Xls.XFPropBackgroundColor {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x02;
		}
	}
	public class XlsbXFPropGradientStop : Import.Xls.XFPropGradientStop {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x04;
		}
	}
	public class XlsbXFPropTopBorder : Import.Xls.XFPropTopBorder {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x06;
		}
	}
	public class XlsbXFPropBottomBorder : Import.Xls.XFPropBottomBorder {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x07;
		}
	}
	public class XlsbXFPropLeftBorder : Import.Xls.XFPropLeftBorder {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x08;
		}
	}
	public class XlsbXFPropRightBorder : Import.Xls.XFPropRightBorder {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x09;
		}
	}
	public class XlsbXFPropHorizontalBorder : Import.Xls.XFPropHorizontalBorder {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			// The horizontal border uses 0x0C, one above the vertical border's 0x0B, even though
			// it appears first in this file.
			return 0x0C;
		}
	}
	public class XlsbXFPropVerticalBorder : Import.Xls.XFPropVerticalBorder {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x0B;
		}
	}
	public class XlsbXFPropDiagonalBorder : Import.Xls.XFPropDiagonalBorder {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			return 0x0A;
		}
	}
	public class XlsbXFPropTextColor : Import.Xls.XFPropTextColor {
		protected override int GetValidRGB() {
			return 0;
		}
		protected override short GetTypeCode() {
			// Text colour uses 0x05, which falls between the gradient stop code 0x04 and the top
			// border code 0x06.
			return 0x05;
		}
	}
}
