/*
 * Publishes updated style exceptions: UpdateExceptions takes the same argument type that the
 * ExceptionsUpdated event carries.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public interface IStyleExceptionProvider {
		event EventHandler<ExceptionsUpdatedEventArgs> ExceptionsUpdated;
		void UpdateExceptions(ExceptionsUpdatedEventArgs args);
	}
}
