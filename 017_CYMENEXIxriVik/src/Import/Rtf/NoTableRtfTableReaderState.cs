/*
 * Handles table events while the RTF reader is outside any table. The first cell end, nested cell
 * end or in-table paragraph end installs a new TableRtfTableManagerState on the reader and replays
 * that same event on it. Nested-table properties or a nested row end here make the import throw,
 * while a stray row end is only logged.
 */
using CYMENEX.IxriVik.Import.Rtf;
using System.Diagnostics;
namespace CYMENEX.IxriVik.Import.Rtf {
#region NoTableRtfTableReaderState
public class NoTableRtfTableReaderState : RtfTableReaderStateBase {
	public NoTableRtfTableReaderState(RtfTableReader reader) : base(reader) {
	}
	public override void OnEndParagraph(CYMENEX.IxriVik.Import.Rtf.RtfParagraphFormattingInfo paragraphFormattingInfo) {
		// A paragraph outside a table needs no state change.
		if (!paragraphFormattingInfo.InTableParagraph)
			return;
		TableRtfTableManagerState result = ChangeState();
		result.OnEndParagraph(paragraphFormattingInfo);
	}
	public override void OnStartNestedTableProperties() {
		RtfImporter.ThrowInvalidRtfFile();
	}
	public override void OnEndRow() {
		Debug.WriteLine("Invalid RTF file, row outside the table");
	}
	public override void OnEndCell() {
		TableRtfTableManagerState result = ChangeState();
		result.OnEndCell();
	}
	public override void OnEndNestedRow() {
		RtfImporter.ThrowInvalidRtfFile();
	}
	public override void OnEndNestedCell() {
		TableRtfTableManagerState result = ChangeState();
		result.OnEndNestedCell();
	}
	public override void OnTableRowDefaults() {
	}
	/// <summary>
	/// Returns the new state so the caller can forward the triggering event to it.
	/// </summary>
	protected TableRtfTableManagerState ChangeState() {
		TableRtfTableManagerState result = new TableRtfTableManagerState(Reader);
		Reader.ChangeState(result);
		return result;
	}
}
#endregion
}
