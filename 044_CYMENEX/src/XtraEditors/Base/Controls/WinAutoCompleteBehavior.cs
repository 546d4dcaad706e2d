/*
 * Binds the shared auto-complete behavior to a popup-container provider and WinForms event
 * handlers, and builds it with the default file-system auto-complete editor traits.
 */
using CYMENEX.Dialogs.Core.Behaviors;
using CYMENEX.Dialogs.Core.Traits;
using System;

namespace CYMENEX.XtraEditors.Base.Controls
{
    class WinAutoCompleteBehavior : AutoCompleteBehavior<PopupControlContainerAutoCompleteProvider, EventHandler<QueryAutoCompleteItemsEventArgs>, EventHandler>
    {
        public WinAutoCompleteBehavior() : base(WinFileSystemAutoCompleteEditorTraits.Default) { }
    }
}
