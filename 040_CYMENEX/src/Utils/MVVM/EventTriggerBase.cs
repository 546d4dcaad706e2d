using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace CYMENEX.Utils.MVVM
{
	/// <summary>
	/// A strongly-typed base class for behaviors that listen to events.
	/// </summary>
	/// <typeparam name="TEventArgs">The type of the event arguments.</typeparam>
	public abstract class EventTriggerBase<TEventArgs> : EventTriggerBase
		where TEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the EventTriggerBase class for a named event.
		/// </summary>
		/// <param name="eventName">The name of the routed event to listen for.</param>
		protected EventTriggerBase(string eventName)
			: base(eventName)
		{
		}

        /// <summary>
        /// Gets typed variant of the Args property.
        /// </summary>
	    protected new TEventArgs Args
	    {
	        // Evaluates to null when the base args are null or are not a TEventArgs, so derived
	        // triggers must check for null.
	        get { return base.Args as TEventArgs; }
	    }
	}
}
