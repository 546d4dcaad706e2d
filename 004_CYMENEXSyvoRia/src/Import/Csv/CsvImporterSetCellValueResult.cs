/*
 * Outcome codes of setting a cell value during CSV import, with Ok at 0 and each failure case a
 * separate value.
 */
namespace CYMENEX.SyvoRia.Import.Csv
{
    enum CsvImporterSetCellValueResult
    {
        Ok,
        MaxRowsLimit,
        InvalidColumn,
        InvalidRow
    }
}
