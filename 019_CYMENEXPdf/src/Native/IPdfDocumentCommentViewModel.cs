/*
 * View model for a tree of document comments. Each comment has an optional parent, an author,
 * editable contents, a marked state and a page number, along with replies and reviews. It raises
 * property changing and changed notifications. AddReply and AddReview take an author, and a review
 * pairs that author with a status.
 */
using System.ComponentModel;

namespace CYMENEX.Pdf.Native
{
    public interface IPdfDocumentCommentViewModel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        IPdfDocumentCommentViewModel Parent { get; }
        string Author { get; }
        string Contents { get; set; }
        bool Marked { get; set; }
        System.DateTimeOffset? ModificationDate { get; }
        int PageNumber { get; }
        IPdfDocumentCommentViewModelCollection Replies { get; }
        IPdfDocumentCommentViewModelReviewCollection Reviews { get; }
        string Subject { get; }

        PdfFilterAnnotationType FilterType { get; }
        bool Hidden { get; }

        void AddReply(string author, string contents);
        void AddReview(string author, PdfAnnotationReviewStatus status);
    }

    public interface IPdfDocumentCommentViewModelReview
    {
        string Author { get; }
        PdfAnnotationReviewStatus Status { get; }
    }
}
