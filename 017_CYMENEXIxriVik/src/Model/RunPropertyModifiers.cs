/*
 * Shared singleton accessors and modifiers for run character properties, plus the modifiers that
 * change a run's character style. Most modifiers wrap the matching accessor in
 * SimpleRunPropertyModifier, and the rest are dedicated classes. In the style modifiers the value
 * to apply is passed to ModifyTextRun rather than stored, which lets one static instance serve
 * every call. The style modifiers differ only in what happens to the run's direct formatting when
 * the style index changes: it is cleared, left as it is, or rebuilt from the old style's merged
 * properties.
 */
#region Using Directives
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.IxriVik.Immutable;
using CYMENEX.IxriVik.Internal;
using System.Drawing;
using System.Globalization;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region RunPropertyAccessors
	/// <summary>
	/// Each accessor is also passed to a SimpleRunPropertyModifier in RunPropertyModifiers, so both
	/// classes use the same instance for a property.
	/// </summary>
	public static class RunPropertyAccessors {
		public static readonly RunPropertyAccessor<string> FontNameAscii = new RunFontNameAsciiPropertyAccessor();
		public static readonly RunPropertyAccessor<string> FontNameHighAnsi = new RunFontNameHighAnsiPropertyAccessor();
		public static readonly RunPropertyAccessor<string> FontNameComplexScript = new RunFontNameComplexScriptPropertyAccessor();
		public static readonly RunPropertyAccessor<string> FontNameEastAsia = new RunFontNameEastAsiaPropertyAccessor();
		public static readonly RunPropertyAccessor<ThemeFontType> ThemeFontAscii = new RunThemeFontAsciiPropertyAccessor();
		public static readonly RunPropertyAccessor<ThemeFontType> ThemeFontHighAnsi = new RunThemeFontHighAnsiPropertyAccessor();
		public static readonly RunPropertyAccessor<ThemeFontType> ThemeFontComplexScript = new RunThemeFontComplexScriptPropertyAccessor();
		public static readonly RunPropertyAccessor<ThemeFontType> ThemeFontEastAsia = new RunThemeFontEastAsiaPropertyAccessor();
		public static readonly RunPropertyAccessor<int> DoubleFontSize = new RunDoubleFontSizePropertyAccessor();
		public static readonly RunPropertyAccessor<float> FontSize = new RunFontSizePropertyAccessor();
		public static readonly RunPropertyAccessor<bool> FontBold = new RunFontBoldPropertyAccessor();
		public static readonly RunPropertyAccessor<bool> FontItalic = new RunFontItalicPropertyAccessor();
		public static readonly RunPropertyAccessor<bool> AllCaps = new RunAllCapsPropertyAccessor();
		public static readonly RunPropertyAccessor<bool> SmallCaps = new RunSmallCapsPropertyAccessor();
		public static readonly RunPropertyAccessor<int> Spacing = new RunSpacingPropertyAccessor();
		public static readonly RunPropertyAccessor<int> KerningThreshold = new RunKerningThresholdPropertyAccessor();
		public static readonly RunPropertyAccessor<int> Scale = new RunScalePropertyAccessor();
		public static readonly RunPropertyAccessor<int> VerticalOffset = new RunVerticalOffsetPropertyAccessor();
		public static readonly RunPropertyAccessor<bool> SnapToGrid = new RunSnapToGridPropertyAccessor();
		public static readonly RunPropertyAccessor<bool> NoProof = new RunNoProofPropertyAccessor();
		public static readonly RunPropertyAccessor<bool> UnderlineWordsOnly = new RunUnderlineWordsOnlyPropertyAccessor();
		public static readonly RunPropertyAccessor<bool> StrikeoutWordsOnly = new RunStrikeoutWordsOnlyPropertyAccessor();
		public static readonly RunPropertyAccessor<UnderlineType> UnderlineType = new RunFontUnderlineTypePropertyAccessor();
		public static readonly RunPropertyAccessor<StrikeoutType> StrikeoutType = new RunFontStrikeoutTypePropertyAccessor();
	}
	#endregion
	#region RunPropertyModifiers
	/// <summary>
	/// These instances are shared by every caller, so they must not keep per-call state. Reading
	/// RunPropertyAccessors here runs that class's static initializer first, so its fields are
	/// never null here.
	/// </summary>
	public static class RunPropertyModifiers {
		public static readonly RunPropertyModifier<string> FontNameOnly = new RunFontNameOnlyPropertyModifier();
		public static readonly RunPropertyModifier<string> FontNameAscii = new SimpleRunPropertyModifier<string>(RunPropertyAccessors.FontNameAscii);
		public static readonly RunPropertyModifier<string> FontNameHighAnsi = new SimpleRunPropertyModifier<string>(RunPropertyAccessors.FontNameHighAnsi);
		public static readonly RunPropertyModifier<string> FontNameComplexScript = new SimpleRunPropertyModifier<string>(RunPropertyAccessors.FontNameComplexScript);
		public static readonly RunPropertyModifier<string> FontNameEastAsia = new SimpleRunPropertyModifier<string>(RunPropertyAccessors.FontNameEastAsia);
		public static readonly RunPropertyModifier<ThemeFontType> ThemeFontAscii = new SimpleRunPropertyModifier<ThemeFontType>(RunPropertyAccessors.ThemeFontAscii);
		public static readonly RunPropertyModifier<ThemeFontType> ThemeFontHighAnsi = new SimpleRunPropertyModifier<ThemeFontType>(RunPropertyAccessors.ThemeFontHighAnsi);
		public static readonly RunPropertyModifier<ThemeFontType> ThemeFontComplexScript = new SimpleRunPropertyModifier<ThemeFontType>(RunPropertyAccessors.ThemeFontComplexScript);
		public static readonly RunPropertyModifier<ThemeFontType> ThemeFontEastAsia = new SimpleRunPropertyModifier<ThemeFontType>(RunPropertyAccessors.ThemeFontEastAsia);
		public static readonly RunPropertyModifier<int> DoubleFontSize = new SimpleRunPropertyModifier<int>(RunPropertyAccessors.DoubleFontSize);
		public static readonly RunPropertyModifier<float> FontSize = new SimpleRunPropertyModifier<float>(RunPropertyAccessors.FontSize);
		public static readonly RunPropertyModifier<bool> FontBold = new SimpleRunPropertyModifier<bool>(RunPropertyAccessors.FontBold);
		public static readonly RunPropertyModifier<bool> FontItalic = new SimpleRunPropertyModifier<bool>(RunPropertyAccessors.FontItalic);
		public static readonly RunPropertyModifier<bool> Hidden = new RunHiddenModifier();
		public static readonly RunPropertyModifier<bool> NoProof = new SimpleRunPropertyModifier<bool>(RunPropertyAccessors.NoProof);
		public static readonly RunPropertyModifier<bool> AllCaps = new SimpleRunPropertyModifier<bool>(RunPropertyAccessors.AllCaps);
		public static readonly RunPropertyModifier<bool> SmallCaps = new SimpleRunPropertyModifier<bool>(RunPropertyAccessors.SmallCaps);
		public static readonly RunPropertyModifier<int> Spacing = new SimpleRunPropertyModifier<int>(RunPropertyAccessors.Spacing);
		public static readonly RunPropertyModifier<int> KerningThreshold = new SimpleRunPropertyModifier<int>(RunPropertyAccessors.KerningThreshold);
		public static readonly RunPropertyModifier<int> Scale = new SimpleRunPropertyModifier<int>(RunPropertyAccessors.Scale);
		public static readonly RunPropertyModifier<int> VerticalOffset = new SimpleRunPropertyModifier<int>(RunPropertyAccessors.VerticalOffset);
		public static readonly RunPropertyModifier<bool> SnapToGrid = new SimpleRunPropertyModifier<bool>(RunPropertyAccessors.SnapToGrid);
		public static readonly RunPropertyModifier<bool> StrikeoutWordsOnly = new SimpleRunPropertyModifier<bool>(RunPropertyAccessors.StrikeoutWordsOnly);
		public static readonly RunPropertyModifier<bool> UnderlineWordsOnly = new SimpleRunPropertyModifier<bool>(RunPropertyAccessors.UnderlineWordsOnly);
		public static readonly RunPropertyModifier<UnderlineType> UnderlineType = new SimpleRunPropertyModifier<UnderlineType>(RunPropertyAccessors.UnderlineType);
		public static readonly RunPropertyModifier<StrikeoutType> StrikeoutType = new SimpleRunPropertyModifier<StrikeoutType>(RunPropertyAccessors.StrikeoutType);
		/// <summary>
		/// From this field on, the modifiers are dedicated classes rather than accessor wrappers.
		/// </summary>
		public static readonly RunPropertyModifier<CharacterFormattingScript> Script = new RunScriptModifier();
		public static readonly RunPropertyModifier<DXFont> Font = new RunFontModifier();
		public static readonly RunPropertyModifier<Color> ForeColor = new RunForeColorModifier();
		public static readonly RunPropertyModifier<Color> BackColor = new RunBackColorModifier();
		public static readonly RunPropertyModifier<Color> ShadingColor = new RunShadingInfoModifier();
		public static readonly RunPropertyModifier<Color> HighlightColor = new RunHighlightColorModifier();
		public static readonly RunPropertyModifier<Color> StrikeoutColor = new RunStrikeoutColorModifier();
		public static readonly RunPropertyModifier<Color> UnderlineColor = new RunUnderlineColorModifier();		
		public static readonly RunPropertyModifier<LangInfo> LanguageType = new RunLanguageTypeModifier();
		public static readonly RunPropertyModifier<CultureInfo> Language = new RunLanguageModifier();
		public static readonly RunPropertyModifier<bool> ClearCharacterFormatting = new RunClearCharacterFormattingModifier();
		public static readonly RunPropertyModifier<bool> ResetUse = new RunResetUseModifier();
		public static readonly RunPropertyModifier<CharacterFormattingOptions.Mask> ResetUseMask = new RunResetUseMaskModifier();		
		public static readonly RunPropertyModifier<int> IncrementFontSize = new RunIncrementFontSizeModifier();
		public static readonly RunPropertyModifier<int> DecrementFontSize = new RunDecrementFontSizeModifier();
		/// <summary>
		/// Both style fields have the style-modifier type; the second changes the index while
		/// keeping the run's direct formatting.
		/// </summary>
		public static readonly RunCharacterStyleModifier CharacterStyleIndex = new RunCharacterStyleModifier();
		public static readonly RunCharacterStyleModifier CharacterStyleIndexNoResetProperties = new RunCharacterStyleNoResetPropertiesModifier();
	}
	#endregion
	#region RunCharacterStyleModifier
	/// <summary>
	/// Sets a run's character style index as one undo step, after clearing direct character
	/// properties through ResetProperties.
	/// </summary>
	public class RunCharacterStyleModifier : RunPropertyModifier<int> {
		public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, int value) {
			DocumentModel documentModel = run.Paragraph.DocumentModel;
			// Reset and index change are grouped in one history transaction, so undo restores both
			// together; the finally block ends the transaction even if either step throws.
			documentModel.History.BeginTransaction();
			try {
				// The reset comes before the new index so that only the style remains; subclasses
				// override this hook to keep or rebuild the direct formatting.
				ResetProperties(run);
				run.CharacterStyleIndex = value;
			}
			finally {
				documentModel.History.EndTransaction();
			}
		}
		protected virtual void ResetProperties(TextRunBase run) {
			run.ResetCharacterProperties();
		}
		public override int GetRunPropertyValue(TextRunBase run) {
			return run.CharacterStyleIndex;
		}
		/// <summary>
		/// Leaves the input position unchanged; only the getter reads its style index.
		/// </summary>
		public override void ModifyInputPosition(InputPosition pos, int value) {
		}
		public override int GetInputPositionPropertyValue(InputPosition pos) {
			return pos.CharacterStyleIndex;
		}
	}
	#endregion
	#region RunCharacterStyleNoResetPropertiesModifier
	/// <summary>
	/// Changes only the style index, and the run's existing direct formatting stays in place.
	/// </summary>
	public class RunCharacterStyleNoResetPropertiesModifier : RunCharacterStyleModifier {
		protected override void ResetProperties(TextRunBase run) {
		}
	}
	#endregion
	#region RunCharacterStyleKeepOldStylePropertiesModifier
	/// <summary>
	/// Changes the style while moving the old style's merged properties into the run's direct
	/// formatting; with applyDefaultHyperlinkStyle set, properties that the new style defines are
	/// left to the new style.
	/// </summary>
	public class RunCharacterStyleKeepOldStylePropertiesModifier : RunCharacterStyleNoResetPropertiesModifier {		
		readonly bool applyDefaultHyperlinkStyle;
		/// <summary>
		/// Options taken out of the new style's mask; they keep the old style's values even when
		/// the new style sets them.
		/// </summary>
		readonly CharacterFormattingOptions.Mask ignoredOptions;
		public RunCharacterStyleKeepOldStylePropertiesModifier(bool applyDefaultHyperlinkStyle, CharacterFormattingOptions.Mask ignoredOptions) {
			this.applyDefaultHyperlinkStyle = applyDefaultHyperlinkStyle;
			this.ignoredOptions = ignoredOptions;
		}
		/// <summary>
		/// By default no option is ignored.
		/// </summary>
		public RunCharacterStyleKeepOldStylePropertiesModifier(bool applyDefaultHyperlinkStyle)
			: this(applyDefaultHyperlinkStyle, CharacterFormattingOptions.Mask.UseNone) {
		}
		public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, int value) {
			DocumentModel documentModel = run.Paragraph.DocumentModel;			
			documentModel.History.BeginTransaction();
			try {
				// This must be read before the index changes, while run.CharacterStyle still
				// refers to the previous style.
				MergedCharacterProperties oldMergedProperties = run.CharacterStyle.GetMergedCharacterProperties();					
				if (applyDefaultHyperlinkStyle) {
					MergedCharacterProperties newMergedProperties = documentModel.CharacterStyles[value].GetMergedCharacterProperties();
					// Example: the new style uses the bold and fore-color flags, and
					// ignoredOptions holds fore color. newUseValues becomes bold only, the old
					// merged set loses its bold flag, and the run's own bold use is reset. Bold
					// then comes from the new style, while the old fore color is still copied
					// below.
					CharacterFormattingOptions.Mask newUseValues = newMergedProperties.Options.Value;
					newUseValues = newUseValues & ~ignoredOptions;
					oldMergedProperties.Options.Value = oldMergedProperties.Options.Value & ~newUseValues;
					// The reset comes before the merge, so the run's own values for these options
					// are not written back.
					run.CharacterProperties.ResetUse(newUseValues);
				}
				// Combines the run's direct properties with what remains of the old style, and the
				// result then replaces the run's properties.
				CharacterPropertiesMerger hyperlinkMerger = new CharacterPropertiesMerger(documentModel, run.CharacterProperties);
				hyperlinkMerger.Merge(oldMergedProperties);
				MergedCharacterProperties mergedHyperlinkProperties = hyperlinkMerger.MergedProperties;
				run.CharacterProperties.CopyFrom(run.DocumentModel, mergedHyperlinkProperties);
				// The index is set last, after the run already holds the carried-over values.
				run.CharacterStyleIndex = value;
			}
			finally {
				documentModel.History.EndTransaction();
			}
		}
	}
	#endregion
}
