/*
 * Event data for one filter column: the column is fixed at construction, while a handler may
 * assign a RepositoryItem, which starts out null.
 */
using System;

namespace CYMENEX.XtraEditors.Filtering
{
    public class CreateCustomRepositoryItemEventArgs : EventArgs
    {
        public CYMENEX.XtraEditors.Repository.RepositoryItem RepositoryItem { get; set; }

        public DataColumnInfoFilterColumn Column { get; private set; }

        public CreateCustomRepositoryItemEventArgs(DataColumnInfoFilterColumn column) => this.Column = column;
    }
}
