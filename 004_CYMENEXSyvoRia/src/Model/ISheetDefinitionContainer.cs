/*
 * Registers sheet definitions and returns an int index, which GetSheetDefinition later accepts to
 * retrieve them.
 */
namespace CYMENEX.SyvoRia.Model {
    public interface ISheetDefinitionContainer {
        int RegisterSheetDefinition(SheetDefinition sheetDefinition);
        bool ContainsSheetDefinition(SheetDefinition sheetDefinition);
        SheetDefinition GetSheetDefinition(int sheetDefinitionIndex);
    }
}
