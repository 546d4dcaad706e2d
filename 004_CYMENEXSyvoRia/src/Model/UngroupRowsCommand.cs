/*
 * Lowers the outline level of a span of rows and clears the collapsed flag on the adjacent summary
 * row. It then invalidates the sheet's row outline level.
 */
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
public class UngroupRowsCommand : UngroupCommandBase {
public UngroupRowsCommand(Worksheet worksheet, int startIndex, int endIndex)
: base(worksheet, startIndex, endIndex) {
}


protected override ResetGroupCacheType ResetType { get { return ResetGroupCacheType.Row; } }

protected override bool ModifyOutlineProperties(int index) {
Row row = Worksheet.Rows[index];
// A row at or below MinGroupIndex keeps its level and reports false.
if (row.OutlineLevel <= MinGroupIndex)
return false;
row.OutlineLevel--;
// Visibility comes from Worksheet.IsRowVisible rather than a hidden flag on the row. True is
// returned when the row is not visible and UnhideCollapsed is set.
return !Worksheet.IsRowVisible(index) && UnhideCollapsed;
}
protected override void ModifyVisibility(int startIndex, int endIndex) {
Worksheet.UnhideRows(startIndex, endIndex, false);
}
protected override void UpdateCollapsed() {
int index = Worksheet.Properties.GroupAndOutlineProperties.ShowRowSumsBelow ? EndIndex + 1 : StartIndex - 1;
if (IndicesChecker.CheckIsRowIndexValid(index)) {
// A row that TryGetRow cannot find is treated as not collapsed, so no write happens for it.
Row row = Worksheet.Rows.TryGetRow(index);
bool isCollapsed = row != null && row.IsCollapsed;
if (isCollapsed)
Worksheet.Rows[index].IsCollapsed = false;
}
}
protected override void UpdateSheetProperties() {
Worksheet.InvalidateRowsOutlineLevel();
}
}
}
