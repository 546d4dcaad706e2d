/*
 * Defined-name handling: rewrites a name string for a cell offset, with conflict resolution, and
 * processes ParsedThingNameX items that carry an external sheet definition.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface ICopyDefinedNamePart {
		string ProcessDefinedNameInExpressionsWithConflictResolve(string name, CellPositionOffset offset);
		void ProcessParsedThingNameXWithExternalSheetDefinition(ParsedThingNameX thing);
	}
}
