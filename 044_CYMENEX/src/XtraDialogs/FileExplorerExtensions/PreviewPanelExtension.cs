/*
 * Wraps a panel control as a file-explorer extension that shows a preview of one item. The
 * base-class hooks create a PanelControlAdapter over Control and a PreviewPanelViewController over
 * that adapter. While the controller exists, the view model's CustomizePreview event is re-raised
 * as this extension's own CustomizePreview event. Callers, or a navigation binding through
 * SetSelection, choose the previewed item by link, shell item or path, and each of these routes to
 * the view model.
 */
using System;
using CYMENEX.Dialogs.Core.Attributes;
using CYMENEX.Dialogs.Core.Controllers;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Preview;
using CYMENEX.Dialogs.Core.ViewModel;
using CYMENEX.XtraDialogs.Adapters;
using CYMENEX.XtraDialogs.Data.Models;
using CYMENEX.XtraDialogs.Native.Datasource.Nodes;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    public class PreviewPanelExtension : 
        FileExplorerExtensionBase<PanelControl, 
            PreviewPanelViewController, PanelControlAdapter, PreviewPanelViewModel>,
        INavigationBindingTarget
    {
        /// <summary>
        /// Only serves as a unique lookup key; it is static, so every instance uses the same key in
        /// its own Events list.
        /// </summary>
        private static readonly object customizePreviewEventKey = new object();

        public PreviewPanelExtension()
        {

        }

        /// <summary>
        /// CreateAdapterCore wraps whatever Control holds, so the control has to be set before the
        /// adapter is created.
        /// </summary>
        public PreviewPanelExtension(PanelControl control)
            : this()
        {
            Control = control;
        }

        protected override PanelControlAdapter CreateAdapterCore()
        {
            return new PanelControlAdapter(Control);
        }

        protected override PreviewPanelViewController CreateControllerCore(PanelControlAdapter adapter)
        {
            return new PreviewPanelViewController(adapter);
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        public event EventHandler<CustomizePreviewEventArgs> CustomizePreview
        {
            // Handlers are kept in the Events list under customizePreviewEventKey instead of in a
            // delegate field.
            add { Events.AddHandler(customizePreviewEventKey, value); }
            remove { Events.RemoveHandler(customizePreviewEventKey, value); }
        }

        /// <summary>
        /// If no handler is stored under the key, the as-cast yields null and the ?. skips the
        /// call.
        /// </summary>
        void RaiseCustomizePreview(CustomizePreviewEventArgs e)
        {
            (Events[customizePreviewEventKey] as EventHandler<CustomizePreviewEventArgs>)?.Invoke(this, e);
        }

        public void SetCurrentItem(ShellItemLink item)
        {
            // A null link is passed on as a null item rather than throwing.
            SetCurrentItem(item?.Item);
        }

        public void SetCurrentItem(ShellItem item)
        {
            // Before a view model exists the call is dropped, not queued.
            ViewModel?.SetCurrentPreviewItem(item);
        }

        public void SetCurrentPath(string path)
        {
            ViewModel?.SetCurrentPreviewItem(path);
        }

        void INavigationBindingTarget.SetSelection(Selection selection)
        {
            // A null selection leaves the current preview untouched.
            if (selection == null)
                return;

            // Picks the last selected element; with three items that is index 2. An empty
            // selection passes null on instead.
            var item = selection.Count > 0 ? selection[selection.Count - 1] : null;
            SetCurrentItem(item);
        }
        void INavigationBindingTarget.SetCurrentItem(ShellItem item) { }

        #region Overrides

        protected override void OnAfterControllerCreated()
        {
            // ViewModel is dereferenced without a null check, so it must exist once the controller
            // has been created.
            ViewModel.CustomizePreview += ViewModel_CustomizePreview;
            base.OnAfterControllerCreated();
        }

        protected override void OnBeforeControllerReleased()
        {
            // Detaches the relay attached in OnAfterControllerCreated, so the released view model
            // keeps no reference back to this extension.
            ViewModel.CustomizePreview -= ViewModel_CustomizePreview;
            base.OnBeforeControllerReleased();
        }

        private void ViewModel_CustomizePreview(object sender, CustomizePreviewEventArgs e)
        {
            // The same args instance is passed through, so subscribers modify the object the view
            // model raised.
            RaiseCustomizePreview(e);
        }

        #endregion
    }
}
