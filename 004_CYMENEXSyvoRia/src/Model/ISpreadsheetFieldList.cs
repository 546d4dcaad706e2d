/*
 * Field list contract exposing its effective data source, tree refresh and controller creation.
 */
namespace CYMENEX.SyvoRia.Model {
    public interface ISpreadsheetFieldList
    {
        object EffectiveDataSource { get; }

        void RefreshTreeList();
        void CreateController(ISpreadsheetFieldList spreadsheetFieldList);
    }
}
