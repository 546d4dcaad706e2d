/*
 * Contract for a search editor's button collection: setup sits between paired BeginInit and
 * EndInit calls, and the collection can remove buttons and react to changes in the default
 * buttons.
 */
using System.ComponentModel;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors.Repository
{
    public interface ISearchEditorButtonCollection
    {
        void BeginInit();
        void EndInit();
        void Remove(EditorButton button);
        void OnDefaultButtonsCollectionChanged(CollectionChangeEventArgs args);
    }
}
