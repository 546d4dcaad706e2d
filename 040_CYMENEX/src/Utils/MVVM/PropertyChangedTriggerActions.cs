/*
 * Runs trigger actions with a value: either a single given action, or every listed action, forcing
 * source updating for those that are source-change aware.
 */
namespace CYMENEX.Utils.MVVM
{
	using System.Collections.Generic;

	public class PropertyChangedTriggerActions : List<ITriggerAction>
	{
		internal void Execute(object value, ITriggerAction action = null)
		{
			if (action != null)
			{
				BindingHelper.Execute(action, value);
				return;
			}
			// Iterating a snapshot lets actions change this list without breaking the loop.
			foreach (var item in ToArray())
			{
				object eventInitiator;
				if (BindingHelper.IsSourceChangeAware(item, out eventInitiator))
				{
					BindingHelper.ForceSourceUpdating(item, eventInitiator, value);
				}
				else
				{
					BindingHelper.Execute(item, value);
				}
			}
		}
	}
}
