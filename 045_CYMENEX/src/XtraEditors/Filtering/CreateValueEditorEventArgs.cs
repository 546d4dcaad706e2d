/*
 * Event data that carries a repository item and an edit value into a handler. The item cannot be
 * changed after construction, but the handler may replace EditValue.
 */
using System;

using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Filtering
{
    public class CreateValueEditorEventArgs : EventArgs
    {
        RepositoryItem item;
        object value;
        public CreateValueEditorEventArgs(RepositoryItem repositoryItem, object editValue) {
            this.item = repositoryItem;
            this.value = editValue;
        }
        public RepositoryItem RepositoryItem { get { return item; } }
        public object EditValue { get { return value; } set { this.value = value; } }
    }
}
