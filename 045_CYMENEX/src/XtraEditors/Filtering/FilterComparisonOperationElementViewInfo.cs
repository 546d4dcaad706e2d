/*
 * Comparison-operator element whose draw arguments carry the clause's operation, so the painter
 * can pick a glyph for each operator and direction.
 */
using System.Drawing;

using CYMENEX.Skins;
using CYMENEX.Utils.Frames;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterComparisonOperationElementViewInfo : FilterElementViewInfo {
        public FilterComparisonOperationElementViewInfo(FilterLabelInfoViewInfo viewInfo, LabelInfoText infoText, NodeElementType elementType, ISkinProvider skinProvider, int width, Point location) : base(viewInfo, infoText, elementType, skinProvider, width, location) { }
        protected override NodeElementInfoArgs CreateInfoArgs(CYMENEX.Utils.Drawing.GraphicsCache cache, Rectangle bounds, string text, StringFormat format) {
            // The info text's tag must be a NodeEditableElement that wraps a ClauseNode; the state
            // comes from CalcState and the direction from the filter view.
            return NodeComparisonOperationElementInfoArgs.Create(((InfoText.Tag as NodeEditableElement).Node as Data.Filtering.Helpers.ClauseNode).Operation, cache, bounds, CalcState(), ElementType, text, format, OwnerControl.FilterViewInfo.RightToLeft);
        }
    }
}
