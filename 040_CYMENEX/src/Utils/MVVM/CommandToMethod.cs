using System;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Linq.Expressions;

namespace CYMENEX.Utils.MVVM
{
    /// <summary>
    /// Invokes the specified method when command is raised.
    /// </summary>
    /// <typeparam name="TViewModel">The type of the view model.</typeparam>
    /// <typeparam name="T">The type of command parameter.</typeparam>
	public class CommandToMethod<TViewModel, T> : CommandToMethod<TViewModel>
		where TViewModel : class
	{
        /// <summary>
        /// Initializes new instance of <see cref="CommandToMethod{TViewModel, T}" />.
        /// </summary>
        /// <param name="executionMode">The execution mode.</param>
        /// <param name="commandSelector">The command selector.</param>
        /// <param name="action">The action to be invoked.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
		public CommandToMethod(CommandTriggerExecutionMode executionMode, Expression<Action<TViewModel>> commandSelector, Action<T> action)
            : base(executionMode, commandSelector, (Action)null)
        {
            // Replaces whatever the base constructor set from its null action with a typed
            // wrapper. The cast to T throws InvalidCastException when the parameter is not a T.
            // For a value-type T, a null parameter throws NullReferenceException. A null action
            // leaves commandAction null, so OnCommand does nothing.
            this.commandAction = action != null ? p => action((T)p) : (Action<object>)null;
        }

        /// <summary>
        /// Initializes new instance of <see cref="CommandToMethod{TViewModel, T}" />.
        /// </summary>
        /// <param name="executionMode">The execution mode.</param>
        /// <param name="commandSelector">The command selector.</param>
        /// <param name="action">The action to be invoked.</param>
        public CommandToMethod(CommandTriggerExecutionMode executionMode, Expression<Func<TViewModel, Action>> commandSelector, Action<T> action)
            : base(executionMode, commandSelector, (Action)null)
        {
            // Same typed wrapping and cast rules as the other constructors.
            this.commandAction = action != null ? p => action((T)p) : (Action<object>)null;
        }

        /// <summary>
        /// Initializes new instance of <see cref="CommandToMethod{TViewModel, T}" />.
        /// </summary>
        /// <param name="executionMode">The execution mode.</param>
        /// <param name="asyncCommandSelector">The async. command selector.</param>
        /// <param name="action">The action to be invoked.</param>
        public CommandToMethod(CommandTriggerExecutionMode executionMode, Expression<Func<TViewModel, Func<Task>>> asyncCommandSelector, Action<T> action)
            : base(executionMode, asyncCommandSelector, (Action)null)
        {
            // Same typed wrapping and cast rules, applied to an asynchronous command selector.
            this.commandAction = action != null ? p => action((T)p) : (Action<object>)null;
        }
	}
}
