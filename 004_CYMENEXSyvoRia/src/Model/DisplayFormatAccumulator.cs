/*
 * Works out a cell's display formatting by letting several sources write into one shared
 * accumulator in a fixed order. Every setter shown here writes only when its flag in
 * DisplayFormatOptions is still clear, and then sets that flag, so the earliest source to supply a
 * property wins. DisplayFormatOptions packs those flags, four source flags and the cell value type
 * into one uint. CreateDisplayFormat runs Update, then Finish, which fills in defaults, and then
 * puts the fill, alignment, font, diagonal borders and conditional-format info on a new
 * DisplayFormat. Skin hooks replace empty or transparent colors with a provider's color.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Utils;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
	#region DisplayFormatOptions
	public class DisplayFormatOptions {
		#region Fields
		/// <summary>
		/// The low four bits hold the VariantValueType rather than a flag, so only values 0 to 15
		/// fit; every mask from MaskHasNumberFormat upward starts at bit 4 so it never overlaps
		/// them.
		/// </summary>
		const uint MaskCellValueType                      = 0x0000000F;
		const uint MaskHasNumberFormat                    = 0x00000010;
		const uint MaskHasAlignmentHorizontal             = 0x00000020;
		const uint MaskHasAlignmentVertical               = 0x00000040;
		const uint MaskHasAlignmentWrapText               = 0x00000080;
		const uint MaskHasAlignmentShrinkToFit            = 0x00000100;
		const uint MaskHasAlignmentIndent                 = 0x00000200;
		const uint MaskHasAlignmentTextRotation           = 0x00000400;
		/// <summary>
		/// Composite masks like this one are only read, never set: a getter using it is true when
		/// any one of the six alignment bits is set, not all of them.
		/// </summary>
		const uint MaskHasAlignment                       = MaskHasAlignmentVertical |
															MaskHasAlignmentHorizontal |
															MaskHasAlignmentWrapText |
															MaskHasAlignmentShrinkToFit |
															MaskHasAlignmentIndent |
															MaskHasAlignmentTextRotation;
		const uint MaskHasPatternFillType                 = 0x00000800;
		const uint MaskHasPatternFillBackColor            = 0x00001000;
		const uint MaskHasPatternFillForeColor            = 0x00002000;
		const uint MaskHasPatternFill                     = MaskHasPatternFillType |
															MaskHasPatternFillBackColor |
															MaskHasPatternFillForeColor;
		const uint MaskHasGradientFill                    = 0x00004000;
		const uint MaskHasFill                            = MaskHasPatternFill | MaskHasGradientFill;
		const uint MaskHasFontName                        = 0x00008000;
		const uint MaskHasFontSize                        = 0x00010000;
		const uint MaskHasFontBold                        = 0x00020000;
		const uint MaskHasFontItalic                      = 0x00040000;
		const uint MaskHasFontStrikeThrough               = 0x00080000;
		const uint MaskHasFontSchemeStyle                 = 0x00100000;
		const uint MaskHasFontUnderline                   = 0x00200000;
		const uint MaskHasFontColor                       = 0x00400000;
		const uint MaskHasFontScript                      = 0x00800000;
		const uint MaskHasFont                            = MaskHasFontName |
															MaskHasFontSize |
															MaskHasFontBold |
															MaskHasFontItalic |
															MaskHasFontStrikeThrough |
															MaskHasFontSchemeStyle |
															MaskHasFontUnderline |
															MaskHasFontColor |
															MaskHasFontScript;
		const uint MaskHasDiagonalBorders                 = 0x01000000;
		const uint MaskHasCellAlignment                   = 0x02000000;
		const uint MaskHasCellFill                        = 0x04000000;
		const uint MaskHasCellFont                        = 0x08000000;
		/// <summary>
		/// Covers every property bit from 0x10 through 0x08000000, that is bits 4 to 27, so
		/// clearing it keeps the value type in bits 0 to 3 and the four source flags in bits 28 to
		/// 31.
		/// </summary>
		const uint MaskFormattingOptions                  = MaskHasCellFont | MaskHasCellFill | MaskHasCellAlignment | MaskHasDiagonalBorders |
															MaskHasFont | MaskHasFill | MaskHasAlignment | MaskHasNumberFormat;
		/// <summary>
		/// The top four bits record which formatting sources apply to the cell, rather than which
		/// display properties have already been resolved.
		/// </summary>
		const uint MaskHasConditionalFormat               = 0x10000000;
		const uint MaskHasCellFormat                      = 0x20000000;
		const uint MaskHasTableFormat                     = 0x40000000;
		const uint MaskHasFormula                         = 0x80000000;

		/// <summary>
		/// Holds the value type and every flag; a zero value means no type and nothing resolved.
		/// </summary>
		uint packedValues;
		#endregion
		#region Properties
		/// <summary>
		/// The setter clears the four type bits before OR-ing in the new value, masked to four
		/// bits, so a value of 17 would be stored and read back as 1.
		/// </summary>
		public VariantValueType CellValueType { get { return (VariantValueType)(packedValues & MaskCellValueType); } set { packedValues &= ~MaskCellValueType; packedValues |= (uint)value & MaskCellValueType; } }
		public bool HasNumberFormat { get { return GetBooleanValue(MaskHasNumberFormat); } set { SetBooleanValue(MaskHasNumberFormat, value); } }
		public bool HasAlignmentHorizontal { get { return GetBooleanValue(MaskHasAlignmentHorizontal); } set { SetBooleanValue(MaskHasAlignmentHorizontal, value); } }
		public bool HasAlignmentVertical { get { return GetBooleanValue(MaskHasAlignmentVertical); } set { SetBooleanValue(MaskHasAlignmentVertical, value); } }
		public bool HasAlignmentWrapText { get { return GetBooleanValue(MaskHasAlignmentWrapText); } set { SetBooleanValue(MaskHasAlignmentWrapText, value); } }
		public bool HasAlignmentTextRotation { get { return GetBooleanValue(MaskHasAlignmentTextRotation); } set { SetBooleanValue(MaskHasAlignmentTextRotation, value); } }
		public bool HasAlignmentShrinkToFit { get { return GetBooleanValue(MaskHasAlignmentShrinkToFit); } set { SetBooleanValue(MaskHasAlignmentShrinkToFit, value); } }
		public bool HasAlignmentIndent { get { return GetBooleanValue(MaskHasAlignmentIndent); } set { SetBooleanValue(MaskHasAlignmentIndent, value); } }
		public bool HasPatternFillType { get { return GetBooleanValue(MaskHasPatternFillType); } set { SetBooleanValue(MaskHasPatternFillType, value); } }
		public bool HasPatternFillForeColor { get { return GetBooleanValue(MaskHasPatternFillForeColor); } set { SetBooleanValue(MaskHasPatternFillForeColor, value); } }
		public bool HasPatternFillBackColor { get { return GetBooleanValue(MaskHasPatternFillBackColor); } set { SetBooleanValue(MaskHasPatternFillBackColor, value); } }
		public bool HasGradientFill { get { return GetBooleanValue(MaskHasGradientFill); } set { SetBooleanValue(MaskHasGradientFill, value); } }
		public bool HasFontBold { get { return GetBooleanValue(MaskHasFontBold); } set { SetBooleanValue(MaskHasFontBold, value); } }
		public bool HasFontItalic { get { return GetBooleanValue(MaskHasFontItalic); } set { SetBooleanValue(MaskHasFontItalic, value); } }
		public bool HasFontStrikeThrough { get { return GetBooleanValue(MaskHasFontStrikeThrough); } set { SetBooleanValue(MaskHasFontStrikeThrough, value); } }
		public bool HasFontSchemeStyle { get { return GetBooleanValue(MaskHasFontSchemeStyle); } set { SetBooleanValue(MaskHasFontSchemeStyle, value); } }
		public bool HasFontUnderline { get { return GetBooleanValue(MaskHasFontUnderline); } set { SetBooleanValue(MaskHasFontUnderline, value); } }
		public bool HasFontName { get { return GetBooleanValue(MaskHasFontName); } set { SetBooleanValue(MaskHasFontName, value); } }
		public bool HasFontSize { get { return GetBooleanValue(MaskHasFontSize); } set { SetBooleanValue(MaskHasFontSize, value); } }
		public bool HasFontColor { get { return GetBooleanValue(MaskHasFontColor); } set { SetBooleanValue(MaskHasFontColor, value); } }
		public bool HasFontScript { get { return GetBooleanValue(MaskHasFontScript); } set { SetBooleanValue(MaskHasFontScript, value); } }
		public bool HasDiagonalBorders { get { return GetBooleanValue(MaskHasDiagonalBorders); } set { SetBooleanValue(MaskHasDiagonalBorders, value); } }
		public bool HasCellFont { get { return GetBooleanValue(MaskHasCellFont); } set { SetBooleanValue(MaskHasCellFont, value); } }
		public bool HasCellAlignment { get { return GetBooleanValue(MaskHasCellAlignment); } set { SetBooleanValue(MaskHasCellAlignment, value); } }
		public bool HasCellFill { get { return GetBooleanValue(MaskHasCellFill); } set { SetBooleanValue(MaskHasCellFill, value); } }
		public bool HasConditionalFormat { get { return GetBooleanValue(MaskHasConditionalFormat); } set { SetBooleanValue(MaskHasConditionalFormat, value); } }
		public bool HasCellFormat { get { return GetBooleanValue(MaskHasCellFormat); } set { SetBooleanValue(MaskHasCellFormat, value); } }
		public bool HasTableFormat { get { return GetBooleanValue(MaskHasTableFormat); } set { SetBooleanValue(MaskHasTableFormat, value); } }
		public bool HasFormula { get { return GetBooleanValue(MaskHasFormula); } set { SetBooleanValue(MaskHasFormula, value); } }
		/// <summary>
		/// True when any alignment bit is set; compare HasFullPatternFill, which needs all three
		/// pattern bits at once.
		/// </summary>
		public bool HasAlignment { get { return GetBooleanValue(MaskHasAlignment); } }
		public bool HasFill { get { return GetBooleanValue(MaskHasFill); } }
		public bool HasFont { get { return GetBooleanValue(MaskHasFont); } }
		public bool HasFullPatternFill { get { return HasPatternFillType && HasPatternFillForeColor && HasPatternFillBackColor; } }
		public bool HasPatternFill { get { return GetBooleanValue(MaskHasPatternFill); } }
		/// <summary>
		/// Also counts the value type bits, so options that only carry a nonzero CellValueType are
		/// not empty.
		/// </summary>
		public bool IsEmpty { get { return packedValues == 0; } }
		#endregion
		bool GetBooleanValue(uint mask) {
			return (packedValues & mask) != 0;
		}
		/// <summary>
		/// With a multi-bit mask this sets or clears every bit in it; the property setters pass
		/// only single-bit masks.
		/// </summary>
		void SetBooleanValue(uint mask, bool value) {
			if (value)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		public void Clear() {
			packedValues = 0;
		}
		/// <summary>
		/// Resets resolved properties while keeping CellValueType and the conditional, cell, table
		/// and formula flags, so the same options can drive a fresh resolution.
		/// </summary>
		public void ClearFormattingOptions() {
			packedValues &= ~MaskFormattingOptions;
		}
	}
	#endregion
	#region DisplayFormatAccumulator
	public class DisplayFormatAccumulator {
		#region Fields
		/// <summary>
		/// A sentinel meaning no number format was resolved; Finish passes it unchanged to the
		/// alignment and font when no source set one.
		/// </summary>
		internal const int DefaultNumberFormatIndex = -1;
		readonly DisplayFill fill = new DisplayFill();
		readonly DisplayAlignment alignment = new DisplayAlignment();
		readonly DisplayFont font = new DisplayFont();
		PaintedConditionalFormattingsInfo paintedCFInfo = PaintedConditionalFormattingsInfo.Empty;
		int numberFormatIndex = DefaultNumberFormatIndex;
		#endregion
		#region Properties
		public DisplayFill Fill { get { return fill; } }
		public DisplayAlignment Alignment { get { return alignment; } }
		public DisplayFont Font { get { return font; } }
		/// <summary>
		/// Stays null until a source sets it or Finish replaces null with the shared empty
		/// instance.
		/// </summary>
		public DisplayDiagonalBorders DiagonalBorders { get; set; }
		public PaintedConditionalFormattingsInfo PaintedCFInfo { get { return paintedCFInfo; } set { paintedCFInfo = value; } }
		public int NumberFormatIndex { get { return numberFormatIndex; } }
		#endregion
		/// <summary>
		/// First writer wins: once HasNumberFormat is set, later calls, such as those from
		/// lower-priority sources, leave the index alone.
		/// </summary>
		public void SetNumberFormatIndex(DisplayFormatOptions options, int value) {
			if (!options.HasNumberFormat) {
				this.numberFormatIndex = value;
				options.HasNumberFormat = true;
			}
		}
		public void SetDiagonalBorders(DisplayFormatOptions options, DisplayDiagonalBorders value) {
			if (!options.HasDiagonalBorders) {
				DiagonalBorders = value;
				options.HasDiagonalBorders = true;
			}
		}
		/// <summary>
		/// DisplayDiagonalBorders.Create may return the shared Empty instance, and the flag is set
		/// anyway, so a source with no diagonal lines still blocks later sources.
		/// </summary>
		public void SetDiagonalBorders(DocumentModel documentModel, DisplayFormatOptions options, BorderInfo border) {
			if (!options.HasDiagonalBorders) {
				DiagonalBorders = DisplayDiagonalBorders.Create(documentModel, border);
				options.HasDiagonalBorders = true;
			}
		}
		/// <summary>
		/// The order of calls sets priority under first-writer-wins: conditional formats, then the
		/// cell's own format, then the table style, then the default cell format, then the Normal
		/// style last to fill any gaps.
		/// </summary>
		protected void Update(DocumentModel documentModel, DisplayFormatOptions options, ConditionalFormatDisplayFormatUpdater cfUpdater, int cellFormatIndex, ActualTableStyleCellFormatting tableFormatting) {
			DocumentCache cache = documentModel.Cache;
			StyleSheet styleSheet = documentModel.StyleSheet;
			CellStyleBase normalStyle = styleSheet.CellStyles.Normal;
			int normalFormatIndex = styleSheet.DefaultCellFormatIndex;
			int normalStyleFormatIndex = normalStyle.FormatIndex;
			bool hasCellStyle = options.HasCellFormat;
			// The updater is cleared right after it is applied, so whatever it held is not carried
			// into a later call.
			if (options.HasConditionalFormat) {
				cfUpdater.Update(this, options);
				cfUpdater.Clear();
			}
			if (hasCellStyle) {
				// cellFormatIndex is read only when the options say the cell has its own format;
				// otherwise its value is ignored.
				CellFormatBase cellFormat = cache.CellFormatCache[cellFormatIndex];
				cellFormat.Update(this, options, cellFormatIndex, normalStyleFormatIndex);
			}
			// A null table formatting is allowed and just skips this step.
			if(tableFormatting != null)
				tableFormatting.Update(this, options, cache.DifferentialFormatCache);
			// The workbook's default format is used only when the cell has no format of its own,
			// and it runs after the table style, so table styling beats default formatting.
			if (!hasCellStyle) {
				CellFormatBase cellFormat = cache.CellFormatCache[normalFormatIndex];
				cellFormat.Update(this, options, normalFormatIndex, normalStyleFormatIndex);
			}
			// The Normal style runs last and unconditionally, so properties no other source set
			// come from it.
			normalStyle.Update(this, options);
		}
		/// <summary>
		/// Must run after Update: alignment and font completion receive the resolved
		/// numberFormatIndex, which may still be -1, and the fill defaults depend on which colors
		/// were resolved.
		/// </summary>
		void Finish(DocumentModel documentModel, Worksheet sheet, DisplayFormatOptions options) {
			this.fill.Finish(documentModel);
			this.alignment.Finish(documentModel, sheet, options, numberFormatIndex);
			this.font.Finish(documentModel, options, numberFormatIndex);
			// Ensures the produced DisplayFormat never carries null diagonal borders.
			if (DiagonalBorders == null)
				DiagonalBorders = DisplayDiagonalBorders.Empty;
		}
		/// <summary>
		/// Resolves the model from the sheet's workbook, then runs Update and Finish in that order
		/// before building the result.
		/// </summary>
		public DisplayFormat CreateDisplayFormat(Worksheet sheet, DisplayFormatOptions options, ConditionalFormatDisplayFormatUpdater cfUpdater, int cellFormatIndex, ActualTableStyleCellFormatting tableFormatting) {
			DocumentModel documentModel = sheet.Workbook;
			Update(documentModel, options, cfUpdater, cellFormatIndex, tableFormatting);
			Finish(documentModel, sheet, options);
			DisplayFormat result = new DisplayFormat();
			result.Alignment = alignment;
			result.Fill = fill;
			result.DiagonalBorders = DiagonalBorders;
			result.Font = font;
			// Records the model's content version at the time this format was built.
			result.StampVersion = documentModel.ContentVersion;
			result.PaintedCFInfo = paintedCFInfo;
			return result;
		}
	}
	#endregion
	#region DisplayGradientFill
	/// <summary>
	/// Stores only the index of the format that owns the gradient and whether that format is
	/// differential; no gradient colors are resolved here.
	/// </summary>
	public class DisplayGradientFill {
		#region Fields
		readonly int ownerFormatCacheIndex;
		readonly bool isDifferential;
		#endregion
		public DisplayGradientFill(int ownerFormatCacheIndex, bool isDifferential) {
			this.ownerFormatCacheIndex = ownerFormatCacheIndex;
			this.isDifferential = isDifferential;
		}
		public ModelFillType FillType { get { return ModelFillType.Gradient; } }
		public int OwnerFormatCacheIndex { get { return ownerFormatCacheIndex; } }
		public bool IsDifferential { get { return isDifferential; } }
		public void ApplySkinForeColor(IDocumentModelSkinColorProvider skinColorProvider) {
		}
	}
	#endregion

	#region DisplayPatternFill
	public class DisplayPatternFill {
		#region Properties
		public XlPatternType PatternType { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		/// <summary>
		/// Depends on enum order: only pattern types after Solid count as using the fore color,
		/// while None and Solid use just the back color.
		/// </summary>
		public bool ShouldUseForeColor { get { return PatternType > XlPatternType.Solid; } }
		public bool IsEmpty { get { return PatternType == XlPatternType.None; } }
		#endregion
		public void SetPatternType(DisplayFormatOptions options, XlPatternType value) {
			if (!options.HasPatternFillType) {
				PatternType = value;
				options.HasPatternFillType = true;
			}
		}
		/// <summary>
		/// Writes even if a higher-priority source already set the color, and still raises the flag
		/// so later Set calls are ignored.
		/// </summary>
		public void AlwaysSetBackColor(DisplayFormatOptions options, Color value) {
			BackColor = value;
			options.HasPatternFillBackColor = true;
		}
		public void AlwaysSetForeColor(DisplayFormatOptions options, Color value) {
			ForeColor = value;
			options.HasPatternFillForeColor = true;
		}
		public void SetBackColor(DisplayFormatOptions options, Color value) {
			if (!options.HasPatternFillBackColor) {
				BackColor = value;
				options.HasPatternFillBackColor = true;
			}
		}
		public void SetForeColor(DisplayFormatOptions options, Color value) {
			if (!options.HasPatternFillForeColor) {
				ForeColor = value;
				options.HasPatternFillForeColor = true;
			}
		}
		/// <summary>
		/// Resolves the color index through DisplayColorBuilder with defaultColor as its fallback,
		/// and only when no earlier source set the back color.
		/// </summary>
		public void SetBackColor(DocumentModel documentModel, DisplayFormatOptions options, int colorIndex, Color defaultColor) {
			if (!options.HasPatternFillBackColor) {
				BackColor = DisplayColorBuilder.CalculateColor(documentModel, colorIndex, defaultColor);
				options.HasPatternFillBackColor = true;
			}
		}
		public void SetForeColor(DocumentModel documentModel, DisplayFormatOptions options, int colorIndex, Color defaultColor) {
			if (!options.HasPatternFillForeColor) {
				ForeColor = DisplayColorBuilder.CalculateColor(documentModel, colorIndex, defaultColor);
				options.HasPatternFillForeColor = true;
			}
		}
		/// <summary>
		/// If the index can't be resolved, the flag stays clear, so a later source can still
		/// provide the fore color.
		/// </summary>
		public void TrySetForeColor(DocumentModel documentModel, DisplayFormatOptions options, int colorIndex) {
			if (!options.HasPatternFillForeColor) {
				Color value;
				if (DisplayColorBuilder.TryCalculateColor(documentModel, colorIndex, out value)) {
					ForeColor = value;
					options.HasPatternFillForeColor = true;
				}
			}
		}
		public void TrySetBackColor(DocumentModel documentModel, DisplayFormatOptions options, int colorIndex) {
			if (!options.HasPatternFillBackColor) {
				Color value;
				if (DisplayColorBuilder.TryCalculateColor(documentModel, colorIndex, out value)) {
					BackColor = value;
					options.HasPatternFillBackColor = true;
				}
			}
		}
		/// <summary>
		/// Fills in defaults. Example: pattern None, fore color red, back color empty gives
		/// hasForeColor true, so the pattern becomes Solid; since Solid now has no back color, the
		/// back color becomes the document's default background color.
		/// </summary>
		public void Finish(DocumentModel documentModel) {
			bool hasForeColor = !DXColor.IsTransparentOrEmpty(ForeColor);
			bool hasBackColor = !DXColor.IsTransparentOrEmpty(BackColor);
			if (PatternType == XlPatternType.None)
				if (hasForeColor || hasBackColor)
					PatternType = XlPatternType.Solid;
			if (PatternType == XlPatternType.Solid && !hasBackColor)
				BackColor = DisplayColorBuilder.CalculateDefaultBackgroundColor(documentModel);
		}
		/// <summary>
		/// Only patterns that use the fore color take the skin color, and only when their fore
		/// color is empty or transparent.
		/// </summary>
		public void ApplySkinForeColor(IDocumentModelSkinColorProvider skinColorProvider) {
			if (skinColorProvider != null && ShouldUseForeColor && DXColor.IsTransparentOrEmpty(ForeColor))
				ForeColor = skinColorProvider.SkinForeColor;
		}
	}
	#endregion

	#region DisplayFill
	public class DisplayFill {
		#region Fields
		readonly DisplayPatternFill patternFill = new DisplayPatternFill();
		DisplayGradientFill gradientFill;
		#endregion
		#region Properties
		public DisplayPatternFill PatternFill { get { return patternFill; } }
		public DisplayGradientFill GradientFill { get { return gradientFill; } }
		/// <summary>
		/// A fill counts as visible when a gradient exists or the pattern type is anything other
		/// than None; colors alone don't matter here.
		/// </summary>
		public bool IsVisible { get { return gradientFill != null || !patternFill.IsEmpty; } }
		#endregion
		/// <summary>
		/// Checks every fill bit, not just the gradient bit, so any pattern type or color set by an
		/// earlier source blocks the gradient completely.
		/// </summary>
		public void SetGradientFill(DisplayFormatOptions options, int ownerFormatCacheIndex, bool isDifferential) {
			if (options.HasFill)
				return;
			this.gradientFill = new DisplayGradientFill(ownerFormatCacheIndex, isDifferential);
			options.HasGradientFill = true;
		}
		/// <summary>
		/// When a gradient is present, pattern defaults are skipped, so no implied Solid pattern or
		/// default background is added.
		/// </summary>
		public void Finish(DocumentModel documentModel) {
			if (GradientFill == null)
				PatternFill.Finish(documentModel);
		}
		/// <summary>
		/// Gradients take no skin color; only the pattern fill is adjusted.
		/// </summary>
		public void ApplySkinForeColor(IDocumentModelSkinColorProvider skinColorProvider) {
			if(GradientFill == null)
				patternFill.ApplySkinForeColor(skinColorProvider);
		}
	}
	#endregion
	#region DisplayDiagonalBorders
	/// <summary>
	/// Packs line style and the two diagonal directions into one byte, with the color kept apart.
	/// </summary>
	public class DisplayDiagonalBorders {
		// Properties in packedValues:
		// 0..3 style
		// 4    has up
		// 5    has down
		const byte MaskStyle = 0xF;
		const byte MaskHasUp = 0x10;
		const byte MaskHasDown = 0x20;
		#region FIelds
		/// <summary>
		/// This same instance is returned by Empty and by Create for every border without a visible
		/// diagonal.
		/// </summary>
		static readonly DisplayDiagonalBorders empty = new DisplayDiagonalBorders();
		byte packedValues;
		Color color;
		#endregion


		public static DisplayDiagonalBorders Empty { get { return empty; } }
		/// <summary>
		/// Returns Empty when the style is None or neither direction is set. Example: a thin style
		/// with only DiagonalUp gives a new instance with HasUp true, HasDown false and the style
		/// in the low four bits.
		/// </summary>
		public static DisplayDiagonalBorders Create(DocumentModel documentModel, BorderInfo border) {
			XlBorderLineStyle style = border.DiagonalLineStyle;
			if (style == XlBorderLineStyle.None)
				return empty;
			bool up = border.DiagonalUp;
			bool down = border.DiagonalDown;
			if (!up && !down)
				return empty;
			DisplayDiagonalBorders result = new DisplayDiagonalBorders();
			result.HasUp = up;
			result.HasDown = down;
			result.Style = style;
			// The color index resolves with an empty color as fallback, which ApplySkinColor may
			// later replace.
			result.Color = DisplayColorBuilder.CalculateColor(documentModel, border.DiagonalColorIndex, DXColor.Empty);
			return result;
		}

		#region Properties
		public byte PackedValues { get { return packedValues; } set { packedValues = value; } }
		/// <summary>
		/// Empty only when style, directions and color are all blank, so a non-empty result from
		/// Create is never empty.
		/// </summary>
		public bool IsEmpty { get { return packedValues == 0 && DXColor.IsTransparentOrEmpty(color); } }
		public Color Color { get { return color; } set { color = value; } }
		/// <summary>
		/// Keeps only the low four bits of the style value and leaves the direction bits untouched.
		/// </summary>
		public XlBorderLineStyle Style { get { return (XlBorderLineStyle)(packedValues & MaskStyle); } set { byte mask = MaskStyle; packedValues &= (byte)~mask; packedValues |= (byte)(((byte)value) & mask); } }
		public bool HasUp { get { return GetBooleanValue(MaskHasUp); } set { SetBooleanValue(MaskHasUp, value); } }
		public bool HasDown { get { return GetBooleanValue(MaskHasDown); } set { SetBooleanValue(MaskHasDown, value); } }
		#endregion

		bool GetBooleanValue(byte mask) {
			return (packedValues & mask) != 0;
		}
		void SetBooleanValue(byte mask, bool value) {
			if (value)
				packedValues |= mask;
			else
				packedValues &= (byte)~mask;
		}
		/// <summary>
		/// Recolors only a visible diagonal, meaning a direction, a style other than None and a
		/// provider, whose color is empty or transparent.
		/// </summary>
		public void ApplySkinColor(IDocumentModelSkinColorProvider skinColorProvider) {
			if ((HasDown || HasUp) && Style != XlBorderLineStyle.None && skinColorProvider != null && DXColor.IsTransparentOrEmpty(Color))
				Color = skinColorProvider.SkinForeColor;
		}
	}
	#endregion
}
