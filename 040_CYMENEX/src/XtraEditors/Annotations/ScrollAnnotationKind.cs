/*
 * Declares scroll bar annotation kinds as single-bit flags that combine freely; All sets every
 * bit, value 63.
 */
using System;

namespace CYMENEX.XtraEditors.Annotations {
	[Flags]
	public enum ScrollAnnotationKind {
		None					= 0,
		Errors					= 1 << 0,
		SearchResults			= 1 << 1,
		FocusedRow				= 1 << 2,
		SelectedRows			= 1 << 3,
		Custom					= 1 << 4,
		SearchResultsColumn		= 1 << 5,
		All						= Errors | SearchResults | FocusedRow | SelectedRows | Custom | SearchResultsColumn
	}
}
