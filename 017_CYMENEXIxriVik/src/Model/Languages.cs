/*
 * Computes the effective character formatting of a run by folding several layers of character
 * properties into one accumulator, where a layer only fills properties that earlier layers left
 * unset. MergedCharacterFormattingInfo is the accumulator's value type and adds an ActualFontName
 * to the base formatting info. CharacterPropertiesMerger starts from an initial property set. Each
 * Merge call passes one more layer through MergeCore, and MergeWithDefaults appends the document
 * defaults and then the fallback properties. After merging, ResolveThemeFonts can swap theme font
 * references for concrete font names. RunMergedCharacterPropertiesCachedResult records which style
 * and properties indices a cached run result was built from, so a paragraph's cached merge can be
 * reused.
 */
using System;
using System.Globalization;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
	#region MergedCharacterFormattingInfo
	/// <summary>
	/// Formatting info used as the merge accumulator, carrying an extra ActualFontName alongside
	/// the inherited FontName.
	/// </summary>
	public class MergedCharacterFormattingInfo : CharacterFormattingInfo, ICloneable<MergedCharacterFormattingInfo> {
		/// <summary>
		/// An empty value means "not set"; the getter then reports FontName instead.
		/// </summary>
		string actualFontName = string.Empty;
		public MergedCharacterFormattingInfo() {
		}
		/// <summary>
		/// Copies every inherited value, then seeds ActualFontName from FontName; if that name is
		/// empty the getter keeps falling back to FontName.
		/// </summary>
		public MergedCharacterFormattingInfo(CharacterFormattingInfo info) {
			CopyFrom(info);
			this.ActualFontName = info.FontName;
		}
		public string ActualFontName { 
			get { return String.IsNullOrEmpty(actualFontName) ? FontName : actualFontName; } 
			set { actualFontName = value; } 
		}
		/// <summary>
		/// Hides the inherited Clone so the copy keeps its derived type. ActualFontName is copied
		/// through the getter, so an unset field in the source becomes the current FontName in the
		/// clone.
		/// </summary>
		public new MergedCharacterFormattingInfo Clone() {
			MergedCharacterFormattingInfo result = new MergedCharacterFormattingInfo();
			result.CopyFrom(this);
			result.ActualFontName = ActualFontName;
			return result;
		}
	}
	#endregion
	#region MergedCharacterProperties
	/// <summary>
	/// The first constructor wraps a plain info in a new MergedCharacterFormattingInfo; the second
	/// passes the given merged info to the base as it stands.
	/// </summary>
	public class MergedCharacterProperties : MergedProperties<MergedCharacterFormattingInfo, CharacterFormattingOptions> {
		public MergedCharacterProperties(CharacterFormattingInfo info, CharacterFormattingOptions options)
			: base(new MergedCharacterFormattingInfo(info), options) {
		}
		public MergedCharacterProperties(MergedCharacterFormattingInfo info, CharacterFormattingOptions options)
			: base(info, options) {
		}
	}
	#endregion
	#region RunMergedCharacterPropertiesCachedResult
	public class RunMergedCharacterPropertiesCachedResult : ParagraphMergedCharacterPropertiesCachedResult {
		/// <summary>
		/// -1 in either index means no value has been recorded.
		/// </summary>
		int characterStyleIndex = -1;
		int characterPropertiesIndex = -1;
		public int CharacterStyleIndex { get { return characterStyleIndex; } set { characterStyleIndex = value; } }
		public int CharacterPropertiesIndex { get { return characterPropertiesIndex; } set { characterPropertiesIndex = value; } }
		/// <summary>
		/// Returns true only when the requested style equals the stored one, no run-level
		/// properties index is recorded, and the paragraph accepts this result. The &amp;&amp;
		/// short-circuits, so the paragraph is asked only when both index checks pass. Example:
		/// stored style 3 and properties -1; a call with 3 defers to the paragraph, while a call
		/// with 5 returns false without asking it.
		/// </summary>
		public bool TryUseParentMergedCachedResult(Paragraph paragraph, int characterStyleIndex) {
			bool result = CharacterStyleIndex == characterStyleIndex &&
						  CharacterPropertiesIndex < 0 && 
						  paragraph.TryUseMergedCharacterCachedResult(this);
			if(result)
				return true;
			else {
				// On a miss, the new style index is stored and the properties index cleared, so a
				// later call with the same style can reach the paragraph check.
				CharacterStyleIndex = characterStyleIndex;
				CharacterPropertiesIndex = -1;
				return false;
			}
		}
	}
	#endregion
	#region CharacterPropertiesMerger
	/// <summary>
	/// Accumulates properties into OwnInfo/OwnOptions. The first layer that sets a property wins,
	/// so layers must be merged from most specific to least specific.
	/// </summary>
	public class CharacterPropertiesMerger : PropertiesMergerBase<MergedCharacterFormattingInfo, CharacterFormattingOptions, MergedCharacterProperties> {
		readonly DocumentModel documentModel;
		/// <summary>
		/// Captured once at construction; a later change to the document's UseThemeFonts does not
		/// affect this merger.
		/// </summary>
		readonly bool themeFontsAllowed;
		/// <summary>
		/// The initial properties form the first layer, and their set flags block later layers for
		/// those properties.
		/// </summary>
		public CharacterPropertiesMerger(DocumentModel documentModel, CharacterProperties initialProperties)
			: base(new MergedCharacterProperties(initialProperties.Info.Info, initialProperties.Info.Options)) {
			this.documentModel = documentModel;
			this.themeFontsAllowed = documentModel.UseThemeFonts;
		}
		public CharacterPropertiesMerger(DocumentModel documentModel, MergedCharacterProperties initialProperties)
			: base(new MergedCharacterProperties(initialProperties.Info, initialProperties.Options)) {
			this.documentModel = documentModel;
			this.themeFontsAllowed = documentModel.UseThemeFonts;
		}
		/// <summary>
		/// Defaults go in before fallback, so the fallback values only fill properties that neither
		/// the earlier layers nor the defaults set.
		/// </summary>
		public void MergeWithDefaults() {
			Merge(documentModel.DefaultCharacterProperties);
			Merge(documentModel.FallbackCharacterProperties); 
		} 
		/// <summary>
		/// The layer is wrapped in a new MergedCharacterFormattingInfo, whose ActualFontName starts
		/// as the layer's FontName.
		/// </summary>
		public void Merge(CharacterProperties properties) {
			MergeCore(new MergedCharacterFormattingInfo(properties.Info.Info), properties.Info.Options);
		}
		/// <summary>
		/// Fonts are merged first. Every other property follows one rule: copy the incoming value
		/// and set the flag only when the accumulator's flag is off and the layer's flag is on.
		/// Size and language have extra fill-in rules.
		/// </summary>
		protected internal override void MergeCore(MergedCharacterFormattingInfo info, CharacterFormattingOptions options) {
			MergeFonts(info, options);
			MergedCharacterFormattingInfo target = OwnInfo;
			CharacterFormattingOptions targetOptions = OwnOptions;
			// Example of the rule: if the target already has UseAllCaps on, a later layer's
			// AllCaps is ignored even when that layer sets it.
			if (!targetOptions.UseAllCaps && options.UseAllCaps) {
				target.AllCaps = info.AllCaps;
				targetOptions.UseAllCaps = true;
			}
			if (!targetOptions.UseSmallCaps && options.UseSmallCaps) {
				target.SmallCaps = info.SmallCaps;
				targetOptions.UseSmallCaps = true;
			}
			if (!targetOptions.UseFontBold && options.UseFontBold) {
				target.FontBold = info.FontBold;
				targetOptions.UseFontBold = true;
			}
			if (!targetOptions.UseFontItalic && options.UseFontItalic) {
				target.FontItalic = info.FontItalic;
				targetOptions.UseFontItalic = true;
			}
			if (!targetOptions.UseFontBoldComplexScript && options.UseFontBoldComplexScript) {
				target.FontBoldComplexScript = info.FontBoldComplexScript;
				targetOptions.UseFontBoldComplexScript = true;
			}
			if (!targetOptions.UseFontItalicComplexScript && options.UseFontItalicComplexScript) {
				target.FontItalicComplexScript = info.FontItalicComplexScript;
				targetOptions.UseFontItalicComplexScript = true;
			}
			// When the flag rule does not apply, a positive incoming size still replaces a target
			// size that is zero or negative, without touching the flag. Example: the target has 0
			// with UseDoubleFontSize on and the layer has 24, so the target becomes 24.
			if (!targetOptions.UseDoubleFontSize && options.UseDoubleFontSize) {
				target.DoubleFontSize = info.DoubleFontSize;
				targetOptions.UseDoubleFontSize = true;
			}
			else
				if (info.DoubleFontSize > 0 && !(target.DoubleFontSize > 0))
					target.DoubleFontSize = info.DoubleFontSize;
			// Same fill-in rule as DoubleFontSize, applied to the complex-script size.
			if (!targetOptions.UseDoubleFontSizeComplexScript && options.UseDoubleFontSizeComplexScript) {
				target.DoubleFontSizeComplexScript = info.DoubleFontSizeComplexScript;
				targetOptions.UseDoubleFontSizeComplexScript = true;
			}
			else
				if (info.DoubleFontSizeComplexScript > 0 && !(target.DoubleFontSizeComplexScript > 0))
					target.DoubleFontSizeComplexScript = info.DoubleFontSizeComplexScript;
			if (!targetOptions.UseFontStrikeoutType && options.UseFontStrikeoutType) {
				target.FontStrikeoutType = info.FontStrikeoutType;
				targetOptions.UseFontStrikeoutType = true;
			}
			if (!targetOptions.UseFontUnderlineType && options.UseFontUnderlineType) {
				target.FontUnderlineType = info.FontUnderlineType;
				targetOptions.UseFontUnderlineType = true;
			}
			if (!targetOptions.UseForeColorIndex && options.UseForeColorIndex) {
				target.ForeColorIndex = info.ForeColorIndex;
				targetOptions.UseForeColorIndex = true;
			}
			if (!targetOptions.UseHighlightColorIndex && options.UseHighlightColorIndex) {
				target.HighlightColorIndex = info.HighlightColorIndex;
				targetOptions.UseHighlightColorIndex = true;
			}
			if (!targetOptions.UseUnderlineColorIndex && options.UseUnderlineColorIndex) {
				target.UnderlineColorIndex = info.UnderlineColorIndex;
				targetOptions.UseUnderlineColorIndex = true;
			}
			if (!targetOptions.UseStrikeoutColorIndex && options.UseStrikeoutColorIndex) {
				target.StrikeoutColorIndex = info.StrikeoutColorIndex;
				targetOptions.UseStrikeoutColorIndex = true;
			}
			if (!targetOptions.UseShadingInfoIndex && options.UseShadingInfoIndex) {
				target.ShadingInfoIndex = info.ShadingInfoIndex;
				targetOptions.UseShadingInfoIndex = true;
			}
			if (!targetOptions.UseScript && options.UseScript) {
				target.Script = info.Script;
				targetOptions.UseScript = true;
			}
			if (!targetOptions.UseStrikeoutWordsOnly && options.UseStrikeoutWordsOnly) {
				target.StrikeoutWordsOnly = info.StrikeoutWordsOnly;
				targetOptions.UseStrikeoutWordsOnly = true;
			}
			if (!targetOptions.UseUnderlineWordsOnly && options.UseUnderlineWordsOnly) {
				target.UnderlineWordsOnly = info.UnderlineWordsOnly;
				targetOptions.UseUnderlineWordsOnly = true;
			}
			if (!targetOptions.UseHidden && options.UseHidden) {
				target.Hidden = info.Hidden;
				targetOptions.UseHidden = true;
			}
			// Unlike the other properties, language keeps merging after it is set. Each null
			// culture in the target is filled from the layer. Example: the target has Latin en-US
			// and Bidi null, and the layer has Bidi ar-SA, so the result holds en-US and ar-SA.
			if (options.UseLangInfo) {
				if (!targetOptions.UseLangInfo) {
					target.LangInfo = info.LangInfo;
				}
				else {
				LangInfo langInfo = target.LangInfo;
				LangInfo newInfo = info.LangInfo;
				CultureInfo latin = langInfo.Latin ?? newInfo.Latin;
				CultureInfo bidi = langInfo.Bidi ?? newInfo.Bidi;
				CultureInfo asia = langInfo.EastAsia ?? newInfo.EastAsia;
				// CultureInfo comparison here is by reference. A new LangInfo is built only when a
				// culture was filled, with arguments ordered Latin, Bidi, EastAsia.
				if (langInfo.Latin != latin || langInfo.EastAsia != asia || langInfo.Bidi != bidi)
					target.LangInfo = new LangInfo(latin, bidi, asia);
				}
				targetOptions.UseLangInfo = true;
			}
			if (!targetOptions.UseNoProof && options.UseNoProof) {
				target.NoProof = info.NoProof;
				targetOptions.UseNoProof = true;
			}
			if (!targetOptions.UseRightToLeft && options.UseRightToLeft) {
				target.RightToLeft = info.RightToLeft;
				targetOptions.UseRightToLeft = true;
			}
			if (!targetOptions.UseComplexScript && options.UseComplexScript) {
				target.ComplexScript = info.ComplexScript;
				targetOptions.UseComplexScript = true;
			}
			if (!targetOptions.UseSpacing && options.UseSpacing) {
				target.Spacing  = info.Spacing;
				targetOptions.UseSpacing = true;
			}
			if (!targetOptions.UseKerningThreshold && options.UseKerningThreshold) {
				target.KerningThreshold = info.KerningThreshold;
				targetOptions.UseKerningThreshold = true;
			}
			if (!targetOptions.UseScale && options.UseScale) {
				target.Scale = info.Scale;
				targetOptions.UseScale = true;
			}
			if (!targetOptions.UseVerticalOffset && options.UseVerticalOffset) {
				target.VerticalOffset = info.VerticalOffset;
				targetOptions.UseVerticalOffset = true;
			}
			if (!targetOptions.UseSnapToGrid && options.UseSnapToGrid) {
				target.SnapToGrid = info.SnapToGrid;
				targetOptions.UseSnapToGrid = true;
			}
		}
		/// <summary>
		/// Treats the ASCII font name and ASCII theme font as one linked choice. When neither is
		/// set, the layer supplies them. A non-empty explicit name also locks the theme to None,
		/// and a real theme font locks the name to empty. If a layer sets both, the theme block
		/// runs second, so a non-None theme font clears the name it just copied.
		/// </summary>
		void MergeFontsAscii(MergedCharacterFormattingInfo info, CharacterFormattingOptions options) {
			MergedCharacterFormattingInfo target = OwnInfo;
			CharacterFormattingOptions targetOptions = OwnOptions;
			if (!targetOptions.UseFontNameAscii && !targetOptions.UseThemeFontAscii) {
				if (options.UseFontNameAscii) {
					target.FontNameAscii = info.FontNameAscii;
					targetOptions.UseFontNameAscii = true;
					if (!string.IsNullOrEmpty(target.FontNameAscii)) {
						target.ThemeFontAscii = ThemeFontType.None;
						targetOptions.UseThemeFontAscii = true;
					}
				}
				if (options.UseThemeFontAscii) {
					if (info.ThemeFontAscii != ThemeFontType.None) {
						target.FontNameAscii = string.Empty;
						targetOptions.UseFontNameAscii = true;
					}
					target.ThemeFontAscii = info.ThemeFontAscii;
					targetOptions.UseThemeFontAscii = true;
				}
			}
			else if (!targetOptions.UseFontNameAscii && targetOptions.UseThemeFontAscii && target.ThemeFontAscii == ThemeFontType.None) {
				// Reached when the theme was locked to None but no name was chosen yet; a later
				// layer may still provide the explicit name.
				if (options.UseFontNameAscii) {
					target.FontNameAscii = info.FontNameAscii;
					targetOptions.UseFontNameAscii = true;
				}
			}
			else if (!targetOptions.UseThemeFontAscii && targetOptions.UseFontNameAscii && string.IsNullOrEmpty(target.FontNameAscii)) {
				// Reached when the name was locked as empty but no theme was chosen; a later layer
				// may still provide the theme font.
				if (options.UseThemeFontAscii) {
					target.ThemeFontAscii = info.ThemeFontAscii;
					targetOptions.UseThemeFontAscii = true;
				}
			}
		}
		/// <summary>
		/// Same linked name/theme rules as MergeFontsAscii, applied to the HighAnsi slot.
		/// </summary>
		void MergeFontsHighAnsi(MergedCharacterFormattingInfo info, CharacterFormattingOptions options) {
			MergedCharacterFormattingInfo target = OwnInfo;
			CharacterFormattingOptions targetOptions = OwnOptions;
			if (!targetOptions.UseFontNameHighAnsi && !targetOptions.UseThemeFontHighAnsi) {
				if (options.UseFontNameHighAnsi) {
					target.FontNameHighAnsi = info.FontNameHighAnsi;
					targetOptions.UseFontNameHighAnsi = true;
					if (!string.IsNullOrEmpty(target.FontNameHighAnsi)) {
						target.ThemeFontHighAnsi = ThemeFontType.None;
						targetOptions.UseThemeFontHighAnsi = true;
					}
				}
				if (options.UseThemeFontHighAnsi) {
					if (info.ThemeFontHighAnsi != ThemeFontType.None) {
						target.FontNameHighAnsi = string.Empty;
						targetOptions.UseFontNameHighAnsi = true;
					}
					target.ThemeFontHighAnsi = info.ThemeFontHighAnsi;
					targetOptions.UseThemeFontHighAnsi = true;
				}
			}
			else if (!targetOptions.UseFontNameHighAnsi && targetOptions.UseThemeFontHighAnsi && target.ThemeFontHighAnsi == ThemeFontType.None) {
				if (options.UseFontNameHighAnsi) {
					target.FontNameHighAnsi = info.FontNameHighAnsi;
					targetOptions.UseFontNameHighAnsi = true;
				}
			}
			else if (!targetOptions.UseThemeFontHighAnsi && targetOptions.UseFontNameHighAnsi && string.IsNullOrEmpty(target.FontNameHighAnsi)) {
				if (options.UseThemeFontHighAnsi) {
					target.ThemeFontHighAnsi = info.ThemeFontHighAnsi;
					targetOptions.UseThemeFontHighAnsi = true;
				}
			}
		}
		/// <summary>
		/// Same linked name/theme rules as MergeFontsAscii, applied to the complex-script slot.
		/// </summary>
		void MergeFontsComplexScript(MergedCharacterFormattingInfo info, CharacterFormattingOptions options) {
			MergedCharacterFormattingInfo target = OwnInfo;
			CharacterFormattingOptions targetOptions = OwnOptions;
			if (!targetOptions.UseFontNameComplexScript && !targetOptions.UseThemeFontComplexScript) {
				if (options.UseFontNameComplexScript) {
					target.FontNameComplexScript = info.FontNameComplexScript;
					targetOptions.UseFontNameComplexScript = true;
					if (!string.IsNullOrEmpty(target.FontNameComplexScript)) {
						target.ThemeFontComplexScript = ThemeFontType.None;
						targetOptions.UseThemeFontComplexScript = true;
					}
				}
				if (options.UseThemeFontComplexScript) {
					if (info.ThemeFontComplexScript != ThemeFontType.None) {
						target.FontNameComplexScript = string.Empty;
						targetOptions.UseFontNameComplexScript = true;
					}
					target.ThemeFontComplexScript = info.ThemeFontComplexScript;
					targetOptions.UseThemeFontComplexScript = true;
				}
			}
			else if (!targetOptions.UseFontNameComplexScript && targetOptions.UseThemeFontComplexScript && target.ThemeFontComplexScript == ThemeFontType.None) {
				if (options.UseFontNameComplexScript) {
					target.FontNameComplexScript = info.FontNameComplexScript;
					targetOptions.UseFontNameComplexScript = true;
				}
			}
			else if (!targetOptions.UseThemeFontComplexScript && targetOptions.UseFontNameComplexScript && string.IsNullOrEmpty(target.FontNameComplexScript)) {
				if (options.UseThemeFontComplexScript) {
					target.ThemeFontComplexScript = info.ThemeFontComplexScript;
					targetOptions.UseThemeFontComplexScript = true;
				}
			}
		}
		/// <summary>
		/// Same linked name/theme rules as MergeFontsAscii, applied to the East Asia slot.
		/// </summary>
		void MergeFontsEastAsia(MergedCharacterFormattingInfo info, CharacterFormattingOptions options) {
			MergedCharacterFormattingInfo target = OwnInfo;
			CharacterFormattingOptions targetOptions = OwnOptions;
			if (!targetOptions.UseFontNameEastAsia && !targetOptions.UseThemeFontEastAsia) {
				if (options.UseFontNameEastAsia) {
					target.FontNameEastAsia = info.FontNameEastAsia;
					targetOptions.UseFontNameEastAsia = true;
					if (!string.IsNullOrEmpty(target.FontNameEastAsia)) {
						target.ThemeFontEastAsia = ThemeFontType.None;
						targetOptions.UseThemeFontEastAsia = true;
					}
				}
				if (options.UseThemeFontEastAsia) {
					if (info.ThemeFontEastAsia != ThemeFontType.None) {
						target.FontNameEastAsia = string.Empty;
						targetOptions.UseFontNameEastAsia = true;
					}
					target.ThemeFontEastAsia = info.ThemeFontEastAsia;
					targetOptions.UseThemeFontEastAsia = true;
				}
			}
			else if (!targetOptions.UseFontNameEastAsia && targetOptions.UseThemeFontEastAsia && target.ThemeFontEastAsia == ThemeFontType.None) {
				if (options.UseFontNameEastAsia) {
					target.FontNameEastAsia = info.FontNameEastAsia;
					targetOptions.UseFontNameEastAsia = true;
				}
			}
			else if (!targetOptions.UseThemeFontEastAsia && targetOptions.UseFontNameEastAsia && string.IsNullOrEmpty(target.FontNameEastAsia)) {
				if (options.UseThemeFontEastAsia) {
					target.ThemeFontEastAsia = info.ThemeFontEastAsia;
					targetOptions.UseThemeFontEastAsia = true;
				}
			}
		}
		/// <summary>
		/// Merges the general font name, then the four script slots independently, then the theme
		/// font hint, each under the first-setter-wins rule.
		/// </summary>
		void MergeFonts(MergedCharacterFormattingInfo info, CharacterFormattingOptions options) {
			MergedCharacterFormattingInfo target = OwnInfo;
			CharacterFormattingOptions targetOptions = OwnOptions;
			if (!targetOptions.UseFontName && options.UseFontName) {
				target.FontName = info.FontName;
				targetOptions.UseFontName = true;
				// An empty incoming name leaves the previous ActualFontName in place, so the
				// getter's fallback to FontName only applies when that field is empty.
				if (!string.IsNullOrEmpty(info.FontName))
					target.ActualFontName = info.FontName;
			}
			MergeFontsAscii(info, options);
			MergeFontsHighAnsi(info, options);
			MergeFontsComplexScript(info, options);
			MergeFontsEastAsia(info, options);
			if (!targetOptions.UseThemeFontHint && options.UseThemeFontHint) {
				target.ThemeFontHint = info.ThemeFontHint;
				targetOptions.UseThemeFontHint = true;
			}
		}
		/// <summary>
		/// Run after merging. For each slot whose theme flag is set, it asks the document for the
		/// theme font's name, using the Latin culture for ASCII and HighAnsi, Bidi for complex
		/// script, and no culture for East Asia. The theme values stay unchanged, and only the
		/// names are filled.
		/// </summary>
		public void ResolveThemeFonts(CharacterPropertiesMergerFlags flags) {
			if (!themeFontsAllowed)
				return;
			// The flag test masks a single bit. Flags without ResolveThemeFonts leave all names
			// untouched.
			if ((flags & CharacterPropertiesMergerFlags.ResolveThemeFonts) == CharacterPropertiesMergerFlags.None)
				return;
			if (OwnOptions.UseThemeFontAscii) {
				CultureInfo info = OwnInfo.LangInfo.Latin;
				string fontName = documentModel.GetThemeFontNameAllowEmpty(OwnInfo.ThemeFontAscii, info);
				// An empty lookup result leaves the existing ASCII name and its flag as merged.
				if (!string.IsNullOrEmpty(fontName)) {
					OwnInfo.FontNameAscii = fontName;
					OwnOptions.UseFontNameAscii = true;
				}
			}
			if (OwnOptions.UseThemeFontHighAnsi) {
				CultureInfo info = OwnInfo.LangInfo.Latin;
				string fontName = documentModel.GetThemeFontNameAllowEmpty(OwnInfo.ThemeFontHighAnsi, info);
				if (!string.IsNullOrEmpty(fontName)) {
					OwnInfo.FontNameHighAnsi = fontName;
					OwnOptions.UseFontNameHighAnsi = true;
				}
			}
			if (OwnOptions.UseThemeFontComplexScript) {
				CultureInfo info = OwnInfo.LangInfo.Bidi;
				string fontName = documentModel.GetThemeFontNameAllowEmpty(OwnInfo.ThemeFontComplexScript, info);
				if (!string.IsNullOrEmpty(fontName)) {
					OwnInfo.FontNameComplexScript = fontName;
					OwnOptions.UseFontNameComplexScript = true;
				}
			}
			if (OwnOptions.UseThemeFontEastAsia) {
				// East Asia is resolved without a culture, unlike the other three slots.
				string fontName = documentModel.GetThemeFontNameAllowEmpty(OwnInfo.ThemeFontEastAsia, null);
				if (!string.IsNullOrEmpty(fontName)) {
					OwnInfo.FontNameEastAsia = fontName;
					OwnOptions.UseFontNameEastAsia = true;
				}
			}
		}
	}
	#endregion
}
