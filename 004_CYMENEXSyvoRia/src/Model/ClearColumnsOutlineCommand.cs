/*
 * Sets the outline level of chosen columns back to zero. The shared loop in
 * ClearOutlineCommandBase calls Modify once per index, and this class supplies the column-specific
 * steps.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
public class ClearColumnsOutlineCommand : ClearOutlineCommandBase {
public ClearColumnsOutlineCommand(Worksheet worksheet, int startIndex, int endIndex)
: base(worksheet, startIndex, endIndex) {
}
public ClearColumnsOutlineCommand(Worksheet worksheet, List<int> indicies)
: base(worksheet, indicies) {
}

protected override ResetGroupCacheType ResetType { get { return ResetGroupCacheType.Column; } }

/// <summary>
/// When the sheet records no column outline level above zero, there is nothing to clear.
/// </summary>
protected override bool NeedClear() {
return Worksheet.Properties.FormatProperties.OutlineLevelCol > 0;
}
protected override void Modify(int index) {
Column column = Worksheet.Columns.TryGetColumn(index);
if (column != null && column.OutlineLevel > 0) {
// A column record can span several indices. Before the level is written, it is swapped for the
// column that GetIsolatedColumn returns for this index.
if (column.StartIndex != column.EndIndex)
column = Worksheet.Columns.GetIsolatedColumn(index);
column.OutlineLevel = 0;
}
}
protected override void UpdateSheetProperties() {
Worksheet.UpdateColumnsMaxOutlineLevel();
}
/// <summary>
/// Both the sheet's column outline level and the base class checks must pass.
/// </summary>
protected internal override bool Validate() {
return Worksheet.Properties.FormatProperties.OutlineLevelCol > 0 && base.Validate();
}
}
}
