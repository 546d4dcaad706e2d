/*
 * Chart data reference read from Open XML that converts in both directions: ToDataReference builds
 * a model IDataReference for a document, series direction and number flag, and
 * FillFromDataReference loads from a ChartDataReference.
 */
#region Using Directives

using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region IOpenXmlChartDataReference
    public interface IOpenXmlChartDataReference
    {
        IDataReference ToDataReference(DocumentModel documentModel, ChartViewSeriesDirection seriesDirection, bool isNumber);
        void FillFromDataReference(ChartDataReference dataReference);
        /// <summary>
        /// Try pattern: returns whether a series direction was found and passes it back through
        /// result.
        /// </summary>
        bool TryDetectDirectionByReference(WorkbookDataContext context, out ChartViewSeriesDirection result);
    }
    #endregion
}
