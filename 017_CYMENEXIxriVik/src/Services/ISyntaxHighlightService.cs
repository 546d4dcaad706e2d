/*
 * Declares a COM-visible highlighting contract with two parameterless entry points, Execute and
 * ForceExecute, that return nothing.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Services {
	[ComVisible(true)]
	public interface ISyntaxHighlightService {
		void ForceExecute();
		void Execute();
	}
}
