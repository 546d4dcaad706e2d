/*
 * Binds the typed-file-names behavior to a combo-box history provider, WinForms events and default
 * editor traits.
 */
using CYMENEX.Dialogs.Core.Behaviors;
using System;

namespace CYMENEX.XtraEditors.Base.Controls
{
    class WinTypedFileNamesBehavior : TypedFileNamesBehavior<ComboBoxEditHistoryProvider, EventHandler<QueryHistoryItemsEventArgs>, EventHandler>
    {
        public WinTypedFileNamesBehavior() : base(WinTypedFileNamesEditorTraits.Default) { }
    }
}
