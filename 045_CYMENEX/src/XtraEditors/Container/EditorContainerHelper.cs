/*
 * Container helper for an EditorContainer that forwards the owner's menu manager, loading state
 * and DirectX-form flag, reports the grid in-place type, and uses the owner's tooltip controller
 * or the shared default.
 */
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Container
{
    public abstract class EditorContainerHelper : ContainerHelper
    {
        public EditorContainerHelper(EditorContainer owner) : base(owner)
        {
        }

        protected override CYMENEX.Utils.Menu.IDXMenuManager MenuManager => Owner.MenuManager;

        /// <summary>
        /// The 'as' cast yields null when the base owner is not an EditorContainer;
        /// RealToolTipController and IsInDirectXForm test for that, and IsInDirectXForm then
        /// reports false.
        /// </summary>
        protected EditorContainer Owner =>
            base.Owner as EditorContainer;

        protected override bool IsLoading =>
            Owner.IsLoading;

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

        protected override bool IsInDirectXForm
        {
            get
            {
                return ((Owner != null) && Owner.IsInDirectXForm);
            }
        }

        public override InplaceType InplaceContainerType => InplaceType.Grid;

    }
}
