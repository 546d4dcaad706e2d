/*
 * Controller lifecycle states as combinable bits, for example Initialized | Enumerated = 5.
 */
using System;

namespace CYMENEX.Dialogs.Core.Collections
{
	[Flags]
	public enum CollectionControllerState
	{
		Initialized = 1,
		Enumerating = 2,
		Enumerated = 4,
		CalculationCanceled = 8,
	}
}
