/*
 * Shows the simple filter form for a column's filter; the command is visible only when the
 * filter's data range is taller than one row.
 */
#region Using Directives

using CYMENEX.Utils.Commands;

using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Commands
{
	public class FilterSimpleCommand : ShowSimpleFilterFormCommandBase
	{
		public FilterSimpleCommand(ISpreadsheetControl control) : base(control)
		{
		}

		public override SpreadsheetCommandId Id => SpreadsheetCommandId.DataFilterSimple;

		protected override void UpdateUIStateCore(ICommandUIState state)
		{
			base.UpdateUIStateCore(state);
			if (ActiveSheet != null && state.Visible)
			{
				var info = Info;
				state.Visible = info.DataRange.Height > 1;
				state.Checked = IsChecked(info);
			}
		}

		protected bool IsChecked(AutoFilterStaticInfo info)
		{
			// Date-time columns count as checked only for a simple date filter; other columns
			// count as checked only when the column contains every filter criteria value.
			return info.IsDateTimeFilter ? info.IsDateSimpleFilter : info.ColumnContainsAllFilterCriteriaValues;
		}
	}
}
