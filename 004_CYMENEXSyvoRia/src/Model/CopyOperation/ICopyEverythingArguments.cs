/*
 * Read-only inputs of a copy operation: source and target data contexts and external link
 * collections, the source range and worksheet, flags for worksheet copy, temporary source, same
 * workbook and plain text, and a replace mode, plus inherited path and sheet-name helpers.
 */
using CYMENEX.SyvoRia.Model.External;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface ICopyEverythingArguments : IUpdateSheetNameInFormulasAtBatchSheetCopyHelper, ISourceWorkbookFilePathOwner {
		WorkbookDataContext SourceDataContext { get; }
		WorkbookDataContext TargetDataContext { get; }
		ExternalLinkCollection SourceExternalLinks { get; }
		ExternalLinkCollection TargetExternalLinks { get; }
		CellRange SourceRange { get; }
		Worksheet SourceWorksheet { get; }
		bool IsCopyWorksheetOperation { get; }
		bool IsTemporarySourceModel { get; }
		SheetDefToOuterAreasReplaceMode SheetDefinitionToOuterAreasReplaceMode { get; }
		bool IsEqualWorkbook { get; }
		bool IsPlainTextSource { get; }
	}
}
