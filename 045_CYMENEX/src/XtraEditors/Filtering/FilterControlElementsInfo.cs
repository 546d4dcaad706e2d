/*
 * Builds the label of a filter-control node with FilterElementsViewInfo. Its width is measured by
 * LabelInfoHelper plus 6 pixels. Element text is shortened before it is added. A property element
 * with no text shows a localized placeholder, and any other element with empty text is left out.
 */
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors.Filtering
{
    public class FilterControlElementsInfo : FilterControlLabelInfo
    {
        /// <summary>
        /// Initializes a new instance of the FilterControlElementsInfo class with specified data.
        /// </summary>
        ///<param name="node">An item for which this object is created.</param> 
        public FilterControlElementsInfo(Node node) : base(node)
        {
        }

        protected override FilterLabelInfoViewInfo CreateViewInfo()
        {
            return new FilterElementsViewInfo(this);
        }

        protected override void CalcContentWidth(ControlGraphicsInfoArgs info)
        {
            // The full width from LabelInfoHelper is padded by 6 pixels.
            ContentWidth = LabelInfoHelper.GetFullWidth(Node, info, Model[Node], true) + 6;
        }

        protected override void AddLabelInfoText(string text, NodeEditableElement element, ElementType type)
        {
            text = LabelInfoHelper.Reduce(text, element, type);

            // A property element whose text is empty after reduction still gets the localized
            // placeholder, so the label shows text for it.
            if (string.IsNullOrEmpty(text) && LabelInfoHelper.IsPropertyElement(type))
            {
                text = Model.GetLocalizedStringForFilterEmptyField();
            }

            // Other empty text is dropped, so no label entry is added for it.
            if (string.IsNullOrEmpty(text))
                return;

            base.AddLabelInfoText(text, element, type);
        }
    }
}
