/*
 * View part raising add, remove and selection events for tables, initialized with available items
 * and a table display-name function.
 */
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using System;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    public interface IAvailableViewPart {
        event EventHandler<SourceEventArgs> RemoveTable;
        event EventHandler<SourceEventArgs> AddTable;
        event EventHandler<SourceEventArgs> TableSelected;
        void Initialize(AvailableItemData.List source, Func<string, string> tableDisplayNameFunc);
    }
}
