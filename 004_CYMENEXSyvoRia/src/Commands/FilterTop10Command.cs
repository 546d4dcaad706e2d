/*
 * Builds a Top10FilterViewModel from the current filter column, passes it to the control's top-10
 * form, and writes the edited values back onto an AutoFilterColumn through ModifyFilter. The UI
 * state is checked whenever the column already holds a top-10 filter.
 */
#region Using Directives

using CYMENEX.Utils.Commands;

using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Commands
{
	#region FilterTop10Command

	public class FilterTop10Command : ShowFilterFormCommandBase<Top10FilterViewModel>
	{
		public FilterTop10Command(ISpreadsheetControl control) : base(control)
		{
		}

		public override SpreadsheetCommandId Id => SpreadsheetCommandId.DataFilterTop10;

		public override SyvoRiaStringId MenuCaptionStringId => SyvoRiaStringId.MenuCmd_DataFilterTop10;

		public override SyvoRiaStringId DescriptionStringId => SyvoRiaStringId.MenuCmd_DataFilterTop10Description;

		protected override void ShowForm(Top10FilterViewModel viewModel)
		{
			Control.ShowTop10FilterForm(viewModel);
		}

		protected internal override Top10FilterViewModel CreateViewModel()
		{
			Top10FilterViewModel result = new Top10FilterViewModel(Control);
			// With no existing top-10 filter, the form opens on top 10 items. An existing value is
			// cast to int, so 12.7 becomes 12.
			if (FilterColumn.IsTop10Filter)
			{
				result.IsTop = FilterColumn.FilterByTopOrder;
				result.IsPercent = FilterColumn.Top10FilterType == Top10FilterType.Percent;
				result.Value = (int)FilterColumn.TopOrBottomDoubleValue;
			}
			else
			{
				result.IsTop = true;
				result.IsPercent = false;
				result.Value = 10;
			}

			return result;
		}

		protected override void ModifyFilter(object obj, AutoFilterColumn filterColumn)
		{
			Top10FilterViewModel viewModel = obj as Top10FilterViewModel;
			// The int Value goes back into the double TopOrBottomDoubleValue, and IsPercent
			// chooses Percent over Items.
			filterColumn.TopOrBottomDoubleValue = viewModel.Value;
			filterColumn.Top10FilterType = viewModel.IsPercent ? Top10FilterType.Percent : Top10FilterType.Items;
			filterColumn.FilterByTopOrder = viewModel.IsTop;
		}

		protected override void UpdateUIStateCore(ICommandUIState state)
		{
			base.UpdateUIStateCore(state);
			if (ActiveSheet != null)
				state.Checked = FilterColumn.IsTop10Filter;
		}
	}

	#endregion
}
