using System;

namespace CYMENEX.Utils.MVVM
{
    /// <summary>
    /// The execution mode of command trigger behavior.
    /// </summary>
    public enum CommandTriggerExecutionMode
    {
        /// <summary>
        /// Default.
        /// </summary>
        Default,

        /// <summary>
        /// The action will be executed before the command.
        /// </summary>
        BeforeCommand,

        /// <summary>
        /// The action will be executed after the command.
        /// </summary>
        AfterCommand
    }

    /// <summary>
    /// Provides base class for all command trigger behaviors.
    /// </summary>
    public abstract class CommandTriggerBase : BehaviorBase
    {
        /// <summary>
        /// The execution mode of command trigger behavior.
        /// </summary>
        private readonly CommandTriggerExecutionMode executionMode;

        /// <summary>
        /// The current command.
        /// </summary>
        private object command;

        /// <summary>
        /// The command type.
        /// </summary>
        private Type commandType;

        /// <summary>
        /// The command action.
        /// </summary>
        protected Action<object> commandAction;

        /// <summary>
        /// Gets the command and the interface type that declares it.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="commandType">The command interface.</param>
        /// <returns>The command.</returns>
        protected abstract object GetCommand(object viewModel, out Type commandType);

        /// <summary>
        /// Initializes new instance of the <see cref="CommandTriggerBase" /> class.
        /// </summary>
        /// <param name="executionMode">The execution mode.</param>
        protected CommandTriggerBase(CommandTriggerExecutionMode executionMode)
        {
            this.executionMode = executionMode;
        }

        /// <summary>
        /// Called when the behavior is attached.
        /// </summary>
        protected sealed override void OnAttach()
        {
            // The command is kept so that detaching unregisters the same instance that attaching
            // registered, even if the view model's command changes later.
            this.command = this.GetCommand(this.Source, out this.commandType);

            // A null command type means no command was resolved, so the trigger is not registered
            // and never runs.
            if (this.commandType != null)
            {
                CommandHelper.RegisterCommandTrigger(this.command, this.commandType, this);
            }
        }

        /// <summary>
        /// Called when the behavior is being detached
        /// </summary>
        protected sealed override void OnDetach()
        {
            // Mirrors the attach check, so only a trigger that was registered gets unregistered.
            if (this.commandType != null)
            {
                CommandHelper.UnregisterCommandTrigger(this.command, this.commandType, this);
            }

            // Drops the reference so a detached trigger does not keep the view model's command
            // alive.
            this.command = null;
        }

        /// <summary>
        /// Gets the execution mode.
        /// </summary>
        public CommandTriggerExecutionMode ExecutionMode
        {
            get { return this.executionMode; }
        }

        /// <summary>
        /// Matches the specified mode(compares it with current execution mode).
        /// </summary>
        /// <param name="mode">The mode for comparison.</param>
        /// <returns>True if mode is equal to current otherwise false.</returns>
        protected internal bool Match(CommandTriggerExecutionMode mode)
        {
            // Default behaves as AfterCommand: Match(AfterCommand) returns true and
            // Match(BeforeCommand) returns false.
            if (this.executionMode == CommandTriggerExecutionMode.Default)
            {
                return mode == CommandTriggerExecutionMode.AfterCommand;
            }

            return mode == this.executionMode;
        }

        /// <summary>
        /// Called when command is raised before or after command has been executed.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        protected internal virtual void OnCommand(object parameter)
        {
            // With no action set, a registered trigger does nothing when the command runs.
            this.commandAction?.Invoke(parameter);
        }
    }
}
