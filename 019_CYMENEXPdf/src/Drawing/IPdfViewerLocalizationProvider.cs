/*
 * Supplies viewer display strings, looked up either by string identifier or by annotation filter
 * type. The enum lists the captions for sorting comments.
 */
namespace CYMENEX.Pdf.Drawing
{
    public interface IPdfViewerLocalizationProvider
    {
        string GetString(PdfViewerStringId stringId);
        string GetString(PdfFilterAnnotationType type);
    }

    public enum PdfViewerStringId
    {
        SortCommentsByDateCaption,
        SortCommentsByAuthorCaption,
        SortCommentsCheckedStatusCaption,
        SortCommentsUncheckedStatusCaption,
        SortCommentsByPageCaption,
        SortCommentsByTypeCaption
    }
}
