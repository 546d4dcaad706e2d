/*
 * Query node view contract pairing table add and remove operations with flags saying whether each
 * is allowed.
 */
using CYMENEX.DataAccess.DataFederation;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    public interface IQueryNodeView {
        bool CanAddTable { get; }
        void AddTable(Source source, string tableName);
        bool CanRemoveTable { get; }
        void RemoveTable(Source source, string tableName);
    }
}
