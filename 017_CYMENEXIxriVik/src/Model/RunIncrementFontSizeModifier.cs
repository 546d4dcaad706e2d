/*
 * Raises font sizes by one step of DoubleFontSize / 2 without a size table, for runs and for the
 * input position's formatting. The size and its complex-script counterpart are handled separately.
 * The halved size plus one goes through ValidateFontSize and is then doubled.
 */
namespace CYMENEX.IxriVik.Model {
    public class RunIncrementFontSizeModifier : RunPropertyModifier<int> {
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, int value) {
            // Example: 24 gives 24 / 2 + 1 = 13, and 26 if ValidateFontSize returns 13 unchanged.
            // An odd 25 also gives 26, as integer division drops the remainder. Doubling after
            // validation keeps the stored value even.
            run.DoubleFontSize = CYMENEX.Office.Model.PredefinedFontSizeCollection.ValidateFontSize(run.DoubleFontSize / 2 + 1) * 2;
            run.DoubleFontSizeComplexScript = CYMENEX.Office.Model.PredefinedFontSizeCollection.ValidateFontSize(run.DoubleFontSizeComplexScript / 2 + 1) * 2;
        }
        public override int GetRunPropertyValue(TextRunBase run) {
            return run.DoubleFontSize;
        }
        public override void ModifyInputPosition(InputPosition pos, int value) {
            value = CYMENEX.Office.Model.PredefinedFontSizeCollection.ValidateFontSize(pos.CharacterFormatting.DoubleFontSize / 2 + 1) * 2;
            pos.CharacterFormatting.DoubleFontSize = value;
            pos.MergedCharacterFormatting.DoubleFontSize = value;
            value = CYMENEX.Office.Model.PredefinedFontSizeCollection.ValidateFontSize(pos.CharacterFormatting.DoubleFontSizeComplexScript / 2 + 1) * 2;
            pos.CharacterFormatting.DoubleFontSizeComplexScript = value;
            pos.MergedCharacterFormatting.DoubleFontSizeComplexScript = value;
        }
        public override int GetInputPositionPropertyValue(InputPosition pos) {
            return pos.MergedCharacterFormatting.DoubleFontSize;
        }
    }
}
