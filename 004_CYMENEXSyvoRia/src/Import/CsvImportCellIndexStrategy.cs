/*
 * Chooses between stopping and throwing when CSV import handles a cell index; Stop is 0, the enum
 * default.
 */
namespace CYMENEX.SyvoRia.Import
{
    public enum CsvImportCellIndexStrategy
    {
        Stop = 0,
        Throw = 1
    }
}
