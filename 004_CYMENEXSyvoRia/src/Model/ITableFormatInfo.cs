/*
 * Table formatting for header row, totals row and data elements, combining differential, border
 * and cell style property changers.
 */
namespace CYMENEX.SyvoRia.Model {
    #region ITableFormatInfo
    public interface ITableFormatInfo : IDifferentialFormatPropertyChanger, ITableBorderFormatPropertyChanger, ICellStylePropertyChanger {
        ITableElementFormatInfo HeaderRow { get; }
        ITableElementFormatInfo TotalsRow { get; }
        ITableElementFormatInfo Data { get; }
    }
    #endregion
}
