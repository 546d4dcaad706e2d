/*
 * Sets the character script to one value on runs and on the input position. At the input position,
 * the own and merged formatting both receive it so they stay equal, and the position's value is
 * read from the merged formatting.
 */
namespace CYMENEX.IxriVik.Model {
    public class RunScriptModifier : RunPropertyModifier<CYMENEX.Office.CharacterFormattingScript> {
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, CYMENEX.Office.CharacterFormattingScript value) {
            run.Script = value;
        }
        public override CYMENEX.Office.CharacterFormattingScript GetRunPropertyValue(TextRunBase run) {
            return run.Script;
        }
        public override void ModifyInputPosition(InputPosition pos, CYMENEX.Office.CharacterFormattingScript value) {
            pos.CharacterFormatting.Script = value;
            pos.MergedCharacterFormatting.Script = value;
        }
        public override CYMENEX.Office.CharacterFormattingScript GetInputPositionPropertyValue(InputPosition pos) {
            return pos.MergedCharacterFormatting.Script;
        }
    }
}
