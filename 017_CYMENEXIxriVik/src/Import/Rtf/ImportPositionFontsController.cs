/*
 * Maps the fonts met during RTF import onto the four font slots of character formatting: ASCII,
 * high ANSI, complex script and East Asian. Each slot can hold either a literal font name or a
 * theme font. The Set and Switch methods read and update the slot state kept on the passed
 * IImportImportPositionFonts object (FontSlotValue bits and FontType), as well as this
 * controller's SimpleMode and UseSimplifiedBidi flags. So the slot a SetFont call targets depends
 * on which Switch calls ran before it. The Assign helpers write one slot and return a use-mask,
 * which callers collect and pass to ResetUse. The default and reset methods rebuild whole slot
 * sets from one font table entry.
 */
using System;
using System.Text;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region ImportPositionFontsController
	public class ImportPositionFontsController {
		#region Fields
		#endregion
		#region Properties
		/// <summary>
		/// When true, a font set with no slot bit and FontType Undefined also fills the
		/// complex-script slot. ShouldOverrideComplexScript also returns this value for
		/// non-associated fonts when neither the ComplexScript nor the RightToLeft flag is on. Each
		/// of the four script and direction Switch methods turns it off.
		/// </summary>
		public bool SimpleMode { get; set; }
		/// <summary>
		/// Read through ShouldUseSimplifiedBidi; when true, SetFontNameComplexScript writes the
		/// name to both the ASCII and complex-script slots. SwitchToComplexScript and
		/// SwitchToNoComplexScript clear it, while the direction switches leave it as it is.
		/// </summary>
		public bool UseSimplifiedBidi { get; set; }
		#endregion
		#region ResetFontTo
		/// <summary>
		/// Only the legacy font name is replaced. Per-slot names and themes keep their values, and
		/// the associated-property use flags are reset on the fonts object.
		/// </summary>
		protected internal void ResetFontToPlainLegacy(IImportImportPositionFonts fonts, IFontTableEntry fontInfo) {
			fonts.CharacterFormatting.FontName = fontInfo.Name;
			fonts.ResetUseAssociatedProperties();
		}
		/// <summary>
		/// Rebuilds the slots from one table entry. A plain entry puts its name into ASCII and high
		/// ANSI, and a theme entry puts its theme there. The complex-script and East Asian slots
		/// get default themes. The slot bits and FontType are cleared, so a later SetFont starts
		/// from the no-slot path. Every use flag is reset after EndUpdate, so the masks returned by
		/// the Assign helpers are not needed here.
		/// </summary>
		protected internal void ResetFontToPlain(IImportImportPositionFonts fonts, IFontTableEntry fontInfo) {
			CharacterFormattingBase slottedProperties = fonts.CharacterFormatting;
			CharacterProperties defaultProperties = fonts.DocumentModel.DefaultCharacterProperties;
			string fontName = fontInfo.Name;
			slottedProperties.BeginUpdate();
			try {
				slottedProperties.FontName = fontName;
				// With both flags cleared, ShouldOverrideComplexScript afterwards depends only on
				// the preference bits or SimpleMode.
				slottedProperties.ComplexScript = false;
				slottedProperties.RightToLeft = false;
				if(fontInfo.ThemeFontType == ThemeFontType.None) {
					AssignFontNameAscii(slottedProperties, fontName);
					AssignFontNameHighAnsi(slottedProperties, fontName);
				} else {
					AssignThemeFontAscii(slottedProperties, fontInfo.ThemeFontType);
					AssignThemeFontHighAnsi(slottedProperties, fontInfo.ThemeFontType);
				}
				fonts.FontSlotValue = FontSlotMask.Undefined;
				fonts.FontType = RtfFontType.Undefined;
				// A plain entry (ThemeFontType None) gets MinorBidi here. A theme entry keeps its
				// own type unconverted, so MajorAscii stays MajorAscii rather than becoming
				// MajorBidi.
				AssignThemeFontComplexScript(slottedProperties, GetDefaultThemeFontTypeComplexScript(fontInfo.ThemeFontType));
				// When the document defaults use a non-empty East Asian name, the entry's own name
				// goes to the East Asian slot. Otherwise the slot gets MinorEastAsia, or the
				// entry's theme type if it has one.
				if(defaultProperties.UseFontNameEastAsia && !String.IsNullOrEmpty(defaultProperties.FontNameEastAsia))
					AssignFontNameEastAsia(slottedProperties, fontName);
				else
					AssignThemeFontEastAsia(slottedProperties, GetDefaultThemeFontTypeEastAsia(fontInfo.ThemeFontType));
			} finally {
				slottedProperties.EndUpdate();
			}
			slottedProperties.ResetUse(CharacterFormattingOptions.Mask.UseAll);
			fonts.ResetUseAssociatedProperties();
		}
		/// <summary>
		/// Like ResetFontToPlain, but keeps the ComplexScript and RightToLeft flags, the slot bits
		/// and FontType. It only touches the complex-script and East Asian slots when the current
		/// state calls for it. Later steps win, so a name copied into a filled complex-script slot
		/// is replaced by a default theme for the NoComplexScript and LeftToRight font types.
		/// </summary>
		protected internal void ResetFontToUnassigned(IImportImportPositionFonts fonts, IFontTableEntry fontInfo) {
			CharacterFormattingBase slottedProperties = fonts.CharacterFormatting;
			string fontName = fontInfo.Name;
			slottedProperties.BeginUpdate();
			try {
				slottedProperties.FontName = fontName;
				if(fontInfo.ThemeFontType == ThemeFontType.None) {
					AssignFontNameAscii(slottedProperties, fontName);
					AssignFontNameHighAnsi(slottedProperties, fontName);
				}
				else {
					AssignThemeFontAscii(slottedProperties, fontInfo.ThemeFontType);
					AssignThemeFontHighAnsi(slottedProperties, fontInfo.ThemeFontType);
				}
				// Only a complex-script slot that already holds a name or a theme follows the new
				// font; an empty one stays empty.
				if(!String.IsNullOrEmpty(slottedProperties.FontNameComplexScript) || slottedProperties.ThemeFontComplexScript != ThemeFontType.None) {
					AssignFontNameComplexScript(slottedProperties, fontName);
				}
				// For a plain entry this gives MinorBidi; otherwise the entry's theme type is used
				// as it is.
				if(fonts.FontType == RtfFontType.NoComplexScriptCharactersFont || fonts.FontType == RtfFontType.LeftToRightCharactersFont)
					AssignThemeFontComplexScript(slottedProperties, GetDefaultThemeFontTypeComplexScript(fontInfo.ThemeFontType));
				// A double-byte font type forces a fixed name into both the complex-script and
				// East Asian slots, whatever the entry holds.
				if(fonts.FontType == RtfFontType.DoubleByteCharactersFont) {
					AssignFontNameComplexScript(slottedProperties, "Times New Roman");
					AssignFontNameEastAsia(slottedProperties, "Times New Roman");
				}
			}
			finally {
				slottedProperties.EndUpdate();
			}
			slottedProperties.ResetUse(CharacterFormattingOptions.Mask.UseAll);
			fonts.ResetUseAssociatedProperties();
		}
		#endregion
		#region ApplyDefaultFont methods
		/// <summary>
		/// Only the legacy font name is set; no use flags are touched.
		/// </summary>
		internal void ApplyDefaultFontLegacy(IImportImportPositionFonts fonts, IFontTableEntry fontInfo) {
			fonts.CharacterFormatting.FontName = fontInfo.Name;
		}
		/// <summary>
		/// Picks one of three fill strategies in this order: predefined entries, then theme
		/// entries, then plain names. A predefined entry with a theme type is therefore handled as
		/// predefined. Every path writes inside one update batch, and afterwards all use flags on
		/// the formatting are reset. props and setExplicitly only affect the plain-name path.
		/// </summary>
		internal void ApplyDefaultFont(IImportImportPositionFonts fonts, IFontTableEntry fontInfo, RtfDocumentProperties props, bool setExplicitly) {
			CharacterFormattingBase defaultProperties = fonts.CharacterFormatting;
			defaultProperties.BeginUpdate();
			try {
				if (fontInfo.IsPredefined)
					ApplyDefaultFontPredefinedCore(fonts, fontInfo);
				else if (fontInfo.ThemeFontType != ThemeFontType.None)
					ApplyDefaultThemeFontCore(fonts, fontInfo);
				else
					ApplyDefaultFontNameCore(fonts, fontInfo, props, setExplicitly);
			} finally {
				defaultProperties.EndUpdate();
			}
			defaultProperties.ResetUse(CharacterFormattingOptions.Mask.UseAll);
		}
		/// <summary>
		/// Writes the name to the legacy, ASCII and high ANSI slots. It then picks the
		/// complex-script slot value by whether the font cache lists the name as a complex-script
		/// font. When it is not one and setExplicitly is false, or DefaultFontNumber is negative,
		/// the complex-script slot is left as it is. The East Asian checks run last and can replace
		/// the complex-script choice made above.
		/// </summary>
		static void ApplyDefaultFontNameCore(IImportImportPositionFonts fonts, IFontTableEntry fontInfo, RtfDocumentProperties props, bool setExplicitly) {
			CharacterFormattingBase defaultProperties = fonts.CharacterFormatting;
			CharacterProperties docDefaultProperties = fonts.DocumentModel.DefaultCharacterProperties;
			string fontName = fontInfo.Name;
			defaultProperties.FontName = fontName;
			AssignFontNameAscii(defaultProperties, fontName);
			AssignFontNameHighAnsi(defaultProperties, fontName);
			if (fonts.DocumentModel.FontCache.IsComplexScriptFont(fontName, false)) {
				// The match ignores case under the invariant culture. An explicit "courier new"
				// gets the fixed replacement; any other complex-script font keeps its own name.
				if (setExplicitly && String.Compare(fontName, "Courier New", StringComparison.InvariantCultureIgnoreCase) == 0)
					AssignFontNameComplexScript(defaultProperties, "Times New Roman");
				else
					AssignFontNameComplexScript(defaultProperties, fontName);
			} else {
				// Example: setExplicitly true, DefaultFontNumber 3 and a name the cache does not
				// list as complex script give the fixed replacement. With DefaultFontNumber 0, the
				// replacement happens only when the document default complex-script name is
				// non-empty and also not a complex-script font.
				if (setExplicitly && props.DefaultFontNumber > 0) {
					AssignFontNameComplexScript(defaultProperties, "Times New Roman");
				} else if (setExplicitly && props.DefaultFontNumber == 0) {
					if (!String.IsNullOrEmpty(docDefaultProperties.FontNameComplexScript) && !fonts.DocumentModel.FontCache.IsComplexScriptFont(docDefaultProperties.FontNameComplexScript, false)) {
						AssignFontNameComplexScript(defaultProperties, "Times New Roman");
					}
				}
			}
			// Plain string equality, so it is case-sensitive. Only a document default East Asian
			// name spelled exactly like the entry name copies that name into the complex-script
			// slot and, in the next block, the East Asian slot.
			if (docDefaultProperties.UseFontNameEastAsia && !String.IsNullOrEmpty(docDefaultProperties.FontNameEastAsia)) {
				if (docDefaultProperties.FontNameEastAsia == fontName)
					AssignFontNameComplexScript(defaultProperties, fontName);
			}
			if (docDefaultProperties.UseFontNameEastAsia && !String.IsNullOrEmpty(docDefaultProperties.FontNameEastAsia)) {
				if (docDefaultProperties.FontNameEastAsia == fontName)
					AssignFontNameEastAsia(defaultProperties, fontName);
			}
		}
		/// <summary>
		/// Only the ASCII and high ANSI slots receive the theme; the complex-script and East Asian
		/// slots keep their values.
		/// </summary>
		static void ApplyDefaultThemeFontCore(IImportImportPositionFonts fonts, IFontTableEntry fontInfo) {
			CharacterFormattingBase defaultProperties = fonts.CharacterFormatting;
			defaultProperties.FontName = fontInfo.Name;
			AssignThemeFontAscii(defaultProperties, fontInfo.ThemeFontType);
			AssignThemeFontHighAnsi(defaultProperties, fontInfo.ThemeFontType);
		}
		/// <summary>
		/// East Asian predefined entries split their two names. The primary name goes to the
		/// legacy, ASCII and East Asian slots, and the secondary name to high ANSI and complex
		/// script. Other entries put the primary name in legacy, ASCII and high ANSI, and the
		/// secondary name in complex script; with an empty primary name only the complex-script
		/// slot changes. The hint is applied only on the non-East-Asian path, and only when it is
		/// not None.
		/// </summary>
		static void ApplyDefaultFontPredefinedCore(IImportImportPositionFonts fonts, IFontTableEntry fontInfo) {
			CharacterFormattingBase defaultProperties = fonts.CharacterFormatting;
			string primaryName = fontInfo.Name;
			if (fontInfo.IsEastAsia) {
				defaultProperties.FontName = primaryName;
				AssignFontNameAscii(defaultProperties, primaryName);
				AssignFontNameHighAnsi(defaultProperties, fontInfo.SecondaryName);
				AssignFontNameComplexScript(defaultProperties, fontInfo.SecondaryName);
				AssignFontNameEastAsia(defaultProperties, primaryName);
			}
			else {
				if(String.IsNullOrEmpty(primaryName)) {
					AssignFontNameComplexScript(defaultProperties, fontInfo.SecondaryName);
				}
				else {
					defaultProperties.FontName = primaryName;
					AssignFontNameAscii(defaultProperties, primaryName);
					AssignFontNameHighAnsi(defaultProperties, primaryName);
					AssignFontNameComplexScript(defaultProperties, fontInfo.SecondaryName);
				}
				if (fontInfo.Hint != ThemeFontHint.None)
					defaultProperties.ThemeFontHint = fontInfo.Hint;
			}
		}
		#endregion
		/// <summary>
		/// Fills the document default properties from up to four table entries, one per slot; a
		/// null entry leaves its slot alone. With resetUse, the properties are first overwritten
		/// from a cached formatting entry and then given the helper's defaults. resetUse is also
		/// passed to each slot helper, where it lets a theme overwrite a slot whose theme use flag
		/// is already set.
		/// </summary>
		public void ApplyDefaultAssociatedFonts(CharacterProperties defaultCharacterProperties, IFontTableEntry ascii, IFontTableEntry highAnsi, IFontTableEntry complexScript, IFontTableEntry eastAsia, bool resetUse) {
			defaultCharacterProperties.BeginUpdate();
			try {
				if(resetUse) {
					defaultCharacterProperties.CopyFrom(defaultCharacterProperties.DocumentModel.Cache.CharacterFormattingCache[2]);
					RtfImportHelper.SetDefaultCharacterProperties(defaultCharacterProperties);
				}
				CharacterFormattingOptions.Mask mask = CharacterFormattingOptions.Mask.UseNone;
				CharacterFormattingBase info = defaultCharacterProperties.GetInfoForModification();
				info.BeginUpdate();
				try {
					mask |= ApplyDefaultFontAscii(info, ascii, resetUse);
					mask |= ApplyDefaultFontHighAnsi(info, highAnsi, resetUse);
					mask |= ApplyDefaultFontComplexScript(info, complexScript, resetUse);
					mask |= ApplyDefaultFontEastAsia(info, eastAsia, resetUse);
				} finally {
					info.EndUpdate();
				}
				// Called after the inner EndUpdate. The mask holds bits only from slots that took
				// a theme, because the name branches return UseNone.
				info.ResetUse(mask);
			} finally { 
			   defaultCharacterProperties.EndUpdate();
			}
		}
		/// <summary>
		/// A theme entry is written only after a reset or when the slot's theme use flag is clear.
		/// It is stored as its high ANSI variant, so MinorAscii becomes MinorHAnsi, and the ASCII
		/// font-name use flag is returned. A plain name is written only when the font-name use flag
		/// is clear; its mask is dropped, so nothing is reset for it.
		/// </summary>
		static CharacterFormattingOptions.Mask ApplyDefaultFontAscii(CharacterFormattingBase defaultCharacterProperties, IFontTableEntry fontInfo, bool useWasResetToDefault) {
			if(fontInfo == null)
				return CharacterFormattingOptions.Mask.UseNone;
			ThemeFontType themeFontType = fontInfo.ThemeFontType;
			if(themeFontType != ThemeFontType.None) {
				if(useWasResetToDefault || !defaultCharacterProperties.Options.UseThemeFontAscii)
					return AssignThemeFontAscii(defaultCharacterProperties, AsciiToHighAnsi(themeFontType));
			}
			else {
				if(!defaultCharacterProperties.Options.UseFontNameAscii) {
					AssignFontNameAscii(defaultCharacterProperties, fontInfo.Name);
					return CharacterFormattingOptions.Mask.UseNone;
				}
			}
			return CharacterFormattingOptions.Mask.UseNone;
		}
		/// <summary>
		/// Same rules as the ASCII helper, applied to the high ANSI slot with the AsciiToHighAnsi
		/// conversion.
		/// </summary>
		static CharacterFormattingOptions.Mask ApplyDefaultFontHighAnsi(CharacterFormattingBase defaultCharacterProperties, IFontTableEntry fontInfo, bool useWasResetToDefault) {
			if(fontInfo == null)
				return CharacterFormattingOptions.Mask.UseNone;
			ThemeFontType themeFontType = fontInfo.ThemeFontType;
			if(themeFontType != ThemeFontType.None) {
				if(useWasResetToDefault || !defaultCharacterProperties.Options.UseThemeFontHighAnsi)
					return AssignThemeFontHighAnsi(defaultCharacterProperties, AsciiToHighAnsi(themeFontType));
			}
			else {
				if(!defaultCharacterProperties.Options.UseFontNameHighAnsi) {
					AssignFontNameHighAnsi(defaultCharacterProperties, fontInfo.Name);
					return CharacterFormattingOptions.Mask.UseNone;
				}
			}
			return CharacterFormattingOptions.Mask.UseNone;
		}
		static CharacterFormattingOptions.Mask ApplyDefaultFontComplexScript(CharacterFormattingBase defaultCharacterProperties, IFontTableEntry fontInfo, bool useWasResetToDefault) {
			if (fontInfo == null)
				return CharacterFormattingOptions.Mask.UseNone;
			ThemeFontType themeFontType = fontInfo.ThemeFontType;
			if (themeFontType != ThemeFontType.None) {
				// The first half is true after a reset or when the theme use flag is clear. The
				// second half lets a theme in even when that flag is set, provided the helper's
				// replace switch is on and no complex-script theme is stored yet. Ascii themes are
				// stored as Bidi, so MajorAscii becomes MajorBidi.
				if (!(!useWasResetToDefault && defaultCharacterProperties.Options.UseThemeFontComplexScript) || (RtfImportHelper.ReplaceComplexScriptThemeFontWithFontName && defaultCharacterProperties.ThemeFontComplexScript == ThemeFontType.None))
					return AssignThemeFontComplexScript(defaultCharacterProperties, AsciiToBidi(themeFontType));
			}
			else {
				if (!defaultCharacterProperties.Options.UseFontNameComplexScript) {
					AssignFontNameComplexScript(defaultCharacterProperties, fontInfo.Name);
					return CharacterFormattingOptions.Mask.UseNone;
				}
			}
			return CharacterFormattingOptions.Mask.UseNone;
		}
		/// <summary>
		/// Same rules as the ASCII helper for the East Asian slot; Ascii themes become their East
		/// Asian variants.
		/// </summary>
		static CharacterFormattingOptions.Mask ApplyDefaultFontEastAsia(CharacterFormattingBase defaultCharacterProperties, IFontTableEntry fontInfo, bool useWasResetToDefault) {
			if(fontInfo == null)
				return CharacterFormattingOptions.Mask.UseNone;
			ThemeFontType themeFontType = fontInfo.ThemeFontType;
			if(themeFontType != ThemeFontType.None) {
				if(useWasResetToDefault || !defaultCharacterProperties.Options.UseThemeFontEastAsia)
					return AssignThemeFontEastAsia(defaultCharacterProperties, AsciiToEastAsia(themeFontType));
			}
			else {
				if(!defaultCharacterProperties.Options.UseFontNameEastAsia) {
					AssignFontNameEastAsia(defaultCharacterProperties, fontInfo.Name);
					return CharacterFormattingOptions.Mask.UseNone;
				}
			}
			return CharacterFormattingOptions.Mask.UseNone;
		}
		#region SetFont Methods
		/// <summary>
		/// True only for the three single-slot types (low ANSI, high ANSI, double byte).
		/// Complex-script and direction types take the legacy plain path.
		/// </summary>
		public bool ShouldApplyAssociatedFontLegacy(IImportImportPositionFonts fonts) {
			return fonts.FontType == RtfFontType.DoubleByteCharactersFont || fonts.FontType == RtfFontType.HighAnsiCharactersFont || fonts.FontType == RtfFontType.LowAnsiCharactersFont;
		}
		/// <summary>
		/// For a single-slot font type, the name is stored in the matching per-slot name on the
		/// fonts object and the associated use flags are recalculated. Any other type sets the
		/// legacy name and resets those flags instead. FontType is cleared in both cases, so each
		/// slot selection covers one font assignment.
		/// </summary>
		public void SetFontLegacy(IImportImportPositionFonts fonts, IFontTableEntry fontInfo) {
			string fontName = fontInfo.Name;
			if(!ShouldApplyAssociatedFontLegacy(fonts)) {
				fonts.CharacterFormatting.FontName = fontName;
				fonts.ResetUseAssociatedProperties();
				fonts.FontType = RtfFontType.Undefined;
			}
			else {
				if(fonts.FontType == RtfFontType.DoubleByteCharactersFont)
					fonts.DoubleByteCharactersFontName = fontName;
				else if(fonts.FontType == RtfFontType.HighAnsiCharactersFont)
					fonts.HighAnsiCharactersFontName = fontName;
				else if(fonts.FontType == RtfFontType.LowAnsiCharactersFont)
					fonts.LowAnsiCharactersFontName = fontName;
				fonts.RecalcUseAssociatedProperties();
				fonts.FontType = RtfFontType.Undefined;
			}
		}
		/// <summary>
		/// The theme path needs both a theme entry and allowThemeFonts; otherwise the entry's name
		/// is used, even for a theme entry. The chosen path returns a use-mask, which is reset on
		/// the formatting before FontType changes. Only the complex-script and direction bits are
		/// saved and OR-ed back at the end; the ASCII, high ANSI and East Asian bits are not
		/// restored.
		/// </summary>
		public void SetFont(IImportImportPositionFonts fonts, IFontTableEntry fontInfo, bool isAssociatedFont, bool allowThemeFonts) {
			CharacterFormattingOptions.Mask target;
			if(fontInfo.ThemeFontType != ThemeFontType.None && allowThemeFonts)
				target = SetThemeFont(fonts, fontInfo.ThemeFontType, isAssociatedFont, fontInfo.Name);
			else
				target = SetFontName(fonts, fontInfo.Name, isAssociatedFont);
			fonts.CharacterFormatting.ResetUse(target);
			// Undefined FontType resets the associated use flags; any other type recalculates them
			// from the per-slot names.
			if(fonts.FontType == RtfFontType.Undefined)
				fonts.ResetUseAssociatedProperties();
			else
				fonts.RecalcUseAssociatedProperties();
			FontSlotMask preserveFlags;
			if (fonts.FontType == RtfFontType.Undefined) {
				preserveFlags = FontSlotMask.Undefined;
				fonts.FontType = RtfFontType.Undefined;
			}
			else {
				// Keeps every bit except the ASCII, high ANSI and East Asian slot bits; for
				// example, ComplexScript|Ascii keeps ComplexScript only.
				preserveFlags = fonts.FontSlotValue & ~(FontSlotMask.Ascii | FontSlotMask.HighAnsi | FontSlotMask.EastAsia);
				// Single-slot types end as Undefined. Complex-script and direction types are
				// written as Undefined and then back, so FontType keeps its value while its setter
				// runs twice.
				if (fonts.FontType == RtfFontType.LowAnsiCharactersFont || fonts.FontType == RtfFontType.HighAnsiCharactersFont || fonts.FontType == RtfFontType.DoubleByteCharactersFont) {
					fonts.FontType = RtfFontType.Undefined;
				}
				else {
					RtfFontType currentFontType = fonts.FontType;
					fonts.FontType = RtfFontType.Undefined;
					fonts.FontType = currentFontType;
				}
			}
			// Puts the saved bits back after the FontType writes above.
			fonts.FontSlotValue |= preserveFlags;
		}
		/// <summary>
		/// Slot bits are checked before FontType, in the order ASCII, high ANSI, East Asian, and
		/// only the first set bit is used; high ANSI uses the same flag set as ASCII. With no slot
		/// bit and FontType Undefined, the theme goes to ASCII (plus complex script in SimpleMode).
		/// Through SlotUndefined it also goes to high ANSI and/or East Asian, picked by theme type.
		/// Any other FontType takes the complex-script path.
		/// </summary>
		CharacterFormattingOptions.Mask SetThemeFont(IImportImportPositionFonts fonts, ThemeFontType themeFont, bool isAssociatedFont, string fontName) {
			SetFontFlags flags = isAssociatedFont ? SetFontFlags.IsAssociatedFont : SetFontFlags.AssignLegacyFontName;
			if ((fonts.FontSlotValue & (FontSlotMask.Ascii | FontSlotMask.HighAnsi | FontSlotMask.EastAsia)) != 0) {
				if ((fonts.FontSlotValue & FontSlotMask.Ascii) != 0)
					return SetThemeFontByMask(fonts, themeFont, FontSlotMask.Ascii, SetFontFlags.SlotAscii | flags);
				else if ((fonts.FontSlotValue & FontSlotMask.HighAnsi) != 0)
					return SetThemeFontByMask(fonts, themeFont, FontSlotMask.HighAnsi, SetFontFlags.SlotAscii | flags);
				else if ((fonts.FontSlotValue & FontSlotMask.EastAsia) != 0)
					return SetThemeFontEastAsia(fonts, themeFont, flags);
				else
					return CharacterFormattingOptions.Mask.UseNone;
			}
			else if (fonts.FontType == RtfFontType.Undefined) {
				FontSlotMask mask = FontSlotMask.Ascii;
				if (SimpleMode)
					mask |= FontSlotMask.ComplexScript;
				return SetThemeFontByMask(fonts, themeFont, mask, SetFontFlags.SlotUndefined);
			}
			else
				return SetThemeFontComplexScript(fonts, themeFont, flags);
		}
		/// <summary>
		/// Same slot selection as SetThemeFont, except that an East Asian slot bit sends the name
		/// straight to the East Asian slot, where SlotEastAsia checks that it is a CJK font.
		/// Non-associated fonts carry AssignLegacyFontName, so they also update the legacy
		/// FontName.
		/// </summary>
		CharacterFormattingOptions.Mask SetFontName(IImportImportPositionFonts fonts, string fontName, bool isAssociatedFont) {
			SetFontFlags flags = isAssociatedFont ? SetFontFlags.IsAssociatedFont : SetFontFlags.AssignLegacyFontName;
			if ((fonts.FontSlotValue & (FontSlotMask.Ascii | FontSlotMask.HighAnsi | FontSlotMask.EastAsia)) != 0) {
				if ((fonts.FontSlotValue & FontSlotMask.Ascii) != 0)
					return SetFontNameByMask(fonts, fontName, FontSlotMask.Ascii, SetFontFlags.SlotAscii | flags);
				else if ((fonts.FontSlotValue & FontSlotMask.HighAnsi) != 0)
					return SetFontNameByMask(fonts, fontName, FontSlotMask.HighAnsi,  SetFontFlags.SlotAscii | flags);
				else if ((fonts.FontSlotValue & FontSlotMask.EastAsia) != 0)
					return SetFontNameByMask(fonts, fontName, FontSlotMask.EastAsia, SetFontFlags.SlotEastAsia | flags);
				else
					return CharacterFormattingOptions.Mask.UseNone;
			}
			else if (fonts.FontType == RtfFontType.Undefined) {
				FontSlotMask mask = FontSlotMask.Ascii;
				if (SimpleMode)
					mask |= FontSlotMask.ComplexScript;
				return SetFontNameByMask(fonts, fontName, mask, SetFontFlags.SlotUndefined);
			}
			else
				return SetFontNameComplexScript(fonts, fontName, flags);
		}
		/// <summary>
		/// Makes ASCII the only one of the three single-slot bits, leaving the complex-script and
		/// direction bits as they are. FontType is written first, so the bit changes come after it.
		/// </summary>
		public void SwitchToAscii(IImportImportPositionFonts fonts) {
			fonts.FontType = RtfFontType.LowAnsiCharactersFont;
			fonts.FontSlotValue &= ~(FontSlotMask.HighAnsi | FontSlotMask.EastAsia);
			fonts.FontSlotValue |= FontSlotMask.Ascii;
		}
		/// <summary>
		/// Same pattern as SwitchToAscii, with high ANSI as the single remaining slot bit.
		/// </summary>
		public void SwitchToHighAnsi(IImportImportPositionFonts fonts) {
			fonts.FontType = RtfFontType.HighAnsiCharactersFont;
			fonts.FontSlotValue &= ~(FontSlotMask.Ascii | FontSlotMask.EastAsia);
			fonts.FontSlotValue |= FontSlotMask.HighAnsi;
		}
		/// <summary>
		/// Same pattern as SwitchToAscii, with East Asian as the single remaining slot bit.
		/// </summary>
		public void SwitchToEastAsia(IImportImportPositionFonts fonts) {
			fonts.FontType = RtfFontType.DoubleByteCharactersFont;
			fonts.FontSlotValue &= ~(FontSlotMask.Ascii | FontSlotMask.HighAnsi);
			fonts.FontSlotValue |= FontSlotMask.EastAsia;
		}
		/// <summary>
		/// Toggles the complex-script bit rather than setting it, so two switches in a row clear it
		/// again. The formatting's ComplexScript flag is set outright, and both SimpleMode and
		/// UseSimplifiedBidi are turned off.
		/// </summary>
		public void SwitchToComplexScript(IImportImportPositionFonts fonts) {
			SimpleMode = false;
			fonts.FontSlotValue ^= FontSlotMask.ComplexScript;
			fonts.CharacterFormatting.ComplexScript = true;
			fonts.FontType = RtfFontType.ComplexScriptCharactersFont;
			UseSimplifiedBidi = false;
		}
		/// <summary>
		/// Mirror of SwitchToComplexScript for the NoComplexScript bit. If both script bits end up
		/// set, ShouldOverrideComplexScript treats the pair the same as neither.
		/// </summary>
		public void SwitchToNoComplexScript(IImportImportPositionFonts fonts) {
			SimpleMode = false;
			fonts.FontSlotValue ^= FontSlotMask.NoComplexScript;
			fonts.CharacterFormatting.ComplexScript = false;
			fonts.FontType = RtfFontType.NoComplexScriptCharactersFont;
			UseSimplifiedBidi = false;
		}
		/// <summary>
		/// Toggles the RightToLeft bit and sets the direction flag. Unlike the script switches, it
		/// leaves UseSimplifiedBidi unchanged.
		/// </summary>
		public void SwitchToRightToLeft(IImportImportPositionFonts fonts) {
			SimpleMode = false;
			fonts.FontSlotValue ^= FontSlotMask.RightToLeft;
			fonts.CharacterFormatting.RightToLeft = true;
			fonts.FontType = RtfFontType.RightToLeftCharactersFont;
		}
		/// <summary>
		/// Mirror of SwitchToRightToLeft for the LeftToRight bit, clearing the direction flag.
		/// </summary>
		public void SwitchToLeftToRight(IImportImportPositionFonts fonts) {
			SimpleMode = false;
			fonts.FontSlotValue ^= FontSlotMask.LeftToRight;
			fonts.CharacterFormatting.RightToLeft = false;
			fonts.FontType = RtfFontType.LeftToRightCharactersFont;
		}
		/// <summary>
		/// Adjusts the slot mask from the flags, then writes the name into each selected slot and
		/// into the matching per-slot name on the fonts object. The East Asian slot is written
		/// first. If its check swaps a non-CJK name for the fixed replacement, that changed
		/// fontName is also what the ASCII, high ANSI and complex-script slots receive. The
		/// returned mask collects the theme use flags returned by the name assigners.
		/// </summary>
		CharacterFormattingOptions.Mask SetFontNameByMask(IImportImportPositionFonts fonts, string fontName, FontSlotMask mask, SetFontFlags flags) {
			CharacterFormattingBase result = fonts.CharacterFormatting;
			// With this flag, ShouldOverrideComplexScript alone decides the complex-script bit, so
			// the caller's value for that bit is not used.
			if ((flags & SetFontFlags.ChooseComplexScriptSlotByState) != 0) {
				if (ShouldOverrideComplexScript(fonts, flags))
					mask |= FontSlotMask.ComplexScript;
				else
					mask &= ~FontSlotMask.ComplexScript;
			}
			// A name the font cache reports as CJK goes to the East Asian slot and skips the later
			// check; any other name goes to high ANSI. Example: SlotUndefined with mask Ascii and
			// a non-CJK name writes the ASCII and high ANSI slots.
			if ((flags & SetFontFlags.ChooseHighAnsiOrEastAsiaSlotByFontName) != 0) {
				bool isCjkFont = result.DocumentModel.FontCache.IsCjkFont(fontName, false);
				if (isCjkFont) {
					mask |= FontSlotMask.EastAsia;
					flags &= ~SetFontFlags.ValidateEastAsiaFontName;
				} else
					mask |= FontSlotMask.HighAnsi;
			}
			CharacterFormattingOptions.Mask target = CharacterFormattingOptions.Mask.UseNone;
			if ((mask & FontSlotMask.EastAsia) != 0) {
				if ((flags & SetFontFlags.ValidateEastAsiaFontName) != 0) {
					bool isCjkFont = result.DocumentModel.FontCache.IsCjkFont(fontName, true);
					if (!isCjkFont)
						fontName = "Times New Roman";
				}
				target |= AssignFontNameEastAsia(result, fontName);
				fonts.DoubleByteCharactersFontName = fontName;
			}
			if ((mask & FontSlotMask.Ascii) != 0) {
				target |= AssignFontNameAscii(result, fontName);
				fonts.LowAnsiCharactersFontName = fontName;
			}
			if ((mask & FontSlotMask.HighAnsi) != 0) {
				target |= AssignFontNameHighAnsi(result, fontName);
				fonts.HighAnsiCharactersFontName = fontName;
			}
			if ((mask & FontSlotMask.ComplexScript) != 0) {
				target |= AssignFontNameComplexScript(result, fontName);
				fonts.ComplexScriptCharactersFontName = fontName;
			}
			// The legacy name is written for non-associated fonts and for any call carrying
			// AssignLegacyFontName, such as SlotUndefined. Associated fonts set through a slot bit
			// leave it untouched.
			if ((flags & SetFontFlags.AssignLegacyFontName) != 0 || (flags & SetFontFlags.IsAssociatedFont) == 0)
				result.FontName = fontName;
			return target;
		}
		/// <summary>
		/// Theme counterpart of SetFontNameByMask. The extra slots are picked from the theme type
		/// rather than the font cache, and with ConvertThemeAscii an Ascii theme is stored as the
		/// variant that fits each slot. Writing the ASCII or high ANSI slot blanks the legacy
		/// FontName.
		/// </summary>
		CharacterFormattingOptions.Mask SetThemeFontByMask(IImportImportPositionFonts fonts, ThemeFontType themeFont, FontSlotMask mask, SetFontFlags flags) {
			CharacterFormattingBase result = fonts.CharacterFormatting;
			if ((flags & SetFontFlags.ChooseComplexScriptSlotByState) != 0) {
				if (ShouldOverrideComplexScript(fonts, flags))
					mask |= FontSlotMask.ComplexScript;
				else
					mask &= ~FontSlotMask.ComplexScript;
			}
			if ((flags & SetFontFlags.ChooseHighAnsiOrEastAsiaSlotByFontName) != 0) {
				// Ascii themes spread to high ANSI and East Asian, East Asian themes to East Asian
				// only, and anything else to high ANSI. Example: SlotUndefined with MinorAscii and
				// mask Ascii writes ASCII and high ANSI as MinorHAnsi, and East Asian as
				// MinorEastAsia.
				if (themeFont == ThemeFontType.MinorAscii || themeFont == ThemeFontType.MajorAscii) {
					mask |= FontSlotMask.HighAnsi | FontSlotMask.EastAsia;
				}
				else if (themeFont == ThemeFontType.MinorEastAsia || themeFont == ThemeFontType.MajorEastAsia) {
					mask |= FontSlotMask.EastAsia;
				}
				else
					mask |= FontSlotMask.HighAnsi;
			}
			bool convertAscii = (flags & SetFontFlags.ConvertThemeAscii) != 0;
			CharacterFormattingOptions.Mask target = CharacterFormattingOptions.Mask.UseNone;
			if((mask & FontSlotMask.EastAsia) != 0) {
				target |= AssignThemeFontEastAsia(result, convertAscii ? AsciiToEastAsia(themeFont) : themeFont);
			}
			if ((mask & FontSlotMask.Ascii) != 0) {
				// When converting, the ASCII slot gets the high ANSI variant, not the Ascii theme
				// itself.
				target |= AssignThemeFontAscii(result, convertAscii ? AsciiToHighAnsi(themeFont) : themeFont);
				result.FontName = String.Empty;
			}
			if ((mask & FontSlotMask.HighAnsi) != 0) {
				target |= AssignThemeFontHighAnsi(result, convertAscii ? AsciiToHighAnsi(themeFont) : themeFont);
				result.FontName = String.Empty;
			}
			if ((mask & FontSlotMask.ComplexScript) != 0) {
				// SetThemeFontComplexScriptCore converts Ascii themes to Bidi again, so this slot
				// gets a Bidi theme even without ConvertThemeAscii. A second conversion changes
				// nothing, because non-Ascii themes pass through unchanged.
				target |= SetThemeFontComplexScriptCore(fonts, convertAscii ? AsciiToBidi(themeFont) : themeFont);
			}
			return target;
		}
		bool ShouldUseSimplifiedBidi(IImportImportPositionFonts fonts) {
			return UseSimplifiedBidi;
		}
		/// <summary>
		/// Three outcomes. Simplified bidi writes ASCII plus complex script, as for an unassigned
		/// slot. An override writes complex script only. Otherwise the name is handled as an ASCII
		/// font that also fills high ANSI (or East Asian for a CJK name) and updates the legacy
		/// name.
		/// </summary>
		CharacterFormattingOptions.Mask SetFontNameComplexScript(IImportImportPositionFonts fonts, string fontName, SetFontFlags flags) {
 			if (ShouldUseSimplifiedBidi(fonts))
				return SetFontNameByMask(fonts, fontName, FontSlotMask.Ascii | FontSlotMask.ComplexScript, SetFontFlags.SlotUndefined);
			else if (ShouldOverrideComplexScript(fonts, SetFontFlags.None))
				return SetFontNameByMask(fonts, fontName, FontSlotMask.ComplexScript, flags);
			else
				return SetFontNameByMask(fonts, fontName, FontSlotMask.Ascii, flags | SetFontFlags.ValidateEastAsiaFontName | SetFontFlags.AssignLegacyFontName | SetFontFlags.ChooseHighAnsiOrEastAsiaSlotByFontName);
		}
		/// <summary>
		/// Without an override, the theme is first turned into its high ANSI variant, so MinorAscii
		/// becomes MinorHAnsi, which the slot chooser sends to high ANSI. The ASCII and high ANSI
		/// slots then both get MinorHAnsi, and East Asian is untouched.
		/// </summary>
		CharacterFormattingOptions.Mask SetThemeFontComplexScript(IImportImportPositionFonts fonts, ThemeFontType themeFont, SetFontFlags flags) {
			if (ShouldOverrideComplexScript(fonts, SetFontFlags.None))
				return SetThemeFontByMask(fonts, themeFont, FontSlotMask.ComplexScript, SetFontFlags.None);
			else
				return SetThemeFontByMask(fonts, AsciiToHighAnsi(themeFont), FontSlotMask.Ascii, SetFontFlags.ChooseHighAnsiOrEastAsiaSlotByFontName);
		}
		/// <summary>
		/// With the helper's replace switch on, the complex-script slot gets a real font name
		/// instead of a theme.
		/// </summary>
		static CharacterFormattingOptions.Mask SetThemeFontComplexScriptCore(IImportImportPositionFonts fonts, ThemeFontType themeFont) {
			if (RtfImportHelper.ReplaceComplexScriptThemeFontWithFontName)
				return SetThemeFontComplexScriptAsFontNameComplexScript(fonts, themeFont);
			else
				return AssignThemeFontComplexScript(fonts.CharacterFormatting, AsciiToBidi(themeFont));
		}
		/// <summary>
		/// A non-East-Asian theme is not stored in the East Asian slot; the fixed replacement name
		/// is written there through the name path instead.
		/// </summary>
		CharacterFormattingOptions.Mask SetThemeFontEastAsia(IImportImportPositionFonts fonts, ThemeFontType themeFont, SetFontFlags flags) {
			if (themeFont == ThemeFontType.MinorEastAsia || themeFont == ThemeFontType.MajorEastAsia)
				return SetThemeFontByMask(fonts, themeFont, FontSlotMask.EastAsia, flags | SetFontFlags.SlotEastAsia);
			else
				return SetFontNameByMask(fonts, "Times New Roman", FontSlotMask.EastAsia, flags | SetFontFlags.SlotEastAsia);
		}
		/// <summary>
		/// Ascii themes always map to the fixed name. Other themes use the document's name for that
		/// theme when it is non-empty. The result is also recorded as the fonts object's
		/// complex-script name.
		/// </summary>
		static CharacterFormattingOptions.Mask SetThemeFontComplexScriptAsFontNameComplexScript(IImportImportPositionFonts fonts, ThemeFontType themeFont) {
			string newComplexScriptName = "Times New Roman";
			if (themeFont != ThemeFontType.MinorAscii && themeFont != ThemeFontType.MajorAscii) {
				string fontName = fonts.DocumentModel.GetThemeFontNameAllowEmpty(themeFont, null);
				if (!String.IsNullOrEmpty(fontName))
					newComplexScriptName = fontName;
				else if (themeFont == ThemeFontType.MinorEastAsia || themeFont == ThemeFontType.MajorEastAsia)
					newComplexScriptName = "Times New Roman";
			}
			fonts.ComplexScriptCharactersFontName = newComplexScriptName;
			return AssignFontNameComplexScript(fonts.CharacterFormatting, newComplexScriptName);
		}
		#region CheckComplexScript
		/// <summary>
		/// Decides, from the formatting's ComplexScript and RightToLeft flags and the preference
		/// bits, whether the complex-script slot is the target. For associated fonts, a preference
		/// counts when exactly one bit of its pair is set. With both flags on, either preference is
		/// enough; with ComplexScript only, a script preference without a direction preference.
		/// With RightToLeft only, a direction preference without a script preference. With neither
		/// flag, only ComplexScript and RightToLeft set alone qualify.
		/// </summary>
		bool ShouldOverrideComplexScript(IImportImportPositionFonts fonts, SetFontFlags flags) {
			CharacterFormattingBase result = fonts.CharacterFormatting;
			bool isAssociatedFont = (flags & SetFontFlags.IsAssociatedFont) != 0;
			if (isAssociatedFont) {
				bool preferred_NoComplexScript = (fonts.FontSlotValue & FontSlotMask.NoComplexScript) != 0;
				bool preferred_ComplexScript = (fonts.FontSlotValue & FontSlotMask.ComplexScript) != 0;
				bool preferred_LeftToRight = (fonts.FontSlotValue & FontSlotMask.LeftToRight) != 0;
				bool preferred_RightToLeft = (fonts.FontSlotValue & FontSlotMask.RightToLeft) != 0;
				if (result.ComplexScript && result.RightToLeft)
					return preferred_ComplexScript != preferred_NoComplexScript || !(preferred_RightToLeft == preferred_LeftToRight);
				else if (result.ComplexScript)
					return preferred_ComplexScript != preferred_NoComplexScript && preferred_RightToLeft == preferred_LeftToRight;
				else if (result.RightToLeft)
					return preferred_ComplexScript == preferred_NoComplexScript && !(preferred_RightToLeft == preferred_LeftToRight);
				else
					return preferred_ComplexScript && !preferred_NoComplexScript && preferred_RightToLeft && !preferred_LeftToRight;
			}
			else {
				// For non-associated fonts, both flags on always means override. One flag on means
				// override when the other pair's bits are equal (both or neither set). No flags
				// falls back to SimpleMode.
				if (result.ComplexScript && result.RightToLeft)
					return true;
				else if (result.ComplexScript) {
					bool preferred_LeftToRight = (fonts.FontSlotValue & FontSlotMask.LeftToRight) != 0;
					bool preferred_RightToLeft = (fonts.FontSlotValue & FontSlotMask.RightToLeft) != 0;
					return preferred_RightToLeft == preferred_LeftToRight;
				}
				else if (result.RightToLeft) {
					bool preferred_NoComplexScript = (fonts.FontSlotValue & FontSlotMask.NoComplexScript) != 0;
					bool preferred_ComplexScript = (fonts.FontSlotValue & FontSlotMask.ComplexScript) != 0;
					return preferred_ComplexScript == preferred_NoComplexScript;
				}
				else
					return SimpleMode;
			}
		}
		#endregion
		#region AssignThemeFont
		/// <summary>
		/// Each theme assigner stores the theme, blanks the name and returns the font-name use flag
		/// for its slot, which callers pass to ResetUse.
		/// </summary>
		static CharacterFormattingOptions.Mask AssignThemeFontAscii(CharacterFormattingBase characterFormatting, ThemeFontType themeFont) {
			characterFormatting.ThemeFontAscii = themeFont;
			characterFormatting.FontNameAscii = String.Empty;
			return CharacterFormattingOptions.Mask.UseFontNameAscii;
		}
		static CharacterFormattingOptions.Mask AssignThemeFontHighAnsi(CharacterFormattingBase characterFormatting, ThemeFontType themeFont) {
			characterFormatting.ThemeFontHighAnsi = themeFont;
			characterFormatting.FontNameHighAnsi = String.Empty;
			return CharacterFormattingOptions.Mask.UseFontNameHighAnsi;
		}
		static CharacterFormattingOptions.Mask AssignThemeFontComplexScript(CharacterFormattingBase characterFormatting, ThemeFontType themeFont) {
			characterFormatting.ThemeFontComplexScript = themeFont;
			characterFormatting.FontNameComplexScript = String.Empty;
			return CharacterFormattingOptions.Mask.UseFontNameComplexScript;
		}
		static CharacterFormattingOptions.Mask AssignThemeFontEastAsia(CharacterFormattingBase characterFormatting, ThemeFontType themeFont) {
			characterFormatting.ThemeFontEastAsia = themeFont;
			characterFormatting.FontNameEastAsia = String.Empty;
			return CharacterFormattingOptions.Mask.UseFontNameEastAsia;
		}
		#endregion
		#region AssignFontName
		/// <summary>
		/// The name assigners mirror the theme ones: the theme is set to None, and the theme use
		/// flag for the slot is returned.
		/// </summary>
		static CharacterFormattingOptions.Mask AssignFontNameAscii(CharacterFormattingBase characterFormatting, string fontName) {
			characterFormatting.FontNameAscii = fontName;
			characterFormatting.ThemeFontAscii = ThemeFontType.None;
			return CharacterFormattingOptions.Mask.UseThemeFontAscii;
		}
		static CharacterFormattingOptions.Mask AssignFontNameHighAnsi(CharacterFormattingBase characterFormatting, string fontName) {
			characterFormatting.FontNameHighAnsi = fontName;
			characterFormatting.ThemeFontHighAnsi = ThemeFontType.None;
			return CharacterFormattingOptions.Mask.UseThemeFontHighAnsi;
		}
		static CharacterFormattingOptions.Mask AssignFontNameComplexScript(CharacterFormattingBase characterFormatting, string fontName) {
			characterFormatting.FontNameComplexScript = fontName;
			characterFormatting.ThemeFontComplexScript = ThemeFontType.None;
			return CharacterFormattingOptions.Mask.UseThemeFontComplexScript;
		}
		static CharacterFormattingOptions.Mask AssignFontNameEastAsia(CharacterFormattingBase characterFormatting, string fontName) {
			characterFormatting.FontNameEastAsia = fontName;
			characterFormatting.ThemeFontEastAsia = ThemeFontType.None;
			return CharacterFormattingOptions.Mask.UseThemeFontEastAsia;
		}
		#endregion
		#region Convert to another ThemeFonts
		/// <summary>
		/// Only MinorAscii and MajorAscii are mapped; every other theme, including None, is
		/// returned unchanged. AsciiToBidi and AsciiToEastAsia follow the same rule.
		/// </summary>
		public static ThemeFontType AsciiToHighAnsi(ThemeFontType themeFont) {
			if (themeFont == ThemeFontType.MinorAscii) return ThemeFontType.MinorHAnsi;
			else if (themeFont == ThemeFontType.MajorAscii) return ThemeFontType.MajorHAnsi;
			else return themeFont;
		}
		public static ThemeFontType AsciiToBidi(ThemeFontType themeFont) {
			if (themeFont == ThemeFontType.MinorAscii) return ThemeFontType.MinorBidi;
			else if (themeFont == ThemeFontType.MajorAscii) return ThemeFontType.MajorBidi;
			else return themeFont;
		}
		public static ThemeFontType AsciiToEastAsia(ThemeFontType themeFont) {
			if (themeFont == ThemeFontType.MinorAscii) return ThemeFontType.MinorEastAsia;
			else if (themeFont == ThemeFontType.MajorAscii) return ThemeFontType.MajorEastAsia;
			else return themeFont;
		}
		#endregion
		#region Default Associated Font methods
		/// <summary>
		/// None falls back to a Minor theme for the slot; any real theme type is returned
		/// unchanged, even an Ascii one.
		/// </summary>
		static ThemeFontType GetDefaultThemeFontTypeAscii(ThemeFontType themeFontType) {
			return themeFontType == ThemeFontType.None ? ThemeFontType.MinorHAnsi : themeFontType;
		}
		static ThemeFontType GetDefaultThemeFontTypeHighAnsi(ThemeFontType themeFontType) {
			return themeFontType == ThemeFontType.None ? ThemeFontType.MinorHAnsi : themeFontType;
		}
		static ThemeFontType GetDefaultThemeFontTypeComplexScript(ThemeFontType themeFontType) {
			return themeFontType == ThemeFontType.None ? ThemeFontType.MinorBidi : themeFontType;
		}
		static ThemeFontType GetDefaultThemeFontTypeEastAsia(ThemeFontType themeFontType) {
			return themeFontType == ThemeFontType.None ? ThemeFontType.MinorEastAsia : themeFontType;
		}
		#endregion
		#region SetFontFlags enum
		/// <summary>
		/// The Slot members combine behaviour flags for each way a target slot can be chosen;
		/// SlotHighAnsi has the same value as SlotAscii.
		/// </summary>
		[Flags]
		enum SetFontFlags {
			None,
			IsAssociatedFont = 0x01,
			ValidateEastAsiaFontName = 0x04,
			ChooseHighAnsiOrEastAsiaSlotByFontName = 0x08,
			ChooseComplexScriptSlotByState = 0x10,
			AssignLegacyFontName = 0x20,
			ConvertThemeAscii = 0x40,
			/// <summary>
			/// Used when no slot bit is set: converts Ascii themes, writes the legacy name and
			/// picks high ANSI or East Asian from the font.
			/// </summary>
			SlotUndefined = ConvertThemeAscii | AssignLegacyFontName | ChooseHighAnsiOrEastAsiaSlotByFontName,
			SlotAscii = ConvertThemeAscii | ChooseComplexScriptSlotByState,
			SlotHighAnsi = ConvertThemeAscii | ChooseComplexScriptSlotByState,
			/// <summary>
			/// Adds the CJK check of East Asian names to the ASCII combination.
			/// </summary>
			SlotEastAsia = ConvertThemeAscii | ChooseComplexScriptSlotByState | ValidateEastAsiaFontName,
		}
		#endregion
		#endregion
	}
	#endregion
}
