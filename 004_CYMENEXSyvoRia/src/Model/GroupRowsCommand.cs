/*
 * Groups a span of rows one outline level deeper. It then sets the collapsed flag on the summary
 * row, which is just below the group when sums are shown below and just above it otherwise. Rows
 * are read with TryGetRow, which treats a missing row as not collapsed, and written through the
 * Rows indexer.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
public class GroupRowsCommand : GroupUngroupCommandBase {
public GroupRowsCommand(Worksheet worksheet, int startIndex, int endIndex)
: base(worksheet, startIndex, endIndex) {
}


protected override ResetGroupCacheType ResetType { get { return ResetGroupCacheType.Row; } }

protected internal override void ExecuteCore() {
base.ExecuteCore();
// Grouping rows 10..12 gives index 13 when sums are shown below, or 9 when they are not.
int index = Worksheet.Properties.GroupAndOutlineProperties.ShowRowSumsBelow ? EndIndex + 1 : StartIndex - 1;
if (IndicesChecker.CheckIsRowIndexValid(index)) {
if (IsAllGroupHidden())
Worksheet.Rows[index].IsCollapsed = true;
else {
Row row = Worksheet.Rows.TryGetRow(index);
// A missing row counts as not collapsed. For example, with no row and Collapse false the states
// match, so nothing is written.
bool isSamaState = (row != null && row.IsCollapsed) == Collapse;
if (!isSamaState)
Worksheet.Rows[index].IsCollapsed = Collapse;
}
}
}
bool IsAllGroupHidden() {
IEnumerator<Row> rowsEnumerator = Worksheet.Rows.GetExistingRowsEnumerator(StartIndex, EndIndex, false);
while (rowsEnumerator.MoveNext()) {
if (!rowsEnumerator.Current.IsHidden)
return false;
}
return true;
}
protected override bool ModifyOutlineProperties(int index) {
Row row = Worksheet.Rows[index];
// A row already at MaxGroupIndex keeps its level and reports false.
if (row.OutlineLevel >= MaxGroupIndex)
return false;
row.OutlineLevel++;
Worksheet.Properties.FormatProperties.OutlineLevelRow = Math.Max(row.OutlineLevel, Worksheet.Properties.FormatProperties.OutlineLevelRow);
// Unlike the column version, true is returned only when Collapse is set and the row is currently
// visible.
return Collapse && Worksheet.IsRowVisible(index);
}
protected override void ModifyVisibility(int startIndex, int endIndex) {
Worksheet.HideRows(startIndex, endIndex, false);
}
}
}
