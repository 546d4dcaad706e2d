/*
 * Exposes a laid-out endnote reference box as a public layout element that reports its layout type
 * and dispatches visitors to VisitEndnoteReferenceBox.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using CYMENEX.IxriVik.Layout;

    #region EndnoteReferenceBox
    public class EndnoteReferenceBox : Box {
        internal EndnoteReferenceBox(CYMENEX.IxriVik.Layout.EndnoteReferenceBox modelBox, LayoutElement parent)
            : base(modelBox, LayoutType.EndnoteReferenceBox, parent) {
        }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitEndnoteReferenceBox(this); }
    }
    #endregion
}
