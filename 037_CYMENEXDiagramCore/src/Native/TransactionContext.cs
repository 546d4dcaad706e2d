/*
 * Bit flags that combine per transaction; for example, WithUpdateProperties | WithBeginEndUpdate
 * equals 5.
 */
using System;

namespace CYMENEX.Diagram.Core.Native {
	[Flags]
	public enum TransactionContext {
		None = 0,
		WithUpdateProperties = 1,
		WithDisabledLiveLayout = 1 << 1,
		WithBeginEndUpdate = 1 << 2,
		WithSelectionRestore = 1 << 3
	}
}
