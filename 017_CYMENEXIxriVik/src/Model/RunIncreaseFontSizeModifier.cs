/*
 * Steps font sizes up with the collection's CalculateNextFontSize, for runs and for the pending
 * formatting at an input position. The size and its complex-script counterpart are stepped
 * separately, each from its own current value. Runs of different sizes therefore each move one
 * step instead of all taking one size.
 */
using CYMENEX.Office.Model;
namespace CYMENEX.IxriVik.Model {
    public class RunIncreaseFontSizeModifier : RunPropertyModifier<int> {
        readonly PredefinedFontSizeCollection predefinedFontSizeCollection;
        public RunIncreaseFontSizeModifier(PredefinedFontSizeCollection predefinedFontSizeCollection) {
            this.predefinedFontSizeCollection = predefinedFontSizeCollection;
        }
        /// <summary>
        /// The value argument is not read here; the new sizes come only from the run's current
        /// ones.
        /// </summary>
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, int value) {
            run.DoubleFontSize = predefinedFontSizeCollection.CalculateNextFontSize(run.DoubleFontSize);
            run.DoubleFontSizeComplexScript = predefinedFontSizeCollection.CalculateNextFontSize(run.DoubleFontSizeComplexScript);
        }
        public override int GetRunPropertyValue(TextRunBase run) {
            return run.DoubleFontSize;
        }
        public override void ModifyInputPosition(InputPosition pos, int value) {
            // Sizes are stepped from the position's own CharacterFormatting and written to both it
            // and the merged formatting, so the two agree afterwards.
            value = predefinedFontSizeCollection.CalculateNextFontSize(pos.CharacterFormatting.DoubleFontSize);
            pos.CharacterFormatting.DoubleFontSize = value;
            pos.MergedCharacterFormatting.DoubleFontSize = value;
            value = predefinedFontSizeCollection.CalculateNextFontSize(pos.CharacterFormatting.DoubleFontSizeComplexScript);
            pos.CharacterFormatting.DoubleFontSizeComplexScript = value;
            pos.MergedCharacterFormatting.DoubleFontSizeComplexScript = value;
        }
        public override int GetInputPositionPropertyValue(InputPosition pos) {
            return pos.MergedCharacterFormatting.DoubleFontSize;
        }
    }
}
