/*
 * Describes cell and range borders compactly for layout. SingleBorder packs a line style, the
 * format that owns the border and a removed flag into one byte next to a colour index. It ranks
 * two borders by owner priority, then by line weight, then by rendered colour. DiagonalBorders
 * packs a style and up/down flags the same way. LayoutBordersInfo holds four side borders that are
 * copied and compared as a group; CellBordersInfo adds diagonals and cloning, and RangeBordersInfo
 * adds inner vertical and horizontal borders.
 */
using System.Diagnostics;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.TileLayout
{
    [DebuggerDisplay("Owner={Owner} LineStyle={LineStyle} Removed={Removed}")]
    public struct SingleBorder
    {
        /// <summary>
        /// Bit layout of packedValues: bits 0–3 hold the line style, bits 4–6 the owner and bit 7
        /// the removed flag. MaskFormatPriority covers bits 4–7 together, so the removed flag ranks
        /// above any owner value.
        /// </summary>
        const byte MaskStyle = 0x0F;
        const byte MaskFormatOwner = 0x70;
        const byte MaskIsNothing = 0x80;
        const byte MaskFormatPriority = 0xF0;
        const int OffsetBorderOwner = 4;

        /// <summary>
        /// Zero means no style, no owner and not removed, which Undefined reports; the colour index
        /// plays no part in that test.
        /// </summary>
        byte packedValues;
        readonly int colorIndex;

        public static SingleBorder CreateTableSingleBorder(XlBorderLineStyle style, int colorIndex) { return new SingleBorder(style, colorIndex) { Owner = BorderOwner.Table }; }
        public static SingleBorder CreateCustomTableSingleBorder(XlBorderLineStyle style, int colorIndex) { return new SingleBorder(style, colorIndex) { Owner = BorderOwner.CustomTable }; }

        public static SingleBorder CreateCellSingleBorder(XlBorderLineStyle style, int colorIndex) { return new SingleBorder(style, colorIndex) { Owner = BorderOwner.Cell }; }
        public static SingleBorder CreateCFSingleBorder(XlBorderLineStyle style, int colorIndex) { return new SingleBorder(style, colorIndex) { Owner = BorderOwner.ConditionalFormatting }; }

        /// <summary>
        /// Setting only the removed bit leaves packedValues non-zero, so a removed border is never
        /// Undefined.
        /// </summary>
        public static SingleBorder CreateRemovedBorder() { return new SingleBorder { Removed = true }; }
        public static SingleBorder CreateUndefinedBorder() { return new SingleBorder(); }

        SingleBorder(XlBorderLineStyle style, int colorIndex)
            : this()
        {
            LineStyle = style;
            this.colorIndex = colorIndex;
        }

        public XlBorderLineStyle LineStyle
        {
            get { return (XlBorderLineStyle)(packedValues & MaskStyle); }
            set
            {
                const byte MaskStyle2 = MaskStyle;
                // Clears the style bits before OR-ing in the new value; a value above 15 keeps
                // only its low four bits.
                packedValues &= unchecked((byte)~MaskStyle2);
                packedValues |= (byte)((byte)value & MaskStyle2);
            }
        }

        public int ColorIndex { get { return colorIndex; } }

        public bool Undefined { get { return packedValues == 0; } }

        public BorderOwner Owner
        {
            // Example: an owner whose enum value is 2 is stored as 0x20 and is read back by
            // masking bits 4–6 and shifting right by four.
            get { return (BorderOwner)((packedValues & MaskFormatOwner) >> OffsetBorderOwner); }
            private set
            {
                const byte MaskFormatOwner2 = MaskFormatOwner;
                packedValues &= unchecked((byte)~MaskFormatOwner2);
                packedValues |= (byte)(((byte)value << OffsetBorderOwner) & MaskFormatOwner2);
            }
        }

        public bool Removed
        {
            get { return PackedValues.GetBoolBitValue((int)packedValues, MaskIsNothing); }
            private set { PackedValues.SetBoolBitValue(ref packedValues, MaskIsNothing, value); }
        }

        /// <summary>
        /// Left unshifted, so differences between two priorities are multiples of 16; only the sign
        /// matters to CompareTo.
        /// </summary>
        int FormatPriority { get { return (packedValues & MaskFormatPriority); } }

        /// <summary>
        /// Returns a positive number when this border should win over other. A higher owner/removed
        /// priority decides first, then a heavier line from BorderInfo.LineWeightTable, then
        /// colour. Two removed borders, or two undefined ones, compare equal whatever their other
        /// fields hold.
        /// </summary>
        public int CompareTo(SingleBorder other, DocumentModel documentModel, IDocumentModelSkinColorProvider skinColorProvider)
        {
            if (this.Removed && other.Removed)
                return 0;

            if (this.Undefined && other.Undefined)
                return 0;

            int diff = FormatPriority - other.FormatPriority;
            if (diff != 0)
                return diff;

            diff = BorderInfo.LineWeightTable[LineStyle] - BorderInfo.LineWeightTable[other.LineStyle];
            if (diff != 0)
                return diff;

            return CompareColors(other.ColorIndex, documentModel, skinColorProvider);
        }

        /// <summary>
        /// Equal indices return zero without any lookup. Otherwise both indices are resolved to RGB
        /// through the document's colour cache, palette and theme. The result is the other colour's
        /// ARGB minus this one's, so its sign runs opposite to a this-minus-other comparison.
        /// </summary>
        int CompareColors(int otherColorIndex, DocumentModel documentModel, IDocumentModelSkinColorProvider skinColorProvider)
        {
            if (this.colorIndex == otherColorIndex)
                return 0;

            global::CYMENEX.Office.Model.ColorModelInfoCache colorCache = documentModel.Cache.ColorModelInfoCache;
            global::CYMENEX.Office.Model.Palette palette = documentModel.StyleSheet.Palette;
            global::CYMENEX.Office.Drawing.ThemeDrawingColorCollection themeColors = documentModel.OfficeTheme.Colors;

            System.Drawing.Color thisColor = GetColor(this.colorIndex, colorCache, palette, themeColors, skinColorProvider);
            return GetColor(otherColorIndex, colorCache, palette, themeColors, skinColorProvider).ToArgb() - thisColor.ToArgb();
        }

        System.Drawing.Color GetColor(int colorIndex, Office.Model.ColorModelInfoCache colorCache, Office.Model.Palette palette, Office.Drawing.ThemeDrawingColorCollection themeColors, IDocumentModelSkinColorProvider skinColorProvider)
        {
            // An empty resolved colour is replaced by the skin foreground colour when a skin
            // provider is given; with no provider, the empty colour is compared as it is.
            System.Drawing.Color color = colorCache[colorIndex].ToRgb(palette, themeColors);
            if (DXColor.IsEmpty(color) && skinColorProvider != null)
                return skinColorProvider.SkinForeColor;
            return color;
        }

        /// <summary>
        /// When this border is removed, the result is whether other is removed; when this border is
        /// undefined, the result is whether other is undefined. Otherwise only line style and
        /// colour index are compared, and the owner is ignored.
        /// </summary>
        public bool Equals(SingleBorder other)
        {
            if (this.Removed)
                return other.Removed;
            if (this.Undefined)
                return other.Undefined;
            if (this.LineStyle != other.LineStyle)
                return false;
            if (this.ColorIndex != other.ColorIndex)
                return false;
            return true;
        }
    }

    public abstract class LayoutBordersInfo
    {
        /// <summary>Gets or sets top border.</summary>
        public SingleBorder Top { get; set; }
        /// <summary>Gets or sets bottom border.</summary>
        public SingleBorder Bottom { get; set; }
        /// <summary>Gets or sets left border.</summary>
        public SingleBorder Left { get; set; }
        /// <summary>Gets or sets right border.</summary>
        public SingleBorder Right { get; set; }

        /// <summary>
        /// Copies all four sides by value, since SingleBorder is a struct.
        /// </summary>
        public void CopyFrom(LayoutBordersInfo other)
        {
            Top = other.Top;
            Bottom = other.Bottom;
            Left = other.Left;
            Right = other.Right;
        }

        /// <summary>
        /// other must not be null. Each side is compared with SingleBorder.Equals, so owners may
        /// differ between infos that are otherwise equal.
        /// </summary>
        public bool Equals(LayoutBordersInfo other)
        {
            return Top.Equals(other.Top) && Bottom.Equals(other.Bottom) && Left.Equals(other.Left) && Right.Equals(other.Right);
        }
    }

    public struct DiagonalBorders
    {
        /// <summary>
        /// Bits 0–3 hold the line style, bit 4 the up diagonal and bit 5 the down diagonal. IsEmpty
        /// is true only when all of these are zero, whatever the colour index.
        /// </summary>
        const byte MaskStyle = 0x0F;
        const byte MaskHasUp = 0x10;
        const byte MaskHasDown = 0x20;

        byte packedValues;
        readonly int colorIndex;

        public DiagonalBorders(XlBorderLineStyle style, int colorIndex, bool hasUp, bool hasDown)
            : this()
        {
            Style = style;
            this.colorIndex = colorIndex;
            HasUp = hasUp;
            HasDown = hasDown;
        }

        public bool IsEmpty { get { return packedValues == 0; } }

        public int ColorIndex { get { return colorIndex; } }

        public XlBorderLineStyle Style
        {
            get { return (XlBorderLineStyle)(packedValues & MaskStyle); }
            private set
            {
                const byte MaskStyle2 = MaskStyle;
                packedValues &= unchecked((byte)~MaskStyle2);
                packedValues |= (byte)((byte)value & MaskStyle2);
            }
        }

        public bool HasUp
        {
            get { return PackedValues.GetBoolBitValue((int)packedValues, MaskHasUp); }
            private set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasUp, value); }
        }

        public bool HasDown
        {
            get { return PackedValues.GetBoolBitValue((int)packedValues, MaskHasDown); }
            private set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasDown, value); }
        }
    }

    public class CellBordersInfo : LayoutBordersInfo
    {
        /// <summary>Gets or sets diagonal borders.</summary>
        public DiagonalBorders DiagonalBorders { get; set; }

        /// <summary>
        /// Hides the base CopyFrom so that diagonals are copied too when the argument is statically
        /// a CellBordersInfo.
        /// </summary>
        public new void CopyFrom(CellBordersInfo other)
        {
            base.CopyFrom(other);
            this.DiagonalBorders = other.DiagonalBorders;
        }
        /// <summary>
        /// Builds a fresh instance through CopyFrom; all copied members are structs, so the clone
        /// holds its own values.
        /// </summary>
        public CellBordersInfo Clone()
        {
            CellBordersInfo result = new CellBordersInfo();
            result.CopyFrom(this);
            return result;
        }

        public bool Equals(CellBordersInfo other)
        {
            if (!base.Equals(other))
                return false;
            // DiagonalBorders declares no Equals of its own, so the boxed call uses value-type
            // equality, comparing the packed bits and the colour index field by field.
            return this.DiagonalBorders.Equals((object)other.DiagonalBorders);
        }
    }

    public class RangeBordersInfo : LayoutBordersInfo
    {
        /// <summary>Gets or sets vertical border.</summary>
        public SingleBorder Vertical { get; set; }
        /// <summary>Gets or sets horizontal border.</summary>
        public SingleBorder Horizontal { get; set; }
    }
}
