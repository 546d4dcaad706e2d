/*
 * Holds the compact, hashable formatting records that the print layout keeps per cell: a display
 * format that points to a cached font and a cached fill by index, plus alignment and
 * conditional-formatting paint details. Alignment and font flags are packed into one int each, so
 * equal records compare and hash cheaply and can share one slot in a DisplayFormatCache. FontIndex
 * and FillIndex hold the indexes from that cache. Each class exposes a static Empty instance, and
 * every caller gets that same object. Fonts become document FontInfo objects again through
 * CreateFontInfo, and conditional-formatting indexes resolve against a worksheet's
 * ConditionalFormattings collection.
 */
using System;
using System.Drawing;

using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	/// <summary>
	/// Compares by value: two formats are equal when fill index, font index, alignment and
	/// conditional-formatting info all match, so equal formats can share one cache slot.
	/// </summary>
	public class CachedDisplayFormat {
		static readonly CachedDisplayFormat empty = new CachedDisplayFormat();
		CachedDisplayAlignment alignment = CachedDisplayAlignment.Empty;
		CachedPaintedConditionalFormattingsInfo paintedCFInfo = CachedPaintedConditionalFormattingsInfo.Empty;
		public static CachedDisplayFormat Empty { get { return empty; } }
		/// <summary>
		/// Index into a DisplayFormatCache of fills, read back through GetCachedFill; it starts at
		/// 0.
		/// </summary>
		public int FillIndex { get; set; }
		public int FontIndex { get; set; }
		public CachedDisplayAlignment Alignment { get { return alignment; } set { alignment = value; } }
		public CachedPaintedConditionalFormattingsInfo PaintedCFInfo { get { return paintedCFInfo; } set { paintedCFInfo = value; } }
		/// <summary>
		/// Looks up FontIndex in the given cache, so the index must have come from that same cache
		/// to name the intended font.
		/// </summary>
		public CachedDisplayFont GetCachedFont(DisplayFormatCache<CachedDisplayFont> cache) {
			return cache[FontIndex];
		}
		public CachedDisplayFill GetCachedFill(DisplayFormatCache<CachedDisplayFill> cache) {
			return cache[FillIndex];
		}
		public override bool Equals(object obj) {
			CachedDisplayFormat other = obj as CachedDisplayFormat;
			if (other == null)
				return false;
			return alignment.Equals(other.alignment) && paintedCFInfo.Equals(other.paintedCFInfo) &&
				this.FillIndex == other.FillIndex && this.FontIndex == other.FontIndex;
		}
		/// <summary>
		/// Combines the same four parts that Equals compares.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeCalculator.CalcHashCode32(FillIndex, alignment.GetHashCode(), paintedCFInfo.GetHashCode(), FontIndex);
		}
	}
	/// <summary>
	/// A cell fill: a pattern type with its back and fore colors, an optional gradient referenced
	/// by index, and a differential flag.
	/// </summary>
	public class CachedDisplayFill {
		static readonly CachedDisplayFill empty = new CachedDisplayFill();
		public static CachedDisplayFill Empty { get { return empty; } }
		public XlPatternType PatternType { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public CachedDisplayFill() {
			// -1 means no gradient; HasGradientFill is true for any index above -1.
			GradientFillIndex = -1;
		}
		public int GradientFillIndex { get; set; }
		public bool IsDifferential { get; set; }
		public bool HasGradientFill { get { return GradientFillIndex > -1; } }
		/// <summary>
		/// True for every pattern type ordered after Solid, i.e. a patterned fill rather than a
		/// solid or absent one.
		/// </summary>
		public bool HasPatternFill { get { return PatternType > XlPatternType.Solid; } }
		/// <summary>
		/// A fill counts as empty only when it has no pattern and no gradient; its colors play no
		/// part here.
		/// </summary>
		public bool IsEmpty { get { return PatternType == XlPatternType.None && !HasGradientFill; } }
		public override bool Equals(object obj) {
			CachedDisplayFill other = obj as CachedDisplayFill;
			if (other == null)
				return false;
			return PatternType == other.PatternType && BackColor == other.BackColor && ForeColor == other.ForeColor &&
				GradientFillIndex == other.GradientFillIndex && IsDifferential == other.IsDifferential;
		}
		public override int GetHashCode() {
			// Hashes only the pattern type and the two ARGB colors, so fills that differ only in
			// gradient index or IsDifferential share a hash, and Equals still separates them.
			return HashCodeCalculator.CalcHashCode32((int) PatternType, BackColor.ToArgb(), ForeColor.ToArgb());
		}
	}
	/// <summary>
	/// Packs alignment into one int: bits 0–2 horizontal, 3–5 vertical, 6 wrap text, 7 shrink to
	/// fit, 8–15 indent, 16–18 initial horizontal and 19–21 initial vertical. Text rotation is kept
	/// in its own field.
	/// </summary>
	public class CachedDisplayAlignment {
		const int OffsetVertical = 3;
		const int OffsetIndent = 8;
		const int OffsetInitialHorizontal = 16;
		const int OffsetInitialVertical = 19;
		const int MaskHorizontal = 0x07;
		const int MaskVertical = 0x38;
		const int MaskWrapText = 0x40;
		const int MaskShrinkToFit = 0x80;
		const int MaskIndent = 0xff00;
		const int MaskInitialHorizontal = 0x70000;
		const int MaskInitialVertical = 0x380000;
		int packedValues;
		int textRotation;
		static readonly CachedDisplayAlignment empty = new CachedDisplayAlignment();
		public static CachedDisplayAlignment Empty { get { return empty; } }
		public XlHorizontalAlignment Horizontal {
			get { return (XlHorizontalAlignment) (packedValues & MaskHorizontal); }
			set {
				// Clears the three horizontal bits, then writes the value masked to them, so any
				// value above 7 loses its high bits.
				packedValues &= ~MaskHorizontal;
				packedValues |= (((int) value) & MaskHorizontal);
			}
		}
		public XlVerticalAlignment Vertical {
			get { return (XlVerticalAlignment) ((packedValues & MaskVertical) >> OffsetVertical); }
			set {
				packedValues &= ~MaskVertical;
				// A value of 2 becomes 2 << 3 = 0x10, which lies inside MaskVertical 0x38.
				packedValues |= ((((int) value) << OffsetVertical) & MaskVertical);
			}
		}
		public XlHorizontalAlignment InitialHorizontal {
			get { return (XlHorizontalAlignment) ((packedValues & MaskInitialHorizontal) >> OffsetInitialHorizontal); }
			set {
				packedValues &= ~MaskInitialHorizontal;
				packedValues |= ((((int) value) << OffsetInitialHorizontal) & MaskInitialHorizontal);
				// Setting the initial value also sets the current Horizontal. Setting Horizontal
				// later changes only the current value.
				Horizontal = value;
			}
		}
		public XlVerticalAlignment InitialVertical {
			get { return (XlVerticalAlignment) ((packedValues & MaskInitialVertical) >> OffsetInitialVertical); }
			set {
				packedValues &= ~MaskInitialVertical;
				packedValues |= ((((int) value) << OffsetInitialVertical) & MaskInitialVertical);
				// Likewise sets the current Vertical along with bits 19–21.
				Vertical = value;
			}
		}
		public bool WrapText {
			get { return GetBooleanValue(MaskWrapText); }
			set { SetBooleanValue(MaskWrapText, value); }
		}
		public bool ShrinkToFit {
			get { return GetBooleanValue(MaskShrinkToFit); }
			set { SetBooleanValue(MaskShrinkToFit, value); }
		}
		public byte Indent {
			get { return (byte) ((packedValues & MaskIndent) >> OffsetIndent); }
			set {
				packedValues &= ~MaskIndent;
				// Indent 5 is stored as 5 << 8 = 0x500. The byte range 0–255 fills the eight bits
				// exactly.
				packedValues |= ((value << OffsetIndent) & MaskIndent);
			}
		}
		public int TextRotation {
			get { return textRotation;  }
			set { textRotation = value;  }
		}
		/// <summary>
		/// Reads or writes all the packed settings at once; TextRotation is left alone.
		/// </summary>
		public int PackedValues {
			get { return packedValues; }
			set { packedValues = value; }
		}
		bool GetBooleanValue(int mask) {
			return (packedValues & mask) != 0;
		}
		void SetBooleanValue(int mask, bool value) {
			if (value)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		public override bool Equals(object obj) {
			CachedDisplayAlignment other = obj as CachedDisplayAlignment;
			if (other == null)
				return false;
			return this.packedValues == other.packedValues && this.textRotation == other.textRotation;
		}
		public override int GetHashCode() {
			// Uses only the packed bits, so alignments that differ only in text rotation share a
			// hash while Equals tells them apart.
			return packedValues;
		}
	}
	/// <summary>
	/// Bits 0–5 hold underline, 6–7 scheme style, 8 bold, 9 italic, 10 strikethrough, 11–12 script
	/// and 13 the ApplyCFFontColor flag. Name, size, color and rotation are separate fields.
	/// </summary>
	public class CachedDisplayFont {
		const int OffsetSchemeStyle = 6;
		const int OffsetScript = 11;
		const int MaskUnderline = 0x3f;
		const int MaskSchemeStyle = 0xC0;
		const int MaskBold = 0x100;
		const int MaskItalic = 0x200;
		const int MaskStrikeThrough = 0x400;
		const int MaskScript = 0x1800;
		const int MaskApplyCFFontColor = 0x2000;
		Color color;
		int packedValues;
		string name;
		double size;
		int textRotation;
		static readonly CachedDisplayFont empty = new CachedDisplayFont();
		public static CachedDisplayFont Empty { get { return empty; } }
		public XlUnderlineType Underline {
			get { return (XlUnderlineType) (packedValues & MaskUnderline); }
			set {
				packedValues &= ~MaskUnderline;
				packedValues |= (((int) value) & MaskUnderline);
			}
		}
		public XlFontSchemeStyles SchemeStyle {
			get { return (XlFontSchemeStyles)((packedValues & MaskSchemeStyle) >> OffsetSchemeStyle); }
			set {
				packedValues &= ~MaskSchemeStyle;
				packedValues |= ((((int)value) << OffsetSchemeStyle) & MaskSchemeStyle);
			}
		}
		public XlScriptType Script {
			get { return (XlScriptType) ((packedValues & MaskScript) >> OffsetScript); }
			set {
				packedValues &= ~MaskScript;
				// Script takes two bits: a value of 1 is stored as 1 << 11 = 0x800.
				packedValues |= ((((int) value) << OffsetScript) & MaskScript);
			}
		}
		public bool Bold {
			get { return GetBooleanValue(MaskBold); }
			set { SetBooleanValue(MaskBold, value); }
		}
		public bool Italic {
			get { return GetBooleanValue(MaskItalic); }
			set { SetBooleanValue(MaskItalic, value); }
		}
		public bool StrikeThrough {
			get { return GetBooleanValue(MaskStrikeThrough); }
			set { SetBooleanValue(MaskStrikeThrough, value); }
		}
		public string Name { get { return name; } set { name = value; } }
		public double Size { get { return size; } set { size = value; } }
		public Color Color { get { return color; } set { color = value; } }
		public int TextRotation { get { return textRotation; } set { textRotation = value; } }
		public bool ApplyCFFontColor {
			get { return GetBooleanValue(MaskApplyCFFontColor); }
			set { SetBooleanValue(MaskApplyCFFontColor, value); }
		}
		protected internal int PackedValues { get { return packedValues; } set { packedValues = value; } }
		bool GetBooleanValue(int mask) {
			return (packedValues & mask) != 0;
		}
		void SetBooleanValue(int mask, bool value) {
			if (value)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		/// <summary>
		/// True when no packed flag is set and the color is transparent or empty. The name must be
		/// empty or equal the default's name under the culture-sensitive, case-sensitive
		/// String.Compare. The size must be 0 or the default's size, and the rotation must be 0.
		/// </summary>
		protected internal bool IsDefault(RunFontInfo defaultInfo) {
			return packedValues == 0 && DXColor.IsTransparentOrEmpty(color) &&
				(String.IsNullOrEmpty(name) || String.Compare(name, defaultInfo.Name) == 0) &&
				(size == 0 || size == defaultInfo.Size) && textRotation == 0;
		}
		public FontInfo CreateFontInfo(DocumentModel documentModel) {
			// A record that looks like the default maps straight to the default cell format's
			// font.
			if (IsDefault(documentModel.Cache.FontInfoCache.DefaultItem))
				return documentModel.StyleSheet.DefaultCellFormat.FontInfo.GetFontInfo(documentModel);
			// Color and scheme style play no part in this lookup; the index picks an entry from
			// the document's FontCache.
			int fontInfoIndex = RunFontInfo.GetFontInfoIndex(documentModel, name, size, Bold, Italic, Script, StrikeThrough, Underline, textRotation);
			return documentModel.FontCache[fontInfoIndex];
		}
		public override bool Equals(object obj) {
			CachedDisplayFont other = obj as CachedDisplayFont;
			if (other == null)
				return false;
			return this.packedValues == other.packedValues && this.color.Equals(other.Color)
				&& this.name == other.name && this.size == other.Size && this.textRotation == other.TextRotation;
		}
		public override int GetHashCode() {
			// Null and empty names both hash as 0, matching IsDefault's view of them.
			int nameHashCode = String.IsNullOrEmpty(name) ? 0 : name.GetHashCode();
			return HashCodeCalculator.CalcHashCode32(packedValues, color.ToArgb(), nameHashCode, size.GetHashCode(), textRotation);
		}
		/// <summary>
		/// A non-empty number-format color wins unless ApplyCFFontColor is set; otherwise the
		/// font's own color is used. A transparent or empty result falls back to the skin
		/// foreground color. With the flag off, a red number format and a blue font give red. With
		/// the flag on they give blue, and with the flag on and an empty font color the result is
		/// the skin color.
		/// </summary>
		public Color GetTextColor(IDocumentModelSkinColorProvider skinColorProvider, Color numberFormatColor) {
			Color current;
			if (!ApplyCFFontColor && !DXColor.IsTransparentOrEmpty(numberFormatColor))
				current = numberFormatColor;
			else
				current = color;
			return DXColor.IsTransparentOrEmpty(current) ? skinColorProvider.SkinForeColor : current;
		}
	}
	/// <summary>
	/// Records which conditional formatting draws a data bar and which draws an icon set, as
	/// indexes into the worksheet's ConditionalFormattings. -1 means none.
	/// </summary>
	public class CachedPaintedConditionalFormattingsInfo {
		static readonly CachedPaintedConditionalFormattingsInfo empty = new CachedPaintedConditionalFormattingsInfo();
		public static CachedPaintedConditionalFormattingsInfo Empty { get { return empty; } }
		public CachedPaintedConditionalFormattingsInfo() {
			DataBarIndex = -1;
			IconSetIndex = -1;
			// Values are shown by default. HasIconSetIndent is true only when an icon set is
			// present and values are shown.
			ShowValues = true;
		}
		public int DataBarIndex { get; set; }
		public int IconSetIndex { get; set; }
		public bool ShowValues { get; set; }
		public bool HasIconSet { get { return IconSetIndex >= 0; } }
		public bool HasDataBar { get { return DataBarIndex >= 0; } }
		public bool HasIconSetIndent { get { return HasIconSet && ShowValues; } }
		public override bool Equals(object obj) {
			CachedPaintedConditionalFormattingsInfo other = obj as CachedPaintedConditionalFormattingsInfo;
			if (other == null)
				return false;
			return DataBarIndex == other.DataBarIndex && IconSetIndex == other.IconSetIndex && ShowValues == other.ShowValues;
		}
		/// <summary>
		/// Returns null when no icon-set index is set, or when the formatting at that index is not
		/// an icon set.
		/// </summary>
		public IconSetConditionalFormatting GetIconSet(Worksheet sheet) {
			return GetCFCore(sheet, IconSetIndex) as IconSetConditionalFormatting;
		}
		public DataBarConditionalFormatting GetDataBar(Worksheet sheet) {
			return GetCFCore(sheet, DataBarIndex) as DataBarConditionalFormatting;
		}
		ConditionalFormatting GetCFCore(Worksheet sheet, int index) {
			return index >= 0 ? sheet.ConditionalFormattings[index] : null;
		}
		/// <summary>
		/// ShowValues enters the hash as 1 or 0, matching the three fields that Equals compares.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeCalculator.CalcHashCode32(DataBarIndex, IconSetIndex, ShowValues ? 1 : 0);
		}
	}
}
