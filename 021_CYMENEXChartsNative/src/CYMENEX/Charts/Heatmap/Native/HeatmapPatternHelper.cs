/*
 * Produces label text for heatmap cells from a pattern. The parser asks this holder for a data
 * provider per pattern constant, and GetText sets the cell as the parser's context before
 * producing text.
 */
using CYMENEX.Charts.Native;

namespace CYMENEX.Charts.Heatmap.Native {
    public class HeatmapPatternHelper : IPatternHolder {
        private readonly PatternParser parser;
        private readonly HeatmapData heatmapData;
        public HeatmapPatternHelper(string pattern, HeatmapData heatmapData) {
            this.heatmapData = heatmapData;
            parser = new PatternParser(pattern, this);
        }
        PatternDataProvider IPatternHolder.GetDataProvider(string patternConstant)
            => new HeatmapPatternDataProvider(patternConstant, heatmapData);
        public string GetText(CellIndex index) {
            parser.SetContext(index);
            return parser.GetText();
        }
    }
}
