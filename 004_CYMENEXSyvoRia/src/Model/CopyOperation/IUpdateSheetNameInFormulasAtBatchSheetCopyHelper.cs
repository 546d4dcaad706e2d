/*
 * Tells whether a named sheet will become external, and exposes the source-to-target sheet
 * definition cache.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IUpdateSheetNameInFormulasAtBatchSheetCopyHelper {
		bool IsSheetWillBeExternalSheet(string name);
		SourceSheetDefinitionToTargetCache SourceSheetDefinitionToTargetCache { get; }
	}
}
