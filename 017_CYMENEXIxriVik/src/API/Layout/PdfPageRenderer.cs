/*
 * Renders one laid-out page into PDF output by walking the page's layout tree and drawing through
 * the exporter's painter. A page visit opens a new PDF page under the index given at construction.
 * When comments are exported, everything on that page is drawn scaled, and the scale is reset
 * afterward. Comments are drawn as rectangles with connector lines and a more button when cropped,
 * while permission and field highlight boxes are left out.
 */
namespace CYMENEX.IxriVik.API.Layout {
    #region using
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Layout.Export;
    using System.Drawing;
    #endregion
    internal class PdfPageRenderer : PageRenderer {
        readonly int pageIndex;
        public PdfPageRenderer(int pageIndex)
            : base() {
            this.pageIndex = pageIndex;
        }
        internal PdfPainterBase Painter { get { return Exporter.Painter; } }
        /// <summary>
        /// The cast goes through object, so an exporter of any other type throws
        /// InvalidCastException here.
        /// </summary>
        internal PdfGraphicsDocumentLayoutExporter Exporter { get { return (PdfGraphicsDocumentLayoutExporter)(object)base.Exporter; } }
        internal Model.DocumentModel DocumentModel { get { return Exporter.DocumentModel; } }
        protected internal override void VisitPage(LayoutPage page) {
            Painter.AddNewPage(page.ModelPage, this.pageIndex);
            if(DocumentModel.ShouldExportComments) {
                // The scale maps the comment area's right edge onto the page width, for example
                // 800 / 1000 = 0.8.
                Exporter.PageScale = (float)page.Bounds.Width / (float)page.ModelPage.CommentBounds.Right;
                Painter.PushScaleTransform(Exporter.PageScale);
            }
            base.VisitPage(page);
            // Pops the transform pushed above and restores the scale to 1.
            if(DocumentModel.ShouldExportComments) {
                Painter.PopTransform();
                Exporter.PageScale = 1.0f;
            }
        }
        internal override void DefaultVisitRow(LayoutRow row) {
            base.DefaultVisitRow(row);
            if (Painter.HyperlinksSupported)
                Exporter.ExportLinks();
        }
        protected internal override void VisitCommentsArea(LayoutCommentsArea commentsArea) {
            if (DocumentModel.PrintingOptions.EnableCommentBackgroundOnPrint)
                Painter.FillRectangle(Color.LightGray, commentsArea.Bounds);
            base.VisitCommentsArea(commentsArea);
        }
        protected internal override void VisitComment(LayoutComment comment) {
            int commentBoundaryRectangleRadius = PrintingDocumentExporter.GetCommentBoundaryRectangleRadius();
            CommentViewInfo commentViewInfo = comment.ModelComment;
            // Counts comments whose content did not fit.
            if(!commentViewInfo.IsWholeContentVisible) Exporter.CommentsWithCroppedContent++;
            Color backColor = DocumentModel.CommentColorer.GetColor(commentViewInfo.Comment);
            // The border is taken from the real comment color before the fill may become
            // transparent, so it stays colored even without fill.
            Color borderColor = CommentOptions.SetBorderColor(backColor);
            if(!DocumentModel.PrintingOptions.EnableCommentFillOnPrint) backColor = Color.Transparent;
            Exporter.ExportCommentRectangle(commentViewInfo, commentBoundaryRectangleRadius, backColor, borderColor);
            base.VisitComment(comment);
            // Only top-level comments get connector lines, clipped to the comments area.
            if(commentViewInfo.Comment.ParentComment == null) Exporter.ExportCommentLines(commentViewInfo, commentBoundaryRectangleRadius, borderColor, PagePainter.Page.CommentsArea.Bounds);
            if (!commentViewInfo.IsWholeContentVisible) Exporter.ExportCommentMoreButton(commentViewInfo, commentBoundaryRectangleRadius);
        }
        /// <summary>
        /// Highlight boxes are not drawn in PDF output.
        /// </summary>
        protected internal override void VisitRangePermissionHighlightAreaBox(RangePermissionHighlightAreaBox rangePermissionHighlightAreaBox) {
            // Do nothing
        }
        protected internal override void VisitFieldHighlightAreaBox(FieldHighlightAreaBox fieldHighlightAreaBox) {
            // Do nothing
        }
    }
}
