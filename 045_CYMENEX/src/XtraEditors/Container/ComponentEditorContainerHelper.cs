/*
 * Binds a container helper to a ComponentEditorContainer: loading state comes from the owner,
 * in-place editors report the grid type, and the tooltip controller is the owner's own or, when
 * there is no owner or it has none, the shared default.
 */
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Container
{
    public abstract class ComponentEditorContainerHelper : ContainerHelper
    {
        public ComponentEditorContainerHelper(ComponentEditorContainer owner) : base(owner)
        {
        }

        protected ComponentEditorContainer Owner =>
            base.Owner as ComponentEditorContainer;

        protected override bool IsLoading =>
            Owner.IsLoading;

        public override InplaceType InplaceContainerType => InplaceType.Grid;

        public override CYMENEX.Utils.ToolTipController RealToolTipController
        {
            get
            {
                if ((Owner != null) && (Owner.ToolTipController != null))
                {
                    return Owner.ToolTipController;
                }
                return CYMENEX.Utils.ToolTipController.DefaultController;
            }
        }
    }
}
