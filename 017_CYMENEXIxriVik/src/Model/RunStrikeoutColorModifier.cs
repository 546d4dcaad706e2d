/*
 * Sets strikeout color from a Color by converting it to an index with
 * ColorModelInfo.GetColorIndex. The conversion uses the document model's ColorModelInfoCache, and
 * the index is stored on runs or on the input position's own and merged formatting. Reads turn the
 * stored index back into a Color.
 */
using System.Drawing;
namespace CYMENEX.IxriVik.Model {
    public class RunStrikeoutColorModifier : RunPropertyModifier<Color> {
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, Color value) {
            // The cache comes from the run's own document model, so the index matches that model's
            // color table.
            run.StrikeoutColorIndex = CYMENEX.Office.Model.ColorModelInfo.GetColorIndex(run.DocumentModel.Cache.ColorModelInfoCache, value);
        }
        public override Color GetRunPropertyValue(TextRunBase run) {
            return run.GetStrikeoutColor();
        }
        public override void ModifyInputPosition(InputPosition pos, Color value) {
            int colorIndex = CYMENEX.Office.Model.ColorModelInfo.GetColorIndex(pos.DocumentModel.Cache.ColorModelInfoCache, value);
            pos.CharacterFormatting.StrikeoutColorIndex = colorIndex;
            pos.MergedCharacterFormatting.StrikeoutColorIndex = colorIndex;
        }
        public override Color GetInputPositionPropertyValue(InputPosition pos) {
            // The color is resolved from the merged formatting through the position's document
            // model.
            return pos.MergedCharacterFormatting.GetStrikeoutColor(pos.DocumentModel);
        }
    }
}
