/*
 * Presents the comment region of a layout-model page as a public layout element. Its comment list
 * is built on first read, wrapping each model comment in a LayoutComment parented to this area,
 * and its bounds are the model page's CommentBounds.
 */
using System;
using System.Drawing;
namespace CYMENEX.IxriVik.API.Layout
{
    public class LayoutCommentsArea : LayoutElementBase
    {
        readonly Lazy<LayoutCommentCollection> comments;
        readonly CYMENEX.IxriVik.Layout.Page modelPage;
        internal LayoutCommentsArea(CYMENEX.IxriVik.Layout.Page modelPage, LayoutElement parent)
            : base(parent)
        {
            this.modelPage = modelPage;
            this.comments = new Lazy<LayoutCommentCollection>(() =>
            {
                // A null InnerComments list yields the shared empty collection, so nothing is
                // allocated for a page without comments.
                if (ModelPage.InnerComments == null)
                    return DocumentLayoutHelper.EmptyCommentCollection;

                LayoutCommentCollection comments = new LayoutCommentCollection();
                ModelPage.Comments.ForEach(comment => comments.Add(new LayoutComment(comment, this)));
                return comments;
            });
        }
        public override LayoutType Type
        {
            get { return LayoutType.CommentsArea; }
        }
        public LayoutCommentCollection Comments { get { return comments.Value; } }
        CYMENEX.IxriVik.Layout.Page ModelPage { get { return modelPage; } }
        public override void Accept(LayoutVisitor visitor)
        {
            visitor.VisitCommentsArea(this);
        }

        protected override Rectangle GetBounds()
        {
            return ModelPage.CommentBounds;
        }
    }
}
