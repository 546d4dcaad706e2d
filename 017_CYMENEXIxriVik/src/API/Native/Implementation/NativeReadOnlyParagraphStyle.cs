/*
 * Presents a named paragraph style as one flat read-only object. Each property is forwarded to one
 * of two snapshots it holds: one of paragraph formatting and one of character formatting. The only
 * thing it stores of its own is the name, so every value and conversion, such as the halved font
 * sizes, comes from those snapshots.
 */
using System.Drawing;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyParagraphStyle
	internal class NativeReadOnlyParagraphStyle : ReadOnlyParagraphStyle {
		readonly NativeReadOnlyParagraphProperties paragraphProperties;
		readonly NativeReadOnlyTextProperties textProperties;
		readonly string name;
		/// <summary>
		/// No argument is checked. A null snapshot is stored as given and shows up only as a
		/// NullReferenceException when a property that forwards to it is read.
		/// </summary>
		internal NativeReadOnlyParagraphStyle(string name, NativeReadOnlyParagraphProperties paragraphProperties, NativeReadOnlyTextProperties textProperties) {			
			this.paragraphProperties = paragraphProperties;
			this.textProperties = textProperties;
			this.name = name;
		}
		#region ReadOnlyParagraphStyle Members
		/// <summary>
		/// FontSize and DoubleFontSize both come from the text snapshot, which halves the stored
		/// double size. A DoubleFontSize of 22 reads back as a FontSize of 11.
		/// </summary>
		public float FontSize { get { return textProperties.FontSize; } }
		public int Spacing { get { return textProperties.Spacing; } }
		public float KerningThreshold { get { return textProperties.KerningThreshold; } }
		public int Scale { get { return textProperties.Scale; } }
		public float Position { get { return textProperties.Position; } }
		public bool SnapToGrid { get { return textProperties.SnapToGrid; } }
		public bool AllCaps { get { return textProperties.AllCaps; } }
		public bool SmallCaps { get { return textProperties.SmallCaps; } }
		public bool FontBold { get { return textProperties.FontBold; } }
		public bool FontItalic { get { return textProperties.FontItalic; } }
		public bool Hidden { get { return textProperties.Hidden; } }
		/// <summary>
		/// Hidden and Visible are independent. Hidden comes from the character formatting, while
		/// Visible is the flag the text snapshot was constructed with.
		/// </summary>
		public bool Visible { get { return textProperties.Visible; } }
		public bool WidowOrphanControl { get { return paragraphProperties.WidowOrphanControl; } }
		public bool KeepLinesTogether { get { return paragraphProperties.KeepLinesTogether; } }
		public bool KeepWithNext { get { return paragraphProperties.KeepWithNext; } }
		public bool StrikeoutWordsOnly { get { return textProperties.StrikeoutWordsOnly; } }
		public bool UnderlineWordsOnly { get { return textProperties.UnderlineWordsOnly; } }
		public int DoubleFontSize { get { return textProperties.DoubleFontSize; } }
		public int FirstLineIndent { get { return paragraphProperties.FirstLineIndent; } }
		/// <summary>
		/// The list level and numbering list index are whatever the caller passed to the paragraph
		/// snapshot, not values read from the style's formatting.
		/// </summary>
		public int ListLevel { get { return paragraphProperties.ListLevel; } }
		public int NumberingListIndex { get { return paragraphProperties.NumberingListIndex; } }
		public int OutlineLevel { get { return paragraphProperties.OutlineLevel; } }
		public int LeftIndent { get { return paragraphProperties.LeftIndent; } }
		public int RightIndent { get { return paragraphProperties.RightIndent; } }
		public int SpacingAfter { get { return paragraphProperties.SpacingAfter; } }
		public int SpacingBefore { get { return paragraphProperties.SpacingBefore; } }
		public float LineSpacing { get { return paragraphProperties.LineSpacing; } }
		public string FontName { get { return textProperties.FontName; } }
		public string FontNameAscii { get { return textProperties.FontNameAscii; } }
		public string FontNameHighAnsi { get { return textProperties.FontNameHighAnsi; } }
		public string FontNameComplexScript { get { return textProperties.FontNameComplexScript; } }
		public string FontNameEastAsia { get { return textProperties.FontNameEastAsia; } }
		public ThemeFont ThemeFontAscii { get { return textProperties.ThemeFontAscii; } }
		public ThemeFont ThemeFontHighAnsi { get { return textProperties.ThemeFontHighAnsi; } }
		public ThemeFont ThemeFontComplexScript { get { return textProperties.ThemeFontComplexScript; } }
		public ThemeFont ThemeFontEastAsia { get { return textProperties.ThemeFontEastAsia; } }
		public string Name { get { return name; } }
		/// <summary>
		/// BackColor is taken from the character snapshot, not from the paragraph snapshot's own
		/// BackColor. It therefore reports the text background as resolved through the color
		/// provider.
		/// </summary>
		public Color BackColor { get { return textProperties.BackColor; } }
		public Color HighlightColor { get { return textProperties.HighlightColor; } }
		public Color ForeColor { get { return textProperties.ForeColor; } }
		public Color StrikeoutColor { get { return textProperties.StrikeoutColor; } }
		public Color UnderlineColor { get { return textProperties.UnderlineColor; } }
		public ParagraphAlignment Alignment { get { return paragraphProperties.Alignment; } }
		public bool RightToLeft { get { return paragraphProperties.RightToLeft; } }
		public ParagraphFirstLineIndent FirstLineIndentType { get { return paragraphProperties.FirstLineIndentType; } }
		public ParagraphLineSpacing LineSpacingType { get { return paragraphProperties.LineSpacingType; } }
		/// <summary>
		/// Script is forwarded as the Office formatting type with no conversion, unlike the theme
		/// font, strikeout and underline values, which the text snapshot casts to API enumerations.
		/// </summary>
		public CYMENEX.Office.CharacterFormattingScript Script { get { return textProperties.Script; } }
		public StrikeoutType StrikeoutType { get { return textProperties.StrikeoutType; } }
		public UnderlineType UnderlineType { get { return textProperties.UnderlineType; } }
		#endregion
	}
	#endregion
}
