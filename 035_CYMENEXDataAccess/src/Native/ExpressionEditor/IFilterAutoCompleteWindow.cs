/*
 * Adds an editor mode to the autocomplete window: it can show a value editor from a repository
 * object at a screen point, expose a selected value that may be null, and signal when that editor
 * closes.
 */
#nullable enable

using System;
using System.Drawing;
using CYMENEX.DataAccess.Native.ExpressionEditor;
using CYMENEX.Data.Controls.ExpressionEditor;

namespace CYMENEX.DataAccess.Native.ExpressionEditor
{
    public interface IFilterAutoCompleteWindow : IAutoCompleteWindow
    {
        bool IsEditorMode { get; }
        bool IsEditorPopupOpen { get; }
        void Show(object repository, object value, Point screenPosition);
        object? SelectedValue { get; }
        event EventHandler EditorClosed;
    }
}
