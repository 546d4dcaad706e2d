/*
 * Writes a color index straight into run foreground colors and the input position's formatting,
 * with no conversion from a color. At the input position, the own and merged formatting both
 * receive the index, and reads come from the merged one.
 */
namespace CYMENEX.IxriVik.Model {
    public class RunFontColorIndexPropertyModifier : RunPropertyModifier<int> {
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, int value) {
            run.ForeColorIndex = value;
        }
        public override int GetRunPropertyValue(TextRunBase run) {
            return run.ForeColorIndex;
        }
        public override void ModifyInputPosition(InputPosition pos, int value) {
            pos.CharacterFormatting.ForeColorIndex = value;
            pos.MergedCharacterFormatting.ForeColorIndex = value;
        }
        public override int GetInputPositionPropertyValue(InputPosition pos) {
            return pos.MergedCharacterFormatting.ForeColorIndex;
        }
    }
}
