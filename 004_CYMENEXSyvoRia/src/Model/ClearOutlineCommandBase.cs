/*
 * Removes outline grouping from a sheet. CreateInstance chooses between clearing the whole
 * worksheet and clearing a range. Subclasses supply the per-index change and the follow-up steps.
 * ExecuteCore runs them in order: the per-index changes, then the sheet outline properties, then
 * the group cache reset, then a redraw.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
public abstract class ClearOutlineCommandBase : SpreadsheetModelCommand {
readonly int startIndex;
readonly int endIndex;
/// <summary>
/// True when built from a start/end pair, false when built from an index list. ExecuteCore uses it
/// to pick which source to loop over.
/// </summary>
readonly bool clearInterval;
readonly List<int> indicies;
protected abstract ResetGroupCacheType ResetType { get; }
protected abstract bool NeedClear();
protected abstract void Modify(int index);
protected abstract void UpdateSheetProperties();
/// <summary>
/// A null range, a whole-worksheet range, or a single non-union cell such as A1 (height 1, width 1)
/// gives a worksheet-wide clear. Any other range, including every union range, gives a range clear.
/// </summary>
public static ClearOutlineCommandBase CreateInstance(Worksheet worksheet, CellRangeBase range) {
if (range != null) {
if (range.RangeType != CellRangeType.UnionRange && ((CellRange)range).IsWholeWorksheetRange())
return new ClearWorksheetOutlineCommand(worksheet);
if (!(range.RangeType != CellRangeType.UnionRange && range.Height == 1 && range.Width == 1))
return new ClearRangeOutlineCommand(worksheet, range);
}
return new ClearWorksheetOutlineCommand(worksheet);
}
protected ClearOutlineCommandBase(Worksheet worksheet, int startIndex, int endIndex) : base(worksheet) {
this.startIndex = startIndex;
this.endIndex = endIndex;
this.clearInterval = true;
}
protected ClearOutlineCommandBase(Worksheet worksheet, List<int> indicies) : base(worksheet) {
this.indicies = indicies;
this.clearInterval = false;
}

protected internal override void ExecuteCore() {
// If NeedClear is false, nothing runs at all, not even the redraw.
if (NeedClear()) {
if (clearInterval) {
// The bounds are inclusive. For example, 2..4 calls Modify on 2, 3 and 4; a start greater than the
// end calls nothing.
for (int i = startIndex; i <= endIndex; i++)
Modify(i);
}
else {
foreach (int i in indicies)
Modify(i);
}
UpdateSheetProperties();
Worksheet.ResetGroupCache(ResetType);
DocumentModel.ApplyChanges(DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetControlsLayout);
}
}
}
}
