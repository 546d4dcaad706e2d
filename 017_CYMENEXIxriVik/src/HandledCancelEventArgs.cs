/*
 * Base for event data that pairs CancelEventArgs' Cancel flag with a Handled flag; derived classes
 * pick the starting Cancel value.
 */
using CYMENEX.Utils;
using System.ComponentModel;

namespace CYMENEX.IxriVik {
	public abstract class HandledCancelEventArgs : CancelEventArgs {
        protected HandledCancelEventArgs() { }
        protected HandledCancelEventArgs(bool cancel) : base(cancel) { }
        public bool Handled { get; set; }
	}
}
