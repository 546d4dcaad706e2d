/*
 * Lowers font sizes by one step of DoubleFontSize / 2 without a size table, for runs and for the
 * input position's formatting. The size and its complex-script counterpart are handled separately.
 * Each result passes through ValidateFontSize and is then held at no less than 2.
 */
using System;
namespace CYMENEX.IxriVik.Model {
    public class RunDecrementFontSizeModifier : RunPropertyModifier<int> {
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, int value) {
            // Example: 24 gives 24 / 2 - 1 = 11, times 2 is 22, before validation. An odd 25 also
            // gives 22, because integer division drops the remainder first.
            run.DoubleFontSize = Math.Max(2, CYMENEX.Office.Model.PredefinedFontSizeCollection.ValidateFontSize((run.DoubleFontSize / 2 - 1) * 2));
            run.DoubleFontSizeComplexScript = Math.Max(2, CYMENEX.Office.Model.PredefinedFontSizeCollection.ValidateFontSize((run.DoubleFontSizeComplexScript / 2 - 1) * 2));
        }
        public override int GetRunPropertyValue(TextRunBase run) {
            return run.DoubleFontSize;
        }
        public override void ModifyInputPosition(InputPosition pos, int value) {
            // The new size is read from the position's own formatting and written to both it and
            // the merged formatting.
            value = Math.Max(2, CYMENEX.Office.Model.PredefinedFontSizeCollection.ValidateFontSize((pos.CharacterFormatting.DoubleFontSize / 2 - 1) * 2));
            pos.CharacterFormatting.DoubleFontSize = value;
            pos.MergedCharacterFormatting.DoubleFontSize = value;
            value = Math.Max(2, CYMENEX.Office.Model.PredefinedFontSizeCollection.ValidateFontSize((pos.CharacterFormatting.DoubleFontSizeComplexScript / 2 - 1) * 2));
            pos.CharacterFormatting.DoubleFontSizeComplexScript = value;
            pos.MergedCharacterFormatting.DoubleFontSizeComplexScript = value;
        }
        public override int GetInputPositionPropertyValue(InputPosition pos) {
            return pos.MergedCharacterFormatting.DoubleFontSize;
        }
    }
}
