/*
 * Event data holding a source, table name and selected flag, all passed unchanged to the base
 * class.
 */
using CYMENEX.DataAccess.DataFederation;

namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
    public class AllColumnsSetSelectedEventArgs : TableSetSelectedEventArgs
    {
        public AllColumnsSetSelectedEventArgs(Source source, string tableName, bool selected) : base(source, tableName, selected)
        {
        }
    }
}
