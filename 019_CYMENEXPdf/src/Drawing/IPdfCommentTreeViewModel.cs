/*
 * Exposes the selected comment and its change event and filter items, and builds grouped comment
 * collections for a sort mode, optionally reporting progress.
 */
using System;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing;

public interface IPdfCommentTreeViewModel {
    IPdfDocumentCommentViewModel SelectedComment { get; set; }
    PdfCommentTreeFilterItems FilterItems { get; }

    event EventHandler SelectedCommentChanged;

    IGroupCollection GetGroupCollection(PdfCommentSortMode sort, IPdfViewerLocalizationProvider provider, Action<int> progressChanged = null);
}
