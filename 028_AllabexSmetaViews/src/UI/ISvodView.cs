/*
 * Extends the document list view with checked reports keyed by int, checked rows as a DataSet, and
 * clearing rows by int list.
 */
using System.Collections.Generic;
using System.Data;
using Allabex.Meta.Views;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Представление сводного документа.
    /// </summary>
    public interface ISvodView : IDocumentListView
    {
        Dictionary<int, object[]> GetCheckedReports(bool current);

        DataSet GetCheckedRows();

        void ClearCheckedRow(List<int> list);
    }
}
