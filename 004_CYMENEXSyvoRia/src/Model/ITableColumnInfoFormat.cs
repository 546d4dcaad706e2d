/*
 * Table column formatting split into header row, data and totals row element formats, plus
 * differential format and cell style changers.
 */
namespace CYMENEX.SyvoRia.Model {
    public interface ITableColumnInfoFormat : IDifferentialFormatPropertyChanger, ICellStylePropertyChanger {
        ITableColumnInfoElementFormat HeaderRow { get; }
        ITableColumnInfoElementFormat Data { get; }
        ITableColumnInfoElementFormat TotalsRow { get; }
    }
}
