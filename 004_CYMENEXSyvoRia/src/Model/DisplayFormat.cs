/*
 * Holds the resolved display properties of a cell and a font whose flags and small enums share one
 * packed integer. The DisplayFont Set methods write a value only while the matching option flag is
 * clear and then set that flag, so the first source to supply a property keeps it. Finish fills in
 * the scheme typeface and default size and name, and it resets text rotation when formulas are
 * shown. GetTextColor chooses between the number-format color, the font color and the skin color.
 */
using System;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Printing.Native;
using CYMENEX.Office.Drawing;
using Area = CYMENEX.SyvoRia.Layout.Engine.Area;
using CYMENEX.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class DisplayFormat {
		public DisplayFill Fill { get; set; }
		public DisplayAlignment Alignment { get; set; }
		public DisplayFont Font { get; set; }
		public DisplayDiagonalBorders DiagonalBorders { get; set; }
		public PaintedConditionalFormattingsInfo PaintedCFInfo { get; set; }
		public int StampVersion { get; set; }
	}
	/// <summary>
	/// Packed bit layout: bits 0 to 5 hold underline, 6 to 7 scheme style, 8 bold, 9 italic, 10
	/// strikethrough, 11 to 12 script, and 13 ApplyCFFontColor. For example, bold and italic with
	/// underline value 1 pack to 0x301.
	/// </summary>
	public class DisplayFont {
		const int OffsetSchemeStyle = 6;
		const int OffsetScript = 11;
		const int MaskUnderline = 0x3f;
		const int MaskSchemeStyle = 0xc0;
		const int MaskBold = 0x100;
		const int MaskItalic = 0x200;
		const int MaskStrikeThrough = 0x400;
		const int MaskScript = 0x1800;
		const int MaskApplyCFFontColor = 0x2000;
		int textRotation = 0;
		Color color;
		int packedValues;
		string name;
		double size;
		public XlUnderlineType Underline { 
			get { return (XlUnderlineType)(this.packedValues & MaskUnderline); }
			// The value is masked to six bits so it cannot spill into other fields; 0x41 is stored
			// as 0x01.
			set {
				this.packedValues &= ~MaskUnderline;
				this.packedValues |= (int)value & MaskUnderline;
			}
		}
		public XlFontSchemeStyles SchemeStyle {
			get { return (XlFontSchemeStyles)((this.packedValues & MaskSchemeStyle) >> OffsetSchemeStyle); }
			// The value is shifted and then masked to two bits; 5 becomes (5 << 6) & 0xc0 = 0x40,
			// which reads back as 1.
			set {
				this.packedValues &= ~MaskSchemeStyle;
				this.packedValues |= ((int)value << OffsetSchemeStyle) & MaskSchemeStyle;
			}
		}
		public XlScriptType Script {
			get { return (XlScriptType)((this.packedValues & MaskScript) >> OffsetScript); }
			set {
				this.packedValues &= ~MaskScript;
				this.packedValues |= ((int)value << OffsetScript) & MaskScript;
			}
		}
		public bool Bold { get { return GetBooleanValue(MaskBold); } set { SetBooleanValue(MaskBold, value); } }
		public bool Italic { get { return GetBooleanValue(MaskItalic); } set { SetBooleanValue(MaskItalic, value); } }
		public bool StrikeThrough { get { return GetBooleanValue(MaskStrikeThrough); } set { SetBooleanValue(MaskStrikeThrough, value); } }
		public string Name { get { return name; } set { name = value; } }
		public double Size { get { return size; } set { size = value; } }
		public int TextRotation { get { return textRotation; } set { textRotation = value; } }
		public Color Color { get { return color; } set { color = value; } }
		public bool ApplyCFFontColor { get { return GetBooleanValue(MaskApplyCFFontColor); } set { SetBooleanValue(MaskApplyCFFontColor, value); } }
		public int PackedValues { get { return packedValues; } }
		/// <summary>
		/// Each Set method writes only while its option flag is clear and then raises that flag, so
		/// a later call cannot overwrite an earlier value.
		/// </summary>
		public void SetBold(DisplayFormatOptions options, bool value) {
			if (!options.HasFontBold) {
				Bold = value;
				options.HasFontBold = true;
			}
		}
		public void SetItalic(DisplayFormatOptions options, bool value) {
			if (!options.HasFontItalic) {
				Italic = value;
				options.HasFontItalic = true;
			}
		}
		public void SetStrikeThrough(DisplayFormatOptions options, bool value) {
			if (!options.HasFontStrikeThrough) {
				StrikeThrough = value;
				options.HasFontStrikeThrough = true;
			}
		}
		public void SetUnderline(DisplayFormatOptions options, XlUnderlineType value) {
			if (!options.HasFontUnderline) {
				Underline = value;
				options.HasFontUnderline = true;
			}
		}
		public void SetSize(DisplayFormatOptions options, double value) {
			if (!options.HasFontSize) {
				size = value;
				options.HasFontSize = true;
			}
		}
		public void SetTextRotation(DisplayFormatOptions options, int value) {
			if (!options.HasAlignmentTextRotation) {
				textRotation = value;
				options.HasAlignmentTextRotation = true;
			}
		}
		/// <summary>
		/// Sets the rotation without checking or raising HasAlignmentTextRotation.
		/// </summary>
		public void SetTextRotationCore(int value) {
			textRotation = value;
		}
		public void SetName(DisplayFormatOptions options, string value) {
			if (!options.HasFontName) {
				name = value;
				options.HasFontName = true;
			}
		}
		public void SetSchemeStyle(DisplayFormatOptions options, XlFontSchemeStyles value) {
			if (!options.HasFontSchemeStyle) {
				SchemeStyle = value;
				options.HasFontSchemeStyle = true;
			}
		}
		public void SetScript(DisplayFormatOptions options, XlScriptType value) {
			if (!options.HasFontScript) {
				Script = value;
				options.HasFontScript = true;
			}
		}
		public void SetColor(DisplayFormatOptions options, Color value) {
			if (!options.HasFontColor) {
				color = value;
				options.HasFontColor = true;
			}
		}
		/// <summary>
		/// When the index does not resolve, the flag stays clear, so a later source can still
		/// supply the font color. The SetColor overload that takes a default sets the flag in every
		/// case.
		/// </summary>
		public void TrySetColor(DocumentModel documentModel, DisplayFormatOptions options, int colorIndex) {
			if (!options.HasFontColor) {
				Color resultColor;
				if (DisplayColorBuilder.TryCalculateColor(documentModel, colorIndex, out resultColor)) {
					color = resultColor;
					options.HasFontColor = true;
				}
			}
		}
		public void SetColor(DocumentModel documentModel, DisplayFormatOptions options, int colorIndex, Color defaultColor) {
			if (!options.HasFontColor) {
				color = DisplayColorBuilder.CalculateColor(documentModel, colorIndex, defaultColor);
				options.HasFontColor = true;
			}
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
		/// <summary>
		/// Any packed bit, including ApplyCFFontColor, makes the font non-default. An empty name or
		/// a zero size counts as default, as does a value equal to the default font's.
		/// </summary>
		protected internal bool IsDefault(RunFontInfo defaultInfo) {
			return this.packedValues == 0 && DXColor.IsTransparentOrEmpty(this.color) && 
				(String.IsNullOrEmpty(this.name) || String.Compare(this.name, defaultInfo.Name) == 0) && 
				(this.size == 0 || this.size == defaultInfo.Size) && 
				this.textRotation == 0;
		}
		/// <summary>
		/// A default font returns the style sheet's default cell font. Otherwise an index is looked
		/// up from name, size, style bits, script, underline and rotation, and the matching entry
		/// in FontCache is returned.
		/// </summary>
		public FontInfo CreateFontInfo(DocumentModel documentModel) {
			if (this.IsDefault(documentModel.Cache.FontInfoCache.DefaultItem))
				return documentModel.StyleSheet.DefaultCellFormat.FontInfo.GetFontInfo(documentModel);
			int index = RunFontInfo.GetFontInfoIndex(documentModel, name, size, Bold, Italic, Script, StrikeThrough, Underline, TextRotation);
			return documentModel.FontCache[index];
		}
		/// <summary>
		/// A scheme style replaces the name with the theme's typeface for the document culture. A
		/// size of zero or less and an empty name are then taken from the cache's default font.
		/// </summary>
		public void Finish(DocumentModel documentModel, DisplayFormatOptions options, int numberFormatIndex) {
			XlFontSchemeStyles schemeStyleCore = SchemeStyle;
			if (schemeStyleCore != XlFontSchemeStyles.None)
				this.name = documentModel.OfficeTheme.FontScheme.GetTypeface(schemeStyleCore, documentModel.Culture);
			RunFontInfo defaultFontInfo = documentModel.Cache.FontInfoCache.DefaultItem;
			if (this.size <= 0)
				this.size = defaultFontInfo.Size;
			if (String.IsNullOrEmpty(this.name))
				this.name = defaultFontInfo.Name;
			VariantValueType valueType = options.CellValueType;
			// This runs only when formulas are shown on the active sheet. A cell with a formula
			// always loses its rotation. A text value without a formula keeps it. Any other value
			// loses it unless KeepCellAlignmentOnShowFormulas is set.
			if (valueType != VariantValueType.None && documentModel.ActiveSheet != null && documentModel.ActiveSheet.ActiveView.ShowFormulas) {
				bool value;
				if (!options.HasFormula) {
					switch (valueType) {
						case VariantValueType.InlineText:
						case VariantValueType.SharedString:
							value = false;
							break;
						default:
							value = !documentModel.CellOptions.KeepCellAlignmentOnShowFormulas;
							break;
					}
				}
				else
					value = true;
				if (value)
					this.TextRotation = 0;
			}
		}
		/// <summary>
		/// The number-format color wins only when no conditional-format font color was applied and
		/// that color is not empty. Otherwise the font color is used, and an empty result falls
		/// back to the skin's fore color.
		/// </summary>
		public Color GetTextColor(IDocumentModelSkinColorProvider skinColorProvider, Color numberFormatColor) {
			Color clr;
			if (!ApplyCFFontColor && !DXColor.IsTransparentOrEmpty(numberFormatColor))
				clr = numberFormatColor;
			else
				clr = color;
			return GetTextColorCore(skinColorProvider, clr);
		}
		public Color GetTextColor(IDocumentModelSkinColorProvider skinColorProvider) {
			return GetTextColorCore(skinColorProvider, this.color);
		}
		Color GetTextColorCore(IDocumentModelSkinColorProvider skinColorProvider, Color color) {
			return DXColor.IsTransparentOrEmpty(color) ? skinColorProvider.SkinForeColor : color;
		}
	}
}
