/*
 * Event arguments that carry an event type and its raw payload, and let handlers report an
 * EventResult back.
 */
using System;
namespace CYMENEX.Utils.Controls {
	public class ProcessEventEventArgs : EventArgs {
		EventType eventType;
		EventResult result;
		object eventArgs;
		public ProcessEventEventArgs(EventType eventType, object eventArgs) {
			this.eventType = eventType;
			this.eventArgs = eventArgs;
			this.result = EventResult.None;
		}
		public EventType EventType { get { return eventType; } }
		public EventResult Result {
			get { return result; }
			set { result = value; }
		}
		public bool Handled {
			get { return Result == EventResult.Handled; }
			// Setting false resets Result to None, discarding any other result value.
			set { Result = value ? EventResult.Handled : EventResult.None; }
		}
		public object EventArgs { get { return eventArgs; } }
	}
}
