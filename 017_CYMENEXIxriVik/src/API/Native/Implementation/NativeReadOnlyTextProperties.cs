/*
 * Read-only character formatting for the public API, built from a clone of the model's formatting
 * info. The five colors are resolved once at construction through the supplied color provider and
 * stored. The other properties read the clone on each access, turning half-unit values into floats
 * and model enumerations into API enumerations by cast. The style name and visibility are passed
 * in by the caller and stored as given.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Office.Numbering;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyTextProperties
	public class NativeReadOnlyTextProperties : ReadOnlyTextProperties {
		readonly CharacterFormattingInfo values;
		readonly bool visible;
		readonly string styleName;
		readonly Color backColor;
		readonly Color highlightColor;
		readonly Color foreColor;
		readonly Color strikeoutColor;
		readonly Color underlineColor;
		internal NativeReadOnlyTextProperties(CharacterFormattingInfo info, IColorProvider colorProvider, string styleName, bool visible) {			
			// The properties below read this clone, not the caller's info, while the five colors
			// are computed from the caller's info here, once.
			values = info.Clone();
			this.backColor = info.GetActualBackColor(colorProvider);
			this.highlightColor = info.GetHighlightColor(colorProvider);
			this.foreColor = info.GetForeColor(colorProvider);
			this.strikeoutColor = info.GetStrikeoutColor(colorProvider);
			this.underlineColor = info.GetUnderlineColor(colorProvider);
			this.styleName = styleName;
			this.visible = visible;
		}
		#region ReadOnlyTextProperties Members
		/// <summary>
		/// Sizes are stored doubled, so dividing by 2.0f keeps the half: a DoubleFontSize of 21
		/// gives a FontSize of 10.5, where integer division would give 10.
		/// </summary>
		public float FontSize { get { return values.DoubleFontSize / 2.0f; } }
		public int Spacing { get { return values.Spacing; } }
		/// <summary>
		/// KerningThreshold and Position use the same halving, so a stored VerticalOffset of -3
		/// reads as a Position of -1.5.
		/// </summary>
		public float KerningThreshold { get { return values.KerningThreshold / 2.0f; } }
		public int Scale { get { return values.Scale; } }
		public float Position { get { return values.VerticalOffset / 2.0f; } }
		public bool SnapToGrid { get { return values.SnapToGrid; } }
		public bool AllCaps { get { return values.AllCaps; } }
		public bool SmallCaps { get { return values.SmallCaps; } }
		public Color BackColor { get { return backColor; } }
		public int DoubleFontSize { get { return values.DoubleFontSize; } }
		public bool FontBold { get { return values.FontBold; } }
		public bool FontItalic { get { return values.FontItalic; } }
		public string FontName { get { return values.FontName; } }
		public string FontNameAscii { get { return values.FontNameAscii; } }
		public string FontNameHighAnsi { get { return values.FontNameHighAnsi; } }
		public string FontNameComplexScript { get { return values.FontNameComplexScript; } }
		public string FontNameEastAsia { get { return values.FontNameEastAsia; } }
		/// <summary>
		/// The theme font, strikeout and underline types are numeric casts, so the API enum values
		/// must follow the model's numbering.
		/// </summary>
		public ThemeFont ThemeFontAscii { get { return (ThemeFont)values.ThemeFontAscii; } }
		public ThemeFont ThemeFontHighAnsi { get { return (ThemeFont)values.ThemeFontHighAnsi; } }
		public ThemeFont ThemeFontComplexScript { get { return (ThemeFont)values.ThemeFontComplexScript; } }
		public ThemeFont ThemeFontEastAsia { get { return (ThemeFont)values.ThemeFontEastAsia; } }
		public string StyleName { get { return styleName; } }
		public bool Hidden { get { return values.Hidden; } }
		/// <summary>
		/// Visible is the constructor flag and can differ from Hidden, which comes from the
		/// formatting itself.
		/// </summary>
		public bool Visible { get { return visible; } }
		public StrikeoutType StrikeoutType { get { return (StrikeoutType)values.FontStrikeoutType; } }
		public UnderlineType UnderlineType { get { return (UnderlineType)values.FontUnderlineType; } }
		public Color ForeColor { get { return foreColor; } }
		public Color HighlightColor { get { return highlightColor; } }
		public Color StrikeoutColor { get { return strikeoutColor; } }
		public bool StrikeoutWordsOnly { get { return values.StrikeoutWordsOnly; } }
		public Color UnderlineColor { get { return underlineColor; } }
		public bool UnderlineWordsOnly { get { return values.UnderlineWordsOnly; } }
		public CYMENEX.Office.CharacterFormattingScript Script { get { return values.Script; } }
		#endregion
	}
	#endregion
}
