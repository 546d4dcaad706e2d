/*
 * Groups a span of columns one outline level deeper. After the base command runs, it sets the
 * collapsed flag on the summary column next to the group. That column sits right of the group when
 * sums are shown right, and left of it otherwise.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
public class GroupColumnsCommand : GroupUngroupCommandBase {
public GroupColumnsCommand(Worksheet worksheet, int startIndex, int endIndex)
: base(worksheet, startIndex, endIndex) {
}


protected override ResetGroupCacheType ResetType { get { return ResetGroupCacheType.Column; } }

protected internal override void ExecuteCore() {
base.ExecuteCore();
// Grouping columns 3..5 gives index 6 with sums on the right, or 2 with sums on the left. A group
// starting at 0 gives -1 in the second case, which the validity check skips.
int index = Worksheet.Properties.GroupAndOutlineProperties.ShowColumnSumsRight ? EndIndex + 1 : StartIndex - 1;
if (IndicesChecker.CheckIsColumnIndexValid(index)) {
// If every enumerated column in the group is hidden, the summary column is marked collapsed
// whatever Collapse says.
if (IsAllGroupHidden())
GetIsolatedColumn(index).IsCollapsed = true;
else {
bool isCollapsed = GetReadonlyColumnRange(index).IsCollapsed;
// The column is isolated and written only when its collapsed flag differs from Collapse.
if (isCollapsed != Collapse)
GetIsolatedColumn(index).IsCollapsed = Collapse;
}
}
}
/// <summary>
/// Returns true as soon as the enumerator yields no visible column, so an empty enumeration also
/// counts as all hidden.
/// </summary>
bool IsAllGroupHidden() {
IEnumerator<Column> columnsEmumerator = Worksheet.Columns.GetExistingColumnsEnumerator(StartIndex, EndIndex, false);
while (columnsEmumerator.MoveNext()) {
if (!columnsEmumerator.Current.IsHidden)
return false;
}
return true;
}
protected override bool ModifyOutlineProperties(int index) {
ReadonlyColumnRange columnRange = GetReadonlyColumnRange(index);
// A column already at MaxGroupIndex is left as it is, and false is returned.
if (columnRange.OutlineLevel >= MaxGroupIndex)
return false;
Column column = GetIsolatedColumn(index);
column.OutlineLevel++;
// The sheet-wide column outline level only ever rises here. It takes the larger of its current
// value and the new column level.
Worksheet.Properties.FormatProperties.OutlineLevelCol = Math.Max(column.OutlineLevel, Worksheet.Properties.FormatProperties.OutlineLevelCol);
return Collapse;
}
protected override void ModifyVisibility(int startIndex, int endIndex) {
Worksheet.HideColumns(startIndex, endIndex, false);
}
}
}
