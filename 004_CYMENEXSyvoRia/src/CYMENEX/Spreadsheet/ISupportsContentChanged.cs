/*
 * Exposes a ContentChanged event that uses the plain EventHandler signature.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	public interface ISupportsContentChanged {
		event EventHandler ContentChanged;
	}
}
