/*
 * Declares a view-info class and a painter for the filter UI popup container editor; both only
 * pass their arguments to their bases and add no state or behavior of their own.
 */
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Filtering.Templates;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Filtering.Repository
{
	public class RepositoryItemFilterUIEditorPopupContainerEditViewInfo : PopupContainerEditViewInfo
	{
		public RepositoryItemFilterUIEditorPopupContainerEditViewInfo(RepositoryItemFilterUIEditorPopupContainerEdit item) : base(item)
		{
		}
	}

	public class RepositoryItemFilterUIEditorPopupContainerEditPainter : ButtonEditPainter
	{
		public RepositoryItemFilterUIEditorPopupContainerEditPainter()
		{
		}
	}
}
