/*
 * Carries a run's whole character formatting as one value, with a use flag for each property.
 * Reads start with every flag set. Merge clears the flag of any property whose two values differ,
 * and ApplyCharacterProperties writes only the flagged properties. Folding Merge over several runs
 * therefore keeps just the formatting they share. Applying that value then changes only what they
 * agree on and leaves the rest of each run as it was.
 */
namespace CYMENEX.IxriVik.Model {
    public class FontPropertiesModifier : MergedRunPropertyModifier<MergedCharacterProperties> {
        /// <summary>
        /// Starts from the run's merged formatting and overwrites FontName with the run's own
        /// FontName. It then wraps the result with every use flag on, so the value claims all
        /// properties until Merge narrows it.
        /// </summary>
        public override MergedCharacterProperties GetRunPropertyValue(TextRunBase run) {
            CharacterFormattingInfo info = run.MergedCharacterFormatting;
            info.FontName = run.FontName;
            CharacterFormattingOptions options = new CharacterFormattingOptions(CharacterFormattingOptions.Mask.UseAll);
            return new MergedCharacterProperties(info, options);
        }
        /// <summary>
        /// Reports false only for SeparatorTextRun, so every other run type is accepted for
        /// modification.
        /// </summary>
        protected internal override bool CanModifyRun(TextRunBase run) {
            return !(run is SeparatorTextRun);
        }
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, MergedCharacterProperties value) {
            // The property writes are bracketed by BeginUpdate and EndUpdate. The finally block
            // closes the update even if an assignment throws, so the properties are not left
            // inside an open update.
            run.CharacterProperties.BeginUpdate();
            try {
                ApplyCharacterProperties(run.CharacterProperties.Info, value);
            }
            finally {
                run.CharacterProperties.EndUpdate();
            }
        }
        public override void ModifyInputPosition(InputPosition pos, MergedCharacterProperties value) {
            // The position's own formatting and its merged formatting receive the same flagged
            // properties. This keeps them in step for GetInputPositionPropertyValue, which reads
            // the merged one.
            ApplyCharacterProperties(pos.CharacterFormatting, value);
            ApplyCharacterProperties(pos.MergedCharacterFormatting, value);
        }
        /// <summary>
        /// Each property is written only when its use flag is set, and a cleared flag leaves the
        /// target's existing value untouched. Example: merging a bold run with a plain one clears
        /// UseFontBold, so applying the result keeps each run's own boldness while still setting a
        /// shared font name.
        /// </summary>
        protected internal virtual void ApplyCharacterProperties(ICharacterProperties properties, MergedCharacterProperties value) {
            CharacterFormattingInfo info = value.Info;
            CharacterFormattingOptions options = value.Options;
            if (options.UseFontName)
                properties.FontName = info.FontName;
            if (options.UseFontNameAscii)
                properties.FontNameAscii = info.FontNameAscii;
            if (options.UseFontNameHighAnsi)
                properties.FontNameHighAnsi = info.FontNameHighAnsi;
            if (options.UseFontNameComplexScript)
                properties.FontNameComplexScript = info.FontNameComplexScript;
            if (options.UseFontNameEastAsia)
                properties.FontNameEastAsia = info.FontNameEastAsia;
            if (options.UseThemeFontAscii)
                properties.ThemeFontAscii = info.ThemeFontAscii;
            if (options.UseThemeFontHighAnsi)
                properties.ThemeFontHighAnsi = info.ThemeFontHighAnsi;
            if (options.UseThemeFontComplexScript)
                properties.ThemeFontComplexScript = info.ThemeFontComplexScript;
            if (options.UseThemeFontEastAsia)
                properties.ThemeFontEastAsia = info.ThemeFontEastAsia;
            if (options.UseFontBold)
                properties.FontBold = info.FontBold;
            if (options.UseFontItalic)
                properties.FontItalic = info.FontItalic;
            // DoubleFontSize and DoubleFontSizeComplexScript have separate flags, so either can be
            // applied without the other.
            if (options.UseDoubleFontSize)
                properties.DoubleFontSize = info.DoubleFontSize;
            if (options.UseDoubleFontSizeComplexScript)
                properties.DoubleFontSizeComplexScript = info.DoubleFontSizeComplexScript;
            if (options.UseForeColorIndex)
                properties.ForeColorIndex = info.ForeColorIndex;
            if (options.UseUnderlineColorIndex)
                properties.UnderlineColorIndex = info.UnderlineColorIndex;
            if (options.UseHighlightColorIndex)
                properties.HighlightColorIndex = info.HighlightColorIndex;
            if (options.UseStrikeoutColorIndex)
                properties.StrikeoutColorIndex = info.StrikeoutColorIndex;
            if (options.UseShadingInfoIndex)
                properties.ShadingInfoIndex = info.ShadingInfoIndex;
            if (options.UseFontUnderlineType)
                properties.FontUnderlineType = info.FontUnderlineType;
            if (options.UseFontStrikeoutType)
                properties.FontStrikeoutType = info.FontStrikeoutType;
            if (options.UseScript)
                properties.Script = info.Script;
            if (options.UseAllCaps)
                properties.AllCaps = info.AllCaps;
            if (options.UseSmallCaps)
                properties.SmallCaps = info.SmallCaps;
            if (options.UseUnderlineWordsOnly)
                properties.UnderlineWordsOnly = info.UnderlineWordsOnly;
            if (options.UseStrikeoutWordsOnly)
                properties.StrikeoutWordsOnly = info.StrikeoutWordsOnly;
            if (options.UseHidden)
                properties.Hidden = info.Hidden;
            if (options.UseNoProof)
                properties.NoProof = info.NoProof;
            if (options.UseRightToLeft)
                properties.RightToLeft = info.RightToLeft;
            if (options.UseComplexScript)
                properties.ComplexScript = info.ComplexScript;
            if (options.UseScale)
                properties.Scale = info.Scale;
            if (options.UseSpacing)
                properties.Spacing = info.Spacing;
            if (options.UseVerticalOffset)
                properties.VerticalOffset = info.VerticalOffset;
            if (options.UseKerningThreshold)
                properties.KerningThreshold = info.KerningThreshold;
            if (options.UseSnapToGrid)
                properties.SnapToGrid = info.SnapToGrid;
        }
        public override MergedCharacterProperties GetInputPositionPropertyValue(InputPosition pos) {
            // Reads the merged formatting as it stands, without the FontName replacement done for
            // runs, and sets every use flag so the value can open a Merge.
            return new MergedCharacterProperties(pos.MergedCharacterFormatting, new CharacterFormattingOptions(CharacterFormattingOptions.Mask.UseAll));
        }
        /// <summary>
        /// The result starts from leftValue's info and flags. Each flag listed below stays set only
        /// if it was already set and both sides hold equal values, so a flag cleared by one merge
        /// stays cleared through later ones. Properties not compared here, such as Scale, NoProof
        /// or DoubleFontSizeComplexScript, keep leftValue's flag as it was.
        /// </summary>
        public override MergedCharacterProperties Merge(MergedCharacterProperties leftValue, MergedCharacterProperties rightValue) {
            MergedCharacterProperties result = new MergedCharacterProperties(leftValue.Info, leftValue.Options);
            CharacterFormattingOptions options = result.Options;
            CharacterFormattingInfo info = result.Info;
            CharacterFormattingInfo valueInfo = rightValue.Info;
            options.UseFontName = options.UseFontName && info.FontName == valueInfo.FontName;
            options.UseFontNameAscii = options.UseFontNameAscii && info.FontNameAscii == valueInfo.FontNameAscii;
            options.UseFontNameHighAnsi = options.UseFontNameHighAnsi && info.FontNameHighAnsi == valueInfo.FontNameHighAnsi;
            options.UseFontNameComplexScript = options.UseFontNameComplexScript && info.FontNameComplexScript == valueInfo.FontNameComplexScript;
            options.UseFontNameEastAsia = options.UseFontNameEastAsia && info.FontNameEastAsia == valueInfo.FontNameEastAsia;
            options.UseThemeFontAscii = options.UseThemeFontAscii && info.ThemeFontAscii == valueInfo.ThemeFontAscii;
            options.UseThemeFontHighAnsi = options.UseThemeFontHighAnsi && info.ThemeFontHighAnsi == valueInfo.ThemeFontHighAnsi;
            options.UseThemeFontComplexScript = options.UseThemeFontComplexScript && info.ThemeFontComplexScript == valueInfo.ThemeFontComplexScript;
            options.UseThemeFontEastAsia = options.UseThemeFontEastAsia && info.ThemeFontEastAsia == valueInfo.ThemeFontEastAsia;
            options.UseAllCaps = options.UseAllCaps && info.AllCaps == valueInfo.AllCaps;
            options.UseSmallCaps = options.UseSmallCaps && info.SmallCaps == valueInfo.SmallCaps;
            options.UseFontBold = options.UseFontBold && info.FontBold == valueInfo.FontBold;
            options.UseFontItalic = options.UseFontItalic && info.FontItalic == valueInfo.FontItalic;
            options.UseDoubleFontSize = options.UseDoubleFontSize && info.DoubleFontSize == valueInfo.DoubleFontSize;
            options.UseFontStrikeoutType = options.UseFontStrikeoutType && info.FontStrikeoutType == valueInfo.FontStrikeoutType;
            options.UseFontUnderlineType = options.UseFontUnderlineType && info.FontUnderlineType == valueInfo.FontUnderlineType;
            options.UseHighlightColorIndex = options.UseHighlightColorIndex && info.HighlightColorIndex == valueInfo.HighlightColorIndex;
            options.UseForeColorIndex = options.UseForeColorIndex && info.ForeColorIndex == valueInfo.ForeColorIndex;
            options.UseUnderlineColorIndex = options.UseUnderlineColorIndex && info.UnderlineColorIndex == valueInfo.UnderlineColorIndex;
            options.UseStrikeoutColorIndex = options.UseStrikeoutColorIndex && info.StrikeoutColorIndex == valueInfo.StrikeoutColorIndex;
            options.UseShadingInfoIndex = options.UseShadingInfoIndex && info.ShadingInfoIndex == valueInfo.ShadingInfoIndex;
            options.UseScript = options.UseScript && info.Script == valueInfo.Script;
            options.UseStrikeoutWordsOnly = options.UseStrikeoutWordsOnly && info.StrikeoutWordsOnly == valueInfo.StrikeoutWordsOnly;
            options.UseUnderlineWordsOnly = options.UseUnderlineWordsOnly && info.UnderlineWordsOnly == valueInfo.UnderlineWordsOnly;
            options.UseHidden = options.UseHidden && info.Hidden == valueInfo.Hidden;
            // No info value is assigned in this method; only flags are narrowed. For properties
            // whose flag was cleared, the info still holds leftValue's setting, but
            // ApplyCharacterProperties ignores it.
            return result;
        }
    }
}
