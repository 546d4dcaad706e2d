/*
 * Connects a component to a command object: setting Command either hands binding to a component
 * implementing ISupportCommandBinding, or subscribes to the command's can-execute changes and
 * drives the component's Enabled state from them. The parameter is read through a delegate over
 * the current field, so parameter changes reach existing bindings. Change notifications live in
 * the component's own EventHandlerList under static keys; Dispose removes them and the binding,
 * after which the setters do nothing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

namespace CYMENEX.Utils.MVVM
{
	/// <summary>
	/// Holds command binding information for a component.
	/// </summary>
	public abstract class CommandBindingHolderBase : IDisposable
	{
		// Events
		private static readonly object commandChangedEvent = new object();
		private static readonly object commandParameterChangedEvent = new object();
		private static readonly object commandCanExecuteChangedEvent = new object();

		protected readonly object component;
		private readonly EventHandlerList componentEvents;
		private readonly Func<object> queryCommandParameter;
		private bool disposed;

		private object commandCore;
		private IDisposable commandBinding;

		private object commandParameterCore;
		/// <summary>
		/// Enabled state captured before the first command took over, restored when Command is set
		/// back to null; null means nothing is saved.
		/// </summary>
		private bool? commandlessEnabledStatus;
		private CommandHelper.CommandStateToken commandStateToken;

		protected abstract bool GetComponentEnabled();
		protected abstract void SetComponentEnabled(bool value);

		public CommandBindingHolderBase(object component, EventHandlerList componentEvents)
		{
			this.component = component;
			this.componentEvents = componentEvents;
			// Reads the field at call time, so bindings created earlier see later parameter
			// values.
			queryCommandParameter = () => commandParameterCore;
		}

		#region IDisposable members
		public void Dispose()
		{
			ReleaseEventHandlers();
			DisposeHelper.Dispose(ref commandBinding);
			DisposeHelper.Dispose(ref commandStateToken);
			commandCore = null;
			commandParameterCore = null;
			commandlessEnabledStatus = null;
			disposed = true;
			GC.SuppressFinalize(this);
		}

		private void ReleaseEventHandlers()
		{
			ReleaseEventHandler(commandChangedEvent);
			ReleaseEventHandler(commandParameterChangedEvent);
			ReleaseEventHandler(commandCanExecuteChangedEvent);
		}
		private void ReleaseEventHandler(object @event)
		{
			// Removes the whole delegate stored under the key, detaching every subscriber at once.
			var commandChanged = componentEvents[@event];
			if (commandChanged != null)
				componentEvents.RemoveHandler(@event, commandChanged);
		}
		#endregion

		public void AssignEvents(CommandBindingHolderBase source)
		{
			// Adds the other holder's handlers to this component's list; the source keeps its own.
			componentEvents.AddHandler(commandChangedEvent, source.componentEvents[commandChangedEvent]);
			componentEvents.AddHandler(commandParameterChangedEvent, source.componentEvents[commandParameterChangedEvent]);
			componentEvents.AddHandler(commandCanExecuteChangedEvent, source.componentEvents[commandCanExecuteChangedEvent]);
		}

		#region Command binding members
		public object Command
		{
			get { return commandCore; }
			set { SetCommand(value, ref commandCore); }
		}
		public object CommandParameter
		{
			get { return commandParameterCore; }
			set { SetCommandParameter(value, ref commandParameterCore); }
		}

		public void CommandExecute()
		{
			if (commandStateToken != null)
				commandStateToken.Execute();
		}

		public event EventHandler CommandChanged
		{
			add { componentEvents.AddHandler(commandChangedEvent, value); }
			remove { componentEvents.RemoveHandler(commandChangedEvent, value); }
		}

		public event EventHandler CommandParameterChanged
		{
			add { componentEvents.AddHandler(commandParameterChangedEvent, value); }
			remove { componentEvents.RemoveHandler(commandParameterChangedEvent, value); }
		}

		public event EventHandler CommandCanExecuteChanged
		{
			add { componentEvents.AddHandler(commandCanExecuteChangedEvent, value); }
			remove { componentEvents.RemoveHandler(commandCanExecuteChangedEvent, value); }
		}
		#endregion

		private void OnCommandChanged(EventArgs e)
		{
			var handler = (EventHandler)componentEvents[commandChangedEvent];
			if (handler != null)
				handler(component, e);
		}
		private void OnCommandParameterChanged(EventArgs e)
		{
			var handler = (EventHandler)componentEvents[commandParameterChangedEvent];
			if (handler != null)
				handler(component, e);
		}
		private void OnCommandCanExecuteChanged(EventArgs e)
		{
			var handler = (EventHandler)componentEvents[commandCanExecuteChangedEvent];
			if (handler != null)
				handler(component, e);
		}

		private void SetCommand(object newCommand, ref object commandRef)
		{
			if (disposed || Equals(newCommand, commandRef))
				return;
			
			// The old binding is released whether or not a previous command is set.
			DisposeHelper.Dispose(ref commandBinding);
			if (commandRef != null) // kill handler for previous command, if any
			{
				DisposeHelper.Dispose(ref commandStateToken);
				// Switching straight from one command to another keeps the saved state, so the
				// value from before the first command is the one restored.
				if (newCommand == null && commandlessEnabledStatus.HasValue)
				{
					SetComponentEnabled(commandlessEnabledStatus.Value);
					commandlessEnabledStatus = null;
				}
			}
			commandRef = newCommand;

			// Raised before the new binding is made, and also when clearing to null.
			OnCommandChanged(EventArgs.Empty);
			if (commandRef == null)
				return;
			
			var bindingSupponrt = component as ISupportCommandBinding;
			if (bindingSupponrt != null)
				commandBinding = bindingSupponrt.BindCommand(commandRef, queryCommandParameter);
			else
			{
				commandStateToken = CommandHelper.SubscribeCanExecuteChanged(component.GetType(), commandRef,
					queryCommandParameter,
					OnCommandCanExecuteChanged);

				// Saved only once, so a control disabled by command A's CanExecute is not recorded
				// as its commandless state when B replaces A.
				if (!commandlessEnabledStatus.HasValue)
					commandlessEnabledStatus = GetComponentEnabled();
				SetComponentEnabled(QueryCanExecute());
			}
		}
		private void SetCommandParameter(object newParameter, ref object commandParameterRef)
		{
			if (disposed || Equals(newParameter, commandParameterRef))
				return;
			
			// The ref argument always refers to this same field.
			commandParameterCore = newParameter;
			// With a subscribed token the Enabled state is re-evaluated; otherwise the binding is
			// asked to refresh its target.
			if (commandStateToken != null)
				SetComponentEnabled(QueryCanExecute());
			else 
				CommandHelper.UpdateTarget(commandBinding);
			
			OnCommandParameterChanged(EventArgs.Empty);
		}

		private void OnCommandCanExecuteChanged(object sender, EventArgs e)
		{
			OnCommandCanExecuteChanged(e);
			SetComponentEnabled(QueryCanExecute());
		}

		private bool QueryCanExecute()
		{
			// Without a subscribed token the answer is false.
			return commandStateToken != null && commandStateToken.CanExecute();
		}
	}

	/// <summary>
	/// Represent a command binding helper for forms controls.
	/// </summary>
	public sealed class ControlCommandBindingHolder : CommandBindingHolderBase
	{
		public ControlCommandBindingHolder(Control control, EventHandlerList controlEvents)
			: base(control, controlEvents)
		{
		}

		protected override bool GetComponentEnabled()
		{
			return ((Control)component).Enabled;
		}

		protected override void SetComponentEnabled(bool value)
		{
			((Control)component).Enabled = value;
		}
	}
}
