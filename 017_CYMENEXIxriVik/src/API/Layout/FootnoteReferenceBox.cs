/*
 * Exposes a laid-out footnote reference box as a public layout element that reports its layout
 * type and dispatches visitors to VisitFootnoteReferenceBox.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using CYMENEX.IxriVik.Layout;
    #region FootnoteReferenceBox
    public class FootnoteReferenceBox : Box {
        internal FootnoteReferenceBox(CYMENEX.IxriVik.Layout.FootnoteReferenceBox modelBox, LayoutElement parent)
            : base(modelBox, LayoutType.FootnoteReferenceBox, parent) {
        }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitFootnoteReferenceBox(this); }
    }
    #endregion
}
