/*
 * Declares the expression editor's autocomplete popup: fill it with items, show it or hide it,
 * move through it, filter it, and read its selection and state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.DataAccess.Native.ExpressionEditor;

namespace CYMENEX.DataAccess.Native.ExpressionEditor
{
    public interface IAutoCompleteWindow
    {
        void SetItems(IEnumerable<AutoCompleteItem> items);
        void Show(Point screenPosition);
        void Hide();
        void MoveUp();
        void PageUp();
        void MoveDown();
        void PageDown();
        void ApplySearchString(string search);
        void ScrollItemsList(int delta);
        bool IsShowing { get; }
        bool IsFocused { get; }
        string SelectedItem { get; }
        AutoCompleteItemKind SelectedItemKind { get; }
        int SelectedIndex { get; set; }
        int VisibleItemsCount { get; }
        event EventHandler GotFocus;
        event EventHandler IntelliSenseListClick;

        /// <summary>
        /// Dispose is declared directly and the interface does not derive from IDisposable, so
        /// callers must call it explicitly rather than through a using statement.
        /// </summary>
        void Dispose();
    }
}
