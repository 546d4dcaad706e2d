/*
 * Opens the category resource selector for the button's resource category, anchored to where this
 * add button sits in its panel.
 */
using System.Drawing;
using System.Linq;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Buttons
{
	internal class AddResourceSchedulerButton : DefaultSchedulerButton
	{
		public override void ExecuteCommand(InnerSchedulerControl control)
		{
			var buttonInfo = ButtonsPanel.ViewInfo.Buttons
				.FirstOrDefault(x => x.Button is AddResourceSchedulerButton);
			// Zero width with the full panel height gives a vertical anchor strip at the button's
			// left edge.
			var bounds = new Rectangle(buttonInfo.Bounds.X, buttonInfo.Bounds.Y, 0, ButtonsPanel.Bounds.Height);
			ShowCategoryResourceSelectorCommand.Execute(control, bounds, ButtonInfo.ResourceCategory.Id);
		}
	}
}
