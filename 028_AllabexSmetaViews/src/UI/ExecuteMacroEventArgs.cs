/*
 * Event data wrapping the FunctionsFunction given to the constructor. Function stays settable
 * afterwards.
 */
using Allabex.Core.DomainObjects;
using System;
using System.Diagnostics;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class ExecuteMacroEventArgs : EventArgs
	{
		[DebuggerStepThrough]
		public ExecuteMacroEventArgs(FunctionsFunction function)
		{
			Function = function;
		}
		public FunctionsFunction Function { get; set; }
	}
}
