/*
 * Turns the child elements of an OpenXML run-properties block into values on a
 * CharacterFormattingBase, one small destination class per element. Each destination receives the
 * importer and the formatting object to fill, reads the attributes of its element once in
 * ProcessElementOpen, and writes one or a few properties; missing or out-of-range input usually
 * leaves the existing value alone or is clamped to a fixed range. Font names are the exception:
 * FontNameDestination splits them across the ASCII, high-ANSI, complex-script and East Asian
 * slots, lets theme fonts override explicit names, and can report the collected fonts to an
 * optional provider. Run style references are resolved through the importer and written to its
 * current Position instead of to a formatting object.
 */
#region Using Directives

using System;
using System.Xml;
using System.Security.Cryptography;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Export.Rtf;
using System.Text;
using CYMENEX.IxriVik.Export.OpenXml;
#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region CharacterFormattingLeafElementDestination (abstract class)
	/// <summary>
	/// Base for the leaf destinations below that write into a shared CharacterFormattingBase; Guard
	/// rejects a null target in the constructor, so subclasses can write to CharacterProperties
	/// without checking it.
	/// </summary>
	public abstract class CharacterFormattingLeafElementDestination : LeafElementDestination {
		readonly CharacterFormattingBase characterProperties;
		protected CharacterFormattingLeafElementDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer) {
			Guard.ArgumentNotNull(characterProperties, "characterProperties");
			this.characterProperties = characterProperties;
		}
		public CharacterFormattingBase CharacterProperties { get { return characterProperties; } }
	}
	#endregion

	#region BoldDestination
	public class BoldDestination : CharacterFormattingLeafElementDestination {
		public BoldDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The on/off result is assigned as is, so an element with an off value clears bold
			// that an earlier element or style had set on this formatting object.
			CharacterProperties.FontBold = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region ItalicDestination
	public class ItalicDestination : CharacterFormattingLeafElementDestination {
		public ItalicDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.FontItalic = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region BoldComplexScriptDestination
	public class BoldComplexScriptDestination : CharacterFormattingLeafElementDestination {
		public BoldComplexScriptDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.FontBoldComplexScript = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region ItalicComplexScriptDestination
	public class ItalicComplexScriptDestination : CharacterFormattingLeafElementDestination {
		public ItalicComplexScriptDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.FontItalicComplexScript = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region AllCapsDestination
	public class AllCapsDestination : CharacterFormattingLeafElementDestination {
		public AllCapsDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.AllCaps = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region SmallCapsDestination
	public class SmallCapsDestination : CharacterFormattingLeafElementDestination {
		public SmallCapsDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.SmallCaps = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region HiddenTextDestination
	public class HiddenTextDestination : CharacterFormattingLeafElementDestination {
		public HiddenTextDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.Hidden = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region SingleStrikeThroughDestination
	public class SingleStrikeThroughDestination : CharacterFormattingLeafElementDestination {
		public SingleStrikeThroughDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Turning strike off only resets the type when it is currently Single, so an off value
			// here cannot cancel a double strike. Example: dstrike on sets Double, then strike
			// with an off value sees Double, not Single, and leaves it.
			bool value = Importer.GetWpSTOnOffValue(reader, "val");
			if (value)
				CharacterProperties.FontStrikeoutType = StrikeoutType.Single;
			else
				if (CharacterProperties.FontStrikeoutType == StrikeoutType.Single)
					CharacterProperties.FontStrikeoutType = StrikeoutType.None;
		}
	}
	#endregion

	#region DoubleStrikeThroughDestination
	public class DoubleStrikeThroughDestination : CharacterFormattingLeafElementDestination {
		public DoubleStrikeThroughDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			bool value = Importer.GetWpSTOnOffValue(reader, "val");
			// Mirror of the single-strike case: an off value clears only a Double strike and
			// leaves a Single one in place.
			if (value)
				CharacterProperties.FontStrikeoutType = StrikeoutType.Double;
			else
				if (CharacterProperties.FontStrikeoutType == StrikeoutType.Double)
					CharacterProperties.FontStrikeoutType = StrikeoutType.None;
		}
	}
	#endregion

	#region ForeColorDestination
	public class ForeColorDestination : CharacterFormattingLeafElementDestination {
		public ForeColorDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// When no color can be built from the attributes, the method returns early and the
			// existing ForeColorIndex stays; otherwise the color is registered in the document's
			// ColorModelInfoCache and only its index is kept on the properties.
			ColorModelInfo colorInfo = OpenXmlColorImportHelper.CreateColorModelInfo(Importer, reader, "val", true);
			if (colorInfo == null)
				return;
			ColorModelInfoCache cache = Importer.DocumentModel.Cache.ColorModelInfoCache;
			CharacterProperties.ForeColorIndex = cache.GetItemIndex(colorInfo);
		}
	}
	#endregion

	#region HighlightColorDestination
	public class HighlightColorDestination : CharacterFormattingLeafElementDestination {
		public HighlightColorDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Unlike the fore color, there is no early return here: whatever CreateColorModelInfo
			// returns is handed to ColorModelInfo.GetColorIndex and the result is always assigned
			// to HighlightColorIndex.
			ColorModelInfo colorInfo = OpenXmlColorImportHelper.CreateColorModelInfo(Importer, reader, "val");
			ColorModelInfoCache cache = Importer.DocumentModel.Cache.ColorModelInfoCache;
			CharacterProperties.HighlightColorIndex = ColorModelInfo.GetColorIndex(cache, colorInfo);
		}
	}
	#endregion

	#region CharacterShadingDestination
	public class CharacterShadingDestination : CharacterFormattingLeafElementDestination {
		public CharacterShadingDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}

		public override void ProcessElementOpen(XmlReader reader) {
		}
	}
	#endregion

	#region FontSizeDestination
	public class FontSizeDestination : CharacterFormattingLeafElementDestination {
		public FontSizeDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// -1 is the fallback when val cannot be read, and only positive sizes are stored, so a
			// missing, zero or negative value keeps the current size. The value read as half
			// points goes unchanged into DoubleFontSize.
			int value = Importer.GetHalfPointsIntegerValue(reader, "val", -1);
			if (value > 0)
				CharacterProperties.DoubleFontSize = Math.Max(1, value);
		}
	}
	#endregion

	#region FontSizeComplexScriptDestination
	public class FontSizeComplexScriptDestination : CharacterFormattingLeafElementDestination {
		public FontSizeComplexScriptDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Same rule as FontSizeDestination, applied to the complex-script size.
			int value = Importer.GetHalfPointsIntegerValue(reader, "val", -1);
			if (value > 0)
				CharacterProperties.DoubleFontSizeComplexScript = Math.Max(1, value);
		}
	}
	#endregion

	#region FontScriptDestination
	public class FontScriptDestination : CharacterFormattingLeafElementDestination {
		public FontScriptDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string valStr = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			// A missing val gives null, which matches no case, and any unknown text is ignored
			// too; in both cases Script keeps its previous value.
			switch (valStr) {
				case "baseline":
					CharacterProperties.Script = CharacterFormattingScript.Normal;
					break;
				case "subscript":
					CharacterProperties.Script = CharacterFormattingScript.Subscript;
					break;
				case "superscript":
					CharacterProperties.Script = CharacterFormattingScript.Superscript;
					break;
			}
		}
	}
	#endregion

	#region FontNameDestination
	/// <summary>
	/// Reads the font attributes of a fonts element; the provider is optional
	/// (DefaultFontNameDestination passes null) and, when set, receives a CharacterPropertiesFonts
	/// built from the same attributes.
	/// </summary>
	public class FontNameDestination : CharacterFormattingLeafElementDestination {
		readonly ICharacterPropertiesFontsProvider fontsProvider;
		public FontNameDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties, ICharacterPropertiesFontsProvider fontsProvider)
			: base(importer, characterProperties) {
			this.fontsProvider = fontsProvider;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string fontName = ReadFontName(reader);
			// An empty result leaves FontName unchanged, so a fonts element that only names theme
			// fonts does not wipe an inherited name.
			if (!String.IsNullOrEmpty(fontName))
				CharacterProperties.FontName = fontName;
		}
		/// <summary>
		/// Path used when the document model does not use theme fonts: nothing is written into the
		/// per-script slots, and the result is ascii, else hAnsi, else an empty string.
		/// </summary>
		protected string ReadFontNameLegacy(XmlReader reader) {
			ThemeFontType csTheme = ThemeFontType.None;
			if (Importer.FormatSupportsThemes) {
				// Enum.TryParse is case-insensitive here; a missing or unknown cstheme value falls
				// back to None.
				if (!Enum.TryParse<ThemeFontType>(reader.GetAttribute("cstheme", Importer.WordProcessingNamespaceConst), true, out csTheme))
					csTheme = ThemeFontType.None;
			}
			string ascii = reader.GetAttribute("ascii", Importer.WordProcessingNamespaceConst);
			// GetWordProcessingMLValue picks one of the two attribute spellings, "hAnsi" or
			// "h-ansi", and the East Asian name below is read the same way.
			string hAnsi = reader.GetAttribute(Importer.GetWordProcessingMLValue(new WordProcessingMLValue("hAnsi", "h-ansi")), Importer.WordProcessingNamespaceConst);
			if (fontsProvider != null)
				fontsProvider.Fonts = new CharacterPropertiesFonts(DocumentModel) {
					Ascii = ascii,
					HAnsi = hAnsi,
					Cs = reader.GetAttribute("cs", Importer.WordProcessingNamespaceConst),
					EastAsia = reader.GetAttribute(Importer.GetWordProcessingMLValue(new WordProcessingMLValue("eastAsia", "fareast")), Importer.WordProcessingNamespaceConst),
					CsTheme = csTheme
				};
			if (!String.IsNullOrEmpty(ascii))
				return ascii;
			if (!String.IsNullOrEmpty(hAnsi))
				return hAnsi;
			return String.Empty;
		}
		protected virtual string ReadFontName(XmlReader reader) {
			// Without theme fonts the legacy reader does all the work and the per-script slots
			// stay untouched.
			if (!DocumentModel.UseThemeFonts)
				return ReadFontNameLegacy(reader);
			string ascii = reader.GetAttribute("ascii", Importer.WordProcessingNamespaceConst);
			// Each explicit name fills its own slot and sets that slot's theme font to None, so an
			// inherited theme does not hide the name written here.
			if (!String.IsNullOrEmpty(ascii)) {
				CharacterProperties.FontNameAscii = ascii;
				CharacterProperties.ThemeFontAscii = ThemeFontType.None;
			}
			WordProcessingMLValue hAnsiVal = new WordProcessingMLValue("hAnsi", "h-ansi");
			string hAnsi = reader.GetAttribute(Importer.GetWordProcessingMLValue(hAnsiVal), Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(hAnsi)) {
				CharacterProperties.FontNameHighAnsi = hAnsi;
				CharacterProperties.ThemeFontHighAnsi = ThemeFontType.None;
			}
			string cs = reader.GetAttribute("cs", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(cs)) {
				CharacterProperties.FontNameComplexScript = cs;
				CharacterProperties.ThemeFontComplexScript = ThemeFontType.None;
			}
			string eastAsia = reader.GetAttribute(Importer.GetWordProcessingMLValue(new WordProcessingMLValue("eastAsia", "fareast")), Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(eastAsia)) {
				CharacterProperties.FontNameEastAsia = eastAsia;
				CharacterProperties.ThemeFontEastAsia = ThemeFontType.None;
			}
			ThemeFontType csTheme = ThemeFontType.None;
			// Theme attributes are read after the plain names on purpose: a theme other than None
			// empties the matching name and calls ResetUse on its use flag, so the theme wins.
			// Example: ascii="Arial" with asciiTheme="minorHAnsi" ends with an empty FontNameAscii
			// and ThemeFontAscii set, while the method still returns "Arial" from the local
			// variable.
			if (Importer.FormatSupportsThemes) {
				string temp = reader.GetAttribute("asciiTheme", Importer.WordProcessingNamespaceConst);
				ThemeFontType asciiTheme;
				if (!String.IsNullOrEmpty(temp)) {
					// A theme value given but not found in themeFontTypeTable is looked up with
					// None as the default, so the name written earlier is kept.
					asciiTheme = Importer.GetWpEnumValueCore<ThemeFontType>(temp, WordProcessingMLBaseExporter.themeFontTypeTable.Value, ThemeFontType.None);
					CharacterProperties.ThemeFontAscii = asciiTheme;
					if (asciiTheme != ThemeFontType.None) {
						CharacterProperties.FontNameAscii = String.Empty;
						CharacterProperties.ResetUse(CharacterFormattingOptions.Mask.UseFontNameAscii);
					}
				}
				else
					asciiTheme = ThemeFontType.None;

				temp = reader.GetAttribute("hAnsiTheme", Importer.WordProcessingNamespaceConst);
				ThemeFontType hAnsiTheme;
				if (!String.IsNullOrEmpty(temp)) {
					hAnsiTheme = Importer.GetWpEnumValueCore<ThemeFontType>(temp, WordProcessingMLBaseExporter.themeFontTypeTable.Value, ThemeFontType.None);
					CharacterProperties.ThemeFontHighAnsi = hAnsiTheme;
					if (hAnsiTheme != ThemeFontType.None) {
						CharacterProperties.FontNameHighAnsi = String.Empty;
						CharacterProperties.ResetUse(CharacterFormattingOptions.Mask.UseFontNameHighAnsi);
					}
				} else
					hAnsiTheme = ThemeFontType.None;
				temp = reader.GetAttribute("cstheme", Importer.WordProcessingNamespaceConst);
				ThemeFontType csTheme2;
				if (!String.IsNullOrEmpty(temp)) {
					csTheme2 = Importer.GetWpEnumValueCore<ThemeFontType>(temp, WordProcessingMLBaseExporter.themeFontTypeTable.Value, ThemeFontType.None);
					CharacterProperties.ThemeFontComplexScript = csTheme2;
					if (csTheme2 != ThemeFontType.None) {
						CharacterProperties.FontNameComplexScript = String.Empty;
						CharacterProperties.ResetUse(CharacterFormattingOptions.Mask.UseFontNameComplexScript);
					}
				} else
					csTheme2 = ThemeFontType.None;
				// Only the complex-script theme reaches the provider, through csTheme; the other
				// theme types are used just for the properties above.
				csTheme = csTheme2;
				temp = reader.GetAttribute("eastAsiaTheme", Importer.WordProcessingNamespaceConst);
				ThemeFontType eastAsiaTheme;
				if (!String.IsNullOrEmpty(temp)) {
					eastAsiaTheme = Importer.GetWpEnumValueCore<ThemeFontType>(temp, WordProcessingMLBaseExporter.themeFontTypeTable.Value, ThemeFontType.None);
					CharacterProperties.ThemeFontEastAsia = eastAsiaTheme;
					if (eastAsiaTheme != ThemeFontType.None) {
						CharacterProperties.FontNameEastAsia = String.Empty;
						CharacterProperties.ResetUse(CharacterFormattingOptions.Mask.UseFontNameEastAsia);
					}
				} else
					eastAsiaTheme = ThemeFontType.None;
				string hint = reader.GetAttribute("hint", Importer.WordProcessingNamespaceConst);
				// The hint is read only when the format supports themes and, like the theme
				// attributes, is looked up in an exporter table with Default supplied as the
				// default.
				if (!String.IsNullOrEmpty(hint))
					CharacterProperties.ThemeFontHint = Importer.GetWpEnumValueCore<FontTypeHint>(hint, WordProcessingMLBaseExporter.fontTypeHintTable.Value, FontTypeHint.Default);
			}
			// Ascii and HAnsi come from the raw attributes, but Cs and EastAsia come from
			// CharacterProperties, so a theme that cleared those names gives empty strings, and a
			// missing attribute passes on whatever value the properties already held.
			if (fontsProvider != null)
				fontsProvider.Fonts = new CharacterPropertiesFonts(DocumentModel) {
					Ascii = ascii,
					HAnsi = hAnsi,
					Cs = CharacterProperties.FontNameComplexScript,
					EastAsia = CharacterProperties.FontNameEastAsia,
					CsTheme = csTheme
				};
			// Only ascii and hAnsi decide the return value; complex-script and East Asian names
			// never become FontName here.
			if (!String.IsNullOrEmpty(ascii))
				return ascii;
			if (!String.IsNullOrEmpty(hAnsi))
				return hAnsi;
			return String.Empty;
		}
	}
	#endregion

	#region DefaultFontNameDestination
	/// <summary>
	/// Destination for the document default fonts: it passes no fonts provider, and its fallback
	/// chain ends in a fixed default name.
	/// </summary>
	public class DefaultFontNameDestination : FontNameDestination {
		public DefaultFontNameDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties, null) {
		}
		protected override string ReadFontName(XmlReader reader) {
			// Called for its effect on the per-script slots and theme fonts; its return value is
			// discarded and the name is chosen again below.
			base.ReadFontName(reader);
			string ascii = reader.GetAttribute("ascii", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(ascii))
				return ascii;
			WordProcessingMLValue hAnsiVal = new WordProcessingMLValue("hAnsi", "h-ansi");
			ascii = reader.GetAttribute(Importer.GetWordProcessingMLValue(hAnsiVal), Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(ascii))
				return ascii;
			// Unlike the base class, the complex-script and East Asian names are also tried before
			// falling back.
			ascii = reader.GetAttribute("cs", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(ascii))
				return ascii;
			// The East Asian name is read here by its literal attribute name "eastAsia", not
			// through GetWordProcessingMLValue.
			ascii = reader.GetAttribute("eastAsia", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(ascii))
				return ascii;
			// Reached only when none of the four attributes is present, so the result depends on
			// RichEditControlCompatibility.DefaultFontName.
			return RichEditControlCompatibility.DefaultFontName;
		}
	}
	#endregion

	#region LanguageDestination
	public class LanguageDestination : CharacterFormattingLeafElementDestination {
		public LanguageDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			LangInfo langInfo = Importer.ReadLanguage(reader);
			// Assigned without checks, so whatever ReadLanguage returns replaces the previous
			// LangInfo.
			CharacterProperties.LangInfo = langInfo;
		}
	}
	#endregion

	#region NoProofDestination
	public class NoProofDestination : CharacterFormattingLeafElementDestination {
		public NoProofDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.NoProof = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region RightToLeftDestination
	public class RightToLeftDestination : CharacterFormattingLeafElementDestination {
		public RightToLeftDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.RightToLeft = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region ComplexScriptDestination
	public class ComplexScriptDestination : CharacterFormattingLeafElementDestination {
		public ComplexScriptDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.ComplexScript = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region SpacingDestination
	public class SpacingDestination : CharacterFormattingLeafElementDestination {
		public SpacingDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Int32.MinValue marks a missing or unreadable value, so zero and negative spacing are
			// still stored. The twips value is clamped to ±31680 before conversion; for example,
			// 40000 becomes 31680 and -50000 becomes -31680.
			int val = Importer.GetWpSTIntegerValue(reader, "val", Int32.MinValue);
			if (val != Int32.MinValue)
				CharacterProperties.Spacing = UnitConverter.TwipsToModelUnits(Math.Max(-31680, Math.Min(31680, val)));
		}
	}
	#endregion

	#region KerningDestination
	public class KerningDestination : CharacterFormattingLeafElementDestination {
		public KerningDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Only a positive value is stored, so zero or a missing value keeps the current
			// threshold; the upper bound is 3276, so 5000 becomes 3276.
			int val = Importer.GetHalfPointsIntegerValue(reader, "val", -1);
			if (val > 0)
				CharacterProperties.KerningThreshold = Math.Max(0, Math.Min(3276, val));
		}
	}
	#endregion

	#region ScaleDestination
	public class ScaleDestination : CharacterFormattingLeafElementDestination {
		public ScaleDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// A positive scale is clamped to 1..600, so 800 becomes 600; zero, negative or missing
			// values keep the previous scale.
			int val = Importer.GetWpSTIntegerValue(reader, "val", -1);
			if (val > 0)
				CharacterProperties.Scale = Math.Max(1, Math.Min(600, val));
		}
	}
	#endregion

	#region VerticalOffsetDestination
	public class VerticalOffsetDestination : CharacterFormattingLeafElementDestination {
		public VerticalOffsetDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// int.MinValue marks a missing value, so zero and negative offsets are kept; the
			// result is clamped to ±3168, so 4000 becomes 3168 and -4000 becomes -3168.
			int val = Importer.GetHalfPointsIntegerValue(reader, "val", int.MinValue);
			if (val != int.MinValue)
				CharacterProperties.VerticalOffset = Math.Max(-3168, Math.Min(3168, val));
		}
	}
	#endregion

	#region SnapToGridDestination
	public class SnapToGridDestination : CharacterFormattingLeafElementDestination {
		public SnapToGridDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterProperties)
			: base(importer, characterProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CharacterProperties.SnapToGrid = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion

	#region RunStyleReferenceBaseDestination
	/// <summary>
	/// Resolves the val style id through the importer and hands a found index to the subclass,
	/// which decides where it is stored; empty ids and indexes below zero are ignored.
	/// </summary>
	public abstract class RunStyleReferenceBaseDestination : LeafElementDestination {
		protected RunStyleReferenceBaseDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(val)) {
				int index = LookupStyleIndex(val);
				if (index >= 0)
					AssignCharacterStyleIndex(index);
			}
		}
		int LookupStyleIndex(string value) {
			return Importer.LookupCharacterStyleIndex(value);
		}
		protected internal abstract void AssignCharacterStyleIndex(int value);
	}
	#endregion

	#region RunStyleReferenceDestination
	public class RunStyleReferenceDestination : RunStyleReferenceBaseDestination {
		public RunStyleReferenceDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignCharacterStyleIndex(int value) {
			// When the document does not allow character styles, the resolved index is dropped and
			// Position keeps its current style.
			if (Importer.DocumentModel.DocumentCapabilities.CharacterStyleAllowed)
				Importer.Position.CharacterStyleIndex = value;
		}
	}
	#endregion
}
