/*
 * Lowers the outline level of a span of columns and clears the collapsed flag on the adjacent
 * summary column. It then has the sheet re-derive its column outline level.
 */
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
public class UngroupColumnsCommand : UngroupCommandBase {
public UngroupColumnsCommand(Worksheet worksheet, int startIndex, int endIndex)
: base(worksheet, startIndex, endIndex) {
}


protected override ResetGroupCacheType ResetType { get { return ResetGroupCacheType.Column; } }

protected override bool ModifyOutlineProperties(int index) {
ReadonlyColumnRange columnRange = GetReadonlyColumnRange(index);
// A column at or below MinGroupIndex is not changed, and false is returned.
if (columnRange.OutlineLevel <= MinGroupIndex)
return false;
Column column = GetIsolatedColumn(index);
column.OutlineLevel--;
// True only when the column is hidden and UnhideCollapsed is set.
return column.IsHidden && UnhideCollapsed;
}
protected override void ModifyVisibility(int startIndex, int endIndex) {
Worksheet.UnhideColumns(startIndex, endIndex, false);
}
protected override void UpdateCollapsed() {
// The summary column is picked the same way as when grouping: EndIndex + 1 when sums are shown
// right, StartIndex - 1 otherwise.
int index = Worksheet.Properties.GroupAndOutlineProperties.ShowColumnSumsRight ? EndIndex + 1 : StartIndex - 1;
if (IndicesChecker.CheckIsColumnIndexValid(index)) {
if (GetReadonlyColumnRange(index).IsCollapsed)
GetIsolatedColumn(index).IsCollapsed = false;
}
}
protected override void UpdateSheetProperties() {
// Invalidated rather than recomputed here, since lowering one column's level cannot simply be
// compared against the current maximum.
Worksheet.InvalidateColumnsOutlineLevel();
}
}
}
