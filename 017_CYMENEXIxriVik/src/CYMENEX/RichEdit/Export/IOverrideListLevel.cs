/*
 * Extends a list level with a start override value and flags that turn the override start and
 * override definition on.
 */
namespace CYMENEX.RichEdit.Export {
    public interface IOverrideListLevel : IListLevel {
        int StartOverride { get; set; }
        bool UseStartOverride { get; set; }
        bool UseLevelOverrideDefinition { get; set; }
    }
}
