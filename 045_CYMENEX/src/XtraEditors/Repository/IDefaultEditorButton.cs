/*
 * Contract for a default editor button: it exposes its EditorButton and index, plus a settable
 * Visible flag with a VisibleChanged event.
 */
using System;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors.Repository
{
    public interface IDefaultEditorButton
    {
        event BaseOptionChangedEventHandler VisibleChanged;
        bool Visible { get; set; }
        EditorButton Button { get; }
        int Index { get; }
    }
}
