/*
 * Adapts both the Uniscribe and the DirectX text providers to code folding. Each reports a line as
 * visible only when the folding manager says so, leaves per-line additions empty, and lays out
 * lines through SyntaxEditDocumentLayoutCalculator. The calculator skips hidden lines. After the
 * base layout of a visible line, it records the folding button rectangle for that line when the
 * line's marker has child folds. Painting of fold buttons later reads these stored bounds back
 * from the folding manager.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.TextEditController;
using CYMENEX.XtraEditors.TextEditController.InputHandler;
using CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe;

namespace CYMENEX.XtraEditors.SyntaxEditor {


    internal class UniscribeSyntaxEditTextProvider : UniscribeTextProvider {

        SyntaxEditController controller;
        SyntaxFoldingManagerBase FoldingManager {
            get { return controller.SyntaxEdit.FoldingManager; }
        }

        public UniscribeSyntaxEditTextProvider(ITextEditPropertiesProvider owner) : base(owner) {
            // With the as-cast, the controller is null when the owner is another type;
            // FoldingManager then fails on first use.
            controller = owner as SyntaxEditController;
        }
        protected override DocumentLayoutCalculator CreateDocumentLayoutCalculator() {
            return new SyntaxEditDocumentLayoutCalculator(this);
        }

        /// <summary>
        /// Intentionally empty, so no extra drawing happens per line here.
        /// </summary>
        protected override void DrawLineAdditions(GraphicsCache cache, DocumentLine line, int index, Rectangle rect) {

        }

        protected override bool IsLineVisible(DocumentLine line, int index) {
            return FoldingManager.IsLineVisible(index);
        }
    }

    internal class DirectXSyntaxEditTextProvider : TextEditController.Rendering.DirectX.DirectXTextProvider {

        SyntaxEditController controller;
        SyntaxFoldingManagerBase FoldingManager {
            get { return controller.SyntaxEdit.FoldingManager; }
        }

        public DirectXSyntaxEditTextProvider(ITextEditPropertiesProvider owner) : base(owner) {
            controller = owner as SyntaxEditController;
        }

        protected override DocumentLayoutCalculator CreateDocumentLayoutCalculator() {
            return new SyntaxEditDocumentLayoutCalculator(this);
        }

        /// <summary>
        /// Left empty, matching the Uniscribe provider.
        /// </summary>
        protected override void DrawLineAdditions(GraphicsCache cache, DocumentLine line, int index, Rectangle rect) {

        }

        protected override bool IsLineVisible(DocumentLine line, int index) {
            return FoldingManager.IsLineVisible(index);
        }

    }

    internal class SyntaxEditDocumentLayoutCalculator : DocumentLayoutCalculator {
        public SyntaxEditDocumentLayoutCalculator(UniscribeTextProvider provider) : base(provider) { }

        public override void UpdateLineBounds(GraphicsCache cache, DocumentLine line, int index, int top, int textAreaWidth, int maxWidth) {

            SyntaxEdit owner = ((SyntaxEditController)Provider.Owner).SyntaxEdit;
            // Lines hidden inside a collapsed fold are marked dirty and get no bounds, so they
            // take no space in the layout.
            if(!owner.FoldingManager.IsLineVisible(index)) {
                line.SetDirty();
                return;
            }

            // Button bounds depend on line.Top and line.Size, so they are computed only after the
            // base call has updated them.
            base.UpdateLineBounds(cache, line, index, top, textAreaWidth, maxWidth);

            CalculateButtonBounds(line, index, owner);
        }
        void CalculateButtonBounds(DocumentLine line, int lineIndex, SyntaxEdit owner) {
            LineFoldingMarker marker = owner.FoldingManager.QueryMarker(lineIndex);
            if(marker == null) {
                return;
            }
            // Only lines whose marker has children get a button.
            if(!marker.HasChildren) {
                return;
            }
            Rectangle panelRect = owner.ViewInfo.PanelButtonsRectangle;

            int top = line.Top;
            int left = panelRect.X;
            // The button spans the whole button panel width and the line's height, at the line's
            // document top; scrolling is applied later when it is painted.
            Rectangle bounds = new Rectangle(left, top, panelRect.Width, line.Size.Height);
            owner.FoldingManager.SetLineButtonBounds(lineIndex, bounds);
        }
    }
}
