/*
 * Sets foreground color from a Color by converting it to an index through
 * ColorModelInfo.GetColorIndex and the provider's ColorModelInfoCache. The index is stored on runs
 * or on the input position's formatting. Reading returns a Color from the run or, at the input
 * position, from the merged formatting resolved through the same provider.
 */
using System.Drawing;
namespace CYMENEX.IxriVik.Model {
    public class RunFontColorPropertyModifier : RunPropertyModifier<Color> {
        readonly IColorProvider colorProvider;
        public RunFontColorPropertyModifier(IColorProvider colorProvider) {
            this.colorProvider = colorProvider;
        }
        protected IColorProvider ColorProvider { get { return colorProvider; } }
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, Color value) {
            // The index comes from the provider's cache, not from the run's own document model.
            int color = CYMENEX.Office.Model.ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, value);
            run.ForeColorIndex = color;
        }
        public override Color GetRunPropertyValue(TextRunBase run) {
            return run.GetForeColor();
        }
        public override void ModifyInputPosition(InputPosition pos, Color value) {
            int colorIndex = CYMENEX.Office.Model.ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, value);
            // The own and merged formatting both receive the same index, so the merged read below
            // reflects it at once.
            pos.CharacterFormatting.ForeColorIndex = colorIndex;
            pos.MergedCharacterFormatting.ForeColorIndex = colorIndex;
        }
        public override Color GetInputPositionPropertyValue(InputPosition pos) {
            return pos.MergedCharacterFormatting.GetForeColor(ColorProvider);
        }
    }
}
