/*
 * Describes one group of comments identified by Key, holding its comments and told when one of
 * them changes.
 */
using System.Collections.ObjectModel;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing;

public interface IGroupWrapper {
    object Key { get; }
    ObservableCollection<IPdfDocumentCommentViewModel> Replies { get; }

    void OnItemChanged(IPdfDocumentCommentViewModel changedObject);
}
