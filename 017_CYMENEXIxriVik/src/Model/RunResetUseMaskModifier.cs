/*
 * Clears the use flags named by a CharacterFormattingOptions.Mask on run character properties. It
 * reads back the current mask from a run, or from the input position's own formatting.
 */
namespace CYMENEX.IxriVik.Model {
    public class RunResetUseMaskModifier : RunPropertyModifier<CharacterFormattingOptions.Mask> {
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, CharacterFormattingOptions.Mask value) {
            // Only a run whose index is at most the piece table's last run index is reset. With 10
            // runs, index 9 passes and 10 is skipped.
            if (runIndex <= new RunIndex(run.Paragraph.PieceTable.Runs.Count - 1))
                run.CharacterProperties.ResetUse(value);
        }
        public override CharacterFormattingOptions.Mask GetRunPropertyValue(TextRunBase run) {
            return run.CharacterProperties.Info.Options.Value;
        }
        public override void ModifyInputPosition(InputPosition pos, CharacterFormattingOptions.Mask value) {
        }
        public override CharacterFormattingOptions.Mask GetInputPositionPropertyValue(InputPosition pos) {
            return pos.CharacterFormatting.Options.Value;
        }
    }
}
