/*
 * Adds a configuration call and a report-attribute DataTable getter to the document edit view.
 */
using System.Data;
using Allabex.Meta.Views;

namespace Allabex.Smeta.Views.UI
{
    public interface ISvodEditView : IDocumentEditView
    {
        void Configure();
        DataTable GetReportAttr();
    }
}
